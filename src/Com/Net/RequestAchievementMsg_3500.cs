/*
 * Decodes message 3500 into a ulong pid, a ushort score, a byte rate and a uint current
 * achievement, followed by a PAchievementInfo list.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class RequestAchievementMsg_3500 
{
	
	public ulong pid = 0;
	
	public ushort sc_score = 0;
	
	public byte sc_rate = 0;
	
	public uint sc_current_achievement = 0;
	
	public List<PAchievementInfo> sc_achievements;
	
	public RequestAchievementMsg_3500()
	 {
	}
	
	public RequestAchievementMsg_3500(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3500;
	}
	
	public void Read(MemoryStream msdata)
	{
		pid = NetUtils.ReadULong(msdata);
		sc_score = NetUtils.ReadUShort(msdata);
		sc_rate = NetUtils.ReadUByte(msdata);
		sc_current_achievement = NetUtils.ReadUInt(msdata);
		// The list is read last, after the fixed fields. sc_achievements stays null on an instance
		// made with the parameterless constructor until Read is called.
		sc_achievements = PAchievementInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3500 : " + " pid = " + pid + " sc_score = " + sc_score + " sc_rate = " + sc_rate + " sc_current_achievement = " + sc_current_achievement + " sc_achievements.Count = " + sc_achievements.Count);
		return result;
	}
	
	
}	
}
