/*
 * Decodes message 3402 into a ulong pid, a nested PBeautyInfo filled in place, and a signed result
 * byte.
 */
using System.IO;

namespace Com.Net
{
public class SearchBeautyMsg_3402 
{
	
	public ulong pid = 0;
	
	/// <summary>
	/// The object is created up front because Read calls sc_beauty.Read on this existing instance
	/// rather than assigning a new one.
	/// </summary>
	public PBeautyInfo sc_beauty = new PBeautyInfo();
	
	public sbyte sc_result = 0;
	
	public SearchBeautyMsg_3402()
	 {
	}
	
	public SearchBeautyMsg_3402(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3402;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_beauty.Read(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3402 : " + " pid = " + pid + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
