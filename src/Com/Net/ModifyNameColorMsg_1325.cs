/*
 * Decodes message 1325 as an unsigned name_color byte followed by a result byte, and ToString
 * prints both values.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class ModifyNameColorMsg_1325
{
	public byte name_color = 0;
	public sbyte sc_result = 0;


	public ModifyNameColorMsg_1325()
	{
	}
	
	public ModifyNameColorMsg_1325(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1325; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		name_color = NetUtils.ReadUByte(msdata);
		// The result uses the signed ReadByte into an sbyte, unlike name_color, so it can hold
		// negative values.
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1325 :  name_color = " + name_color +
			 " sc_result = " + sc_result+""
			;
	}
}
}
