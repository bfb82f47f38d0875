/*
 * Drives the spectator's own barrage panel and the chat history that goes with it. Init wires the
 * history toggle, then InitBarrage attaches a MyBarrage component and starts it switched off.
 * Switching the barrage on or off clears both the barrage and the history and shows or hides the
 * history button; hiding that button also closes the history. Opening the view turns the barrage
 * on but hides its toggle until SetBtnMyBarrageActive(true), and SetMsg feeds each message into
 * both panels.
 */
using UnityEngine;

public class WatchUIViewMine : BaseView<WatchUIViewMine>
{
    private MyBarrage myBarrage;
    private Button btnMyBarrage;
    private UISprite spMyBarrage;
    private BarrageChatHisList chatHistory;
    private Button btnMsg;
    private UISprite spArrow;

    #region 暴露属性
    public override string prefabName
    {
        get
        {
            return "WatchUIViewMine";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.BaseUI;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.MainView;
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
            return false;
        }
    }

    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }

    public override bool isDestory
    {
        get
        {
            return false;
        }
    }
    #endregion

    protected override void Init()
    {
        base.Init();
        btnMsg = this.FindComponent<Button>("BtnMyChatHis");
        chatHistory = new BarrageChatHisList();
        chatHistory.Init(FindTransform("MyChatHistory").gameObject);
        spArrow = this.FindComponent<UISprite>("arrow");
        btnMsg.onClick += (go) =>
        {
            SetChatHistoryActive(!chatHistory.IsActive);
        };
        // Must run last: it calls SetMyBarrageActive(false), which uses chatHistory, btnMsg and
        // spArrow, all set above.
        InitBarrage(transform.Find("BottomRight/MyBarrage").gameObject, this.FindComponent<Button>("BtnMyBarrage"));
    }

    private void SetChatHistoryActive(bool active)
    {
        chatHistory.SetActive(active);
        // The arrow shows button-guanbi while the history is open and button-dakai while it is
        // closed.
        if (active)
            spArrow.spriteName = "button-guanbi";
        else
            spArrow.spriteName = "button-dakai";
    }

    private void SetBtnMsgActive(bool active)
    {
        btnMsg.gameObject.SetActive(active);
        // Closing the history along with its button keeps it from staying open with no visible
        // toggle.
        if(!active)
            SetChatHistoryActive(false);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetMyBarrageActive(true);
        btnMyBarrage.gameObject.SetActive(false);
    }

    private void InitBarrage(GameObject myBarrageGo , Button btnMyBarrage)
    {
        myBarrage = myBarrageGo.AddComponent<MyBarrage>();
        spMyBarrage = btnMyBarrage.transform.FindChild("background").GetComponent<UISprite>();
        this.btnMyBarrage = btnMyBarrage;
        btnMyBarrage.onClick += (go) =>
        {
            SetMyBarrageActive(!myBarrage.IsActive);
        };
        SetMyBarrageActive(false);
    }

    private void SetMyBarrageActive(bool active)
    {
        // Theme sprite 10 marks the barrage off, 9 on.
        if (!active)
            spMyBarrage.spriteName = Com.Data.TUITheme.GetSpriteName(10);
        else
            spMyBarrage.spriteName = Com.Data.TUITheme.GetSpriteName(9);
        myBarrage.SetActive(active);
        myBarrage.Clear();
        chatHistory.Clear();
        SetBtnMsgActive(active);
    }

    /// <summary>
    /// 显示聊天记录的按钮和弹幕文本框
    /// </summary>
    public void SetBtnMyBarrageActive(bool active)
    {
        if (!isOpened || !isInited)
            return;
        btnMyBarrage.gameObject.SetActive(active);
        // The history button is visible only when the barrage button is shown and the barrage
        // itself is on.
        if (!active)
            SetBtnMsgActive(false);
        else
            SetBtnMsgActive(myBarrage.IsActive);
    }

    /// <summary>
    /// 设置聊天信息
    /// </summary>
    /// <param name="txt">底部弹幕信息</param>
    /// <param name="iconName">头像</param>
    /// <param name="nameAndMsg">聊天信息</param>
    /// <param name="gender">性别</param>
    /// <param name="pid">角色的PID</param>
    public void SetMsg(string txt, string iconName, string nameAndMsg, byte gender , ulong pid)
    {
        // Messages arriving before the view is open and initialised are dropped, not buffered.
        if (!isOpened || !isInited)
            return;
        myBarrage.SetMsg(nameAndMsg, iconName);
        chatHistory.AddMsg(nameAndMsg, gender , pid, "");
    }

}
