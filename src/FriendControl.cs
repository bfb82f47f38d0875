/*
 * Handles the friend commands 1600 to 1622 that NetListener registers with NetManager. Send
 * methods build requests through FriendModule_16, and the matching Rece handlers parse replies and
 * pass results to FriendModel, PersonCenterModule, views or notifications. Follow and unfollow
 * share one in-flight guard, one target id and one callback slot, so only one of them can be
 * pending, and their reply handlers act on the stored id. Entering a friend's room keeps the pid
 * and room so a confirm dialog can resend the request with a force flag.
 */
using Com.Net;
using System.Collections.Generic;
using Com.SDK;
using Com.Data;
using System;

/// <summary>
/// 好友相关controller
/// </summary>
public class FriendControl : BaseControl<FriendControl>
{
    /// <summary>
    /// 缓存服务器下发的好友基础数据
    /// </summary>
	private List<FriendData> cacheFriendData;
	public bool ResendFlag = false;
	public ulong enterPid = 0;
	public string enterRoom = "";
	public bool EnterFriendRoomSuc;
	protected override void NetListener()
	{
		base.NetListener();
        NetManager.Instance.AddCmd(1600, Rece1600_FriendInfo);
        NetManager.Instance.AddCmd(1601, Rece1601_RequestFriendInfo);
        NetManager.Instance.AddCmd(1603, Rece1603_AddFocus);
        NetManager.Instance.AddCmd(1608, Rece1608_DelFocus);
        NetManager.Instance.AddCmd(1609, Rece1609_EnterFriendRoom);
        NetManager.Instance.AddCmd(1610, Rece1610_FriendUpdate);
        NetManager.Instance.AddCmd(1611, Rece1611_SearchFriend);
        NetManager.Instance.AddCmd(1612, Rece1612_RequestHeadUrlMsg);
        NetManager.Instance.AddCmd(1613, Rece1613_RequestTrueFriendList);
        NetManager.Instance.AddCmd(1614, Rece1614_FriendListByPage);
        NetManager.Instance.AddCmd(1615, Rece1615_FriendFocusCache);
        NetManager.Instance.AddCmd(1616, Rece1616_RequestNewFans);
        NetManager.Instance.AddCmd(1617, Rece1617_DeleteTips);
        NetManager.Instance.AddCmd(1618, Rece1618_RequestFamilyOnlineList);
        NetManager.Instance.AddCmd(1619, Rece1619_AddDefriend);
        NetManager.Instance.AddCmd(1620, Rece1620_DelDefriend);
        NetManager.Instance.AddCmd(1621, Rece1621_UpdateGayList);
        NetManager.Instance.AddCmd(1622, Rece1622_GayOnline);
	}

    /// <summary>
    /// 获取好友信息和好友数量
    /// </summary>
    /// <param name="pid"></param>
    public void Send1600_FriendInfo(ulong pid)
    {
        FriendModule_16.Send_1600(new System.IO.MemoryStream(), pid);
    }

    private void Rece1600_FriendInfo(INetData data)
    {
        PlayerRequestFriendNumMsg_1600 msg = new PlayerRequestFriendNumMsg_1600(data);
        // Counts are applied only when the reply is about the local player; replies for any other
        // pid are ignored here.
        if (msg.pid == World.pid)
        {
            FriendModel.Instance.UpdateNum((int)msg.sc_focus_num, (int)msg.sc_fan_num, (int)msg.sc_friends_num);
        }
    }

    /// <summary>
    /// 请求玩家头像备注信息
    /// </summary>
    /// <param name="pid"></param>
    public void Send1601_RequestFriendInfo(ulong pid)
    {
        FriendModule_16.Send_1601(new System.IO.MemoryStream(), pid);
    }

    private void Rece1601_RequestFriendInfo(INetData data)
    {
        PlayerRequestFriendInfoMsg_1601 msg = new PlayerRequestFriendInfoMsg_1601(data);
        PersonCenterModule.Instance.UpdateFriendData(msg);
    }

