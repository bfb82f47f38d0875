/*
 * Decodes message 1326 from a memory stream as a list of ulong ids followed by a list of
 * PMemberInfo entries, read in that order by Read. ToString reports only the two list sizes, so
 * both lists must have been read first.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class BatchGetNameColorMsg_1326
{
	public List<ulong> pid;
	public List<PMemberInfo> sc_member_info;


	public BatchGetNameColorMsg_1326()
	{
	}
	
	public BatchGetNameColorMsg_1326(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1326; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadLoopULong(msdata);
		sc_member_info = PMemberInfo.ReadLoop( msdata);
	}

	public override string ToString(){
		return "Cmd.C_1326 :  pid.Count = "  + pid.Count +
			 " sc_member_info.Count = "  + sc_member_info.Count+""
			;
	}
}
}
