/*
 * Decodes message 3100 into a ulong recall player id followed by a list of unsigned bytes. The
 * list is read with NetUtils.ReadLoopUByte.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class GetComeBackInfoMsg_3100 
{
	
	public ulong sc_recall_player_id = 0;
	
	public List<byte> sc_reward_state_list;
	
	public GetComeBackInfoMsg_3100()
	 {
	}
	
	public GetComeBackInfoMsg_3100(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3100;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_recall_player_id = NetUtils.ReadULong(msdata);
		// ReadLoopUByte decides how many entries to take. The list stays null until Read runs, and
		// ToString reads its Count.
		sc_reward_state_list = NetUtils.ReadLoopUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3100 : " + " sc_recall_player_id = " + sc_recall_player_id + " sc_reward_state_list.Count = " + sc_reward_state_list.Count);
		return result;
	}
	
	
}	
}
