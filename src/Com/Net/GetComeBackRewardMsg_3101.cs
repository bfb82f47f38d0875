/*
 * Decodes message 3101 as three unsigned bytes, read in the order type, reward_index and
 * sc_result. The result is read unsigned here, so it cannot be negative.
 */
using System.IO;

namespace Com.Net
{
public class GetComeBackRewardMsg_3101 
{
	
	public byte type = 0;
	
	public byte reward_index = 0;
	
	public byte sc_result = 0;
	
	public GetComeBackRewardMsg_3101()
	 {
	}
	
	public GetComeBackRewardMsg_3101(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3101;
	}
	
	public void Read(MemoryStream msdata)
	{
		type = NetUtils.ReadUByte(msdata);
		reward_index = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3101 : " + " type = " + type + " reward_index = " + reward_index + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
