/*
 * Holds one achievement's id, level, progress count and tick list, built empty, from a table row
 * (id only, no progress) or from a server info record.
 */
using System.Collections.Generic;
using Com.Data;
using Com.Net;

public class AchievementData
{
	public int id = 0;					// 成就id
	public int level = 0;				// 当前成就等级
	public int achieve_num = 0;			// 当前结果
	public List<uint> tick = new List<uint>();

	public AchievementData()
	{
		this.id = 0;					// 成就id
		this.level = 0;				// 当前成就等级
		this.achieve_num = 0;			// 当前结果
		this.tick = new List<uint>();
	}

	public AchievementData(TAchievement info)
	{
		this.id = info.id;					// 成就id
		this.level = 0;				// 当前成就等级
		this.achieve_num = 0;			// 当前结果
		this.tick = new List<uint>();
	}

	public AchievementData(PAchievementInfo info)
	{
		this.id = (int)info.id;					// 成就id
		this.level = info.level;				// 当前成就等级
		this.achieve_num = (int)info.achieve_num;			// 当前结果
		// Shares the message's list object rather than copying it.
		this.tick = info.tick;
	}
}
