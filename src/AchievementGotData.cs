using Com.Net;

/// <summary>
/// Payload of message 3502. score is the new total, and addScore is what this award added.
/// </summary>
public class AchievementGotData
{
	public int id = 0;					// 成就id
	public int level = 0;				// 当前成就等级
	public int score = 0;				// 当前总点数
	public int addScore = 0;			// 当前加的点数

	public AchievementGotData()
	{
		this.id = 0;					// 成就id
		this.level = 0;				// 当前成就等级
		this.score = 0;			// 当前总点数
		this.addScore = 0;			// 当前加的点数
	}

	public AchievementGotData(GetAchievementMsg_3502 info)
	{
		this.id = (int)info.sc_id;					// 成就id
		this.level = info.sc_level;				// 当前成就等级
		this.score = info.sc_score;			// 当前总点数
		this.addScore = info.sc_add_score;			// 当前加的点数
	}
}
