/*
 * Decodes message 1322 into five numeric fields read in a fixed order: a ulong pid, two uints, a
 * ulong gift total and a uint rank.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class LiveDataMsg_1322
{
	public ulong pid = 0;
	public uint sc_live_count = 0;
	public uint sc_watch_count = 0;
	public ulong sc_recv_gift = 0;
	public uint sc_rank = 0;


	public LiveDataMsg_1322()
	{
	}
	
	public LiveDataMsg_1322(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1322; }
	
	/// <summary>
	/// Each read starts where the previous one stopped, so this order and these widths must match
	/// the sender's layout. Reading sc_recv_gift as a uint, for example, would shift sc_rank.
	/// </summary>
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_live_count = NetUtils.ReadUInt(msdata);
		sc_watch_count = NetUtils.ReadUInt(msdata);
		sc_recv_gift = NetUtils.ReadULong(msdata);
		sc_rank = NetUtils.ReadUInt(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1322 :  pid = " + pid +
			 " sc_live_count = " + sc_live_count +
			 " sc_watch_count = " + sc_watch_count +
			 " sc_recv_gift = " + sc_recv_gift +
			 " sc_rank = " + sc_rank+""
			;
	}
}
}
