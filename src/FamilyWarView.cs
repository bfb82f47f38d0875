/*
 * Drives the family war screen. On open it asks FamilyWarControl for war and apply data and starts
 * a rotating tip timer, and the refresh methods redraw labels and lists from
 * Singleton<FamilyWarModel>. UpdateView branches on familyWarData.fightStatus (1 preparing, 2
 * fighting, 3 finished, anything else idle) to set the title, restart the countdown and switch
 * between the opponent's team list and its placeholder. A voice button starts a SpeechModel talk,
 * and the TalkEnd event then starts a per-channel cooldown that blocks further clicks on that
 * button. Closing deletes the title and tip timers, and Destory removes the listeners added in
 * Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyWarView : BaseView<FamilyWarView>
{
	/// <summary>
	/// Number of columns in the apply grid. UpdateApplyList places entry i at column i % COL_NUM
	/// and row i / COL_NUM.
	/// </summary>
	private const int COL_NUM = 4;
    #region UI Component
    //活动标题
    private UILabel m_lblRound = null;

    //标题状态
    private UILabel m_lblStatus = null;

    //cd时间
    private UILabel m_lblCdTime = null;				

    //小队语音
    private Button m_btnTeamSpeech = null;

    //家族语音
    private Button m_btnFamilySpeech = null;

    //归属申请列表
    private Button m_btnApplyList = null;

    //创建队伍按钮
    private Button m_btnCreateTeam = null;

    //战盟神榜规则
    private Button m_btnDesc = null;

    //自己状态
    private UILabel m_lblMyStatus = null;

    //我的家族信息
    private Button m_btnMyFamilyInfo = null;

    //我的家族名
    private UILabel m_lblMyFamilyName = null;

    //我的家族分数
    private UILabel m_lblMyFamilyScore = null;

    //自己队伍node
    private Transform myItemParent;
    private UIScrollView myScrollView;
    /// <summary>
    /// Hidden template that myTeamList clones for each of the player's own teams.
    /// </summary>
    private GameObject myItemClone;

    //自己队伍empty
    private GameObject m_goMyTeamEmpty;

    //自己队伍list
    private ItemListView<WarTeamInfo, FamilyWarTeamItem> myTeamList;

	//对手家族占位
	private GameObject m_goOtherFamilyReady = null;

	// 对手家族旗
	private UISprite m_spOtherFlag = null;

	// 对手家族准备文本
	private UILabel m_lblOtherReadyTxt = null;

    //对手家族队伍
    private GameObject m_goOtherTeam = null;

    //对手家族信息
    private Button m_btnOtherFamilyInfo = null;

    //对手家族名
    private UILabel m_lblOtherFamilyName = null;

    //对手家族分数
    private UILabel m_lblOtherFamilyScore = null;

    //对手家族node
    private Transform otherItemParent;
    private UIScrollView otherScrollView;
    /// <summary>
    /// Hidden template that otherTeamList clones for each opponent team.
    /// </summary>
    private GameObject otherItemClone;

    //对手队伍list
    private ItemListView<WarTeamInfo, FamilyWarTeamItem> otherTeamList;

    //获胜提示面板
    private GameObject m_goRoundWinTip = null;

    //获胜提示文本
    private UILabel m_lblWinReward = null;

    //获胜提示确定
    private Button m_btnWinTipSure = null;

    //申请列表面板
    private GameObject m_goApplyView = null;

    //申请列表弹出动画
    private TweenPosition m_tpApply = null;

    //申请列表隐藏按钮
    private Button m_btnHideApply = null;

    //申请列表
    private Transform itemParentApply;
    private UIScrollView scrollViewApply;
    /// <summary>
    /// Template for apply entries. Unlike the team lists, the apply grid is built by hand in
    /// UpdateApplyList from copies of this object, and the copies are pooled in applyList.
    /// </summary>
    private GameObject itemCloneApply;
    #endregion

    #region 战盟积分排行
    //战盟积分排行面板
    private GameObject m_goScoreRank;

    //战盟积分排行客户端node
    private Transform srItemParent;
    private UIScrollView srScrollView;
    private GameObject srItemClone;
    //战盟积分排行empty
    private GameObject m_goSrTeamEmpty;

    //战盟积分排行列表
    private ItemListView<FamilyWarScoreRank, FwScoreRankItem> srTeamList;
    #endregion

    #region data
    /// <summary>
    /// Id of the repeating timer that drives TitleTimer. UpdateView deletes it before adding a new
    /// one, and HanderBeforeCloseView deletes it on close.
    /// </summary>
    private uint titleTimer = uint.MaxValue;
    /// <summary>
    /// Remaining countdown value, lowered by one on each TitleTimer tick. It is copied from
    /// familyWarData.cdTime whenever UpdateView enters status 1, 2 or 3.
    /// </summary>
    private uint titleCd = 0;

    /// <summary>
    /// Id of the timer that changes the opponent placeholder text through RandomReadyTip while the
    /// view is open.
    /// </summary>
    private uint readyTipTimer = uint.MaxValue;

    //申请列表数据
    private List<FamilyWarApplyItem> applyList = new List<FamilyWarApplyItem>();

    //申请列表隐藏计时器
    private uint applyTimer = 0;

    //申请列表是否在播放隐藏动画
    private bool isApplyHidePlaying = false;

    //小队发言cd
    private bool isNextTeamTalkCd = false;

    //小队发言cd时间
    private int timerNextTeamTalkCount = 30;

    //小队发言cd计时器
    private uint timerNextTeamTalk = 0;

    //家族发言cd
    private bool isNextFamilyTalkCd = false;

    //家族发言cd时间
    private int timerNextFamilyTalkCount = 30;

    //家族发言cd计时器
    private uint timerNextFamilyTalk = 0;
    #endregion

    public override string prefabName
	{
		get { return "FamilyWarView"; }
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

    /// <summary>
    /// Looks up every widget by name, wires click handlers and localized button texts, and hides
    /// the three list templates so only their clones are shown. The two listeners added at the end
    /// must be matched by the removals in Destory.
    /// </summary>
    protected override void Init()
	{ 
		FindComponent<Button>("BtnClose").onClick += ClickClose;      

        //活动标题
        m_lblRound = FindComponent<UILabel>("LblWarRound");

        //标题状态
        m_lblStatus = FindComponent<UILabel>("LblWarStatus");

        //cd时间
        m_lblCdTime = FindComponent<UILabel>("LblWarCd");

        //归属申请列表
        m_btnApplyList = FindComponent<Button>("GoTeamApply");
        m_btnApplyList.onClick = ClickbtnApplyList;


        //创建队伍按钮
        m_btnCreateTeam = FindComponent<Button>("BtnCreateTeam");
        m_btnCreateTeam.onClick = ClickbtnCreateTeam;
        m_btnCreateTeam.label.text = TLanguage.GetContent(240602);

        //小队语音
        m_btnTeamSpeech = FindComponent<Button>("BtnVoiceTeam");

        //家族语音
        m_btnFamilySpeech = FindComponent<Button>("BtnVoiceFamily");

        //语音按钮
        m_btnTeamSpeech.onClick = ClickbtnTeamVoice;
        m_btnFamilySpeech.onClick = ClickbtnFamilyVoice;
        m_btnTeamSpeech.label.text = TLanguage.GetContent(240598);
        m_btnFamilySpeech.label.text = TLanguage.GetContent(240599);

        //战盟积分规则按钮
        m_btnDesc = FindComponent<Button>("BtnDesc");
        m_btnDesc.onClick = ClickbtnDesc;

        //自己状态
        m_lblMyStatus = FindComponent<UILabel>("LblMyStatus");

        //我的家族信息按钮
        m_btnMyFamilyInfo = FindComponent<Button>("GoMyFamilyInfo");
        m_btnMyFamilyInfo.onClick = ClickMyFamilyInfo;

        //我的家族名
        m_lblMyFamilyName = FindComponent<UILabel>("MyFamilyName");

        //我的家族分数
        m_lblMyFamilyScore = FindComponent<UILabel>("MyFamilyScore");

        //自己队伍list
        myItemParent = FindTransform("MyTeamRoot");
        myScrollView = FindComponent<UIScrollView>("MyTeamList");
        myItemClone = FindTransform("MyTeamItem").gameObject;
        myItemClone.SetActive(false);
        myTeamList = new ItemListView<WarTeamInfo, FamilyWarTeamItem>(myItemClone, myScrollView, 0, -95, myItemParent);

        //自己无队伍
        m_goMyTeamEmpty = FindTransform("GoMyTeamEmpty").gameObject;
        FindComponent<UILabel>("LblMyTeamEmpty").text = TLanguage.GetContent(240628);

	    //对手家族占位
        m_goOtherFamilyReady = FindTransform("GoOtherFamilyReady").gameObject;
	    m_spOtherFlag = FindComponent<UISprite>("OtherFamilyFlag");
        m_lblOtherReadyTxt = FindComponent<UILabel>("OtherFamilyReadyTxt");

        //对手家族队伍
        m_goOtherTeam = FindTransform("GoOtherFamilyList").gameObject;

        //对手家族信息按钮
        m_btnOtherFamilyInfo = FindComponent<Button>("GoOtherFamilyInfo");
        m_btnOtherFamilyInfo.onClick = ClickOtherFamilyInfo;

        //对手家族名
        m_lblOtherFamilyName = FindComponent<UILabel>("OtherFamilyName");

        //对手家族分数
        m_lblOtherFamilyScore = FindComponent<UILabel>("OtherFamilyScore");

        //对手队伍list
        otherItemParent = FindTransform("OtherFamilyRoot");
        otherScrollView = FindComponent<UIScrollView>("OtherFamilyList");
        otherItemClone = FindTransform("OtherTeamItem").gameObject;
        otherItemClone.SetActive(false);
        otherTeamList = new ItemListView<WarTeamInfo, FamilyWarTeamItem>(otherItemClone, otherScrollView, 0, -95, otherItemParent);

        //获胜提示面板
        m_goRoundWinTip = FindTransform("GoRoundWinTip").gameObject;

        //获胜提示奖励
        m_lblWinReward = FindComponent<UILabel>("LblWinReward");

        //获胜提示确定
        m_btnWinTipSure = FindComponent<Button>("BtnSure");
        m_btnWinTipSure.label.text = TLanguage.GetContent(230402);
        m_btnWinTipSure.onClick = ClickbtnWinTipSure;

        //获胜提示标题
        FindComponent<UILabel>("LblRoundWinTip").text = TLanguage.GetContent(240634);

        //申请列表
        m_goApplyView = FindTransform("GoApplyList").gameObject;
        // The same GoApplyList object holds the panel and its TweenPosition. ShowApplyList and
        // HideApplyList both call Toggle on it, so show and hide must alternate for the tween to
        // end in the right place.
        m_tpApply = FindComponent<TweenPosition>("GoApplyList");

        m_btnHideApply = FindComponent<Button>("BtnApplyClose");
        m_btnHideApply.onClick = ClickbtnHideApply;

        itemParentApply = FindTransform("ListRoot");
        scrollViewApply = FindComponent<UIScrollView>("ApplyList");
        itemCloneApply = FindTransform("ApplyItem").gameObject;
        itemCloneApply.SetActive(false);

        //战盟积分排行面板
        m_goScoreRank = FindTransform("GoScoreRank").gameObject;

        srItemParent = FindTransform("SRRoot");
        srScrollView = FindComponent<UIScrollView>("ScoreRankList");
        srItemClone = FindTransform("ScoreRankItem").gameObject;
        srItemClone.SetActive(false);
        srTeamList = new ItemListView<FamilyWarScoreRank, FwScoreRankItem>(srItemClone, srScrollView, 0, -50, srItemParent);

        m_goSrTeamEmpty = FindTransform("GoScoreRankEmpty").gameObject;
        FindComponent<UILabel>("LblScoreRankEmpty").text = "暂无排名!";
        FindComponent<UILabel>("LblSRTitle").text = "今日排行";

        // TalkEnd starts the voice cooldowns. Receive_VIP_Name refreshes apply-entry names after
        // UpdateApplyList has requested them with ReqVIPNameByPids.
        EventDispatcher.AddEventListener<TalkType>(SpeechEvent.TalkEnd, TalkEndListener);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Clears the cached list items and removes the two listeners added in Init, so a destroyed
    /// view no longer receives speech or VIP-name events.
    /// </summary>
    public override void Destory()
    {
        base.Destory();

        myTeamList.ItemList.Clear();
        otherTeamList.ItemList.Clear();
        applyList.Clear();

        EventDispatcher.RemoveEventListener<TalkType>(SpeechEvent.TalkEnd, TalkEndListener);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    ///  获取VIP名称
    /// </summary>
    void UpdateVIPName()
    {
        // Runs on Receive_VIP_Name. Every pooled apply item re-reads its name, including items
        // currently hidden.
        foreach (FamilyWarApplyItem a in applyList)
        {
            a.SetName();
        }
    }
    #region button listener
    /// <summary>
    /// 关闭面板
    /// </summary>
    /// <param name="go"></param>
    void ClickClose(GameObject go)
    {
        CloseView();
        // Closing also clears the family war mark on LoginView.
        Singleton<LoginView>.Instance.UpdateFamilyWarMark(false);
    }

    void ClickbtnDesc(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(240626, 240627);
    }

        /// <summary>
    /// 显示准备报名面板
    /// </summary>
    /// <param name="go"></param>
    void ClickbtnApplyList(GameObject go)
    {
        // Sends the list request and opens the panel at once. The entries are drawn by
        // UpdateApplyList from the model's applyList.
        Singleton<FamilyWarControl>.Instance.GetApplyWarTeamList();
        ShowApplyList();
    }

    /// <summary>
    /// 创建小队
    /// </summary>
    /// <param name="go"></param>
    void ClickbtnCreateTeam(GameObject go)
    {
        Singleton<FamilyWarControl>.Instance.CreateWarTeam();
    }

    /// <summary>
    /// 小队语音
    /// </summary>
    /// <param name="go"></param>
    void ClickbtnTeamVoice(GameObject go)
    {
        // Ignored while the team-voice cooldown started by TalkEndListener is still counting down.
        if (isNextTeamTalkCd) return;

        Singleton<SpeechModel>.Instance.StartTalk(TalkType.FamilyWarTeam);
    }

    /// <summary>
    /// 家族语音
    /// </summary>
    /// <param name="go"></param>
    void ClickbtnFamilyVoice(GameObject go)
    {
        // Ignored while the family-voice cooldown is running.
        if (isNextFamilyTalkCd) return;

        Singleton<SpeechModel>.Instance.StartTalk(TalkType.FamilyWar);
    }

    /// <summary>
    /// 战盟神榜
    /// </summary>
    /// <param name="go"></param>
    void ClickMyFamilyInfo(GameObject go)
    {
        Singleton<FamilyWarRankView>.Instance.OpenView();
    }

    /// <summary>
    /// 战盟信息
    /// </summary>
    /// <param name="go"></param>
    void ClickOtherFamilyInfo(GameObject go)
    {
    }

    void ClickbtnWinTipSure(GameObject go)
    {
        m_goRoundWinTip.SetActive(false);
    }

    void ClickbtnHideApply(GameObject go)
    {
        HideApplyList();
    }

    #endregion

    #region show ui

    //打开
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Requests fresh war and apply data each time the view opens. What is shown comes from the
        // refresh methods that read FamilyWarModel.
        Singleton<FamilyWarControl>.Instance.GetFamilyWarInfo();
        Singleton<FamilyWarControl>.Instance.UpdateApplyInfo();

        // Deleting the old timer first keeps a reopen from leaving two tip timers running.
        TimerHeap.DelTimer(readyTipTimer);
        readyTipTimer = TimerHeap.AddTimer(0, 2000, RandomReadyTip);

        // The score rank is drawn from whatever familyWarScoreRank already holds in the model.
        UpdateScoreRank();
    }

    //关闭
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        // Stops both the countdown and tip timers so their callbacks don't write to labels of a
        // closed view. It also resets the opponent section to its placeholder and closes the rank
        // and team sub-views along with this one.
        TimerHeap.DelTimer(titleTimer);
        TimerHeap.DelTimer(readyTipTimer);
        SwitchOtherFamilyView(false);

        Singleton<FamilyWarRankView>.Instance.CloseView();
        Singleton<FamilyWarTeamView>.Instance.CloseView();
    }

    /// <summary>
    /// 更新ui
    /// </summary>
    public void UpdateView()
    {
        // Returns until the view is both opened and loaded, because the widget fields are only
        // assigned in Init.
        if (!isOpened || !isLoaded) return;

        // The win tip is hidden on every refresh. Only the status-3 branch reopens it, and only
        // when IsMyTeamRoundWin is true.
        m_goRoundWinTip.SetActive(false);

        m_lblRound.text = TLanguage.GetContent(240603, Singleton<FamilyWarModel>.Instance.familyWarData.round);

        UpdateMyFamilyView();

        UpdateApplyView();

        // Each status branch below stores a new countdown timer in titleTimer. Deleting the old
        // one first keeps repeated updates from running several timers at once, which would lower
        // titleCd more than once per interval.
        TimerHeap.DelTimer(titleTimer);

        // 准备战斗
        if (Singleton<FamilyWarModel>.Instance.familyWarData.fightStatus == 1u)
        {
            // Status 1 shows the preparing title and the opponent placeholder. The apply entry and
            // the create-team button are offered only in this status.
            m_lblStatus.text = TLanguage.GetContent(240604);

            ShowReadyFightView();

            titleCd = Singleton<FamilyWarModel>.Instance.familyWarData.cdTime;
            titleTimer = TimerHeap.AddTimer(0, 1000, TitleTimer);
        }
        // 战斗中
        else if (Singleton<FamilyWarModel>.Instance.familyWarData.fightStatus == 2u)
        {
            // Status 2 shows the opponent teams, or the placeholder if otherTeam is empty. It also
            // closes an open apply panel, since applying is offered only in status 1.
            m_lblStatus.text = TLanguage.GetContent(240686);

            titleCd = Singleton<FamilyWarModel>.Instance.familyWarData.cdTime;
            titleTimer = TimerHeap.AddTimer(0, 1000, TitleTimer);

            UpdateOtherFamilyView();

            if (m_goApplyView.activeSelf) HideApplyList();
        }
        // 战斗结束
        else if (Singleton<FamilyWarModel>.Instance.familyWarData.fightStatus == 3u)
        {
            // Status 3 keeps the opponent list and shows the win tip when the player's team won
            // the round.
            m_lblStatus.text = TLanguage.GetContent(240605);

            titleCd = Singleton<FamilyWarModel>.Instance.familyWarData.cdTime;
            titleTimer = TimerHeap.AddTimer(0, 1000, TitleTimer);

            UpdateOtherFamilyView();

            if (Singleton<FamilyWarModel>.Instance.IsMyTeamRoundWin()) ShowRoundWinTip();
        }
        else
        {
            // Any other status shows a fixed 00:00 and starts no countdown.
            m_lblStatus.text = TLanguage.GetContent(240635);
            m_lblCdTime.text = "00:00";
            ShowReadyFightView();
        }

        // 是否失败
        if (Singleton<FamilyWarModel>.Instance.familyWarData.isMyTeamFail == 1)
        {
            m_btnCreateTeam.SetActive(false);
            m_btnTeamSpeech.SetActive(false);
            m_lblMyStatus.text = TLanguage.GetContent(240678);
        }
        else
        {
            if (Singleton<FamilyWarModel>.Instance.familyWarData.myTeamId != 0)
            {
                m_btnCreateTeam.SetActive(false);
                m_btnTeamSpeech.SetActive(true);

                m_lblMyStatus.text = TLanguage.GetContent(240677, Singleton<FamilyWarModel>.Instance.GetMyTeamLeaderName());
            }
            else
            {
                m_btnCreateTeam.SetActive(Singleton<FamilyWarModel>.Instance.familyWarData.fightStatus == 1u);
                m_btnTeamSpeech.SetActive(false);
                m_lblMyStatus.text = "";
            }
        }


    }

    //标题计时器
    public void TitleTimer()
    {
        // Shows titleCd, then lowers it by one. With titleCd 3 the ticks show 3, 2 and 1, and the
        // fourth tick deletes the timer. titleCd is a uint, so this zero check is what stops it
        // from wrapping around.
        if (titleCd != 0)
        {
            m_lblCdTime.text = CommonUtils.GetTimeForMS((int)titleCd);
            titleCd--;
        }
        else
        {
            TimerHeap.DelTimer(titleTimer);
        }
    }

    //显示获胜提示面板
    public void ShowRoundWinTip()
    {
        m_goRoundWinTip.SetActive(true);
        // The reward text takes the familywar_teamjump_score global parameter as its argument.
        m_lblWinReward.text = TLanguage.GetContent(240607, TGlobalParam.GetInt("familywar_teamjump_score"));
    }

    //更新我的家族
    public void UpdateMyFamilyView()
    {
        m_lblMyFamilyName.text = Singleton<FamilyWarModel>.Instance.familyWarData.fname;

        m_lblMyFamilyScore.text = Singleton<FamilyWarModel>.Instance.familyWarData.myScore.ToString();

        UpdateMyTeamList();
    }

    //更新我家族的队伍列表
    public void UpdateMyTeamList()
    {
        if (!isOpened || !isLoaded) return;
        // A destroyed gameObject compares equal to null in Unity, so a view torn down after
        // loading also skips the refresh.
        if (gameObject == null) return;

        myTeamList.UpdateList(Singleton<FamilyWarModel>.Instance.familyWarData.myTeam);

        // Leader ids are collected in the same order as the myTeam rows.
        List<ulong> pids = new List<ulong>();
        int size= Singleton<FamilyWarModel>.Instance.familyWarData.myTeam.Count;
        for (int i = 0; i < size; i++)
        {
            pids.Add(Singleton<FamilyWarModel>.Instance.familyWarData.myTeam[i].leaderId);
        }
        myTeamList.UpdateHead(pids);

        // The empty hint appears only when the player's family has no teams.
        m_goMyTeamEmpty.SetActive(size == 0);
    }

    //显示准备战斗界面
    public void ShowReadyFightView()
    {
        SwitchOtherFamilyView(false);
    }

    //更新对手家族
    public void UpdateOtherFamilyView()
    {
        // In status 2 or 3, having no opponent teams yet keeps the placeholder visible.
        if (Singleton<FamilyWarModel>.Instance.familyWarData.otherTeam.Count == 0)
        {
            ShowReadyFightView();
        }
        else
        {
            SwitchOtherFamilyView(true);
            UpdateOtherTeamList();
        }
    }

    //准备中和战斗中的切换
    void SwitchOtherFamilyView(bool isFighting)
    {
        // The two sections are shown one at a time. True shows the opponent team list; false shows
        // the placeholder with its flag and rotating tip.
        m_goOtherTeam.SetActive(isFighting);
        m_goOtherFamilyReady.SetActive(!isFighting);
    }

	//随机文本
	void RandomReadyTip()
	{
        // Guards against a tip tick that comes before Init has found the label.
        if (m_lblOtherReadyTxt == null) return;

		//1-6的随机数 提示文本id是240704-240709
		int content = 240703 + UnityEngine.Random.Range(1, 7);
		// Random.Range with int arguments excludes the upper bound, which is why 7 is passed to
		// get values up to 6.
		m_lblOtherReadyTxt.text = TLanguage.GetContent(content);
	}

    //更新对手家族的队伍列表
    public void UpdateOtherTeamList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;

        // This list has no empty hint, because UpdateOtherFamilyView already swaps in the
        // placeholder when otherTeam is empty.
        otherTeamList.UpdateList(Singleton<FamilyWarModel>.Instance.familyWarData.otherTeam);

        List<ulong> pids = new List<ulong>();
        int size = Singleton<FamilyWarModel>.Instance.familyWarData.otherTeam.Count;
        for (int i = 0; i < size; i++)
        {
            pids.Add(Singleton<FamilyWarModel>.Instance.familyWarData.otherTeam[i].leaderId);
        }
        otherTeamList.UpdateHead(pids);
    }

    //更新战盟积分排行
    public void UpdateScoreRank()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;

        List<FamilyWarScoreRank> rankList = Singleton<FamilyWarModel>.Instance.familyWarScoreRank;

        srTeamList.UpdateList(rankList);

        // The "no ranking" hint appears only when the model's rank list is empty.
        m_goSrTeamEmpty.SetActive(rankList.Count == 0);
    }

    //更新申请入口
    public void UpdateApplyView()
    {
        if (!isOpened || !isLoaded) return;

        // Outside status 1 the apply entry is hidden whatever the apply count is.
        if (Singleton<FamilyWarModel>.Instance.familyWarData.fightStatus != 1u)
        {
            m_btnApplyList.SetActive(false);
            return;
        }

        int num = Singleton<FamilyWarModel>.Instance.applyNum;
        // The panel's close button and the entry button both show the same count text.
        m_btnHideApply.label.text = TLanguage.GetContent(240609, num);
        m_btnApplyList.label.text = TLanguage.GetContent(240609, num);

        // With zero applications the entry is hidden; for example, applyNum 0 hides it even in
        // status 1.
        if (num > 0)
        {
            m_btnApplyList.SetActive(true);
        }
        else
        {
            m_btnApplyList.SetActive(false);
        }

    }

    //显示申请面板
    public void ShowApplyList()
    {
        // Activates the panel before toggling so the tween plays on a visible object.
        m_goApplyView.SetActive(true);
        m_tpApply.Toggle();
    }

    //隐藏申请面板
    public void HideApplyList()
    {
        // While a hide is in progress, further hides are ignored. A second Toggle would otherwise
        // reverse the tween back out.
        if (isApplyHidePlaying) return;

        isApplyHidePlaying = true;
        m_tpApply.Toggle();
        TimerHeap.DelTimer(applyTimer);
        // The panel is deactivated only in this callback, delayed by 500, which also clears the
        // in-progress flag. Deleting the previous applyTimer first keeps an older callback from
        // firing in between.
        applyTimer = TimerHeap.AddTimer(500, 0, () =>
        {
            m_goApplyView.SetActive(false);
            isApplyHidePlaying = false;
        });
    }

    /// <summary>
    /// 更新列表
    /// </summary>
    public void UpdateApplyList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;

        // Hides every pooled item first, then shows only the first size items again, so items left
        // over from a longer earlier list stay hidden.
        CloseAllApplyItem();


        //获取所有pid的头像
        List<ulong> pids = new List<ulong>();

        int size = Singleton<FamilyWarModel>.Instance.applyList.Count;

        const int colWidth = 310;
        const int rowHeight = -160;
        for (int i= 0; i < size; i++)
        {
            // A new item is created only when the pool is shorter than the data. Example with
            // COL_NUM 4: i = 5 gives col 1 and row 1, placed at (310, -160).
            if (i >= applyList.Count)
            {
                int col = i % COL_NUM;
                int row = i / COL_NUM;
                GameObject item = Instantiate(itemCloneApply);
                item.SetActive(true);
                item.transform.parent = itemParentApply;
                item.transform.localPosition = new Vector3(colWidth * col, rowHeight * row, 0);
                item.transform.localScale = Vector3.one;

                FamilyWarApplyItem csItem = new FamilyWarApplyItem(item);
                applyList.Add(csItem);
            }
            applyList[i].SetActive(true);
            applyList[i].SetData(Singleton<FamilyWarModel>.Instance.applyList[i]);
            pids.Add(Singleton<FamilyWarModel>.Instance.applyList[i].pid);
        }

        // The head-url callback checks the view again in case it has closed by the time it runs.
        // It then applies URLs by each item's current pid, and items whose pid has no entry keep
        // their existing head.
        AssetManager.Instance.LoadHeadUrl(pids, delegate (Dictionary<ulong, string> url)
        {
            if (!isOpened || !isLoaded) return;
            for (int i = 0; i < size; i++)
            {
                if (url.ContainsKey(applyList[i].curData.pid)) applyList[i].SetHead(url[applyList[i].curData.pid]);
            }
        });

        // Requests VIP names for the same pids. The reply comes back as Receive_VIP_Name, which
        // UpdateVIPName handles.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids);

        scrollViewApply.UpdatePosition();
        scrollViewApply.ResetPosition();
    }

    void CloseAllApplyItem()
    {
        for (int i = 0; i < applyList.Count; i++)
        {
            applyList[i].SetActive(false);
        }
    }

    #endregion

    #region talk
    /// <summary>
    /// Starts the cooldown for the channel whose talk ended; both channels read their length from
    /// voicecd_teamui. While a cooldown runs, clicks on the matching voice button are ignored.
    /// </summary>
    void TalkEndListener(TalkType type)
    {
        if (type == TalkType.FamilyWarTeam)
        {
            isNextTeamTalkCd = true;
            timerNextTeamTalkCount = TGlobalParam.GetInt("voicecd_teamui");
            timerNextTeamTalk = TimerHeap.AddTimer(0, 1000, NextTeamTalkTimer);
        }
        else if(type == TalkType.FamilyWar)
        {
            isNextFamilyTalkCd = true;
            timerNextFamilyTalkCount = TGlobalParam.GetInt("voicecd_teamui");
            timerNextFamilyTalk = TimerHeap.AddTimer(0, 1000, NextFamilyTalkTimer);
        }
    }

    /// <summary>
    /// Each tick shows the remaining count on the button and lowers it by one. With a count of 2
    /// the ticks show 2 and 1; the next tick restores the label, deletes the timer and allows
    /// clicks again.
    /// </summary>
    void NextTeamTalkTimer()
    {
        if (m_btnTeamSpeech == null) return;

        if (timerNextTeamTalkCount > 0)
        {
            m_btnTeamSpeech.label.text = TLanguage.GetContent(240085, timerNextTeamTalkCount);
            timerNextTeamTalkCount--;
        }
        else
        {
            m_btnTeamSpeech.label.text = TLanguage.GetContent(240598);
            TimerHeap.DelTimer(timerNextTeamTalk);
            isNextTeamTalkCd = false;
        }
    }

    /// <summary>
    /// Runs the same countdown as NextTeamTalkTimer, applied to the family voice button.
    /// </summary>
    void NextFamilyTalkTimer()
    {
        if (m_btnFamilySpeech == null) return;

        if (timerNextFamilyTalkCount > 0)
        {
            m_btnFamilySpeech.label.text = TLanguage.GetContent(240085, timerNextFamilyTalkCount);
            timerNextFamilyTalkCount--;
        }
        else
        {
            m_btnFamilySpeech.label.text = TLanguage.GetContent(240599);
            TimerHeap.DelTimer(timerNextFamilyTalk);
            isNextFamilyTalkCd = false;
        }
    }
    #endregion
}
