/*
 * Holds the client-side competition state: start tick, phase, round, leader, fighter and member
 * lists, and the set of online pids. A 1106 reply replaces all of it through SetCompetitionInfo, a
 * 1110 reply refreshes only the timing through SetTime, and AddFighter, KickFighter and
 * UpdateOnline apply single changes. ClickCompetition sends 1106 and opens CompetitionView after
 * the reply unless the state is NOT_READY. GetStartTimeString formats the start time and the
 * remaining countdown.
 */
using Com.Data;
using Com.Net;
using System;
using System.Collections.Generic;
using DORVOZA.Common;

/// <summary>
/// Values are cast directly from a server byte. 2 and 4 have no name here, and any byte still casts
/// to this type.
/// </summary>
public enum CompetitionState
{
    NOT_READY = 0,
    READY = 1,
    PICK_UP_MEMBER=3,
    CLICK_INTO=5,
    CLICK_INTO_ASK=6,
    JOIN_GAME=7
}

public class CompetitionModel : BaseModel<CompetitionModel>
{
    public uint startTime;
    List<TeamData> memberList;
    public List<TeamData> MemberList { get { return memberList; } set { memberList = value; } }
    List<TeamData> fighterList;
    public List<TeamData> FighterList { get { return fighterList; } set { fighterList = value; } }
    ulong leaderPid;
    public ulong LeaderPid { get { return leaderPid; } set { leaderPid = value; } }
    ulong changePid;
    public ulong ChangePid { get { return changePid; } set { changePid = value; } }
    CompetitionState state;
    public CompetitionState State { get { return state; } set { state = value; } }
    uint round;
    public uint curRound { get { return round; } set { round = value; } }
    /// <summary>
    /// Stays null until the first SetCompetitionInfo, and UpdateOnline skips its work in that case.
    /// </summary>
    HashSet<ulong> onlines;
    public HashSet<ulong> OnlineSet { get { return onlines; } set { onlines = value; } }

    

    /// <summary>
    /// 是否已经进入了比赛服
    /// </summary>
    public bool IsCompetitionServer = false;

    static Action okCallBack;

    public CompetitionModel()
    {
        FighterList = new List<TeamData>();
        MemberList = new List<TeamData>();
    }

    public void SetCompetitionInfo(PlayerClickGameMsg_1106 msg)
    {
        // Rebuilds both lists in place but replaces OnlineSet with a new set rather than clearing
        // the old one.
        State = (CompetitionState)msg.sc_state;
        startTime = msg.sc_start_tick;
        LeaderPid = msg.sc_leader;
        curRound = msg.sc_cur_war_num;
        FighterList.Clear();
        for(int i=0;i<msg.sc_fighters.Count;i++)
        {
            FighterList.Add(new TeamData(msg.sc_fighters[i]));
        }
        MemberList.Clear();
        for (int i = 0; i < msg.sc_members.Count; i++)
        {
            MemberList.Add(new TeamData(msg.sc_members[i]));
        }
        OnlineSet = new HashSet<ulong>();
        for(int i=0;i<msg.sc_onlines.Count;i++)
        {
            OnlineSet.Add(msg.sc_onlines[i]);
        }
    }

    public void SetTime(uint startTime,byte state,uint round)
    {
        this.startTime = startTime;
        State = (CompetitionState)state;
        curRound = round;
    }

    /// <summary>
    /// Searches members first, then fighters, and returns the first match. It returns null when the
    /// pid is in neither list.
    /// </summary>
    TeamData GetDataByPid(ulong pid)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].pid == pid)
                return memberList[i];
        }
        for (int i = 0; i < fighterList.Count; i++)
        {
            if (fighterList[i].pid == pid)
                return fighterList[i];
        }
        return null;
    }

    /// <summary>
    /// Moves a pid from members to fighters. A pid found in neither list is ignored.
    /// </summary>
    public void AddFighter(ulong pid)
    {
        TeamData data = GetDataByPid(pid);
        if (data == null)
            return;
        memberList.Remove(data);
        fighterList.Add(data);
    }

    public void KickFighter(ulong pid)
    {
        TeamData data = GetDataByPid(pid);
        if (data == null)
            return;
        fighterList.Remove(data);
        memberList.Add(data);
    }

    public string GetStartTimeString()
    {
        // NOT_READY has no start time to show and yields an empty string.
        if (State == CompetitionState.NOT_READY)
            return ""; 
        DateTime time = CommonUtils.GetDateTimeBySecond(startTime);
        string timeString = TLanguage.GetContent(240551, time.Month, time.Day, time.Hour, time.Minute);
        string leftString;
        // When the start has passed, GetLeftTime is 0 and the countdown part is left empty. For
        // example, start 1000 and now 940 gives 60 seconds, formatted by GetTimeForHMS.
        if(GetLeftTime()==0)
        {
            leftString = "";
        }else
            leftString = TLanguage.GetContent(240552, CommonUtils.GetTimeForHMS((int)GetLeftTime()));
        return string.Format("{0}        {1}", timeString, leftString);
    }

    public uint GetLeftTime()
    {
        // Clamps at 0 because startTime and the timestamp are unsigned here, and subtracting past
        // the start would wrap around instead of going negative.
        if (ServerTime.Instance.Timestamp > startTime)
            return 0;
        return startTime - ServerTime.Instance.Timestamp;
    }

    public bool IsOnline(ulong pid)
    {
        return OnlineSet.Contains(pid);
    }

    public void UpdateOnline(ulong pid,bool isOnline)
    {
        if (onlines == null)
            return;
        if (isOnline)
            onlines.Add(pid);
        else
            onlines.Remove(pid);
    }

    public void ClickCompetition()
    {
        // Registered once, before the send. On the 1106 command it reads the model state and opens
        // the view unless the state is NOT_READY.
        CmdEventDispatcher.AddCmdListenerOnce(1106, delegate 
        {
            if (Singleton<CompetitionModel>.Instance.State == CompetitionState.NOT_READY)
            {
                return;
            }
            else
                Singleton<CompetitionView>.Instance.OpenView();
        });
        Singleton<CompetitionControl>.Instance.Send1106_ClickCompetition();
    }
}
