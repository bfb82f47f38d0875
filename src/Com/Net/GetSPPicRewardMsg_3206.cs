/*
 * Decodes message 3206 into pic_id and sc_result as unsigned bytes, followed by TreasurePicItem
 * entries read through ReadLoop.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class GetSPPicRewardMsg_3206 
{
	
	public byte pic_id = 0;
	
	public byte sc_result = 0;
	
	public List<TreasurePicItem> sc_item_id_list;
	
	public GetSPPicRewardMsg_3206()
	 {
	}
	
	public GetSPPicRewardMsg_3206(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3206;
	}
	
	public void Read(MemoryStream msdata)
	{
		pic_id = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
		// The item list is read last, after the two fixed bytes. Moving it earlier would shift
		// which bytes land in each field.
		sc_item_id_list = TreasurePicItem.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3206 : " + " pic_id = " + pic_id + " sc_result = " + sc_result + " sc_item_id_list.Count = " + sc_item_id_list.Count);
		return result;
	}
	
	
}	
}
