/*
 * Holds client-side copies of family-war data built from server messages: the war overview with
 * both sides' team lists, each team's summary, one team member or applicant, and the result board
 * of a finished fight. Each SetData copies fields from one message type. The classes that hold
 * lists clear them first, so calling SetData again on the same instance replaces the previous
 * contents instead of appending. Teams and result players are tagged isMyFamily according to which
 * message list they came from.
 */
using System.Collections.Generic;
using Com.Net;

/// <summary>
/// 门派战信息
/// </summary>
public class FamilyWarDataVo
{
    public uint fightStatus
    {
        get;
        set;
    }

    public uint cdTime
    {
        get;
        set;
    }

    public uint round
    {
        get;
        set;
    }

    public ulong myTeamId
    {
        get;
        set;
    }

    public uint isMyTeamFail
    {
        get;
        set;
    }

    public string fname
    {
        get;
        set;
    }

    public uint myScore
    {
        get;
        set;
    }

    // 门派战队伍
    public List<WarTeamInfo> myTeam = new List<WarTeamInfo>();
    public List<WarTeamInfo> otherTeam = new List<WarTeamInfo>();

    public void SetData(ShowGuildWarInfoMsg_2301 msg)
    {
        fname = msg.sc_self_guild_name;
        myScore = msg.sc_self_guild_score;
        myTeamId = msg.sc_self_team_id;
        isMyTeamFail = msg.sc_player_state;
        round = msg.sc_war_num;
        fightStatus = msg.sc_state;
        cdTime = msg.sc_count_down;
        // Own-side teams come from sc_self_team_list and are marked isMyFamily true; the other
        // side's list below is marked false.
        myTeam.Clear();
        for (var i = 0; i < msg.sc_self_team_list.Count; i++)
        {
            WarTeamInfo warTeamInfo = new WarTeamInfo();
            warTeamInfo.SetData(msg.sc_self_team_list[i]);
            warTeamInfo.isMyFamily = true;
            myTeam.Add(warTeamInfo);
        }

        otherTeam.Clear();
        for (var i = 0; i < msg.sc_other_team_list.Count; i++)
        {
            WarTeamInfo warTeamInfo = new WarTeamInfo();
            warTeamInfo.SetData(msg.sc_other_team_list[i]);
            warTeamInfo.isMyFamily = false;
            otherTeam.Add(warTeamInfo);
        }
    }
}

/// <summary>
/// 门派战队伍信息
/// </summary>
public class WarTeamInfo
{
    public ulong teamId
    {
        get;
        set;
    }

    public ulong leaderId
    {
        get;
        set;
    }

    public string leaderName
    {
        get;
        set;
    }
    public uint members
    {
        get;
        set;
    }
    public int status
    {
        get;
        set;
    }
    public bool isMyFamily
    {
        get;
        set;
    }
    public string fightRoom
    {
        get;
        set;
    }
    public ulong roomNumber
    {
        get;
        set;
    }

    public string familyName
    {
        get;
        set;
    }
    /// <summary>
    /// isMyFamily is not set here; FamilyWarDataVo.SetData assigns it after each call.
    /// </summary>
    public void SetData(PGuildWarTeamInfo info)
    {
        teamId = info.team_id;
        leaderId = info.leader_id;
        members = info.teamers_num;
        status = info.game_state;
        fightRoom = info.fight_room;
        leaderName = info.leader_name;
        roomNumber = info.room_id;
        familyName = info.guild_name;
    }
}

/// <summary>
/// 门派战组队界面成员信息数据vo
/// </summary>
public class WarTeamMemberData
{
    public ulong pid
    {
        get;
        set;
    }

