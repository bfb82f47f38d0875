/*
 * Shows a personal-center message board. On open it hides the old rows and asks
 * PersonCenterControl for messages starting from 1. UpdateMessageList then fills pooled
 * MessageItem rows from PersonCenterModule.messageList and requests head images and VIP names for
 * their pids. Dragging to the bottom asks for the next batch. Callers pass a position to
 * ShowExtandBtns(Vector3) to open a pop-up whose delete, delete-all and defriend actions act on
 * curMid and curSendPid. Submitted text passes local filters and a cooldown before AddMessage.
 */
using Com.Game;
using Com.Data;
using UnityEngine;
using System.Collections.Generic;
using DORVOZA.Common;

public class PCMessageView : BaseView<PCMessageView>
{
    UILabel m_lblTitle;
    GameObject m_goBtns;
    Button m_btnBtnsMask;
    UIInput m_inputDesc;
    /// <summary>
    /// Pool of row views, index-aligned with PersonCenterModule.messageList; rows are hidden rather
    /// than destroyed and are reused on the next fill.
    /// </summary>
    List<MessageItem> itemList = new List<MessageItem>();
    Transform itemParent;
    UIScrollView scrollView;
    GameObject itemClone;
    /// <summary>
    /// Lets DragFinished request more only when the previous bottom-reached drag did not.
    /// </summary>
    private bool dragEnd = true;
    /// <summary>
    /// True while the post cooldown timer runs; onSubmit refuses new messages until the timer
    /// clears it.
    /// </summary>
    private bool inputCd = false;
    private uint inputTimer = uint.MaxValue;
    GameObject m_goEmpty;
    UISprite m_spExtandBg;
    Button m_btnDeleteMs;
    Button m_btnDeleteAllMs;
    Button m_btnDeFriendMs;
    public override string prefabName
    {
        get { return "PCMessageView"; }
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

    public override bool isClickEmptyClose
    {
        get { return true; }
    }
    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_lblTitle = FindComponent<UILabel>("LblTitle");
        m_lblTitle.text = TLanguage.GetContent(240519);
        m_goBtns = FindTransform("GoBtnsView").gameObject;
        m_btnBtnsMask = FindComponent<Button>("BtnsMask");
        m_btnBtnsMask.onClick = ClickMask;
        m_inputDesc = FindComponent<UIInput>("inputMessage");
        EventDelegate.Add(m_inputDesc.onSubmit, onSubmit);
        m_inputDesc.defaultText = TLanguage.GetContent(240524);
        m_goEmpty = FindTransform("GoListEmpty").gameObject;

        itemParent = FindTransform("MessageRoot");
        scrollView = FindComponent<UIScrollView>("MessageList");
        scrollView.onDragFinished = DragFinished;
        itemClone = FindTransform("Messagetem").gameObject;
        itemClone.SetActive(false);
        m_spExtandBg = FindComponent<UISprite>("BtnsMask");
        m_btnDeleteMs = FindComponent<Button>("BtnDelete");
        m_btnDeleteMs.onClick += ClickbtnDeleteMs;
        m_btnDeleteMs.label.text = TLanguage.GetContent(240520);
        m_btnDeleteAllMs = FindComponent<Button>("BtnDeleteAll");
        m_btnDeleteAllMs.onClick += ClickbtnDeleteAllMs;
        m_btnDeleteAllMs.label.text = TLanguage.GetContent(240521);
        m_btnDeFriendMs = FindComponent<Button>("BtnDefriend");
        m_btnDeFriendMs.onClick += ClickbtnDeFriendMs;
        m_btnDeFriendMs.label.text = TLanguage.GetContent(240523);
        FindComponent<UILabel>("LblMessageEmpty").text = TLanguage.GetContent(240526);
        // Paired with the removal in Destory, so VIP name replies stop reaching this view once it
        // is destroyed.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);

    }
    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }
    private void UpdateVIPName()
    {
        foreach(MessageItem item in itemList)
        {
            item.SetName();
        }
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Rows are hidden before the request so messages from an earlier opening are not shown
        // while page 1 loads.
        CloseAllItem();
        Singleton<PersonCenterControl>.Instance.GetMessageList(1);
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        if(scrollView!=null)scrollView.ResetPosition();
        Singleton<PersonCenterModule>.Instance.ResetNewMessage();
    }

    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    void ClickMask(GameObject go)
    {
        ShowExtandBtns(false);
    }
    void ClickbtnDeleteMs(GameObject go)
    {
        Singleton<PersonCenterControl>.Instance.DelMessage(Singleton<PersonCenterModule>.Instance.curMid);
    }
    void ClickbtnDeleteAllMs(GameObject go)
    {
        string txt1 = TLanguage.GetContent(240521);
        // The confirmation text depends on whether the selected message's sender is the local
        // player.
        if(Singleton<PersonCenterModule>.Instance.curSendPid==World.pid)
            txt1 = TLanguage.GetContent(240522);
        Singleton<ConfirmView>.Instance.ShowSureCancel(txt1, ConfirmBtnType.Delete, () =>
        {
            Singleton<PersonCenterControl>.Instance.DelPersonMessage(Singleton<PersonCenterModule>.Instance.curSendPid);
        }, ConfirmBtnType.Cancel, null, true, "");
    }

    void ClickbtnDeFriendMs(GameObject go)
    {
        Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240546), ConfirmBtnType.Sure, () =>
        {
            Singleton<FriendControl>.Instance.Send1619_AddDefriend(Singleton<PersonCenterModule>.Instance.curSendPid);
        }, ConfirmBtnType.Cancel, null, true, "");
    }

    void onSubmit()
    {
        // Checks run in this order: empty text, illegal characters, filter words, then cooldown. A
        // text rejected by any check never starts the cooldown.
        if (string.IsNullOrEmpty(m_inputDesc.value))
            return;
        // Text with an illegal character is rejected.
        if (TFilter.IsIllegalText(m_inputDesc.value))
        {

            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240533), 2f);
            return;
        }
        if (TFilter.IsContainFilterWord(m_inputDesc.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240534), 2f);
            return;
        }
        int cd = TGlobalParam.GetInt("comment_cd");
        if(inputCd)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240525, cd),2f);
            return;
        }
        // The cooldown starts before AddMessage is sent. comment_cd is in seconds, so a value of
        // 10 becomes a 10000 ms timer that clears inputCd.
        inputCd = true;
        inputTimer = TimerHeap.AddTimer((uint)(cd*1000), 0, () =>
        {
            inputCd = false;
        });
        Singleton<PersonCenterControl>.Instance.AddMessage(m_inputDesc.value);
    }

    public void ShowExtandBtns(Vector3 pos)
    {
        // Places the pop-up at the given world position, then shifts it 100 local units left.
        m_goBtns.transform.position = pos;
        Vector3 infoPos = m_goBtns.transform.localPosition;
        m_goBtns.transform.localPosition = new Vector3(infoPos.x - 100, infoPos.y, 0);
        // When the player views their own center and the message came from someone else, all three
        // buttons show on a 180-high background. Otherwise defriend is hidden and the two
        // remaining buttons sit at y 30 and -30 on a 130-high background.
        if (Singleton<PersonCenterModule>.Instance.curPcPid == World.pid 
            && Singleton<PersonCenterModule>.Instance.curSendPid != World.pid)
        {
            m_btnDeleteMs.transform.localPosition = new Vector3(0, 60);
            m_btnDeleteAllMs.transform.localPosition = new Vector3(0, 0);
            m_btnDeleteAllMs.label.text = TLanguage.GetContent(240521);
            m_btnDeFriendMs.SetActive(true);
            m_spExtandBg.height = 180;
        }
        else
        {
            m_btnDeleteMs.transform.localPosition = new Vector3(0, 30);
            m_btnDeleteAllMs.transform.localPosition = new Vector3(0, -30);
            m_btnDeleteAllMs.label.text = TLanguage.GetContent(240522);
            m_btnDeFriendMs.SetActive(false);
            m_spExtandBg.height = 130;
        }
        ShowExtandBtns(true);
    }
    public void ShowExtandBtns(bool isShow)
    {
        if (m_goBtns == null)
            return;
        m_goBtns.SetActive(isShow);
       
    }

    public void ResetInput()
    {
        m_inputDesc.value = "";
    }

    public void UpdateMessageList()
    {
       
        // Returns early unless the view is open and loaded; the same check runs again in the head
        // image callback, which can arrive later.
        if (!isOpened || !isLoaded)
            return;
        if(gameObject == null)
            return;
        List<ulong> pids = new List<ulong>();

        int size = Singleton<PersonCenterModule>.Instance.messageList.Count;
        float posY = -90;
        for (int i = 0; i < size; i++)
        {
            MessageItem item;
            // New rows are created only when messageList outgrows the pool, each 90 units below
            // the previous one, so row 3 gets y = -270. Reused rows keep the position they were
            // given when created.
            if (i >= itemList.Count)
            {
                GameObject go = GameObject.Instantiate(itemClone);
                go.SetActive(true);
                go.transform.parent = itemParent;
                go.transform.localPosition = new Vector3(0, i * posY, 0);
                go.transform.localScale = Vector3.one;
                item = new MessageItem(go);
                itemList.Add(item);
            }
            item = itemList[i];
            itemList[i].SetActive(true);
            item.SetData(Singleton<PersonCenterModule>.Instance.messageList[i]);
            pids.Add(Singleton<PersonCenterModule>.Instance.messageList[i].pid);
        }
        // The callback uses the size captured here and matches heads by each row's curData pid, so
        // rows with no returned url keep their current head.
        AssetManager.Instance.LoadHeadUrl(pids, (url) => {
            if (!isOpened || !isLoaded)
                return;
            for (int i = 0; i < size; i++)
            {
                if (url.ContainsKey(itemList[i].curData.pid))
                    itemList[i].SetHead(url[itemList[i].curData.pid]);
            }
        });
        Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids);
        // With more than 20 rows only the scrollbars are refreshed and the position is not reset;
        // with 20 or fewer the list snaps back to its start.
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
        // Hides rows without destroying them, so UpdateMessageList can refill the pool.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
    }

    void DragFinished()
    {
        // A verticalScrollBar value of 1 means the list is dragged to its end. The request starts
        // at messageList.Count + 1, so with 20 loaded it asks from 21, matching the 1 used on
        // open. dragEnd then goes false, so the next bottom drag only resets it.
        if (scrollView.verticalScrollBar.value == 1f && dragEnd)
        {
            dragEnd = false;
            Singleton<PersonCenterControl>.Instance.GetMessageList(Singleton<PersonCenterModule>.Instance.messageList.Count + 1);
        }
        else
        {
            dragEnd = true;
        }
    }
}
