/*
 * Decodes message 1307, whose payload is a single unsigned result byte. It is read immediately
 * when built from INetData and stays 0 when built empty.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class EditPersonalCenterSignMsg_1307
{
	public byte sc_result = 0;


	public EditPersonalCenterSignMsg_1307()
	{
	}
	
	public EditPersonalCenterSignMsg_1307(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1307; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1307 :  sc_result = " + sc_result+""
			;
	}
}
}
