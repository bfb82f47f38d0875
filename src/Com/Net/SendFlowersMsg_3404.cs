/*
 * Decodes message 3404 into a ulong pid, a flower type byte, a uint num, a signed result and a
 * uint sc_flowers.
 */
using System.IO;

namespace Com.Net
{
public class SendFlowersMsg_3404 
{
	
	public ulong pid = 0;
	
	public byte flower_type = 0;
	
	public uint num = 0;
	
	public sbyte sc_result = 0;
	
	public uint sc_flowers = 0;
	
	public SendFlowersMsg_3404()
	 {
	}
	
	public SendFlowersMsg_3404(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3404;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		flower_type = NetUtils.ReadUByte(msdata);
		num = NetUtils.ReadUInt(msdata);
		// The result sits between fields rather than at the end, so sc_flowers is read only after
		// it.
		sc_result = NetUtils.ReadByte(msdata);
		sc_flowers = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3404 : " + " pid = " + pid + " flower_type = " + flower_type + " num = " + num + " sc_result = " + sc_result + " sc_flowers = " + sc_flowers);
		return result;
	}
	
	
}	
}
