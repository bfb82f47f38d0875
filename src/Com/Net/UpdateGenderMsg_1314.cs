/*
 * Decodes message 1314 as an unsigned type byte followed by an unsigned result byte, the same
 * two-byte layout as UpdateConstellationMsg_1315.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class UpdateGenderMsg_1314
{
	public byte type = 0;
	public byte sc_result = 0;


	public UpdateGenderMsg_1314()
	{
	}
	
	public UpdateGenderMsg_1314(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1314; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		type = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1314 :  type = " + type +
			 " sc_result = " + sc_result+""
			;
	}
}
}
