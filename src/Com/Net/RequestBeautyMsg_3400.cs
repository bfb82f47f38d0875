/*
 * Decodes message 3400 into a gender byte, two uint counts, a state byte, a uint received count, a
 * PBeautyInfo list and a signed result.
 */
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
public class RequestBeautyMsg_3400 
{
	
	public byte gender = 0;
	
	public uint sc_flowers = 0;
	
	public uint sc_bouquet = 0;
	
	public byte sc_state = 0;
	
	public uint sc_recv_flowers = 0;
	
	public List<PBeautyInfo> sc_beauty;
	
	public sbyte sc_result = 0;
	
	public RequestBeautyMsg_3400()
	 {
	}
	
	public RequestBeautyMsg_3400(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3400;
	}
	
	public void Read(MemoryStream msdata)
	{
		gender = NetUtils.ReadUByte(msdata);
		sc_flowers = NetUtils.ReadUInt(msdata);
		sc_bouquet = NetUtils.ReadUInt(msdata);
		sc_state = NetUtils.ReadUByte(msdata);
		sc_recv_flowers = NetUtils.ReadUInt(msdata);
		// As in MyBeautyRankMsg_3405, the list comes before the trailing result. sc_result is
		// reached only after every PBeautyInfo entry has been consumed.
		sc_beauty = PBeautyInfo.ReadLoop(msdata);
		sc_result = NetUtils.ReadByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3400 : " + " gender = " + gender + " sc_flowers = " + sc_flowers + " sc_bouquet = " + sc_bouquet + " sc_state = " + sc_state + " sc_recv_flowers = " + sc_recv_flowers + " sc_beauty.Count = " + sc_beauty.Count + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
