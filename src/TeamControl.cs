/*
 * Handles team messages for two server protocol families: the 17xx commands for normal teams and
 * the 28xx commands for cross-server activity and Elo teams. Public wrappers such as
 * SendLeaveTeam, DeleteTeamer, InviteTeamer and SendAnswerInvite choose the family from
 * TeamModel.teamType, so that field must be set before they are called. Incoming team lists from
 * either family go through UpdateTeamInfo, which rewrites the TeamModel singleton and opens,
 * refreshes or closes TeamView. Incoming invites set teamType and open InviteView, and a confirmed
 * answer can pull the player out of a team fight.
 */
using System.IO;
using Com.Data;
using Com.Net;

public class TeamControl : BaseControl<TeamControl>
{
    /// <summary>
    /// Holds the latest Elo score reply, which TeamEloView.UpdateData reads when its one-shot 2814
    /// listener fires. It stays null until the first reply is stored.
    /// </summary>
    public ShowEloScoreDataMsg_2814 eloScoreMsg;

    /// <summary>
    /// 监听服务器返回数据
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();

        // Each command number maps to one receive handler. Command 2814 is not in this list; its
        // handler is marked with ListenCmdAttribute instead.
        NetManager.Instance.AddCmd(1700, Rece1700_TeamInfo);
        NetManager.Instance.AddCmd(1701, Rece1701_TeamCreate);
        NetManager.Instance.AddCmd(1704, Rece1704_ReceInviteTeamer);
        NetManager.Instance.AddCmd(1706, Rece1706_ReceInviteMsg);
        NetManager.Instance.AddCmd(1707, Rece1707_AnsInviteMsg);
        NetManager.Instance.AddCmd(1709, Rece1709_TeamLeave);
        NetManager.Instance.AddCmd(1710, Rece1710_TeamAlert);
        NetManager.Instance.AddCmd(1714, Rece1714_CreateTeamAgain);
        NetManager.Instance.AddCmd(2800, Rece2800_TeamInfo);
        NetManager.Instance.AddCmd(2801, Rece2801_TeamCreate);
        NetManager.Instance.AddCmd(2804, Rece2804_ReceInviteTeamer);
        NetManager.Instance.AddCmd(2806, Rece2806_ReceGetInviteMsg);
        NetManager.Instance.AddCmd(2807, Rece2807_AnsInviteMsg);
        NetManager.Instance.AddCmd(2809, Rece2809_TeamLeave);
        NetManager.Instance.AddCmd(2810, Rece2810_TeamAlert);

