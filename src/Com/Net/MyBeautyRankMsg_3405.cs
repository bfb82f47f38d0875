/*
 * Decodes message 3405 into two unsigned bytes, index and num, then two uints, a PBeautyInfo list
 * and a signed result byte.
 */
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
public class MyBeautyRankMsg_3405 
{
	
	public byte index = 0;
	
	public byte num = 0;
	
	public uint sc_total = 0;
	
	public uint sc_recv_flowers = 0;
	
	public List<PBeautyInfo> sc_beauty;
	
	public sbyte sc_result = 0;
	
	public MyBeautyRankMsg_3405()
	 {
	}
	
	public MyBeautyRankMsg_3405(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3405;
	}
	
	public void Read(MemoryStream msdata)
	{
		index = NetUtils.ReadUByte(msdata);
		num = NetUtils.ReadUByte(msdata);
		sc_total = NetUtils.ReadUInt(msdata);
		sc_recv_flowers = NetUtils.ReadUInt(msdata);
		// The list sits between fixed fields. sc_result can be read only after
		// PBeautyInfo.ReadLoop has consumed every entry.
		sc_beauty = PBeautyInfo.ReadLoop(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3405 : " + " index = " + index + " num = " + num + " sc_total = " + sc_total + " sc_recv_flowers = " + sc_recv_flowers + " sc_beauty.Count = " + sc_beauty.Count + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
