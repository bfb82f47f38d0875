/*
 * Decodes message 3102, whose body is one unsigned result byte read by Read. The INetData
 * constructor performs that read immediately.
 */
using System.IO;

namespace Com.Net
{
public class SubmitRecallIdMsg_3102 
{
	
	public byte sc_result = 0;
	
	public SubmitRecallIdMsg_3102()
	 {
	}
	
	public SubmitRecallIdMsg_3102(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3102;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3102 : " + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
