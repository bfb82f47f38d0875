/*
 * Decodes message 3000 into a uint gift id, a ulong recv_pid and a signed result byte. They are
 * consumed from the stream in that order when the object is built from INetData.
 */
using System.IO;

namespace Com.Net
{
public class BuyGiftMsg_3000 
{
	
	public uint gift_id = 0;
	
	public ulong recv_pid = 0;
	
	public sbyte sc_result = 0;
	
	public BuyGiftMsg_3000()
	 {
	}
	
	public BuyGiftMsg_3000(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3000;
	}
	
	public void Read(MemoryStream msdata)
	{
		gift_id = NetUtils.ReadUInt(msdata);
		recv_pid = NetUtils.ReadULong(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3000 : " + " gift_id = " + gift_id + " recv_pid = " + recv_pid + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
