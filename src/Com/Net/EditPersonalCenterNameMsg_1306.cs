/*
 * Decodes message 1306, whose whole payload is one unsigned result byte. The INetData constructor
 * reads it at once, and the empty constructor leaves sc_result at 0.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class EditPersonalCenterNameMsg_1306
{
	public byte sc_result = 0;


	public EditPersonalCenterNameMsg_1306()
	{
	}
	
	public EditPersonalCenterNameMsg_1306(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1306; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1306 :  sc_result = " + sc_result+""
			;
	}
}
}
