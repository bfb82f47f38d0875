/*
 * Holds the client-side family state and turns server family messages into view updates, plus a
 * small clickable head widget for one player. FamilyModel receives each response message, converts
 * its entries into FamilyData, FamilyPlayerData, FamilyListData or FamilyNoticeData, keeps what
 * later calls need (own and other family info, the followed-family and fans lists with their
 * totals, the invite queue, the pending personal notice) and pushes the result into the matching
 * view singleton, often closing the waiting view. Paged lists are cleared only when a response
 * carries index 1, so the first page must be requested before later ones. FamilyMemberHead shows a
 * sprite chosen from the player id and swaps in a downloaded texture when one arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Com.Net;
using DORVOZA.Common;

public class FamilyMemberHead:MonoBehaviour {
    private Transform myTran;
    private UISprite m_spHead;
    private UITexture m_texHead;

	/// <summary>
	/// Player id set by SetData; the click handler opens the info view for this id.
	/// </summary>
	public ulong curPid ;
    private void Awake(){
        myTran = transform;
        
		myTran.GetComponent<Button>().onClick  = ClickItem;
        m_spHead = myTran.FindChild("FHeadFg").GetComponent<UISprite>();
		m_texHead = myTran.FindChild("FHeadFgTex").GetComponent<UITexture>();

	}

    private void ClickItem(GameObject go)
    {
		Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curPid);
    }

	public void SetActive(bool isShow){
		gameObject.SetActive (isShow);
	}

	public void SetData(ulong pid){
		curPid  = pid;
		// Picks one of three placeholder sprites from the id: pid 7 gives 7 % 3 + 1 = 2, so the
		// name ends in 2.
		m_spHead.spriteName = "friendhead"+(curPid%3+1);
	}

	public void UpdateHead (string url)
	{
		
		if (m_texHead == null)
			return;
		
		// A null or empty url clears any old texture and falls back to the placeholder sprite.
		if (string.IsNullOrEmpty (url)) {
			m_texHead.mainTexture = null;
			NGUITools.SetActive (m_texHead, false);
			NGUITools.SetActive (m_spHead, true);
		} else {
            // The texture arrives later; the callback applies it only if it is a Texture2D,
            // FamilyMainView is still open and the texture widget still exists, otherwise the
            // placeholder stays.
            AssetManager.Instance.LoadHead(url, (UnityEngine.Object obj) =>
            {
				
				Texture2D tex = obj as Texture2D;
				if (tex != null && Singleton<FamilyMainView>.Instance.isOpened && m_texHead != null) {
					
					NGUITools.SetActive (m_texHead, true);
					m_texHead.mainTexture = tex;
					NGUITools.SetActive (m_spHead, false);
					
				} 
			});
		}
	}


   
}

public class FamilyModel : BaseModel<FamilyModel>
{
    /// <summary>
    /// Every assignment broadcasts the value through FamilyEvent.ApplyMark and to LoginView, even
    /// when the value did not change.
    /// </summary>
    public bool ApplyMark
    {
        get { return _applyMark; }
        set
        {
            _applyMark = value;
			EventDispatcher.TriggerEvent<bool> (FamilyEvent.ApplyMark, _applyMark);
			Singleton<LoginView>.Instance.UpdateFamilyMark (_applyMark);
        }
    }
  
    public List<PFriendGuildInfo> friendFamily;
    public FamilyData familyData;
    public FamilyPersonData myFamilyInfo;
    public FamilyPersonData otherFamilyInfo;
    public List<FamilyPlayerData> memberList;
    /// <summary>
    /// Read by FlagSelectHandle to decide whether a chosen flag updates the create view or is sent
    /// to the server.
    /// </summary>
    public FlagViewType curFlagType;
    /// <summary>
    /// Last flag index picked in the flag view; starts at 1.
    /// </summary>
    public int selectFlag = 1;
    public Queue<FamilyNoticeData> familyInvite;
    /// <summary>
    /// Latest personal notice waiting for confirmation; set back to null once it is answered.
    /// </summary>
    public FamilyNoticeData personNewNotice;
    /// <summary>
    /// Invite taken from the queue by CheckHasNotice just before the invite tip view opens.
    /// </summary>
    public FamilyNoticeData curInviteData;
    private bool _applyMark = false;

    /// <summary>
    /// Total of followed families reported by the server in the latest page, not the count loaded
    /// so far.
    /// </summary>
    public int totalCount = 0;

    /// <summary>
    /// Accumulates pages of followed families; cleared only when a response for index 1 arrives.
    /// </summary>
    public List<FamilyData> focusFamilyList;

    public int totalFansCount = 0;

    /// <summary>
    /// Accumulates pages of fans the same way, with totalFansCount as the server total.
    /// </summary>
    public List<FamilyPlayerData> familyFansList;

    /// <summary>
    /// Creates the collections and data holders that the response handlers fill in place.
    /// </summary>
    public FamilyModel()
    {
        friendFamily = new List<PFriendGuildInfo>();
        familyData = new FamilyData();
        familyInvite = new Queue<FamilyNoticeData>();
        myFamilyInfo = new FamilyPersonData();
        otherFamilyInfo = new FamilyPersonData();
        focusFamilyList = new List<FamilyData> (); 
        familyFansList = new List<FamilyPlayerData> ();


    }

    /// <summary>
    /// 获取家族详情返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyDataResp(ShowGuildInfoMsg_1920 msg)
    {
        familyData.SetData(msg);
        // The data is stored before the main view opens so the view reads the new values.
        Singleton<FamilyMainView>.Instance.OpenView();
    }

    /// <summary>
    /// 获取好友家族列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFriendFamilyResp(ShowFriendsGuildMsg_1925 msg)
    {
        // The old list is emptied, then the field is pointed at the message's own list, so the
        // field and the message share one list object afterwards.
        friendFamily.Clear();
        friendFamily = msg.sc_guild_list;
        if (Singleton<FamilyNearView>.Instance.isOpened)
            Singleton<FamilyNearView>.Instance.UpdateFriendFamilyList();
    }

    /// <summary>
    /// 获取家族申请列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyApplyListResp(ShowApplyListMsg_1926 msg) 
    {
        List<FamilyPlayerData> tempList = new List<FamilyPlayerData>();
        List<ulong> pidList = new List<ulong>();
        for (int i = 0; i < msg.sc_apply_list.Count; i++)
        {
            FamilyPlayerData player = new FamilyPlayerData();
            player.SetApplyData(msg.sc_apply_list[i]);
            tempList.Add(player);
            pidList.Add(player.pid);
        }
        // The apply list is drawn at once; head urls and VIP names are requested afterwards, and
        // the heads are applied only if the notice view is still open when they arrive.
        Singleton<FamilyNoticeView>.Instance.UpdateApplyList(tempList);
		AssetManager.Instance.LoadHeadUrl (pidList, (Dictionary<ulong, string> heads) => {
			if(Singleton<FamilyNoticeView>.Instance.isOpened)
				Singleton<FamilyNoticeView>.Instance.UpdateHead(heads);
		});
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList);
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 获取附近家族列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyNearListResp(GetNearbyFamilyListMsg_1927 msg)
    {
        List<FamilyListData> tempList = new List<FamilyListData>();
        for (int i = 0; i < msg.sc_familys.Count; i++)
        {
            FamilyListData tempData = new FamilyListData();
            tempData.SetData(msg.sc_familys[i]);
            tempList.Add(tempData);
        }

        if (Singleton<FamilyNearView>.Instance.isOpened)
            Singleton<FamilyNearView>.Instance.UpdateFamilyList(tempList);
        Singleton<WaitingView>.Instance.CloseView();
    }


    /// <summary>
    /// 获取信振列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyNoticeResp(GetEventListMsg_1928 msg)
    {
        // Dispatches by notice type: main notices fill the notice list, person notices raise a
        // confirm dialog, invites fill the invite queue; other types are ignored.
        switch(msg.type)
        {
            case (int)FamilyNoticeType.main:
                GetFamilyNoticeListResp(msg);
                break;
            case (int)FamilyNoticeType.person:
                // The loop body ends with break, so only the first event becomes personNewNotice;
                // with no events the field keeps its earlier value.
                for (int i = 0; i < msg.sc_events.Count; i++)
                {
                    personNewNotice = new FamilyNoticeData();
                    personNewNotice.SetData(msg.type, msg.unique_id, msg.sc_need_response, msg.sc_events[i]);
                    OutLog.Debug(this, "=====:" + msg.type + "," + msg.sc_events[i].chinese_id + "," + string.Join(",", msg.sc_events[i].args.ToArray()));
                    // The dialog shows only while FamilyMainView is open on the player's own
                    // family; otherwise the notice stays stored, and CheckHasNotice shows it when
                    // FamilyNearView is open.
                    if (Singleton<FamilyMainView>.Instance.isOpened && IsMyFamily())
                    {
                        Singleton<ConfirmView>.Instance.ShowSure(Com.Data.TLanguage.GetContent(personNewNotice.chineseId, personNewNotice.args.ToArray()), ConfirmBtnType.Yes, () =>
                        {
                            // Answering with 1 clears the pending notice; if the player's fid is
                            // then 0, every family view is closed.
                            Singleton<FamilyControl>.Instance.AnswerInviteReq(personNewNotice.type, personNewNotice.uniqueId, personNewNotice.noticeId, 1);
                            personNewNotice = null;
                            if (myFamilyInfo.fid == 0)
                                Singleton<FamilyMainView>.Instance.CloseAllView();
                        });
                    }
                    break;
                }
                break;

            case (int)FamilyNoticeType.invite:// 家族邀请
                // Each invite response rebuilds the queue, dropping invites still queued from
                // earlier.
                familyInvite.Clear();
                for (int i = 0; i < msg.sc_events.Count; i++)
                {
                    FamilyNoticeData tempData = new FamilyNoticeData();
                    tempData.SetData(msg.type, msg.unique_id, msg.sc_need_response, msg.sc_events[i]);
                    familyInvite.Enqueue(tempData);
                }

                // Shows the first pending item, but only if FamilyNearView is open.
                CheckHasNotice();
                break;
        
        }
      
     
    }

    /// <summary>
    /// 获取消息列表
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyNoticeListResp(GetEventListMsg_1928 msg)
    {
        List<FamilyNoticeData> tempList = new List<FamilyNoticeData>();
        for (int i = 0; i < msg.sc_events.Count; i++)
        {
            FamilyNoticeData tempData = new FamilyNoticeData();
            tempData.SetData(msg.type, msg.unique_id, msg.sc_need_response, msg.sc_events[i]);
            tempList.Add(tempData);
        }

        Singleton<FamilyNoticeView>.Instance.UpdateNoticeList(tempList);
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 获取邀请列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyInviteListResp(ShowGuildInviteListMsg_1930 msg)
    {
        List<FamilyPlayerData> tempList = new List<FamilyPlayerData>();
        List<ulong> pidList = new List<ulong>();
        for (int i = 0; i < msg.sc_list.Count; i++)
        {
            FamilyPlayerData player = new FamilyPlayerData();
            player.SetInviteData(msg.sc_list[i]);
            tempList.Add(player);
            pidList.Add(player.pid);
        }
        // The invite entries and their pids go to the main view together so it can fetch heads for
        // the same players.
        Singleton<FamilyMainView>.Instance.UpdateInviteList(tempList, pidList);
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 获取家族成员列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyMemberList(ShowGuildMemberListMsg_1923 msg)
    {
        List<FamilyPlayerData> tempList = new List<FamilyPlayerData>();
        for (int i = 0; i < msg.sc_member_list.Count; i++)
        {
            FamilyPlayerData member = new FamilyPlayerData();
            member.SetMemberData(msg.sc_member_list[i]);
            tempList.Add(member);
        }
		// A closed member view is opened first and filled in its load callback, then sorted by
		// online status; an open view is refreshed without sorting again.
		if (!Singleton<FamilyMemberView>.Instance.isOpened) {
			Singleton<FamilyMemberView>.Instance.OpenView (0, () => {
				Singleton<FamilyMemberView>.Instance.UpdateView (tempList, true);
				Singleton<FamilyMemberView>.Instance.SortItemList ((int)MemberSortType.Online, true);
				Singleton<WaitingView>.Instance.CloseView ();
			});
		} else {
			Singleton<FamilyMemberView>.Instance.UpdateView (tempList, true);
			Singleton<WaitingView>.Instance.CloseView ();
		}
    }
    /// <summary>
    /// 搜索家族返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilySearchList(FindGuildMsg_1924 msg)
    {
        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        // A guild_id of 0 shows a localized notice instead of updating the search view.
        if (msg.guild_id == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240408));
        }
        else
        {
            FamilyData fData = new FamilyData();
            fData.SetData(msg);
            Singleton<FamilySearchView>.Instance.UpdateView(fData);
        }
    }

    /// <summary>
    /// 查询玩家家族信息返回
    /// </summary>
    /// <param name="msg"></param>
    public void PlayerFamilyDataResp(ShowPlayerGuildInfoMsg_1932 msg)
    {
        // Routed by pid: the player's own info updates myFamilyInfo, open person views, the
        // family-war button and the chat family; the pid of the other-center view updates
        // otherFamilyInfo; any other pid only feeds an open PersonInfoView with a new record.
        if (World.pid == msg.pid)
        {
            myFamilyInfo.SetData(msg);
            if (Singleton<PersonCenterView>.Instance.isOpened)
                Singleton<PersonCenterView>.Instance.UpdateFamilyData();
            if (Singleton<PersonInfoView>.Instance.isOpened)
                Singleton<PersonInfoView>.Instance.UpdateFamilyData(myFamilyInfo);
            //home more 家族战
            Singleton<LoginView>.Instance.UpdateFamilyWarBtn();
            Singleton<ChatManager>.Instance.ChangeFamily(myFamilyInfo.fid, myFamilyInfo.fname);
        }
        else
        {
            if (Singleton<PersonCenterModule>.Instance.otherPcData.pid == msg.pid)
            {
                otherFamilyInfo.SetData(msg);
                if (Singleton<OtherCenterView>.Instance.isOpened)
                    Singleton<OtherCenterView>.Instance.UpdateFamilyData();
            
            }
            else
            {
                FamilyPersonData person = new FamilyPersonData();
                person.SetData(msg);
                if (Singleton<PersonInfoView>.Instance.isOpened)
                    Singleton<PersonInfoView>.Instance.UpdateFamilyData(person);
            }

        }

    }

    /// <summary>
    /// 家族粉丝列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFamilyFansListResp(ShowGuildFansListMsg_1921 msg)
    {
		// Index 1 starts a new fans list; later pages append. The main view gets the whole
		// accumulated list but only this page's pids.
		if (msg.index == 1)
			familyFansList.Clear ();
	
		totalFansCount = (int)msg.sc_total;
		List<ulong> pid = new List<ulong> ();
        for (int i = 0; i < msg.sc_fans_list.Count; i++)
        {
            FamilyPlayerData player = new FamilyPlayerData();
            player.SetFamilyFansData(msg.sc_fans_list[i]);
			familyFansList.Add(player);
            pid.Add(player.pid);
        }

		Singleton<FamilyMainView>.Instance.UpdateFansList(familyFansList,pid);
    }

    /// <summary>
    /// 获取关注列表返回
    /// </summary>
    /// <param name="msg"></param>
    public void GetFocusFamilyListResp(GetFocusFamilyListMsg_1935 msg)
    {
        // Index 1 starts the list again; any other index appends to what is loaded.
        if (msg.index == 1)
            focusFamilyList.Clear();
        totalCount = (int)msg.sc_total;
        for (int i = 0; i < msg.sc_family_list.Count; i++)
        {
            FamilyData fData = new FamilyData();
            fData.SetData(msg.sc_family_list[i]);

            focusFamilyList.Add(fData);
        }

        // UpdateFocusList draws nothing unless the focus view is open and loaded.
        Singleton<FamilyFocusView>.Instance.UpdateFocusList();
    }

    public void UpdateFamilyName(string name)
    {
        // The previous name moves to lastName before the new name replaces it in both familyData
        // and myFamilyInfo.
        string lastName = familyData.name;
        familyData.name = name;
        familyData.lastName = lastName;
        myFamilyInfo.fname = name;
        Singleton<FamilyMainView>.Instance.HideEditFamilyName();
    }

    /// <summary>
    /// 打开家族首页
    /// </summary>
    public void OpenMyFamilyView()
    {
        // A fid of 0 counts as having no family, so the nearby family list opens instead of
        // requesting main data.
        if (myFamilyInfo.fid != 0)
        {
            Singleton<FamilyControl>.Instance.GetFamilyMainData(myFamilyInfo.fid);
        }
        else
        {
            Singleton<FamilyNearView>.Instance.OpenView(0, null);
        }
    }

    /// <summary>
    /// 打开其他家族首页
    /// </summary>
    /// <param name="fid"></param>
    public void OpenOtherFamilyView(ulong fid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<FamilyControl>.Instance.GetFamilyMainData(fid);
    }

    /// <summary>
    /// 打开旗帜选择
    /// </summary>
    /// <param name="type"></param>
    public void OpenFlagView(FlagViewType type)
    {
        curFlagType = type;
        Singleton<FamilyFlagView>.Instance.OpenView();
    }

    /// <summary>
    /// 旗帜点击选择
    /// </summary>
    /// <param name="flagIndex"></param>
    public void FlagSelectHandle(int flagIndex)
    {
        this.selectFlag = flagIndex;
        // In create mode the choice only updates the create view; otherwise the index is sent to
        // the server at once, cast to a byte, so only its low 8 bits are sent.
        if (curFlagType == FlagViewType.Create)
        {
            Singleton<FamilyCreateView>.Instance.UpdateFlag(flagIndex);
        }
        else
        {
            MemoryStream stream = new MemoryStream();
            Com.Net.Guild_19.Send_1908(stream, (byte)flagIndex);
        }
    }

    /// <summary>
    /// 判断是否有新消息需要提示
    /// </summary>
    public void CheckHasNotice()
    {
        // Does nothing unless FamilyNearView is open. A pending personal notice goes first; its
        // confirm callback calls this method again, so queued invites follow, one per call, and
        // with nothing left the invite tip view is closed.
        if (!Singleton<FamilyNearView>.Instance.isOpened)
            return;

        if (Singleton<FamilyModel>.Instance.personNewNotice != null)
        {
            Singleton<ConfirmView>.Instance.ShowSure(Com.Data.TLanguage.GetContent(Singleton<FamilyModel>.Instance.personNewNotice.chineseId, Singleton<FamilyModel>.Instance.personNewNotice.args.ToArray()), ConfirmBtnType.Yes, () =>
            {
                Singleton<FamilyControl>.Instance.AnswerInviteReq(Singleton<FamilyModel>.Instance.personNewNotice.type, Singleton<FamilyModel>.Instance.personNewNotice.uniqueId, Singleton<FamilyModel>.Instance.personNewNotice.noticeId, 1);
                Singleton<FamilyModel>.Instance.personNewNotice = null;
                CheckHasNotice();
            });

        }
        else if (Singleton<FamilyModel>.Instance.familyInvite.Count > 0)
        {
            // Dequeue removes the invite, so each queued invite is taken only once.
            curInviteData = Singleton<FamilyModel>.Instance.familyInvite.Dequeue();
            Singleton<FamilyInviteTipView>.Instance.OpenView();
        }
        else
        {
            Singleton<FamilyInviteTipView>.Instance.CloseView();
        }
    }

    /// <summary>
    /// 是否已加入家族
    /// </summary>
    /// <returns></returns>
    public bool IsHadFamily()
    {
        if (myFamilyInfo.fid != 0)
            return true;
        else
            return false;
    }

    public bool IsMyFamily()
    {
        // True only when the stored family is the player's own and the player has one; two fids of
        // 0 do not count.
        if (myFamilyInfo.fid == familyData.fid && myFamilyInfo.fid != 0)
            return true;
        else
            return false;
    }

    public bool IsMyFamilyHead()
    {
        if (myFamilyInfo.position == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 是否为族长或副族长
    /// </summary>
    /// <returns></returns>
    public bool IsFamilyLeader()
    {
        // Position 1 or 2 counts; IsMyFamilyHead accepts only 1.
        if (myFamilyInfo.position == 1 || myFamilyInfo.position == 2)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 根据职位获取名称
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static string GetPositionName(uint pos)
    {
        // Positions outside 1 to 5 return an empty string.
        string name = "";
        switch (pos)
        {
            case 1:
                name = Com.Data.TLanguage.GetContent(240320);
                break;
            case 2:
                name = Com.Data.TLanguage.GetContent(240321);
                break;
            case 3:
                name = Com.Data.TLanguage.GetContent(240322);
                break;
            case 4:
                name = Com.Data.TLanguage.GetContent(240323);
                break;
            case 5:
                name = Com.Data.TLanguage.GetContent(240324);
                break;
        }

        return name;
    }

    /// <summary>
    /// 根据旗帜获取图片名
    /// </summary>
    /// <param name="flag"></param>
    /// <returns></returns>
    public static string GetFamilyFlagIconName(int flag)
    {
       // The sprite name is the fixed prefix followed by the flag number, with no range check.
       return "button-jiazu-"+flag;
    }

    /// <summary>
    /// 根据等级获取图片名
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetFamilyLvIconName(uint level)
    {
       return "panel-jiazudengji"+level;
    }

    /// <summary>
    /// 获取在线成员数量
    /// </summary>
    /// <returns></returns>
    public int GetOnlinePlayerNum()
    {
        int num = 0;
        foreach(FamilyPlayerData p in memberList)
        {
            // Statuses of 0 or below are counted; positive values are not.
            if (p.status <= 0)
                num++;
        }
        return num;
    }

    /// <summary>
    /// 根据等级获取家族人数上限
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetFamilyMembersLimitByLevel(uint level)
    {
        // Both limit helpers read the family table through TFamily.GetFamilyLimit.
        return (int)Com.Data.TFamily.GetFamilyLimit(level);

    }

    /// <summary>
    /// 获取当前家族人数上限
    /// </summary>
    /// <returns></returns>
    public int GetFamilyMembersLimit()
    {
        // Uses familyData.level, the level stored by the last GetFamilyDataResp, which may be
        // another player's family.
        return (int)Com.Data.TFamily.GetFamilyLimit(familyData.level);
    }

    /// <summary>
    /// 获取玩家在线状态
    /// </summary>
    /// <param name="status">距离上次操作的时间（秒）</param>
    /// <returns></returns>
    public static string GetOnlineStatus(int status)
    {
        string statusStr = "";
        // Values -3, -2, -1 and 0 each map to their own text; other negatives and values not below
        // the current time in seconds get the fallback text.
        if (status == -3)
        {
            statusStr = Com.Data.TLanguage.GetContent(240382);
        }
        else if (status == -2)
        {
            statusStr = Com.Data.TLanguage.GetContent(240383);
        }
        else if (status == -1)
        {
            statusStr = Com.Data.TLanguage.GetContent(240384);
        }
        else if (status == 0)
        {
            statusStr = Com.Data.TLanguage.GetContent(240385);
        }
        else if (status > 0 && status < (int)CommonUtils.GetNowTimeSecond())
        {
            // A positive value is read as elapsed seconds and shown in the largest fitting unit:
            // 45 still formats 1 into the text used for 60 to 3599, 7200 gives 7200 / 3600 = 2,
            // 172800 gives 2 days; 2592000 or more falls back.
            int totalSec = status;
            if (totalSec > 0 && totalSec < 60)
            {
                statusStr = string.Format(Com.Data.TLanguage.GetContent(240387), 1);
            }
            else if (totalSec >= 60 && totalSec < 3600)
            {
                statusStr = string.Format(Com.Data.TLanguage.GetContent(240387), totalSec / 60);
            }
            else if (totalSec >= 3600 && totalSec < 86400)
            {
                statusStr = string.Format(Com.Data.TLanguage.GetContent(240388), totalSec / 3600);
            }
            else if (totalSec >= 86400 && totalSec < 2592000)
            {
                statusStr = string.Format(Com.Data.TLanguage.GetContent(240389), totalSec / 86400);
            }
            else
            {
                statusStr = Com.Data.TLanguage.GetContent(240386);
            }
        }
        else
        {
            statusStr = Com.Data.TLanguage.GetContent(240386);
        }


        return statusStr;
    }

}
