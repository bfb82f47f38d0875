/*
 * Exposes the server time in whole seconds through a lazily created singleton, along with a
 * separate verification timestamp field.
 */
using UnityEngine;

public class ServerTime
{
	private static ServerTime instance;
	public static ServerTime Instance
	{
		get
		{
			if (instance == null)
				instance = new ServerTime();
			return instance;
		}
	}
	private uint timePlusTimerId;
	
    public uint Timestamp {
        get {
			// Converts milliseconds to whole seconds by integer division, so 1500 gives 1.
			return (uint)(World.serverTick / 1000);
        }
    }

    //only use for verify
    public uint TimestampForVerify = 0;
    private ulong _timestamp;
}
