/*
 * Shows up to three recommended players to spectate, grouped under three tabs, with a popup
 * choosing the scope of the third tab. Selecting a tab opens the waiting view and sends request
 * 1801. The CMD_1801 listener then closes the waiting view, shows or hides tabs 0 and 2 and fills
 * the three WatchItem slots. When tab 0 comes back empty with a countdown running, Update
 * refreshes the countdown text each frame until it hits zero and tab 0 is selected again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class WatchView : BaseView<WatchView>
{
    private System.Collections.Generic.List<WatchItem> watchItems = new System.Collections.Generic.List<WatchItem>();
    /// <summary>
    /// Maps tab index to request type: tab 0 sends 1 and tab 1 sends 0; tab 2 bypasses this map and
    /// always sends 2.
    /// </summary>
    private System.Collections.Generic.List<byte> typeMap = new System.Collections.Generic.List<byte> { 1, 0, 2 };
    private GameObject tips;
    private UILabel lbTips;
    private TabButtonList tabButtonList;
    private UIPopupList watchList;
    private UISprite spWatchListArrow;
    private UILabel lbWatchName;
    private bool hasInitPoplist;

    /// <summary>
    /// Records a RefreshList call made before Init, so the next judge-mode open selects tab 0
    /// instead of connecting.
    /// </summary>
    private bool needRefreshAgain = false;

    /// <summary>
    /// While true, Update rewrites the tips with the competition countdown; it is cleared by
    /// OnSelect and on every open.
    /// </summary>
    private bool isUpdatingCountDown = false;
    public override string prefabName
    {
        get
        {
            return "WatchView";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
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

    protected override void Init()
    {
        var btnClose = this.FindComponent<Button>("BtnClose");
        btnClose.onClick += (GameObject go) =>
        {
            CloseView();
        };
        btnClose.gameObject.SetActive(!World.IsJudge);
        lbTips = this.FindComponent<UILabel>("Lblnofriend");
        // needRefreshAgain, set by a refresh requested before Init, is kept here; HanderAfterOpenView
        // consumes it on the judge path.
        watchItems = new List<WatchItem>();
        // Exactly three slots, WatchItem0 to WatchItem2; ShowWatchList, HanderAfterOpenView and
        // UpdateVIPName all assume this count.
        for (int i = 0; i < 3; i++)
        {
            GameObject go = FindTransform("WatchItem" + i).gameObject;
            go.SetActive(false);
            watchItems.Add(new WatchItem(go));
        }

        var btnChange = this.FindComponent<Button>("btnChange");
        // Assigned with =, replacing any earlier click handler on this button.
        btnChange.onClick = (gos) =>
        {
            RefreshList();
        };

        tabButtonList = new TabButtonList();
        tabButtonList.IsAutoPosition = true;
        tabButtonList.AddButton(this.FindComponent<Button>("BtnMatch"));
        tabButtonList.AddButton(this.FindComponent<Button>("BtnNormal"));
        tabButtonList.AddButton(this.FindComponent<Button>("BtnFamily"));
        tabButtonList.SetOnSelectAction(OnSelect);
        // Tabs 0 and 2 start hidden and are shown only when OnGetWatchList finds WatchManager's
        // matching flag set.
        tabButtonList.SetButtonActive(0,false);
        tabButtonList.SetButtonActive(2,false);
        tips = FindTransform("EmptyTips").gameObject;
        watchList = this.FindComponent<UIPopupList>("WatchList");
        lbWatchName = watchList.transform.FindChild("lblWatchName").GetComponent<UILabel>();
        // OnListChange ignores its first notification, then reselects tab 2 whenever the chosen
        // scope differs from the label.
        EventDelegate.Add(watchList.onChange, OnListChange);
        spWatchListArrow = watchList.transform.FindChild("spWatchListArrow").GetComponent<UISprite>();
        watchList.onClick = (GameObject go1) =>
        {
            UpdateWatchListArrow(watchList, spWatchListArrow);
        };
        // OnSelect reads the first entry as scope 0 and the second as scope 1; the first is the
        // default.
        watchList.items.Add(TLanguage.GetContent(LanguageConstants.LANGUAGE_240694));
        watchList.items.Add(TLanguage.GetContent(LanguageConstants.LANGUAGE_240695));
        watchList.value = TLanguage.GetContent(LanguageConstants.LANGUAGE_240694);
        watchList.gameObject.SetActive(false);
        InitCmd();
        // Both this listener and the 1801 one are removed again in Destory.
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    private void InitCmd()
    {
        CmdEventDispatcher.AddCmdListener(CmdConstants.CMD_1801, OnGetWatchList);
    }

    public override void Destory()
    {
        CmdEventDispatcher.RemoveCmdListener(CmdConstants.CMD_1801, OnGetWatchList);
        EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
        base.Destory();
    }

    public override void Update()
    {
        base.Update();
        UpdateCompetitionCountDown();
    }

    private void UpdateCompetitionCountDown()
    {
        if (!isUpdatingCountDown)
            return;
        // Zero re-selects tab 0; any other value is formatted into the tips text.
        int countDown = Singleton<WatchManager>.Instance.GetCompetitionCountDown();
        if (countDown == 0)
        {
            tabButtonList.Select(0);
        }
        else
        {
            lbTips.text = TLanguage.GetContent(LanguageConstants.LANGUAGE_241204, CommonUtils.GetTimeForMS(countDown));
        }
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Slots stay hidden until the list response fills them.
        for (int i = 0; i < 3; i++)
        {
            watchItems[i].gameObject.SetActive(false);
        }
        if (World.IsJudge)
        {
            // Judge path: leaves battle state, preloads resources and starts music. It then either
            // performs the refresh deferred from before Init or connects to the selected server if
            // the socket is neither connected nor reconnecting.
            World.isInBattle = false;
            ResManager.Instance.PreloadRes();
            SoundManager.PlayMusic(240014);
            var judgedata = TData<Com.Data.TPlayer>.GetData(140003);
            if (needRefreshAgain)
            {
                needRefreshAgain = false;
                tabButtonList.Select(0);            
            }
            else
            {
                if (!World.socket.IsConnected() && !World.socket.IsReconnecting())
                {
                    World.socket.StartConnect(Singleton<LoginModel>.Instance.selectedServerInfo.ip, Singleton<LoginModel>.Instance.selectedServerInfo.port, Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp, Singleton<LoginModel>.Instance.selectedServerInfo.bgpPort);
                }
            }
        }
        else
        {
            tabButtonList.Select(0);
        }
        // Cleared on every open; only an empty tab-0 response in ShowWatchList sets it again.
        isUpdatingCountDown = false;
    }




    /// <summary>
    /// 重新连接服务器
    /// </summary>
    public void OnGetServerList()
    {
        // Uses the server entry at index 5; a null entry shows a notice and returns before any
        // login fields change.
        var ServerLineInfo= Singleton<LoginModel>.Instance.GetServerLineList()[5];
        if (ServerLineInfo == null)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("无服务器信息", 2f);
            return;
        }
        OutLog.Debug(this, "连接服务器成功:", ServerLineInfo.name);
        Com.SDK.SDKManager.SDKLoginServerLog("1", Singleton<LoginModel>.Instance.platformAccount, ServerLineInfo.serverId);
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<LoginModel>.Instance.serverId = ServerLineInfo.serverType.ToString();
        Singleton<LoginModel>.Instance.lineId = ServerLineInfo.serverId;
        Singleton<LoginModel>.Instance.serverName = ServerLineInfo.name;
        Singleton<LoginModel>.Instance.selectedServerInfo = ServerLineInfo;
        World.socket.StartConnect(Singleton<LoginModel>.Instance.selectedServerInfo.ip, Singleton<LoginModel>.Instance.selectedServerInfo.port, Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp, Singleton<LoginModel>.Instance.selectedServerInfo.bgpPort);
    }

    public void RefreshList()
    {
        if (!isInited)
        {
            needRefreshAgain = true;
            return;
        }
        // Judge mode always returns to tab 0; otherwise the current tab is selected again to
        // refresh it.
        if (World.IsJudge)
            tabButtonList.Select(0);
        else
            tabButtonList.Select(tabButtonList.Tab);
    }

    private void OnSelect(int type)
    {
        isUpdatingCountDown = false;
        Singleton<WaitingView>.Instance.OpenView();
        // Tab 1, for example, sends type typeMap[1] = 0 with scope 0; tab 2 sends type 2 with the
        // popup's scope.
        if (type == 2)
        {
            watchList.gameObject.SetActive(true);
            var keyIndex = watchList.value.Equals(TLanguage.GetContent(LanguageConstants.LANGUAGE_240694)) ? 0 : 1;//本家庭0 本服务1
            OutLog.Debug(this, keyIndex);
            Singleton<WatchController>.Instance.Send1801_RecommendList(2, (byte)keyIndex);
        }
        else
        {
            watchList.gameObject.SetActive(false);
            Singleton<WatchController>.Instance.Send1801_RecommendList((byte)typeMap[type], 0);
        }
    }

    private void OnGetWatchList()
    {
        // Responses arriving while the view is closed or not yet loaded are ignored, and the
        // waiting view is not closed here in that case.
        if (!isOpened || !isLoaded)
            return;
        Singleton<WaitingView>.Instance.CloseView();
        if (World.IsJudge)
        {
            tabButtonList.SetButtonActive(1, false);
            tabButtonList.SetButtonActive(0, true);
            tabButtonList.SetButtonActive(2, false);
        }
        else
        {
            tabButtonList.SetButtonActive(0, Singleton<WatchManager>.Instance.HsaCompetition);
            tabButtonList.SetButtonActive(2, Singleton<WatchManager>.Instance.HasFamilyWar);
        }

        ShowWatchList(Singleton<WatchManager>.Instance.RecommentWatchList);
    }

    private void ShowWatchList(List<Com.Net.PWatcherInfo> watchers)
    {
        List<ulong> pids = new List<ulong>();
        for (int i = 0; i < 3; i++)
        {
            // Removes the local player's own entry from the list passed in, then fills slot i from
            // what remains. For [self, A, B, C], slot 0 removes self and shows A, then B and C
            // follow.
            if (i < watchers.Count && watchers[i].pid == World.pid)
                watchers.RemoveAt(i);
            if (i < watchers.Count)
            {
                watchItems[i].gameObject.SetActive(true);
                watchItems[i].Init(watchers[i]);
                pids.Add(watchers[i].pid);
            }
            else
                watchItems[i].gameObject.SetActive(false);
        }
        // VIP names are requested only for shown players and never in judge mode.
        if (pids.Count > 0 && !World.IsJudge)
            Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);
        if (watchers.Count == 0)
        {
            // On tab 0 with nothing listed, a negative countdown switches to tab 1 with a notice,
            // while zero or more starts the countdown display in Update.
            if (tabButtonList.Tab == 0)
            {
                var countDown = Singleton<WatchManager>.Instance.GetCompetitionCountDown();
                if (countDown < 0)
                {
                    lbTips.text = TLanguage.GetContent(LanguageConstants.LANGUAGE_240565);
                    tabButtonList.Select(1);
                }
                else
                {
                    isUpdatingCountDown = true;
                }
            }
            else if (tabButtonList.Tab == 2 && watchList.value.Equals(TLanguage.GetContent(LanguageConstants.LANGUAGE_240695)))
                lbTips.text = TLanguage.GetContent(LanguageConstants.LANGUAGE_240696);
            else
                lbTips.text = TLanguage.GetContent(LanguageConstants.LANGUAGE_240265);
        }
        // The empty tips appear exactly when no watcher is left after removing the local player.
        tips.SetActive(watchers.Count == 0);
    }

    /// <summary>
    /// 按钮箭头更新
    /// </summary>
    /// <param name="watchList"></param>
    /// <param name="spWatchListArrow"></param>
    private void UpdateWatchListArrow(UIPopupList watchList, UISprite spWatchListArrow)
    {
        // isOpen is read at click time: sprite 11 while the popup is open, 12 while closed.
        if (watchList.isOpen)
        {
            spWatchListArrow.spriteName = TUITheme.GetSpriteName(11);
        }
        else
        {
            spWatchListArrow.spriteName = TUITheme.GetSpriteName(12);
        }
    }

    private void OnListChange()
    {
        if (!hasInitPoplist)
        {
            hasInitPoplist = true;
            return;
        }
        // Choosing the scope already shown does nothing; a new one updates the label and reloads
        // tab 2.
        if (watchList.value.Equals(lbWatchName.text))
        {
            return;
        }
        lbWatchName.text = watchList.value;
        tabButtonList.Select(2);
    }

    private void UpdateVIPName()
    {
        // Refreshes all three slots, hidden ones included, when VIP names arrive.
        for (int i = 0; i < 3; i++)
        {
            watchItems[i].SetVipName();
        }
    }
}
