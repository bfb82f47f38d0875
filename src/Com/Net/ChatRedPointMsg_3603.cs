/*
 * Decodes message 3603 into a ulong sc_pid, a uint sc_new_chat_num and an unsigned sc_flag byte.
 * They are read in declaration order from the INetData stream.
 */
using System.IO;

namespace Com.Net
{
public class ChatRedPointMsg_3603 
{
	
	public ulong sc_pid = 0;
	
	public uint sc_new_chat_num = 0;
	
	public byte sc_flag = 0;
	
	public ChatRedPointMsg_3603()
	 {
	}
	
	public ChatRedPointMsg_3603(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3603;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_pid = NetUtils.ReadULong(msdata);
		sc_new_chat_num = NetUtils.ReadUInt(msdata);
		sc_flag = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3603 : " + " sc_pid = " + sc_pid + " sc_new_chat_num = " + sc_new_chat_num + " sc_flag = " + sc_flag);
		return result;
	}
	
	
}	
}
