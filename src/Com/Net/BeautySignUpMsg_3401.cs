/*
 * Decodes message 3401, whose whole body is one result value. It is read as a signed byte, so
 * sc_result can be negative.
 */
using System.IO;

namespace Com.Net
{
public class BeautySignUpMsg_3401 
{
	
	public sbyte sc_result = 0;
	
	public BeautySignUpMsg_3401()
	 {
	}
	
	public BeautySignUpMsg_3401(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3401;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3401 : " + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
