/*
 * Builds the full-screen family browsing screen with a nearby-families panel, a friends'-families
 * panel and a separate focus view, switched by a tab strip. Picking the Near or Friend tab asks
 * FamilyControl for data, and the reply is drawn later by UpdateFamilyList or
 * UpdateFriendFamilyList. Both methods reuse pooled row objects, fill them, then request VIP names
 * and, for friend rows, head image URLs. The VIP name event and the head URL callback walk the
 * pooled rows again to refresh labels and pictures once those asynchronous replies arrive. Rows
 * are hidden rather than destroyed between refreshes, and the pools are cleared in Destory.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// Wraps one instantiated nearby-family row: the constructor binds child widgets by name, and
/// SetData has to run before any click or SetName, because they all read curData.
/// </summary>
public class FamilyNearItem:ItemView
{
    private UILabel m_lblId;
    private UILabel m_lblName;
    private UISprite m_spFlag;
    private UILabel m_lblMember;
    private UILabel m_lblDistance;
    private UILabel m_lblPName;
    private UISprite m_spPHead;
    private UITexture m_texPHead;
    private UISprite m_spPSex;
    private Button m_btnJoin;
    private Button m_btnPatriarch;
    private Button m_btnFamily;
    private HeadItem m_HeadItem;
    /// <summary>
    /// The record last passed to SetData; the click handlers and SetName read its fid and
    /// leaderPid, so it stays null until the first SetData call.
    /// </summary>
    public FamilyListData curData;

    public FamilyNearItem(GameObject go)
    {
        transform = go.transform;
        // FillNameData indexes the row's children so the FindComponent lookups below can resolve
        // by name, which is why it has to come first.
        FillNameData(transform);
        m_lblId = FindComponent<UILabel>("LblID");
        m_lblName = FindComponent<UILabel>("LblName");
        m_spFlag = FindComponent<UISprite>("ImgFlag");
        m_lblMember = FindComponent<UILabel>("LblMember");
        m_lblDistance = FindComponent<UILabel>("LblDistance");
        m_lblPName = FindComponent<UILabel>("LblPName");
        m_spPHead = FindComponent<UISprite>("PHeadFg");
        m_texPHead = FindComponent<UITexture>("PHeadFgTex");
        m_spPSex = FindComponent<UISprite>("ImgPSex");
        m_btnJoin = FindComponent<Button>("BtnJoin");
        // Handlers are assigned with = rather than +=, so each button keeps just this one click
        // handler even if a row were rebuilt.
        m_btnJoin.onClick = ClickJoin;
        m_btnJoin.label.text = TLanguage.GetContent(240334);
        m_btnPatriarch = FindComponent<Button>("GoPatriarch");
        m_btnPatriarch.onClick = ClickPatriarch;
        m_btnFamily = FindComponent<Button>("GoFamily");
        m_btnFamily.onClick = ClickFamily;

        // HeadItem is given both the sprite and the texture widget for the leader's head, and
        // SetData later hands it the leader pid to show.
        m_HeadItem = new HeadItem(m_spPHead, m_texPHead);
    }

    void ClickJoin(GameObject go)
    {
        // Sends a join request for this row's family id; the outcome is handled inside
        // FamilyControl, not in this row.
        Singleton<FamilyControl>.Instance.JoinFamilyReq(curData.fid);
    }

    void ClickPatriarch(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.leaderPid, true, true);
    }

    void ClickFamily(GameObject go)
    {
        Singleton<FamilyModel>.Instance.OpenOtherFamilyView(curData.fid);
    }


    /// <summary>
    /// The family level selects a TFamily row whose member_count_limit is the denominator of the
    /// member label. For example, 12 members in a family whose level has a limit of 30 shows
    /// "12/30".
    /// </summary>
    public void SetData(FamilyListData data)
    {
        curData = data;
        TFamily table = TData<TFamily>.GetData(data.level);
        m_lblId.text = data.fid.ToString();
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(data.flag);
        m_lblName.text = data.name;
        m_lblMember.text = data.memberNum + "/" + table.member_count_limit;
        m_lblDistance.text = CommonUtils.GetDistanceContend(data.distance);
        SetSex(m_spPSex, data.leaderSex);
        m_lblPName.text = data.leaderName;
        m_HeadItem.SetData(data.leaderPid);
    }

    /// <summary>
    /// Any value other than 1 falls into the second branch, so 0 or an unknown value also gets the
    /// girl icon.
    /// </summary>
    public void SetSex(UISprite sp, int sex)
    {
        if (sex == 1)//男
            sp.spriteName = "icon_boy";
        else//女
            sp.spriteName = "icon_girl";
    }

    /// <summary>
    /// Called by the view when VIP names arrive: PersonCenterModule writes the leader's VIP-styled
    /// name into the leader label, replacing the plain leaderName that SetData wrote.
    /// </summary>
    public void SetName()
    {
        if (m_lblName == null) return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(curData.leaderPid, m_lblPName);
    }
}

public class FamilyNearView:BaseView<FamilyNearView>
{
    private GameObject m_goNear;
    private GameObject m_goFriend;

    private Button m_btnCreate;
    private Button m_btnSearch;
    private TwoStatusTabBtnList m_tblTab;
    private Button m_btnNearTab;
    private Button m_btnFriendTab;
    private Button m_btnFocusTab;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    private GameObject m_goEmpty;
    private Button m_btnRefresh;

    private Transform itemParentF;
    private UIScrollView scrollViewF;
    private GameObject itemCloneF;
    private GameObject m_goREmpty;

    /// <summary>
    /// Row pools for the two panels. They only grow: each update hides every row, then reactivates
    /// and refills the first N, creating new ones only when N exceeds the pool size.
    /// </summary>
    private List<FamilyNearItem> itemList = new List<FamilyNearItem>();
    private List<FamilyRecommendItem> itemFriendList = new List<FamilyRecommendItem>();

    #region BaseView
    
    public override string prefabName
    {
        get { return "FamilyNearView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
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
        // The close button is wired with +=, while every other button in Init replaces its handler
        // with =.
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;

        m_btnCreate = FindComponent<Button>("BtnCreate");
        m_btnCreate.onClick = OnClickCreate;
        m_btnCreate.label.text = TLanguage.GetContent(240318);
        m_btnSearch = FindComponent<Button>("BtnSearch");
        m_btnSearch.onClick = OnClickSearch;

        m_goNear = FindTransform("GoNear").gameObject;
        m_goFriend = FindTransform("GoFriend").gameObject;

        m_tblTab = FindComponent<TwoStatusTabBtnList>("GoTabs");
        m_btnNearTab = FindComponent<Button>("BtnNear");
        m_btnNearTab.onClick = OnClickNear;
        m_btnNearTab.label.text = TLanguage.GetContent(240415);
        m_btnFriendTab = FindComponent<Button>("BtnFriend");
        m_btnFriendTab.onClick = OnClickFriend;
        m_btnFocusTab = FindComponent<Button>("BtnFocusTab");
        m_btnFocusTab.onClick = ClickbtnFocusTab;
        m_btnFocusTab.label.text = TLanguage.GetContent(240142);
        //附近公会
        itemParent = FindTransform("NearRoot");
        scrollView = FindComponent<UIScrollView>("NearList");
        itemClone = FindTransform("NearItem").gameObject;
        // The template row is hidden so it never shows in the list itself; it only serves as the
        // source for Object.Instantiate in UpdateFamilyList.
        itemClone.SetActive(false);
        m_goEmpty = FindTransform("GoEmpty").gameObject;
        m_btnRefresh = FindComponent<Button>("BtnRefresh");
        m_btnRefresh.onClick = ClickRefresh;

        FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(240069);
        FindComponent<UILabel>("LblTitleMember").text = TLanguage.GetContent(240302);
        FindComponent<UILabel>("LblTitleDis").text = TLanguage.GetContent(240223);
        FindComponent<UILabel>("LblTitlePatriarch").text = TLanguage.GetContent(240320);
        FindComponent<UILabel>("LblNearEmpty").text = TLanguage.GetContent(240416);
        FindComponent<UILabel>("LblRecommendDesc").text = TLanguage.GetContent(240391);
        //好友公会
        FindComponent<UILabel>("LblTitleID").text = "ID";
        FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(240069);
        FindComponent<UILabel>("LblTitleMember").text = TLanguage.GetContent(240302);
        FindComponent<UILabel>("LblTitleFriend").text = TLanguage.GetContent(240319);
        FindComponent<UILabel>("LblFTitlePatriarch").text = TLanguage.GetContent(240320);
        itemParentF = FindTransform("RecommendRoot");
        scrollViewF = FindComponent<UIScrollView>("RecommendList");
        itemCloneF = FindTransform("RecommendItem").gameObject;
        itemCloneF.SetActive(false);
        m_goREmpty = FindTransform("GoREmpty").gameObject;
        FindComponent<UILabel>("LblRecommendEmpty").text = TLanguage.GetContent(240331);

        // This listener is removed in Destory. Without that removal, the dispatcher would keep
        // calling UpdateVIPName on a destroyed view.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        itemFriendList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    void UpdateVIPName()
    {
        foreach (FamilyNearItem item in itemList)
        {
            item.SetName();
        }

        foreach (FamilyRecommendItem item in itemFriendList)
        {
            item.SetName();
        }
    }

    /// <summary>
    /// Each open first hides rows left from a previous visit, then selects the Near tab, which also
    /// requests the nearby list. SetCurrentDownButton(0) keeps the tab strip highlight in step with
    /// that choice. The create button is shown only when the player has no family.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        CloseAllItem();
        SwitchTabView(FamilyCreateTab.Near);
        m_tblTab.SetCurrentDownButton(0);
        Singleton<FamilyControl>.Instance.GetPersonNotice();
        Singleton<FamilyControl>.Instance.GetInviteNotice();
        if (m_btnCreate != null)
        {
            m_btnCreate.SetActive(!Singleton<FamilyModel>.Instance.IsHadFamily());
        }
    }

    /// <summary>
    /// Resets the panels to the Near layout and closes FamilyFocusView. That view is opened
    /// separately by the Focus tab and would otherwise stay open after this one closes.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        m_goNear.SetActive(true);
        m_goFriend.SetActive(false);
        Singleton<FamilyFocusView>.Instance.CloseView(0);
    }
    #endregion

    #region Event Handle

    private void ClickbtnClose(GameObject go)
    {
        CloseView(0);
    }

    private void OnClickCreate(GameObject go)
    {
        // Compares the player's gradeStar with the global family_grade_limit. Below the limit, a
        // two-second notice appears and the create view is not opened.
        int gradeLimit = TGlobalParam.GetInt("family_grade_limit");
        if (Singleton<PersonCenterModule>.Instance.myPcData.gradeStar < gradeLimit)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240395), 2f);
            return;
        }
        Singleton<FamilyCreateView>.Instance.OpenView(0);
    }

    private void OnClickSearch(GameObject go)
    {
        Singleton<FamilySearchView>.Instance.OpenView(0);
    }

    private void ClickRefresh(GameObject go)
    {
        // Re-requests the nearby list; the panel is redrawn when UpdateFamilyList is called with
        // the result.
        Singleton<FamilyControl>.Instance.GetFamilyNearList();
    }

    private void OnClickNear(GameObject go)
    {
        SwitchTabView(FamilyCreateTab.Near);
    }

    private void OnClickFriend(GameObject go)
    {
        SwitchTabView(FamilyCreateTab.Friend);
    }

    private void ClickbtnFocusTab(GameObject go)
    {
        SwitchTabView(FamilyCreateTab.Focus);
    }

    /// <summary>
    /// Returns early while m_goNear is null, that is, before Init has bound the panels. Near and
    /// Friend request fresh data on every selection and close the focus view. Focus hides both
    /// panels and opens FamilyFocusView, with no data request here.
    /// </summary>
    public void SwitchTabView(FamilyCreateTab tab)
    {
        if (m_goNear == null) return;
        switch (tab)
        {
            case FamilyCreateTab.Near:
                Singleton<FamilyControl>.Instance.GetFamilyNearList();
                m_goNear.SetActive(true);
                m_goFriend.SetActive(false);
                Singleton<FamilyFocusView>.Instance.CloseView(0);
                break;
            case FamilyCreateTab.Friend:
                Singleton<FamilyControl>.Instance.GetFriendFamily();
                m_goNear.SetActive(false);
                m_goFriend.SetActive(true);
                Singleton<FamilyFocusView>.Instance.CloseView(0);
                break;
            case FamilyCreateTab.Focus:
                m_goNear.SetActive(false);
                m_goFriend.SetActive(false);
                Singleton<FamilyFocusView>.Instance.OpenView(0);
                break;
        }
    }
    #endregion

    #region Near
    /// <summary>
    /// Does nothing unless the view is open and loaded, since the reply can arrive after the view
    /// has closed. Rows beyond the pool size are cloned from itemClone and placed 100 units apart
    /// going down; for example, a new row at i = 3 sits at y = -300. Reused rows keep their earlier
    /// position.
    /// </summary>
    public void UpdateFamilyList(List<FamilyListData> nearFamily)
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        CloseAllItem();
        int itemCount = nearFamily.Count;
        float offset = -100f;
        List<ulong> vipPids = new List<ulong>();
        FamilyNearItem item;
        for (int i = 0; i < itemCount; i++)
        {
            if (i >= itemList.Count)
            {
                GameObject go = (GameObject)Object.Instantiate(itemClone);
                go.SetActive(true);
                go.transform.parent = itemParent;
                go.transform.localPosition = new Vector3(0, i * offset, 0);
                go.transform.localScale = Vector3.one;
                item = new FamilyNearItem(go);
                itemList.Add(item);
            }
            // Reads the row back from the pool so newly created and reused rows follow the same
            // activate-and-fill path.
            item = itemList[i];
            item.SetActive(true);
            item.SetData(nearFamily[i]);
            vipPids.Add(nearFamily[i].leaderPid);
        }
        // All shown leader pids go out in one VIP name request; its reply raises Receive_VIP_Name,
        // which runs UpdateVIPName and SetName on each row.
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(vipPids);
        // The scroll view recomputes its bounds after the rows change and then resets its
        // position, so a shorter list is not left scrolled past its end.
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
        // The empty placeholder appears exactly when zero families came back.
        m_goEmpty.SetActive(itemCount == 0);
        Singleton<WaitingView>.Instance.CloseView(0);
    }

    void CloseAllItem()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
    }
    #endregion

    #region Friend
    /// <summary>
    /// Reads its data from FamilyModel.friendFamily rather than a parameter, so the model has to be
    /// updated before this is called. Rows are built the same way as in UpdateFamilyList, using the
    /// friend-tab template and parent.
    /// </summary>
    public void UpdateFriendFamilyList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        CloseAllItemFriend();
        var familyList = Singleton<FamilyModel>.Instance.friendFamily;
        int itemCount = familyList.Count;
        float offset = -100f;
        FamilyRecommendItem item;
        List<ulong> heads = new List<ulong>();
        for (int i = 0; i < itemCount; i++)
        {
            if (i >= itemFriendList.Count)
            {
                GameObject go = (GameObject)Object.Instantiate(itemCloneF);
                go.SetActive(true);
                go.transform.parent = itemParentF;
                go.transform.localPosition = new Vector3(0, i * offset, 0);
                go.transform.localScale = Vector3.one;
                item = new FamilyRecommendItem(go);
                itemFriendList.Add(item);
            }

            item = itemFriendList[i];
            item.SetActive(true);

            item.SetData(familyList[i]);
            // Collects each friend_id and first_leader_id without duplicates. For example, two
            // rows that share one leader but have different friends yield three pids, not four.
            // This list feeds both the head URL load and the VIP name request.
            if (!heads.Contains(familyList[i].friend_id))
                heads.Add(familyList[i].friend_id);
            if (!heads.Contains(familyList[i].first_leader_id))
                heads.Add(familyList[i].first_leader_id);
        }
        scrollViewF.UpdatePosition();
        scrollViewF.ResetPosition();
        //获取头像
        GetHeadUrl(heads);
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(heads);
        m_goREmpty.SetActive(itemCount == 0);
        Singleton<WaitingView>.Instance.CloseView(0);
    }

    void CloseAllItemFriend()
    {
        for (int i = 0; i < itemFriendList.Count; i++)
        {
            itemFriendList[i].SetActive(false);
        }
    }

    /// <summary>
    /// The load finishes later, so the callback checks isOpened; if the view has been closed by
    /// then, the returned URLs are dropped.
    /// </summary>
    public void GetHeadUrl(List<ulong> headList)
    {
        AssetManager.Instance.LoadHeadUrl(headList,
                                          (heads) =>
                                          {
                                              if (isOpened)
                                              UpdateHead(heads);
                                          });
    }

    /// <summary>
    /// Matches every pooled friend row, hidden ones included, against the returned map. A match on
    /// friend_id updates the friend head, and a match on first_leader_id updates the leader head,
    /// using each row's current fgData.
    /// </summary>
    public void UpdateHead(Dictionary<ulong, string> heads)
    {
        for (int i = 0; i < itemFriendList.Count; i++)
        {
            if (heads.ContainsKey(itemFriendList[i].fgData.friend_id))
            {
                itemFriendList[i].UpdateFHead(heads[itemFriendList[i].fgData.friend_id]);
            }
            if (heads.ContainsKey(itemFriendList[i].fgData.first_leader_id))
            {
                itemFriendList[i].UpdatePHead(heads[itemFriendList[i].fgData.first_leader_id]);
            }
        }
    }
    #endregion
}
