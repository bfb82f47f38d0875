/*
 * Drives the post-fight ranking screen. It shows one FightRankItem row per entry in
 * FightModel.listFightRank, or a team or enemy subset chosen by the tab, plus a separate row for
 * the local player, a flower count, and in team mode a replay button with a countdown. Rows are
 * cloned from a hidden template on demand and reused, and surplus rows are hidden rather than
 * destroyed. Init wires buttons and listeners for VIP names, reports and likes, and Destory
 * removes those listeners. After the view opens, buttons, list, own row and flowers are refreshed
 * in that order. One isShowReport flag decides whether rows show report or like controls, and
 * every tab switch reapplies it.
 */
using Com.Game;
using Com.Game.Data;
using Com.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class FightRankView : BaseView<FightRankView> {
    public override string prefabName { get { return "FightRankView"; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    #region 成员变量
    /// <summary>
    /// Rows in display order. Row i sits at itemStartY - itemHight * i. The list grows on demand
    /// and is cleared only in Destory.
    /// </summary>
    private List<FightRankItem> itemList = new List<FightRankItem>();
    /// <summary>
    /// Vertical spacing between rows, e.g. row 3 is placed 255 units below the template position.
    /// </summary>
    private float itemHight = 85f;

    private Button m_btnClose;
    private Button m_btnShare;
    private Button m_btnAgain;
    private Button m_btnReportTitle;
    private Button m_btnLikeTitle;

    private FightRankItem myRankItem;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private UILabel lblTitleGrade;
    private UILabel lblTitleKill;
    private UILabel lblTitleKillCandy;
    private UILabel lblTitleCandy;
    private Vector2 lblGradePos;
    private Vector2 lblKillPos;
    private GameObject goFlower;
    private UILabel lblFlower;
    private float itemStartX;
    private float itemStartY;
    private Button btnAll;
    private Button btnTeam;
    private Button btnEnemy;
    /// <summary>
    /// Selects the GetData filter: 0 for all players, 1 for your own team, 2 for the enemy.
    /// </summary>
    private int tab = 0;
    /// <summary>
    /// Indexed like tab, so entries must be added in the order All, Team, Enemy.
    /// </summary>
    private List<GameObject> highlights = new List<GameObject>();
    /// <summary>
    /// Cached from WatchManager in UpdateView. When true it hides the report title, share button
    /// and flowers.
    /// </summary>
    private bool isWatching;
    private bool isShowReport = false;


    //再来一局相关变量
    private uint timerAgain = uint.MaxValue;
    private int countCd = 5;//再来一局cd时间
    /// <summary>
    /// Becomes false when the countdown reaches zero, after which the replay button only shows a
    /// notice.
    /// </summary>
    private bool isCanAgain = true;//能不能再来一局
    #endregion
    #region 覆盖方法

    protected override void Init() {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;
        m_btnShare = FindComponent<Button>("BtnShare");
        m_btnShare.label.text = Com.Data.TLanguage.GetContent(240020);
        m_btnShare.onClick = OnClickShare;
        m_btnAgain = FindComponent<Button>("BtnAgain");
        m_btnAgain.label.text = Com.Data.TLanguage.GetContent(241075,string.Empty);
        m_btnAgain.onClick = OnClickAgain;
        // On iOS with iosVerify set, the share button starts hidden; UpdateViewAfterInit applies
        // the same rule again.
        CheckIOSEnable(m_btnShare);

        m_btnReportTitle= FindComponent<Button>("BtnTitleReport");
        m_btnReportTitle.label.text= Com.Data.TLanguage.GetContent(240989);
        m_btnReportTitle.onClick = OnClickReportTitle;
        m_btnLikeTitle = FindComponent<Button>("BtnTitleLike");
        m_btnLikeTitle.onClick = OnClickLikeTitle;

        itemParent = FindTransform("RankList");
        scrollView = FindComponent<UIScrollView>("RankList");
        itemClone = FindTransform("RankItem").gameObject;
        // The template stays inactive and is cloned for each row. Its position is the origin for
        // row 0.
        itemClone.SetActive(false);
        itemStartX = itemClone.transform.localPosition.x;
        itemStartY = itemClone.transform.localPosition.y;

        goFlower = FindTransform("GoFlower").gameObject;
        lblFlower = FindComponent<UILabel>("LblFlower");

        // Your own row is a fixed object in the prefab, not one of the cloned rows.
        myRankItem = new FightRankItem(FindTransform("MyItem").gameObject);

        FindComponent<UILabel>("LblTitleRank").text = Com.Data.TLanguage.GetContent(240073);
        FindComponent<UILabel>("LblTitleName").text = Com.Data.TLanguage.GetContent(240074);
        FindComponent<UILabel>("LblTitlePos").text = Com.Data.TLanguage.GetContent(240070);
        lblTitleGrade = FindComponent<UILabel>("LblTitleGrade");
        lblTitleGrade.text = Com.Data.TLanguage.GetContent(240075);
        lblTitleKillCandy = FindComponent<UILabel>("LblTitleKillCandy");
        lblTitleKill = FindComponent<UILabel>("LblTitleKill");
        lblTitleKill.text = Com.Data.TLanguage.GetContent(240147);
        lblTitleCandy = FindComponent<UILabel>("LblTitleCandy");
        lblTitleCandy.text = Com.Data.TLanguage.GetContent(240146);

        NGUITools.SetActive(lblTitleCandy, !Singleton<FightModel>.Instance.mode.Equals(FightMode.AI));

        // Stored so UpdateKillMode can swap the grade and kill titles to match the row labels.
        lblGradePos = lblTitleGrade.transform.localPosition;
        lblKillPos = lblTitleKill.transform.localPosition;

        // The tab buttons start hidden; UpdateButton shows All and Team in team mode.
        btnAll = FindComponent<Button>("BtnAll");
        btnAll.SetActive(false);
        btnEnemy = FindComponent<Button>("BtnEnemy");
        btnEnemy.SetActive(false);
        btnTeam = FindComponent<Button>("BtnTeam");
        btnTeam.SetActive(false);
        btnAll.onClick += delegate (GameObject go) {
            UpdateTab(0);
        };
        btnTeam.onClick += delegate (GameObject go) {
            UpdateTab(1);
        };
        btnEnemy.onClick += delegate (GameObject go) {
            UpdateTab(2);
        };

        // Each tab button needs a child named highlight; the order here fixes the tab indices.
        highlights.Add(btnAll.transform.FindChild("highlight").gameObject);
        highlights.Add(btnTeam.transform.FindChild("highlight").gameObject);
        highlights.Add(btnEnemy.transform.FindChild("highlight").gameObject);

        // Sets the highlights for tab 0. The list part returns early unless the view is already
        // opened and loaded.
        UpdateTab(0);
        // Each listener has a matching removal in Destory with the same method, so reopening the
        // view does not stack handlers.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
        EventDispatcher.AddEventListener<UInt64>(GameEvent.Report_Player, UpdateReportPlayer);
        EventDispatcher.AddEventListener<UInt64>(GameEvent.Update_Like, UpdateLike);

    }

    /// <summary>
    /// Clears the row and highlight lists so the next Init starts from empty lists and fresh
    /// lookups. It also resets the report mode and the replay state and stops the countdown.
    /// </summary>
    public override void Destory() {
        base.Destory();
        itemList.Clear();
        highlights.Clear();
        isShowReport = false;

        isCanAgain = true;
        TimerHeap.DelTimer(timerAgain);
        
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
        EventDispatcher.RemoveEventListener<UInt64>(GameEvent.Report_Player, UpdateReportPlayer);
        EventDispatcher.RemoveEventListener<UInt64>(GameEvent.Update_Like, UpdateLike);
    }

    /// <summary>
    /// Triggered by Receive_VIP_Name after the names requested in UpdateRankList arrive. It
    /// rewrites names on every row, hidden ones included, and on your own row.
    /// </summary>
    void UpdateVIPName()
    {
        foreach (var item in itemList)
        {
            item.SetName();
        }
        myRankItem.SetName();
    }

    void CheckIOSEnable(Button go)
    {
        if (World.isIosPhone && World.cfg.iosVerify)
            go.SetActive(false);
        else
            go.SetActive(true);
    }

    /// <summary>
    /// Refreshes with the isWatching value last cached by UpdateView.
    /// </summary>
    protected override void HanderAfterOpenView() {
        base.HanderAfterOpenView();
        UpdateViewAfterInit();
    }

    protected override void HanderBeforeCloseView() {
        base.HanderBeforeCloseView();

    }
    #endregion

    #region 界面元素事件
    /// <summary>
    /// The leave request goes out before the view closes.
    /// </summary>
    void ClickClose(GameObject go) {
        Singleton<FightControl>.Instance.Send1104_LeaveFight();
        CloseView();
    }

    /// <summary>
    /// isBreak becomes "1" when IsNewRecord accepts your length. isMvp becomes "1" when your kills
    /// beat the stored maxKill, e.g. 12 kills against a maxKill of 10. Both go to the share photo
    /// call with the screenshot path under persistentDataPath.
    /// </summary>
    void OnClickShare(GameObject go) {
        Singleton<LoginModel>.Instance.SetShareLogData(2, FightModeManager.GetSharePvpMode());
        string url = Application.persistentDataPath + "/" + SDKConst.SCREENSHOT_RANK;
        string isBreak = "0";
        string isMvp = "0";
        if (Singleton<FightModeManager>.Instance.IsNewRecord((int)(Singleton<FightModel>.Instance.myFightRank.lenght)))
            isBreak = "1";
        if(Singleton<FightModel>.Instance.myFightRank.killNum> Singleton<PersonCenterModule>.Instance.myPcData.maxKill)
            isMvp= "1";
        SDKManager.sdkMakeSharePhotoV3("exit_game_v3", PersonCenterModule.MAKEPHOTO_LOCAL_PATH, Singleton<FightModel>.Instance.myFightRank.lenght.ToString(), Singleton<FightModel>.Instance.myFightRank.killNum.ToString(), Singleton<PersonCenterModule>.Instance.myPcData.headUrl, Singleton<FightModel>.Instance.myFightRank.rank, "", "", url,isMvp,isBreak);
    }

    /// <summary>
    /// Once the countdown has expired, only notice 241076 appears. Otherwise the fight is left, the
    /// view closed, and a create-team-again request sent, in that order.
    /// </summary>
    void OnClickAgain(GameObject go)
    {
        if (!isCanAgain)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241076);
            return;
        }
        Singleton<FightControl>.Instance.Send1104_LeaveFight();
        CloseView();
        Singleton<TeamControl>.Instance.Send1714_CreateTeamAgain();
    }

    /// <summary>
    /// Report and like title buttons share one flag, which UpdateTab also reapplies to rows.
    /// </summary>
    void OnClickReportTitle(GameObject go)
    {
        isShowReport = true;
        ShowReportView(isShowReport);
    }

    void OnClickLikeTitle(GameObject go)
    {
        isShowReport = false;
        ShowReportView(isShowReport);
    }
    #endregion


    #region 逻辑相关
    /// <summary>
    /// isWatching is cached before the gameObject check, so it is current even when the view is not
    /// built yet.
    /// </summary>
    public void UpdateView() {
        isWatching = Singleton<WatchManager>.Instance.IsWatching;
        if (gameObject == null)
            return;


        UpdateViewAfterInit();
    }

    private void UpdateViewAfterInit() {
        UpdateButton();
        UpdateRankList();
        UpdateMyRank();
        UpdateMyFlower();
        // The report title is hidden while watching and in Match mode.
        m_btnReportTitle.gameObject.SetActive(!isWatching && Singleton<FightModel>.Instance.mode != FightMode.Match);


        if (World.isIosPhone && World.cfg.iosVerify)
            m_btnShare.SetActive(false);
        else
            m_btnShare.SetActive(!isWatching && !Com.SDK.SDKManager.IsNeedHideShareChannel());
    }

    /// <summary>
    /// Deleting the old timer first keeps repeated refreshes from running two countdowns at once.
    /// </summary>
    void UpdateButton() {
        TimerHeap.DelTimer(timerAgain);

        if ( Singleton<FightModel>.Instance.mode == FightMode.Team)
        {
            btnTeam.SetActive(true);
            btnAll.SetActive(true);

            m_btnAgain.SetActive(!Singleton<WatchManager>.Instance.IsWatching);

            // The countdown restarts from the groupteam_another_cd parameter on every refresh in
            // team mode, and replay is allowed again.
            countCd = Com.Data.TGlobalParam.GetInt("groupteam_another_cd");
            isCanAgain = true;
            timerAgain = TimerHeap.AddTimer(0u, 1000, TimerAgain);

        }
            
        else
        {
            btnTeam.SetActive(false);
            btnAll.SetActive(false);
            btnEnemy.SetActive(false);
            m_btnAgain.SetActive(false);

        }
    }


    /// <summary>
    /// Each tick shows the current count, then decrements it. With a start of 5 the label reads 5,
    /// 4, 3, 2, 1, then 0; on the tick that shows 0 the timer stops, the button sprite changes and
    /// replay is refused.
    /// </summary>
    void TimerAgain()
    {
        m_btnAgain.label.text= Com.Data.TLanguage.GetContent(241075, countCd);
        if (countCd > 0)
        {
            countCd--;
        }
        else
        {
            TimerHeap.DelTimer(timerAgain);
            m_btnAgain.background.spriteName = "panel-tongyongdi";
            isCanAgain = false;
        }
    }

    /// <summary>
    /// Does nothing unless the view is opened and loaded. Rows are created only when the list
    /// outgrows itemList, e.g. 10 entries with 6 existing rows clones rows 6 to 9.
    /// </summary>
    public void UpdateRankList() {
        if (!isOpened || !isLoaded)
            return;

        List<FightRankData> list = GetData();
        int count = list.Count;
        FightRankItem item;

        List<UInt64> pids = new List<UInt64>();
        for (int i = 0; i < count; i++) {
            if (i >= itemList.Count) {
                GameObject go = GameObject.Instantiate(itemClone) as GameObject;
                go.SetActive(true);

                go.transform.parent = this.itemParent;
                go.transform.localPosition = new Vector3(itemStartX, itemStartY - itemHight * i, 0);
                go.transform.localScale = Vector3.one;

                item = new FightRankItem(go);
                itemList.Add(item);
            }
            item = itemList[i];
            // The row is activated before SetData so the MVP icon's activeSelf below reflects the
            // new data.
            item.SetActive(true);
            item.SetData(list[i]);
            pids.Add(list[i].pid);
            if (item.GetMvp().activeSelf) {
                item.GetTwa().Replay(true);
                item.GetTws().Replay(true);
            }
        }

        // Must follow the loop, because UpdateKillMode indexes itemList up to the same count.
        UpdateKillMode();

        // Head URLs arrive asynchronously; the callback returns if the view is no longer open or
        // loaded. It applies a URL to any row whose pid is in the result.
        AssetManager.Instance.LoadHeadUrl(pids, (Dictionary<UInt64, string> url) => {
            if (!isOpened || !isLoaded)
                return;
            for (int i = 0; i < itemList.Count; i++) {
                if (url.ContainsKey(itemList[i].Pid))
                    itemList[i].SetHead(url[itemList[i].Pid]);
            }
        });
        // The answer comes back through Receive_VIP_Name, which UpdateVIPName handles.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids);
        // Rows beyond the current list are hidden, not removed, so a later longer list reuses
        // them.
        for (int i = count; i < itemList.Count; i++) {
            itemList[i].SetActive(false);
        }

        scrollView.UpdatePosition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Calls GetData again and relies on itemList having at least that many rows. The title swaps
    /// mirror the swaps SetKillMode makes on each row.
    /// </summary>
    void UpdateKillMode() {

        bool isKillMode = Singleton<MainView>.Instance.isKillMode;
        List<FightRankData> list = GetData();

        int count = list.Count;
        for (int i = 0; i < count; i++) {
            itemList[i].SetKillMode(isKillMode);
        }
        myRankItem.SetKillMode(isKillMode);
        if (isKillMode) {
            lblTitleGrade.transform.localPosition = lblKillPos;
            lblTitleKill.transform.localPosition = lblGradePos;
            lblTitleCandy.text = Com.Data.TLanguage.GetContent(240541);
            NGUITools.SetActive(lblTitleKillCandy, true);
        }
        else {
            lblTitleGrade.transform.localPosition = lblGradePos;
            lblTitleKill.transform.localPosition = lblKillPos;
            lblTitleCandy.text = Com.Data.TLanguage.GetContent(240146);
            NGUITools.SetActive(lblTitleKillCandy, false);
        }
        //组队不显示
        if (Singleton<FightModel>.Instance.mode == FightMode.Match) {
            NGUITools.SetActive(lblTitleCandy, false);
            NGUITools.SetActive(lblTitleKillCandy, false);
        }
        if (Singleton<FightModel>.Instance.mode.Equals(FightMode.AI)) {

            NGUITools.SetActive(lblTitleCandy, false);
            NGUITools.SetActive(lblTitleKillCandy, false);
        }
    }

    public void UpdateMyRank() {
        // In free view your own row is hidden and not refreshed.
        if (Singleton<WatchManager>.Instance.IsFreeView) {
            myRankItem.SetActive(false);
        }
        else {
            myRankItem.SetActive(true);
            myRankItem.SetData(Singleton<FightModel>.Instance.myFightRank);
            myRankItem.LoadAndSetHead();
        }
    }

    public void UpdateMyFlower() {
        uint flowerNum = Singleton<FightModel>.Instance.myFightRank.flowerNum;
        // The flower block shows only for a positive count while not watching.
        goFlower.SetActive(flowerNum > 0 && !isWatching);
        lblFlower.text = flowerNum.ToString();
    }


    /// <summary>
    /// Outside team mode, or on tab 0, this returns the model's own list. Otherwise it builds a new
    /// list by comparing each teamId with World.myself.camp: equal for tab 1, different for tab 2.
    /// </summary>
    List<FightRankData> GetData() {
        if (Singleton<FightModel>.Instance.mode != FightMode.Team || tab == 0) {
            return Singleton<FightModel>.Instance.listFightRank;
        }
        else {
            List<FightRankData> list = new List<FightRankData>();
            for (int i = 0; i < Singleton<FightModel>.Instance.listFightRank.Count; i++) {
                if (tab == 1 && Singleton<FightModel>.Instance.listFightRank[i].teamId == World.myself.camp) {
                    list.Add(Singleton<FightModel>.Instance.listFightRank[i]);
                }
                else if (tab == 2 && Singleton<FightModel>.Instance.listFightRank[i].teamId != World.myself.camp) {
                    list.Add(Singleton<FightModel>.Instance.listFightRank[i]);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// The highlight follows the tab index, and the list is rebuilt before the report or like mode
    /// is reapplied to the rows.
    /// </summary>
    void UpdateTab(int tab) {
        this.tab = tab;
        for (int i = 0; i < highlights.Count; i++) {
            highlights[i].SetActive(tab == i);
        }
        UpdateRankList();
        ShowReportView(isShowReport);
    }

    /// <summary>
    /// 显示举报界面
    /// </summary>
    private void ShowReportView(bool isShow) {
        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].ShowReport(isShow);
        }
    }

    /// <summary>
    /// 更新玩家是否被举报
    /// </summary>
    private void UpdateReportPlayer(UInt64 pid) {
        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].UpdateReport();
        }
    }

    /// <summary>
    /// Marks the first matching model record as liked, then animates the first row with that pid.
    /// If no row has that pid, only the model changes, and a later SetData with that record shows
    /// the liked state.
    /// </summary>
    private void UpdateLike(UInt64 pid)
    {
        for (int i = 0; i < Singleton<FightModel>.Instance.listFightRank.Count; i++)
        {
            if (Singleton<FightModel>.Instance.listFightRank[i].pid == pid)
            {
                Singleton<FightModel>.Instance.listFightRank[i].isLike = true;
                break;
            }
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].Pid == pid)
            {
                itemList[i].UpdateLikeStatus(true);
                return;
            }
        }
    }
    #endregion
}
