/*
 * Decodes message 3204 into a pic index byte and a result byte, then a list of TreasurePicItem
 * read by that type's ReadLoop.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class GetPicRewardMsg_3204 
{
	
	public byte pic_index = 0;
	
	public byte sc_result = 0;
	
	public List<TreasurePicItem> sc_item_id_list;
	
	public GetPicRewardMsg_3204()
	 {
	}
	
	public GetPicRewardMsg_3204(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3204;
	}
	
	public void Read(MemoryStream msdata)
	{
		pic_index = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
		// The list follows the two fixed bytes in the stream. GetSPPicRewardMsg_3206 uses the same
		// layout, with pic_id in place of pic_index.
		sc_item_id_list = TreasurePicItem.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3204 : " + " pic_index = " + pic_index + " sc_result = " + sc_result + " sc_item_id_list.Count = " + sc_item_id_list.Count);
		return result;
	}
	
	
}	
}
