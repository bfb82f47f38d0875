/*
 * Decodes message 1302 as a type byte, a uint id and a list of strings, read in that order.
 * ToString shows how many strings the list holds, not their text.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class InformationBroadcastMsg_1302
{
	public byte sc_type = 0;
	public uint sc_chiness_id = 0;
	/// <summary>
	/// This list is assigned only by Read, so ToString needs a message that has already been
	/// decoded.
	/// </summary>
	public List<string> sc_content;


	public InformationBroadcastMsg_1302()
	{
	}
	
	public InformationBroadcastMsg_1302(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1302; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_type = NetUtils.ReadUByte(msdata);
		sc_chiness_id = NetUtils.ReadUInt(msdata);
		sc_content = NetUtils.ReadLoopString(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1302 :  sc_type = " + sc_type +
			 " sc_chiness_id = " + sc_chiness_id +
			 " sc_content.Count = "  + sc_content.Count+""
			;
	}
}
}
