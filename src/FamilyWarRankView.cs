/*
 * Shows two family-war leaderboards in one popup, switched by two tabs: a family score ranking
 * laid out as a two-column grid of pooled WarRankItem rows, and a personal win-streak list driven
 * by an ItemListView of FwWinRankItem. Opening the view or clicking a tab only sends a request
 * through FamilyWarControl. The lists are filled later, when UpdateRankList or UpdateWinList is
 * called, and both read their data from FamilyWarModel. Dragging the win list to its bottom asks
 * for more entries, starting after the ones already held. VIP-name events refresh the names on the
 * win rows, and that listener is removed again in Destory.
 */
using UnityEngine;

using System.Collections.Generic;
using DORVOZA.Common;

public class FamilyWarRankView : BaseView<FamilyWarRankView>
{
    private Button m_btnClose;
    private Button m_btnNext;
    private Button m_btnTabFamily;
    private Button m_btnTabWin;

    private GameObject goFamilyRank;
    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    /// <summary>
    /// Number of columns in the family grid: entry i goes to column i % 2 and row i / 2.
    /// </summary>
    private const int COL_NUM = 2;
    /// <summary>
    /// Pool of family rows created so far. It only grows while the view lives, since surplus rows
    /// are hidden rather than destroyed, and it is emptied in Destory.
    /// </summary>
    private List<WarRankItem> itemList = new List<WarRankItem>();
    private GameObject m_goScoreEmpty;

    private GameObject goWinRank;

