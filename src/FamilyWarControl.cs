/*
 * Sends family-war and war-team requests to the server and handles their replies. NetListener maps
 * each reply command id to a Rece handler. Each handler wraps the raw INetData in its message type
 * and logs it, then does one or more of three things: passes the message to FamilyWarModel, shows
 * a localized notice picked by sc_result, or sends follow-up requests. Requests are public methods
 * that each build a fresh MemoryStream and call the matching Send method, and every request id
 * sent here also has a registered reply handler. The status, info and win-rank requests open
 * WaitingView, and their handlers close it.
 */
using Com.Net;
using System.IO;
using Com.Game;
using Com.Data;
using DORVOZA.Common;

public class FamilyWarControl : BaseControl<FamilyWarControl>
{
    protected override void NetListener()
    {
        // The base registration runs first; the AddCmd calls below then add this control's
        // handlers by command id.
        base.NetListener();

        NetManager.Instance.AddCmd(2300, Rece2300_FamilyWarStatus);// 门派战信息
        NetManager.Instance.AddCmd(2301, Rece2301_FamilyWarInfo);
        NetManager.Instance.AddCmd(2302, Rece2302_FamilyWarWinRank);
        NetManager.Instance.AddCmd(2303, Rece2303_WarTeamCreate);

        NetManager.Instance.AddCmd(2304, Rece2304_DeleteWarTeamMember);
        NetManager.Instance.AddCmd(2305, Rece2305_DissolveWarTeam);
        NetManager.Instance.AddCmd(2306, Rece2306_ApplyWarTeam);
        NetManager.Instance.AddCmd(2307, Rece2307_LeaveWarTeam);
        NetManager.Instance.AddCmd(2308, Rece2308_GetWarTeamApplyList);
        NetManager.Instance.AddCmd(2309, Rece2309_AnswerApplyWarTeam);
        NetManager.Instance.AddCmd(2310, Rece2310_GetWarTeamMemberList);
        NetManager.Instance.AddCmd(2311, Rece2311_ReEnterWarRoom);
        NetManager.Instance.AddCmd(2312, Rece2312_FamilyWarUpdateNotice);
        NetManager.Instance.AddCmd(2313, Rece2313_FamilyWarReward);
        NetManager.Instance.AddCmd(2314, Rece2314_FamilyWarWinRank);
        NetManager.Instance.AddCmd(2315, Rece2315_FamilyWarCloseReady);
        NetManager.Instance.AddCmd(1713, Rece1713_UpdateApplyInfo);
    }

