/*
 * Decodes message 3103 into a ulong sc_come_back_num and a list of unsigned bytes. The layout
 * matches GetComeBackInfoMsg_3100 and differs only in the code and the first field's name.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class GetRecallInfoMsg_3103 
{
	
	public ulong sc_come_back_num = 0;
	
	public List<byte> sc_reward_state_list;
	
	public GetRecallInfoMsg_3103()
	 {
	}
	
	public GetRecallInfoMsg_3103(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3103;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_come_back_num = NetUtils.ReadULong(msdata);
		// sc_reward_state_list is null until this line runs, and ToString reads its Count.
		sc_reward_state_list = NetUtils.ReadLoopUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3103 : " + " sc_come_back_num = " + sc_come_back_num + " sc_reward_state_list.Count = " + sc_reward_state_list.Count);
		return result;
	}
	
	
}	
}
