/*
 * Decodes message 1312 as one unsigned result byte, taken from the stream by Read. The default
 * instance keeps sc_result at 0.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class HideLocationMsg_1312
{
	public byte sc_result = 0;


	public HideLocationMsg_1312()
	{
	}
	
	public HideLocationMsg_1312(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1312; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1312 :  sc_result = " + sc_result+""
			;
	}
}
}