    public uint sex
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }
    public uint grade
    {
        get;
        set;
    }

    public ulong teamId
    {
        get;
        set;
    }
    public ulong leaderId
    {
        get;
        set;
    }

    /// <summary>
    /// Applicant rows fill only pid, sex, name and grade; teamId is also left untouched, so a
    /// reused instance keeps earlier values.
    /// </summary>
    public void SetData(PTeamApplyPlayer info)
    {
        pid = info.pid;
        sex = info.gender;
        name = info.name;
        // grade takes the message's score field in both overloads.
        grade = info.score;
    }

    public void SetData(PTeamerInformation info,ulong teamId, ulong leaderId)
    {
        pid = info.pid;
        sex = info.gender;
        name = info.name;
        grade = info.score;
        this.teamId = teamId;
        this.leaderId = leaderId;
    }
}

/// <summary>
/// Result board for a finished fight, filled from one of three message types, with own and enemy
/// player lists.
/// </summary>
public class WarResultData
{
    public uint result
    {
        get;
        set;
    }

    public uint myScore
    {
        get;
        set;
    }
    public uint otherScore
    {
        get;
        set;
    }
    
    public List<WarResultPlayer> myRank =new List<WarResultPlayer>();
    public List<WarResultPlayer> otherRank = new List<WarResultPlayer>();

    public void SetData(GuildWarResultBoardMsg_1427 msg)
    {
        result = msg.sc_result;
        myScore = msg.sc_mine.score;
        otherScore = msg.sc_enemy.score;
        myRank.Clear();

        // Only the first player of a list can be MVP: on the own side when sc_result is 1, on the
        // enemy side when it is 0. Example: sc_result 0 makes enemy player 0 the MVP and every own
        // player false; any other result value marks no one.
        for (int i = 0; i < msg.sc_mine.players.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_mine.players[i]);
            res.isMyFamily = true;
            ///判断是否MVP
            if (msg.sc_result == 1 && i == 0)
                res.isMvp = true;
            else
                res.isMvp = false;
            myRank.Add(res);
        }

        otherRank.Clear();
        for (int i = 0; i < msg.sc_enemy.players.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_enemy.players[i]);
            res.isMyFamily = false;

            if (msg.sc_result == 0 && i == 0)
                res.isMvp = true;
            else
                res.isMvp = false;
            otherRank.Add(res);
        }
    }

    /// <summary>
    /// Here result is derived rather than sent: 1 when sc_win_team_id equals our team_id, else 0.
    /// Example: winner 7 with ours 7 gives 1; winner 9 gives 0. This overload sets neither the
    /// scores nor isMvp, so myScore and otherScore keep whatever an earlier SetData left.
    /// </summary>
    public void SetData(PointFightOverInfoMsg_1432 msg)
    {
        // 胜负
        if (msg.sc_win_team_id == msg.sc_mine.team_id)
            result = 1;
        else
            result = 0;
        myRank.Clear();

        for (int i = 0; i < msg.sc_mine.teamers.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_mine.teamers[i]);
            res.isMyFamily = true;
            myRank.Add(res);
        }

        otherRank.Clear();
        for (int i = 0; i < msg.sc_enemy.teamers.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_enemy.teamers[i]);
            res.isMyFamily = false;
            otherRank.Add(res);
        }
    }

    /// <summary>
    /// Same derivation for the 1436 message: result is 1 only when the winning team id matches our
    /// team_id, and the scores and MVP flags are left unset.
    /// </summary>
    public void SetData(EloFightOverInfoMsg_1436 msg)
    {
        // 胜负
        if (msg.sc_win_team_id == msg.sc_mine.team_id)
            result = 1;
        else
            result = 0;
        myRank.Clear();

        for (int i = 0; i < msg.sc_mine.teamers.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_mine.teamers[i]);
            res.isMyFamily = true;
            myRank.Add(res);
        }

        otherRank.Clear();
        for (int i = 0; i < msg.sc_enemy.teamers.Count; i++)
        {
            WarResultPlayer res = new WarResultPlayer();
            res.SetData(msg.sc_enemy.teamers[i]);
            res.isMyFamily = false;
            otherRank.Add(res);
        }
    }
}
