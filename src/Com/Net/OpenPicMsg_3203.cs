/*
 * Decodes message 3203 as three unsigned bytes, op_type, pic_index and sc_result, followed by a
 * ushort sc_count_down. All four are read in declaration order.
 */
using System.IO;

namespace Com.Net
{
public class OpenPicMsg_3203 
{
	
	public byte op_type = 0;
	
	public byte pic_index = 0;
	
	public byte sc_result = 0;
	
	public ushort sc_count_down = 0;
	
	public OpenPicMsg_3203()
	 {
	}
	
	public OpenPicMsg_3203(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3203;
	}
	
	public void Read(MemoryStream msdata)
	{
		op_type = NetUtils.ReadUByte(msdata);
		pic_index = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
		// The countdown comes last and, as a ushort, ranges from 0 to 65535.
		sc_count_down = NetUtils.ReadUShort(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3203 : " + " op_type = " + op_type + " pic_index = " + pic_index + " sc_result = " + sc_result + " sc_count_down = " + sc_count_down);
		return result;
	}
	
	
}	
}
