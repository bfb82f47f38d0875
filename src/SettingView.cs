/*
 * Builds the settings panel: on/off toggle pairs, a theme picker, a server-switch dropdown and GM
 * and Back buttons. Init finds the widgets, wires their handlers and pre-builds a fixed pool of
 * server rows. HanderAfterOpenView rebuilds those rows through InitView, which only works once the
 * view is opened and loaded. It also binds each toggle to its setting key and hides options this
 * build or platform doesn't allow. Picking a server row downloads that server's URL config into
 * World.urlCfg and restarts login, while OK saves SettingCfg and Back leaves a fight or stops
 * watching.
 */
using UnityEngine;
using System;
using System.Security;
using Com.Data;
using System.Collections.Generic;
using DORVOZA.Common;

/// <summary>
/// 设置
/// </summary>
public class SettingView : BaseView<SettingView>
{
    private Button btnOk;
    private Button btnGm;

    /// <summary>
    /// Each ButtonOnOff wraps an On and an Off button for one setting; which setting it drives is
    /// fixed by the key passed to its Init in HanderAfterOpenView.
    /// </summary>
    private ButtonOnOff btnMusic;
    private ButtonOnOff btnSound;
    private ButtonOnOff btnEffect;

    private ButtonOnOff btnVoice;
    private ButtonOnOff btnMoveStick;

    private ButtonOnOff btnArrow;

    private ButtonOnOff btnRightMode;

    private ButtonOnOff btnAcceptInivite;

    private ButtonOnOff btnFamilyVoicePlay;
    private ButtonOnOff btnHighFrame;

    private ButtonOnOff btnLightEffect;

    private ButtonOnOff btnBeautyFx;//美颜特效

    private Button btnBack;//退出按钮

    private Button btnClassic;  // 怀旧主题
    private Button btnYouth;         // 活力主题
    private GameObject goClassisSelect;      // 怀旧主题勾选
    private GameObject goYouthSelect;     // 活力主题勾选

    /// <summary>
    /// Shows the current server's name; clicking it, or the imgServerBg1 background, toggles
    /// goServerList, and it is hidden while the list is open.
    /// </summary>
    private Button btnDefaultServer;
    private GameObject goServerList;
    /// <summary>
    /// Template row for the server list; it stays inactive and is only cloned in Init.
    /// </summary>
    private GameObject goServerColne;
    private GameObject goTeam;
    private UIScrollView scrollView;


    private UILabel lblMyId;//pid

    private UISprite imgServerBg1;
    private UISprite imgServerBg2;
    private UISprite imgShowMore;

