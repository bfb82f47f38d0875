/*
 * Decodes message 1318 as a ulong pid, an unsigned position byte and a list of strings, read in
 * that order. ToString prints the list's count instead of its entries.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Com.Net
{
public class ShowPhotoUrlListMsg_1318
{
	public ulong pid = 0;
	public byte sc_pos = 0;
	/// <summary>
	/// This list is null until Read runs, so ToString needs a decoded instance.
	/// </summary>
	public List<string> sc_photo_url;


	public ShowPhotoUrlListMsg_1318()
	{
	}
	
	public ShowPhotoUrlListMsg_1318(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1318; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_pos = NetUtils.ReadUByte(msdata);
		sc_photo_url = NetUtils.ReadLoopString(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1318 :  pid = " + pid +
			 " sc_pos = " + sc_pos +
			 " sc_photo_url.Count = "  + sc_photo_url.Count+""
			;
	}
}
}
