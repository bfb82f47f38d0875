/*
 * Shows the full, paged list of corps in a scroll view and loads more when the player drags to the
 * end. Opening the view requests rows from 1. CorpsModel collects each response into allCorpsList
 * and calls UpdateList, which redraws the rows, asks for the leaders' VIP names and sets the
 * scroll position. When the names arrive, the listener added in Init refreshes every row, and
 * Destory removes that listener.
 */
using UnityEngine;
using Com.Game.Data;
using Com.Data;
using System.Collections.Generic;
using Com.Game;
using DORVOZA.Common;

public class CorpsAllView : BaseView<CorpsAllView>
{
    /// <summary>
    /// Keeps a drag that ends at the bottom to one page request, since the next finished drag only
    /// resets it: a first bottom drag sends, a second only resets, a third sends again.
    /// </summary>
    bool dragEnd = true;

    GameObject itemClone;
    UIScrollView scrollView;
    ItemListView<CorpsDataVo, CorpsSearchItem> itemList;

    public override string prefabName
    {
        get { return "CorpsAllView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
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
        scrollView = FindComponent<UIScrollView>("CorpsList");
        scrollView.onDragFinished = DragFinished;
        itemClone = FindTransform("CorpsItem").gameObject;
        // The template row is hidden; ItemListView builds the visible rows from it.
        itemClone.SetActive(false);
        itemList = new ItemListView<CorpsDataVo, CorpsSearchItem>(itemClone, scrollView, 0, -90f);

        FindComponent<Button>("BtnClose").onClick = ClickbtnClose;
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);

        FindComponent<UILabel>("TtlName").text = TLanguage.GetContent(241041);
        FindComponent<UILabel>("TtlLeader").text = TLanguage.GetContent(241042);
        FindComponent<UILabel>("TtlMembers").text = TLanguage.GetContent(241043);
    }

    public override void Destory()
    {
        base.Destory();
        itemList.ItemList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    private void UpdateVIPName()
    {
        foreach (var item in itemList.ItemList)
        {
            item.SetName();
        }
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Singleton<CorpsControl>.Instance.Send2418_GetAllCorpsList(1);
    }

    public void UpdateList(List<CorpsDataVo> allCorpsList, List<ulong> pids)
    {
        // A response can arrive after the view's object is gone, and then nothing is drawn.
        if (gameObject == null) return;
        itemList.UpdateList(allCorpsList, false);
        itemList.UpdateHead(pids);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);
        // Pages hold 20 rows, so more than 20 means a later page was appended and the current
        // position is kept; a first page resets to the top.
        if (allCorpsList.Count > 20) scrollView.UpdateScrollbars(true);
        else
        {
            scrollView.ResetPosition();
            scrollView.UpdatePosition();
        }
    }

	private void DragFinished()
    {
        if (scrollView.verticalScrollBar.value == 1 && dragEnd)
        {
            // The next page starts one past the rows already held, so 20 loaded rows request from
            // 21.
            Singleton<CorpsControl>.Instance.Send2418_GetAllCorpsList(Singleton<CorpsModel>.Instance.allCorpsList.Count + 1);
            dragEnd = false;
        }
        else
        {
            dragEnd = true;
        }
    }

    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }
}
