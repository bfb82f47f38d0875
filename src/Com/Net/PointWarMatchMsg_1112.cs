/*
 * Decodes message 1112 as one unsigned result byte. The INetData constructor reads it right away,
 * and it defaults to 0.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PointWarMatchMsg_1112
{
	public byte sc_result = 0;


	public PointWarMatchMsg_1112()
	{
	}
	
	public PointWarMatchMsg_1112(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1112; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1112 :  sc_result = " + sc_result+""
			;
	}
}
}
