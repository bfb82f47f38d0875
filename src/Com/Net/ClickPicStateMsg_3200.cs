/*
 * Decodes message 3200 into an unsigned UI state byte followed by a ushort sc_count_down. As a
 * ushort, the countdown holds 0 to 65535.
 */
using System.IO;

namespace Com.Net
{
public class ClickPicStateMsg_3200 
{
	
	public byte sc_ui_state = 0;
	
	public ushort sc_count_down = 0;
	
	public ClickPicStateMsg_3200()
	 {
	}
	
	public ClickPicStateMsg_3200(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3200;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_ui_state = NetUtils.ReadUByte(msdata);
		sc_count_down = NetUtils.ReadUShort(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3200 : " + " sc_ui_state = " + sc_ui_state + " sc_count_down = " + sc_count_down);
		return result;
	}
	
	
}	
}