    public override string prefabName { get { return "SettingView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }
    public override bool isMutexUI { get { return false; } }

    public override bool isCloseMainUI
    {
        get { return false; }
    }

    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    public override bool isShowInBattle { get { return true; } }

    /// <summary>
    /// Pool of MAX_SERVER pre-built rows where slot i shows serverList[i], so servers past the pool
    /// size get no row.
    /// </summary>
    private List<ServerInfoItem> serverBtnList = new List<ServerInfoItem>();
    private List<ServerInfo> serverList = new List<ServerInfo>();

    /// <summary>
    /// Set to 15 in Init; it is also the size of serverBtnList and the upper bound of every row
    /// loop.
    /// </summary>
    private int MAX_SERVER;
    /// <summary>
    /// Selection is matched by serverType, not by server id, so every listed server sharing the
    /// selected type is marked as selected.
    /// </summary>
    private int selectServerType;
    private float serverItemStartX;
    private float serverItemStartY;
    /// <summary>
    /// Vertical spacing between server rows, and the per-row unit of the dropdown background
    /// height.
    /// </summary>
    private float SERVER_ITEM_HIG;

    Action actionOk;
    Action actionSure;       // 确认
    Action actionCancel;     // 取消


    protected override void Init()
    {
        btnOk = FindComponent<Button>("BtnSure"); btnOk.onClick += ClickBtnOk;
        btnGm = FindComponent<Button>("BtnGm"); btnGm.onClick += ClickBtnGm;
        // The GM entry shows only when the switch doesn't hide it, the player is whitelisted and
        // this isn't the formal server; the same test is repeated on open so it reflects the
        // values at that time.
        btnGm.SetActive(!World.tswitch.isDontShowGm && World.isInWhiteList && !AppStart.IsFormalServer);

        btnBack = FindComponent<Button>("BtnBack");
        btnBack.onClick += ClickBtnBack;

        btnMusic = new ButtonOnOff(FindComponent<Button>("BtnMusicOn"), FindComponent<Button>("BtnMusicOff"));
        btnSound = new ButtonOnOff(FindComponent<Button>("BtnSoundOn"), FindComponent<Button>("BtnSoundOff"));
        btnEffect = new ButtonOnOff(FindComponent<Button>("BtnEffectOn"), FindComponent<Button>("BtnEffectOff"));

        btnVoice = new ButtonOnOff(FindComponent<Button>("BtnVoicePlayOn"), FindComponent<Button>("BtnVoicePlayOff"));
        btnMoveStick = new ButtonOnOff(FindComponent<Button>("BtnMoveStickOn"), FindComponent<Button>("BtnMoveStickOff"));

        btnArrow = new ButtonOnOff(FindComponent<Button>("BtnArrowOn"), FindComponent<Button>("BtnArrowOff"));

        btnRightMode = new ButtonOnOff(FindComponent<Button>("BtnRightModeOn"), FindComponent<Button>("BtnRightModeOff"));

        btnAcceptInivite = new ButtonOnOff(FindComponent<Button>("BtnAcceptInviteOn"), FindComponent<Button>("BtnAcceptInviteOff"));

        btnFamilyVoicePlay = new ButtonOnOff(FindComponent<Button>("BtnFamilyVoicePlayOn"), FindComponent<Button>("BtnFamilyVoicePlayOff"));
        
        btnHighFrame = new ButtonOnOff(FindComponent<Button>("BtnHighFrameOn"), FindComponent<Button>("BtnHighFrameOff"));

        btnBeautyFx = new ButtonOnOff(FindComponent<Button>("BtnBeautyFxOn"), FindComponent<Button>("BtnBeautyFxOff"));
        btnLightEffect = new ButtonOnOff(FindComponent<Button>("BtnLightEffectOn"), FindComponent<Button>("BtnLightEffectOff"));

        scrollView = FindComponent<UIScrollView>("ScrollView");

        lblMyId = FindComponent<UILabel>("LblMyId");

        btnClassic = FindComponent<Button>("BtnClassic"); btnClassic.onClick = ClickBtnClassic;
        btnYouth = FindComponent<Button>("BtnYouth"); btnYouth.onClick = ClickBtnYouth;

        btnDefaultServer = FindComponent<Button>("btnDefaultServer"); btnDefaultServer.onClick = ClickBtnDefaultServer;
        goServerList = FindTransform("ServerList").gameObject; goServerList.SetActive(false);

        goClassisSelect = FindTransform("imgClassicSelect").gameObject;
        goYouthSelect = FindTransform("imgYouthSelect").gameObject;

        imgServerBg1 = FindComponent<UISprite>("imgServerBg");
        // The dropdown background uses the same toggle handler, so tapping it closes an open list.
        imgServerBg1.GetComponent<Button>().onClick = ClickBtnDefaultServer;
        imgServerBg2 = FindComponent<UISprite>("imgServerBg1");

        imgShowMore = FindComponent<UISprite>("imgShowList");
        NGUITools.SetActive(imgShowMore, false);

        goServerColne = FindTransform("btnServerClone").gameObject; goServerColne.SetActive(false);

        MAX_SERVER = 15;
        SERVER_ITEM_HIG = 30f;
        serverItemStartX = goServerColne.transform.localPosition.x;
        serverItemStartY = goServerColne.transform.localPosition.y;
        // Rows are stacked downward from the template's position: row i sits at startY - i*30, so
        // row 2 is 60 units below the template.
        for (int i = 0; i < MAX_SERVER; i++)
        {
            GameObject go = GameObject.Instantiate(goServerColne) as GameObject;
            go.SetActive(true);
            go.transform.parent = goServerList.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(serverItemStartX, serverItemStartY - i * SERVER_ITEM_HIG, 0);
            serverBtnList.Add(new ServerInfoItem(goServerList.transform, go));
        }

        goTeam = FindTransform("GoTeam").gameObject;

        // InitView returns early unless the view is both opened and loaded; the full refresh
        // happens again in HanderAfterOpenView.
        this.InitView();
        // Applies the stored theme to the selection marks and the scene at load.
        this.UpdateTheme();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Rebuilds the server rows from LoginModel on every open, not only at load.
        this.InitView();

        // Binds each toggle to its setting key; "HighFrame" is also the key reset below through
        // SettingCfg.ResetState.
        btnMusic.Init("Music");
        btnSound.Init("Sound");
        btnEffect.Init("Effect");
        btnVoice.Init("VoicePlay");
        btnMoveStick.Init("Stick");

        btnArrow.Init("Arrow");

        btnRightMode.Init("RightMode");

        btnAcceptInivite.Init("AcceptInvite");

        btnFamilyVoicePlay.Init("FamilyWarVoice");

        btnHighFrame.Init("HighFrame");
        btnLightEffect.Init("LightEffect");

        btnBeautyFx.Init("BeautyFx");

        lblMyId.text = TLanguage.GetContent(230614, World.pid);

        btnGm.SetActive(!World.tswitch.isDontShowGm && World.isInWhiteList && !AppStart.IsFormalServer);

        // High frame rate is hidden and its stored state forced to false when the config disables
        // it or on an iOS phone, so a saved true is cleared.
        if ((World.cfg.openHighFrame == false || World.isIosPhone) && btnHighFrame != null)
        {
            btnHighFrame.SetVisible(false);
            SettingCfg.ResetState("HighFrame", false);
        }

        // Hides the team panel and the voice, family voice and beauty effect toggles; only
        // visibility changes, since their keys were still bound above.
        if (World.IsDJVersion())
        {
            // 暂时关掉车车圈仔(又想打开了不知道什么时候又会关掉)
            goTeam.SetActive(false);
            btnVoice.SetVisible(false);
            btnFamilyVoicePlay.SetVisible(false);
            btnBeautyFx.SetVisible(false);
        }
    }

    /// <summary>
    /// Fills the server rows from LoginModel, sizes the dropdown background and sets whether the
    /// expand icon and the Back button show.
    /// </summary>
    private void InitView()
    {      
        // The widgets and data are not ready before load, so the refresh waits until both flags
        // are set.
        if (!isOpened || !isLoaded)
            return;

        this.serverList = Singleton<LoginModel>.Instance.GetServerList();

        // With an empty list, the selected type and the button label keep their previous values.
        if (this.serverList.Count > 0)
        {
            selectServerType = Singleton<LoginModel>.Instance.selectedServerInfo.serverType;
            btnDefaultServer.label.text = Singleton<LoginModel>.Instance.selectedServerInfo.name;
        }
        
        for (int i = 0; i < this.serverList.Count; ++i)
        {
            // Rows beyond MAX_SERVER are never shown; each visible row gets onClick set again so a
            // click hands its ServerInfo to ClickBtnServer.
            if (i < MAX_SERVER)
            {
                this.serverBtnList[i].SetActive(true);
                this.serverBtnList[i].SetData(this.serverList[i], this.serverList[i].serverType == this.selectServerType);
                this.serverBtnList[i].onClick = ClickBtnServer;
            }
            else if (i < this.serverBtnList.Count)
            {
                this.serverBtnList[i].SetActive(false);
            }
        }

        // Grows 30 per server plus a 16 margin, so 3 servers give 3*30+16 = 106; it counts every
        // server, including any beyond the pool.
        imgServerBg1.height = imgServerBg2.height = (int)(this.serverList.Count * SERVER_ITEM_HIG + 16);

        // Hides pool rows left over when the list is shorter than the pool; with 4 servers, rows 4
        // to 14 are hidden.
        for (int i = serverList.Count; i < MAX_SERVER; ++i)
        {
            this.serverBtnList[i].SetActive(false);
        }

        // The expand icon appears only when there is more than one server and not in battle, the
        // same cases in which ClickBtnDefaultServer can open the list.
        NGUITools.SetActive(imgShowMore, this.serverList.Count > 1 && !World.isInBattle);
        // Back is offered only in battle, where it leaves the fight or stops watching.
        btnBack.SetActive(World.isInBattle);
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Handles a server row click: closes the dropdown, then loads the chosen server's URL config
    /// and restarts login against it.
    /// </summary>
    void ClickBtnServer(ServerInfo info)
    {
        // Reuses the toggle with a null sender to close the open list and bring the default button
        // back.
        ClickBtnDefaultServer(null);
        // Switching is refused in battle or during a family war.
        if (World.isInBattle || Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
            return;
        // The waiting view stays up until the request ends; both callbacks close it.
        Singleton<WaitingView>.Instance.OpenView(0);
        var url = TUrlCfg.GetCfgUrlByName(info.cfgName);
        HttpUtils.GetHttpByWWW(url, url,
            (string text) =>
            {
                var root = XMLParser.LoadXML(text);

                // Created only when absent; otherwise the previous server's values are overwritten
                // one property at a time.
                if (World.urlCfg == null)
                    World.urlCfg = new TUrlCfg();
  
                // Copies each XML child whose tag equals a public TUrlCfg property name and whose
                // text is non-empty, converted to that property's type; unmatched tags and values
                // CommonUtils.GetValue returns null for are skipped, leaving those properties
                // unchanged.
                var fields = typeof(TUrlCfg).GetProperties();
                foreach (SecurityElement x in root.Children)
                {
                    foreach (var f in fields)
                    {
                        if (f != null && f.Name == x.Tag && !string.IsNullOrEmpty(x.Text))
                        {
                            var val = CommonUtils.GetValue(x.Text, f.PropertyType);
                            if (val != null)
                                f.SetValue(World.urlCfg, val, null);
                        }
                    }
                }

                btnDefaultServer.label.text = info.serverName;

                Singleton<WaitingView>.Instance.CloseView(0);

                // Resets the login screen's remembered line index and last account before logging
                // in again.
                Singleton<LoginView>.Instance.selectServerLineIndex = -1;
                Singleton<LoginView>.Instance.lastConnectAccount = "";

                // In the Windows editor the SDK is bypassed: the first line of the chosen server
                // type becomes the recommended server and server verification starts directly; on
                // other platforms login goes through the SDK.
                if (Application.platform == RuntimePlatform.WindowsEditor) //项目EDITOR模式下，网络切换开关
                {
                    //登录界面先进行选择服务器，登录接口里面使用到如下变量，现在关闭登录直接选择的服务器
                    Singleton<LoginModel>.Instance.recommendServerId = Singleton<LoginModel>.Instance.GetFirstLineServerId((int)info.serverType);
                    
                    World.main.Start10_ServerVerify();
                }
                else
                {
                    Com.SDK.SDKManager.SDKLogin();
                }
            },
            (error) => {
                // A failed download leaves World.urlCfg and the button label unchanged.
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("加载配置失败", 2f);
                Singleton<WaitingView>.Instance.CloseView(0);
            }
        );
    }

    /// <summary>
    /// Opens or closes the server dropdown; ClickBtnServer also calls it with null to close the
    /// list.
    /// </summary>
    void ClickBtnDefaultServer(GameObject obj)
    {
        if (World.isInBattle)
            return;

        if (Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2f);
            return;
        }
        
        // Re-read before toggling so the selection marks follow LoginModel.
        selectServerType = Singleton<LoginModel>.Instance.selectedServerInfo.serverType;

        // With zero or one server there is nothing to choose, so the list never opens.
        if (serverList.Count <= 1)
            return;

        goServerList.SetActive(!goServerList.activeInHierarchy);
        // Reads activeInHierarchy after the toggle, so the default button is hidden while the list
        // is open and shown again when it closes.
        btnDefaultServer.SetActive(!goServerList.activeInHierarchy);

        // Only on opening: marks the row whose server type matches the current selection.
        if (goServerList.activeInHierarchy)
        {
            for (int i = 0; i < this.serverList.Count; ++i)
            {
                if (i < MAX_SERVER)
                {
                    this.serverBtnList[i].CheckSelect(selectServerType);
                }
            }
        }
    }

    /// <summary>
    /// Both theme buttons store the theme, update this view's marks and the scene, then pass it to
    /// ViewManager and raise Update_Theme for other listeners.
    /// </summary>
    void ClickBtnClassic(GameObject go)
    {
        SettingCfg.theme = ThemeType.Classic;
        UpdateTheme();
        ViewManager.UpdateTheme(SettingCfg.theme);
        EventDispatcher.TriggerEvent(GameEvent.Update_Theme, SettingCfg.theme);
    }

    void ClickBtnYouth(GameObject go)
    {
        SettingCfg.theme = ThemeType.Youth;
        UpdateTheme();
        ViewManager.UpdateTheme(SettingCfg.theme);
        EventDispatcher.TriggerEvent(GameEvent.Update_Theme, SettingCfg.theme);
    }

    /// <summary>
    /// Shows one selection mark when the theme is Classic or Youth; any other value hides both.
    /// </summary>
    private void UpdateTheme()
    {
        goClassisSelect.SetActive(SettingCfg.theme == ThemeType.Classic);
        goYouthSelect.SetActive(SettingCfg.theme == ThemeType.Youth);
        SceneManager.Instance.UpdateTheme(SettingCfg.theme);
    }

    /// <summary>
    /// In this view only OK calls SettingCfg.SaveSetting; closing through GM or Back doesn't.
    /// </summary>
    void ClickBtnOk(GameObject go)
    {
        SettingCfg.SaveSetting();
        CloseView();
    }

    void ClickBtnGm(GameObject go)
    {
        Singleton<GmView>.Instance.OpenView();
        CloseView();
    }

    /// <summary>
    /// If watching, stops watching; otherwise asks FightModeManager to confirm the exit, with
    /// LeaveFight as its callback.
    /// </summary>
    void ClickBtnBack(GameObject go)
    {
        if (Singleton<WatchManager>.Instance.IsWatching)
        {
            Singleton<WatchManager>.Instance.ExitWatch();
        } else
        Singleton<FightModeManager>.Instance.OnSureExit(LeaveFight);
    }

    /// <summary>
    /// Closes the panel first, then sends the leave-fight request and lets RobotManager check for
    /// running away.
    /// </summary>
    void LeaveFight()
    {
        CloseView();
        Singleton<FightControl>.Instance.Send1104_LeaveFight();
        Singleton<RobotManager>.Instance.CheckRunAway();
    }
}
