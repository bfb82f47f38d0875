/*
 * Decodes message 1111 as a ulong player id followed by one unsigned state byte. Both keep 0 when
 * the empty constructor is used.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PlayerOnlineStateChanageMsg_1111
{
	public ulong sc_pid = 0;
	public byte sc_state = 0;


	public PlayerOnlineStateChanageMsg_1111()
	{
	}
	
	public PlayerOnlineStateChanageMsg_1111(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1111; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_pid = NetUtils.ReadULong(msdata);
		sc_state = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1111 :  sc_pid = " + sc_pid +
			 " sc_state = " + sc_state+""
			;
	}
}
}
