/*
 * Shows another player's profile page, reading everything from the shared PersonCenterModule
 * otherPcData and FamilyModel otherFamilyInfo singletons instead of holding its own copy. Init
 * looks up widgets, wires click handlers and subscribes to the VIP name event. HanderAfterOpenView
 * fills the page on every opening and sends the friend, family and VIP name requests. The public
 * Update methods each redraw one part and can be called again when newer data arrives. Five action
 * buttons are packed into a three-column grid whenever their visibility changes, and the Game,
 * Honor and Photo tabs are separate views that SwitchTabView opens and closes.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class OtherCenterView : BaseView<OtherCenterView>
{
	private UITexture m_texHead;

	private UISprite m_spHeadGarland;

	private UISprite m_spGarlandEdge1;

	private UISprite m_spGarlandEdge2;

	private UILabel m_lblAccount;

	private UILabel m_lblRankLv;

	private UILabel m_lblLongest;

	private UILabel m_lblFreeLongest;

	private UILabel m_lblDesc;

	private UISprite m_spRankIcon;

	private Button m_btnMyHead;

	private UILabel m_lblPersonName;

	private Button m_btnFamily;

	private UILabel m_lblFamilyText;

	private UISprite m_spFamilyFlag;

	private UILabel m_lblFamilyNull;

	private UISprite m_spGender;

	private UILabel m_lblLocation;

	private UILabel m_lblMyStar;

	private UILabel m_lblLoveStar;

	private UILabel m_lblFocus;

	private UILabel m_lblFans;

	private UILabel m_lblDeFriend;

	private UILabel m_lblMessage;

	private UILabel m_lblLikeNum;

	private UILabel m_lblGiftNum;

	private UILabel m_lblHonesty;

	private UILabel m_lblAchieve;

	private Button m_btnChatTo;

	private Button m_btnAddFollow;

	private Button m_btnDelFollow;

	private Button m_btnWatch;

	private Button m_btnDefriend;

	private Button m_btnDeFriendView;

	private Button m_btnMessage;

	private Button m_btnLikeView;

	// 点赞按钮
	private Button m_btnLike;

	// 点赞动画
	private TweenScale m_twsLikePlay;

	// 点赞动画是否在播放中
	private bool likeCd = false;

	// 点赞按钮冷却定时器
	private uint likeTimer = uint.MaxValue;

	private Button m_btnGift;

	private Button m_btnHonesty;

	private Button m_btnAchieve;

	private UISprite m_vipLevelBg;

	private UILabel m_vipLevel;

	/// <summary>
	/// Last head URL handed to LoadHead, so UpdateMyHead skips reloading an unchanged picture. It
	/// is cleared on an empty URL and in Destory, so the next opening loads the head again.
	/// </summary>
	private string m_strTmpHeadUrl = "";

	// v2.4.0 个人中心内部分页按钮
	private GameObject m_goPCView;

	private Button m_btnPc;

	private Button m_btnGame;

	private Button m_btnHonor;

	private Button m_btnPhoto;

	private Button m_btnPlant;

	/// <summary>
	/// Tab strip highlighted by index: HanderAfterOpenView selects 0 for the profile page, and the
	/// photo case of SwitchTabView selects 3.
	/// </summary>
	private TwoStatusTabBtnList m_tblTab;

    // 按钮集合
    private List<Button> buttonList = new List<Button>();

    /// <summary>
    /// Grid origin and cell size used by UpdateButtonPos: x = START_X + column * WID and y =
    /// START_Y + row * HIG, with three columns per row.
    /// </summary>
    private float START_X = -220;

    private float START_Y = 0f;

    private float WID = 220;

    private float HIG = 80;

	public override string prefabName
	{
		get
		{
			return "OtherCenterView";
		}
	}

	public override bool isFullUI
	{
		get
		{
			return true;
		}
	}

	public override bool isNeedShowBg
	{
		get
		{
			return true;
		}
	}

	public override ViewType viewType
	{
		get
		{
			return ViewType.NormalView;
		}
	}

	public override ViewLayer layerType
	{
		get
		{
            return ViewLayer.UI2;
		}
	}

	protected override void Init()
	{
		FindComponent<Button>("BtnClose").onClick += ClickbtnClose;

		// v2.4.0 个人中心内部分页按钮
		m_goPCView = FindTransform("GoPCView").gameObject;
		m_tblTab = FindComponent <TwoStatusTabBtnList>("OpcTab");

		m_btnPc = FindComponent<Button>("BtnPc");
		// BtnPhoto and the head button GoMyHead both route to ClickbtnMyHead, so either one opens
		// the photo tab.
		m_btnPc.onClick = OnClickPc;
		m_btnPc.label.text =TLanguage.GetContent(240191);

		m_btnGame = FindComponent<Button>("BtnGame");
		m_btnGame.onClick = OnClickGame;
		m_btnGame.label.text = TLanguage.GetContent(240192);

		m_btnHonor = FindComponent<Button>("BtnHonor");
		m_btnHonor.onClick = OnClickHonor;
		m_btnHonor.label.text = TLanguage.GetContent(240193);

		m_btnPhoto = FindComponent<Button>("BtnPhoto");
		m_btnPhoto.onClick = ClickbtnMyHead;
		m_btnPhoto.label.text = TLanguage.GetContent(240194);

		m_btnPlant = FindComponent<Button>("BtnPlant");
		m_btnPlant.onClick = ClickbtnPlant;
		// The Plant button is set once here, shown only outside the DJ version;
		// HanderAfterOpenView applies the other DJ-version changes on every opening.
		m_btnPlant.SetActive(!World.IsDJVersion());

		m_texHead = FindComponent<UITexture>("MyHeadTex");
		m_spHeadGarland = FindComponent<UISprite>("MyHeadGarland");
		m_spGarlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
		m_spGarlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
		m_lblAccount = FindComponent<UILabel>("LblPersonId");
		m_lblRankLv = FindComponent<UILabel>("LblRankLv");
		m_spRankIcon = FindComponent<UISprite>("RankLvIcon");
		m_lblLongest = FindComponent<UILabel>("LblLongest");
		m_lblFreeLongest = FindComponent<UILabel>("LblFreeLongest");
		m_lblPersonName = FindComponent<UILabel>("LblPersonName");
		m_lblDesc = FindComponent<UILabel>("LblPersonDesc");

		m_btnMyHead = FindComponent<Button>("GoMyHead");
		m_btnMyHead.onClick += ClickbtnMyHead;
		m_lblFamilyText = FindComponent<UILabel>("LblFamilyText");
		m_spFamilyFlag = FindComponent<UISprite>("ImgFamilyFlag");
		m_btnFamily = FindComponent<Button>("GoHaveFamily");
		m_btnFamily.onClick = ClickFamily;
		m_lblFamilyNull = FindComponent<UILabel>("LblFamilyNull");
		m_spGender = FindComponent<UISprite>("ImgSexIcon");
		m_lblLocation = FindComponent<UILabel>("LblLocation");

		m_lblMyStar = FindComponent<UILabel>("LblMyStar");
		m_lblLoveStar = FindComponent<UILabel>("LblLikeStar");
		m_lblFocus = FindComponent<UILabel>("LblFocus");
		m_lblFans = FindComponent<UILabel>("LblFansCount");
		m_lblDeFriend = FindComponent<UILabel>("LblDeFriend");
		m_lblMessage = FindComponent<UILabel>("LblMessage");
		m_lblLikeNum = FindComponent<UILabel>("LblLike");
		m_lblGiftNum = FindComponent<UILabel>("LblGiftNum");
		m_lblHonesty = FindComponent<UILabel>("LblHonesty");
		m_lblAchieve = FindComponent<UILabel>("LblAchievement");

		m_btnChatTo = FindComponent<Button>("BtnChatTo");
		m_btnChatTo.label.text = TLanguage.GetContent(240186);
		m_btnChatTo.onClick = ClickChatTo;

        m_btnAddFollow = FindComponent<Button>("BtnAddFollow");
        m_btnAddFollow.onClick = ClickAddFollow;
        m_btnAddFollow.label.text = TLanguage.GetContent(240142);

        m_btnDelFollow = FindComponent<Button>("BtnDelFollow");
        m_btnDelFollow.onClick = ClickDelFollow;
        m_btnDelFollow.label.text = TLanguage.GetContent(240260);

		m_btnWatch = FindComponent<Button>("BtnWatch");
		m_btnWatch.onClick = ClickWatch;

		m_btnDefriend = FindComponent<Button>("BtnDefriend");
		m_btnDefriend.onClick = ClickbtnDeFriend;
		m_btnDefriend.label.text = TLanguage.GetContent(240540);

		m_btnDeFriendView = FindComponent<Button>("GoDeFriend");
		m_btnDeFriendView.onClick += ClickbtnDeFriendView;
		m_btnDeFriendView.label.text = TLanguage.GetContent(240515);

		m_btnMessage = FindComponent<Button>("GoMessage");
		m_btnMessage.onClick += ClickbtnMessage;
		m_btnMessage.label.text = TLanguage.GetContent(240516);

		m_btnLikeView = FindComponent<Button>("BtnLikeView");
		m_btnLikeView.onClick += ClickbtnLikeView;
		m_btnLikeView.label.text = TLanguage.GetContent(240517);

		m_btnLike = FindComponent<Button>("BtnLike");
		m_btnLike.onClick += ClickbtnLike;
		m_twsLikePlay = FindComponent<TweenScale>("ImgLikeIconPlay");

		m_btnGift = FindComponent<Button>("GoGift");
		m_btnGift.onClick += ClickbtnGift;
		m_btnGift.label.text = TLanguage.GetContent(240811);

		m_btnHonesty = FindComponent<Button>("GoHonesty");
		m_btnHonesty.onClick += ClickbtnHonesty;
		m_btnHonesty.label.text = TLanguage.GetContent(240994);

		m_btnAchieve = FindComponent<Button>("GoAchievement");
		m_btnAchieve.onClick = ClickbtnAchieve;
		m_btnAchieve.label.text = "成就";

		m_vipLevelBg = FindComponent<UISprite>("GarlandLevelBg");
		m_vipLevel = FindComponent<UILabel>("GarlandLevel");
        
        // The order of this list is the order UpdateButtonPos fills grid cells in; only these five
        // buttons are moved, and the rest keep their prefab positions.
        buttonList.Add(m_btnChatTo);
        buttonList.Add(m_btnAddFollow);
        buttonList.Add(m_btnDelFollow);
        buttonList.Add(m_btnWatch);
        buttonList.Add(m_btnDefriend);

		FindComponent<UILabel>("LblSex").text = TLanguage.GetContent(240116);
		FindComponent<UILabel>("LblLocationDesc").text = TLanguage.GetContent(240117);
        FindComponent<UILabel>("LblMyStarDesc").text = TLanguage.GetContent(240119);
        FindComponent<UILabel>("LblLikeStarDesc").text = TLanguage.GetContent(240133);
        FindComponent<UILabel>("LblFansDesc").text = TLanguage.GetContent(240141);
        FindComponent<UILabel>("LblFocusDesc").text = TLanguage.GetContent(240142);

        // Paired with the RemoveEventListener call in Destory.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	public override void Destory()
	{
		base.Destory();
        // Init adds to buttonList without clearing it first, so clearing here keeps a later Init
        // from laying out duplicate entries.
        buttonList.Clear();
		m_strTmpHeadUrl = "";
		// Cancels a pending like-animation timer so its callback does not touch the tween after
		// the view is gone.
		TimerHeap.DelTimer(likeTimer);
		EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	public void UpdateVIPName()
	{
		// Runs on every Receive_VIP_Name event and lets the module write the viewed player's name
		// into m_lblPersonName, replacing the plain name set on opening.
		Singleton<PersonCenterModule>.Instance.SetVIPName(Singleton<PersonCenterModule>.Instance.otherPcData.pid, m_lblPersonName, 1);
	}

	// 界面开启的时候接
	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView();
		// otherPcData must already hold the viewed player before this view opens. Its pid becomes
		// the module's current profile pid, and every click handler below reads the same pid.
		Singleton<PersonCenterModule>.Instance.ResetCurPcPid(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
		// Each opening starts on the profile page and closes any tab view left open; tab 0 is
		// highlighted to match.
		SwitchTabView(PcViewTab.Pc);
		m_tblTab.SetCurrentDownButton(0);

		m_lblAccount.text = TLanguage.GetContent(240060, Singleton<PersonCenterModule>.Instance.otherPcData.pid);
		m_lblRankLv.text = TLanguage.GetContent(240061, PersonCenterModule.GetGradeNameAndStar(Singleton<PersonCenterModule>.Instance.otherPcData.gradeStar));
		m_spRankIcon.spriteName = PersonCenterModule.GetGradeIcon(Singleton<PersonCenterModule>.Instance.otherPcData.gradeStar);
		m_lblLongest.text = TLanguage.GetContent(240062, Singleton<PersonCenterModule>.Instance.otherPcData.personalRecord);
		m_lblFreeLongest.text = TLanguage.GetContent(240115, Singleton<PersonCenterModule>.Instance.otherPcData.freeRecord);

		// A null or empty signature falls back to the default text.
		if (!string.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.otherPcData.signature))
			m_lblDesc.text = Singleton<PersonCenterModule>.Instance.otherPcData.signature;
		else
			m_lblDesc.text = TLanguage.GetContent(240145);

		m_lblLocation.text = Singleton<PersonCenterModule>.Instance.otherPcData.location;
		m_lblPersonName.text = Singleton<PersonCenterModule>.Instance.otherPcData.name;

		// UpdateFollow lays out the buttons, but the Watch button's visibility is only set further
		// down, so UpdateButtonPos runs again at the end.
		UpdateFollow();//更新关注按钮状态
		UpdateGender();
		UpdateConstellation();//更新星座
		UpdateMyHead();
		UpdateMyGarland();
		UpdateFamilyData();
		UpdateLikeStatus();
		UpdateGiftNum();
        // Closes the waiting view; the photo case of SwitchTabView opens one.
        Singleton<WaitingView>.Instance.CloseView();

		//ReqFriendData
		Singleton<PersonCenterModule>.Instance.GetFriendData(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
		// UpdateFriendData is not called in this method, so the focus, fans, message, like,
		// honesty and achievement labels are only filled when something calls it. UpdateFamilyData
		// above drew whatever otherFamilyInfo held at opening time.
		Singleton<FamilyControl>.Instance.GetFriendFamilyInfo(Singleton<PersonCenterModule>.Instance.otherPcData.pid);

		// Watching is offered only when the player has a fightRoom, the value ClickWatch sends
		// with the watch request.
		m_btnWatch.SetActive(!string.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.otherPcData.fightRoom));
		
		List<ulong> ls = new List<ulong>();
		ls.Add(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
		// The request carries a one-element list holding only the viewed pid.
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(ls);

        UpdateButtonPos();

        // Chat stays hidden while this view is open; ClickbtnClose shows it again only when
        // isOpenHomePage is set.
        Singleton<ChatManager>.Instance.SetChatVisible(false);

        // The DJ version hides the Game tab, moves Honor and Photo up by 130 into the freed slots
        // and hides both record labels. The else branch restores positions and labels because the
        // same singleton view can be opened again under either setting.
        if (World.IsDJVersion())
        {
            // 电竞版没有游戏档位
            m_btnGame.SetActive(false);
            m_btnHonor.gameObject.transform.localPosition = new Vector3(-500f, 90f, 0);
            m_btnPhoto.gameObject.transform.localPosition = new Vector3(-500f, -40f, 0);
            NGUITools.SetActive(m_lblFreeLongest, false);
            NGUITools.SetActive(m_lblLongest, false);
        }
        else
        {
            m_btnGame.SetActive(true);
            m_btnHonor.gameObject.transform.localPosition = new Vector3(-500f, -40f, 0);
            m_btnPhoto.gameObject.transform.localPosition = new Vector3(-500f, -170f, 0);
            NGUITools.SetActive(m_lblFreeLongest, true);
            NGUITools.SetActive(m_lblLongest, true);
        }
    }

    private void UpdateButtonPos()
    {
        // Only active buttons take a cell, so hidden ones leave no gap. For example, with
        // AddFollow and Watch hidden, Chat, DelFollow and Defriend get indexes 0, 1 and 2 at x
        // -220, 0 and 220, all at y 0. A fourth active button would get index 3, giving x -220 and
        // y 80. activeInHierarchy also reads false when a parent is inactive.
        int index = 0;
        for (int i = 0; i < buttonList.Count; i++)
        {
            Transform tran = buttonList[i].transform;
            if (tran.gameObject.activeInHierarchy)
            {
                tran.localPosition = new Vector3(START_X + index % 3 * WID, START_Y + index / 3 * HIG, 0);
                index++;
            }
        }
    }

	private void ClickbtnClose(GameObject go)
	{
        // The tab views are separate views, so closing this one does not close them; each one is
        // closed here.
        CloseView();
        // v2.6.1 关闭分页
        Singleton<PersonHonorView>.Instance.CloseView();
        Singleton<PersonGameView>.Instance.CloseView();
        Singleton<PersonPhotoView>.Instance.CloseView();

        //聊天也要刷新
        if (Singleton<ChatManager>.Instance.isOpenHomePage)
        {
            // The flag is reset here, so chat visibility is restored only once per opening from
            // the home page.
            Singleton<ChatManager>.Instance.isOpenHomePage = false;
            Singleton<ChatManager>.Instance.SetChatVisible(true);
        }
	}

	// v2.4.0 切换PC内部Tab
	private void OnClickPc(GameObject go)
	{
		SwitchTabView(PcViewTab.Pc);
	}

	private void OnClickGame(GameObject go)
	{
		SwitchTabView(PcViewTab.Game);
	}

	private void OnClickHonor(GameObject go)
	{
		SwitchTabView(PcViewTab.Honor);
	}

	private void ClickbtnMyHead(GameObject go)
	{
		SwitchTabView(PcViewTab.Photo);
	}

	private void ClickbtnPlant(GameObject go)
	{
		// Opens the plant view for the viewed player's pid.
		Singleton<PlantModel>.Instance.OpenPlantView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	private void ClickFamily(GameObject go)
	{
		// Uses the family id from otherFamilyInfo; the button is only visible when that id is
		// nonzero, as set in UpdateFamilyData.
		Singleton<FamilyModel>.Instance.OpenOtherFamilyView(Singleton<FamilyModel>.Instance.otherFamilyInfo.fid);
	}

    private void ClickChatTo(GameObject go)
    {
        Singleton<ChatModel>.Instance.OpenChatPmView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
    }

    private void ClickAddFollow(GameObject go)
    {
        // Only sends the request. The follow buttons change only when UpdateFollow runs again.
        Singleton<FriendControl>.Instance.Send1603_AddFocus(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
    }

    private void ClickDelFollow(GameObject go)
    {
        Singleton<FriendControl>.Instance.Send1608_DelFocus(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
    }

	private void ClickWatch(GameObject go)
	{
		/// 家族战中不能观战
		if (Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
		{
			// A notice is shown for 2 and the handler returns before the team check, so no request
			// is sent.
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2f);
			return;
		}

		if (Singleton<TeamModel>.Instance.isInTeam)
		{
			// On confirmation, the leave-team request is sent before the watch request, inside the
			// same callback.
			Singleton<ConfirmView>.Instance.ShowSureCancel("是否退出队伍并进入观战？", ConfirmBtnType.Sure, () =>
				{
					Singleton<TeamControl>.Instance.SendLeaveTeam();

					Singleton<WatchController>.Instance.Send1802_Watch(Singleton<PersonCenterModule>.Instance.otherPcData.fightRoom, Singleton<PersonCenterModule>.Instance.otherPcData.pid);
				});
		}
		else
			Singleton<WatchController>.Instance.Send1802_Watch(Singleton<PersonCenterModule>.Instance.otherPcData.fightRoom, Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	//黑名单
	private void ClickbtnDeFriend(GameObject go)
	{
		// The blacklist request is sent only from the confirmation callback.
		Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240546), ConfirmBtnType.Sure, () =>
			{
				Singleton<FriendControl>.Instance.Send1619_AddDefriend(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
            });
	}

    private void ClickbtnDeFriendView(GameObject go)
    {
    }

	private void ClickbtnMessage(GameObject go)
	{
		// Only DEFRIEND_THIS blocks the message view; any other defriend value opens it.
		if (Singleton<PersonCenterModule>.Instance.otherPcData.defriend == (uint)DefriendType.DEFRIEND_THIS)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240539), 2);
		}
		else
			Singleton<PCMessageView>.Instance.OpenView();
	}

	private void ClickbtnLikeView(GameObject go)
	{
		Singleton<PCLikeView>.Instance.OpenView();
	}

	private void ClickbtnLike(GameObject go)
	{
		// When today's like is already recorded, only a notice is shown. Otherwise the request is
		// sent, and the like sprite stays as it is until UpdateLikeStatus runs.
		if (Singleton<PersonCenterModule>.Instance.otherPcData.isLike == (uint)IsLikePcType.ISLIKE_ADD)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240518), 2f);//今天已经点赞过了
		else
			Singleton<PersonCenterControl>.Instance.AddLike(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	private void ClickbtnGift(GameObject go)
	{
		Singleton<LiveModel>.Instance.OpenLiveView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	private void ClickbtnHonesty(GameObject go)
	{
		Singleton<ReportModel>.Instance.OpenHonestyView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	// v2.5.8
	private void ClickbtnAchieve(GameObject go)
	{
		Singleton<AchievementModel>.Instance.OpenAchieveView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
	}

	////////////////////////////////////////////

	public void SwitchTabView(PcViewTab tab)
	{
		// After each listed case, exactly one page is open: the inline profile GameObject for Pc,
		// or one of the separate tab views. Any other value changes nothing.
		switch (tab)
		{
			case PcViewTab.Pc:
				m_goPCView.SetActive(true);
				Singleton<PersonHonorView>.Instance.CloseView();
				Singleton<PersonGameView>.Instance.CloseView();
				Singleton<PersonPhotoView>.Instance.CloseView();
				break;
			case PcViewTab.Game:
				m_goPCView.SetActive(false);
				Singleton<PersonHonorView>.Instance.CloseView();
				Singleton<PersonGameView>.Instance.OpenView();
				Singleton<PersonPhotoView>.Instance.CloseView();
				break;
			case PcViewTab.Honor:
				m_goPCView.SetActive(false);
				Singleton<PersonHonorView>.Instance.OpenView();
				Singleton<PersonGameView>.Instance.CloseView();
				Singleton<PersonPhotoView>.Instance.CloseView();
				break;
			case PcViewTab.Photo:
				m_goPCView.SetActive(false);
				Singleton<PersonHonorView>.Instance.CloseView();
				Singleton<PersonGameView>.Instance.CloseView();
				// The photo tab is opened through the module with the viewed pid, not by opening
				// PersonPhotoView here. The waiting view covers the load. Tab 3 is highlighted
				// because ClickbtnMyHead can reach this case from the head button, which is not
				// part of the tab strip.
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<PersonCenterModule>.Instance.OpenPhotoView(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
				m_tblTab.SetCurrentDownButton(3);
				break;
			default:
				break;

		}
	}

	////////////////////////////////////////////


	// 更新头像框
	public void UpdateMyGarland()
	{
		// Returns early when the widgets have not yet been looked up by Init.
		if (m_spHeadGarland == null) return;
		uint gid = Singleton<PersonCenterModule>.Instance.otherPcData.headGarland;
		// One garland id selects the frame sprite and two edge sprites, edge indexes 0 and 1.
		m_spHeadGarland.spriteName = TGarland.GetGarlandByID(gid);
		m_spGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(gid, 0);
		m_spGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(gid, 1);
		// The VIP level badge is shown only when vipExp is nonzero, but the level text is written
		// either way.
		NGUITools.SetActive(m_vipLevelBg, (Singleton<PersonCenterModule>.Instance.otherPcData.vipExp != 0));
		m_vipLevel.text = Singleton<PersonCenterModule>.Instance.otherPcData.vipLevel.ToString();
	}

	public void UpdateMyHead()
	{
		if (m_texHead == null) return;
		string headUrl = Singleton<PersonCenterModule>.Instance.otherPcData.headUrl;
		if (string.IsNullOrEmpty(headUrl))
		{
			// An empty URL clears the picture and the cache, so a later nonempty URL always loads.
			m_texHead.mainTexture = null;
			m_strTmpHeadUrl = "";
		}
		else
		{
			if (m_strTmpHeadUrl == headUrl) return;
			m_strTmpHeadUrl = headUrl;
			// The load is asynchronous; the callback assigns whatever Texture2D arrives, and a
			// null texture if the object is not a Texture2D.
			AssetManager.Instance.LoadHead(headUrl, new LoadAssetFinish<Object>(
				obj =>
				{
					Texture2D tex = obj as Texture2D;
					m_texHead.mainTexture = tex;
				}));
		}
	}

	// 更新关注信息
	public void UpdateFollow()
	{
		if (m_btnChatTo == null) return;
		// The follow state comes from FriendModel's cache, not from otherPcData. Chat and unfollow
		// are shown only for a followed player, and follow only otherwise; the grid is then laid
		// out again.
		bool isFollow = Singleton<FriendModel>.Instance.IsFollowInCache(Singleton<PersonCenterModule>.Instance.otherPcData.pid);
        m_btnChatTo.SetActive(isFollow);
        m_btnAddFollow.SetActive(!isFollow);
        m_btnDelFollow.SetActive(isFollow);
        UpdateButtonPos();
	}

	// 更新性别
	public void UpdateGender()
	{
		// gender 1 gets the boy icon; any other value, including 0, gets the girl icon.
		if (Singleton<PersonCenterModule>.Instance.otherPcData.gender == 1)//男
			m_spGender.spriteName = "icon_boy";
		else
			m_spGender.spriteName = "icon_girl";
	}

	// 更新星座
	public void UpdateConstellation()
	{
		// Constellations are offsets from 240119; for example, myStar 3 gives GetContent(240122).
		// Zero shows "-" because 240119 itself is the text Init puts on LblMyStarDesc.
		if (Singleton<PersonCenterModule>.Instance.otherPcData.myStar != 0u)
			m_lblMyStar.text = TLanguage.GetContent(240119 + (int)Singleton<PersonCenterModule>.Instance.otherPcData.myStar);
		else
			m_lblMyStar.text = "-";
		if (Singleton<PersonCenterModule>.Instance.otherPcData.likeStar != 0u)
			m_lblLoveStar.text = TLanguage.GetContent(240119 + (int)Singleton<PersonCenterModule>.Instance.otherPcData.likeStar);
		else
			m_lblLoveStar.text = "-";
	}

	// 更新关注相关信息
	public void UpdateFriendData()
	{
		if (m_lblFocus == null) return;
		m_lblFocus.text = Singleton<PersonCenterModule>.Instance.otherPcData.focus.ToString();
		m_lblFans.text = Singleton<PersonCenterModule>.Instance.otherPcData.fans.ToString();
		// The blacklist count is always shown as "-".
		m_lblDeFriend.text = "-";
		m_lblMessage.text = Singleton<PersonCenterModule>.Instance.otherPcData.message.ToString();
		m_lblLikeNum.text = Singleton<PersonCenterModule>.Instance.otherPcData.likeNum.ToString();
		m_lblHonesty.text = Singleton<PersonCenterModule>.Instance.otherPcData.honesty.ToString();
		m_lblAchieve.text = Singleton<PersonCenterModule>.Instance.otherPcData.achievementScore.ToString();
	}

	public void UpdateGiftNum()
	{
		uint num = Singleton<PersonCenterModule>.Instance.otherPcData.recvGift;
		// Counts from 10000 up are shown in tens of thousands with one decimal, truncated rather
		// than rounded. For example, 123456 becomes 123.456, then 123, then 12.3, and 19999
		// becomes 1.9. Smaller counts are shown as plain numbers.
		if (num >= 10000)
		{
			m_lblGiftNum.text = TLanguage.GetContent(241243, (int)(num / 1000.0) / 10.0);
		}
		else
			m_lblGiftNum.text = num.ToString();
	}

    // 动画
	public void UpdateLikeStatus(bool isPlay = false)
	{
		// Returns early when the widgets have not yet been looked up by Init.
		if (m_btnLike == null) return;
		if (Singleton<PersonCenterModule>.Instance.otherPcData.isLike == (uint)IsLikePcType.ISLIKE_ADD)
		{
			// The liked sprite is set whether or not isPlay asks for the animation.
			m_btnLike.background.spriteName = "button-zandianji";
            if (isPlay)
            {
                // Removes any earlier timer first, so a replay restarts the 1000 countdown instead
                // of letting the old callback hide the new animation early.
                TimerHeap.DelTimer(likeTimer);
                likeCd = true;
                m_twsLikePlay.gameObject.SetActive(true);
                m_twsLikePlay.Replay(true);
                // When the timer fires, likeCd is cleared and the tween object is hidden again.
                likeTimer = TimerHeap.AddTimer(1000, 0, () =>
                {
                    likeCd = false;
                    m_twsLikePlay.gameObject.SetActive(false);
                });
            }
		}
		else
		{
			m_btnLike.background.spriteName = "button-zan";
		}
	}

	public void UpdateFamilyData()
	{
		if (m_btnFamily == null) return;
		// A family id of 0 means the player has no family: the placeholder text is shown and the
		// family button is hidden.
		if (Singleton<FamilyModel>.Instance.otherFamilyInfo.fid != 0ul)
		{
			m_lblFamilyNull.text = "";
			m_btnFamily.SetActive(true);
			m_lblFamilyText.text = Singleton<FamilyModel>.Instance.otherFamilyInfo.fname + "(" + FamilyModel.GetPositionName(Singleton<FamilyModel>.Instance.otherFamilyInfo.position) + ")";
			m_spFamilyFlag.spriteName = FamilyModel.GetFamilyFlagIconName(Singleton<FamilyModel>.Instance.otherFamilyInfo.flag);
			// The flag sits left of the centred label at x = -(width / 2 + 20), using integer
			// division; for example, width 201 gives -(100 + 20) = -120.
			m_spFamilyFlag.transform.localPosition = new Vector3(-(m_lblFamilyText.width / 2 + 20), 0);
		}
		else
		{
			m_lblFamilyNull.text = TLanguage.GetContent(240405);
			m_btnFamily.SetActive(false);
		}
	}
}
