/*
 * Decodes message 1303 as an unsigned type byte followed by one string. sc_content starts as an
 * empty string, so ToString works even before Read.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class NewsBroadcastMsg_1303
{
	public byte sc_type = 0;
	public string sc_content = "";


	public NewsBroadcastMsg_1303()
	{
	}
	
	public NewsBroadcastMsg_1303(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1303; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_type = NetUtils.ReadUByte(msdata);
		sc_content = NetUtils.ReadString(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1303 :  sc_type = " + sc_type +
			 " sc_content = " + sc_content+""
			;
	}
}
}
