/*
 * Runs a full-screen contest screen with four tabs: two vote tabs showing three candidates each
 * and two rank tabs showing a paged, scrollable list. Tab clicks, sub-tab clicks, drags and the
 * countdown timer request data from BeautyModel or RankModel. Data comes back through the public
 * Update methods, which fill pooled item rows and then ask for head images and VIP names for the
 * shown player ids. The tab, sub-tab, phase and rank-board fields are shared by all these paths,
 * and the rank-list id is always computed from them. BeautyVoteItem is the pooled row used by the
 * vote tabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Data;

public class BeautyView : BaseView<BeautyView>
{
    public override string prefabName
    {
        get { return "BeautyView"; }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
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
    /// <summary>
    /// Tab index in TabButtonList order (0 girl, 1 boy, 2 receive, 3 send). The value -1 means none
    /// is chosen, so the same-tab guard in ClickBtnTab lets the next selection through.
    /// </summary>
    private int curTab = -1;
    /// <summary>
    /// Rank sub-tab: 1 when BtnStab1 is chosen, 0 for BtnStab2, -1 before either. It is subtracted
    /// when rank ids are rebuilt in DragFinished and SelectRankTab.
    /// </summary>
    private int curStab = -1;
    /// <summary>
    /// Phase value: 0 after close, otherwise 151 before the configured final start and 153 after it
    /// (see CheckCurState). Comparisons against 152 therefore split on that start time.
    /// </summary>
    private int curState = 0;
    private int curRankTab = 2;    //0-初赛榜,2-总榜
    /// <summary>
    /// False until InitTab has chosen which tabs are visible; reset on close so the next data
    /// arrival rebuilds the tab set.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Set by InitSignView and consumed once by CheckInitSignUp.
    /// </summary>
    private bool isSignUp = false;
    /// <summary>
    /// Id of the countdown timer; every new countdown deletes the previous one first, and Destory
    /// deletes it.
    /// </summary>
    private uint timerID = 0;
    /// <summary>
    /// Alternates on successive drag-finishes that cross the load threshold, so one crossing sends
    /// one page request and the next drag-finish only clears the flag.
    /// </summary>
    private bool dragTag = false;

    /// <summary>
    /// Player ids whose heads and VIP names are requested after each list refresh; the local
    /// player's id is always appended.
    /// </summary>
    private List<ulong> listHeadPid = new List<ulong>();
    private Vector2 posSecTab;
    private Vector2 posVoteItem;
    private Vector2 posRankItem;
    private Vector2 posBtn;
    private int voteItemGap = 350;
    private int rankItemGap = 85;
    private float tabHeight = 130f;
    private GameObject vote;
    private GameObject rank;
    private GameObject secTab;
    private GameObject goSelectTab;
    private GameObject goGetTabBtns;
    private GameObject voteItemClone;
    private GameObject rankItemClone;

    private List<BeautyVoteItem> listVoteItem = new List<BeautyVoteItem>();
    private List<BeautyRankItem> listRankItem = new List<BeautyRankItem>();
    private Button btnFlower1;
    private Button btnFlower2;
    private Button btnBoy;
    private Button btnGirl;
    private Button btnSend;
    private Button btnReceive;
    private Button btnClose;
    private Button btnStab1;
    private Button btnStab2;
    private Button btnSignUp;
    private Button btnReset;
    private Button btnSearch;
    private Button btnDesc;
    private Button btnChatShare;

    private Button btnSelectTab;
    private Button btnPreRank;
    private Button btnFinalRank;
    private UILabel lblCSTime;
    private UILabel lblStab1;
    private UILabel lblStab2;
    private UILabel lblTime;
    private UILabel lblTip;
    private UILabel lblTitleGift;
    private UILabel lblFlowerCount1;
    private UILabel lblFlowerCount2;
    private BeautyRankItem myRankItem;
    /// <summary>
    /// Head URLs handed out by the last head load, kept so their callbacks can be removed before
    /// the next batch is applied.
    /// </summary>
    private Dictionary<ulong, string> myheads = new Dictionary<ulong, string>();

    private UIScrollView rankList;
    /// <summary>
    /// Original clip region of the rank list, captured once so UpdateMyRank can switch between the
    /// normal and enlarged region without drift.
    /// </summary>
    private Vector4 rankListBg;
    private TabButtonList tabList = null;

    /// <summary>
    /// Looks up all child widgets, wires click handlers and builds the four-button tab list whose
    /// add order fixes the tab indices. It then runs InitView and subscribes to the VIP-name event
    /// that Destory unsubscribes.
    /// </summary>
    protected override void Init()
    {
        vote = FindTransform("Vote").gameObject;
        rank = FindTransform("Rank").gameObject;            
        secTab = FindTransform("BeautySecondTab").gameObject;
        goSelectTab = FindTransform("GoSelectTab").gameObject;
        goGetTabBtns = FindTransform("GoGetTabBtns").gameObject;
        posSecTab = secTab.transform.localPosition;
        voteItemClone = FindTransform("BeautyVoteItem").gameObject;
        rankItemClone = FindTransform("BeautyRankItem").gameObject;
        myRankItem = new BeautyRankItem(FindTransform("MyItem").gameObject);
        myRankItem.SetActive(false);
        posVoteItem = voteItemClone.transform.localPosition;
        posRankItem = rankItemClone.transform.localPosition;
        btnBoy = this.FindComponent<Button>("BtnBoy");
        btnGirl = this.FindComponent<Button>("BtnGirl");
        btnSend = this.FindComponent<Button>("BtnSend");
        btnReceive = this.FindComponent<Button>("BtnReceive");
        btnClose = this.FindComponent<Button>("BtnClose");
        btnStab1 = this.FindComponent<Button>("BtnStab1");
        btnStab2 = this.FindComponent<Button>("BtnStab2");
        btnSignUp = this.FindComponent<Button>("btnSignUp");
        btnChatShare = this.FindComponent<Button>("btnChatShare");
        btnReset = this.FindComponent<Button>("btnReset");
        btnSearch = this.FindComponent<Button>("btnSearch");
        btnDesc = this.FindComponent<Button>("BtnDesc");
        btnFlower1 = this.FindComponent<Button>("BtnFlower1");
        btnFlower2 = this.FindComponent<Button>("BtnFlower2");
        btnSelectTab = this.FindComponent<Button>("BtnSelectTab");
        btnPreRank = this.FindComponent<Button>("BtnPreRank");
        btnFinalRank = this.FindComponent<Button>("BtnFinalRank");

        btnStab1.onClick = ClickBtnStab;
        btnStab2.onClick = ClickBtnStab;
        btnReset.onClick = ClickBtnReset;
        btnSearch.onClick = ClickBtnSearch;
        btnDesc.onClick = ClickBtnDesc;
        btnClose.onClick = ClickBtnClose;
        btnFlower1.onClick = ClickBtnFlower;
        btnFlower2.onClick = ClickBtnFlower;
        btnSelectTab.onClick = ClickbtnSelectTab;
        btnPreRank.onClick = ClickbtnPreRank;
        btnFinalRank.onClick = ClickbtnFinalRank;
        btnChatShare.onClick = ClickbtnChatShare;
        this.FindComponent<Button>("ImgGetTabMask").onClick = ClickCloseSelectTab;

        lblTip = this.FindComponent<UILabel>("LblTip");
        lblTime = this.FindComponent<UILabel>("LblTime");
        lblCSTime = this.FindComponent<UILabel>("LblCSTime");
        lblStab1 = this.FindComponent<UILabel>("BtnStab1Lbl");
        lblStab2 = this.FindComponent<UILabel>("BtnStab2Lbl");
        lblTitleGift = this.FindComponent<UILabel>("LblTitleGift");        
        lblFlowerCount1 = this.FindComponent<UILabel>("Flower1Num");
        lblFlowerCount2 = this.FindComponent<UILabel>("Flower2Num");
        rankList = this.FindComponent<UIScrollView>("BeautyRankList");
        rankListBg = rankList.GetComponent<UIPanel>().baseClipRegion;

        tabList = new TabButtonList();
        tabList.AddButton(btnGirl);
        tabList.AddButton(btnBoy);
        tabList.AddButton(btnReceive);
        tabList.AddButton(btnSend);
        tabList.SetOnSelectAction(ClickBtnTab);
        tabList.IsAutoPosition = true;

        InitView();

        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Re-requests data for the tab that is current when the view opens. Because
    /// HanderBeforeCloseView resets curTab to -1, a fresh open falls to the last branch and fetches
    /// vote info for tab 0.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        rankList.ResetPosition();
        if (curTab == 0 || curTab == 1)
        {
            BeautyModel.Instance.GetBeautyInfo((byte)curTab);
        }
        else if (curTab == 2)
        {
            ClickBtnStab(btnStab1.gameObject);
        }
        else if (curTab == 3)
        {
            // Paging restarts at entry 1 and cached rows are dropped before asking for the list
            // with id 301.
            RankControl.Instance.first_num = 1;
            BeautyModel.Instance.rankListVo.Clear();
            RankModel.Instance.GetRankList(301);
        }
        else
        {
            BeautyModel.Instance.GetBeautyInfo(0);
        }
        if (BeautyModel.Instance.noticeTag)
        {
            BeautyModel.Instance.OpenNoticeView();
        }
    }
    public override void AutoUpdateWhenTopClose()
    {
    }
    /// <summary>
    /// Resets all navigation state so the next open starts from no tab, no sub-tab and an
    /// uninitialised tab set.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        curTab = -1;
        curStab = -1;
        curState = 0;
        isInit = false;
        isSignUp = false;
        dragTag = false;
        BeautyModel.Instance.rankListVo.Clear();
    }
    /// <summary>
    /// Releases the pooled item lists, the countdown timer and the event listener added in Init.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        listHeadPid.Clear();
        listVoteItem.Clear();
        listRankItem.Clear();
        myheads.Clear();
        TimerHeap.DelTimer(timerID);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }
    /// <summary>
    /// Loads the next page of the rank list when a drag ends past a threshold. The list id is
    /// rebuilt exactly as ClickBtnStab and SelectRankTab build it. For example, curState 153,
    /// curRankTab 2 and curStab 1 give 6+153+2-1 = 160, the same as ClickBtnStab's 5+153+2 for
    /// BtnStab1.
    /// </summary>
    private void DragFinished()
    {
        RankControl _control = RankControl.Instance;
        CheckCurState();
        int _tab = 0;
        if (curTab == 2)
        {
            if (BeautyModel.Instance.isEndVote)
                _tab = 6 + curState + curRankTab - curStab;
            else
                _tab = 6 + curState - curStab;
        }
        else if( curTab == 3 )
        {
            _tab = 301;
        }
        // The threshold uses integer division to count loaded pages, then backs off ten rows. With
        // range_num 20 and first_num 1 it is 85*20*0-850 = -850. After one load first_num is 21,
        // giving 85*20*1-850 = 850.
        if (rankList.panel.transform.localPosition.y > rankItemGap * _control.range_num * ((_control.first_num - 1) / _control.range_num) - rankItemGap * 10 && !dragTag)
        {
            dragTag = true;
            // Advances the first entry by one page before the request, so the request asks for the
            // next page.
            _control.first_num = (ushort)(_control.first_num + _control.range_num);
            RankModel.Instance.GetRankList(_tab);
        }
        else
        {
            dragTag = false;
        }
    }
    #region INIT
    /// <summary>
    /// Hides templates and optional panels, records the tab button's base position, hooks
    /// drag-finished paging and sets localized button captions.
    /// </summary>
    void InitView()
    {
        secTab.SetActive(false);
        goSelectTab.SetActive(false);
        goGetTabBtns.SetActive(false);
        voteItemClone.SetActive(false);
        rankItemClone.SetActive(false);
        btnChatShare.SetActive(false);
        posBtn = btnGirl.transform.localPosition;
        rankList.onDragFinished = DragFinished;
        FindTransform("MyItem").gameObject.SetActive(false);
        btnBoy.label.text = TLanguage.GetContent(241164);
        btnGirl.label.text = TLanguage.GetContent(241165);
        btnSend.label.text = TLanguage.GetContent(241166);
        btnReceive.label.text = TLanguage.GetContent(241167);
        btnPreRank.label.text = TLanguage.GetContent(241168);
        btnFinalRank.label.text = TLanguage.GetContent(241169);
        lblStab1.text = TLanguage.GetContent(241162);         //"总榜"
        lblStab2.text = TLanguage.GetContent(241161);         //"本周周榜"
    }

    /// <summary>
    /// Chooses the visible tabs from the contest phase. After voting ends, only receive and send
    /// (2, 3) are shown and 2 is selected. Before the final, every tab except 2 is shown and 0 is
    /// selected. Otherwise all four are shown and 0 is selected.
    /// </summary>
    private void InitTab()
    {
        isInit = true;
        if (BeautyModel.Instance.isEndVote)
        {
            for (int i = 0; i < 4; i++)
                tabList.SetButtonActive(i, i == 2 || i == 3 );
            tabList.Select(2);
        }
        else if (curState < 152)
        {
            for (int i = 0; i < 4; i++)
                tabList.SetButtonActive(i, i != 2 ? true : false);
            tabList.Select(0);
        }
        else
        {
            for (int i = 0; i < 4; i++)
                tabList.SetButtonActive(i, true);
            tabList.Select(0);
        }
    }

    /// <summary>
    /// Opens the vote tab matching the player's gender, since tab 0 is girl and 1 is boy. curTab is
    /// cleared first so ClickBtnTab does not ignore a reselection, and isSignUp makes the next vote
    /// refresh run CheckInitSignUp.
    /// </summary>
    public void InitSignView()
    {
        curTab = -1;
        isSignUp = true;
        int _tab = (int)PersonCenterModule.Instance.GetMyGender();
        tabList.Select(_tab);
    }

    /// <summary>
    /// Entry point for a data refresh: updates the phase, flower counts, rows and sign-up state. It
    /// then starts a countdown to the final's start, or to its end once it has begun. Both times
    /// are parsed from global parameters and offset by server time divided by 1000.
    /// </summary>
    public void UpdateView(List<BeautyData> list)
    {
        if (!isOpened || !isLoaded) return;
        
        CheckCurState();

        UpdateFlowerInfo();
        UpdateList(list);
        UpdateState();
        ulong _timeStamp = 0;
        if (curState < 152)
        {
            DateTime d1 = DateTime.Parse(TGlobalParam.GetString("beauty_contest_final_begin"));
            _timeStamp = CommonUtils.GetSecondByDateTime(d1) - World.serverTick / 1000;
            lblTip.text = TLanguage.GetContent(241170);
        }
        else
        {
            DateTime d1 = DateTime.Parse(TGlobalParam.GetString("beauty_contest_final_end"));
            _timeStamp = CommonUtils.GetSecondByDateTime(d1) - World.serverTick / 1000;
            lblTip.text = TLanguage.GetContent(241171);
        }
        UpdateTime((int)_timeStamp);
    }

    /// <summary>
    /// Shows the remaining time immediately, then counts the captured sec down on each timer
    /// callback. Once sec drops below zero, it refetches tab 0 before the final or selects tab 2
    /// after it. It then removes the timer and shows a dash.
    /// </summary>
    private void UpdateTime(int sec)
    {
        TimerHeap.DelTimer(timerID);
        lblTime.text = TreasureModel.Instance.GetRemainSec(sec, false);
        timerID = TimerHeap.AddTimer(0, 1000, delegate()
        {
            lblTime.text = TreasureModel.Instance.GetRemainSec(sec, false);
            sec--;
            if (sec < 0)
            {
                if (curState < 152)
                {
                    curTab = 0;
                    BeautyModel.Instance.GetBeautyInfo(0);
                }
                else
                {
                    curTab = 2;
                    tabList.Select(2);
                }
                TimerHeap.DelTimer(timerID);
                lblTime.text = "-";
            }
        });
    }

    /// <summary>
    /// Fills pooled rows from the list. Vote tabs always show exactly three slots: slots past the
    /// data get the empty look, and slots are spaced 350 apart horizontally. Rank tabs show one row
    /// per entry, 85 apart vertically, and hide leftover rows. Either way, the shown ids plus the
    /// local player's id are sent for head and VIP-name loading.
    /// </summary>
    public void UpdateList(List<BeautyData> list)
    {
        if (!isOpened || !isLoaded) return;
        
        listHeadPid.Clear();
        if (!isInit)
            InitTab();

        if (curTab == 0 || curTab == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                BeautyVoteItem itemclone;
                if (i < listVoteItem.Count)
                    itemclone = listVoteItem[i];
                else
                {
                    itemclone = new BeautyVoteItem(voteItemClone);
                    listVoteItem.Add(itemclone);
                }
                if (i < list.Count)
                {
                    itemclone.SetData(list[i]);
                    listHeadPid.Add(list[i].id);
                }
                else
                    itemclone.SetDefault();
                itemclone.SetActive(true);
                itemclone.SetLocalPos(posVoteItem.x + i * voteItemGap, posVoteItem.y);
            }
            CheckInitSignUp();
        }
        else if (curTab == 2 || curTab == 3)
        {
            for (int i = 0; i < list.Count; i++)
            {
                BeautyRankItem itemclone;
                if (i < listRankItem.Count)
                {
                    itemclone = listRankItem[i];
                }
                else
                {
                    itemclone = new BeautyRankItem(rankItemClone);
                    listRankItem.Add(itemclone);
                }
                itemclone.SetData(list[i]);
                itemclone.SetActive(true);
                listHeadPid.Add(list[i].id);
                itemclone.SetLocalPos(posRankItem.x, posRankItem.y - i * rankItemGap);
            }
            for (int i = list.Count; i < listRankItem.Count; i++)
            {
                listRankItem[i].SetActive(false);
            }
        }
        // The local id is added even if absent because UpdateHead reads headUrlDic[World.pid] for
        // the own-rank row.
        if (!listHeadPid.Contains(World.pid))
            listHeadPid.Add(World.pid);
        AssetManager.Instance.LoadHeadUrl(listHeadPid, UpdateHead);
        PersonCenterModule.Instance.ReqVIPNameByPids(listHeadPid);
    }

    /// <summary>
    /// Shows the own-rank row only for a positive rank. When it is hidden, the clip region grows by
    /// 80 in height and moves down 40. If the region is centre and size, as in NGUI, the top edge
    /// stays put and the list extends over the row's space.
    /// </summary>
    public void UpdateMyRank(BeautyData info)
    {
        myRankItem.SetActive(info.rank > 0);
        if (info.rank > 0)
        {
            rankList.panel.baseClipRegion = new Vector4(rankListBg.x, rankListBg.y, rankListBg.z, rankListBg.w);
        }
        else
        {
            rankList.panel.baseClipRegion = new Vector4(rankListBg.x, rankListBg.y - 40, rankListBg.z, rankListBg.w + 80);
        }
        if(info.rank > 0) myRankItem.SetData(info);
    }

    /// <summary>
    /// Removes the head callbacks registered for the previous batch, stores the new map, then
    /// assigns heads to rows of the current tab kind. For the local player's row it uses the
    /// profile's own head URL instead of the map entry.
    /// </summary>
    private void UpdateHead(Dictionary<ulong, string> headUrlDic)
    {
        if (!isOpened || !isLoaded) return;
        // clear head call back handle
        string _url;
        foreach (string url in myheads.Values)
        {
            _url = url;
            AssetManager.Instance.RemoveHeadCallback(_url);
        }
        myheads = headUrlDic;   // 纪录已经分配的头像地址.
        if (curTab == 0 || curTab == 1)           // 投票榜
        {
            foreach (BeautyVoteItem item in listVoteItem)
            {
                if (item.vdata == null)
                    continue;
                if (headUrlDic.ContainsKey(item.vdata.id))
                {
                    _url = headUrlDic[item.vdata.id];
                    if (item.vdata.id == World.pid)
                    {
                        _url = PersonCenterModule.Instance.myPcData.headUrl;
                    }
                    item.SetHead(_url);
                }
            }
        }
        else if (curTab == 2 || curTab == 3)
        {
            foreach (BeautyRankItem item in listRankItem)
            {
                if (item.rdata == null)
                    continue;
                if (headUrlDic.ContainsKey(item.rdata.id))
                {
                    _url = headUrlDic[item.rdata.id];
                    if (item.rdata.id == World.pid)
                    {
                        _url = PersonCenterModule.Instance.myPcData.headUrl;
                    }
                    item.SetHead(_url);
                }
            }
            myRankItem.SetHead(headUrlDic[World.pid]);
        }
    }
    /// <summary>
    /// Any curTab below 2, including -1, refreshes vote rows. Otherwise it refreshes rank rows and
    /// the own-rank row.
    /// </summary>
    private void UpdateVIPName()
    {
        if (curTab < 2)
        {
            foreach (BeautyVoteItem item in listVoteItem)
                item.SetVIPName();
        }
        else
        {
            foreach (BeautyRankItem item in listRankItem)
                item.SetVIPName();
            myRankItem.SetVIPName();
        }
    }
    /// <summary>
    /// The sign-up button shows when the player is already registered (state not 0) or the final
    /// has not started. Its caption and handler switch between sign-up and my-entry. The chat-share
    /// button needs registration and curState above 152. Cooldown text is whole minutes from 60
    /// seconds up (125 shows 2), seconds below that, and blank at 0.
    /// </summary>
    private void UpdateState()
    {
        byte _state = BeautyModel.Instance.state;        
        DateTime dt1 = DateTime.Parse(TGlobalParam.GetString("beauty_contest_final_begin"));
        btnSignUp.SetActive(_state != 0 || CommonUtils.GetSecondByDateTime(dt1) > World.serverTick / 1000);
        if (_state == 0)
        {
            btnSignUp.label.text = TLanguage.GetContent(241172);  //"报名"
            btnSignUp.onClick = ClickBtnSignUp;
        }
        else
        {
            btnSignUp.label.text = TLanguage.GetContent(241173);  //"我的报名"
            btnSignUp.onClick = ClickBtnMyRank;
        }
        btnChatShare.SetActive(_state != 0 && curState > 152);
        ulong sec = BeautyModel.Instance.GetChatShareRemainTime();
        if (sec >= 60)
            lblCSTime.text = string.Format(TLanguage.GetContent(241205), sec/60);
        else if (sec == 0)
            lblCSTime.text = "";
        else
            lblCSTime.text = string.Format(TLanguage.GetContent(241206), sec);

    }
    /// <summary>
    /// Updates the rose count on the first of the three vote slots whose candidate id matches.
    /// </summary>
    public void UpdateFlowers(ulong pid, uint flowers)
    {
        if (!isOpened || !isLoaded) return;
        for (int i = 0; i < 3; i++)
        {
            if (listVoteItem[i].vdata == null)
                continue;
            if (pid == listVoteItem[i].vdata.id)
            {                
                listVoteItem[i].SetFlowers(flowers);
                break;   
            }
        }        
    }

    public void UpdateFlowerInfo()
    {
        if (!isOpened || !isLoaded) return;
        lblFlowerCount1.text = BeautyModel.Instance.bouquet.ToString();
        lblFlowerCount2.text = BeautyModel.Instance.flower.ToString();
    }

    /// <summary>
    /// Sets curState to 151 while the configured final start is still ahead of server time, else
    /// 153. Callers run it before any rank id or phase test so those use the current time.
    /// </summary>
    public void CheckCurState()
    {
        DateTime dt1 = DateTime.Parse(TGlobalParam.GetString("beauty_contest_final_begin"));

        if (CommonUtils.GetSecondByDateTime(dt1) > World.serverTick / 1000)
            curState = 151;
        else
            curState = 153;
    }

    /// <summary>
    /// Runs only once after InitSignView, and only when the current vote tab matches the player's
    /// gender. If the player is not among the shown candidates, the first slot is overwritten with
    /// a fresh BeautyData.
    /// </summary>
    private void CheckInitSignUp()
    {
        if (curTab != (uint)PersonCenterModule.Instance.GetMyGender() || !isSignUp)
            return;
        isSignUp = false;
        bool _isMe = false;
        foreach (BeautyVoteItem item in listVoteItem)
        {
            if (item.vdata == null)
                continue;
            if (item.vdata.id == World.pid)
            {
                _isMe = true;
                break;
            }
        }
        if (!_isMe)
        {
            listVoteItem[0].SetData(new BeautyData());
        }
    }

    /// <summary>
    /// Applies the chosen board (curRankTab) to the selector label and button sprites, and resets
    /// paging. Only after voting has ended does it request the board, using the same id formula as
    /// DragFinished.
    /// </summary>
    private void SelectRankTab()
    {        
        goGetTabBtns.SetActive(false);
        rankList.ResetPosition();
        if (curRankTab <= 0)
        {
            btnSelectTab.label.text = btnPreRank.label.text;
            btnPreRank.background.spriteName = "button-xuanzhong2";
            btnFinalRank.background.spriteName = "button-weixuanzhong2";
        }
        else
        {
            btnSelectTab.label.text = btnFinalRank.label.text;
            btnPreRank.background.spriteName = "button-weixuanzhong2";
            btnFinalRank.background.spriteName = "button-xuanzhong2";
        }
        RankControl.Instance.first_num = 1;
        BeautyModel.Instance.rankListVo.Clear();
        if (BeautyModel.Instance.isEndVote)    
            RankModel.Instance.GetRankList(6 + curState + curRankTab - curStab);      
        else
            goSelectTab.SetActive(false);          
    }
    #endregion

    #region EVENT
    /// <summary>
    /// Ignores reselection of the current tab. Otherwise it toggles vote and rank panels, shows the
    /// sub-tabs only on tab 2 and the board selector only after voting on tab 2, and starts the
    /// fetch for the tab. Tab 2 goes through ClickBtnStab as if BtnStab1 were clicked.
    /// </summary>
    private void ClickBtnTab(int tab)
    {
        if (curTab == tab)
            return;
        curTab = tab;
        CheckCurState();
        rankList.ResetPosition();
        vote.SetActive(tab == 0 || tab == 1);
        rank.SetActive(tab == 2 || tab == 3);
        secTab.SetActive(tab == 2);
        goSelectTab.SetActive(BeautyModel.Instance.isEndVote && tab == 2);
        btnStab1.background.spriteName = "button-xuanzhong2";
        btnStab2.background.spriteName = "button-weixuanzhong2";
        if (tab == 0 || tab == 1)
        {
            BeautyModel.Instance.GetBeautyInfo((byte)tab);
        }
        else if (tab == 2)
        {
            lblTitleGift.text = TLanguage.GetContent(241174);
            ClickBtnStab(btnStab1.gameObject);
        }
        else if (tab == 3)
        {
            lblTitleGift.text = TLanguage.GetContent(241175);
            RankControl.Instance.first_num = 1;
            BeautyModel.Instance.rankListVo.Clear();
            RankModel.Instance.GetRankList(301);
        }        
        // The sub-tab bar is placed 100 below the receive button, whose position TabButtonList may
        // have changed through auto-positioning.
        secTab.transform.localPosition = new Vector2(posSecTab.x, btnReceive.transform.localPosition.y - 100f);              
    }
    /// <summary>
    /// Marks the clicked sub-tab, resets paging and requests the list. BtnStab1 uses 5+curState and
    /// BtnStab2 uses 6+curState, and both add curRankTab after voting ends. For example, curState
    /// 151 before the end gives 156 and 157.
    /// </summary>
    private void ClickBtnStab(GameObject go)
    {
        CheckCurState();
        rankList.ResetPosition();
        if (go == btnStab1.gameObject)
        {
            btnStab1.background.spriteName = "button-xuanzhong2";
            btnStab2.background.spriteName = "button-weixuanzhong2";
            curStab = 1;
            RankControl.Instance.first_num = 1;
            BeautyModel.Instance.rankListVo.Clear();
            if (BeautyModel.Instance.isEndVote)
                RankModel.Instance.GetRankList(5 + curState + curRankTab);
            else
                RankModel.Instance.GetRankList(5 + curState);             
        }
        else if (go == btnStab2.gameObject)
        {
            btnStab1.background.spriteName = "button-weixuanzhong2";
            btnStab2.background.spriteName = "button-xuanzhong2";
            curStab = 0;
            RankControl.Instance.first_num = 1;
            BeautyModel.Instance.rankListVo.Clear();
            if (BeautyModel.Instance.isEndVote)
                RankModel.Instance.GetRankList(6 + curState + curRankTab);
            else
                RankModel.Instance.GetRankList(6 + curState);     
        }
    }

    private void ClickBtnSignUp(GameObject go)
    {
        // Hands the current tab to the model before the sign-up view opens.
        BeautyModel.Instance.curTab = curTab;
        BeautySignView.Instance.OpenView();
    }
    private void ClickBtnMyRank(GameObject go)
    {
        BeautyFansView.Instance.OpenView();
    }

    /// <summary>
    /// Refetches vote info for the current tab index.
    /// </summary>
    private void ClickBtnReset(GameObject go)
    {
        BeautyModel.Instance.GetBeautyInfo((byte)curTab);
    }

    private void ClickBtnSearch(GameObject go)
    {
        BeautySearchView.Instance.OpenView();
    }
    private void ClickBtnDesc(GameObject go)
    {
        BeautyDescView.Instance.OpenView();
    }
    private void ClickBtnFlower(GameObject go)
    {
        FlowerBuyView.Instance.OpenSendView(go == btnFlower1.gameObject);
    }

    
    private void ClickbtnSelectTab(GameObject go)
    {
        goGetTabBtns.SetActive(true);
    }

    private void ClickbtnPreRank(GameObject go)
    {
        curRankTab = 0;
        SelectRankTab();
    }

    private void ClickbtnFinalRank(GameObject go)
    {
        curRankTab = 2;
        SelectRankTab();
    }

    /// <summary>
    /// During the cooldown it only shows the remaining time, with the same minute/second split as
    /// UpdateState. After the cooldown, confirming stores the current server second as the new
    /// share time, closes this view, shows chat and sends the card.
    /// </summary>
    private void ClickbtnChatShare(GameObject go)
    {
        bool flag = BeautyModel.Instance.CheckChatShareCD();
        if (!flag) //如果CD中
        {
            ulong sec = BeautyModel.Instance.GetChatShareRemainTime();
            if (sec >= 60)
                NotifyView.Instance.ShowMiddleAutoClose(string.Format(TLanguage.GetContent(241205), sec/60), 2.0f);
            else
                NotifyView.Instance.ShowMiddleAutoClose(string.Format(TLanguage.GetContent(241206), sec), 2.0f);
        }
        else    //如果CD已结束
        {
            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(241208), ConfirmBtnType.Sure, () =>
                {
                    SettingCfg.cacheChatShareTime = (World.serverTick / 1000).ToString();
                    NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241207), 2.0f);
                    CloseView();
                    ChatManager.Instance.ShowOrHideView(true);
                    ChatManager.Instance.HalfScreenSendCard(World.pid, BeautyModel.Instance.flowerReceive);
                });
        }
    }

    private void ClickCloseSelectTab(GameObject go)
    {
        goGetTabBtns.SetActive(false);
    }

    private void ClickBtnClose(GameObject go)
    {
        CloseView();
    }
    #endregion
}

/// <summary>
/// Wraps one cloned vote slot. It shows either candidate info or an empty placeholder, and routes
/// its gift and profile buttons using the candidate stored by SetData.
/// </summary>
public class BeautyVoteItem : ItemView
{
    private HeadItem headItem;
    private GameObject goInfo;
    private GameObject goEmpty;
    private UILabel lblID;
    private UILabel lblName;
    private UILabel lblRose;
    private UISprite spHead;
    private UITexture texHead;
    private UISprite spHeadGarland;
    private Button btnPersonCenter;
    private Button btnGift1;
    private Button btnGift2;

    public BeautyData vdata;
    public BeautyVoteItem(GameObject go)
    {
        // Clones the template under the same parent at the template's position with unit scale, so
        // each slot starts where the template sits until UpdateList moves it.
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        goInfo = FindTransform("GoInfo").gameObject;
        goEmpty = FindTransform("GoEmpty").gameObject;        
        lblID = this.FindComponent<UILabel>("LblID");
        lblName = this.FindComponent<UILabel>("LblName");
        lblRose = this.FindComponent<UILabel>("LblRose");
        spHead = this.FindComponent<UISprite>("SpHead");
        texHead = this.FindComponent<UITexture>("HeadTex");
        btnGift1 = this.FindComponent<Button>("btnGift1");
        btnGift2 = this.FindComponent<Button>("btnGift2");
        spHeadGarland = this.FindComponent<UISprite>("HeadGarland");
        btnPersonCenter = this.FindComponent<Button>("BtnPersonCenter");
        btnGift1.onClick = ClickGift1;
        btnGift2.onClick = ClickGift2;
        btnPersonCenter.onClick = ClickPersonCenter;        
        headItem = new HeadItem(spHead, texHead);
    }
    /// <summary>
    /// Stores the candidate for later clicks and head/VIP lookups. Gift buttons are hidden on the
    /// player's own entry.
    /// </summary>
    public void SetData(BeautyData data)
    {
        vdata = data;
        goInfo.SetActive(true);
        goEmpty.SetActive(false);
        lblName.text = data.name;
        lblID.text = data.id.ToString();
        lblRose.text = data.flowers.ToString();
        btnGift1.SetActive(vdata.id != World.pid);
        btnGift2.SetActive(vdata.id != World.pid);
    }
    public void SetFlowers(uint flowers)
    {
        lblRose.text = flowers.ToString();
    }
    /// <summary>
    /// Skipped for slots that never received data, as is SetHead.
    /// </summary>
    public void SetVIPName()
    {
        if (vdata == null)
            return;
        PersonCenterModule.Instance.SetVIPName(vdata.id, lblName, 1);
        PersonCenterModule.Instance.SetVIPGarland(vdata.id, spHeadGarland);
    }
    /// <summary>
    /// Shows the placeholder but keeps any previous vdata, so later head, VIP and flower lookups
    /// still see the old candidate.
    /// </summary>
    public void SetDefault()
    {
        goInfo.SetActive(false);
        goEmpty.SetActive(true);
    }
    /// <summary>
    /// The passed URL is ignored for the local player, whose profile head URL is used instead.
    /// </summary>
    public void SetHead(string headUrl)
    {
        if (vdata == null)
            return;
        if (World.pid == vdata.id)
            headItem.SetData(vdata.id, PersonCenterModule.Instance.myPcData.headUrl);
        else
            headItem.SetData(vdata.id, headUrl);
    }
    #region  鲜花事件
    /// <summary>
    /// Sends a flower only after the player confirms the prompt.
    /// </summary>
    private void ClickGift1(GameObject go)
    {
        ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(241176), ConfirmBtnType.Sure,()=>
        {
            BeautyModel.Instance.SendFlower(vdata.id, 1, 1);
        });            
    }
    /// <summary>
    /// If the player holds at least the configured number of flowers, it opens the gift view to
    /// pick an amount; otherwise it sends directly with arguments 0 and 1.
    /// </summary>
    private void ClickGift2(GameObject go)
    {
        if (BeautyModel.Instance.flower >= TGlobalParam.GetInt("beauty_contest_flower_nubchoose"))
            FlowerBuyView.Instance.OpenGiftView(vdata.id);   
        else
            BeautyModel.Instance.SendFlower(vdata.id, 0, 1);            
    }
    private void ClickPersonCenter(GameObject go)
    {
        PersonCenterModule.Instance.OpenCenterView(vdata.id);
    }
    #endregion
}
