/*
 * Decodes message 1315 as two unsigned bytes, type then sc_result, read in that order. Both stay 0
 * on an instance made with the empty constructor.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class UpdateConstellationMsg_1315
{
	public byte type = 0;
	public byte sc_result = 0;


	public UpdateConstellationMsg_1315()
	{
	}
	
	public UpdateConstellationMsg_1315(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1315; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		type = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1315 :  type = " + type +
			 " sc_result = " + sc_result+""
			;
	}
}
}
