/*
 * Decodes message 3304 into a uint op_flag followed by a signed result byte. They are read in that
 * order when the INetData constructor calls Read.
 */
using System.IO;

namespace Com.Net
{
public class GetBackMsg_3304 
{
	
	public uint op_flag = 0;
	
	public sbyte sc_result = 0;
	
	public GetBackMsg_3304()
	 {
	}
	
	public GetBackMsg_3304(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3304;
	}
	
	public void Read(MemoryStream msdata)
	{
		op_flag = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3304 : " + " op_flag = " + op_flag + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
