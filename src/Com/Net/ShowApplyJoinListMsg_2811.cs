/*
 * Decodes message 2811, a single list of PTeamApplyPlayer read by that type's ReadLoop. The list
 * is null until Read runs, and ToString reads its Count.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class ShowApplyJoinListMsg_2811 
{
	
	public List<PTeamApplyPlayer> sc_apply_list;
	
	public ShowApplyJoinListMsg_2811()
	 {
	}
	
	public ShowApplyJoinListMsg_2811(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2811;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_apply_list = PTeamApplyPlayer.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2811 : " + " sc_apply_list.Count = " + sc_apply_list.Count);
		return result;
	}
	
	
}	
}
