/*
 * A top-layer popup for one red packet. Open stores a copy of the packet data and opens the view,
 * and each open resets to the start state with the sender's head and name. The open button
 * registers a one-shot listener for C1827, shows WaitingView and sends the request; OnOpen reads
 * the result from WatchManager and either shows a notice and closes, or plays the open effect and
 * shows the reward amount. RedPacketTimeData holds the packet id, sender and remaining time,
 * counted from the server time when the first instance was built.
 */
using Com.Data;
using Com.Game.Data;
using UnityEngine;
using DORVOZA.Common;

public class RedPacketMainView : BaseView<RedPacketMainView>
{
    RedPacketTimeData data;
	

    /// <summary>
    /// 打开按钮
    /// </summary>
    Button btnOpen;
    Animator openAnimator;
    GameObject goStart;
    GameObject goOpen;
    Button btnClose;
    Button btnThanks;
    UILabel lbNum;
    UILabel lbName;
    UISprite spIcon;
    HeadItem head;

    public override string prefabName
    {
        get { return "RedPacketMainView"; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
    {
        get { return false; }
    }

    public override bool isMutexUI
    {
        get { return true; }
    }

    public override bool isCloseMainUI
    {
        get { return false; }
    }

    public override bool isDestory
    {
        get { return true; }
    }

    public override bool isNeedUpdateLastTopUIWhenClose
    {
        get { return false; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUI; }
    }

    public override bool isHideFxWhenOpen
    {
        get { return true; }
    }

    protected override void Init()
    {
        base.Init();
        btnOpen = FindComponent<Button>("BtnOpen");
        btnOpen.onClick = OnClickOpen;
        goStart = FindTransform("GoStart").gameObject;
        goOpen = FindTransform("GoOpen").gameObject;


        openAnimator = FindComponent<Animator>("fx_ui_hongbao4");
        openAnimator.gameObject.SetActive(false);
        // The effect is moved to the UIModel layer and kept hidden until a successful open.
        UIUtils.SetLayer(openAnimator.gameObject, ViewLayer.UIModel);

        lbName = FindComponent<UILabel>("LbName");
        lbNum = FindComponent<UILabel>("LbNum");
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = (GameObject go) => { CloseView(); };
        btnThanks = FindComponent<Button>("BtnThanks");
        btnThanks.onClick = OnClickThanks;


        head = new HeadItem(FindComponent<UISprite>("HeadFg"), FindComponent<UITexture>("PcHeadTex"));
        spIcon = FindComponent<UISprite>("ImgIcon");
    }


    public void Open(RedPacketTimeData data)
    {
        // The copy constructor keeps the source's startTime, so the remaining time still counts
        // from when the packet info first arrived.
        this.data = new RedPacketTimeData(data);
        OpenView();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Each open resets to the unopened state, because the view may be opened again for another
        // packet.
        openAnimator.gameObject.SetActive(false);
        goStart.SetActive(true);
        goOpen.SetActive(false);

        head.SetData(data.Pid);
        lbName.text = data.Name;
    }

    #region 请求领取
    void OnClickOpen(GameObject go)
    {
        // The listener is registered before the request is sent, so the reply cannot arrive
        // unheard.
        CmdEventDispatcher.AddCmdListenerOnce(CMD.C1827, OnOpen);
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<WatchController>.Instance.Send1827_OpenRedPacket(data.Id);
    }

    void OnOpen()
    {
        Singleton<WaitingView>.Instance.CloseView();

        // Results 1 and 2 share one notice key and 3 uses another; each closes the view. Any other
        // value goes to the success branch.
        if (Singleton<WatchManager>.Instance.RedPacketResult.sc_result == 1 || Singleton<WatchManager>.Instance.RedPacketResult.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241266,2);
            CloseView();
        }
        else if (Singleton<WatchManager>.Instance.RedPacketResult.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241267,2);
            CloseView();
        }
        else
        {
            openAnimator.gameObject.SetActive(true);

            goOpen.SetActive(true);
            goStart.SetActive(false);
            // A non-zero candy amount shows the candy icon and count; otherwise the balloon count
            // is shown, even when it is zero.
            if (Singleton<WatchManager>.Instance.RedPacketResult.sc_candy != 0)
            {
                spIcon.spriteName = "icon-tangguo";
                lbNum.text = "X " + Singleton<WatchManager>.Instance.RedPacketResult.sc_candy.ToString();
            }
            else
            {
                spIcon.spriteName = "panel-qiqiu";
                lbNum.text = "X " + Singleton<WatchManager>.Instance.RedPacketResult.sc_ballon.ToString();
            }
        }
    }

    void OnClickThanks(GameObject go)
    {
        // Sends preset barrage index 8 through the same call BarrageSender uses for preset indices
        // 0 to 7.
        Singleton<WatchController>.Instance.Send1816_SendMsg(8);
        CloseView();
    }
    #endregion
    
    

}



public class RedPacketTimeData
{
    private uint id;
    private long leftTime;
    private long startTime;

    private ulong pid;
    private string name;

    public uint Id
    {
        get { return id; }
    }

    public ulong Pid
    {
        get { return pid; }
    }

    public string Name 
    {
        get { return name; }
    }
	
    public RedPacketTimeData(Com.Net.PRedPacketInfo info)
    {
        id = info.id;
        leftTime = info.remain_time;
        pid = info.pid;
        name = info.name;
        // Server time is stamped at construction, and GetLeftTime measures elapsed time from it.
        startTime = ServerTime.Instance.Timestamp;
    }

    public RedPacketTimeData(RedPacketTimeData data)
    {
        id = data.id;
        leftTime = data.leftTime;
        pid = data.pid;
        name = data.name;
        startTime = data.startTime;
    }

    public long GetLeftTime()
    {
        // Example: remain_time 60 received at timestamp 1000 and read at 1015 gives 60 - 15 = 45.
        // The result is not clamped, so it goes negative once the time has passed.
        long sec = leftTime - (ServerTime.Instance.Timestamp - startTime);

        return sec;
    }
}
