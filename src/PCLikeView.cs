/*
 * Lists the players who liked a person-center page as a five-column grid of pooled PCLikeItem
 * cells. Opening the view picks a tab and requests data from PersonCenterControl. UpdateLikeList
 * fills cells from the module's new-like list or full list, then loads head images and VIP names
 * for their pids and shows an empty hint when nothing is listed. On the full-list tab, dragging to
 * the bottom requests the next page. Closing resets the module's new-like state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class PCLikeView : BaseView<PCLikeView>
{
    public override string prefabName
    {
        get
        {
            return "PCLikeView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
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

    public override bool isClickEmptyClose
    {
        get
        {
            return true;
        }
    }

    #region 对象变量

    private const int COL_NUM = 5;

    private UILabel m_lblText;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private Transform itemParent;
    private GameObject m_goEmpty;

    private TwoStatusTabBtnList twsTab;

    private Button m_btnTabNew;
    private Button m_btnTabAll;


    List<PCLikeItem> itemList = new List<PCLikeItem>();

    /// <summary>
    /// Stops repeated page requests. It is cleared when a page is requested at the bottom and set
    /// again by the next drag that ends elsewhere.
    /// </summary>
    bool dragEnd = true;

    /// <summary>
    /// 1 is the new-likes tab and 2 the full list. It picks the list UpdateLikeList reads and
    /// whether DragFinished may request more pages.
    /// </summary>
    int curTab = 1;

    #endregion

    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_lblText = FindComponent<UILabel>("LblText");
        m_goEmpty = FindTransform("GoListEmpty").gameObject;
        itemParent = FindTransform("LikeListRoot");
        itemClone = FindTransform("LikeItem").gameObject;
        scrollView = FindComponent<UIScrollView>("LikeList");
        scrollView.onDragFinished = DragFinished;
        itemClone.SetActive(false);
        twsTab = FindComponent<TwoStatusTabBtnList>("GoTab");
        m_btnTabNew = FindComponent<Button>("BtnNew");
        m_btnTabNew.onClick = ClickNewLike;
        m_btnTabAll = FindComponent<Button>("BtnAll");
        m_btnTabAll.onClick = ClickAllLike;
        FindComponent<UILabel>("LblLikeEmpty").text = Com.Data.TLanguage.GetContent(240527);

        // Registered here and removed in Destory. A VIP-name reply refreshes the names on all
        // pooled cells, hidden ones included.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

   

    public override void Destory()
    {
        base.Destory();
        itemList.Clear();

        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    void UpdateVIPName()
    {
        foreach (var item in itemList)
        {
            item.SetName();
        }
    }




    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        CloseAllItem();
        if (Singleton<PersonCenterModule>.Instance.curPcPid == World.pid)
            m_lblText.text = Com.Data.TLanguage.GetContent(240542);
        else
            m_lblText.text = Com.Data.TLanguage.GetContent(240543);
        // The new-likes tab and its tab bar appear only on the player's own page when there are
        // unread likes. Otherwise the tab bar is hidden and the full list is requested from its
        // first entry.
        if (Singleton<PersonCenterModule>.Instance.curPcPid==World.pid&& Singleton<PersonCenterModule>.Instance.newLikeNum > 0)
        {
            curTab = 1;
            twsTab.gameObject.SetActive(true);
            Singleton<PersonCenterControl>.Instance.GetNewLikeList();
        }
        else
        {
            curTab = 2;
            twsTab.gameObject.SetActive(false);
            Singleton<PersonCenterControl>.Instance.GetLikeList(1);
        }
        
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        // Resets the module's new-like state on every close, whichever tab was shown.
        Singleton<PersonCenterModule>.Instance.ResetNewLike();
        if (scrollView != null)
            scrollView.ResetPosition();
    }

    #region UI响应事件

    private void ClickbtnClose(UnityEngine.GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// Redraws straight from the module's new-like list, which was requested on open. The All tab
    /// requests its data again instead.
    /// </summary>
    private void ClickNewLike(UnityEngine.GameObject go)
    {
        curTab = 1;
        CloseAllItem();
        UpdateLikeList();
    }

    private void ClickAllLike(UnityEngine.GameObject go)
    {
        curTab = 2;
        Singleton<PersonCenterControl>.Instance.GetLikeList(1);
    }

    #endregion



    public void UpdateLikeList()
    {

        if (!isOpened || !isLoaded)
            return;
        if (gameObject == null)
            return;
        List<ulong> pidList = new List<ulong>();
        List<LikeData> curList;
        if (curTab == 1)
            curList = Singleton<PersonCenterModule>.Instance.pcNewLikeList;
        else
            curList = Singleton<PersonCenterModule>.Instance.pcLikeList;
        int size = curList.Count;
        int itemOffsetX = 170;
        int itemOffsetY = -200;
        for (int i = 0; i < size; ++i )
        {
            if (i >= itemList.Count)
            {
                // row holds the column (i % COL_NUM) and yRow holds the row. Cell 7 gets column 2
                // and row 1, so it sits at (340, -200).
                int row = i % COL_NUM;
                int yRow = i / COL_NUM;
                GameObject itemObj = GameObject.Instantiate(itemClone) as GameObject;
                itemObj.SetActive(true);
                itemObj.transform.parent = itemParent;
                itemObj.transform.localPosition = new Vector3(itemOffsetX*row, itemOffsetY*yRow, 0);
                itemObj.transform.localScale = UnityEngine.Vector3.one;
                PCLikeItem nItem =new PCLikeItem(itemObj);
                itemList.Add(nItem);
            }
            PCLikeItem curItem = itemList[i];
            itemList[i].SetActive(true);
            curItem.SetData(curList[i]);
            pidList.Add(curList[i].pid);
        }
        // Head URLs arrive later, so the callback first checks that the view is still open. It
        // then matches each URL to a cell by pid; cells whose pid has no entry keep their current
        // head.
        AssetManager.Instance.LoadHeadUrl(pidList, (Dictionary<ulong, string> url) =>
        {
            if (!isOpened || !isLoaded)
                return;
            for (int i = 0; i < size; ++i)
            {
                if (itemList.Count <= i)
                    break;
                
                if (url.ContainsKey(itemList[i].curData.pid))
                    itemList[i].SetHead(url[itemList[i].curData.pid]);
            }
        });

        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList);

        // With more than 20 entries only the scrollbars are refreshed, so a newly appended page
        // does not move the view back to its start. Shorter lists reset the position.
        if (size > 20)
            scrollView.UpdateScrollbars(true);
        else
        {
            scrollView.ResetPosition();
            scrollView.UpdatePosition();
        }
        

        m_goEmpty.SetActive(size == 0);
        Singleton<WaitingView>.Instance.CloseView();
    }
   


    public void CloseAllItem()
    {
        if (!isOpened || !isLoaded)
            return;
        if (gameObject == null)
            return;
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].SetActive(false);
        }
        // Hiding the cells also resets the scroll position, so the next list starts at its
        // beginning.
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
    }


    void DragFinished()
    {
        if (curTab == 1)
            return;
        // A scrollbar value of exactly 1 means the drag ended at the bottom. With 20 entries
        // loaded, the next request starts at entry 21. A list of 19 or fewer is treated as
        // complete.
        if (scrollView.verticalScrollBar.value == 1 && dragEnd == true)
        {
            if (Singleton<PersonCenterModule>.Instance.pcLikeList.Count > 19)
            {
                dragEnd = false;
                Singleton<PersonCenterControl>.Instance.GetLikeList(Singleton<PersonCenterModule>.Instance.pcLikeList.Count + 1);
            }
            
        }
        else
        {
            dragEnd = true;
        }
    }

}
