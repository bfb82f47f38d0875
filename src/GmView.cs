/*
 * Implements a GM debug panel. It lists GM command entries from TGm by category, lets the user
 * pick one, checks its parameters and runs it either locally (client commands handled by head in
 * DealClientGM) or through a network send. It also keeps a history for the session. Init wires the
 * buttons, the eight type buttons and two event listeners; HanderAfterOpenView refreshes the type
 * buttons and loads the common list on the first open only, and Destory removes the listeners and
 * resets that flag. A selection arrives through UI_Gm_SelectGm into selectedGm, which ClickBtnSend
 * reads. ClickBtnSend and the UI_Gm_UseGm event both end in SendGm, which records each successful
 * command through AddToHistory and honours the shared isAutoClose flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class GmView : BaseView<GmView>
{
    /// <summary>
    /// Number of type-filter buttons ("BtnType1" to "BtnType8") built in Init; UpdateBtnType gives
    /// no button to any TGm type after the eighth.
    /// </summary>
    private const int BTN_TYPE_SIZE = 8;

    #region UI
    /// <summary>
    /// When true, toggles and successful commands close the view afterwards; BtnAuto flips it and
    /// ImgAutoOn mirrors it.
    /// </summary>
    private bool isAutoClose = true;
    private ItemListView<TGm, GmItem> gmItemList;
    private GameObject goItemClone;
    private GameObject goInputParam;
    private Button btnAll;
    private Button btnClient;
    private Button btnNormal;
    private Button btnHistory;
    private Button btnSend;
    List<Button> btnTypeList = new List<Button>();
    private Button btnAuto;
    private Button btnTrack;
    private Button btnMonitor;
    private Button btnFps;
    private Button btnAI;

    private UILabel selelblSeletedGm;
    private UILabel lblNone;
    private UIInput inputParam;
    #endregion

    public override string prefabName { get { return "GmView"; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    // 历史列表
    List<Com.Data.TGm> historyGmList = new List<TGm>();

    /// <summary>
    /// AddToHistory compares this with twoStatusBtnList.CurrentBtn to tell whether the history list
    /// is the one on screen.
    /// </summary>
    private TwoStatusTabBtn twoStatusBtnHistory;
    private TwoStatusTabBtnList twoStatusBtnList;

    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick       +=    ClickBtnClose;
        FindComponent<Button>("BtnNormal").onClick      +=    ClickBtnNormal;
        FindComponent<Button>("BtnAll").onClick         +=    ClickBtnAll;
        FindComponent<Button>("BtnClient").onClick      +=    ClickBtnClient;
        FindComponent<Button>("BtnHistory").onClick      +=    ClickBtnHistory;
        FindComponent<Button>("BtnSend").onClick        +=    ClickBtnSend;

        btnAuto = FindComponent<Button>("BtnAuto");
        // Only flips the flag and its indicator; unlike the other toggles it never closes the view
        // itself.
        btnAuto.onClick = (go) =>
        {
            this.isAutoClose = !this.isAutoClose;
            FindTransform("ImgAutoOn").gameObject.SetActive(this.isAutoClose);
        };

        btnTrack = FindComponent<Button>("BtnTrack");
        // Each toggle's indicator is first set from the current global value, so it matches that
        // value when the view is built.
        FindTransform("ImgTrackOn").gameObject.SetActive(World.tswitch.isOpenTrack);
        btnTrack.onClick = (go) =>
        {
            World.tswitch.isOpenTrack = !World.tswitch.isOpenTrack;
            FindTransform("ImgTrackOn").gameObject.SetActive(World.tswitch.isOpenTrack);
            if (isAutoClose) CloseView();
        };

        btnMonitor = FindComponent<Button>("BtnMonitor");
        FindTransform("ImgMonitorOn").gameObject.SetActive(GmCfg.isShowMonitor);
        btnMonitor.onClick = (go) =>
        {
            GmCfg.isShowMonitor = !GmCfg.isShowMonitor;
            Singleton<FPSView>.Instance.UpdateMonitor();
            FindTransform("ImgMonitorOn").gameObject.SetActive(GmCfg.isShowMonitor);
            if (isAutoClose) CloseView();
        };

        btnFps = FindComponent<Button>("BtnFps");
        // This indicator is lit when FPS is not in simple-data mode, so it shows the inverse of
        // isShowSimpleData.
        FindTransform("ImgFpsOn").gameObject.SetActive(!FPS.Instance.isShowSimpleData);
        btnFps.onClick = (go) =>
        {
            FPS.Instance.isShowSimpleData = !FPS.Instance.isShowSimpleData;
            FindTransform("ImgFpsOn").gameObject.SetActive(!FPS.Instance.isShowSimpleData);
            if (isAutoClose) CloseView();
        };

        btnAI = FindComponent<Button>("BtnAI");
        FindTransform("ImgAIOn").gameObject.SetActive(GmCfg.isOpenAI);
        btnAI.onClick = (go) =>
        {
            GmCfg.isOpenAI = !GmCfg.isOpenAI;
            FindTransform("ImgAIOn").gameObject.SetActive(GmCfg.isOpenAI);
            if (isAutoClose) CloseView();
        };

        this.twoStatusBtnHistory = this.FindComponent<TwoStatusTabBtn>("BtnHistory");

        goItemClone = FindTransform("GmItem").gameObject;
        goInputParam = FindTransform("goInputParam").gameObject;

        selelblSeletedGm = FindComponent<UILabel>("lblSeletedGm");
        lblNone = FindComponent<UILabel>("lblNone");
        NGUITools.SetActive(lblNone, false);

        twoStatusBtnList = this.FindComponent<TwoStatusTabBtnList>("GoTab");

        inputParam = FindComponent<UIInput>("inputParam");
        // The template is hidden before the list view clones it, so only the clones appear as
        // rows.
        goItemClone.SetActive(false);
        gmItemList = new ItemListView<TGm, GmItem>(goItemClone, FindComponent<UIScrollView>("GmList"), 0, -60, FindTransform("GmListRoot"));


        for (int i = 0; i < BTN_TYPE_SIZE; i++)
        {
            GameObject go = FindTransform("BtnType" + (i + 1)).gameObject;
            go.transform.localScale = Vector3.one;
            // Lays the buttons out in a row 100 units apart starting at x 400, so BtnType3 (i = 2)
            // sits at 600; all start hidden until UpdateBtnType names and shows them.
            go.transform.localPosition = new Vector3(400 + i * 100, 0, 0);
            go.SetActive(false);
            // All of them share ClickBtnType, which tells them apart by the name that
            // UpdateBtnType assigns.
            go.GetComponent<Button>().onClick = ClickBtnType;
            this.btnTypeList.Add(go.GetComponent<Button>());
        }

        // UI_Gm_UseGm lets an item run a command directly through SendGm with its own content,
        // without ClickBtnSend's parameter checks; Destory removes both listeners.
        EventDispatcher.AddEventListener<TGm, string>(GameEvent.UI_Gm_UseGm, SendGm);
        EventDispatcher.AddEventListener<TGm>(GameEvent.UI_Gm_SelectGm, SelectGm);
    }
    /// <summary>
    /// Set to false once the first open has loaded the common list, so reopening keeps whatever
    /// list was shown last; Destory sets it back to true.
    /// </summary>
    bool isFrist = true;
    public override void Destory()
    {
        base.Destory();
        EventDispatcher.RemoveEventListener<TGm, string>(GameEvent.UI_Gm_UseGm, SendGm);
        EventDispatcher.RemoveEventListener<TGm>(GameEvent.UI_Gm_SelectGm, SelectGm);
        // Init appends to this list, so clearing it keeps indices 0 to 7 pointing at the current
        // buttons if Init runs again.
        btnTypeList.Clear();
        isFrist = true;
    }


    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Runs on every open, so the type buttons follow the current TGm type list.
        UpdateBtnType();
        if (isFrist)
        {
            this.gmItemList.UpdateList(TGm.GetGmCommonList(), true, true);
            isFrist = false;
        }
    }

    private void UpdateBtnType()
    {
        List<string> list = TGm.GetGmTypeList();
        for (int i = 0; i < BTN_TYPE_SIZE; i++)
        {
            if (i < list.Count)
            {
                btnTypeList[i].SetActive(true);
                // The name carries the type after an underscore for ClickBtnType to read back;
                // type "AI" gives "BtnType_AI".
                btnTypeList[i].name = "BtnType_" + list[i];
                btnTypeList[i].label.text = list[i];
            }
            else
            {
                btnTypeList[i].SetActive(false);
            }
        }
    }

    private void ClickBtnClose(GameObject go)
    {
        CloseView();
    }

    private void ClickBtnType(GameObject go)
    {
        // Takes the text between the first and second '_', so type names must not contain '_':
        // "BtnType_a_b" filters by "a".
        string type = go.name.Split(new char[] { '_' })[1];
        this.gmItemList.UpdateList(TGm.GetGmList(type), true, true);
    }

    private void ClickBtnNormal(GameObject go)
    {
        this.gmItemList.UpdateList(TGm.GetGmCommonList(), true, true);
    }

    private void ClickBtnClient(GameObject go)
    {
        this.gmItemList.UpdateList(TGm.GetGmClientList(), true, true);
    }

    private void ClickBtnHistory(GameObject go)
    {
        // Shows the live historyGmList; AddToHistory redraws it while this tab is the current one.
        this.gmItemList.UpdateList(this.historyGmList, true, true);
    }

    private void ClickBtnAll(GameObject go)
    {
        this.gmItemList.UpdateList(TGm.GetGmList(), true, true);
    }

    private void ClickBtnSend(GameObject go)
    {
        // Nothing happens until a SelectGm event has set selectedGm.
        if (selectedGm == null) return;
        string content = "";
        string param = inputParam.label.text.Trim();
        if (selectedGm.isNeedParam)          // 需要参数
        {
            // Stored on the TGm itself because DealClientGM reads the parameter from gm.inputParam
            // rather than from content.
            selectedGm.inputParam = param;
            // Splits on single spaces after Trim, so a double space produces an empty token, which
            // then fails both parses below.
            string[] list = param.Split(' ');

            // The token count must equal paramNum exactly; with paramNum 2, the input "5" is
            // rejected.
            if (list.Length != selectedGm.paramNum)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("参数格式错误", 2);
                return;
            }

            int i;
            float f;
            foreach (string s in list)
            {
                i = 0;
                f = 0f;
                // Each token must parse as an int or a float; i and f are only tested and never
                // used. "10 2.5" passes, while "10 abc" shows the format error and sends nothing.
                if (!int.TryParse(s, out i) && !float.TryParse(s, out f))
                {
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose("参数格式错误", 2);
                    return;
                }
            }
            // A command with parameters is rebuilt from head plus the raw parameter text, so head
            // "@set_ai_num" with "20" gives "@set_ai_num 20"; a command without parameters sends
            // format unchanged.
            content = selectedGm.head + " " + param;
        }
        else                                // 不需要参数
        {
            selectedGm.inputParam = "";
            content = selectedGm.format;
        }
        SendGm(selectedGm, content);
    }

    TGm selectedGm = null;

    /// <summary>
    /// Reached through UI_Gm_SelectGm; gm must not be null, since its fields are read at once.
    /// </summary>
    private void SelectGm(TGm gm)
    {
        this.selectedGm = gm;
        this.selelblSeletedGm.text = selectedGm.name + "：" + selectedGm.format;

        if (gm.isNeedParam)
        {
            goInputParam.SetActive(true);
            NGUITools.SetActive(lblNone, false);
            // Fills the box with the entry's param text so the user can edit it.
            inputParam.value = selectedGm.param;
            inputParam.enabled = true;
        }
        else
        {
            goInputParam.SetActive(false);
            NGUITools.SetActive(lblNone, true);
            inputParam.enabled = false;
        }
    }

    private void SendGm(TGm gm, string content)
    {
        // Trimmed here as well, because the UI_Gm_UseGm path arrives without ClickBtnSend's
        // trimming.
        content = content.Trim();
        // Client commands run locally, chosen by their head; all others go through the action
        // below.
        if (gm.isClient)
        {
            DealClientGM(gm, gm.inputParam, content);
        }
        else
        {
            // The network send, history entry and optional close are held in one action so the
            // confirm dialog can run them only on Sure; Cancel passes null and does nothing.
            Action action = () =>
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("发送成功", 2);
                Singleton<FriendControl>.Instance.Send1611_SearchFriend(content);
                AddToHistory(gm, content);
                if (isAutoClose) CloseView();
            };
            if (gm.needVerify)
            {
                string str = "是否需要执行：" + gm.name + "\n(" + content + ")？";
                Singleton<ConfirmView>.Instance.ShowSureCancel(str, ConfirmBtnType.Sure, action, ConfirmBtnType.Cancel, null);
            }
            else
            {
                action();
            }
        }

    }
    
    private void AddToHistory(TGm gm, string content)
    {
        // Cloned so the history entry keeps its own content and time without changing the
        // catalogue entry shown in the other lists.
        TGm new_gm = gm.CloneGm();
        new_gm.content = content;
        new_gm.time = GetCurrentTime();
        new_gm.isHistory = true;
        historyGmList.Add(new_gm);

        // Redraws only when the history tab is current; otherwise the new entry appears on the
        // next ClickBtnHistory.
        if (this.twoStatusBtnList.CurrentBtn == this.twoStatusBtnHistory)
        {
            this.gmItemList.UpdateList(this.historyGmList, true, true);
        }
    }

    private static string GetCurrentTime()
    {
        // The invariant culture keeps the date and time separators the same whatever the device
        // locale.
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }

    uint disconnectTimerId;

    /// <summary>
    /// param is gm.inputParam. int.Parse and float.Parse throw on text they can't read, and in that
    /// case neither the success toast nor the history entry happens.
    /// </summary>
    private void DealClientGM(TGm gm, string param, string content)
    {
        OutLog.Debug(this, "DealClientGM:" + gm.head + " " + param);
        switch (gm.head)
        {
            case "@modify_fight_time":
                SettingCfg.playTime = int.Parse(param);
                break;
            case "@enter_new_period":
                SettingCfg.playState = 1;
                SettingCfg.playTime = 0;
                Singleton<LoginView>.Instance.UpdateBtnVisible();
                break;
            case "@disconnect":
                GmCfg.disconnectTime = int.Parse(param);
                // The previous countdown is deleted before the socket closes, so repeated
                // @disconnect commands never run two timers.
                TimerHeap.DelTimer(disconnectTimerId);
                World.socket.Close(false);
                // Each tick decrements disconnectTime. With param 3 the ticks show 2, then 1, and
                // the third tick reaches 0, deletes the timer and fires NetTryReconnect for the
                // main socket.
                this.disconnectTimerId = TimerHeap.AddTimer(1000, 1000, () =>
                {
                    GmCfg.disconnectTime--;
                    if (GmCfg.disconnectTime <= 0)
                    {
                        GmCfg.disconnectTime = 0;
                        TimerHeap.DelTimer(this.disconnectTimerId);
                        Singleton<NotifyView>.Instance.ShowMiddleAutoClose("准备恢复连接", 2);
                        EventDispatcher.TriggerEvent(Com.Net.NetEvent.NetTryReconnect, Com.Net.SocketType.MainSocket);
                    }
                    else
                    {
                        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(string.Format("强制断开连接中 {0} 秒", GmCfg.disconnectTime), 2);
                    }
                });
                break;
            case "@bgp_delay":
                World.urlCfg.tcp_bgp_delay = int.Parse(param);
                break;
            case "@dead":
                Singleton<FightControl>.Instance.Send1408_SyncSnakeCollision(World.myself.sceneId,0);
                break;
            case "@hide_light":
                // Any value other than 1 counts as false.
                GmCfg.isHideLight = int.Parse(param) == 1 ? true : false;
                break;
            case "@hide_billboard":
                bool isHide = int.Parse(param) == 1 ? true : false;
                GmCfg.isHideBillboard = isHide;
                BillboardManager.Instance.slotBillboard.SetActive(!isHide);
                break;
            case "@hide_ui":
                World.cameraUI2.gameObject.SetActive(false);
                break;
            case "@clear_is_new":
                World.urlCfg.ClearNewLoginPlayer();
                break;
            case "@set_new_period_time":
                World.cfg.newPlayerTime = int.Parse(param);
                break;
            case "@set_ai_level":
                GmCfg.aiLevel = int.Parse(param);
                break;
            case "@set_ai_num":
                GmCfg.aiNum = int.Parse(param);
                break;
            case "@set_ai_time":
                GmCfg.aiTime = int.Parse(param);
                break;
            case "@set_ai_len":
                // Expects two space-separated integers, the length and then the node count, such
                // as "30 5"; with fewer tokens the indexing throws.
                string[] list = param.Split(' ');
                GmCfg.aiInitLen = int.Parse(list[0]);
                GmCfg.aiInitNode = int.Parse(list[1]);
                break;
            case "@add_ai_grade":
                // The same amount is added to both grades before the grade check runs.
                SettingCfg.outlineGrade += int.Parse(param);
                SettingCfg.cacheGrade += int.Parse(param);
                Singleton<LoginControl>.Instance.CheckNeedUpdateGrade();
                break;
            case "@set_ai_speed":
                // Stored in GmCfg and also copied into World.cfg, so the live config uses the new
                // speed.
                GmCfg.aiSpeed = float.Parse(param);
                World.cfg.snakeMoveSpeed = GmCfg.aiSpeed;
                break;
            case "@set_ai_speed_rate":
                GmCfg.aiSpeedRate = float.Parse(param);
                World.cfg.snakeSpeedUpRate = GmCfg.aiSpeedRate;
                break;
            case "@set_ai_min_turn_angle":
                GmCfg.minTurnAngle = float.Parse(param);
                break;
            case "@set_ai_max_turn_angle":
                GmCfg.maxTurnAngle = float.Parse(param);
                break;
            case "@enter_ai_online":
                Singleton<LoginView>.Instance.Login(0);
                break;
            case "@ai_eat_small_light":
                uint id = uint.Parse(param);
                World.myself.EatSmallLight(id);
                break;
            case "@set_stick_move_radius":
                int r = int.Parse(param);
                GmCfg.stickMoveRadius = r;
                break;
            case "@set_fps":
                // The HighFrame setting is reset to false before the custom rate goes through
                // World.cfg and World.TAGET_FRAME into Application.targetFrameRate.
                SettingCfg.ResetState("HighFrame", false);
                World.cfg.targetFrame = int.Parse(param);
                World.TAGET_FRAME = World.cfg.targetFrame;

                Application.targetFrameRate = World.TAGET_FRAME;
                break;
            case "@upload_fps_data":
                // Flips both flags separately, so the command toggles them rather than setting
                // them.
                World.tswitch.isOpenData = !World.tswitch.isOpenData;
                World.tswitch.isOpenPing = !World.tswitch.isOpenPing;
                break;
            default:
                // Unknown heads return early: no success toast, no history entry, and the view
                // stays open.
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("未知客户端GM：" + gm.head, 2);
                return;
        }
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose("设置成功", 2);

        AddToHistory(gm, content);
        if (isAutoClose) CloseView();
    }

}
