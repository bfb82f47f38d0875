/*
 * Connects the personal-centre screens to the server. NetListener binds each incoming command
 * number to a handler. Each handler wraps the raw INetData in its typed message, logs it, and
 * writes the result into PersonCenterModule, LiveModel, FriendModel or a view singleton. The
 * public request methods build outgoing packets through MessageModule_22 (22xx messages and likes)
 * or RankingModule_13 (13xx profile, rank and VIP data). Most of them open WaitingView first, and
 * several reply handlers close it again. The paged list requests read the profile currently shown
 * from PersonCenterModule.curPcPid and stop early once the cached total count shows the list is
 * exhausted.
 */
using System.Collections.Generic;
using System.IO;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class PersonCenterControl : BaseControl<PersonCenterControl>
{
    //监听服务器端消息
    protected override void NetListener()
    {
        // The base registrations run first, and then this class adds its own command-to-handler
        // bindings on top of them.
        base.NetListener();
        // Numbers 1310, 1319 and 2205 get no handler here, so any reply with those numbers is not
        // processed by this class.
        NetManager.Instance.AddCmd(1306, Rece1306_PersonEditName);
        NetManager.Instance.AddCmd(1307, Rece1307_PersonUpdateSignature);
        NetManager.Instance.AddCmd(1308, Rece1308_PersonGradeUpdate);
        NetManager.Instance.AddCmd(1309, Rece1309_PersonUpdateHead);
        NetManager.Instance.AddCmd(1311, Rece1311_PersonUpdateHeadUrlCheck);
        NetManager.Instance.AddCmd(1312, Rece1312_HideLocation);
        NetManager.Instance.AddCmd(1313, Rece1313_UpdateLongest);
        NetManager.Instance.AddCmd(1314, Rece1314_UpdateGender);
        NetManager.Instance.AddCmd(1315, Rece1315_UpdateConstellation);
        NetManager.Instance.AddCmd(1316, Rece1316_OtherCenterInfo);
        NetManager.Instance.AddCmd(1317, Rece1317_SetHeadUrl);
        NetManager.Instance.AddCmd(1318, Rece1318_PhotoList);
        NetManager.Instance.AddCmd(1320, Rece1320_NearPlayerList);
        NetManager.Instance.AddCmd(1321, Rece1321_UpdateMaxKill);
        NetManager.Instance.AddCmd(1322, Rece1322_GetLiveData);
        NetManager.Instance.AddCmd(1323, Rece1323_GiftRankList);
        NetManager.Instance.AddCmd(1324, Rece1324_GetPersonSimpleInfo);
        NetManager.Instance.AddCmd(1325, Rece1325_ModifyNameColorMsg);
        NetManager.Instance.AddCmd(1326, Rece1326_BatchGetNameColorMsg);
        NetManager.Instance.AddCmd(1327, Rece1327_UpdateReputeScoreMsg);
        NetManager.Instance.AddCmd(1328, Rece1328_ClientUpdateGrade);
        NetManager.Instance.AddCmd(2200, Rece2200_GetMessageList);
        NetManager.Instance.AddCmd(2201, Rece2201_AddMessage);
        NetManager.Instance.AddCmd(2202, Rece2202_DelMessage);
        NetManager.Instance.AddCmd(2203, Rece2203_DelPersonMessage);
        NetManager.Instance.AddCmd(2204, Rece2204_NewMessageOrLike);
        NetManager.Instance.AddCmd(2206, Rece2206_GetLikeList);
        NetManager.Instance.AddCmd(2207, Rece2207_AddLike);
        NetManager.Instance.AddCmd(2208, Rece2208_CancelLike);
        NetManager.Instance.AddCmd(2209, Rece2209_GetLikeStatus);
        NetManager.Instance.AddCmd(2210, Rece2210_GetNewLikeList);
    }

    private void Rece1306_PersonEditName(INetData data)
    {
        EditPersonalCenterNameMsg_1306 msg = new EditPersonalCenterNameMsg_1306(data);
        OutLog.Debug(this, msg.ToString());
        // sc_result 0 is success. Only then are the view and the SDK chat profile refreshed; other
        // results only show a notice. Both notices are suppressed while an AI battle is running.
        if (msg.sc_result == 0) {
			if(!World.isInAIBattle) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240156), 2f);
            Singleton<PersonCenterView>.Instance.EditNameSuccess();
            Singleton<PersonCenterModule>.Instance.UpdateDataToSdkChat();
        } else {
			if(!World.isInAIBattle) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240157), 2f);
        }
    }

    private void Rece1307_PersonUpdateSignature(INetData data)
    {
        EditPersonalCenterSignMsg_1307 msg = new EditPersonalCenterSignMsg_1307(data);
        // The signature reply is only logged, and no model field or view is updated from it.
        OutLog.Info(this, msg.ToString());
    }

    public void Send1328_DJUpdateGrade(int cacheScore)
    {
        // SettingCfg.outlineGrade is logged as the current star count and cacheScore as the
        // change. The 1328 reply handler later clears SettingCfg.cacheGrade and djGameProgress.
        OutLog.Info(this, "ClientUpdateGradeStar: currStar=" + SettingCfg.outlineGrade + ",changeStar=" + cacheScore);
        RankingModule_13.Send_1328(new MemoryStream(), cacheScore);
    }

    private void Rece1308_PersonGradeUpdate(INetData data)
    {
        PersonGradeUpdateMsg_1308 msg = new PersonGradeUpdateMsg_1308(data);
        OutLog.Debug(this, msg.ToString());
        // Forwards to the public overload, casting star and type to int, so the same settlement
        // path can also be driven locally without a network message.
        Rece1308_PersonGradeUpdate((int)msg.sc_all_star, msg.sc_mvp_num, (int)msg.sc_type);
    }

    public void Rece1308_PersonGradeUpdate(int star, int mvp, int type)
    {
        // The star total is stored before the free-mode check, so a free-mode match still records
        // it but never opens a result or grade view.
        Singleton<PersonCenterModule>.Instance.UpdatePersonGradeStar(star);
        if (Singleton<FightModel>.Instance.mode == FightMode.Free) return;

        //收到战力榜结算时，再弹出新的升降奖杯或者段位，在未新的战力结算请求下，它不处理
        if (type == 0)
        {
            Singleton<PersonCenterModule>.Instance.mvpNum = mvp;
            // The room is marked as timed out before the result UI opens.
            World.isRoomTimeout = true;
            NetManager.Instance.ResetCheckNetTime();    //重置一下测试时间
            // isGradeUpOrDown 0 means no rank change. Then the MVP view opens when mvp > 0 outside
            // the DJ version, and otherwise the mode's result view opens. Any other value opens
            // the grade view instead. EndView is closed in every type 0 case.
            if (Singleton<PersonCenterModule>.Instance.isGradeUpOrDown == 0)
            {
                if (mvp > 0 && !World.IsDJVersion())
                { 
                    //有MVP显示MVP界面
                    Singleton<MvpView>.Instance.OpenView();
                }
                else
                {
                    Singleton<FightModeManager>.Instance.OpenResultView();
                }
            }
            else Singleton<FightGradeView>.Instance.OpenView();
            Singleton<EndView>.Instance.CloseView();
        }
    }

    private void Rece1309_PersonUpdateHead(INetData data)
    {
        EditPersonCenterPhotoMsg_1309 msg = new EditPersonCenterPhotoMsg_1309(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0) {
            // The notice is shown only when the slot at pos already held a non-empty URL, that is,
            // when a photo is replaced. UploadPhotoResp runs on every successful result.
            if(!string.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.myPhotoDic[(int)msg.pos]))
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240091), 2f);
            Singleton<PersonCenterModule>.Instance.UploadPhotoResp(msg.pos);
        }
    }

    private void Rece1311_PersonUpdateHeadUrlCheck(INetData data)
    {
        UpdatePhotoUrlStateMsg_1311 msg = new UpdatePhotoUrlStateMsg_1311(data);
        OutLog.Debug(this, msg.ToString());
        // Only result 2 has an effect: the photo at pos is marked deleted. Every other result is
        // just logged.
        if (msg.sc_result == 2) Singleton<PersonCenterModule>.Instance.UpdatePhotoStatusDel(msg.pos);
    }

    private void Rece1312_HideLocation(INetData data)
    {
        HideLocationMsg_1312 msg = new HideLocationMsg_1312(data);
        OutLog.Debug(this, msg.ToString());
        // The raw result is stored. The value 1 means hidden, so the shown location becomes the
        // localized text 240087. Any other value restores the cached GPS location before the view
        // refreshes.
        Singleton<PersonCenterModule>.Instance.myPcData.isHideLocation = msg.sc_result;
        if (msg.sc_result == 1)
        {
            Singleton<PersonCenterModule>.Instance.myLocation = TLanguage.GetContent(240087);
        }
        else
        {
            Singleton<PersonCenterModule>.Instance.myLocation = Singleton<PersonCenterModule>.Instance.gpsLocation;
        }
        Singleton<PersonCenterView>.Instance.UpdateLocation();
    }

    private void Rece1313_UpdateLongest(INetData data)
    {
        UpdateLongestMsg_1313 msg = new UpdateLongestMsg_1313(data);
        OutLog.Debug(this, msg.ToString());
        // sc_type 1 writes personalRecord, and any other type writes freeRecord. The view
        // refreshes in both cases.
        if (msg.sc_type == 1) {
            Singleton<PersonCenterModule>.Instance.myPcData.personalRecord = msg.sc_longest;
        } else {
            Singleton<PersonCenterModule>.Instance.myPcData.freeRecord = msg.sc_longest;
        }
        Singleton<PersonCenterView>.Instance.UpdateLongest();
    }

    private void Rece1314_UpdateGender(INetData data)
    {
        UpdateGenderMsg_1314 msg = new UpdateGenderMsg_1314(data);
        OutLog.Debug(this, msg.ToString());
        // Like a name change, the new gender is also pushed to the SDK chat profile.
        Singleton<PersonCenterModule>.Instance.myPcData.gender = msg.sc_result;
        Singleton<PersonCenterView>.Instance.UpdateGender();
        Singleton<PersonCenterModule>.Instance.UpdateDataToSdkChat();
    }

    private void Rece1315_UpdateConstellation(INetData data)
    {
        UpdateConstellationMsg_1315 msg = new UpdateConstellationMsg_1315(data);
        OutLog.Debug(this, msg.ToString());
        // type 1 sets the player's own sign, and any other type sets the preferred sign.
        if(msg.type == 1) Singleton<PersonCenterModule>.Instance.myPcData.myStar = msg.sc_result;
        else Singleton<PersonCenterModule>.Instance.myPcData.likeStar = msg.sc_result;
        Singleton<PersonCenterView>.Instance.UpdateConstellation();
    }

    private void Rece1316_OtherCenterInfo(INetData data)
    {
        PersonalCenterInfoMsg_1316 msg = new PersonalCenterInfoMsg_1316(data);
        OutLog.Debug(this, msg.ToString());
        // The whole parsed message goes to the module, which opens the profile view from it.
        Singleton<PersonCenterModule>.Instance.OpenCenterViewResp(msg);
    }

    public void Rece1317_SetHeadUrl(INetData data)
    {
        SetHeadUrlMsg_1317 msg = new SetHeadUrlMsg_1317(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0) Singleton<PersonCenterModule>.Instance.SetHeadUrlResp(msg.pos);
    }

    public void Rece1318_PhotoList(INetData data)
    {
        ShowPhotoUrlListMsg_1318 msg = new ShowPhotoUrlListMsg_1318(data);
        OutLog.Debug(this, msg.ToString());
        // The reply carries a pid, so the photo list may belong to a player other than the local
        // one.
        Singleton<PersonCenterModule>.Instance.UpdatePhotoList(msg.pid, msg.sc_photo_url, msg.sc_pos);
    }

    private void Rece1320_NearPlayerList(INetData data)
    {
        PlayerGetNearbyListMsg_1320 msg = new PlayerGetNearbyListMsg_1320(data);
        OutLog.Debug(this, msg.ToString());
        // The same nearby-player message feeds both the invite list and the friend model.
        Singleton<PersonCenterModule>.Instance.UpdateInviteList(msg);
        Singleton<FriendModel>.Instance.UpdateNearList(msg);
    }

    private void Rece1321_UpdateMaxKill(INetData data)
    {
        UpdateMaxKillMsg_1321 msg = new UpdateMaxKillMsg_1321(data);
        OutLog.Debug(this, msg.ToString());
        // The max-kill value is only stored, with no view refresh here.
        Singleton<PersonCenterModule>.Instance.myPcData.maxKill = msg.sc_max_kill;
    }

    private void Rece1324_GetPersonSimpleInfo(INetData data)
    {
        PersonalCenterInfoMsg_1324 msg = new PersonalCenterInfoMsg_1324(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<PersonCenterModule>.Instance.OpenPersonSimpleInfoResp(msg);
    }

    //----------------------------------此处分各自协议模块---------------------------------

    //获取留言列表
    public void GetMessageList(int star)
    {
        // star is the first entry requested and pages are 20 long. With msTotalCount 45, requests
        // for 1, 21 and 41 are sent, but 61 returns early because 45 < 61. star 1 is always sent,
        // which lets the reply handlers reload from the top after a change.
        if (star > 1 && Singleton<PersonCenterModule>.Instance.msTotalCount < star) return;
        Singleton<WaitingView>.Instance.OpenView();
        MessageModule_22.Send_2200(new MemoryStream(), Singleton<PersonCenterModule>.Instance.curPcPid, (uint)star, 20);
    }
    //添加留言
    public void AddMessage(string desc)
    {
        Singleton<WaitingView>.Instance.OpenView();
        // The message is posted to curPcPid, the profile currently being viewed, not to a pid
        // passed in.
        MessageModule_22.Send_2201(new MemoryStream(), Singleton<PersonCenterModule>.Instance.curPcPid, desc);
    }
    //删除新留言
    public void DelMessage(ulong mid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MessageModule_22.Send_2202(new MemoryStream(), Singleton<PersonCenterModule>.Instance.curPcPid, mid);
    }

    //清空留言
    public void DelPersonMessage(ulong pid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        // Sends both the viewed profile's id and the pid argument.
        MessageModule_22.Send_2203(new MemoryStream(), Singleton<PersonCenterModule>.Instance.curPcPid, pid);
    }

    //清除留言或点赞的提示标记
    public void ClearNewMessageOrLikeMark(int type)
    {
        // A fire-and-forget request with no waiting view. type is narrowed to a byte.
        MessageModule_22.Send_2205(new MemoryStream(), (byte)type);
    }
    
    //获取点赞列表
    public void GetLikeList(int star)
    {
        //已经拉完全部了
        if (star > 1 && Singleton<PersonCenterModule>.Instance.likeTotalCount < star) return;
        Singleton<WaitingView>.Instance.OpenView();
        // Uses the same paging rule as GetMessageList, based on likeTotalCount instead.
        MessageModule_22.Send_2206(new MemoryStream(), Singleton<PersonCenterModule>.Instance.curPcPid, (uint)star, 20);
    }
    //点赞
    public void AddLike(ulong pid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        // Unlike the message requests, the target pid is passed in, so likes can be sent from
        // places other than the viewed profile.
        MessageModule_22.Send_2207(new MemoryStream(), pid);
    }
    //取消点赞
    public void CancelLike(ulong pid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MessageModule_22.Send_2208(new MemoryStream(), pid);
    }
    //获取点赞状态
    public void GetLikeStatus(ulong pid)
    {
        // No waiting view is opened. The reply only updates the like icon in MainView.
        MessageModule_22.Send_2209(new MemoryStream(), pid);
    }
    //查询最新的点赞排行
    public void GetNewLikeList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MessageModule_22.Send_2210(new MemoryStream());
    }

    private void Rece2200_GetMessageList(INetData data)
    {
        GetMessageListMsg_2200 msg = new GetMessageListMsg_2200(data);
        OutLog.Debug(this, msg.ToString());
        // The module consumes the list. This handler does not close WaitingView itself.
        Singleton<PersonCenterModule>.Instance.GetMessageListResp(msg);
    }

    private void Rece2201_AddMessage(INetData data)
    {
        AddMessageMsg_2201 msg = new AddMessageMsg_2201(data);
        OutLog.Debug(this, msg.ToString());
        // Result 0 reloads the first page and result 1 shows notice 240539. The input box is reset
        // and the waiting view closed whatever the result.
        if (msg.sc_result == 0)
        {
            GetMessageList(1);
        }
        else if(msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240539), 2f);
        }
        Singleton<PCMessageView>.Instance.ResetInput();
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2202_DelMessage(INetData data)
    {
        DeleteOneMessageMsg_2202 msg = new DeleteOneMessageMsg_2202(data);
        OutLog.Debug(this, msg.ToString());
        // Results 0, 2 and -1 all reload page 1. Any other result only collapses the extra buttons
        // and closes the waiting view.
        if (msg.sc_result == 0)
        {
            GetMessageList(1);
        }
        else if (msg.sc_result == 2 || msg.sc_result == -1)
        {
            GetMessageList(1);
        }
        Singleton<PCMessageView>.Instance.ShowExtandBtns(false);
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2203_DelPersonMessage(INetData data)
    {
        // Only result 0 reloads the list. The buttons collapse and the waiting view closes for
        // every result.
        BatchDeleteMessageMsg_2203 msg = new BatchDeleteMessageMsg_2203(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)
        {
            GetMessageList(1);
        }
        Singleton<PCMessageView>.Instance.ShowExtandBtns(false);
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2204_NewMessageOrLike(INetData data)
    {
        NewMessagesNumMsg_2204 msg = new NewMessagesNumMsg_2204(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<PersonCenterModule>.Instance.NewMessageOrLikeHandle(msg);
    }

    private void Rece2206_GetLikeList(INetData data)
    {
        RequestLikeListMsg_2206 msg = new RequestLikeListMsg_2206(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<PersonCenterModule>.Instance.GetLikeListResp(msg);
    }

    private void Rece2207_AddLike(INetData data)
    {
        AddLikeMsg_2207 msg = new AddLikeMsg_2207(data);
        OutLog.Debug(this, msg.ToString());
        // On success the module records the like for msg.pid. On failure, an open fight rank view
        // still gets an Update_Like event for that pid before the failure notice shows.
        if (msg.sc_result == 0)
        {
            Singleton<PersonCenterModule>.Instance.AddLikeHandle(msg.pid);
        }
        else
        {
            //排行榜添加点赞
            if(Singleton<FightRankView>.Instance.isOpened)EventDispatcher.TriggerEvent(GameEvent.Update_Like, msg.pid);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240518), 2f);
        }
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2208_CancelLike(INetData data)
    {
        RemoveLikeMsg_2208 msg = new RemoveLikeMsg_2208(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)
        {
            // CancelLikeHandle takes no pid, unlike AddLikeHandle.
            Singleton<PersonCenterModule>.Instance.CancelLikeHandle();
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240367), 2f);
        }
        Singleton<WaitingView>.Instance.CloseView();
    }

    private void Rece2209_GetLikeStatus(INetData data)
    {
        CheckLikeStatusMsg_2209 msg = new CheckLikeStatusMsg_2209(data);
        OutLog.Debug(this, msg.ToString());
        // The status is cast to uint, and false is passed as the third argument.
        Singleton<MainView>.Instance.UpdateWatchLikeStatus(msg.pid, (uint)msg.sc_status, false);
    }

    private void Rece2210_GetNewLikeList(INetData data)
    {
        RecentLikeListMsg_2210 msg = new RecentLikeListMsg_2210(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<PersonCenterModule>.Instance.GetNewLikeListResp(msg);
    }

    /*******************************LIVE数据***************************/
    public void GetLiveData(ulong pid)
    {
        // The live-data request opens no waiting view. Its reply is handed straight to LiveModel.
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1322(stream, pid);
    }

    private void Rece1322_GetLiveData(INetData data)
    {
        LiveDataMsg_1322 msg = new LiveDataMsg_1322(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<LiveModel>.Instance.LiveDataHandle(msg);
    }
    /**********************************************************/

    /******************************获取礼物排名************************/
    public void GetGiftRankList(ulong pid, int type, int star)
    {
        // Uses the same early stop as the other paged lists, based on LiveModel.totalRankCount.
        // type and star are sent as bytes, so only values 0–255 survive the cast.
        if (star > 1 && Singleton<LiveModel>.Instance.totalRankCount < star) return;
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1323(stream, pid, (byte)type, (byte)star, 20);
    }

    private void Rece1323_GiftRankList(INetData data)
    {
        PersonalRankMsg_1323 msg = new PersonalRankMsg_1323(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<LiveModel>.Instance.GetGiftRankListResp(msg);
    }
    /**********************************************************/

    /******************************修改贵族特权字色***********************/
    public void ModifyNameColor(byte colorIdx)
    {
        Singleton<WaitingView>.Instance.OpenView();
        RankingModule_13.Send_1325(new MemoryStream(), colorIdx);
    }

    private void Rece1325_ModifyNameColorMsg(INetData data)
    {
        ModifyNameColorMsg_1325 msg = new ModifyNameColorMsg_1325(data);
        // Logged without an owner object, unlike most handlers here.
        OutLog.Debug(null, msg.ToString());
        // WaitingView is closed only if it is open, so this reply is harmless when no request
        // opened it.
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        if (msg.sc_result == 0)
        {
            Dictionary<ulong, VipData> dic = Singleton<PersonCenterModule>.Instance.vipNameInfo;
            // The local player's entry in vipNameInfo gets the new colour. If there is no entry
            // yet, a VipData holding only name_color is added. Result 1 and all other failures
            // show different notices.
            if (dic.ContainsKey(World.pid)) dic[World.pid].name_color = msg.name_color;
            else
            {
                VipData vd = new VipData();
                vd.name_color = msg.name_color;
                dic.Add(World.pid, vd);
            }
            //需要更新名字的地方有这几个地方：个人主页面，留言页面，排行页面，好友列表，房间列表，房间头部，房间底部，战斗名字头上+玩家视角头上
            Singleton<PersonCenterView>.Instance.UpdateVIPName();
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240959), 2f);
        }
        else if (msg.sc_result == 1) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240960), 2f);
        else Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240961), 2f);
    }
    /**********************************************************/

    /******************************批量获取贵族名字颜色***********************/
    public void BatchGetNameColor(List<ulong> list)
    {
        // No waiting view is opened here, although the reply handler closes one if it happens to
        // be open.
        RankingModule_13.Send_1326(new MemoryStream(), list);
    }

    private void Rece1326_BatchGetNameColorMsg(INetData data)
    {
        BatchGetNameColorMsg_1326 msg = new BatchGetNameColorMsg_1326(data);
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        Dictionary<ulong, VipData> dic = Singleton<PersonCenterModule>.Instance.vipNameInfo;
        // pid and sc_member_info are paired by index. With 3 pids and 2 member infos, the first
        // two entries are stored, then the error is logged and the method returns before the
        // write-back and the Receive_VIP_Name event.
        for (int i = 0; i < msg.pid.Count; i++)
        {
            if (i >= msg.sc_member_info.Count)
            {
                UnityEngine.Debug.LogError("Get Null Vip Name Color");
                return;
            }
            VipData vd = new VipData();
            vd.SetData(msg.sc_member_info[i]);
            // Existing entries are replaced by a whole new VipData, unlike the 1325 reply, which
            // changes only name_color.
            if (!dic.ContainsKey(msg.pid[i])) dic.Add(msg.pid[i], vd);
            else dic[msg.pid[i]] = vd;
        }
        Singleton<PersonCenterModule>.Instance.vipNameInfo = dic;
        EventDispatcher.TriggerEvent(GameEvent.Receive_VIP_Name);
    }
    /**********************************************************/

    /******************************更新信用积分***********************/
    private void Rece1327_UpdateReputeScoreMsg(INetData data)
    {
        UpdateReputeScoreMsg_1327 msg = new UpdateReputeScoreMsg_1327(data);
        OutLog.Debug(null, msg.ToString());
        // The repute score is stored without refreshing any view.
        Singleton<PersonCenterModule>.Instance.myPcData.honesty = msg.sc_repute_score;
    }
    /**********************************************************/

    /******************************DJ服中GRADE***********************/
    private void Rece1328_ClientUpdateGrade(INetData data)
    {
        ClientUpdateGradeMsg_1328 msg = new ClientUpdateGradeMsg_1328(data);
        OutLog.Debug(this, msg.ToString());
        // Once the server answers, the locally cached grade and DJ game progress are cleared. The
        // message contents are only logged.
        SettingCfg.cacheGrade = 0;
        SettingCfg.djGameProgress = 0;
    }
}
