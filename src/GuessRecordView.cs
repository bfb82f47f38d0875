/*
 * Shows the player's guess records under three tabs that are filtered on the client. Opening
 * clears the rows, sends request 2601 for up to 50 records and shows the waiting view. The C2601
 * reply then selects tab 0. Each tab selection clears the rows and refills them from
 * GuessModel.RecordList through GetRecords, then asks for heads and VIP names.
 */
using Com.Data;
using Com.Net;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class GuessRecordView : BaseView<GuessRecordView>
{
    public override string prefabName
    {
        get
        {
            return "GuessRecordView";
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
    /// Up to 50 records are fetched at once, and the tab filters work only on these.
    /// </summary>
    const int PageNum = 50;

    TabButtonList tabButtonList;

    ListItemView<GuessRecordItem> listItemView;
    UIScrollView scrollView;

    protected override void Init()
    {
        Button btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = go =>
        {
            CloseView();
        };
        tabButtonList = new TabButtonList();
        tabButtonList.AddButton(FindComponent<Button>("BtnAll"));
        tabButtonList.AddButton(FindComponent<Button>("BtnBingo"));
        tabButtonList.AddButton(FindComponent<Button>("BtnNotOpen"));
        tabButtonList.SetOnSelectAction(OnSelect);
        scrollView = FindComponent<UIScrollView>("GuessList");
        Transform item = FindTransform("GuessItem");
        listItemView = new ListItemView<GuessRecordItem>(75, item.localPosition.y);
        listItemView.SetClone(item.gameObject);
        CmdEventDispatcher.AddCmdListener(Command.C2601, OnGetRecord);
    }

    public override void Destory()
    {
        CmdEventDispatcher.RemoveCmdListener(Command.C2601, OnGetRecord);
        base.Destory();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        listItemView.Clear();
        // The first argument 0 and start index 1 fetch the first page; no later page is requested
        // here.
        Singleton<GuessControl>.Instance.Send2601_GetGuessRecordList(0, 1, PageNum);
        Singleton<WaitingView>.Instance.OpenView();
    }

    void OnGetRecord()
    {
        Singleton<WaitingView>.Instance.CloseView();
        // OnSelect is the select action, so choosing tab 0 rebuilds the rows once the data has
        // arrived.
        tabButtonList.Select(0);
    }

    void OnSelect(int tab)
    {
        // Rows are reused by position, so clearing first hides any rows left over from a longer
        // tab.
        listItemView.Clear();
        UpdateRecords(tab);
    }

    void UpdateRecords(int tab)
    {
        List<PGuessRecordInfo> records = GetRecords(tab);
        List<ulong> pidList=new List<ulong>();
        for (int i = 0; i < records.Count; i++)
        {
            GuessRecordItem item = listItemView.GetWithActive(i);
            item.SetData(records[i]);
            pidList.Add(records[i].pid);
        }
        listItemView.UpdatePatchHead(pidList);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList, false);
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Tab 0 returns RecordList itself. Tab 1 keeps results of 2 or more, and tab 2 keeps result 1.
    /// For example, results 0, 1, 2, 3 give four rows on tab 0, two rows (2 and 3) on tab 1 and one
    /// row (1) on tab 2. Result 0 appears only on tab 0.
    /// </summary>
    List<PGuessRecordInfo> GetRecords(int tab)
    {
        if (tab == 0)
            return Singleton<GuessModel>.Instance.RecordList;
        List<PGuessRecordInfo> b = new List<PGuessRecordInfo>();
        for (int i = 0; i < Singleton<GuessModel>.Instance.RecordList.Count; i++)
        {
            if (tab == 1 && Singleton<GuessModel>.Instance.RecordList[i].result>=2)
                b.Add(Singleton<GuessModel>.Instance.RecordList[i]);
            if (tab == 2 && Singleton<GuessModel>.Instance.RecordList[i].result == 1)
                b.Add(Singleton<GuessModel>.Instance.RecordList[i]);
        }
        return b;
    }

}
