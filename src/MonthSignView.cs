/*
 * A full-screen sign-in panel with three tabs: a monthly day calendar with sign-in and milestone
 * reward boxes, a wake list, and a back-reward list. Init finds every child by name, wires the
 * click handlers, hides the sub-panels and popups, and opens the Sign tab. All displayed numbers
 * are read from the MonthSignModel singleton, and every request goes through MonthSignControl. The
 * Wake and Back tabs only send a request when chosen; their contents are drawn later by the public
 * refresh methods near the end, which this class does not call itself. A few fields carry state
 * from a popup to its buttons: selectDay, curBox, curTipType and curCFPid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;
using Com.Game;
using Com.SDK;
using DORVOZA.Common;


public class MonthSignView : BaseView<MonthSignView>
{
    public override string prefabName
    {
        get { return "MonthSignView"; }
    }
    public override bool isFullUI
    {
        get { return true;}
    }
    public override bool isNeedShowBg
    {
        get { return true; }
    }
    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    /// <summary>
    /// Chooses which panel SwitchTabView shows. Init also casts it to int and uses it as the index
    /// of the pressed tab button.
    /// </summary>
    private SignViewTab curTab = SignViewTab.Sign;

     /// <summary>
     /// Pool of calendar cells. It only grows; cells past the month's day count are hidden, not
     /// destroyed.
     /// </summary>
     private List<DaySignItem> m_listDay = new List<DaySignItem>();
    /// <summary>
    /// Calendar columns. Cell index i sits at column i % 7 and row i / 7.
    /// </summary>
    private const int COL_NUM = 7;
    /// <summary>
    /// One-based day that the sign button and the balloon confirm act on. SelectDay sets it, and
    /// each calendar rebuild resets it to the model's current day.
    /// </summary>
    private int selectDay = 1;
    /// <summary>
    /// Box id after the even-month shift, so 1 to 3 or 4 to 6. ShowBoxReward sets it and
    /// ClickTipKnow claims it.
    /// </summary>
    private int curBox = 1;

    /// <summary>
    /// Columns of the wake grid; index i goes to column i % 4, row i / 4.
    /// </summary>
    private const int COL_NUM_WAKE = 4;
    private List<WakePlanItem> m_listWake = new List<WakePlanItem>();
    /// <summary>
    /// Fixed three items taken from the scene in Init. Unlike the two other lists, it is never
    /// filled from a template.
    /// </summary>
    private List<WakePlanItem> m_listBack = new List<WakePlanItem>();
    /// <summary>
    /// Player id shown in the friend-confirm popup. It stays 0 until ShowConfirmFriendView runs,
    /// and ClickHead and OnClickCFSure both read it.
    /// </summary>
    private ulong curCFPid = 0;

    private Button m_btnSignTab;
    private Button m_btnWakeTab;
    private Button m_btnBackTab;
    private TwoStatusTabBtnList m_twotabList;
    private GameObject m_goSignTabMark;
    private GameObject m_goWakeTabMark;
    private GameObject m_goBackTabMark;
    private GameObject m_goMonthSign;
    private UILabel m_lbllTitle;
    private UILabel m_lblUnSignCount;
    private UILabel m_lblContinueCount;
    private Button m_btnSignIn;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private Transform m_trItemRoot;
    private UILabel m_lblManthCount;
    private Button m_btnRewardBox0;
    private Button m_btnRewardBox1;
    private Button m_btnRewardBox2;
    private UILabel m_lblRewardDesc0;
    private UILabel m_lblRewardDesc1;
    private UILabel m_lblRewardDesc2;
    private UISprite m_lblRewardBg0;
    private UISprite m_lblRewardBg1;
    private UISprite m_lblRewardBg2;
    private GameObject m_goBoxLight0;
    private GameObject m_goBoxLight1;
    private GameObject m_goBoxLight2;
    private UILabel m_lblNormalNum;
    private UISprite m_spNormalIcon;
    private UILabel m_lblVipNum;
    private UISprite m_spVipIcon;
    private GameObject m_goRewardTip;
    private Button m_btnKnow;
    private UILabel m_lblTipDesc;
    private GameObject m_goReward0;
    private UILabel m_lblRewardNum0;
    private UISprite m_spRewardIcon0;
    private UITexture m_texSnake0;
    private GameObject m_goReward1;
    private UILabel m_lblRewardNum1;
    private UISprite m_spRewardIcon1;
    private UITexture m_texSnake1;
    /// <summary>
    /// Set by ShowRewardTipBtn. ClickTipKnow reads it to decide what closing the tip should
    /// trigger.
    /// </summary>
    private RewardTipType curTipType;
    private GameObject m_goConfirm;
    private UILabel m_lblConfirmText;
    private UILabel m_lblHaveBall;
    private Button m_btnSure;
    private Button m_btnCancel;
    private GameObject m_goWakePlan;
    private UILabel m_lblMyPid;
    private Button m_btnShare;
    private UIScrollView scrollViewWake;
    private GameObject itemCloneWake;
    private Transform m_trItemRootWake;
    private GameObject m_goBack;
    private Button m_btnSubmit;
    private UIInput m_inputFriendId;
    private GameObject m_goConfirmFriend;
    private UISprite m_spCFSex;
    private UILabel m_lblCFName;
    private UISprite m_spCFHead;
    private UITexture m_texCFHead;
    private HeadItem m_HeadItem;
    private Button m_btnHead;
    private Button m_btnCFSure;
    private Button m_btnCFCancel;

    /// <summary>
    /// Every lookup below is by child name. The popups and extra panels are hidden here so that
    /// only SwitchTabView decides what is visible.
    /// </summary>
    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        //签到
        m_goMonthSign = FindTransform("GoMonthSign").gameObject;
        //唤醒
        m_goWakePlan = FindTransform("GoWakePlan").gameObject;
        m_goWakePlan.SetActive(false);
        //回归
        m_goBack = FindTransform("GoBackReward").gameObject;
        m_goBack.SetActive(false);


        m_btnSignTab = FindComponent<Button>("BtnSignTab");
        m_btnSignTab.onClick = ClickSignTab;
        m_btnSignTab.label.text = TLanguage.GetContent(240876);

        m_btnWakeTab = FindComponent<Button>("BtnWakeTab");
        m_btnWakeTab.onClick = ClickWakeTab;
        m_btnWakeTab.label.text = TLanguage.GetContent(240877);
        // The Wake and Back tab buttons start hidden. UpdateShowViewStatus shows them on open,
        // according to the model's flags.
        m_btnWakeTab.SetActive(false);

        m_btnBackTab = FindComponent<Button>("BtnBackTab");
        m_btnBackTab.onClick = ClickBackTab;
        m_btnBackTab.label.text = TLanguage.GetContent(240878);
        m_btnBackTab.SetActive(false);

        m_twotabList = FindComponent<TwoStatusTabBtnList>("GoTabs");
        m_goSignTabMark = FindTransform("ImgSignTabMark").gameObject;
        m_goWakeTabMark = FindTransform("ImgWakeTabMark").gameObject;
        m_goBackTabMark = FindTransform("ImgBackTabMark").gameObject;


        m_btnSignIn = FindComponent<Button>("BtnSignIn");
        m_btnSignIn.onClick = ClickSignIn;
        m_btnSignIn.label.text = TLanguage.GetContent(240478);

        m_lbllTitle = FindComponent<UILabel>("LblMonth");
        m_lblUnSignCount = FindComponent<UILabel>("LblUnSignCount");
        m_lblContinueCount = FindComponent<UILabel>("LblSignCount");

        m_trItemRoot = FindTransform("ListRoot");
        itemClone = FindTransform("DaySignItem").gameObject;
        scrollView = FindComponent<UIScrollView>("DayList");
        // The template stays inactive. Only its clones made in UpdateDayList are switched on.
        itemClone.SetActive(false);

        m_lblManthCount = FindComponent<UILabel>("LblMonthCount");
        m_btnRewardBox0 = FindComponent<Button>("GoRewardItem0");
        m_btnRewardBox1 = FindComponent<Button>("GoRewardItem1");
        m_btnRewardBox2 = FindComponent<Button>("GoRewardItem2");
        m_lblRewardDesc0 = FindComponent<UILabel>("RewardItemDesc0");
        m_lblRewardDesc1 = FindComponent<UILabel>("RewardItemDesc1");
        m_lblRewardDesc2 = FindComponent<UILabel>("RewardItemDesc2");
        m_lblRewardBg0 = FindComponent<UISprite>("RewardItemBg0");
        m_lblRewardBg1 = FindComponent<UISprite>("RewardItemBg1");
        m_lblRewardBg2 = FindComponent<UISprite>("RewardItemBg2");
        m_goBoxLight0 = FindTransform("boxLight0").gameObject;
        m_goBoxLight1 = FindTransform("boxLight1").gameObject;
        m_goBoxLight2 = FindTransform("boxLight2").gameObject;
        m_btnRewardBox0.onClick = ClickBox0;
        m_btnRewardBox1.onClick = ClickBox1;
        m_btnRewardBox2.onClick = ClickBox2;


        m_lblNormalNum = FindComponent<UILabel>("LblSignNormalNum");
        m_spNormalIcon = FindComponent<UISprite>("ImgSignNormal");
        m_lblVipNum = FindComponent<UILabel>("LblSignNormalNum1");
        m_spVipIcon = FindComponent<UISprite>("ImgSignNormal1");

        m_goRewardTip = FindTransform("GoRewardTip").gameObject;
        m_goRewardTip.SetActive(false);
        m_btnKnow = FindComponent<Button>("BtnKnow");
        m_btnKnow.onClick = ClickTipKnow;
        m_btnKnow.label.text = TLanguage.GetContent(240215);
        m_lblTipDesc = FindComponent<UILabel>("LblTipText");
        m_goReward0 = FindTransform("GoReward0").gameObject;
        m_lblRewardNum0 = FindComponent<UILabel>("RewardText0");
        m_spRewardIcon0 = FindComponent<UISprite>("RewardIcon0");
        m_texSnake0 = FindComponent<UITexture>("RewardTex0");
        m_goReward1 = FindTransform("GoReward1").gameObject;
        m_lblRewardNum1 = FindComponent<UILabel>("RewardText1");
        m_spRewardIcon1 = FindComponent<UISprite>("RewardIcon1");
        m_texSnake1 = FindComponent<UITexture>("RewardTex1");

        m_goConfirm = FindTransform("GoConfirm").gameObject;
        m_goConfirm.SetActive(false);
        m_lblConfirmText = FindComponent<UILabel>("LblConfirmText");
        m_lblHaveBall = FindComponent<UILabel>("LblHaveBall");
        m_btnSure = FindComponent<Button>("BtnSure");
        m_btnSure.onClick = OnClickSure;
        m_btnSure.label.text = TLanguage.GetContent(230402);
        m_btnCancel = FindComponent<Button>("BtnCancel");
        m_btnCancel.onClick = OnClickCancel;
        m_btnCancel.label.text = TLanguage.GetContent(230403);

        m_lblMyPid = FindComponent<UILabel>("LblMyPid");
        m_btnShare = FindComponent<Button>("BtnShare");
        m_btnShare.label.text = TLanguage.GetContent(230307);
        m_btnShare.onClick = ClickShare;

        m_trItemRootWake = FindTransform("WakeListRoot");
        itemCloneWake = FindTransform("WakeItem").gameObject;
        scrollViewWake = FindComponent<UIScrollView>("WakeList");
        itemCloneWake.SetActive(false);

        m_btnSubmit = FindComponent<Button>("BtnSubmit");
        m_btnSubmit.label.text = TLanguage.GetContent(240879);
        m_btnSubmit.onClick = ClickBtnSubmit;
        m_inputFriendId = FindComponent<UIInput>("inputFriendId");
        m_inputFriendId.defaultText = TLanguage.GetContent(240072);
        // The three back-reward items already exist in the scene as BackRewardItem0 to 2.
        // UpdateComeBackReward indexes backRewardList by the same positions.
        for (int i = 0;i < 3; ++i)
        {
            WakePlanItem item = new WakePlanItem(FindTransform("BackRewardItem" + i).gameObject);
            m_listBack.Add(item);
        }

        
        m_goConfirmFriend = FindTransform("GoConfirmFriend").gameObject;
        m_goConfirmFriend.SetActive(false);
        m_spCFSex = FindComponent<UISprite>("ImgSex");
        m_spCFHead = FindComponent<UISprite>("HeadFg");
        m_texCFHead = FindComponent<UITexture>("HeadFgTex");
        m_HeadItem = new HeadItem(m_spCFHead, m_texCFHead);
        FindComponent<Button>("IconHead").onClick = ClickHead;
        m_lblCFName = FindComponent<UILabel>("LblName");
        m_btnCFSure = FindComponent<Button>("BtnSureF");
        m_btnCFSure.onClick = OnClickCFSure;
        m_btnCFSure.label.text = TLanguage.GetContent(230402);
        m_btnCFCancel = FindComponent<Button>("BtnCancelF");
        m_btnCFCancel.onClick = OnClickCFCancel;
        m_btnCFCancel.label.text = TLanguage.GetContent(230403);

        FindComponent<UILabel>("LblWakeTitle").text = TLanguage.GetContent(240877);
        FindComponent<UILabel>("LblWakeDesc").text = TLanguage.GetContent(240880);
        FindComponent<UILabel>("LblBackTitle").text = TLanguage.GetContent(240878);
        FindComponent<UILabel>("LblBackDesc").text = TLanguage.GetContent(240881);
        FindComponent<UILabel>("LblConfirmFriend").text = TLanguage.GetContent(240882);



        // This must stay last: the Sign case of SwitchTabView fills the calendar, labels and
        // buttons that were found above.
        curTab = SignViewTab.Sign;
        SwitchTabView();
        m_twotabList.SetCurrentDownButton((int)curTab);
    }

    /// <summary>
    /// Clearing the wrapper lists means a later UpdateDayList or UpdateWakeList finds Count 0 and
    /// instantiates fresh items.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        m_listDay.Clear();
        m_listWake.Clear();
        m_listBack.Clear();
    }

    /// <summary>
    /// On every open, this refreshes the tab button visibility and the tab marks. It also previews
    /// the reward for the model's current day.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        UpdateShowViewStatus();
        UpdateTabMark();
        UpdateVipReward(Singleton<MonthSignModel>.Instance.curDay);
    }

    //-------------------------------------
    //页面切换
    //-------------------------------------

    //私有
    private void SwitchTabView()
    {
        // m_goMonthSign is only set in Init, so a call before loading returns here and touches
        // nothing.
        if (m_goMonthSign == null) return;
        switch (curTab)
        {
            // The Sign tab redraws straight from the model. The Wake and Back cases below only
            // send a request through MonthSignControl.
            case SignViewTab.Sign:
                m_goMonthSign.SetActive(true);
                m_goWakePlan.SetActive(false);
                m_goBack.SetActive(false);
                UpdateMonthSignView();
                break;
            case SignViewTab.Wake:
                m_goMonthSign.SetActive(false);
                m_goWakePlan.SetActive(true);
                m_goBack.SetActive(false);
                UpdateWakePlanView();
                break;
            case SignViewTab.Back:
                m_goMonthSign.SetActive(false);
                m_goWakePlan.SetActive(false);
                m_goBack.SetActive(true);
                UpdateBackRewardView();
                break;
            default:
                break;
        }
    }

    //公有
    public void UpdateView()
    {
        // Requests arriving while the view is closed or not yet loaded are dropped. The next open
        // redraws through Init or HanderAfterOpenView.
        if (!isOpened || !isLoaded) return;
        SwitchTabView();
    }

    //签到，更新签到界面显示
    public void UpdateMonthSignView()
    {
        // UpdateDayList ends in SelectDay, so the sign button and reward preview are also reset to
        // today here.
        UpdateDayList();
        UpdateBoxRewardView();
        m_lbllTitle.text = TLanguage.GetContent(240480, Singleton<MonthSignModel>.Instance.curYear, Singleton<MonthSignModel>.Instance.curMonth);
        m_lblUnSignCount.text = TLanguage.GetContent(240481, Singleton<MonthSignModel>.Instance.GetUnSignCount());
        m_lblContinueCount.text = TLanguage.GetContent(240482, Singleton<MonthSignModel>.Instance.continueSign);
    }

    //唤醒，更新唤醒界面
    public void UpdateWakePlanView()
    {
        // Shows the player's own id so it can be given to others. The list itself comes later,
        // through UpdateWakeList.
        m_lblMyPid.text = TLanguage.GetContent(240068, World.pid);
        Singleton<MonthSignControl>.Instance.GetWakeUpInfo();
    }

    //回归，更新回归界面
    public void UpdateBackRewardView()
    {
        Singleton<MonthSignControl>.Instance.GetComeBackInfo();
    }
   
    public void UpdateTabMark()
    {
        // Only the back mark is checked, because Init assigns all three marks together.
        if (m_goBackTabMark == null) return;
        m_goSignTabMark.SetActive(Singleton<MonthSignModel>.Instance.IsHaveSignReward());
        m_goWakeTabMark.SetActive(Singleton<MonthSignModel>.Instance.isShowWakeupMark);
        m_goBackTabMark.SetActive(Singleton<MonthSignModel>.Instance.isShowBackMark);
    }
    //--------------------------------------
    // 按钮事件
    //--------------------------------------
    private void ClickbtnClose(GameObject go)
    {
        CloseView(0f);
    }
    private void ClickSignTab(GameObject go)
    {
        curTab = SignViewTab.Sign;
        SwitchTabView();
    }
    private void ClickWakeTab(GameObject go)
    {
        curTab = SignViewTab.Wake;
        SwitchTabView();
    }
    private void ClickBackTab(GameObject go)
    {
        curTab = SignViewTab.Back;
        SwitchTabView();
    }
    /// <summary>
    /// Only two of the four statuses act. CanSign signs with mode 1, and LostSign leads to either a
    /// notice or the balloon-cost confirm. Signed and UnableSign do nothing.
    /// </summary>
    private void ClickSignIn(GameObject go)
    {
        DaySignStatus dds = Singleton<MonthSignModel>.Instance.GetDaySignStatus(selectDay);
        if (DaySignStatus.CanSign == dds)
            Singleton<MonthSignControl>.Instance.SignIn(1, selectDay);
        else if (DaySignStatus.LostSign == dds)
        {
            // && binds tighter than ||. The notice is shown if IsIOSEnable is true, or if the
            // device is not an iOS phone and the share channel must be hidden. Otherwise the
            // confirm popup opens.
            if (!World.isIosPhone && SDKManager.IsNeedHideShareChannel() || World.IsIOSEnable())
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240258, 2);
            else
                ShowConfirmView();
        }
    }
    /// <summary>
    /// The three box buttons pass 1, 2 and 3. ShowBoxReward adds 3 in even months.
    /// </summary>
    private void ClickBox0(GameObject go)
    {
        ShowBoxReward(1);
    }
    private void ClickBox1(GameObject go)
    {
        ShowBoxReward(2);
    }
    private void ClickBox2(GameObject go)
    {
        ShowBoxReward(3);
    }

    /// <summary>
    /// Always hides the tip first. SignGet re-requests the sign info, and BoxGet claims curBox.
    /// BoxGeted and BoxShow only close it.
    /// </summary>
    private void ClickTipKnow(GameObject go)
    {
        ShowRewardTip(false);
        switch (curTipType)
        {
            case RewardTipType.SignGet:
                Singleton<MonthSignControl>.Instance.GetSignInfo();
                break;
            case RewardTipType.BoxGet:
                Singleton<MonthSignControl>.Instance.GetBoxReward(curBox);
                break;
        }
    }
    /// <summary>
    /// The balloon balance is checked again here, since the confirm may have stayed open while it
    /// changed. If enough, this signs the past day with mode 2. Example: sign_balloon 5 and
    /// AllBalls 3 leads to the share prompt instead.
    /// </summary>
    private void OnClickSure(GameObject go)
    {
        m_goConfirm.SetActive(false);
        int num = TGlobalParam.GetInt("sign_balloon");
        if (Singleton<ChestModel>.Instance.AllBalls >= (ulong)num)
        {
            Singleton<MonthSignControl>.Instance.SignIn(2, selectDay);
        }
        else
        {
            Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240015),
             ConfirmBtnType.Share, () =>{
                 Singleton<ShareView>.Instance.OpenView();
             }, 
             ConfirmBtnType.Cancel, null, true);
        }
    }
    private void OnClickCancel(GameObject go)
    {
        m_goConfirm.SetActive(false);
    }

    /// <summary>
    /// Records share log data with arguments 4 and 0 before opening the SDK share with localized
    /// texts and the local logo path.
    /// </summary>
    private void ClickShare(GameObject go)
    {
        Singleton<LoginModel>.Instance.SetShareLogData(4, 0);
        SDKManager.sdkShare(TLanguage.GetContent(240944), TLanguage.GetContent(240945), TLanguage.GetContent(240943), PersonCenterModule.LOGO_LOCAL_PATH);
    }

    /// <summary>
    /// Nothing happens if a recall pid is already stored or the field is empty. ulong.TryParse
    /// rejects signs, letters and values over ulong's range, so "-5" shows notice 240919. The
    /// player's own id shows 240918. A valid id only requests simple info; the confirm popup is
    /// opened by ShowConfirmFriendView.
    /// </summary>
    private void ClickBtnSubmit(GameObject go)
    {
        if (Singleton<MonthSignModel>.Instance.recallPid != 0) return;
        if (string.IsNullOrEmpty(m_inputFriendId.value)) return;
        ulong pid = 0;
        if (!ulong.TryParse(m_inputFriendId.value, out pid))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240919), 2f);
            return;
        }
        if (pid == World.pid)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240918), 2f);
            return;
        }

        Singleton<PersonCenterModule>.Instance.GetPersonSimpleInfo(pid, 1);
    }

    /// <summary>
    /// Opens the info view for the player in the friend-confirm popup, whose id was stored in
    /// curCFPid.
    /// </summary>
    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curCFPid, false);
    }

    /// <summary>
    /// Submits the stored curCFPid and then closes the popup. Cancel only closes it.
    /// </summary>
    private void OnClickCFSure(GameObject go)
    {
        Singleton<MonthSignControl>.Instance.SubmitRecallPlayer(curCFPid);
        m_goConfirmFriend.SetActive(false); 
    }
    private void OnClickCFCancel(GameObject go)
    {
        m_goConfirmFriend.SetActive(false);
    }

    //--------------------
    //签到列表
    //--------------------
    public void UpdateDayList()
    {
        int daysCount = Singleton<MonthSignModel>.Instance.daysCount;
        int width = 85;
        int height = -85;

        DaySignItem item;
        for (int i = 0; i < daysCount; ++i)
        {
            if (i >= m_listDay.Count)
            {
                int x = i % COL_NUM;
                int y = i / COL_NUM;
                GameObject go = GameObject.Instantiate(itemClone) as GameObject;
                go.SetActive(true);
                go.transform.parent = m_trItemRoot;
                go.transform.localPosition = new Vector3(width * x, height * y, 0);
                go.transform.localScale = Vector3.one;

                item = new DaySignItem(go);
                m_listDay.Add(item);
            }
            item = m_listDay[i];
            item.SetActive(true);
            item.SetData(i + 1);
        }
        // A shorter month hides the extra cells left over from a longer one.
        for (int j = daysCount; j < m_listDay.Count; ++j)
        {
            m_listDay[j].SetActive(false);
        }

        SelectDay(Singleton<MonthSignModel>.Instance.curDay);
        // Recomputes the scroll bounds for the current cells before snapping back to the start.
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Stores the day, moves the highlight on every cell, then redraws the sign button and the
    /// reward preview for that day.
    /// </summary>
    public void SelectDay(int day)
    {
        selectDay = day;
        for (int i = 0; i < m_listDay.Count; ++i)
        {
            m_listDay[i].UpdateSelect(day);
        }
        UpdateSignInStatus();
        UpdateVipReward(day);
    }

    /// <summary>
    /// Sets the button's enabled state, sprite and label from the selected day's status. LostSign
    /// stays enabled but uses the same label as Signed, which leads to the balloon confirm in
    /// ClickSignIn.
    /// </summary>
    public void UpdateSignInStatus()
    {
        //签到按钮状态
        switch (Singleton<MonthSignModel>.Instance.GetDaySignStatus(selectDay))
        {
            case DaySignStatus.CanSign:
                m_btnSignIn.isEnabled = true;
                m_btnSignIn.background.spriteName = "button-yaoqinghaoyou";
                m_btnSignIn.label.text = TLanguage.GetContent(240478);
                break;
            case DaySignStatus.Signed:
                m_btnSignIn.isEnabled = false;
                m_btnSignIn.background.spriteName = "panel-tongyongdi";
                m_btnSignIn.label.text = TLanguage.GetContent(240479);
                break;
            case DaySignStatus.LostSign:
                m_btnSignIn.isEnabled = true;
                m_btnSignIn.background.spriteName = "button-yaoqinghaoyou";
                m_btnSignIn.label.text = TLanguage.GetContent(240479);
                break;
            case DaySignStatus.UnableSign:
                m_btnSignIn.isEnabled = false;
                m_btnSignIn.background.spriteName = "panel-tongyongdi";
                m_btnSignIn.label.text = TLanguage.GetContent(240478);
                break;
            default:
                break;
        }
        // Today always shows label 240478, whatever its status. The enabled state and sprite set
        // above are kept.
        if (selectDay == Singleton<MonthSignModel>.Instance.curDay)
            m_btnSignIn.label.text = TLanguage.GetContent(240478);
    }
    /// <summary>
    /// Each box is highlighted once the signed count reaches 7, 14 or 28. Example: 10 signed days
    /// highlights only the first box. The text labels use the table's day count instead.
    /// </summary>
    public void UpdateBoxRewardView()
    {
        UpdateBox(m_lblRewardDesc0, m_goBoxLight0, m_btnRewardBox0.background, m_lblRewardBg0, 1, (Singleton<MonthSignModel>.Instance.alreadySignList.Count >= 7));
        UpdateBox(m_lblRewardDesc1, m_goBoxLight1, m_btnRewardBox1.background, m_lblRewardBg1, 2, (Singleton<MonthSignModel>.Instance.alreadySignList.Count >= 14));
        UpdateBox(m_lblRewardDesc2, m_goBoxLight2, m_btnRewardBox2.background, m_lblRewardBg2, 3, (Singleton<MonthSignModel>.Instance.alreadySignList.Count >= 28));
        m_lblManthCount.text = TLanguage.GetContent(240483, Singleton<MonthSignModel>.Instance.curMonth, Singleton<MonthSignModel>.Instance.alreadySignList.Count);
    }

    /// <summary>
    /// In even months, box ids shift by 3: box 2 in month 6 reads row 5 of TSignAccu. The light
    /// shows while the box can be claimed (BoxGet). A claimed box (BoxGeted) gets the "button-kong"
    /// sprite; any other status uses the table's image.
    /// </summary>
    public void UpdateBox(UILabel lblDesc, GameObject goLight, UISprite spBox, UISprite bg, int box, bool isDone)
    {
        if (Singleton<MonthSignModel>.Instance.curMonth % 2 == 0)
            box += 3;
        TSignAccu data = TData<TSignAccu>.GetData(box);
        lblDesc.text = TLanguage.GetContent(240483, Singleton<MonthSignModel>.Instance.curMonth, data.day);
        //宝箱
        RewardTipType boxStatus = Singleton<MonthSignModel>.Instance.GetBoxRewardStatus(box);
        goLight.SetActive(boxStatus == RewardTipType.BoxGet);
        bg.spriteName = isDone ? "panel-qiandaotianshuxuanzhong" : "panel-qiandaotianshu";
        if (boxStatus == RewardTipType.BoxGeted)
            spBox.spriteName = "button-kong";
        else
            spBox.spriteName = data.image;
    }
    /// <summary>
    /// The VIP amount is the normal amount times the vip_sign_reward parameter. Example: 3 and 2
    /// give "x3" and "x6". Reward type 1 uses one icon, and every other type uses the second icon
    /// for both rows.
    /// </summary>
    public void UpdateVipReward(int day)
    {
        m_lblNormalNum.text = "x" + TSign.GetRewardNum(day);
        m_lblVipNum.text = "x" + TSign.GetRewardNum(day) * TGlobalParam.GetInt("vip_sign_reward");
        if (TSign.GetRewardType(day) == 1)
        {
            m_spNormalIcon.spriteName = "panel-qiqiu";
            m_spVipIcon.spriteName = "panel-qiqiu";
        }
        else
        {
            m_spNormalIcon.spriteName = "icon-tangguo";
            m_spVipIcon.spriteName = "icon-tangguo";
        }
    }

    // --------------
    // 奖励提示及按钮
    // --------------
    public void ShowRewardTip(bool isShow)
    {
        // Guard for calls made before Init has found the tip panel.
        if (m_goRewardTip == null) return;
        m_goRewardTip.SetActive(isShow);
    }
    /// <summary>
    /// Stores the type for ClickTipKnow and sets the button's text. SignGet and BoxShow share label
    /// 240215.
    /// </summary>
    public void ShowRewardTipBtn(RewardTipType type)
    {
        curTipType = type;
        switch (type)
        {
            case RewardTipType.SignGet:
                m_btnKnow.label.text = TLanguage.GetContent(240215);
                break;
            case RewardTipType.BoxGet:
                m_btnKnow.label.text = TLanguage.GetContent(240484);
                break;
            case RewardTipType.BoxGeted:
                m_btnKnow.label.text = TLanguage.GetContent(240485);
                break;
            case RewardTipType.BoxShow:
                m_btnKnow.label.text = TLanguage.GetContent(240215);
                break;
        }
    }

    /// <summary>
    /// Shows only the first dictionary entry, because the loop breaks after one pass. An empty
    /// dictionary leaves the icon and number from the last tip. Key 1 picks one icon, and every
    /// other key picks the second.
    /// </summary>
    public void ShowDaySignReward(Dictionary<int, int> reward)
    {
        ShowRewardTipBtn(RewardTipType.SignGet);
        m_lblTipDesc.text = TLanguage.GetContent(240486);
        m_goReward0.transform.localPosition = Vector3.zero;
        m_goReward1.SetActive(false);
        NGUITools.SetActive(m_texSnake0, false);
        NGUITools.SetActive(m_spRewardIcon0, true);
        NGUITools.SetActive(m_texSnake0, false);
        foreach (var item in reward)
        {
            if (item.Key == 1)
                m_spRewardIcon0.spriteName = "panel-qiqiu";
            else
                m_spRewardIcon0.spriteName = "icon-tangguo";
            m_lblRewardNum0.text = "x" + item.Value;
            break;
        }
        ShowRewardTip(true);
    }
    /// <summary>
    /// Applies the same even-month shift as UpdateBox, so curBox matches what ClickTipKnow later
    /// claims. Only the first two reward entries fill slots. With more than one entry, the first
    /// slot moves to x = -80 and the second is shown; with one, the first is centred.
    /// </summary>
    public void ShowBoxReward(int box)
    {
        curBox = box;
        if (Singleton<MonthSignModel>.Instance.curMonth % 2 == 0)
            curBox += 3;
        ShowRewardTipBtn(Singleton<MonthSignModel>.Instance.GetBoxRewardStatus(curBox));
        TSignAccu data = TData<TSignAccu>.GetData(curBox);
        m_lblTipDesc.text = TLanguage.GetContent(240483, Singleton<MonthSignModel>.Instance.curMonth, data.day);
        int i = 1;
        foreach (var item in data.reward)
        {
            if (i == 1)
                SetRewardView(m_spRewardIcon0, m_lblRewardNum0, m_texSnake0, item.Key, item.Value);
            else if (i == 2)
                SetRewardView(m_spRewardIcon1, m_lblRewardNum1, m_texSnake1, item.Key, item.Value);
 
            ++i;
        }

        if (data.reward.Count > 1)
        {
            m_goReward0.transform.localPosition = new Vector3(-80, 0, 0);
            m_goReward1.SetActive(true);
        }
        else 
        {
            m_goReward0.transform.localPosition = Vector3.zero;
            m_goReward1.SetActive(false);
        }
        ShowRewardTip(true);
    }
    /// <summary>
    /// Types 1 and 2 show an icon with "x" and the amount. Any other type treats value as a TPlayer
    /// row id and shows that row's picture and name with "x1". The texture is cleared first so a
    /// previous picture is not shown while the new one loads.
    /// </summary>
    public void SetRewardView(UISprite icon, UILabel lblNum, UITexture tex, int type, int value)
    {
        tex.mainTexture = null;
        if (type == 1)
        {
            icon.SetActive(true);
            NGUITools.SetActive(tex, false);
            icon.spriteName = "panel-qiqiu";
            lblNum.text = "x" + value;
        }
        else if (type == 2)
        {
            icon.SetActive(true);
            NGUITools.SetActive(tex, false);
            icon.spriteName = "icon-tangguo";
            lblNum.text = "x" + value;
        }

        else
        {
            icon.SetActive(false);
            NGUITools.SetActive(tex, true);
            TPlayer data = TData<TPlayer>.GetData(value);
            // With asset bundles the texture arrives in a callback, possibly after this method
            // returns. Otherwise it loads at once from the head image path built with data.body.
            if (AppStart.UseAssetbundle)
            {
                 AssetManager.Instance.LoadAsset<Texture>(data.body,
                    delegate(Texture texTmp) { tex.mainTexture = texTmp; }
                );
            }    
            else
            {
                Texture texTmp = ResManager.Instance.Load(string.Format( "AssetBundle/Image/head/{0}", data.body), typeof(Texture)) as Texture;
                tex.mainTexture = texTmp; 
            }
            
            lblNum.text = data.name + "x1";
        }
    }
    /// <summary>
    /// Shows the sign_balloon cost and the current balance. A balance below the cost is wrapped in
    /// an NGUI colour tag, closed by [-]. OnClickSure checks the balance again when confirmed.
    /// </summary>
    public void ShowConfirmView()
    {
        int num = TGlobalParam.GetInt("sign_balloon");
        m_lblConfirmText.text = TLanguage.GetContent(240487,num);
        string str = "";
        if (Singleton<ChestModel>.Instance.AllBalls >= (ulong)num)
            str  = Singleton<ChestModel>.Instance.AllBalls.ToString();
        else
            str =  "[ff4e00]" + Singleton<ChestModel>.Instance.AllBalls +"[-]";
        m_lblHaveBall.text = TLanguage.GetContent(240488, str);
        m_goConfirm.SetActive(true);
    }

    //--------------------
    //唤醒计划领取列表
    //--------------------
    public void UpdateWakeList()
    {
        int wakeCount = Singleton<MonthSignModel>.Instance.recallRewardList.Count;
        int width = 240;
        int height = -270;

        WakePlanItem item;
        for (int i = 0; i < wakeCount; ++i)
        {
            if (i >= m_listWake.Count){
                int x = i % COL_NUM_WAKE;
                int y = i / COL_NUM_WAKE;
                GameObject go = GameObject.Instantiate(itemCloneWake) as GameObject;
                go.SetActive(true);
                go.transform.parent = m_trItemRootWake;
                go.transform.localPosition = new Vector3(width * x, height * y, 0);
                go.transform.localScale = Vector3.one;

                item = new WakePlanItem(go);
                m_listWake.Add(item);
            }
            item = m_listWake[i];
            item.SetActive(true);
            item.SetData(Singleton<MonthSignModel>.Instance.recallRewardList[i]);
        }
        scrollViewWake.UpdatePosition();
        scrollViewWake.ResetPosition();
    }

    /// <summary>
    /// m_btnBackTab is null before Init, so calls arriving earlier do nothing. Otherwise it shows
    /// each tab button from the model's flags.
    /// </summary>
    public void UpdateShowViewStatus()
    {
        if (m_btnBackTab == null) return;
        m_btnBackTab.SetActive(Singleton<MonthSignModel>.Instance.isShowBackView);
        m_btnWakeTab.SetActive(Singleton<MonthSignModel>.Instance.isShowWakeupView);
    }

    /// <summary>
    /// Loops over the three scene items and reads backRewardList by the same index, so that list
    /// needs at least three entries.
    /// </summary>
    public void UpdateComeBackReward()
    {
        for (int i = 0; i < m_listBack.Count; ++i )
        {
             m_listBack[i].SetData(Singleton<MonthSignModel>.Instance.backRewardList[i]);
        }
    }

    /// <summary>
    /// A stored recall pid switches the button to label 240485 with a grey-named sprite.
    /// ClickBtnSubmit returns early in the same case, so the button does nothing then.
    /// </summary>
    public void UpdateSubmitStatus()
    {
        if (m_btnSubmit == null) return;
        if (Singleton<MonthSignModel>.Instance.recallPid != 0)
        { 
            m_btnSubmit.label.text = TLanguage.GetContent(240485);
            m_btnSubmit.background.spriteName = "button-hui";     
        }
        else 
        { 
            m_btnSubmit.label.text = TLanguage.GetContent(240879);
            m_btnSubmit.background.spriteName = "button-siliao";     
        }
    }

    /// <summary>
    /// Opens the popup and keeps the pid for the confirm and head buttons. Sex 1 shows the boy
    /// icon, and any other value shows the girl icon.
    /// </summary>
    public void ShowConfirmFriendView(ulong pid, string name, int sex)
    { 
        if (m_goConfirmFriend == null) return;
        m_goConfirmFriend.SetActive(true);
        curCFPid = pid;
        m_lblCFName.text = name;
        if (sex == 1)
            m_spCFSex.spriteName = "icon_boy";
        else
             m_spCFSex.spriteName = "icon_girl";
        
    }
}
