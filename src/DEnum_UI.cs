/*
 * UI enumerations for view, report, sign tab, chat, recharge, ready view, rank and reward tip
 * kinds.
 */
using UnityEngine;

public enum ViewType
{
    NormalView = 0,
    MainView,
    BottomView,
}

public enum ReportType
{
    FightRank = 1,
    Watch = 2,
}

public enum SignViewTab
{ 
	Sign=1,
	Wake=2,
	Back=3,
}

public enum TalkType
{
    Fight = 1, 
	TeamView = 2,
	FamilyWar = 3,
	FamilyWarTeam = 4,
	Match = 5,
	/// <summary>
	/// Family and Team alias FamilyWar and FamilyWarTeam, so they equal 3 and 4.
	/// </summary>
	Family = FamilyWar,
	Team = FamilyWarTeam,
}

public enum RechargeType
{
	Normal = 1,
	VIP = 2,
}

public enum ReadyViewType
{
	FamilyWar = 1,
	Corps = 2,	
}


public enum RankType
{
    Score = 0,
    Fans = 1,
    Guild = 2,
	Popularity = 3,
}

public enum RewardTipType { 
	SignGet =1,
	BoxGet = 2,
	BoxGeted = 3,
	BoxShow = 4,
}
