/*
 * Decodes message 3403 into a flower type byte, a uint count and a signed result. Read takes them
 * from the stream in that order, and the INetData constructor calls Read.
 */
using System.IO;

namespace Com.Net
{
public class BuyFlowersMsg_3403 
{
	
	public byte flower_type = 0;
	
	public uint num = 0;
	
	public sbyte sc_result = 0;
	
	public BuyFlowersMsg_3403()
	 {
	}
	
	public BuyFlowersMsg_3403(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3403;
	}
	
	public void Read(MemoryStream msdata)
	{
		flower_type = NetUtils.ReadUByte(msdata);
		num = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3403 : " + " flower_type = " + flower_type + " num = " + num + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
