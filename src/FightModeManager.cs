using System;
using Com.Data;
using Com.Game.Behavior.View;
using DORVOZA.Common;

/// <summary>
/// Answers the battle UI's per-mode questions (result view, records, voice, spectating, team
/// limits) from the current FightModel.mode.
/// </summary>
public class FightModeManager : Singleton<FightModeManager>
{
    /// <summary>Match start's sc_waiting when this time of day is closed to the mode.</summary>
    private const sbyte MATCH_TIME_CLOSED = -3;

    private static FightMode Mode
    {
        get { return Singleton<FightModel>.Instance.mode; }
    }

    /// <summary>Modes fought in teams: no joining from the spectator seat, a list of team
    /// members to follow and a free camera instead.</summary>
    private static bool IsTeamMode(FightMode mode)
    {
        return mode == FightMode.Team || mode == FightMode.FamilyWar || mode == FightMode.TeamActivity
            || mode == FightMode.Match || mode == FightMode.TwoTeam || mode == FightMode.EloTeam;
    }

    /// <summary>The share log's pvp id is the mode's value.</summary>
    public static uint GetSharePvpMode()
    {
        return (uint)Mode;
    }

    public string GetFightModeName(FightMode mode)
    {
        switch (mode)
        {
            case FightMode.Free: return "无尽模式";
            case FightMode.Limit: return "限时模式";
            case FightMode.Team: return "团战模式";
            case FightMode.Kill: return "击杀模式";
            case FightMode.AI: return "练习模式";
            case FightMode.FamilyWar: return "战盟战";
            case FightMode.TeamActivity: return "战场模式";
            case FightMode.Match: return "比赛模式";
            case FightMode.TwoTeam: return "双人模式";
            case FightMode.EloTeam: return "排位赛";
            default: return mode.ToString();
        }
    }

    /// <summary>Family war and team activity end in the war result, Elo team fights in theirs,
    /// every other mode in the rank list.</summary>
    public void OpenResultView()
    {
        switch (Mode)
        {
            case FightMode.FamilyWar:
            case FightMode.TeamActivity:
                Singleton<FamilyWarResultView>.Instance.OpenView();
                break;
            case FightMode.EloTeam:
                Singleton<TeamEloResultView>.Instance.OpenView();
                break;
            default:
                Singleton<FightRankView>.Instance.OpenView();
                break;
        }
    }

    public bool IsFightResultPanelOpened()
    {
        return Singleton<FightRankView>.Instance.isOpened || Singleton<FamilyWarResultView>.Instance.isOpened
            || Singleton<TeamEloResultView>.Instance.isOpened;
    }

    /// <summary>Longer than the kept record: the limited-time record in Limit mode, the free
    /// record otherwise.</summary>
    public bool IsNewRecord(int length)
    {
        PersonCenterData data = Singleton<PersonCenterModule>.Instance.myPcData;
        if (data == null) return false;
        uint record = Mode == FightMode.Limit ? data.personalRecord : data.freeRecord;
        return length > record;
    }

    /// <summary>Today's best length, or -1 while there is none.</summary>
    public int GetTodayBest()
    {
        int best = Singleton<LoginModel>.Instance.todayBestLength;
        return best > 0 ? best : -1;
    }

    /// <summary>The countdown belongs to the limited-time mode.</summary>
    public bool IsNeedShowCD()
    {
        return Mode == FightMode.Limit;
    }

    /// <summary>Voice goes to other players, so practice against robots has none.</summary>
    public bool NeedShowVoice()
    {
        return Mode != FightMode.AI;
    }

    public int GetNextTalkCD()
    {
        return TGlobalParam.GetInt("voicecd_teamui");
    }

    public bool IsNeedShowWatchPlay()
    {
        return !IsTeamMode(Mode) && Mode != FightMode.AI;
    }

    public bool IsNeedShowWatchList()
    {
        return IsTeamMode(Mode);
    }

    public bool CanChangeFreeView()
    {
        return IsTeamMode(Mode);
    }

    /// <summary>Invites are dropped while fighting in a mode whose team is fixed for the fight.</summary>
    public bool IsTeamInviteRece()
    {
        return World.isInBattle && (Mode == FightMode.FamilyWar || Mode == FightMode.TeamActivity
            || Mode == FightMode.Match || Mode == FightMode.EloTeam);
    }

    /// <summary>A team match refused because team fights are closed at this hour.</summary>
    public bool CheckTeamTimeLimit(sbyte fightCount)
    {
        return fightCount == MATCH_TIME_CLOSED && (Mode == FightMode.Team || Mode == FightMode.TwoTeam) && !TeamModel.IsTeamDayOpen();
    }

    public void NotifyTeamTimeLimit()
    {
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose("组队模式开放时间：" + Singleton<TeamModel>.Instance.GetTeamOpenTime());
    }

    /// <summary>Asks first; leave runs only when the player agrees.</summary>
    public void OnSureExit(Action leave)
    {
        Singleton<ConfirmView>.Instance.ShowSureCancel("确定要退出战斗吗？", sureAction: leave);
    }
}
