/*
 * Decodes message 1114 as one unsigned 16-bit countdown value, which can therefore range from 0 to
 * 65535.
 */
using System.IO;
using System.Net.Sockets;

namespace Com.Net
{
public class WarCountDownMsg_1114
{
	public ushort sc_count_down = 0;


	public WarCountDownMsg_1114()
	{
	}
	
	public WarCountDownMsg_1114(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode() { return 1114; }
	
	public void Read( System.IO.MemoryStream msdata)
	{
		sc_count_down = NetUtils.ReadUShort(msdata);
	}

	public override string ToString(){
		return "Cmd.C_1114 :  sc_count_down = " + sc_count_down+""
			;
	}
}
}
