/*
 * Decodes message 3501 into a uint id and a signed result byte, read in that order.
 * GetBackMsg_3304 has the same uint-then-signed-result layout.
 */
using System.IO;

namespace Com.Net
{
public class handlerAchievementMsg_3501 
{
	
	public uint id = 0;
	
	public sbyte sc_result = 0;
	
	public handlerAchievementMsg_3501()
	 {
	}
	
	public handlerAchievementMsg_3501(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3501;
	}
	
	public void Read(MemoryStream msdata)
	{
		id = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3501 : " + " id = " + id + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
