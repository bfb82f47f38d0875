/*
 * Decodes message 3104 into two unsigned bytes, sc_recall_show then sc_come_back_show. Read takes
 * them in declaration order when the object is built from INetData.
 */
using System.IO;

namespace Com.Net
{
public class ShowComeBackStateMsg_3104 
{
	
	public byte sc_recall_show = 0;
	
	public byte sc_come_back_show = 0;
	
	public ShowComeBackStateMsg_3104()
	 {
	}
	
	public ShowComeBackStateMsg_3104(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3104;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_recall_show = NetUtils.ReadUByte(msdata);
		sc_come_back_show = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3104 : " + " sc_recall_show = " + sc_recall_show + " sc_come_back_show = " + sc_come_back_show);
		return result;
	}
	
	
}	
}