    private void Rece2300_FamilyWarStatus(INetData data)
    {
        GuildWarStateMsg_2300 msg = new GuildWarStateMsg_2300(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyWarModel>.Instance.SetFamilyWarOpenStatus(msg.sc_ui_state, msg.sc_count_down);
        Singleton<LoginView>.Instance.UpdateFamilyWarBtn();
        // Closes the WaitingView opened by GetFamilyWarStatus.
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2301_FamilyWarInfo(INetData data)
    {
        ShowGuildWarInfoMsg_2301 msg = new ShowGuildWarInfoMsg_2301(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyWarModel>.Instance.FamilyWarInfoHandle(msg);
        Singleton<WaitingView>.Instance.CloseView();
    }


    private void Rece2302_FamilyWarWinRank(INetData data)
    {
        GuildWarRankMsg_2302 msg = new GuildWarRankMsg_2302(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyWarModel>.Instance.GetFamilyWinRank(msg);
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2303_WarTeamCreate(INetData data)
    {
        CreateGuildWarTeamMsg_2303 msg = new CreateGuildWarTeamMsg_2303(data);
        OutLog.Debug(this, msg.ToString());
        // Result codes 2, 3, 4 and 6 each show a different localized notice for two seconds; any
        // other code, including 0, shows nothing and sends no follow-up request.
        if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240714), 2f);
        else if (msg.sc_result == 3)
        { 
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240668), 2f);
        }
        else if(msg.sc_result == 4)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240669), 2f);
        }
        else if (msg.sc_result == 6)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240974), 2f);
    }

    private void Rece2304_DeleteWarTeamMember(INetData data)
    {
        DeleteGuildWarTeamerMsg_2304 msg = new DeleteGuildWarTeamerMsg_2304(data);
        OutLog.Debug(this, msg.ToString());

        // Rather than removing the member locally, the handler re-requests the member list for the
        // team id the model holds. The 2310 reply then reaches Rece2310 and GetMemberListHandle.
        GetWarTeamInfo(Singleton<FamilyWarModel>.Instance.familyWarData.myTeamId);
    }

    private void Rece2305_DissolveWarTeam(INetData data)
    {
        DissolveGuildWarTeamMsg_2305 msg = new DissolveGuildWarTeamMsg_2305(data);
        OutLog.Debug(this, msg.ToString());

        // After a dissolve reply only the apply count is refreshed, by sending 1713; its reply
        // updates the model in Rece1713.
        UpdateApplyInfo();
    }

    private void Rece2306_ApplyWarTeam(INetData data)
    {
        ApplyGuildWarTeamMsg_2306 msg = new ApplyGuildWarTeamMsg_2306(data);
        OutLog.Debug(this, msg.ToString());

        // Unlike the 2303 handler, result 0 here shows a notice; codes 3, 5 and 6 show others, and
        // any remaining code shows nothing.
        if (msg.sc_result == 0)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240644),2f);
        else if(msg.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240670), 2f);
        else if (msg.sc_result == 5)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240625), 2f);
        else if (msg.sc_result == 6)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240671), 2f);
    }

    private void Rece2307_LeaveWarTeam(INetData data)
    {
        LeaveGuildWarTeamMsg_2307 msg = new LeaveGuildWarTeamMsg_2307(data);
        // Leave replies are only logged, as are the re-enter replies of 2311; no state or view
        // changes in either handler.
        OutLog.Debug(this, msg.ToString());
    }

    private void Rece2308_GetWarTeamApplyList(INetData data)
    {
        GuildWarApplyListMsg_2308 msg = new GuildWarApplyListMsg_2308(data);
        OutLog.Debug(this, msg.ToString());

        Singleton<FamilyWarModel>.Instance.GetApplyListHandle(msg);
    }

    private void Rece2309_AnswerApplyWarTeam(INetData data)
    {
        HandleGuildWarTeamApplyMsg_2309 msg = new HandleGuildWarTeamApplyMsg_2309(data);
        OutLog.Debug(this, msg.ToString());

        // Results 0, 1 and 5 re-request both the apply list (2308) and the red-dot apply count
        // (1713) so the leader's list and count catch up; 1 and 5 also show a notice first.
        // Results 2, 3 and 4 only show a notice and leave the list as is. Example: agreeing from
        // FamilyWarApplyItem sends type 1, and a reply of 0 triggers both refreshes with no
        // notice.
        if (msg.sc_result == 0)
        {
            GetApplyWarTeamList();
            UpdateApplyInfo();
        }
        else if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240622),2f);
            GetApplyWarTeamList();
            UpdateApplyInfo();
        }
        else if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240623), 2f);
        else if (msg.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240624), 2f);
        else if (msg.sc_result == 4)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240625), 2f);
        else if (msg.sc_result == 5)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240684), 2f);
            GetApplyWarTeamList();
            UpdateApplyInfo();
        }
    }

    private void Rece1713_UpdateApplyInfo(INetData data)
    {
        ApplyJoinSimpleInfoMsg_1713 msg = new ApplyJoinSimpleInfoMsg_1713(data);
        OutLog.Debug(this, msg.ToString());

        // Only the pending apply count is taken from the 1713 reply and stored in the model.
        Singleton<FamilyWarModel>.Instance.UpdateApplyInfo(msg.sc_apply_num);
    }

    private void Rece2310_GetWarTeamMemberList(INetData data)
    {
        GuildWarTeamInformationMsg_2310 msg = new GuildWarTeamInformationMsg_2310(data);
        OutLog.Debug(this, msg.ToString());

        Singleton<FamilyWarModel>.Instance.GetMemberListHandle(msg);
    }

    private void Rece2311_ReEnterWarRoom(INetData data)
    {
        ReEnterGuildWarRoomMsg_2311 msg = new ReEnterGuildWarRoomMsg_2311(data);
        OutLog.Debug(this, msg.ToString());
    }

    private void Rece2312_FamilyWarUpdateNotice(INetData data)
    {
        NeedRefreshGuildWarUIMsg_2312 msg = new NeedRefreshGuildWarUIMsg_2312(data);
        OutLog.Debug(this, msg.ToString());
        // An sc_force_refresh of 1 re-requests the war info unconditionally; any other value
        // re-requests it only while FamilyWarView is open. Each re-request opens WaitingView,
        // which Rece2301 closes.
        if (msg.sc_force_refresh == 1)
            GetFamilyWarInfo();
        else
        {
            if (Singleton<FamilyWarView>.Instance.isOpened)
                GetFamilyWarInfo();
        }

        // 服务端将更新队场的id更新到服务端再刷新当前view
        if(msg.sc_team_id > 0 && Singleton<FamilyWarTeamView>.Instance.isOpened 
            && Singleton<FamilyWarModel>.Instance.curOpenTeamId == msg.sc_team_id)
        {
            // The team data is refetched only when a positive team id is sent, the team view is
            // open and the model's curOpenTeamId is that same team; an id of 0 skips this even on
            // a forced refresh.
            GetWarTeamInfo(msg.sc_team_id);
        }
    }

    private void Rece2313_FamilyWarReward(INetData data)
    {
        GuildWarRewardMsg_2313 msg = new GuildWarRewardMsg_2313(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyWarModel>.Instance.FamilyWarRewardHandle(msg);
    }

    private void Rece2314_FamilyWarWinRank(INetData data)
    {
        GuildWarRankMsg_2314 msg = new GuildWarRankMsg_2314(data);
        OutLog.Debug(this, msg.ToString());
        // Score-rank data goes to the model, then WaitingView is closed as in the other rank and
        // info handlers.
        Singleton<FamilyWarModel>.Instance.GetFamilyWarScoreRank(msg);
        Singleton<WaitingView>.Instance.CloseView();

    }

    private void Rece2315_FamilyWarCloseReady(INetData data)
    {
        CloseCountDownUIMsg_2315 msg = new CloseCountDownUIMsg_2315(data);
        OutLog.Debug(this, msg.ToString());

        // The ready view is closed as soon as the 2315 notice arrives, passing 0f to CloseView.
        Singleton<FamilyWarReadyView>.Instance.CloseView(0f); 
    }

    /// <summary>
    /// 获取门派战状态
    /// </summary>
    public void GetFamilyWarStatus()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2300(ms);
    }

    /// <summary>
    /// 获取门派战基本信息
    /// </summary>
    public void GetFamilyWarInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2301(ms);
    }

    /// <summary>
    /// 获取门派战胜利次数排名信息
    /// </summary>
    /// <param name="star">0星为第一个，1星为第二个，2星为第三个</param>
    public void GetFamilyWarWinRank(int star)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        // Both values are narrowed to ushort, and the second is star + 20; for star 1 the request
        // carries 1 and 21.
        GuildWar_23.Send_2302(ms, (ushort)star, (ushort)(star+20));
    }

    /// <summary>
    /// 创建战队信息
    /// </summary>
    public void CreateWarTeam()
    {
        MemoryStream ms = new MemoryStream();
        // Create sends no parameters; its outcome arrives only as sc_result in Rece2303.
        GuildWar_23.Send_2303(ms);
    }

    /// <summary>
    /// 队长删除成员
    /// </summary>
    /// <param name="pid"></param>
    public void DeleteWarTeamMember(ulong pid)
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2304(ms, pid);
    }

    /// <summary>
    /// 解散战队
    /// </summary>
    /// <param name="teamId"></param>
    public void DissolveWarTeam(ulong teamId)
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2305(ms, teamId);
    }

    /// <summary>
    /// 申请加入战队
    /// </summary>
    /// <param name="tid"></param>
    /// <param name="fightName"></param>
    public void ApplyWarTeam(ulong tid,string fightName)
    {
        MemoryStream ms = new MemoryStream();
        // Send_2306 takes the name before the team id, the reverse of this method's parameter
        // order.
        GuildWar_23.Send_2306(ms, fightName, tid);
    }

    /// <summary>
    /// 离开战队
    /// </summary>
    public void LeaveWarTeam()
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2307(ms);
    }

    /// <summary>
    /// 队长获取战队申请列表
    /// </summary>
    public void GetApplyWarTeamList()
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2308(ms);
    }

    /// <summary>
    /// 队长响应成员的入队申请 1同意，2拒绝
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pid"></param>
    public void AnswerApplyWarTeam(int type, ulong pid)
    {
        MemoryStream ms = new MemoryStream();
        // type is narrowed to a byte; callers pass 1 to agree and 2 to refuse, as
        // FamilyWarApplyItem does.
        GuildWar_23.Send_2309(ms, (byte)type,pid);
    }

    /// <summary>
    /// 刷新队长申请列表小红点数字
    /// </summary>
    public void UpdateApplyInfo()
    {
        MemoryStream ms = new MemoryStream();
        // This request goes through TeamModule_17 rather than GuildWar_23, and its reply is
        // handled by Rece1713.
        TeamModule_17.Send_1713(ms);
    }

    /// <summary>
    /// 获取战队信息
    /// </summary>
    /// <param name="teamId"></param>
    public void GetWarTeamInfo(ulong teamId)
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2310(ms, teamId);
    }

    /// <summary>
    /// 重进门派战准备室
    /// </summary>
    public void ReEnterWarRoom()
    {
        MemoryStream ms = new MemoryStream();
        GuildWar_23.Send_2311(ms);
    }

    /// <summary>
    /// 领取门派战奖励
    /// </summary>
    public void GetFamilyWarReward()
    {
        MemoryStream ms = new MemoryStream();
        // The reward request carries the local player's World.pid; its reply goes to
        // FamilyWarRewardHandle in the model.
        GuildWar_23.Send_2313(ms,World.pid);
    }

    public void GetFamilyWarScoreRank(int type)
    {
        MemoryStream ms = new MemoryStream();
        // type is narrowed to a byte; the reply arrives as 2314 and is passed to
        // GetFamilyWarScoreRank.
        GuildWar_23.Send_2314(ms, (byte)type);
    }
}
