/*
 * Lists players who can be invited to the team, under Friend, Near and Family tabs. Choosing a tab
 * opens the waiting view and sends the matching request. The list is only drawn when
 * UpdatePlayerList is called; it reads PersonCenterModule.invitePlayerList, closes the waiting
 * view and asks for VIP names. Rows come from a pool that grows on demand and is hidden between
 * refreshes. UpdateHead and the Receive_VIP_Name listener refresh head images and names on the
 * pooled rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class InviteMainView : BaseView<InviteMainView>
{
    public override string prefabName
    {
        get
        {
            return "InviteMainView";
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

    #region 控件
    UILabel m_lblTitle;
    UILabel m_lblTitleLocation;
    TwoStatusTabBtnList m_tblTab;
    Button m_btnFriend;
    Button m_btnNear;
    Button m_btnFamily;
    Button m_btnRefresh;
    Button m_btnInviteAll;

    GameObject m_goEmpty;
    UILabel   m_lblEmpty;
    //INList
    Transform itemParent;
    UIScrollView scrollView;
    GameObject itemClone;
    /// <summary>
    /// Pool of row components. Rows are created once and reused; only Destory clears the list.
    /// </summary>
    private List<InvitePlayerItem> itemList = new List<InvitePlayerItem>();

    /// <summary>
    /// Head keys passed to the last UpdateHead call, kept so their AssetManager callbacks can be
    /// removed on the next call.
    /// </summary>
    private Dictionary<ulong, string> myHeads = new Dictionary<ulong, string>();

    /// <summary>
    /// Passed to each row's SetData, so every row is filled according to the tab that loaded it.
    /// </summary>
    public InviteViewTab curTabType = InviteViewTab.Friend;

    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_lblTitle = FindComponent<UILabel>("LblIMTitle");
        m_lblTitle.text = TLanguage.GetContent(240220);
        m_lblTitleLocation = FindComponent<UILabel>("LblTitleLocation");//根据界面状态内容变化
        FindComponent<UILabel>("LblTitleName").text = TLanguage.GetContent(230301);
        FindComponent<UILabel>("LblTitleGrade").text = TLanguage.GetContent(230007);

        m_tblTab = FindComponent<TwoStatusTabBtnList>("GoIMTab");
        m_btnFriend = FindComponent<Button>("BtnFriend");
        m_btnFriend.onClick = OnClickFriend;
        m_btnFriend.label.text = TLanguage.GetContent(240209);
        m_btnNear = FindComponent<Button>("BtnNear");
        m_btnNear.onClick = OnClickNear;
        m_btnNear.label.text = TLanguage.GetContent(240221);
        m_btnFamily = FindComponent<Button>("BtnFamily");
        m_btnFamily.onClick = OnClickFamily;
        m_btnFamily.label.text = TLanguage.GetContent(240473);
        m_btnRefresh = FindComponent<Button>("BtnReflesh");
        m_btnRefresh.label.text = TLanguage.GetContent(240222);
        m_btnRefresh.onClick = OnClickRefresh;
        m_btnInviteAll = FindComponent<Button>("BtnInviteAll");
        m_btnInviteAll.label.text = "全部邀请";
        m_btnInviteAll.onClick = OnClickInviteAll;

        itemParent = FindTransform("PlayerListRoot");
        scrollView = FindComponent<UIScrollView>("PlayerList");
        itemClone = FindTransform("PlayerItem").gameObject;
        itemClone.SetActive(false);

        m_goEmpty = FindTransform("GoEmpty").gameObject;
        m_lblEmpty = FindComponent<UILabel>("InviteEmpty");

        // Added here and removed in Destory; each VIP-name event renames every pooled row.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        myHeads.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Hides the rows from the last opening before the Friend request is sent, so stale players
        // are not shown while waiting.
        CloseAllItem();
        SwitchTabView(InviteViewTab.Friend);        
        // Keeps the tab highlight in step with the Friend list that was just requested.
        m_tblTab.SetCurrentDownButton(0);
    }
    #endregion

    #region ButtonEvent
    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    void OnClickFriend(GameObject go)
    {
        SwitchTabView(InviteViewTab.Friend);
    }

    void OnClickNear(GameObject go)
    {
        SwitchTabView(InviteViewTab.Near);
    }

    void OnClickFamily(GameObject go)
    {
        SwitchTabView(InviteViewTab.Family);
    }

    void OnClickRefresh(GameObject go)
    {
        Singleton<WaitingView>.Instance.OpenView();
        // Only the Near list is fetched again; the button is visible on that tab alone.
        Singleton<PersonCenterModule>.Instance.GetNearInvitePlayer();
    }

    void OnClickInviteAll(GameObject go)
    {
        // Invites everyone in the shared list, which holds whatever the most recently loaded tab
        // returned.
        List<FriendData> allInvitePlayerList = Singleton<PersonCenterModule>.Instance.invitePlayerList;
        for (int index = 0, max = allInvitePlayerList.Count; index < max; index++)
        {
            Singleton<TeamControl>.Instance.InviteTeamer(allInvitePlayerList[index].Id);
        }
    }
    #endregion

    #region function

    public void SwitchTabView(InviteViewTab tab)
    {
        // The waiting view opened here is closed by UpdatePlayerList once the rows are drawn.
        Singleton<WaitingView>.Instance.OpenView();
        curTabType = tab;
        switch (tab)
        {
            case InviteViewTab.Friend:
                Singleton<FriendControl>.Instance.Send1613_RequestTrueFriendList();
                m_lblTitleLocation.text = TLanguage.GetContent(230302);
                m_lblEmpty.text = TLanguage.GetContent(240176);
                m_btnRefresh.SetActive(false);
                break;
            case InviteViewTab.Near:
                Singleton<PersonCenterModule>.Instance.GetNearInvitePlayer();
                m_lblTitleLocation.text = TLanguage.GetContent(240223);
                m_lblEmpty.text = TLanguage.GetContent(240224);
                m_btnRefresh.SetActive(true);
                break;
            case InviteViewTab.Family:
                Singleton<FriendControl>.Instance.Send1618_RequestFamilyOnlineList();
                m_lblTitleLocation.text = TLanguage.GetContent(240474);
                m_lblEmpty.text = TLanguage.GetContent(240475);
                m_btnRefresh.SetActive(false);
                break;
        }
    }

    public void UpdatePlayerList()
    {
        // Returns when the view is not open or not loaded, so a late reply does not touch a hidden
        // view.
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        CloseAllItem();
        List<FriendData> playerList = Singleton<PersonCenterModule>.Instance.invitePlayerList;
        int max = playerList.Count;
        // Each row sits 80 units below the previous one. For example, row 2 is at y -160.
        float height = -80;
        InvitePlayerItem playerItem;
        List<ulong> pidList=new List<ulong>();
        for (int i = 0; i < max; i++)
        {
            // The pool only grows. A new row is made only when the list is longer than any before
            // it, and CreateMailItem appends it so that itemList[i] then finds it.
            if (i >= itemList.Count)
            {
                playerItem = CreateMailItem(i, height);
            }
            playerItem = itemList[i];
            playerItem.SetActive(true);
            playerItem.SetData(playerList[i],curTabType);
            pidList.Add(playerList[i].Id);
        }
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
        // The empty tip shows only when the list has no players.
        if (max > 0) m_goEmpty.SetActive(false);
        else m_goEmpty.SetActive(true);
        Singleton<WaitingView>.Instance.CloseView();
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pidList, false);
    }

    private void CloseAllItem()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Removes the head callbacks for the previous map before keeping the new one. It then updates
    /// only the rows whose player Id is a key in the new map.
    /// </summary>
    public void UpdateHead(Dictionary<ulong, string> heads)
    {
        foreach (KeyValuePair<ulong,string> pair in myHeads)
        {
            AssetManager.Instance.RemoveHeadCallback(pair.Value);
        }
        myHeads = heads;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (heads.ContainsKey(itemList[i].friendData.Id))
            {
                itemList[i].UpdateHead(heads[itemList[i].friendData.Id]);
            }
        }    
    }

    void UpdateVIPName()
    {
        foreach (InvitePlayerItem item in itemList)
        {
            item.SetName();
        }
    }
    #endregion

    #region CreateItem
    /// <summary>
    /// Clones the hidden template under the list root at y = index * height, adds an
    /// InvitePlayerItem and appends it to the pool. The caller passes index equal to
    /// itemList.Count, so each position matches its pool slot.
    /// </summary>
    private InvitePlayerItem CreateMailItem(int index,float height)
    {
        GameObject o;
        o = GameObject.Instantiate(itemClone) as GameObject;
        o.SetActive(true);
        o.transform.parent=itemParent;
        o.transform.localPosition = new Vector3(0, index * height, 0);
        o.transform.localScale = Vector3.one;
        InvitePlayerItem playerItem = o.AddComponent<InvitePlayerItem>();

        itemList.Add(playerItem);
        return playerItem;
    }
    #endregion

}
