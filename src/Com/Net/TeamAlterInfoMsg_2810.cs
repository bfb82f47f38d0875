/*
 * Decodes message 2810 into a uint sc_chinese_id followed by a list of strings read with
 * NetUtils.ReadLoopString.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class TeamAlterInfoMsg_2810 
{
	
	public uint sc_chinese_id = 0;
	
	public List<string> sc_args;
	
	public TeamAlterInfoMsg_2810()
	 {
	}
	
	public TeamAlterInfoMsg_2810(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2810;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_chinese_id = NetUtils.ReadUInt(msdata);
		// sc_args is null until this line runs. ToString reports only its Count, not its contents.
		sc_args = NetUtils.ReadLoopString(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2810 : " + " sc_chinese_id = " + sc_chinese_id + " sc_args.Count = " + sc_args.Count);
		return result;
	}
	
	
}	
}
