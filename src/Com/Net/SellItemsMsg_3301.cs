/*
 * Decodes message 3301 into a uint sc_cur_stone and a signed result byte. BuyItemsMsg_3302 uses
 * the same layout under a different code.
 */
using System.IO;

namespace Com.Net
{
public class SellItemsMsg_3301 
{
	
	public uint sc_cur_stone = 0;
	
	public sbyte sc_result = 0;
	
	public SellItemsMsg_3301()
	 {
	}
	
	public SellItemsMsg_3301(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3301;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_cur_stone = NetUtils.ReadUInt(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3301 : " + " sc_cur_stone = " + sc_cur_stone + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
