/*
 * Decodes message 3201 into an unsigned level byte and a uint experience value, followed by a
 * TreasurePicInfo list.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class ShowExplorePicInfoMsg_3201 
{
	
	public byte sc_explore_lv = 0;
	
	public uint sc_explore_exp = 0;
	
	public List<TreasurePicInfo> sc_treasure_pic_list;
	
	public ShowExplorePicInfoMsg_3201()
	 {
	}
	
	public ShowExplorePicInfoMsg_3201(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3201;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_explore_lv = NetUtils.ReadUByte(msdata);
		sc_explore_exp = NetUtils.ReadUInt(msdata);
		// This list uses TreasurePicInfo, not the TreasurePicItem read by messages 3204 and 3206.
		// It is read last and stays null until Read runs.
		sc_treasure_pic_list = TreasurePicInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3201 : " + " sc_explore_lv = " + sc_explore_lv + " sc_explore_exp = " + sc_explore_exp + " sc_treasure_pic_list.Count = " + sc_treasure_pic_list.Count);
		return result;
	}
	
	
}	
}
