/*
 * Decodes message 2809 into one unsigned result byte. The parameterless constructor leaves it at 0
 * until Read is called.
 */
using System.IO;

namespace Com.Net
{
public class LeaveTeamMsg_2809 
{
	
	public byte sc_result = 0;
	
	public LeaveTeamMsg_2809()
	 {
	}
	
	public LeaveTeamMsg_2809(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2809;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2809 : " + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
