/*
 * Runs a full-screen view with three tabs. The anchor tab shows LiveModel.liveData stats and a
 * level progress slider, and the Week and AllRank tabs list gift rank rows. Opening resets the
 * view to the anchor tab. Picking a rank tab clears the list and requests page 1 through
 * PersonCenterControl, and the reply comes back through LiveModel to UpdateRankList. Dragging to
 * the end requests the next page after the rows already held. A Receive_VIP_Name listener added in
 * Init refreshes row names and is removed in Destory.
 */
using Com.Data;
using System.Collections.Generic;
using UnityEngine;

public class LiveMainView : BaseView<LiveMainView>
{
    public override string prefabName
    {
        get
        {
            return "LiveMainView";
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

    private Button m_btnClose;
    private Button m_btnAnchor;
    private Button m_btnWeekRank;
    private Button m_btnAllRank;
    private TwoStatusTabBtnList m_twoTab;

    private GameObject m_goAnchorLv;
    private UILabel m_lblLevelNum;
    private UILabel m_lblLevelDesc;
    private UISlider m_sliderLevel;
    private UILabel m_lblAnchorNum;
    private UILabel m_lblGetGiftNum;
    private UILabel m_lblAllWatch;
    private UILabel m_lblRank;
    private UILabel m_lblTitleGet;

    private GameObject m_goRank;
    private Transform trParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private GameObject m_goEmpty;

    /// <summary>
    /// DragFinished sends (int)curTab as the rank type, while the tab clicks send 2 and 3. Week and
    /// AllRank must keep those values so paging and LiveModel's routing agree.
    /// </summary>
    private LiveTab curTab = LiveTab.Anchor;
    private ItemListView<LiveRankData, LiveRankItem> rankList;

    /// <summary>
    /// After a bottom drag sends a request this becomes false, so the next drag finish only resets
    /// it. A later drag to the bottom can then request again.
    /// </summary>
    private bool dragEnd = true;            //是否在刷新状态中

    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;

        m_btnAnchor = FindComponent<Button>("BtnAnchor");
        m_btnAnchor.onClick += ClickbtnAnchor;
        m_btnAnchor.label.text = TLanguage.GetContent(240819);
        m_btnWeekRank = FindComponent<Button>("BtnWeek");
        m_btnWeekRank.onClick += ClickbtnWeek;
        m_btnWeekRank.label.text = TLanguage.GetContent(240820);
        m_btnAllRank = FindComponent<Button>("BtnAll");
        m_btnAllRank.onClick += ClickbtnAll;
        m_btnAllRank.label.text = TLanguage.GetContent(240821);
        m_twoTab = FindComponent<TwoStatusTabBtnList>("GoTabs");

        m_goAnchorLv = FindTransform("GoAnchorLevel").gameObject;
        m_lblLevelNum = FindComponent<UILabel>("LblAnchorLevelNum");
        m_lblLevelDesc = FindComponent<UILabel>("LblAnchorLevel");
        m_sliderLevel = FindComponent<UISlider>("GoLevelSlider");
        m_lblAnchorNum = FindComponent<UILabel>("LblAnchorNum");
        m_lblGetGiftNum = FindComponent<UILabel>("LblGetGiftNum");
        m_lblAllWatch = FindComponent<UILabel>("LblAllWatch");
        m_lblRank = FindComponent<UILabel>("LblRankNum");
        m_lblTitleGet = FindComponent<UILabel>("LblTitleGet");

        m_goRank = FindTransform("GoRank").gameObject;
        m_goEmpty = FindTransform("GoEmpty").gameObject;
        trParent = FindTransform("RankRoot");
        scrollView = FindComponent<UIScrollView>("RankList");
        scrollView.onDragFinished = DragFinished;
        // The template row is hidden, and the list builds its rows from it under RankRoot.
        itemClone = FindTransform("RankItem").gameObject;
        itemClone.SetActive(false);
        rankList = new ItemListView<LiveRankData, LiveRankItem>(itemClone, scrollView, 0, -85, trParent);

        FindComponent<UILabel>("LblAnchorNumDesc").text = TLanguage.GetContent(240812);
        FindComponent<UILabel>("LblGetGiftDesc").text = TLanguage.GetContent(240811);
        FindComponent<UILabel>("LblAllWatchDesc").text = TLanguage.GetContent(240813);
        FindComponent<UILabel>("LblRankDesc").text = TLanguage.GetContent(240814);
        FindComponent<UILabel>("LblLevelDesc").text = TLanguage.GetContent(240815);
        FindComponent<UILabel>("LblTitleRank").text = TLanguage.GetContent(240073);
        FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(240674);
        m_lblTitleGet.text = TLanguage.GetContent(240816);

        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public override void Destory()
    {
        base.Destory();
        // Drops the cached row items so UpdateVIPName has none left to touch.
        rankList.ItemList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    private void UpdateVIPName()
    {
        foreach (LiveRankItem item in rankList.ItemList)
        {
            item.SetName();
        }
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Selects the first tab button so the highlighted tab matches curTab.
        m_twoTab.SetCurrentDownButton(0);
        curTab = LiveTab.Anchor;
        SwitchView();
    }

    public void SwitchView()
    {
        switch (curTab)
        {
            case LiveTab.Anchor:
                m_goAnchorLv.SetActive(true);
                m_goRank.SetActive(false);
                UpdateAnchorView();
                break;
            // The rank tabs only switch panels and the gift column title here; rows arrive later
            // through UpdateRankList.
            case LiveTab.Week:
                m_goAnchorLv.SetActive(false);
                m_goRank.SetActive(true);
                m_lblTitleGet.text = TLanguage.GetContent(240816);
                break;
            case LiveTab.AllRank:
                m_goAnchorLv.SetActive(false);
                m_goRank.SetActive(true);
                m_lblTitleGet.text = TLanguage.GetContent(240817);
                break;
        }
    }

    private void ClickClose(GameObject go)
    {
        CloseView();
    }

    private void ClickbtnAnchor(GameObject go)
    {
        curTab = LiveTab.Anchor;
        SwitchView();
    }

    private void ClickbtnWeek(GameObject go)
    {
        curTab = LiveTab.Week;
        scrollView.ResetPosition();
        rankList.CloseAllItem();
        // Start index 1 makes LiveModel clear its stored rows before adding the new page.
        PersonCenterControl.Instance.GetGiftRankList(LiveModel.Instance.liveData.pid, 2, 1);
        SwitchView();
    }

    private void ClickbtnAll(GameObject go)
    {
        curTab = LiveTab.AllRank;
        scrollView.ResetPosition();
        rankList.CloseAllItem();
        PersonCenterControl.Instance.GetGiftRankList(LiveModel.Instance.liveData.pid, 3, 1);
        SwitchView();
    }

    public void UpdateAnchorView()
    {
        m_lblAnchorNum.text = LiveModel.Instance.liveData.liveCount.ToString();
        m_lblGetGiftNum.text = LiveModel.Instance.liveData.getGift.ToString();
        m_lblAllWatch.text = LiveModel.Instance.liveData.watchCount.ToString();
        m_lblRank.text = LiveModel.Instance.liveData.rank.ToString();
        int lvl = TAnchorLevel.GetLevel(LiveModel.Instance.liveData.getGift);
        m_lblLevelNum.text = lvl.ToString();
        m_lblLevelDesc.text = TLanguage.GetContent(240818, lvl);
        // Progress toward the current level's pop. For example, 150 gifts against pop 200 give
        // 0.75 and "150/200", while 250 gives a full bar and "250/-".
        float data = (float)LiveModel.Instance.liveData.getGift / TData<TAnchorLevel>.GetData(lvl).pop;
        if (data > 1)
        {
            m_sliderLevel.value = 1;
            m_sliderLevel.label.text = string.Format("{0}/-", LiveModel.Instance.liveData.getGift);
        }
        else
        {
            m_sliderLevel.value = data;
            m_sliderLevel.label.text = string.Format("{0}/{1}", LiveModel.Instance.liveData.getGift, TData<TAnchorLevel>.GetData(lvl).pop);
        }
    }

    public void UpdateRankList(List<LiveRankData> rankData, List<System.UInt64> pids)
    {
        // Replies that arrive while the view is closed or not loaded are ignored.
        if (isOpened == false || isLoaded == false)
            return;
        if (gameObject == null)
        {
            return;
        }
        // rankData holds every page received so far, so the list is redrawn with all rows.
        rankList.UpdateList(rankData, false, false);
        rankList.UpdateHead(pids);
        PersonCenterModule.Instance.ReqVIPNameByPids(pids, false); 
        m_goEmpty.SetActive(rankData.Count == 0);
        // With more than 20 rows the scroll position is kept and only the scrollbars update; with
        // 20 or fewer the list snaps back to its start.
        if (rankData.Count > 20)
            scrollView.UpdateScrollbars(true);
        else
        {
            scrollView.ResetPosition();
            scrollView.UpdatePosition();
        }

        WaitingView.Instance.CloseView(0);
    }

    void DragFinished()
    {
        // A scrollbar value of exactly 1 means the list was dragged to its end.
        if (scrollView.verticalScrollBar.value == 1 && dragEnd)
        {
            // Asks for rows after those held, e.g. 20 rows give start index 21.
            PersonCenterControl.Instance.GetGiftRankList(LiveModel.Instance.liveData.pid, (int)curTab, LiveModel.Instance.rankData.Count + 1);
            dragEnd = false;
        }
        else 
        {
            dragEnd = true;
        }

    }
}
