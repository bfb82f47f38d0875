/*
 * Decodes message 3202 as three unsigned bytes, read in the order pic id, type and level. GetCode
 * and the ToString prefix both carry 3202.
 */
using System.IO;

namespace Com.Net
{
public class AddPicMsg_3202 
{
	
	public byte sc_pic_id = 0;
	
	public byte sc_type = 0;
	
	public byte sc_level = 0;
	
	public AddPicMsg_3202()
	 {
	}
	
	public AddPicMsg_3202(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3202;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_pic_id = NetUtils.ReadUByte(msdata);
		sc_type = NetUtils.ReadUByte(msdata);
		sc_level = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3202 : " + " sc_pic_id = " + sc_pic_id + " sc_type = " + sc_type + " sc_level = " + sc_level);
		return result;
	}
	
	
}	
}
