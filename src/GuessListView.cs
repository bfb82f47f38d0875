/*
 * Shows a paged list of guess entries under two tabs and lets the player page through it. Picking
 * a tab resets GuessModel.GuessIndex to 1 and sends request 2600 for six entries. Refresh asks for
 * the next page instead. Each request opens the waiting view. When command C2600 arrives,
 * OnGetList closes the waiting view and rebuilds the rows from GuessModel.GuessList, or shows an
 * empty tip when there is nothing to list. A second listener keeps the gift marker in step with
 * GuessModel.HasGift.
 */
using Com.Data;
using Com.Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class GuessListView : BaseView<GuessListView>
{
    public override string prefabName
    {
        get
        {
            return "GuessListView";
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

    public override bool isMutexUI
    {
        get
        {
            return true;
        }
    }

    public override bool isCloseMainUI
    {
        get
        {
            return false;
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
    /// Page size for each 2600 request and the most rows OnGetList fills; Refresh also steps
    /// GuessIndex by this amount.
    /// </summary>
    const int PageNum = 6;
    const float ItemHeight = 75f;
    UIScrollView scrollView;
    GameObject emptyTips;
    UILabel lbTips;
    TabButtonList tabButtonList;
    Button btnRefresh;
    Button btnRecord;
    ListItemView<GuessItem> listItemView;
    UILabel lbBest;
    GameObject imgHasGift;

    protected override void Init()
    {
        lbTips = FindComponent<UILabel>("Lblnofriend");
        emptyTips = FindTransform("EmptyTips").gameObject;
        Button btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = go =>
        {
            CloseView();
        };
        btnRecord = FindComponent<Button>("BtnRecord");
        btnRecord.onClick = go =>
        {
            Singleton<GuessRecordView>.Instance.OpenView();
        };
        tabButtonList = new TabButtonList();
        tabButtonList.AddButton(FindComponent<Button>("BtnFree"));
        tabButtonList.AddButton(FindComponent<Button>("BtnLimit"));
        tabButtonList.SetOnSelectAction(SetTab);
        btnRefresh = FindComponent<Button>("BtnReflesh");
        btnRefresh.onClick = ClickRefresh;

        lbBest = FindComponent<UILabel>("LbBest");
        scrollView = FindComponent<UIScrollView>("GuessList");
        listItemView = new ListItemView<GuessItem>(ItemHeight,0);
        listItemView.SetClone(FindTransform("GuessItem").gameObject);
        // Both command listeners stay registered from here until Destory removes them.
        CmdEventDispatcher.AddCmdListener(Command.C2600, OnGetList);
        imgHasGift = FindTransform("ImgHasGift").gameObject;
        CmdEventDispatcher.AddCmdListener(Command.SyvRedPoint1929, OnGuessGiftUpdate);
    }

    void OnGuessGiftUpdate()
    {
        imgHasGift.SetActive(Singleton<GuessModel>.Instance.HasGift);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Selects the first tab. SetTab is registered as the select action in Init, so this is
        // what loads page one on each opening.
        tabButtonList.Select(0);
        // Sets the gift marker from the model at once, because the 1929 listener only updates it
        // on later changes.
        imgHasGift.SetActive(Singleton<GuessModel>.Instance.HasGift);
    }

    public override void Destory()
    {
        CmdEventDispatcher.RemoveCmdListener(Command.C2600, OnGetList);
        CmdEventDispatcher.RemoveCmdListener(Command.SyvRedPoint1929, OnGuessGiftUpdate);
        base.Destory();
    }

    void SetTab(int tab)
    {
        // Switching tab always restarts paging at the first entry, so a later Refresh steps on
        // from 1.
        Singleton<GuessModel>.Instance.GuessIndex = 1;
        Singleton<GuessControl>.Instance.Send2600_GetGuessList((byte)tab, 1, PageNum);
        Singleton<WaitingView>.Instance.OpenView();
        // Tab 0 shows today's best name and length from LoginModel; any other tab shows the lmt
        // pair.
        if (tab == 0)
        {
            lbBest.text = TLanguage.GetContent(240569, Singleton<LoginModel>.Instance.todayBestName, Singleton<LoginModel>.Instance.todayBestLength);
        }
        else
        {
            lbBest.text = TLanguage.GetContent(240570, Singleton<LoginModel>.Instance.lmtBestName, Singleton<LoginModel>.Instance.lmtBestLength);
        }
    }

    void OnGetList()
    {
        Singleton<WaitingView>.Instance.CloseView();
        // Rows are cleared before either empty case, so old entries never stay visible under the
        // tip.
        listItemView.Clear();
        // A null list and an empty list show different tip texts.
        if (Singleton<GuessModel>.Instance.GuessList == null)
        {
            lbTips.text = TLanguage.GetContent(240567);
            emptyTips.SetActive(true);
            return;
        }
        if (Singleton<GuessModel>.Instance.GuessList.Count == 0)
        {
            lbTips.text = TLanguage.GetContent(240633);
            emptyTips.SetActive(true);
            return;
        }

        emptyTips.SetActive(false);
        var pidList=new List<ulong>();
        // Fills at most PageNum rows even if the model holds more. For example, with 4 entries the
        // loop breaks after rows 0 to 3.
        for (int i = 0; i < PageNum; i++)
        {
            if (i >= Singleton<GuessModel>.Instance.GuessList.Count)
                break;
            var item=listItemView.GetWithActive(i);
            item.SetData(Singleton<GuessModel>.Instance.GuessList[i]);
            pidList.Add(Singleton<GuessModel>.Instance.GuessList[i].pid);
        }
        // The collected pids drive the head images and a single VIP-name request for the rows
        // shown.
        listItemView.UpdatePatchHead(pidList);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList, false);
        scrollView.ResetPosition();
    }

    void ClickRefresh(GameObject go)
    {
        // Pages forward while HasGuessNext is set. With PageNum 6 the start index goes 1, 7, 13,
        // and wraps back to 1 once HasGuessNext is false.
        if (Singleton<GuessModel>.Instance.HasGuessNext)
            Singleton<GuessModel>.Instance.GuessIndex += PageNum;
        else
            Singleton<GuessModel>.Instance.GuessIndex = 1;
        // Requests that page for the current tab; the reply comes back through OnGetList.
        Singleton<GuessControl>.Instance.Send2600_GetGuessList((byte)tabButtonList.Tab, Singleton<GuessModel>.Instance.GuessIndex, PageNum);
        Singleton<WaitingView>.Instance.OpenView();
    }
}
