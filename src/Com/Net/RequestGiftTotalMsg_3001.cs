/*
 * Decodes message 3001 into two ulong values, pid followed by sc_recv_gift. They are read in that
 * order when the object is constructed from INetData.
 */
using System.IO;

namespace Com.Net
{
public class RequestGiftTotalMsg_3001 
{
	
	public ulong pid = 0;
	
	public ulong sc_recv_gift = 0;
	
	public RequestGiftTotalMsg_3001()
	 {
	}
	
	public RequestGiftTotalMsg_3001(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3001;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_recv_gift = NetUtils.ReadULong(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3001 : " + " pid = " + pid + " sc_recv_gift = " + sc_recv_gift);
		return result;
	}
	
	
}	
}
