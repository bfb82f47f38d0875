/*
 * Decodes message 3502 into an achievement id, a level byte and two ushort scores, read in
 * declaration order. sc_score and sc_add_score each range from 0 to 65535.
 */
using System.IO;

namespace Com.Net
{
public class GetAchievementMsg_3502 
{
	
	public uint sc_id = 0;
	
	public byte sc_level = 0;
	
	public ushort sc_score = 0;
	
	public ushort sc_add_score = 0;
	
	public GetAchievementMsg_3502()
	 {
	}
	
	public GetAchievementMsg_3502(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3502;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_id = NetUtils.ReadUInt(msdata);
		sc_level = NetUtils.ReadUByte(msdata);
		sc_score = NetUtils.ReadUShort(msdata);
		sc_add_score = NetUtils.ReadUShort(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3502 : " + " sc_id = " + sc_id + " sc_level = " + sc_level + " sc_score = " + sc_score + " sc_add_score = " + sc_add_score);
		return result;
	}
	
	
}	
}
