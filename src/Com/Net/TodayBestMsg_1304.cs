/*
 * Decodes message 1304 as two records of the same shape, each a string, a uint and a ulong. The
 * plain sc_ record comes first and the sc_survival_ record second.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class TodayBestMsg_1304
{
	public string sc_role = "";
	public uint sc_len = 0;
	public ulong sc_pid = 0;
	public string sc_survival_role = "";
	public uint sc_survival_len = 0;
	public ulong sc_survival_pid = 0;


	public TodayBestMsg_1304()
	{
	}
	
	public TodayBestMsg_1304(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1304; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		// Both records use an identical layout, so swapping the two groups of reads would fail
		// silently rather than misalign. The stored values would simply trade places.
		sc_role = NetUtils.ReadString(msdata);
		sc_len = NetUtils.ReadUInt(msdata);
		sc_pid = NetUtils.ReadULong(msdata);
		sc_survival_role = NetUtils.ReadString(msdata);
		sc_survival_len = NetUtils.ReadUInt(msdata);
		sc_survival_pid = NetUtils.ReadULong(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1304 :  sc_role = " + sc_role +
			 " sc_len = " + sc_len +
			 " sc_pid = " + sc_pid +
			 " sc_survival_role = " + sc_survival_role +
			 " sc_survival_len = " + sc_survival_len +
			 " sc_survival_pid = " + sc_survival_pid+""
			;
	}
}
}
