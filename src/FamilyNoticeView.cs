/*
 * Shows the family notice list and, for a family leader, an apply-list panel and its marker.
 * Opening the view hides old notice rows and asks FamilyControl for notices, which come back
 * through UpdateNoticeList into an ItemListView. The apply button opens the apply panel and
 * requests applications, which UpdateApplyList draws from a pool of FamilyApplyItem components.
 * UpdateHead and the VIP name event refresh those apply rows afterwards. The leader check is
 * repeated on open, in the click handlers and in ShowApplyMark, so these handlers keep the marker
 * and the apply panel away from non-leaders.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class FamilyNoticeView : BaseView<FamilyNoticeView>
{
    private Button m_btnApply;
    private GameObject m_goApplyMark;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private ItemListView<FamilyNoticeData, FamilyNoticeItem> itemListNew;

    private GameObject m_goApplyView;
    private Button m_btnCloseApply;
    private Button m_btnIgnoreAll;

    private Transform itemApplyParent;
    private UIScrollView scrollViewApply;
    private GameObject itemApplyClone;
    private GameObject m_goApplyEmpty;

    private List<FamilyNoticeItem> itemList = new List<FamilyNoticeItem>();
    private List<FamilyApplyItem> itemApplyList = new List<FamilyApplyItem>(); 

    public override string prefabName
    {
        get { return "FamilyNoticeView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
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

    protected override void Init()
    {
        m_btnApply = FindComponent<Button>("BtnApply");
        m_btnApply.onClick = OnClickApply;
        m_btnApply.label.text = TLanguage.GetContent(240355);
        m_goApplyMark = FindTransform("ImgApplyMark").gameObject;

        itemParent = FindTransform("NoticeListRoot");
        scrollView = FindComponent<UIScrollView>("NoticeList");
        itemClone = FindTransform("NoticeItem").gameObject;
        itemClone.SetActive(false);
        // Notice rows are managed by ItemListView, with the hidden template, scroll view and
        // parent handed over, instead of the hand-built pool used for apply rows.
        itemListNew = new ItemListView<FamilyNoticeData, FamilyNoticeItem>(itemClone, scrollView, 0, -85, itemParent);

        m_goApplyView = FindTransform("GoApplyList").gameObject;
        m_btnCloseApply = FindComponent<Button>("BtnCloseApply");
        m_btnCloseApply.onClick = OnClickCloseApply;
        m_btnCloseApply.label.text = TLanguage.GetContent(240044);
        m_btnIgnoreAll = FindComponent<Button>("BtnIgnoreAll");
        m_btnIgnoreAll.onClick = OnClickIgnoreAll;
        m_btnIgnoreAll.label.text = TLanguage.GetContent(240345);
        FindComponent<UILabel>("LblApplyListTitle").text = TLanguage.GetContent(240337);

        itemApplyParent = FindTransform("ApplyListRoot");
        scrollViewApply = FindComponent<UIScrollView>("ApplyList");
        itemApplyClone = FindTransform("ApplyItem").gameObject;
        itemApplyClone.SetActive(false);
        m_goApplyEmpty = FindTransform("GoApplyEmpty").gameObject;

        FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(230301);
        FindComponent<UILabel>("LblTitleTime").text = TLanguage.GetContent(240338);
        FindComponent<UILabel>("LblTitleGrade").text = TLanguage.GetContent(230007);
        FindComponent<UILabel>("LblApplyEmpty").text = TLanguage.GetContent(240335);

        // The ApplyMark event carries a bool, which ShowApplyMark shows only if the player is the
        // leader of their own family.
        EventDispatcher.AddEventListener<bool>(FamilyEvent.ApplyMark, ShowApplyMark);
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        itemApplyList.Clear();
        // Clears the ItemListView's own row list along with the local pools, so no stale row
        // objects survive a rebuild of the view.
        itemListNew.ItemList.Clear();
        EventDispatcher.RemoveEventListener<bool>(FamilyEvent.ApplyMark, ShowApplyMark);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    void UpdateVIPName()
    {
        foreach (FamilyApplyItem item in itemApplyList)
        {
            item.SetName();
        }
    }

    /// <summary>
    /// Stale notice rows are hidden before the fetch, and the marker is restored from
    /// FamilyModel.ApplyMark so it is correct before any new event arrives.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        itemListNew.CloseAllItem();
        Singleton<FamilyControl>.Instance.GetFamilyNoticeList();
        ShowApplyMark(Singleton<FamilyModel>.Instance.ApplyMark);
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            m_btnApply.SetActive(true);
        else
            m_btnApply.SetActive(false);
    }

    void OnClickApply(GameObject go)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            ShowApplyListView();
    }

    void OnClickCloseApply(GameObject go)
    {
        m_goApplyView.SetActive(false);
    }

    void OnClickIgnoreAll(GameObject go)
    {
        // Ignore-all sends one apply request to FamilyControl, behind the same leader check as the
        // other apply actions.
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            Singleton<FamilyControl>.Instance.RequestFamilyApplyReq(0, 3);
    }

    /// <summary>
    /// Drops replies that arrive while the view is closed or not yet loaded; otherwise it hides the
    /// old rows and lets ItemListView rebuild from the new list.
    /// </summary>
    public void UpdateNoticeList(List<FamilyNoticeData> noticeList)
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        itemListNew.CloseAllItem();
        itemListNew.UpdateList(noticeList, true, true);
    }

    //Apply list
    public void ShowApplyMark(bool isShow)
    {
        if (Singleton<FamilyModel>.Instance.IsMyFamily() && Singleton<FamilyModel>.Instance.IsFamilyLeader())
            m_goApplyMark.SetActive(isShow);
        else
            m_goApplyMark.SetActive(false);
    }
    /// <summary>
    /// 申请列表
    /// </summary>
    public void ShowApplyListView()
    {
        // Returns early before Init has run. The pool is hidden before the request, so old
        // applicants do not show while the new list is loading.
        if (m_goApplyView == null) return;
        m_goApplyView.SetActive(true);
        CloseAllApplyItem();
        Singleton<FamilyControl>.Instance.GetFamilyApplyList();
    }

    /// <summary>
    /// Pooled like the nearby list, but each new row gets a FamilyApplyItem component added to its
    /// clone, and rows sit 80 units apart; for example, i = 2 lands at y = -160. An empty reply
    /// shows the empty placeholder.
    /// </summary>
    public void UpdateApplyList(List<FamilyPlayerData> applyList)
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        CloseAllApplyItem();
        int itemCount = applyList.Count;
        int offset = -80;
        for (int i = 0; i < itemCount; i++)
        {
            FamilyApplyItem item;
            if (i >= itemApplyList.Count)
            {
                GameObject go = (GameObject)Object.Instantiate(itemApplyClone);
                go.SetActive(true);
                go.transform.parent = itemApplyParent;
                go.transform.localPosition = new Vector3(0, i * offset, 0);
                go.transform.localScale = Vector3.one;
                item = go.AddComponent<FamilyApplyItem>();
                itemApplyList.Add(item);
            }
            item = itemApplyList[i];
            item.SetActive(true);
            item.SetData(applyList[i]);
        }
        m_goApplyEmpty.SetActive(itemCount == 0);
        scrollViewApply.UpdatePosition();
        scrollViewApply.ResetPosition();
    }

    void CloseAllApplyItem()
    {
        for (int i = 0; i < itemApplyList.Count; i++)
        {
            itemApplyList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Walks the whole apply pool, hidden rows included, and updates each row whose curData.pid has
    /// an entry in the returned map.
    /// </summary>
    public void UpdateHead(Dictionary<ulong, string> heads)
    {
        for (int i = 0; i < itemApplyList.Count; i++)
        {
            if (heads.ContainsKey(itemApplyList[i].curData.pid))
            {
                itemApplyList[i].UpdateHead(heads[itemApplyList[i].curData.pid]);
            }
        }
    }

}
