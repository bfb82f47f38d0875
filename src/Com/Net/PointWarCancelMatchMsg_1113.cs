/*
 * Decodes message 1113 as a single unsigned result byte, read by Read and printed by ToString. It
 * is 0 when the message is built empty.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class PointWarCancelMatchMsg_1113
{
	public byte sc_result = 0;


	public PointWarCancelMatchMsg_1113()
	{
	}
	
	public PointWarCancelMatchMsg_1113(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1113; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1113 :  sc_result = " + sc_result+""
			;
	}
}
}