        InitCmdAttributes();
    }

    public void SendLeaveTeam()
    {
        // Activity and Elo teams use the cross-server command 2809. Every other type, including
        // Normal, uses 1709.
        if (TeamModel.Instance.teamType == TeamType.Activity|| TeamModel.Instance.teamType == TeamType.Elo)
            Send2809_TeamLeave();
        else
            Send1709_TeamLeave();
    }

    public void DeleteTeamer(ulong pid)
    {
        if (TeamModel.Instance.teamType == TeamType.Activity || TeamModel.Instance.teamType == TeamType.Elo)
            Send2802_DeleteTeamer(pid);
        else
            Send1702_DeleteTeamer(pid);
    }

    public void InviteTeamer(ulong pid)
    {
        // Both cross-server team types share command 2804 and are told apart by the type byte.
        // Normal teams use 1704, which carries no type.
        if (TeamModel.Instance.teamType == TeamType.Activity)
            Send2804_InviteTeamer(pid, (byte)EnumTeamType.COLLECT_OPEN_ACTIVITY);
        else if (TeamModel.Instance.teamType == TeamType.Elo)
            Send2804_InviteTeamer(pid, (byte)EnumTeamType.ELO_BATTLE);
        else
            Send1704_InviteTeamer(pid);
    }

    public void SendAnswerInvite(string name, uint curcfgid, byte result, ulong teamId, ulong curinviteId)
    {
        if (TeamModel.Instance.teamType == TeamType.Activity || TeamModel.Instance.teamType == TeamType.Elo)
            Send2807_AnsInviteMsg(name, curcfgid, result, teamId, curinviteId);
        else
            Send1707_AnsInviteMsg(name, curcfgid, result, teamId, curinviteId);
    }

    /// <summary>
    /// 创建队伍
    /// </summary>
    public void Send1701_TeamCreate()
    {
        Com.Net.TeamModule_17.Send_1701(new MemoryStream());
    }

    /// <summary>
    /// 队长踢人
    /// </summary>
    /// <param name="pid"></param>
    public void Send1702_DeleteTeamer(ulong pid)
    {
        Com.Net.TeamModule_17.Send_1702(new MemoryStream(), pid);
    }

    public void Send1704_InviteTeamer(ulong pid)
    {
        Com.Net.TeamModule_17.Send_1704(new MemoryStream(), pid);
    }

    public void Send1707_AnsInviteMsg(string name, uint cfgid, byte result, ulong teamId, ulong inviteId)
    {
        // ResendFlag is true only for an accept answer, and UpdateTeamInfo clears it again when a
        // 1700 or 2800 team list arrives. The answer's cfgid, team id and inviter id are then kept
        // in TeamModel as the last normal-team answer.
        TeamModel.Instance.ResendFlag = result == (byte) EnumAnswerInviteRet.ACCEPT_INVITE;
        Com.Net.TeamModule_17.Send_1707(new MemoryStream(), name, cfgid, result, teamId, inviteId);
        TeamModel.Instance.lasCfgid = cfgid;
        TeamModel.Instance.lasTeamId = teamId;
        TeamModel.Instance.lasInviteId = inviteId;
    }

    /// <summary>
    /// 发送给服务器西
    /// </summary>
    public void Send1709_TeamLeave()
    {
        Com.Net.TeamModule_17.Send_1709(new MemoryStream());
    }

    public void Send1714_CreateTeamAgain()
    {
        Com.Net.TeamModule_17.Send_1714(new MemoryStream());
    }

    private void Rece1700_TeamInfo(INetData data)
    {
        TeamInformationMsg_1700 msg = new TeamInformationMsg_1700(data);
        OutLog.Debug(this, msg.ToString());
        // A 1700 message always belongs to a normal team, so the type is fixed here rather than
        // taken from the model.
        UpdateTeamInfo(msg.sc_teamer,msg.sc_leader,TeamType.Normal);
    }

    private void UpdateTeamInfo(global::System.Collections.Generic.List<PTeamerInformation> teamer, ulong leader, TeamType teamType)
    {
        // Any team list ends a pending wait. isInTeam is set to true first, and the membership
        // checks below may turn it back to false.
        if (WaitingView.Instance.isOpened)
            WaitingView.Instance.CloseView();

        TeamModel.Instance.ResendFlag = false;
        TeamModel.Instance.isInTeam = true;
        TeamModel.Instance.teamType = teamType;
        // Converts the wire records into TeamData before the list and the leader id are handed to
        // the model.
        global::System.Collections.Generic.List<TeamData> teams = new global::System.Collections.Generic.List<TeamData>();

        for (int i = 0; i < teamer.Count; i++)
        {
            PTeamerInformation pi = teamer[i];
            TeamData data = new TeamData(pi);
            teams.Add(data);
        }
        TeamModel.Instance.UpdateTeamData(teams, leader);
        // A team counts as present only with a non-zero leader and at least one member, so a list
        // of three members with leader 0 is handled as no team. When TeamView is closed, a present
        // team opens it unless the player accepted an invite in battle. When TeamView is open, it
        // is refreshed, or for no team it is closed together with FriendView.
        if (!TeamView.Instance.isOpened)
        {
            //有2个人以上
            if (leader != 0 && teamer.Count > 0)
            {
                //接受他人的邀请时，会自动创建队伍
                //由于在服务器使用异步线程处理，会先收到创建队伍的消息，再受到加入队伍的消息（此时注释了先邀请队友的消息）
                //自动打开了队伍界面，后来接受邀请的流程重新打开了队伍界面出了BUG，故修改为都不弹出队伍界面
                //然后再收到加入队伍的消息，又弹出队伍界面（此时队伍界面已存在，不再执行创建逻辑）
                if (!TeamModel.Instance.isReceiveTeamInvite)
                {
                    // isReceiveTeamInvite is not reset in this method, so once it is set it keeps
                    // suppressing this automatic opening.
                    EventDispatcher.TriggerEvent(GameEvent.Enter_Team_Room, true);
                    EventDispatcher.TriggerEvent(GameEvent.Hide_Fx_View, true);
                    TeamView.Instance.OpenView();
                }
            }
            //没有人
            else
            {
                TeamModel.Instance.isInTeam = false;
                EventDispatcher.TriggerEvent(GameEvent.Enter_Team_Room, false);
                EventDispatcher.TriggerEvent(GameEvent.Hide_Fx_View, false);
            }
        }
        else
        {
            if (leader == 0 || teamer.Count == 0)
            {
                EventDispatcher.TriggerEvent(GameEvent.Enter_Team_Room, false);
                EventDispatcher.TriggerEvent(GameEvent.Hide_Fx_View, false);
                TeamView.Instance.CloseView();
                if (FriendView.Instance.isOpened)
                    FriendView.Instance.CloseView();

                TeamModel.Instance.isInTeam = false;
            }
            else
            {
                TeamView.Instance.OnGetTeamInfo();
            }
        }
    }

    private void Rece1701_TeamCreate(INetData data)
    {
        CreateTeamMsg_1701 msg = new CreateTeamMsg_1701(data);
        // BEGIN_CREATE needs no action. Only a success result closes the waiting view and any open
        // TeamView; other results are ignored.
        if (msg.sc_result == (byte) EnumCreateRet.BEGIN_CREATE)
        {
        }
        else if (msg.sc_result == (byte) EnumCreateRet.CREATE_SUCESS)
        {
            if (WaitingView.Instance.isOpened)
                WaitingView.Instance.CloseView();
            if (TeamView.Instance.isOpened)
                TeamView.Instance.CloseView();

        }
    }

    private void Rece1704_ReceInviteTeamer(INetData data)
    {
        InviteTeamerMsg_1704 msg = new InviteTeamerMsg_1704(data);
        // Only a close_ui value of 1 closes the friend list; any other value leaves it open.
        if (msg.sc_close_ui == 1)
        {
            if (FriendView.Instance.isOpened)
                FriendView.Instance.CloseView();
        }

    }

    private void Rece1706_ReceInviteMsg(INetData data)
    {
        ReceiveInviteMsg_1706 msg = new ReceiveInviteMsg_1706(data);
        OutLog.Debug(this, msg.ToString());
        TeamData td = new TeamData(msg.sc_invite_info);
        // Because && binds tighter than ||, the last clause is a single condition: the
        // accept-invite setting blocks invites only while the player is in team fight mode and in
        // battle. An invite that arrives while another one is shown is dropped, not queued.
        if (InviteView.Instance.isOpened 
            || World.isInAIBattle
            ||FightModeManager.Instance.IsTeamInviteRece()
            ||!SettingCfg.isAcceptInvite && FightModel.Instance.mode == EnumFightMode.TeamFightMode && World.isInBattle )   //如果组队界面已经打开了则不需要再打开邀请界面
            return;

        //战斗结束后，自动打开广播界面，导致战斗界面消失
        if(World.isInBattle && World.isPlayingGame)
            return;

        // teamType is set before opening because InviteView reads it for its look and
        // SendAnswerInvite reads it to pick command 1707.
        TeamModel.Instance.teamType = TeamType.Normal;
        // The team id and inviter data reach the view through the open callback, which captures
        // msg and td.
        InviteView.Instance.OpenView(0, () => InviteView.Instance.OnGetInviteInfo(msg.sc_team_id, td));
    }

    private void Rece1707_AnsInviteMsg(INetData data)
    {
        AnswerInviteRequestMsg_1707 msg = new AnswerInviteRequestMsg_1707(data);
        // The player leaves the fight only for a CONFIRM result while in a team fight battle.
        if (FightModel.Instance.mode == EnumFightMode.TeamFightMode &&
            World.isInBattle &&
            msg.sc_result == (int)EnumAnswerInviteRequestRet.CONFIRM)
        {
            //当玩家在战斗中，被别人邀请进入队伍成功后，自动退出战斗
            FightControl.Instance.Send1104_LeaveFight();
        }
    }

    private void Rece1709_TeamLeave(INetData data)
    {
    }

    private void Rece1710_TeamAlert(INetData data)
    {
        TeamAlterInfoMsg_1710 msg = new TeamAlterInfoMsg_1710(data);
        // The server's arguments fill the placeholders of the localized text with the given id. A
        // placeholder index past the argument count makes string.Format throw a FormatException.
        string[] arr = msg.sc_args.ToArray();
        string str = string.Format(TLanguage.GetContent((int)msg.sc_chinese_id), arr);
        NotifyView.Instance.ShowMiddleAutoClose(str, 2);
    }
    
    private void Rece1714_CreateTeamAgain(INetData data)
    {
        CreateTeamAgainMsg_1714 msg = new CreateTeamAgainMsg_1714(data);
        OutLog.Debug(this, msg.ToString());
    }

    #region 合并库


    /// <summary>
    /// Creation uses the activity type unless the caller passes a different type byte.
    /// </summary>
    public void Send2801_TeamCreate(byte type = (byte)EnumTeamType.COLLECT_OPEN_ACTIVITY)
    {
        Com.Net.CrossTeamModule_28.Send_2801(new MemoryStream(),type);
    }

    /// <summary>
    /// 队长踢人
    /// </summary>
    /// <param name="pid"></param>
    public void Send2802_DeleteTeamer(ulong pid)
    {
        Com.Net.CrossTeamModule_28.Send_2802(new MemoryStream(), pid);
    }

    public void Send2804_InviteTeamer(ulong pid, byte type=(byte)EnumTeamType.COLLECT_OPEN_ACTIVITY)
    {
        Com.Net.CrossTeamModule_28.Send_2804(new MemoryStream(), pid,type);
    }

    public void Send2807_AnsInviteMsg(string name, uint cfgid, byte result, ulong teamId, ulong inviteId)
    {
        // Unlike Send1707_AnsInviteMsg, this clears ResendFlag for any answer and stores no
        // last-answer values in TeamModel.
        TeamModel.Instance.ResendFlag = false;
        Com.Net.CrossTeamModule_28.Send_2807(new MemoryStream(), name, cfgid, result, teamId, inviteId);
    }

    /// <summary>
    /// 发送给服务器西
    /// </summary>
    public void Send2809_TeamLeave()
    {
        Com.Net.CrossTeamModule_28.Send_2809(new MemoryStream());
    }

    private void Rece2800_TeamInfo(INetData data)
    {
        TeamInformationMsg_2800 msg = new TeamInformationMsg_2800(data);
        OutLog.Debug(this, msg.ToString());
        // The 2800 handler does not take a type from the message, so the model's current team type
        // is kept.
        UpdateTeamInfo(msg.sc_teamer, msg.sc_leader,TeamModel.Instance.teamType);
    }

    private void Rece2801_TeamCreate(INetData data)
    {
        CreateTeamMsg_2801 msg = new CreateTeamMsg_2801(data);
        OutLog.Debug(this, msg.ToString());

        // CREATE_FORBIDDEN shows notice text 240798 and then closes the waiting view and TeamView,
        // the same as a success.
        if (msg.sc_result == (byte)EnumCreateRet.BEGIN_CREATE)
        {
        }
        else if (msg.sc_result == (byte)EnumCreateRet.CREATE_SUCESS
            || msg.sc_result == (byte)EnumCreateRet.CREATE_FORBIDDEN)
        {
            if (msg.sc_result == (byte)EnumCreateRet.CREATE_FORBIDDEN)
                NotifyView.Instance.ShowMiddleAutoClose(240798, 2);
            if (WaitingView.Instance.isOpened)
                WaitingView.Instance.CloseView();
            if (TeamView.Instance.isOpened)
                TeamView.Instance.CloseView();

        }
    }

    private void Rece2804_ReceInviteTeamer(INetData data)
    {
        InviteTeamerMsg_2804 msg = new InviteTeamerMsg_2804(data);
        if (msg.sc_close_ui == 1)
        {
            if (FriendView.Instance.isOpened)
                FriendView.Instance.CloseView();
        }

    }

    private void Rece2806_ReceGetInviteMsg(INetData data)
    {
        ReceiveInviteMsg_2806 msg = new ReceiveInviteMsg_2806(data);
        OutLog.Debug(this, msg.ToString());
        
        TeamData td = new TeamData(msg.sc_invite_info);
        // Uses the same filter as the 1706 handler, except that World.IsNewPeriod() replaces the
        // AI-battle check.
        if (InviteView.Instance.isOpened
            || World.IsNewPeriod()
            || FightModeManager.Instance.IsTeamInviteRece()
            || !SettingCfg.isAcceptInvite && FightModel.Instance.mode == EnumFightMode.TeamFightMode && World.isInBattle)   //如果组队界面已经打开了则不需要再打开邀请界面
            return;

        //战斗结束后，自动打开广播界面，导致战斗界面消失
        if (World.isInBattle && World.isPlayingGame)
            return;
        
        // Only COLLECT_OPEN_ACTIVITY maps to Activity; any other cross-team type value is treated
        // as Elo.
        if(msg.sc_team_type==(byte)EnumCrossTeamType.COLLECT_OPEN_ACTIVITY)
            TeamModel.Instance.teamType = TeamType.Activity;
        else
            TeamModel.Instance.teamType = TeamType.Elo;

        InviteView.Instance.OpenView(0, () => InviteView.Instance.OnGetInviteInfo(msg.sc_team_id, td));
    }

    private void Rece2807_AnsInviteMsg(INetData data)
    {
        AnswerInviteRequestMsg_2807 msg = new AnswerInviteRequestMsg_2807(data);
        if (FightModel.Instance.mode == EnumFightMode.TeamFightMode &&
            World.isInBattle &&
            msg.sc_result == (int)EnumAnswerInviteRequestRet.CONFIRM)
        {
            //当玩家在战斗中，被别人邀请进入队伍成功后，自动退出战斗
            FightControl.Instance.Send1104_LeaveFight();
        }
    }

    private void Rece2809_TeamLeave(INetData data)
    {
    }

    private void Rece2810_TeamAlert(INetData data)
    {
        TeamAlterInfoMsg_2810 msg = new TeamAlterInfoMsg_2810(data);
        string[] arr = msg.sc_args.ToArray();
        // Builds the notice the same way as the 1710 handler.
        string str = string.Format(TLanguage.GetContent((int)msg.sc_chinese_id), arr);
        NotifyView.Instance.ShowMiddleAutoClose(str, 2);
    }

    #endregion

    public void Send2814_GetEloScore()
    {
        // Asks for the player's own Elo score by sending World.pid; the reply arrives as command
        // 2814.
        Com.Net.CrossTeamModule_28.Send_2814(new MemoryStream(),World.pid);
    }

    [ListenCmdAttribute(2814)]
    private void Rece2814_GetEloScore(INetData data)
    {
        ShowEloScoreDataMsg_2814 msg = new ShowEloScoreDataMsg_2814(data);
        OutLog.Debug(this, msg);
        // Replaces any earlier reply, so readers see the most recent one.
        eloScoreMsg = msg;
    }
}

/// <summary>
/// Plain copy of one teamer record, used by both team lists and invites. The constructor does not
/// set isFocus, so it stays 0 unless assigned later.
/// </summary>
public class TeamData
{
    public ulong pid { get; set; }
    public byte gender { get; set; }
    public string name { get; set; }
    public uint score { get; set; }
    public byte isFocus { get; set; }
    public uint eloScore { get; set; }

    public TeamData(Com.Net.PTeamerInformation msg)
    {
        pid = msg.pid;
        gender = msg.gender;
        name = msg.name;
        score = msg.score;
        eloScore = msg.elo_score;
    }
}