    /// <summary>
    /// 添加关注
    /// </summary>
    /// <param name="pid"></param>
    private bool isSending = false;
    /// <summary>
    /// isSending and sendingPid are shared by follow and unfollow. isSending is set when either
    /// request goes out and cleared by either reply. sendingPid is the id both reply handlers act
    /// on, since they do not take the pid from the reply.
    /// </summary>
    private ulong sendingPid;
    public void Send1603_AddFocus(ulong pid)
    {
        // A pending follow or unfollow blocks a new request with a notice, and following yourself
        // is refused locally without sending anything.
        if (isSending)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240051), 2);
        }else if (pid == World.pid)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240052), 2);
        }else
        {
            isSending = true;
            sendingPid = pid;
            FriendModule_16.Send_1603(new System.IO.MemoryStream(), pid);
        }
    }
    /// <summary>
    /// 添加关注带回调，内部调用使用
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="callback"></param>
    private Action onAdd;
    public void Send1603_AddFocus(ulong pid, Action onAdd)
    {
        // The callback is stored before the guard checks run, so it stays in onAdd even if the
        // request is blocked, until the next 1603 or 1608 reply runs and clears it or another call
        // replaces it.
        this.onAdd = onAdd;
        Send1603_AddFocus(pid);
    }

    private void Rece1603_AddFocus(INetData data)
    {
        // The guard is cleared before parsing, whatever the result, so another follow or unfollow
        // can be sent after any reply.
        isSending = false;
        PlayerAddFocusMsg_1603 msg = new PlayerAddFocusMsg_1603(data);
        // Only result 0 changes state: the chat follow flag, the FriendModel cache, the callback,
        // the Update_Follow event that AddFollowButton listens for, and the SDK chat update.
        // Results 1 to 4 only show a message, and other values show nothing.
        if (msg.sc_result == 0)
        {
            ChatManager.Instance.FollowUser(sendingPid, true);
            FriendModel.Instance.AddFollow(sendingPid, new FriendData(msg.sc_friend_info));
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240053), 2);
            if (onAdd != null)
            {
                onAdd();
            }
            EventDispatcher.TriggerEvent(GameEvent.Update_Follow,sendingPid);
            SDKManager.updateChatFollow(sendingPid.ToString(), SDKConst.SDK_CHAT_FOLLOW);
        }
        else if (msg.sc_result == 1)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240054), 2);
        }
        else if (msg.sc_result == 2)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240055), 2);
        }
        else if (msg.sc_result == 3)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240052), 2);
        }
        else if (msg.sc_result == 4)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240064), 2);
        }
        // Cleared on every result, so the callback stored for this request runs at most once and
        // only on result 0.
        onAdd = null;
    }

    /// <summary>
    /// 取消关注
    /// </summary>
    /// <param name="pid"></param>
    public void Send1608_DelFocus(ulong pid)
    {
        // Unlike adding, there is no self check; only the in-flight guard can block the request.
        if (isSending)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240051), 2);
        }
        else
        {
            isSending = true;
            sendingPid = pid;
            FriendModule_16.Send_1608(new System.IO.MemoryStream(), pid);
        }
    }
    public void Send1608_DelFocus(ulong pid, Action onDel)
    {
        // The callback goes into the same onAdd slot that Rece1603 uses and is assigned after the
        // send call. Rece1608 runs it on result 0 and clears it afterward.
        this.Send1608_DelFocus(pid);
        onAdd = onDel;
    }

    private void Rece1608_DelFocus(INetData data)
    {
        // Mirrors Rece1603: the guard is cleared first, state changes only on result 0, and the
        // callback is cleared at the end. Result 1 has its own message; any other non-zero result
        // shows one shared message.
        isSending = false;
        PlayerDelFocusMsg_1608 msg = new PlayerDelFocusMsg_1608(data);
        if (msg.sc_result == 0)
        {
            ChatManager.Instance.FollowUser(sendingPid, false);
            FriendModel.Instance.DelFollow(sendingPid);
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240056), 2);
            if (onAdd != null)
            {
                onAdd();
            }
            EventDispatcher.TriggerEvent(GameEvent.Update_Follow, sendingPid);
            SDKManager.updateChatFollow(sendingPid.ToString(), SDKConst.SDK_CHAT_UNFOLLOW);
        }
        else if (msg.sc_result == 1)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240190), 2);
        }
        else
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240055), 2);
        }
        onAdd = null;
    }

    public void Send1609_EnterFriendRoom(ulong pid, string room, byte force = 0)
    {
        // ResendFlag stays true until the 1609 reply arrives. enterPid and enterRoom keep the
        // target so the result-4 dialog can resend with force 1 or 2 instead of the default 0.
        ResendFlag = true;
        enterPid = pid;
        enterRoom = room;
        FriendModule_16.Send_1609(new System.IO.MemoryStream(), pid, room, force);
	}
	
	private void Rece1609_EnterFriendRoom(INetData data)
	{
		PlayerEnterFriendFightRoomMsg_1609 msg = new PlayerEnterFriendFightRoomMsg_1609(data);
        ResendFlag = false;
		// Results 1 to 3 and 5 to 7 each show a message. Result 0, and any value above 7, falls to
		// the final branch and closes FriendView.
		if (msg.sc_result == 1)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240057), 2);
		else if (msg.sc_result == 2)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240059), 2);
		else if (msg.sc_result == 3)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240178), 2);
		else if (msg.sc_result == 4)
		{
			// Each dialog button reads enterPid and enterRoom at click time. If another Send1609
			// happens before the click, that newer target is the one resent.
			ConfirmView.Instance.ShowSureCancel(240082, ConfirmBtnType.Type6, delegate(){
                FriendControl.Instance.Send1609_EnterFriendRoom(enterPid, enterRoom, 1);
			}, ConfirmBtnType.Type7, delegate(){
                FriendControl.Instance.Send1609_EnterFriendRoom(enterPid, enterRoom, 2);
			}, true);
		}
		else if (msg.sc_result == 5)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240461), 2);
		else if (msg.sc_result == 6)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240630), 2);
		else if (msg.sc_result == 7)
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240697), 2);
		else
            FriendView.Instance.CloseView();
		// Example: result 4 sets this true even though it only opened the dialog, while result 2
		// sets it false. Enter_Friend_Room is raised after the flag is set, for every result.
		EnterFriendRoomSuc = msg.sc_result==0 || msg.sc_result==4;
		EventDispatcher.TriggerEvent (GameEvent.Enter_Friend_Room);
	}

	// 当玩家被动加对方为好友时执行
	public void Rece1610_FriendUpdate(INetData data)
	{
		PlayerUpdateFriendMsg_1610 msg = new PlayerUpdateFriendMsg_1610(data);
		FriendModel.Instance.UpdateFans (msg);
	}
	
    /// <summary>
    /// 搜索好友
    /// </summary>
    /// <param name="input"></param>
    public void Send1611_SearchFriend(string input)
    {
        FriendModule_16.Send_1611(new System.IO.MemoryStream(), input);
    }

    private void Rece1611_SearchFriend(INetData data)
    {
        PlayerSearchByPidMsg_1611 msg = new PlayerSearchByPidMsg_1611(data);
        // An empty result list shows a notice and returns without calling SearchFriendView.
        if(msg.sc_infos.Count <= 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240058), 2);
            return;
        }
        List<FriendData> friendDatas = new List<FriendData>();
        
        for (int i = 0; i < msg.sc_infos.Count; i++)
        {
            PFriendPlayer friend = msg.sc_infos[i];
            FriendData friendData = new FriendData(friend);
            friendDatas.Add(friendData);
        }

        SearchFriendView.Instance.OnSearchFriend(friendDatas);
    }

    public void Send1612_RequestHeadUrlMsg(List<ulong> pidList, uint key)
    {
        FriendModule_16.Send_1612(new System.IO.MemoryStream(), key, pidList);
    }

    private void Rece1612_RequestHeadUrlMsg(INetData data)
    {
        RequestHeadUrlMsg_1612 msg = new RequestHeadUrlMsg_1612(data);
        List<string> urlList = msg.sc_head_url;
        List<ulong> pidList = msg.pid;
        Dictionary<ulong, string> puDict = new Dictionary<ulong, string>();
        // Pairs pids and urls by position. Example: pids [5, 8, 9] with urls [a, b] gives 5→a, 8→b
        // and 9→"" plus an error log. Urls beyond the pid count are ignored, and a repeated pid
        // keeps the last url paired with it.
        for(int i = 0; i < pidList.Count; ++i)
        {
            if (i >= urlList.Count)
            {
                OutLog.Error(this, string.Format("Got Wrong HeadUrlMsg 1612"));
                puDict[pidList[i]] = "";
                continue;
            }
            puDict[pidList[i]] = urlList[i];
        }
        AssetManager.Instance.AddHeadUrl(puDict, msg.index);
    }

    /// <summary>
    /// 请求小队场邀请列表
    /// </summary>
    public void Send1613_RequestTrueFriendList()
    {
        FriendModule_16.Send_1613(new System.IO.MemoryStream(), World.pid);
    }

    private void Rece1613_RequestTrueFriendList(INetData data)
    {
        RequestTrueFriendListMsg_1613 msg = new RequestTrueFriendListMsg_1613(data);
        PersonCenterModule.Instance.UpdateInviteList(msg);
    }

    /// <summary>
    /// 请求好友列表和返回
    /// </summary>
    /// <param name="type">0:关注好友 1:听众 2:粉丝 3:亲密好友</param>
    /// <param name="index"></param>
    /// <param name="num"></param>
    public void Send1614_FriendListByPage(byte type, uint index, uint num)
    {
        // Shifts the caller's type by one before sending, except for 4. Example: 0 is sent as 1, 3
        // as 4, and 4 stays 4, so callers passing 3 or 4 reach the same server type.
        if (type != 4)
            type += 1;
        FriendModule_16.Send_1614(new System.IO.MemoryStream(), World.pid, index, num, type);
    }

    private void Rece1614_FriendListByPage(INetData data)
    {
        RequestFriendListMsg_1614 msg = new RequestFriendListMsg_1614(data);
        OutLog.Debug(this, msg.ToString());
        FriendModel.Instance.UpdateList(msg);
    }

    private void Rece1615_FriendFocusCache(INetData data)
    {
        PlayerRequestRelationMsg_1615 msg = new PlayerRequestRelationMsg_1615(data);
    }

    public void Send1616_RequestNewFans()
    {
        FriendModule_16.Send_1616(new System.IO.MemoryStream());
    }

    private void Rece1616_RequestNewFans(INetData data)
    {
        PlayerRequestNewFansNumMsg_1616 msg = new PlayerRequestNewFansNumMsg_1616(data);
        OutLog.Debug(this, msg.ToString());
        LoginView.Instance.OnGetNewFans(msg.sc_num);
    }

    public void Send1617_RequestDeleteNew()
    {
        FriendModule_16.Send_1617(new System.IO.MemoryStream());
    }

    public void Rece1617_DeleteTips(INetData data)
    {
    }

    public void Send1618_RequestFamilyOnlineList()
    {
        FriendModule_16.Send_1618(new System.IO.MemoryStream(), World.pid);
    }

    public void Rece1618_RequestFamilyOnlineList(INetData data)
    {
        RequestGuildMemberListMsg_1618 msg = new RequestGuildMemberListMsg_1618(data);
        OutLog.Debug(this, msg.ToString());
        // The guild member list goes to the same PersonCenterModule.UpdateInviteList sink as the
        // 1613 reply.
        PersonCenterModule.Instance.UpdateInviteList(msg);
    }

    public void Send1619_AddDefriend(ulong pid)
    {
        FriendModule_16.Send_1619(new System.IO.MemoryStream(), pid);
    }

    public void Rece1619_AddDefriend(INetData data)
    {
        AddBlackMsg_1619 msg = new AddBlackMsg_1619(data);
        OutLog.Debug(this, msg.ToString());
        // Results 0 and 1 show the same message; only 0 also reloads message list 1 when
        // PCMessageView is open. Any other result shows a different message.
        if(msg.sc_result == 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240530), 2);
            if (PCMessageView.Instance.isOpened)
                PersonCenterControl.Instance.GetMessageList(1);
        }else if(msg.sc_result == 1)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240530), 2);
        }
        else
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240367), 2);
        }
        // Runs for every result, so an open message view always collapses its extra buttons after
        // the reply.
        if (PCMessageView.Instance.isOpened)
            PCMessageView.Instance.ShowExtandBtns(false);
    }

    public void Send1620_DeleteDefriend(ulong pid)
    {
        FriendModule_16.Send_1620(new System.IO.MemoryStream(), pid);
    }

    public void Rece1620_DelDefriend(INetData data)
    {
        RemoveBlackMsg_1620 msg = new RemoveBlackMsg_1620(data);
        OutLog.Debug(this, msg.ToString());
        // On result 0 an open FriendView refreshes its counts through OnGetNum; any non-zero
        // result shows one shared message.
        if (msg.sc_result == 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240531), 2);
            if (FriendView.Instance.isOpened)
                FriendView.Instance.OnGetNum();
        }else
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240367), 2);
        }
    }

	/// <summary>
	/// 发送亲密玩家更改列表
	/// </summary>
	public void Send1621_UpdateGayList()
	{
		// Sends FriendModel's whole gayList as it is at call time; the reply's pid list goes back
		// to FriendModel.UpdateGayList.
		FriendModule_16.Send_1621(new System.IO.MemoryStream(), FriendModel.Instance.gayList);
	}
	
	/// <summary>
	/// 返回当前亲密好友更新列表，包括自己亲密列表中的好友和
	/// 自己在对方列表中的操作
	/// </summary>
	/// <param name="data">Data.</param>
	private void Rece1621_UpdateGayList(INetData data)
	{
		batchSetCloseFriendMsg_1621 msg = new batchSetCloseFriendMsg_1621(data);
		OutLog.Debug (this, msg.ToString());
		FriendModel.Instance.UpdateGayList (msg.pids);
	}
	
	/// <summary>
	/// 亲密好友上线提示
	/// </summary>
	/// <param name="data">Data.</param>
	private void Rece1622_GayOnline(INetData data)
	{
		CloseFriendLoginNoticeMsg_1622 msg = new CloseFriendLoginNoticeMsg_1622(data);
		OutLog.Debug (this, msg.ToString());
		FriendModel.Instance.UpdateGayOnline (msg.sc_name);
	}
}
