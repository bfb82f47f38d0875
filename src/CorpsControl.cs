/*
 * Sends the corps requests to the server and reacts to the matching responses. Each Send method
 * writes one request through PowerTeam_24, taking ids from its arguments or from CorpsModel. Each
 * method marked ListenCmd parses the incoming INetData into its message type and logs it. It then
 * either stores the data in CorpsModel or maps sc_result to a notification and opens or closes
 * views. Send2418 opens WaitingView, and several response handlers close it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Com.Game.Data;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class CorpsControl : BaseControl<CorpsControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        InitCmdAttributes();
    }

    /// <summary>
    /// 创建战团
    /// </summary>
    public void Send2400_CreateCorps(string name, int costType, string password)
    {
        Com.Net.PowerTeam_24.Send_2400(new MemoryStream(), name, (byte)costType, password);
    }
    [ListenCmd(ResponseType.Rece_2400)]
    void Rece2400_CreateCorps(INetData data)
    {
        var msg = new Com.Net.CreatePowerTeamMsg_2400(data);
        OutLog.Debug(this, msg);
        // Result 0 is the only code that changes views: it closes the list and create views and
        // lets CorpsModel pick the corps view from MyTeamId. Codes 1 to 9 only show a
        // notification, and any other code shows nothing.
        if(msg.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240346, 2);
            Singleton<CorpsListView>.Instance.CloseView(0);
            Singleton<CorpsCreateView>.Instance.CloseView(0);
            Singleton<CorpsModel>.Instance.OpenMyCorpsView();
        }
        else if(msg.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241111, 2);
        else if(msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240197), 2);
        else if(msg.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241112, 2);
        else if(msg.sc_result == 4)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241052, 2);
        else if(msg.sc_result == 5)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240931 , 2);
        }
        else if(msg.sc_result == 6)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240350), 2);
        else if (msg.sc_result == 7)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241113, 2);
        else if (msg.sc_result == 8)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241048, 2);
        else if (msg.sc_result == 9)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241049, 2);
    }

    /// <summary>
    /// 申请加入战团
    /// </summary>
    public void Send2401_ApplyJoinCorps(ulong cid, string password)
    {
        Com.Net.PowerTeam_24.Send_2401(new MemoryStream(), cid, password);
    }
    [ListenCmd(ResponseType.Rece_2401)]
    void Rece2401_ApplyJoinCorps(INetData data)
    {
        var msg = new Com.Net.JoinPowerTeamMsg_2401(data);
        OutLog.Debug(this, msg);
        // Codes 1 to 5 only notify. Code 6 also closes the list and search views, each only if
        // open, and opens the player's corps view.
        if(msg.sc_result == 5)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240357, 2);
        }
        else if(msg.sc_result == 6)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241114, 2);
            if (Singleton<CorpsListView>.Instance.isOpened) Singleton<CorpsListView>.Instance.CloseView();
            if (Singleton<CorpsSearchView>.Instance.isOpened) Singleton<CorpsSearchView>.Instance.CloseView();
            Singleton<CorpsModel>.Instance.OpenMyCorpsView();
        }
        else if(msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241111, 2);
        }
        else if(msg.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241115, 2);
        }
        else if(msg.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241047, 2);
        }
        else if(msg.sc_result == 4)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241116, 2);
        }
        // The password view stays open only for result 3; it is closed for every other result,
        // including codes not listed above.
        if (msg.sc_result != 3)
        {
            Singleton<CorpsJoinPwView>.Instance.CloseView();
        }
    }

    /// <summary>
    /// 申请列表操作
    /// </summary>
    /// <param name="type">0同意 1拒绝</param>
    /// <param name="pid">申请玩家ID</param>
    public void Send2402_HandleJoin(int type, ulong pid)
    {
        // type is narrowed to a byte; by the doc comment 0 accepts and 1 rejects.
        Com.Net.PowerTeam_24.Send_2402(new MemoryStream(), (byte)type, pid);
    }
    [ListenCmd(ResponseType.Rece_2402)]
    void Rece2402_HandleJoin(INetData data)
    {
        var msg = new Com.Net.HandleApplyJoinMsg_2402(data);
        OutLog.Debug(this, msg);
        if(msg.sc_result == 0)
        {
            // On success the apply view fetches the application list again instead of editing it
            // locally.
            Singleton<CorpsApplyView>.Instance.GetApplyList();
        }
        else if(msg.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241117, 2);
        else if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241115, 2);
        else if (msg.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241116, 2);
        else if (msg.sc_result == 4)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240363, 2);
    }

    /// <summary>
    /// 踢人
    /// </summary>
    public void Send2403_RemoveMember(ulong pid)
    {
        Com.Net.PowerTeam_24.Send_2403(new MemoryStream(), pid);
    }
    [ListenCmd(ResponseType.Rece_2403)]
    void Rece2403_RemoveMember(INetData data)
    {
        var msg = new Com.Net.RemovePowerTeamMemberMsg_2403(data);
        OutLog.Debug(this, msg);
        if(msg.sc_result == 0)
        {
            // Only success refreshes the member view; other results are silent.
            Singleton<CorpsMemberView>.Instance.RefreshData();
        }
    }

    /// <summary>
    /// 解散
    /// </summary>
    public void Send2404_Dismiss()
    {
        // Uses the cached MyTeamId, so Rece2410 must have filled it first.
        Com.Net.PowerTeam_24.Send_2404(new MemoryStream(), Singleton<CorpsModel>.Instance.MyTeamId);
    }
    [ListenCmd(ResponseType.Rece_2404)]
    void Rece2404_Dismiss(INetData data)
    {
        var msg = new Com.Net.DismissPowerTeamMsg_2404(data);
        OutLog.Debug(this, msg);
        if(msg.sc_result == 0)
        {
            // With MyTeamId cleared, later OpenMyCorpsView calls route to the list view instead of
            // the member view.
            Singleton<CorpsModel>.Instance.MyTeamId = 0;
            Singleton<CorpsMemberView>.Instance.CloseView();
            Singleton<CorpsListView>.Instance.OpenView();
        }
    }

    /// <summary>
    /// 修改密码
    /// </summary>
    public void Send2405_ChangePwd(string pwd)
    {
        Com.Net.PowerTeam_24.Send_2405(new MemoryStream(), pwd);
    }
    [ListenCmd(ResponseType.Rece_2405)]
    void Rece2405_ChangePwd(INetData data)
    {
        var msg = new Com.Net.ChangeTeamPasswordMsg_2405(data);
        OutLog.Debug(this, msg);
        if(msg.sc_result == 0)
        {
            // The new password is written into the cached TeamInfo, so the cache matches without
            // fetching team info again; TeamInfo must already be set by Rece2406.
            Singleton<CorpsModel>.Instance.TeamInfo.sc_team_password = msg.team_password;
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241118, 2);
            Singleton<CorpsPwdChangeView>.Instance.CloseView();
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241119, 2);
        }
    }
    
    /// <summary>
    /// 需要战团信息
    /// </summary>
    public void Send2406_TeamInfo(ulong tid)
    {
        Com.Net.PowerTeam_24.Send_2406(new MemoryStream(), tid);
    }
    [ListenCmd(ResponseType.Rece_2406)]
    void Rece2406_TeamInfo(INetData data)
    {
        var msg = new Com.Net.ShowPowerTeamsInfoMsg_2406(data);
        OutLog.Debug(this, msg);
        // Replaces the whole cached team info; UpdateFightMember and UpdateOnline later edit this
        // object in place.
        Singleton<CorpsModel>.Instance.TeamInfo = msg;
    }

    /// <summary>
    /// 请求战团申请列表
    /// </summary>
    public void Send2407_ShowApplyList()
    {
        Com.Net.PowerTeam_24.Send_2407(new MemoryStream());
    }
    [ListenCmd(ResponseType.Rece_2407)]
    void Rece2407_ShowApplyList(INetData data)
    {
        var msg = new Com.Net.ShowApplyListMsg_2407(data);
        OutLog.Debug(this, msg);
        // The model's apply list becomes the list carried by this message.
        Singleton<CorpsModel>.Instance.ApplyList = msg.sc_apply_list;
    }

    /// <summary>
    /// 通过战团ID搜索战团
    /// </summary>
    public void Send2408_SearchCorps(ulong cid)
    {
        Com.Net.PowerTeam_24.Send_2408(new MemoryStream(), cid);
    }
    [ListenCmd(ResponseType.Rece_2408)]
    void Rece2408_SearchCorps(INetData data)
    {
        var msg = new Com.Net.FindPowerTeamMsg_2408(data);
        OutLog.Debug(this, msg);
        // A team id of 0 in the response means no team matched.
        if(msg.power_team_id == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241115, 2);
        }
        else
            Singleton<CorpsModel>.Instance.SearchCorpsHandle(msg);
    }

    /// <summary>
    /// 获取推荐战团列表
    /// </summary>
    public void Send2409_GetCorpsList()
    {
        Com.Net.PowerTeam_24.Send_2409(new MemoryStream());
    }
    [ListenCmd(ResponseType.Rece_2409)]
    void Rece2409_GetCorpsList(INetData data)
    {
        var msg = new Com.Net.ShowRecommendsPowerTeamMsg_2409(data);
        OutLog.Debug(this, msg);
        // The model rebuilds the recommend rows and pushes them to CorpsListView.
        Singleton<CorpsModel>.Instance.GetCorpsListHandle(msg);
    }

    /// <summary>
    /// 获取玩家所在战团
    /// </summary>
    public void Send2410_GetTeam(ulong pid)
    {
        Com.Net.PowerTeam_24.Send_2410(new MemoryStream(), pid);
    }

    [ListenCmd(ResponseType.Rece_2410)]
    void Rece2410_GetTeam(INetData data)
    {
        var msg = new Com.Net.ShowPlayerPowerTeamMsg_2410(data);
        OutLog.Debug(this, msg);
        // sc_is_admin is a byte, so only 1 counts as admin; sc_ui_state is cast straight to
        // CorpsState.
        Singleton<CorpsModel>.Instance.MyTeamId = msg.sc_power_team_id;
        Singleton<CorpsModel>.Instance.IsAdmin = msg.sc_is_admin == 1;
        Singleton<CorpsModel>.Instance.State = (CorpsState)msg.sc_ui_state;
        Singleton<LoginView>.Instance.UpdateCorpsBtn();
        Singleton<LoginView>.Instance.UpdateCorpsMatchTip(msg.sc_latest_start_tick);
        // Only UI state 5 starts the fight-ready countdown, passing the server's remaining count
        // through.
        if (msg.sc_ui_state == 5) Singleton<FamilyWarModel>.Instance.ShowFightReadyCd(msg.sc_count_down, ReadyViewType.Corps);
    }

    /// <summary>
    /// 修改战团宣言
    /// </summary>
    public void Send2411_ChangeDeclaration(string dec)
    {
        Com.Net.PowerTeam_24.Send_2411(new MemoryStream(), dec);
    }
    [ListenCmd(ResponseType.Rece_2411)]
    void Rece2411_ChangeDeclaration(INetData data)
    {
        var msg = new Com.Net.ChangeTeamDeclarationMsg_2411(data);
        // The response is only logged; no model or view changes.
        OutLog.Debug(this, msg);
    }

    /// <summary>
    /// 重进战团匹配房间
    /// </summary>
    public void Send2413_ReEnterRoom()
    {
        Com.Net.PowerTeam_24.Send_2413(new MemoryStream());
    }

    /// <summary>
    /// 战团比赛设置
    /// </summary>
    public void Send_2414_CompeteSchedule(byte index, List<ulong> idList, uint startTick, uint lastSec, byte warNum, uint restInterval)
    {
        Com.Net.PowerTeam_24.Send_2414(new MemoryStream(), index, idList, startTick, lastSec, warNum, restInterval);
    }
    [ListenCmd(ResponseType.Rece_2414)]
    void Rece2414_CompeteSchedule(INetData data)
    {
        var msg = new Com.Net.SetCompeteScheduleMsg_2414(data);
        OutLog.Debug(this, msg);
        // On success the group settings view closes and the schedule view opens; codes 1 to 9 only
        // notify.
        if (msg.sc_result == 0)
        {
            Singleton<CorpsGroupSettingView>.Instance.CloseView();
            Singleton<CorpsScheduleSettingView>.Instance.OpenView();
        }
        else if(msg.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240363, 2);
        else if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241120, 2);
        else if (msg.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241078, 2);
        else if (msg.sc_result == 4)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241079, 2);
        else if (msg.sc_result == 5)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241080, 2);
        else if (msg.sc_result == 6)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241082, 2);
        else if (msg.sc_result == 7)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241081, 2);
        else if (msg.sc_result == 8)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241083, 2);
        else if (msg.sc_result == 9)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241086, 2);

        // The waiting view is closed after every result, success, failure or an unknown code.
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 删除比赛设置
    /// </summary>
    public void Send2415_DeleteSchedule(int index)
    {
        Com.Net.PowerTeam_24.Send_2415(new MemoryStream(), (byte)index);
    }
    [ListenCmd(ResponseType.Rece_2415)]
    void Rece2415_DeleteSchedule(INetData data)
    {
        var msg = new Com.Net.RemoveCompeteScheduleMsg_2415(data);
        OutLog.Debug(this, msg);
        // Whatever the result, the waiting and group setting views close and the schedule list is
        // requested again, so CorpsModel.ScheduleList reflects the deletion.
        Singleton<WaitingView>.Instance.CloseView();

        Singleton<CorpsGroupSettingView>.Instance.CloseView();
        Send2416_Schedule();
    }

    /// <summary>
    /// 获得战团匹配设置
    /// </summary>
    public void Send2416_Schedule()
    {
        Com.Net.PowerTeam_24.Send_2416(new MemoryStream());
    }
    [ListenCmd(ResponseType.Rece_2416)]
    void Rece2416_Schedule(INetData data)
    {
        var msg = new Com.Net.ShowCompeteScheduleListMsg_2416(data);
        OutLog.Debug(this, msg);
        // ScheduleList and MyScheduleIndex are replaced together; GetCSDataByIndex searches this
        // list.
        Singleton<CorpsModel>.Instance.ScheduleList = msg.sc_list;
        Singleton<CorpsModel>.Instance.MyScheduleIndex = msg.sc_self_idx;
    }

    public void Send2417_GetMatchCorpsList(int index)
    {
        Com.Net.PowerTeam_24.Send_2417(new MemoryStream(), (byte)index);
    }
    [ListenCmd(ResponseType.Rece_2417)]
    void Rece2417_GetMatchCorpsList(INetData data)
    {
        var msg = new Com.Net.ShowScheduleTeamListMsg_2417(data);
        OutLog.Debug(this, msg);
        // The model numbers the rows by order and updates CorpsRankView only if it is open.
        Singleton<CorpsModel>.Instance.GetMatchCorpsList(msg);
    }

    public void Send2418_GetAllCorpsList(int star)
    {
        // The waiting view opens here and is closed in Rece2418_GetAllCorpsLis after the page has
        // been handed to CorpsModel.
        Singleton<WaitingView>.Instance.OpenView();
        // Asks for a 20-row window from star to star + 19, both sent as bytes: star 1 asks for 1
        // to 20, star 21 for 21 to 40.
        Com.Net.PowerTeam_24.Send_2418(new MemoryStream(), (byte)star, (byte)(star + 19));
    }
    [ListenCmd(ResponseType.Rece_2418)]
    void Rece2418_GetAllCorpsLis(INetData data)
    {
        var msg = new Com.Net.ShowAllPowerTeamMsg_2418(data);
        OutLog.Debug(this, msg);
        // The model restarts or extends allCorpsList depending on first_num, then redraws
        // CorpsAllView.
        Singleton<CorpsModel>.Instance.GetAllListResp(msg);
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 战团小红点
    /// </summary>
    public void Send2419_GetCorpsTips()
    {
        Com.Net.PowerTeam_24.Send_2419(new MemoryStream());
    }
    [ListenCmd(ResponseType.Rece_2419)]
    void Rece2419_GetCorpsTips(INetData data)
    {
        var msg = new Com.Net.GetPowerTeamTipsMsg_2419(data);
        OutLog.Debug(this, msg);
        // Type 2 is the only tip type whose argument is reformatted; other types pass all
        // arguments to the text lookup unchanged.
        if (msg.sc_type == 2)
        {
            // The first argument is read as a time in seconds and formatted as year-month-day
            // hour:minute, then passed as the only text argument; sc_args must hold a numeric
            // first entry or uint.Parse throws.
            var time = uint.Parse(msg.sc_args[0]);
            var timeStr = CommonUtils.GetDateTimeBySecond(time).ToString("yyyy-MM-dd HH:mm");
            Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent((int)msg.sc_chinese_id, timeStr), ConfirmBtnType.Know);
        }
        else
            Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent((int)msg.sc_chinese_id, msg.sc_args.ToArray()), ConfirmBtnType.Know);
    }
}
