/*
 * Shows a popup card for the player held in PersonCenterModule.pcInfoData. The card holds the
 * name, ID, location, signature, head, garland, gender, grade and family, plus like, follow,
 * private chat and watch buttons. HanderAfterOpenView fills what it can from pcInfoData and sends
 * requests for friend, family and VIP-name data; later data reaches the view through the public
 * Update methods and two events registered in Init and removed in Destory. Clicking elsewhere
 * closes the card, and the head, family and chat actions close it before opening another view. A
 * successful like plays a short animation, and like clicks are ignored while it runs.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;


public class PersonInfoView : BaseView<PersonInfoView> 
{
    private Button m_btnMask;
	private Button m_btnHead;
	private Button m_btnFamily;
    private Button m_btnLike;
    private Button m_btnFollow;
    private Button m_btnTalk;
    private Button m_btnWatch; 

	private UILabel m_lblName;
	private UILabel m_lblPid;
	private UILabel m_lblLocation;
	private UILabel m_lblDesc;
    private UISprite m_spSex;
    private UISprite m_spHead;
    private UITexture m_texHead;
    private HeadItem m_headItem;
    private UISprite m_spHeadGarland;
    private UISprite m_spGarlandEdge1;
    private UISprite m_spGarlandEdge2;

    private UILabel m_lblFamilyText;
    private UISprite m_spFamilyFlag;
	private UILabel m_lblFamilyNull;

    private Transform trGrade;
    private GradeItem gradeItem;

	private TweenScale m_twsLikePlay;

    /// <summary>
    /// Family ID of the shown player, stored by UpdateFamilyData and used when the family button is
    /// clicked. A value of 0 is treated as no family.
    /// </summary>
    private ulong curFid = 0;

    //-----------------------------------------------------//
	public override string prefabName { get { return "PersonInfoView"; } }
	public override bool isFullUI { get { return false; } }
	public override bool isNeedShowBg { get { return true; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	public override bool isClickEmptyClose { get { return true; } }						//点击界面其他地方自动关闭
	public override bool isCloseMainUI { get { return false; } }
	
	//-----------------------------------------------------//
	protected override void Init() 
	{
		m_btnMask = FindComponent<Button>("ImgMask");
		m_btnMask.onClick = ClickClose;
		m_btnHead = FindComponent<Button>("GoMyHead");
		m_btnHead.onClick = ClickHead;
		m_btnFamily = FindComponent<Button>("GoHaveFamily");
		m_btnFamily.onClick = ClickFamily;
		m_btnLike = FindComponent<Button>("BtnLike");
		m_btnLike.onClick += ClickbtnLike;
		m_btnFollow = FindComponent<Button>("BtnFollow");
		m_btnFollow.onClick = ClickFollow;
        m_btnFollow.label.text = TLanguage.GetContent(240142);
        m_btnTalk = FindComponent<Button>("BtnTalk");
        m_btnTalk.onClick = ClickTalk;
        m_btnTalk.label.text = TLanguage.GetContent(240186);
        m_btnWatch = FindComponent<Button>("BtnWatch");
        m_btnWatch.onClick = ClickWatch;
        m_btnWatch.label.text = TLanguage.GetContent(240245);   
        m_lblName = FindComponent<UILabel>("LblPersonName");
		m_lblPid = FindComponent<UILabel>("LblPersonId");
		m_lblDesc = FindComponent<UILabel>("LblPersonDesc");
		m_lblLocation = FindComponent<UILabel>("LblLocation");
        m_spSex = FindComponent<UISprite>("ImgSexIcon");
        m_spHead = FindComponent<UISprite>("MyHeadIcon");
        m_texHead = FindComponent<UITexture>("MyHeadTex");
        m_spHeadGarland = FindComponent<UISprite>("MyHeadGarland");
        m_spGarlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
        m_spGarlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
        m_lblFamilyText = FindComponent<UILabel>("LblFamilyText");
        m_spFamilyFlag = FindComponent<UISprite>("ImgFamilyFlag");
		m_lblFamilyNull = FindComponent<UILabel>("LblFamilyNull");
		m_twsLikePlay = FindComponent<TweenScale>("ImgLikeIconPlay");

        trGrade = FindTransform("GoGrade");
        
        // HeadItem and GradeItem wrap the head widgets and the grade transform, and are reused for
        // every player shown.
        m_headItem = new HeadItem(m_spHead, m_texHead);
        gradeItem = new GradeItem(trGrade);

        // Like updates carry a player ID and are filtered in UpdateLike. VIP-name notices carry no
        // ID and are applied to the current player.
        EventDispatcher.AddEventListener<ulong>(GameEvent.Update_Like, UpdateLike);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

    /// <summary>
    /// Handle of the running like-animation timer. It starts at the all-ones value before any timer
    /// exists, and is deleted before a new one is added and on Destory.
    /// </summary>
    uint likeTimer = 0xffffffff;
    /// <summary>
    /// True while the like animation runs; ClickbtnLike ignores clicks until the timer resets it.
    /// </summary>
    bool likeCd = false;

    public override void Destory()
    {
        TimerHeap.DelTimer(likeTimer);
        likeCd = false;

        EventDispatcher.RemoveEventListener<ulong>(GameEvent.Update_Like, UpdateLike);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public void UpdateVIPName()
    {
        Singleton<PersonCenterModule>.Instance.SetVIPName(
            Singleton<PersonCenterModule>.Instance.pcInfoData.pid,
            m_lblName, 1);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Fields that need no server reply are set directly from pcInfoData. An empty signature
        // falls back to a localized default text.
        m_lblPid.text = "ID: " + Singleton<PersonCenterModule>.Instance.pcInfoData.pid;
        m_lblLocation.text = Singleton<PersonCenterModule>.Instance.pcInfoData.location;
        m_lblName.text = Singleton<PersonCenterModule>.Instance.pcInfoData.name;
        if (!string.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.pcInfoData.signature)) m_lblDesc.text = Singleton<PersonCenterModule>.Instance.pcInfoData.signature;
        else m_lblDesc.text = TLanguage.GetContent(240145);

        m_headItem.SetData(Singleton<PersonCenterModule>.Instance.pcInfoData.pid, false);
        UpdateGrade();
 
        UpdateFollow();
        UpdateLikeStatus();
        UpdateGender();
        UpdateMyGarland();

        // The requests below are sent for the shown player after the local fields are drawn; their
        // results are not awaited here.
        Singleton<PersonCenterModule>.Instance.GetFriendData(Singleton<PersonCenterModule>.Instance.pcInfoData.pid); //获取好友信息 

        Singleton<FamilyControl>.Instance.GetFriendFamilyInfo(Singleton<PersonCenterModule>.Instance.pcInfoData.pid); //获取family信息

        List<ulong> pidlist = new List<ulong>();
        pidlist.Add(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidlist, false);

        // Chat is hidden on the viewer's own card, and watch appears only when the player has a
        // fightRoom value.
        m_btnTalk.SetActive(World.pid != Singleton<PersonCenterModule>.Instance.pcInfoData.pid); //自己不能私聊，不显示
        m_btnWatch.SetActive(!String.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.pcInfoData.fightRoom));
    }

	private void ClickClose(GameObject go) //关闭界面
	{
		CloseView(0f);
	}

	private void ClickHead(GameObject go) //查看头像
	{
        // The module decides whether the full center may open. When it can, this card and any open
        // like list are closed so only the new view remains.
        if (Singleton<PersonCenterModule>.Instance.isCanOpenPcView)
        {
            CloseView(0f);
            Singleton<PersonCenterModule>.Instance.OpenCenterView(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);

            if (Singleton<PCLikeView>.Instance.isOpened) Singleton<PCLikeView>.Instance.CloseView(0f);          
        }
	}

	private void ClickFamily(GameObject go) //查看家族
	{
		if (Singleton<PersonCenterModule>.Instance.isCanOpenFamilyView)
		{
            CloseView(0f);
            Singleton<FamilyModel>.Instance.OpenOtherFamilyView(curFid);  

            if (Singleton<PCLikeView>.Instance.isOpened) Singleton<PCLikeView>.Instance.CloseView(0f);        
		}
	}
	
	private void ClickbtnLike(GameObject go) // 点赞
	{
        // Clicks do nothing during the like cooldown. A player already liked gets a notice instead
        // of a second request.
        if (likeCd) return;
		if (Singleton<PersonCenterModule>.Instance.pcInfoData.isLike == 1)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240518), 2f);//你已给该玩家点赞了，不能重复点赞
		}
        else { Singleton<PersonCenterControl>.Instance.AddLike(Singleton<PersonCenterModule>.Instance.pcInfoData.pid); }
	}

    private void ClickFollow(GameObject go) //关注
    {
        // Follow toggles against the friend cache: a followed player is unfollowed, and anyone
        // else is followed. UpdateFollow refreshes the button text and sprite, not this handler.
        bool isfocus = Singleton<FriendModel>.Instance.IsFollowInCache(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
        if (isfocus) Singleton<FriendControl>.Instance.Send1608_DelFocus(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
        else Singleton<FriendControl>.Instance.Send1603_AddFocus(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
    }

    private void ClickTalk(GameObject go)
    {
        if (World.pid != Singleton<PersonCenterModule>.Instance.pcInfoData.pid)
        {
            CloseView(0f);
            Singleton<ChatModel>.Instance.OpenChatPmView(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
        }
    }

    private void ClickWatch(GameObject go)
    {
        // Watching is refused during a family war. Inside a team the player must confirm first,
        // and then the leave-team request is sent before the watch request. Otherwise the watch
        // request goes out at once.
        if (Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2f);
        }
        else if (Singleton<TeamModel>.Instance.isInTeam)
        {
            Singleton<ConfirmView>.Instance.ShowSureCancel("是否退出队伍并进入观战？",
                 ConfirmBtnType.Sure,
                 () =>
                 {
                     Singleton<TeamControl>.Instance.SendLeaveTeam();
                     Singleton<WatchController>.Instance.Send1802_Watch(Singleton<PersonCenterModule>.Instance.pcInfoData.fightRoom, Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
                 }, ConfirmBtnType.Cancel, null);
        }
        else Singleton<WatchController>.Instance.Send1802_Watch(Singleton<PersonCenterModule>.Instance.pcInfoData.fightRoom, Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
    }

    //////////////////////////////////////////////////////////////////////////

    public void UpdateGender()
    {
        if (m_spSex == null) return;

        if (Singleton<PersonCenterModule>.Instance.pcInfoData.gender == 1) m_spSex.spriteName = "icon_boy";
        else m_spSex.spriteName = "icon_girl";

        // The gender icon sits left of the location text by half the label width, so a 200-wide
        // label puts it at x -100.
        m_spSex.transform.localPosition = new Vector3(-(m_lblLocation.width/2), -150, 0);
    }

    public void UpdateGrade()
    {
        gradeItem.SetGradeStar(Singleton<PersonCenterModule>.Instance.pcInfoData.gradeStar);

        int max = TGrade.GetGradeMaxStar(Singleton<PersonCenterModule>.Instance.pcInfoData.gradeStar);
        // A grade-star value above 79 uses x 90. Otherwise the maximum star count picks the
        // position: 7 stars uses x 30, 5 or 6 use x 60, and fewer use x 90.
        if (Singleton<PersonCenterModule>.Instance.pcInfoData.gradeStar > 79) trGrade.localPosition = new Vector3(90, 295, 0);
        else if (max > 6) trGrade.localPosition = new Vector3(30, 295, 0);
        else if (max > 4) trGrade.localPosition = new Vector3(60, 295, 0);
        else  trGrade.localPosition = new Vector3(90, 295, 0);
    }

    private void UpdateLike(ulong pid)
    {
        // Events arriving while the card is closed are ignored, as are events for other players.
        // For a match, the cached data is updated locally: marked liked and the count raised by
        // one.
        if (!isOpened || !isLoaded) return;

        if (Singleton<PersonCenterModule>.Instance.pcInfoData.pid == pid)
        {
            Singleton<PersonCenterModule>.Instance.pcInfoData.isLike = 1;
            Singleton<PersonCenterModule>.Instance.pcInfoData.likeNum += 1;
            UpdateLikeStatus(true);
        }
    }

    public void UpdateLikeStatus(bool isPlay = false)
    {
        if (m_btnLike == null) return;
        if (Singleton<PersonCenterModule>.Instance.pcInfoData.isLike == 1)
        {
            m_btnLike.background.spriteName = "button-zandianji";
            if (isPlay)
            {
                // Any earlier timer is removed before the new one starts, so only one timer can
                // clear likeCd and hide the animation.
                TimerHeap.DelTimer(likeTimer);
                likeCd = true;
                m_twsLikePlay.gameObject.SetActive(true);
                m_twsLikePlay.Replay(true);

                // When the timer fires, the cooldown ends and the animation object is hidden
                // again.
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

    public void UpdateFamilyData(FamilyPersonData familyData)
	{
		// curFid is stored before the widget check, so the family click uses the latest value even
		// if the widgets were not found.
		curFid = familyData.fid;
		if (m_btnFamily == null) return;
		if (familyData.fid != 0)
		{
            m_lblFamilyNull.text = "";
			m_btnFamily.SetActive(true);
            m_lblFamilyText.text = familyData.fname + "(" + FamilyModel.GetPositionName(familyData.position) + ")";
            m_spFamilyFlag.spriteName = FamilyModel.GetFamilyFlagIconName(familyData.flag);
			// The flag is placed left of the centered family text; a text width of 100 gives x
			// -(50 + 20) = -70.
			m_spFamilyFlag.transform.localPosition = new Vector3(-(m_lblFamilyText.width / 2 + 20), 0, 0);
		}
		else
		{
			m_lblFamilyNull.text = TLanguage.GetContent(240405);
			m_btnFamily.SetActive(false);
		}
	}

    public void UpdateFollow()
    {
        if (m_btnFollow == null) return;
        // Text and sprite follow the friend cache, so calling this after a follow change updates
        // the button.
        bool isfocus = Singleton<FriendModel>.Instance.IsFollowInCache(Singleton<PersonCenterModule>.Instance.pcInfoData.pid);
        if (isfocus)
        {
            m_btnFollow.label.text = TLanguage.GetContent(240260);
            m_btnFollow.background.spriteName = "button-xuanzhong2";
        }
        else
        {
            m_btnFollow.label.text = TLanguage.GetContent(240142);
            m_btnFollow.background.spriteName = "button-weixuanzhong2";
        }
    }

    public void UpdateMyGarland()
    {
        if (m_spHeadGarland == null) return;

        // The garland ID selects the head garland sprite and its two edge sprites, with the edges
        // indexed 0 and 1.
        uint n = Singleton<PersonCenterModule>.Instance.pcInfoData.headGarland;
        m_spHeadGarland.spriteName = TGarland.GetGarlandByID(n);
        m_spGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(n, 0);
        m_spGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(n, 1);       
    }
}
