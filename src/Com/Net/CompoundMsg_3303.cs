/*
 * Decodes message 3303, whose body is a single result read as a signed byte. GetCode returns the
 * same 3303 that appears in the ToString prefix.
 */
using System.IO;

namespace Com.Net
{
public class CompoundMsg_3303 
{
	
	public sbyte sc_result = 0;
	
	public CompoundMsg_3303()
	 {
	}
	
	public CompoundMsg_3303(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3303;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3303 : " + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
