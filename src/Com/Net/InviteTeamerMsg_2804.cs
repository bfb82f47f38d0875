/*
 * Decodes message 2804, whose only field is the unsigned byte sc_close_ui. Read takes it once when
 * the object is built from INetData.
 */
using System.IO;

namespace Com.Net
{
public class InviteTeamerMsg_2804 
{
	
	public byte sc_close_ui = 0;
	
	public InviteTeamerMsg_2804()
	 {
	}
	
	public InviteTeamerMsg_2804(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2804;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_close_ui = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2804 : " + " sc_close_ui = " + sc_close_ui);
		return result;
	}
	
	
}	
}