    private Transform itemParentWin;
    private UIScrollView scrollViewWin;
    private GameObject itemCloneWin;
    private ItemListView<FamilyWarWinRank, FwWinRankItem> itemListWin;
    private GameObject m_goEmptyWin;
    /// <summary>
    /// Lets DragFinished send only one request per arrival at the bottom of the win list; it is
    /// re-armed by a later drag that takes the else branch.
    /// </summary>
    private bool dragEnd = true;
    public override string prefabName
    {
        get { return "FamilyWarRankView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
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

    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("BtnClose");
        m_btnClose.onClick = OnClickClose;            
        m_btnNext = FindComponent<Button>("BtnNext");
        m_btnNext.onClick = OnClickNext;

        m_btnTabFamily = FindComponent<Button>("BtnFamily");
        m_btnTabFamily.onClick = OnClickTabFamily;
        m_btnTabFamily.label.text = "家族战排行榜";
        m_btnTabWin = FindComponent<Button>("BtnWin");
        m_btnTabWin.onClick = OnClickTabWin;
        m_btnTabWin.label.text = "个人连胜榜";

        goFamilyRank = FindTransform("GoFamilyRank").gameObject;
        itemParent = FindTransform("RankRoot");
        scrollView = FindComponent<UIScrollView>("RankList");

        // The template row stays hidden; each clone is activated on its own in UpdateRankList.
        itemClone = FindTransform("RankItem").gameObject;
        itemClone.SetActive(false);

        m_goScoreEmpty = FindTransform("GoScoreEmpty").gameObject;
        FindComponent<UILabel>("LblScoreEmpty").text = "暂无排名！";


        //王者榜
        goWinRank = FindTransform("GoWinRank").gameObject;
        goWinRank.SetActive(false);
        itemParentWin = FindTransform("WinListRoot");
        scrollViewWin = FindComponent<UIScrollView>("WinRankList");
        // The end of a drag on the win list is what triggers loading of further entries.
        scrollViewWin.onDragFinished = DragFinished;
        itemCloneWin = FindTransform("WinRankItem").gameObject;
        itemCloneWin.SetActive(false);

        // The win list places items with a fixed vertical step of -110 under WinListRoot.
        itemListWin = new ItemListView<FamilyWarWinRank, FwWinRankItem>(itemCloneWin, scrollViewWin,
            0, -110, itemParentWin, 0);
        
        
        m_goEmptyWin = FindTransform("GoListEmpty").gameObject;
        FindComponent<UILabel>("LblEmpty").text = "暂无数据";
        // Subscribes to the VIP-name replies requested in UpdateWinList; it must stay paired with
        // the RemoveEventListener in Destory.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Runs the base teardown, empties both row pools and unsubscribes from VIP-name events.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        itemListWin.ItemList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    /// <summary>
    /// Re-applies the display name on every pooled win row when VIP name data arrives, so rows
    /// already on screen pick up the new names.
    /// </summary>
    private void UpdateVIPName()
    {
        foreach (FwWinRankItem i in itemListWin.ItemList)
        {
            i.SetName();
        }
    }

    /// <summary>
    /// Every open resets to the family tab and requests the score rank, using the same argument as
    /// the family tab handler.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        goFamilyRank.SetActive(true);
        goWinRank.SetActive(false);
        Singleton<FamilyWarControl>.Instance.GetFamilyWarScoreRank(2);

        // When isWarOpen equals 3, Next replaces Close, so leaving goes through OnClickNext and
        // its reward request.
        if (Singleton<FamilyWarModel>.Instance.isWarOpen == 3)
        {
            m_btnClose.SetActive(false);
            m_btnNext.SetActive(true);
        }
        else
        {
            m_btnClose.SetActive(true);
            m_btnNext.SetActive(false);
        }
    }

    private void OnClickClose(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// Closes this view first, then asks FamilyWarControl for the war reward.
    /// </summary>
    private void OnClickNext(GameObject go)
    {
        CloseView();
        Singleton<FamilyWarControl>.Instance.GetFamilyWarReward();
    }


    private void OnClickTabFamily(GameObject go)
    {
        goFamilyRank.SetActive(true);
        goWinRank.SetActive(false);
        Singleton<FamilyWarControl>.Instance.GetFamilyWarScoreRank(2);
    }

    /// <summary>
    /// Hides the old win rows before the request, so stale entries are not shown while the reply is
    /// pending; the start argument is 1 here and Count + 1 in DragFinished.
    /// </summary>
    private void OnClickTabWin(GameObject go)
    {
        goFamilyRank.SetActive(false);
        goWinRank.SetActive(true);
        itemListWin.CloseAllItem();
        Singleton<FamilyWarControl>.Instance.GetFamilyWarWinRank(1);
    }

    

    /// <summary>
    /// Rebuilds the family grid from familyWarScoreRank. Pooled rows are reused by index, and new
    /// ones are cloned only past the end of the pool. Nothing happens unless the view is open and
    /// loaded.
    /// </summary>
    public void UpdateRankList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;

        List<FamilyWarScoreRank> scoreRank = Singleton<FamilyWarModel>.Instance.familyWarScoreRank;
        int n = scoreRank.Count;
        float offsetX = 460;
        float offsetY = -95;

        for (int i = 0; i < n; i++)
        {
            WarRankItem item;
            // Example: with 5 entries and 3 pooled rows, rows 0 to 2 are reused and rows 3 and 4
            // are cloned; entry 3 lands at column 1, row 1 (460, -95) and entry 4 at column 0, row
            // 2 (0, -190).
            if (i < itemList.Count)
            {
                item = itemList[i];
            }
            else
            {
                int posI = i % COL_NUM;
                int posJ = i / COL_NUM;
                GameObject go = Instantiate(itemClone) as GameObject;
                go.SetActive(true);
                go.transform.parent = itemParent;
                // Position is set only when a row is created; a reused row keeps its cell, because
                // index i always maps to the same cell.
                go.transform.localPosition = new Vector3(offsetX * posI, offsetY * posJ, 0);
                go.transform.localScale = Vector3.one;
                item = new WarRankItem(go);
                itemList.Add(item);
            }
            item.SetActive(true);
            item.SetData(scoreRank[i]);
        }
        // Hides pooled rows past the current count; for example, a pool of 6 with 4 entries hides
        // rows 4 and 5.
        for (int i = n; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        // Returns the grid to its start after the content has changed.
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
        // The empty notice is shown only when there are no entries.
        m_goScoreEmpty.SetActive(n == 0);
    }

    /// <summary>
    /// Pushes the whole familyWinRank list into itemListWin, then collects every pid to load head
    /// images and to request VIP names; the name reply comes back through UpdateVIPName.
    /// </summary>
    public void UpdateWinList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        itemListWin.UpdateList(Singleton<FamilyWarModel>.Instance.familyWinRank, false, false);
        List<ulong> pids = new List<ulong>();
        int n = Singleton<FamilyWarModel>.Instance.familyWinRank.Count;
        for (int i = 0; i < n; i++)
        {
            pids.Add(Singleton<FamilyWarModel>.Instance.familyWinRank[i].pid);
        }
        itemListWin.UpdateHead(pids);

        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);

        m_goEmptyWin.SetActive(n == 0);
        // With more than 20 entries only the scrollbars are refreshed, without resetting the
        // scroll position; shorter lists are reset to the start.
        if (n > 20)
            scrollViewWin.UpdateScrollbars(true);
        else
        {
            scrollViewWin.ResetPosition();
            scrollViewWin.UpdatePosition();
        }
    }

