/*
 * Decodes message 1115 as a ulong pid followed by one unsigned result byte. The id must be read
 * first, since a byte read in its place would misalign both fields.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ReportPlayerMsg_1115
{
	public ulong pid = 0;
	public byte sc_result = 0;


	public ReportPlayerMsg_1115()
	{
	}
	
	public ReportPlayerMsg_1115(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1115; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1115 :  pid = " + pid +
			 " sc_result = " + sc_result+""
			;
	}
}
}
