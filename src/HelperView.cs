/*
 * Implements a helper panel with a home page and four selectable actions: clearing downloaded
 * content and settings, showing device and account info, a log choice, and a network latency
 * graph. The tab buttons only record the chosen action and move the highlight sprite. The confirm
 * button then carries out the action for that tab, and after a clear, info or log action it sets a
 * flag so the next confirm closes the view. Opening the view resets it to the home page and starts
 * a coroutine that fetches the public and DNS egress IPs, then looks up location data for each and
 * refreshes the info label as results arrive. While the network tab is active, Update pings two
 * hosts about once a second and feeds clamped round-trip times into two line graphs; ButtonOnOff
 * pairs an on and an off button that toggle one setting by key.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using System.IO; using Com.SDK; using System.Text;
using DORVOZA.Common;
/// <summary>
/// Keeps two buttons in sync with one boolean setting: both send clicks to the same handler, and
/// after Init or a click exactly one of them is shown.
/// </summary>
public class ButtonOnOff
{
    private Button buttonOn;
    private Button buttonOff;
    private string switchType;

    public ButtonOnOff(Button buttonOn, Button buttonOff)
    {
        this.buttonOff = buttonOff;
        this.buttonOn = buttonOn;
        // Both buttons share one handler because either click just flips the stored state; +=
        // combines with any handlers already on these buttons.
        this.buttonOn.onClick += OnClickButton;
        this.buttonOff.onClick += OnClickButton;
    }

    /// <summary>
    /// Must run before any click, since OnClickButton uses switchType as the setting key.
    /// </summary>
    public void Init(string type)
    {
        switchType = type;
        UpdateState(SettingCfg.GetSwitchState(type));
    }

    private void OnClickButton(UnityEngine.GameObject go)
    {
        // Flips the stored value first and then reads it back, so the visible button reflects what
        // SettingCfg now holds rather than a locally toggled copy.
        SettingCfg.SwitchState(switchType);
        UpdateState(SettingCfg.GetSwitchState(switchType));
    }

    public void UpdateState(bool isOn)
    {
        buttonOn.SetActive(isOn);
        buttonOff.SetActive(!isOn);
    }

    /// <summary>
    /// Unlike UpdateState, this gives both buttons the same visibility, hiding or showing the pair
    /// together.
    /// </summary>
    public void SetVisible(bool flag)
    {
        buttonOn.SetActive(flag);
        buttonOff.SetActive(flag);
    }
}

/// <summary>
/// 小助手界面
/// </summary>
public class HelperView : BaseView<HelperView>
{
    /// <summary>
    /// Selected action; HomePage is the starting state, in which confirm just closes the view.
    /// </summary>
    enum HelperTab
    {
        HomePage,
        Clear,
        Info,
        Log,
        Net
    }
    public override string prefabName { get { return "HelperView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return false; } }
    public override bool isMutexUI { get { return false; } }
    public override bool isCloseMainUI { get { return false; } }
    public override bool isDestory { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }
    public override bool isShowInBattle { get { return false; } }
    public override bool isHideFxWhenOpen { get { return true; } }

    private GameObject goHomePage;
    private GameObject goMyInfo;
    private GameObject goNetwork;

    private UILabel lblMyInfo;

    private UISprite spClear;
    private UISprite spInfo;
    private UISprite spLog;
    private UISprite spNet;

    private Button btnSure;
    private Button btnCopy;
    private Button btnClear;
    private Button btnInfo;
    private Button btnLog;
    private Button btnNet;

    private HelperTab tab = HelperTab.HomePage;

    /// <summary>
    /// isGetIPSuccess decides whether GetMyInfo lists the fetched IPs or shows getIpMsg; ipList
    /// holds DNS egress IPs in response order with the client IP appended last, and ipInfoDic maps
    /// each IP to its location text or a pending or error message.
    /// </summary>
    private bool isGetIPSuccess;
    private string getIpMsg = "";
    private Dictionary<string, string> ipInfoDic = new Dictionary<string, string>();
    private List<string> ipList = new List<string>();
    /// <summary>
    /// Set after a clear, info or log confirm so the following confirm closes the view; any tab
    /// button click resets it.
    /// </summary>
    private bool isClickSureClose = false;

    // 网络检测
    private bool isCheckNet = false;
    /// <summary>
    /// A null field means no ping outstanding; CheckPing destroys and nulls a finished ping so
    /// PingNet may start another.
    /// </summary>
    private Ping pingMy = null;
    private Ping pingOther = null;
    private LineGraph lineMy;
    private LineGraph lineOther;
    /// <summary>
    /// Seconds summed from logic frames; it keeps growing while checking is off, so the first ping
    /// after entering the network tab can start on the next Update.
    /// </summary>
    private float updateTime = 0;
    /// <summary>
    /// Finds children of the prefab by name and assigns click handlers with =, replacing any
    /// earlier handler; the network tab button starts hidden.
    /// </summary>
    protected override void Init()
    {
        goHomePage = FindTransform("HomePage").gameObject;
        goMyInfo = FindTransform("MyInfo").gameObject;
        goNetwork = FindTransform("Network").gameObject;
        lblMyInfo = FindComponent<UILabel>("lblMyInfo");
        spClear = FindComponent<UISprite>("imgSelectClear");
        spInfo = FindComponent<UISprite>("imgSelectInfo");
        spLog = FindComponent<UISprite>("imgSelectLog");
        spNet = FindComponent<UISprite>("imgSelectNet");

        btnSure = FindComponent<Button>("BtnSure");
        btnSure.onClick = ClickBtnSure;
        btnCopy = FindComponent<Button>("BtnCopy");
        btnCopy.onClick = ClickBtnCopy;

        btnClear = FindComponent<Button>("BtnClear");
        btnClear.onClick = ClickBtnClear;
        btnInfo = FindComponent<Button>("BtnInfo");
        btnInfo.onClick = ClickBtnInfo;
        btnLog = FindComponent<Button>("BtnLog");
        btnLog.onClick = ClickBtnLog;
        btnNet = FindComponent<Button>("BtnNet");
        btnNet.onClick = ClickBtnNet;
        btnNet.SetActive(false);

        // Each graph gets a caption and its own container; lineMy plots the game server or DNS
        // latency and lineOther the fixed reference host.
        lineMy = new LineGraph("虫虫大作战", FindTransform("LineMy"));
        lineOther = new LineGraph("百度", FindTransform("LineOther"));
    }

    /// <summary>
    /// Every open returns to the home page with no action selected and restarts the IP lookup from
    /// empty collections.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        tab = HelperTab.HomePage;
        isCheckNet = false;
        goHomePage.SetActive(true);
        goMyInfo.SetActive(false);
        goNetwork.SetActive(false);
        NGUITools.SetActive(spClear, false);
        NGUITools.SetActive(spInfo, false);
        NGUITools.SetActive(spLog, false);

        isGetIPSuccess = false;
        ipInfoDic.Clear();
        ipList.Clear();
        // The coroutine runs on World.main; CloseView here does not stop it, so results keep
        // filling ipInfoDic after closing.
        World.main.StartCoroutine(GetIP());
    }

    public override void CloseView(float duration = 0f)
    {
        base.CloseView(duration);
        // Clearing isCheckNet stops Update from polling results and starting new pings.
        isCheckNet = false;
        lineMy.Clear();
        lineOther.Clear();
    }

    public override void Update()
    {
        base.Update();

        updateTime += World.logicFrameTime;
        if (isCheckNet)
        {
            CheckPing();
            // Example: with 0.05 s logic frames, about 21 frames pass 1 s, then the timer resets
            // and PingNet runs; CheckPing runs every frame in between to collect finished results.
            if (updateTime > 1f)
            {
                updateTime = 0;
                PingNet();
            }
        }
    }

    /// <summary>
    /// Targets the fight socket's destination IP when one is set, otherwise the configured DNS
    /// host; a new ping starts only when the previous one is absent or finished, so each target has
    /// at most one ping outstanding.
    /// </summary>
    private void PingNet()
    {
        if (!string.IsNullOrEmpty(World.fightSocket.destIp))
        {
            if (pingMy == null || pingMy.isDone)
            {
                pingMy = new Ping(World.fightSocket.destIp);
            }
        }
        else
        {
            if (pingMy == null || pingMy.isDone)
            {
                pingMy = new Ping(World.urlCfg.dns);
            }
        }
        if (pingOther == null || pingOther.isDone)
        {
            // The second ping always targets a fixed public host as a baseline for comparison.
            pingOther = new Ping("www.baidu.com");
        }
    }

    /// <summary>
    /// Collects finished pings, clamps each round-trip time to 2000 ms, then destroys the ping and
    /// nulls the field; example: a time of 3500 is stored as 2000, and a negative time wraps to a
    /// huge uint when cast and is clamped to 2000 as well.
    /// </summary>
    private void CheckPing()
    {
        uint pingValue;
        if (pingMy != null && pingMy.isDone)
        {
            pingValue = (uint)pingMy.time;
            if (pingValue > 2000)
            {
                pingValue = 2000;
            }
            pingMy.DestroyPing();
            pingMy = null;
            lineMy.AddData(pingValue);
        }

        if (pingOther != null && pingOther.isDone)
        {
            pingValue = (uint)pingOther.time;
            if (pingValue > 2000)
            {
                pingValue = 2000;
            }
            pingOther.DestroyPing();
            pingOther = null;
            lineOther.AddData(pingValue);
        }
    }

    /// <summary>
    /// Home closes, clear wipes the cache, info swaps to the info panel, log only arms closing, and
    /// net swaps to the network panel and starts ping polling; net leaves isClickSureClose unset,
    /// so repeated confirms there keep the panel open.
    /// </summary>
    private void ClickBtnSure(GameObject go)
    {
        // A previous clear, info or log confirm set this, so this press closes the view.
        if (isClickSureClose)
        {
            CloseView(0f);
            return;
        }
        switch (tab)
        {
            case HelperTab.HomePage:
                {
                    CloseView(0f);
                    break;
                }
            case HelperTab.Clear:
                {
                    ClearCache();
                    isClickSureClose = true;
                    break;
                }
            case HelperTab.Info:
                {
                    goHomePage.SetActive(false);
                    goMyInfo.SetActive(true);
                    goNetwork.SetActive(false);
                    UpdateMyInfo();
                    isClickSureClose = true;
                    break;
                }
            case HelperTab.Log:
                {
                    isClickSureClose = true;
                    break;
                }
            case HelperTab.Net:
                {
                    isCheckNet = true;
                    goHomePage.SetActive(false);
                    goMyInfo.SetActive(false);
                    goNetwork.SetActive(true);
                    break;
                }
        }
    }

    private void ClickBtnCopy(GameObject go)
    {
        // Copies the isForCopy text, which has no color markup on the exception line and no log
        // file path.
        PhoneUtil.CopyTextToPhone(GetMyInfo(false));
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose("已成功复制到系统剪贴板", 2f);
    }

    private void UpdateMyInfo()
    {
        // GetIP calls this from the coroutine as results arrive, so the label may be missing.
        if (lblMyInfo == null) return;
        lblMyInfo.text = GetMyInfo(true);
    }

    /// <summary>
    /// Tab buttons only select an action and move the highlight; the action itself waits for
    /// confirm.
    /// </summary>
    private void ClickBtnClear(GameObject go)
    {
        tab = HelperTab.Clear;
        isClickSureClose = false;
        NGUITools.SetActive(spClear, true);
        NGUITools.SetActive(spInfo, false);
        NGUITools.SetActive(spLog, false);
        NGUITools.SetActive(spNet, false);
    }

    private void ClickBtnInfo(GameObject go)
    {
        tab = HelperTab.Info;
        isClickSureClose = false;
        NGUITools.SetActive(spClear, false);
        NGUITools.SetActive(spInfo, true);
        NGUITools.SetActive(spLog, false);
        NGUITools.SetActive(spNet, false);
    }

    private void ClickBtnLog(GameObject go)
    {
        tab = HelperTab.Log;
        isClickSureClose = false;
        NGUITools.SetActive(spClear, false);
        NGUITools.SetActive(spInfo, false);
        NGUITools.SetActive(spLog, true);
        NGUITools.SetActive(spNet, false);
    }

    private void ClickBtnNet(GameObject go)
    {
        tab = HelperTab.Net;
        isClickSureClose = false;
        NGUITools.SetActive(spClear, false);
        NGUITools.SetActive(spInfo, false);
        NGUITools.SetActive(spLog, false);
        NGUITools.SetActive(spNet, true);
    }

    /// <summary>
    /// 获取我的信息
    /// isForCopy：是否复制，对于一些信息进行过滤
    /// </summary>
    private string GetMyInfo(bool isForCopy = false)
    {
        // Prefers the personal-center name and falls back to the login user name when that data is
        // absent.
        string pName = Singleton<PersonCenterModule>.Instance.myPcData != null
            ? Singleton<PersonCenterModule>.Instance.myPcData.name
            : Singleton<LoginModel>.Instance.userName;
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("时间：{0}\n", OutLog.GetCurrentTime2());
        // The red color tag is added only for on-screen display when exceptions exist; the copy
        // text always gets the plain line.
        if (OutLog.exceptCount > 0 && !isForCopy)
        {
            builder.AppendFormat("[ff0000]异常：{0} / {1}[-]\n", OutLog.exceptCount, OutLog.errorCount);
        }
        else
        {
            builder.AppendFormat("异常：{0} / {1}\n", OutLog.exceptCount, OutLog.errorCount);
        }
        builder.AppendFormat("平台：{0} / {1}\n", Application.bundleIdentifier, SDKManager.fnRawPlatformTag);
        builder.AppendFormat("版本：{0} / {1}\n", Application.version, ClientUpdate.LocalStreamVersion);
        builder.AppendFormat("型号：{0}\n", SystemInfo.deviceModel);
        builder.AppendFormat("系统：{0}\n", SystemInfo.operatingSystem);
        builder.AppendFormat("位置：{0},{1}\n", World.myInfo.lbsProvince, World.myInfo.lbsCity);
        builder.AppendFormat("网络：{0} / {1}\n", PhoneUtil.nm, PhoneUtil.mno);
        // After a successful lookup, the last ipList entry is the client IP and every earlier one
        // is a DNS egress IP; example: two DNS IPs plus the client give two DNS lines and then one
        // my-IP line.
        if (isGetIPSuccess)
        {
            for (int i = 0; i < ipList.Count; i++)
            {
                if (i == ipList.Count - 1) //我的IP
                {
                    builder.AppendFormat("我的IP：{0} / {1}\n", ipList[i], ipInfoDic[ipList[i]]);
                }
                else
                {
                    builder.AppendFormat("出口DNS：{1} / {2}\n", i + 1, ipList[i], ipInfoDic[ipList[i]]);
                }
            }
        }
        else
        {
            // Before success, getIpMsg carries the pending or failure text set by GetIP.
            builder.AppendFormat("我的IP：{0}\n", getIpMsg);
        }
        builder.AppendFormat("我的ID：{0}\n", World.pid);
        builder.AppendFormat("帐号ID：{0}\n", Singleton<LoginModel>.Instance.suid);
        builder.AppendFormat("设备ID：{0}\n", SystemInfo.deviceUniqueIdentifier);
        builder.AppendFormat("角色名：{0}\n", pName);
        if (!isForCopy)
            builder.AppendFormat("日志文件路径：{0}\n", Application.persistentDataPath + "/outlog.txt");
        return builder.ToString();
    }

    /// <summary>
    /// 清除缓存
    /// </summary>
    private void ClearCache()
    {
        // Deletes each subdirectory and file directly under the download directory, ignoring
        // individual failures so one item that cannot be deleted does not stop the rest. It then
        // resets settings, gives the loading and login views the installed app version and offers
        // a restart.
        DirectoryInfo di = new DirectoryInfo(ClientUpdate.downloadDir);
        if (di.Exists)
        {
            DirectoryInfo[] dirs = di.GetDirectories();
            foreach (var info in dirs)
            {
                try
                {
                    // The recursive delete removes the whole subtree.
                    info.Delete(true);
                }
                catch
                {
                    // ignored
                }
            }
            FileInfo[] files = di.GetFiles();
            foreach (var info in files)
            {
                try
                {
                    info.Delete();
                }
                catch
                {
                    // ignored
                }
            }
        }
        SettingCfg.ClearSetting();

        Singleton<LoadingView>.Instance.UpdateVersion(Application.version);
        Singleton<LoginView>.Instance.UpdateVersion(Application.version);

        // Confirming restarts the game; cancel passes no callback.
        Singleton<ConfirmView>.Instance.ShowSureCancel(
            "版本清除成功，是否重新启动游戏进行更新？", ConfirmBtnType.Ok, () =>
            {
                PhoneUtil.restartGame();
            },
            ConfirmBtnType.Cancel, null, true, "");
    }

    /// <summary>
    /// DNS返回IP后，调用
    /// </summary>
    public void GetDNSIP()
    {
        // Starts another lookup without clearing ipList or ipInfoDic; GetIP clears ipList only
        // once a valid response arrives, and older dictionary entries remain.
        World.main.StartCoroutine(GetIP());
    }

    /// <summary>
    /// 获取IP信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetIP()
    {
        // Fetches the client and DNS egress IPs as JSON, then looks up location data for each IP
        // one request at a time, refreshing the label once the list is ready and after each
        // successful lookup.
        getIpMsg = "获取中...";
        WWW www = new WWW("http://who.wangsu.com/?key=wstong&form=json");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            string text = System.Text.Encoding.UTF8.GetString(www.bytes);
            bool isSuccess;
            string content;
            LitJson.JsonData data = CommonUtils.StringToJson(text, out isSuccess, out content, "json");
            // A response that fails to parse or lacks cli counts as failure, and the raw text goes
            // into getIpMsg.
            if (isSuccess && data.ContainsKey("cli"))
            {
                ipList.Clear();
                string iplistStr = "";
                // DNS IPs are added first so the client IP ends up last, which GetMyInfo relies on
                // to label it; example: dns [a, b] and cli c give ipList [a, b, c] and myDnsIp
                // "a,b,".
                if (data.ContainsKey("dns") && data["dns"].IsArray)
                {
                    for (int i = 0; i < data["dns"].Count; i++)
                    {
                        var ip = data["dns"][i].ToString();
                        ipList.Add(ip);
                        iplistStr += ip + ",";
                        ipInfoDic[ip] = "信息获取中...";
                    }
                }

                string clientIP = data["cli"].ToString();
                World.myInfo.myIp = clientIP;
                World.myInfo.myDnsIp = iplistStr;
                ipInfoDic[clientIP] = "信息获取中...";
                ipList.Add(clientIP);
                isGetIPSuccess = true;
                UpdateMyInfo();
                // Each yield waits for one lookup to finish before the next request starts.
                for (int i = 0; i < ipList.Count; i++)
                {
                    WWW wwwInfo = new WWW("http://ip.taobao.com/service/getIpInfo.php?ip=" + ipList[i]);
                    yield return wwwInfo;
                    if (string.IsNullOrEmpty(wwwInfo.error))
                    {
                        text = System.Text.Encoding.UTF8.GetString(wwwInfo.bytes);
                        data = CommonUtils.StringToJson(text, out isSuccess, out content, "json");
                        if (isSuccess)
                        {
                            // Only code "0" counts as success, and the result is stored under the
                            // IP reported in the response data.
                            if (data["code"].ToString() == "0")
                            {
                                clientIP = data["data"]["ip"].ToString();
                                string country = data["data"]["country"].ToString();
                                string area = data["data"]["area"].ToString();
                                string region = data["data"]["region"].ToString();
                                string city = data["data"]["city"].ToString();
                                string isp = data["data"]["isp"].ToString();
                                // Example: the country, area, region, city and isp values join
                                // into five comma-separated fields.
                                string info = string.Format("{0},{1},{2},{3},{4}", country, area, region, city, isp);
                                ipInfoDic[clientIP] = info;
                                UpdateMyInfo();
                            }
                        }
                    }
                    else
                    {
                        // A failed request records the error under the requested IP; a parse
                        // failure or nonzero code leaves the pending text in place.
                        ipInfoDic[ipList[i]] = "获取失败,error=" + wwwInfo.error;
                    }
                }
            }
            else
            {
                getIpMsg = "获取失败,text=" + text;
            }
        }
        else
        {
            getIpMsg = "获取失败,error=" + www.error;
        }
    }

}