    /// <summary>
    /// Runs when a drag on the win list ends. At the very bottom (scrollbar value exactly 1) with
    /// dragEnd set, it requests entries from Count + 1 (for example from 21 when 20 are held) and
    /// clears dragEnd. The next drag ending at the bottom then falls to the else branch and only
    /// re-arms it.
    /// </summary>
    void DragFinished()
    {
        if (scrollViewWin.verticalScrollBar.value == 1f && dragEnd)
        {
            dragEnd = false;
            Singleton<FamilyWarControl>.Instance.GetFamilyWarWinRank(Singleton<FamilyWarModel>.Instance.familyWinRank.Count + 1);
        }
        else
        {
            dragEnd = true;
        }
    }
}


/// <summary>
/// One cell of the family score grid, wrapped around a cloned GameObject; SetData must run before
/// GetColor, which reads curData.
/// </summary>
public class WarRankItem : ItemView
{
    private UISprite m_spRank;
    private UILabel m_lblRank;
    private UISprite m_spFlag;
    private UILabel m_lblFamilyName;
    private UILabel m_lblScore;

    private FamilyWarScoreRank curData;

    public WarRankItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
        m_spRank = FindComponent<UISprite>("ImgRank");
        m_lblRank = FindComponent<UILabel>("lblRank");
        m_spFlag = FindComponent<UISprite>("ImgFlag");
        m_lblFamilyName = FindComponent<UILabel>("lblName");
        m_lblScore = FindComponent<UILabel>("lblScore");        
    }

    public void SetData(FamilyWarScoreRank data)
    {
        curData = data;
        m_lblFamilyName.text = string.Format(GetColor(), curData.fname);
        m_lblScore.text = string.Format(GetColor(), curData.score);
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(curData.flag);
        SetRank(curData.rank);
    }

    /// <summary>
    /// A rank of -1 shows "--" with no sprite. Values below 4 show the sprite named "NO" plus the
    /// rank, for example "NO2", and clear the text. Larger ranks show the number in the row's
    /// color.
    /// </summary>
    public void SetRank(int rank)
    {

        if (m_spRank == null)
            return;
        if (rank==-1)
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = "--";
        }
        else if (rank<4)
        {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank;
            m_lblRank.text = "";
        }
        else
        {
            m_spRank.gameObject.SetActive(false);
            m_lblRank.text = string.Format(GetColor(), rank);
        }
    }

    /// <summary>
    /// Returns a format string that wraps {0} in an NGUI color tag. Rows whose family id equals the
    /// player's own family id get the second tag; for example, fname "A" then becomes
    /// "[008c4d]A[-]".
    /// </summary>
    private string GetColor()
    {
        string textColor = "[ffffff]" + "{0}" + "[-]";

        if (curData.fid == Singleton<FamilyModel>.Instance.myFamilyInfo.fid)
            textColor = "[008c4d]" + "{0}" + "[-]";

        return textColor;
    }

}
