/*
 * A gift ranking popup built on BaseView: the property overrides set its prefab, layer and closing
 * behaviour, and Init wires the controls and the VIP-name listener. Each open hides the old rows
 * and requests the first page from PersonCenterControl. Replies arrive in UpdateRankList, which
 * fills the ItemListView, asks for VIP names of the shown pids and toggles the empty hint; the
 * Receive_VIP_Name event then renames every row. Dragging to the bottom asks for the next page,
 * and GiftRankMyItem fills the fixed row for the local player.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class GiftRankView : BaseView<GiftRankView>
{
	public override string prefabName
	{
		get { return "GiftRankView"; }
	}

	public override bool isFullUI
	{
		get { return false; }
	}

	public override bool isNeedShowBg
	{
		get { return false; }
	}

	public override bool isCloseMainUI
	{
		get { return false; }
	}

	public override ViewType viewType
	{
		get { return ViewType.NormalView; }
	}

	public override ViewLayer layerType
	{
		get { return ViewLayer.UI2; }
	}

	public override bool isClickEmptyClose
	{
		// Clicking outside the popup closes it.
		get { return true; }
	}

    Button m_btnClose;
    GameObject m_goRank;
    Transform trParent;
    UIScrollView scrollView;
    GameObject itemClone;

    GameObject m_goEmpty;

    /// <summary>
    /// 用于排行榜列表项管理
    /// </summary>
    ItemListView<LiveRankData, LiveRankItem> rankList;

    GiftRankMyItem myItem;

    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;
        m_goRank = FindTransform("GoRank").gameObject;

        m_goEmpty = FindTransform("GoEmpty").gameObject;

        

        trParent = FindTransform("RankRoot");
        scrollView = FindComponent<UIScrollView>("RankList");
        scrollView.onDragFinished = DragFinished;
        itemClone = FindTransform("RankItem").gameObject;
        // The RankItem object stays hidden and only serves as the template ItemListView clones for
        // each row.
        itemClone.SetActive(false);
        rankList = new ItemListView<LiveRankData, LiveRankItem>(itemClone, scrollView, 0, -67f, trParent);

        myItem = new GiftRankMyItem(FindTransform("MyItem"));

        FindComponent<Button>("BtnMyself").onClick=(GameObject go)=>{
            Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(World.myself.id,false,false);
        };
        // Added here and removed in Destory, so Init and Destory must stay paired or the handler
        // would fire on a destroyed view.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name,UpdateVIPName);
    }
    public override void Destory()
    {
        base.Destory();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name,UpdateVIPName);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Old rows are hidden before the request, and the first page starts at position 1;
        // DragFinished asks from the loaded count plus one.
        rankList.CloseAllItem();
        Singleton<PersonCenterControl>.Instance.GetGiftRankList(World.myself.id, 1, 1);
    }

    void ClickClose(GameObject go)
    {
        CloseView();
    }


    public void UpdateRankList(List<LiveRankData> rankData,List<ulong> pids)
    {
        Singleton<WaitingView>.Instance.CloseView();
        // WaitingView is closed before the open check, so a reply that arrives after the popup
        // closed still clears the waiting indicator.
        if (!isOpened || !isLoaded) return;

        rankList.UpdateList(rankData,false,false);
        rankList.UpdateHead(pids);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids);
        m_goEmpty.SetActive(rankData.Count == 0);

        // Above 20 rows only the scrollbars update, keeping the scroll position while pages are
        // appended; with 20 or fewer the list scrolls back to the top and the local player's row
        // is filled, so myItem is set only in this branch.
        if (rankData.Count > 20) scrollView.UpdateScrollbars(true);
        else
        {
            scrollView.ResetPosition();
            scrollView.UpdatePosition();

            myItem.SetData();

        }
        
    }

    /// <summary>
    /// With dragEnd true, a drag ending at the bottom sends one request and sets it false; the next
    /// finished drag lands in the else branch and resets it without a request, so at most every
    /// second bottom drag requests. With 20 rows loaded, the request starts at 21.
    /// </summary>
    bool dragEnd = true;
    private void DragFinished()
    {
        if (scrollView.verticalScrollBar.value == 1 && dragEnd)
        {
            Singleton<PersonCenterControl>.Instance.GetGiftRankList(World.myself.id, 1, Singleton<LiveModel>.Instance.rankData.Count + 1);
            dragEnd = false;
        }
        else
        {
            dragEnd = true;

        }
    }
    /// <summary>
    /// 显示最新的VIP名
    /// </summary>
    private void UpdateVIPName()
    { 
        // Names of rows already created are refreshed in place.
        foreach(LiveRankItem item in rankList.ItemList)
        {
            item.SetName();
        }
    }

}

/// <summary>
/// 用于管理自己显示每项
/// </summary>
public class GiftRankMyItem : UserItemView
{
    public GiftRankMyItem(Transform trans)
    {
        Init(trans);
    }

    public void SetData()
    {

        SetRealHead(World.myself.id, "HeadFg", "PcHeadTex");
        SetText(World.myself.name, "LblName");
		// Head and name are the local player's, while gender, grade and level here are read from
		// WatchManager.
		SetText(TAnchorLevel.GetLevel((uint)Singleton<WatchManager>.Instance.Gift).ToString(),"LblGiftNum");//主播正在观看,显示当前主播的等级
        SetGender(Singleton<WatchManager>.Instance.Gender, "ImgSex");
        SetGrade(Singleton<WatchManager>.Instance.Score, "GoGrade");
        SetFollowButton("BtnAddFollow", World.myself.id);
        // Passes the LblName label so a VIP name can replace the plain name set above.
        Singleton<PersonCenterModule>.Instance.SetVIPName(World.myself.id, this.GetComponentWithCache<UILabel>("LblName"));
    }


}
