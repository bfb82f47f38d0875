/*
 * Decodes message 2901 into two uint fields and one byte. The INetData constructor calls Read at
 * once, so an instance built that way is already filled.
 */
using System.IO;

namespace Com.Net
{
public class ActivityExchangeMsg_2901 
{
	
	public uint product_id = 0;
	
	public uint item_id = 0;
	
	public byte sc_result = 0;
	
	public ActivityExchangeMsg_2901()
	 {
	}
	
	public ActivityExchangeMsg_2901(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2901;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Read follows the stream order, not the declaration order, so item_id is read before
		// product_id.
		item_id = NetUtils.ReadUInt(msdata);
		product_id = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2901 : " + " item_id = " + item_id + " product_id = " + product_id + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
