/*
 * Drives the notice popup, which has an activity tab with a picture carousel and a notice tab with
 * scrollable text. Init finds the controls, loads the activity list and attaches a
 * NoticeActController to the picture list. Each open calls SetNoticeType, which fills the text,
 * shows or hides the activity tabs and builds one indicator node per activity. The carousel
 * reports its current picture through SetCurItem, which highlights a node and stores the index
 * used by the open-view button. The notice mark flag lives in NoticeModel and is passed to the
 * login view only when cleared.
 */
using Com.Data;
using Com.SDK;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class NoticeView : BaseView<NoticeView>
{
    public override string prefabName { get { return "NoticeView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }
    public override bool isHideFxWhenOpen { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }

    Button m_btnClose;
    UILabel m_lblTitle;
    UILabel m_lblNotice;
    UILabel m_lblCloseText;
    BoxCollider m_boxNotice;
    UIScrollView m_svText;
    GameObject m_goOpenUrl;
    Button m_btnOpenUrl;
    UILabel m_lblOpenUrl;

    GameObject m_actPicNode;
    GameObject m_goActivity;
    GameObject m_goNotice;
    GameObject m_goActList;

    Button m_btnOpenView;
    Button m_btnActivity;
    Button m_btnNotice;

    UISprite m_noticeMark;
    UISprite m_activityMark;

    /// <summary>
    /// Extra step run after the close button closes the view; only SetIsAllServerMaintenance sets
    /// it.
    /// </summary>
    System.Action closeAction = null;

    float nodePosX;
    float nodePosY = 0;

    /// <summary>
    /// Current carousel activity as reported through SetCurItem; it starts at 1, like the
    /// carousel's own counter.
    /// </summary>
    int curActIdx = 1;
    NoticeType curType = NoticeType.Normal;

    List<Button> listBtnTab = new List<Button>();
    /// <summary>
    /// The two tab lists are paired by index (0 is activity, 1 is notice), and OnClickTab relies on
    /// that order.
    /// </summary>
    List<GameObject> listGoTab = new List<GameObject>();

    List<TNoticeView> listAct = new List<TNoticeView>();
    List<UISprite> listActNode = new List<UISprite>();
    List<NoticeActItem> listActItem = new List<NoticeActItem>();

    protected override void Init()
    {

        m_btnClose = this.FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;
        m_lblTitle = this.FindComponent<UILabel>("NoticeViewTitle");
        m_lblNotice = this.FindComponent<UILabel>("LblNoticeText");
        m_lblCloseText = this.FindComponent<UILabel>("BtnCloseText");
        m_boxNotice = this.FindComponent<BoxCollider>("NoticeItem");
        m_svText = this.FindComponent<UIScrollView>("TextList");
        m_goOpenUrl = FindTransform("GoOpenUrl").gameObject;
        m_btnOpenUrl = this.FindComponent<Button>("BtnOpenUrl");
        m_lblOpenUrl = this.FindComponent<UILabel>("LblOpenUrl");
        m_btnOpenUrl.onClick = OnClickOpenUrl;

        m_goActList = FindTransform("ActPicList").gameObject;
        m_actPicNode = FindTransform("ActivityNode").gameObject;
        m_actPicNode.SetActive(false);

        m_goActivity = FindTransform("Activity").gameObject;
        m_goNotice = FindTransform("Notice").gameObject;

        m_btnOpenView = this.FindComponent<Button>("BtnOpenView");
        m_btnOpenView.onClick = OnClickOpenView;
        m_btnActivity = this.FindComponent<Button>("BtnActivity");
        m_btnActivity.onClick = OnClickTab;
        m_btnNotice = this.FindComponent<Button>("BtnNotice");
        m_btnNotice.onClick = OnClickTab;

        m_noticeMark = this.FindComponent<UISprite>("noticeMark");
        m_activityMark = this.FindComponent<UISprite>("activityMark");

        listGoTab.Add(m_goActivity);
        listGoTab.Add(m_goNotice);
        listBtnTab.Add(m_btnActivity);
        listBtnTab.Add(m_btnNotice);
        listBtnTab[0].SetHighLightState(true);

        listAct = TNoticeView.GetNoticeData();
        // The controller's Awake reads the same notice data to build its pictures.
        m_goActList.AddComponent<NoticeActController>();
        nodePosX = m_actPicNode.transform.localPosition.x;
        nodePosY = m_actPicNode.transform.localPosition.y;

        m_lblTitle.text = TLanguage.GetContent(240042);
        m_btnClose.label.text = TLanguage.GetContent(240044);
        m_btnOpenUrl.label.text = TLanguage.GetContent(240699);
        m_lblOpenUrl.text = TLanguage.GetContent(240698);

        // This listener is removed again in Destory.
        EventDispatcher.AddEventListener<bool>(GameEvent.Enter_Team_Room, Close);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetNoticeType(NoticeType.Normal);

        if (Singleton<LoginView>.Instance.isOpened)
        {
            // Clears the login view's mark when no notice mark is pending.
            if (!Singleton<NoticeModel>.Instance.noticeMark)
                Singleton<LoginView>.Instance.UpdateNoticeMark(false);
        }

        // The open-link group is shown when a global flag equals 1; one raw platform that cannot
        // pay uses its own flag.
        if (SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM && !World.IsCanPay())
        {
            m_goOpenUrl.SetActive(TGlobalParam.GetInt("notify_link_Show_jmcz") == 1);
        }
        else
        {
            m_goOpenUrl.SetActive(TGlobalParam.GetInt("notify_link_Show") == 1);
        }
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        // With no activities and the plain notice shown, closing clears the notice mark.
        if (listAct.Count == 0)
            if (curType == NoticeType.Normal)
                UpdateNoticeMark(false);
    }

    public override void Destory()
    {
        base.Destory();
        // Clearing the lists matters because Init appends to the tab lists without emptying them.
        curActIdx = 1;
        listAct.Clear();
        listGoTab.Clear();
        listBtnTab.Clear();
        listActNode.Clear();
        listActItem.Clear();
        EventDispatcher.RemoveEventListener<bool>(GameEvent.Enter_Team_Room, Close);
    }

    public void SetIsAllServerMaintenance()
    {
        m_lblCloseText.text = "退出游戏";
        // After this call, closing the popup also force-quits the game.
        closeAction = () =>
            {
                SDKCallback.Instance.ForceQuitGame();
            };
    }

    public void SetCurItem(int idx)
    {
        curActIdx = idx;
        // Index 0 maps to the last node and index n to node n-1, so with 3 activities the indexes
        // 0, 1 and 2 highlight nodes 2, 0 and 1.
        if (idx == 0)
            idx += listAct.Count;

        for (var i = 0; i < listActNode.Count; i++)
        {
            if(i == idx - 1)
                listActNode[i].spriteName = "tankuangdi2";
            else
                listActNode[i].spriteName = "tankuangdi";
        }
    }
    
    public void SetNoticeType(NoticeType type)
    {
        curType = type;
        UpdateNoticeMark(Singleton<NoticeModel>.Instance.noticeMark);
        CheckActState(type);
        string content = "";
        int titleLan = 240043;
        int server_id = AppStart.ServerType;

        // Server types 5 and 7 and the DJ version each swap the title and body language ids; other
        // builds keep the title set in Init and body id 240043.
        if(server_id == 5 || server_id == 7)
        {
            m_lblTitle.text = TLanguage.GetContent(240266);
            titleLan = 240267;
        }
        else if(World.IsDJVersion())
        {
            m_lblTitle.text = TLanguage.GetContent(240891);
            titleLan = 240892;
        }

        switch(type)
        {
            case NoticeType.Normal:
                content = TLanguage.GetContent(titleLan);
                break;
            // The server notice text is put before the standard body, each on its own line.
            case NoticeType.MaintainServer:
                content = "\n" + Singleton<LoginModel>.Instance.maintainServerNotice + "\n" + TLanguage.GetContent(titleLan);
                break;
            case NoticeType.NewServer:
                content = "\n" + Singleton<LoginModel>.Instance.newServerNotice + "\n" + TLanguage.GetContent(titleLan);
                break;
            default:
                content = TLanguage.GetContent(titleLan);
                break;
        }
        m_lblNotice.text = content;
        var h = m_lblNotice.height;
        // Resizing the collider to the text height and recomputing the scroll view keeps the whole
        // body scrollable from its start.
        m_boxNotice.size = new Vector3(800, h, 0);
        m_svText.UpdatePosition();
        m_svText.ResetPosition();
    }

    void UpdateActNode()
    {
        // Indicator nodes are built only when there are two or more activities.
        if (listAct.Count > 1)
        {
            GameObject obj;
            UISprite sprite;
            for (var i = 0; i < listAct.Count; i++)
            {
                // Nodes are cloned lazily from the hidden template, so later opens reuse the
                // existing ones.
                if (i >= listActNode.Count)
                {
                    obj = UnityEngine.Object.Instantiate(m_actPicNode);
                    obj.transform.parent = m_actPicNode.transform.parent;
                    obj.transform.localScale = Vector3.one;
                    obj.SetActive(true);
                    sprite = obj.transform.GetComponent<UISprite>();
                    listActNode.Add(sprite);
                }
                // Nodes sit 30 apart, centred on the template: with 3 activities, the offsets are
                // -30, 0 and 30.
                listActNode[i].transform.localPosition = new Vector3(nodePosX + i * 30 - 15 * (listAct.Count - 1), nodePosY);
            }
            SetCurItem(curActIdx);
        }
    }

    void CheckActState(NoticeType type)
    {
        switch (type)
        {
            case NoticeType.Normal:
                // In normal mode, the tabs and activity panel show only when there is at least one
                // activity; server notices always show the notice text alone.
                if (listAct.Count == 0)
                    HideActView(true);
                else
                    HideActView(false);
                UpdateActNode();
                break;
            case NoticeType.MaintainServer:
            case NoticeType.NewServer:
                HideActView(true);
                break;
            default:
                break;
        }

        // The tab label includes the activity count only when there are two or more activities.
        if (listAct.Count > 1)
            m_btnActivity.label.text = TLanguage.GetContent(241028, listAct.Count);
        else
            m_btnActivity.label.text = TLanguage.GetContent(241029);
    }

    void HideActView(bool isHide = true)
    {
        // Hiding removes the tab buttons and shows only the notice panel; showing does the
        // reverse.
        foreach (var btn in listBtnTab)
        {
            btn.SetActive(!isHide);
        }

        m_goNotice.SetActive(isHide);
        m_goActivity.SetActive(!isHide);
    }

    public void UpdateNoticeMark(bool isShow)
    {
        // Returns early until Init has found the mark sprite, leaving the model flag untouched.
        if (m_noticeMark == null) return;

        NGUITools.SetActive(m_noticeMark, isShow);
        Singleton<NoticeModel>.Instance.noticeMark = isShow;

        // Only a clear is passed on to the login view, never a set.
        if (Singleton<LoginView>.Instance.isOpened && !isShow)
            Singleton<LoginView>.Instance.UpdateNoticeMark(false);
    }

    private void UpdateActivityMark(bool isShow)
    {
        NGUITools.SetActive(m_activityMark, isShow);
        Singleton<NoticeModel>.Instance.activityMark = isShow;
    }

    private void Close(bool isInTeam)
    {
        // Enter_Team_Room handler: closes the popup only when the event reports entering a team.
        if (isInTeam)
            CloseView();
    }

    private void ClickClose(GameObject go)
    {
        CloseView();
        // The version updates run on every close-button click, before closeAction.
        Singleton<LoginModel>.Instance.UpdateActivityVersion();
        Singleton<LoginModel>.Instance.UpdateNoticeVersion();
        if (closeAction != null)
            closeAction();
    }

    private void OnClickOpenUrl(GameObject go)
    {
        // The link is a language text whose id comes from a global parameter, with the same
        // platform variant as in HanderAfterOpenView.
        string url = TLanguage.GetContent(TGlobalParam.GetInt("notify_link_website"));
        if (SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM && !World.IsCanPay())
        {
            url = TLanguage.GetContent(TGlobalParam.GetInt("notify_link_website_jmcz"));
        }
        UnityEngine.Application.OpenURL(url);
    }

    private void OnClickOpenView(GameObject go)
    {
        // NoticeModel closes this view before opening the target screen.
        Singleton<NoticeModel>.Instance.OpenActView(listAct[curActIdx % listAct.Count].ui_id);
    }

    private void OnClickTab(GameObject go)
    {
        GameObject btnObj;
	    for (var i = 0; i < listBtnTab.Count; i++)
        {
            btnObj = listBtnTab[i].gameObject;
            listGoTab[i].SetActive(go == btnObj);
            listBtnTab[i].SetHighLightState(go == btnObj);
            // The loop reaches the notice button on every click, so the notice mark is cleared
            // whichever tab is clicked.
            if (btnObj == m_btnNotice.gameObject)
            {
                UpdateNoticeMark(false);
            }
        }

        // Re-fits the notice text area, which may have just become visible.
        var h = m_lblNotice.height;
        m_boxNotice.size = new Vector3(800, h, 0);
        m_svText.UpdatePosition();
        m_svText.ResetPosition();
    }
}
