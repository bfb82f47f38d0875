/*
 * Decodes message 3302 into sc_cur_stone, a uint, followed by a signed result byte.
 * SellItemsMsg_3301 uses the same two-field layout under another code.
 */
using System.IO;

namespace Com.Net
{
public class BuyItemsMsg_3302 
{
	
	public uint sc_cur_stone = 0;
	
	public sbyte sc_result = 0;
	
	public BuyItemsMsg_3302()
	 {
	}
	
	public BuyItemsMsg_3302(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3302;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_cur_stone = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3302 : " + " sc_cur_stone = " + sc_cur_stone + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
