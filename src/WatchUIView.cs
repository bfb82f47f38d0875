/*
 * Drives the spectator HUD. Init wires its buttons to WatchManager, two popup lists (watchers and
 * teams), the barrage and its sender, the gift-total button, the free-view zoom buttons and the
 * red-packet widget. Opening the view shows the watch controls, fills the watcher list and
 * redisplays any stored red packet. Update polls each frame: it requests the gift total on an
 * interval, ticks the guess button and the sender, greys out zoom buttons at the camera limits,
 * and steps the red-packet countdown. Picking a team replaces WatchManager.Watchers with that
 * team's fighters and rebuilds the watcher list. Picking an entry in that list either enters free
 * view or sends a change-watcher request.
 */
using Com.Core;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class WatchUIView : BaseView<WatchUIView>
{
    /// <summary>
    /// Interval between gift-total requests, in the units of World.logicFrameTime that Update adds
    /// up.
    /// </summary>
    private const float RefreshTotalTime = 5f;

    private GameObject watchUI;

    private Button btnWatchPlay;
    private Button btnWatchQuit;
    private UIPopupList watchList;
    private UISprite spWatchListArrow;
    private UILabel lbWatchName;
    private bool hasInitPoplist = false;
    private UIPopupList teamList;
    private UISprite spTeamListArrow;
    private UILabel lbTeamName;
    private bool hasInitTeamPopuplist = false;
    private Barrage barrage;
    private BarrageSender sender;
    private Button btnBarrage;
    private UISprite spBarrage;
    private GuessButton guessButton;
    private Button btnTotal;
    private UILabel lbTotal;
    private float refreshTotalTime;

    /// <summary>
    /// Used both as a popup entry and as the value OnListChange compares against, so the two uses
    /// must stay identical.
    /// </summary>
    private const string FreeView = "自由视角";
    private Button btnFreeViewUp;
    private UISprite spFreeViewUp;
    /// <summary>
    /// Mirrors whether the free-view zoom button is currently held, set from its onPress callback.
    /// </summary>
    public bool IsFreeViewUpPress { get; protected set; }
    private Button btnFreeViewDown;
    private UISprite spFreeViewDown;
    public bool IsFreeViewDownPress { get; protected set; }

    private GameObject goRedPacket;
    private Button btnRedPacket;
    private UILabel lbRedPacketTime;
    /// <summary>
    /// How long the claim button stays up after the countdown ends. UpdateRedpacket uses it as a
    /// negative bound on the remaining time.
    /// </summary>
    private int redPacketShowTime = TGlobalParam.GetInt("redbag_receive_disappear_time");

    /// <summary>
    /// Kept even while the view is closed, so that opening the view can redisplay the packet.
    /// </summary>
    private RedPacketTimeData redPacketTimeData;

    private GameObject goRedPacketTips;

    #region implemented abstract members of BaseView
    public override string prefabName
    {
        get
        {
            return "WatchUIView";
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

        watchUI = FindTransform("WatchUI").gameObject;

        btnWatchPlay = watchUI.transform.FindChild("BtnWatchPlay").GetComponent<Button>();
        btnWatchPlay.onClick = (go1) =>
        {
            Singleton<WatchManager>.Instance.EnterFight();
        };
        btnWatchQuit = watchUI.transform.FindChild("BtnWatchQuit").GetComponent<Button>();
        btnWatchQuit.onClick = (go2) =>
        {
            Singleton<WatchManager>.Instance.ExitWatch();
        };

        UILabel lbWatchPlay = btnWatchPlay.transform.FindChild("lblWatchPlay").GetComponent<UILabel>();
        lbWatchPlay.text = TLanguage.GetContent(240251); 
        lbWatchPlay = btnWatchQuit.transform.FindChild("lblWatchQuit").GetComponent<UILabel>();
        lbWatchPlay.text = TLanguage.GetContent(240252); 
        // 缺省不显示
        btnWatchPlay.gameObject.SetActive(false);

        watchList = this.FindComponent<UIPopupList>("WatchList");

        lbWatchName = watchList.transform.FindChild("lblWatchName").GetComponent<UILabel>();
        EventDelegate.Add(watchList.onChange, OnListChange);
        spWatchListArrow = watchList.transform.FindChild("spWatchListArrow").GetComponent<UISprite>();
        watchList.onClick = (go1) =>
        {
            UpdateWatchListArrow(watchList, spWatchListArrow);
        };

        teamList = this.FindComponent<UIPopupList>("TeamList");

        // The team popup reuses the child names of the watcher popup for its label and arrow.
        lbTeamName = teamList.transform.FindChild("lblWatchName").GetComponent<UILabel>();
        EventDelegate.Add(teamList.onChange, OnTeamListChange);
        spTeamListArrow = teamList.transform.FindChild("spWatchListArrow").GetComponent<UISprite>();
        teamList.onClick = (go2) =>
        {
            UpdateWatchListArrow(teamList, spTeamListArrow);
        };

        btnTotal = watchUI.transform.FindChild("BtnTotalGift").GetComponent<Button>();
        lbTotal = btnTotal.transform.FindChild("lblNum").GetComponent<UILabel>();
        // Hidden until the first gift-total reply arrives. The listener below calls
        // UpdateGiftTotal, which shows it.
        btnTotal.SetActive(false);
        CmdEventDispatcher.AddCmdListener(Commands.C2SGiftTotal_3001, () =>
        {
            UpdateGiftTotal();
        });

        btnTotal.onClick = (go3) =>
        {
            Singleton<GiftRankView>.Instance.OpenView(0f);
        };

        InitGuess(this.FindComponent<UILabel>("lblGuessLength"));

        // InitBarrage also registers the team-info listener, so that listener exists only after
        // this call.
        InitBarrage(transform.Find("TopRight/Barrage").gameObject, this.FindComponent<Button>("BtnBarrage"), FindTransform("WatchChatUI"));
        btnFreeViewDown = this.FindComponent<Button>("BtnFreeViewDown");
        btnFreeViewUp = this.FindComponent<Button>("BtnFreeViewUp");
        btnFreeViewDown.onPress = (go4, isPress) =>
        {
            IsFreeViewDownPress = isPress;
        };
        btnFreeViewUp.onPress = (go5, isPress) =>
        {
            IsFreeViewUpPress = isPress;
        };
        spFreeViewUp = btnFreeViewUp.transform.FindChild("background").GetComponent<UISprite>();
        spFreeViewDown = btnFreeViewDown.transform.FindChild("background").GetComponent<UISprite>();

        goRedPacket = FindTransform("GoRedPacket").gameObject;
        btnRedPacket = this.FindComponent<Button>("BtnRedPacket");
        lbRedPacketTime = this.FindComponent<UILabel>("LbRedPacketTime");
        goRedPacket.SetActive(false);
        btnRedPacket.onClick = OnClickRedPacket;

        goRedPacketTips = FindTransform("GoRedPacketTips").gameObject;

        UIUtils.SetLayer(FindTransform("fx_ui_hongbao2").gameObject, ViewLayer.UIModel);
    }

    /// <summary>
    /// Redisplays a red packet that arrived while the view was closed.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetWatchActive(true);
        UpdateWatchList();

        if (redPacketTimeData != null)
            ShowRedPacket(redPacketTimeData);
    }

    /// <summary>
    /// Drops the stored red packet so that a later open does not show it again.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        sender.OnDestory();

        redPacketTimeData = null;
    }

    public void InitGuess(UILabel lbGuessLength)
    {
        guessButton = new GuessButton(watchUI.transform.FindChild("BtnGuess").GetComponent<Button>(), lbGuessLength);
        guessButton.SetActive(false);
    }

    /// <summary>
    /// 更新WatchList的Arrow
    /// </summary>
    /// <param name="_watchList"></param>
    /// <param name="_spWatchListArrow"></param>
    private void UpdateWatchListArrow(UIPopupList _watchList, UISprite _spWatchListArrow)
    {
        // The arrow sprite follows the popup's open state at the time of the click.
        if (_watchList.isOpen)
        {
            _spWatchListArrow.spriteName = TUITheme.GetSpriteName(11);
        }
        else
        {
            _spWatchListArrow.spriteName = TUITheme.GetSpriteName(12);
        }
    }

    public void InitBarrage(GameObject barrageGo, Button btnBarrage, Transform senderTrans)
    {
        barrage = barrageGo.AddComponent<Barrage>();
        this.btnBarrage = btnBarrage;
        spBarrage = btnBarrage.transform.FindChild("background").GetComponent<UISprite>();
        sender = new BarrageSender();
        sender.Init(senderTrans);
        // The handler is appended with +=. In judge mode the click does nothing.
        btnBarrage.onClick += (go) => {
            if (World.IsJudge) return; // 仲裁厅退出弹幕
            SetSenderActive(!sender.isActive);
        };
        SetSenderActive(false);
        CmdEventDispatcher.AddCmdListener(Commands.C2DUpdateTeamInfo_1824, UpdateTeamList);
    }

    /// <summary>
    /// The button sprite follows the requested state, but the sender and barrage stay hidden in
    /// judge mode or free view. The barrage is cleared on every call.
    /// </summary>
    private void SetSenderActive(bool active)
    {
        if (!active)
            spBarrage.spriteName = TUITheme.GetSpriteName(10);
        else
            spBarrage.spriteName = TUITheme.GetSpriteName(9);
        sender.SetActive(active && !World.IsJudge && !Singleton<WatchManager>.Instance.IsFreeView);
        barrage.SetActive(active && !World.IsJudge && !Singleton<WatchManager>.Instance.IsFreeView);
        barrage.Clear();
    }

    public void SetWatchActive(bool active)
    {
        btnWatchPlay.gameObject.SetActive(active && !World.IsJudge && Singleton<FightModeManager>.Instance.IsNeedShowWatchPlay());
        btnWatchQuit.gameObject.SetActive(active);
        // Because && binds tighter than ||, the list is shown whenever World.IsJudge is true, even
        // when active is false.
        watchList.gameObject.SetActive(active && Singleton<FightModeManager>.Instance.IsNeedShowWatchList() || World.IsJudge);
        btnBarrage.gameObject.SetActive(active && !Singleton<WatchManager>.Instance.IsFreeView);
        SetSenderActive(active);

        //只在战斗时显示阵营切换
        teamList.SetActive(active && World.isPlayingGame);

        // The guess and total buttons are always hidden here. The total button comes back through
        // UpdateGiftTotal.
        guessButton.SetActive(false);
        btnTotal.gameObject.SetActive(false);
        if (active)
        {
            // Setting the timer to the full interval makes the next Update send a gift-total
            // request at once.
            refreshTotalTime = RefreshTotalTime;
        }
        btnFreeViewDown.SetActive(Singleton<WatchManager>.Instance.IsFreeView);
        btnFreeViewUp.SetActive(Singleton<WatchManager>.Instance.IsFreeView);
    }

    /// <summary>
    /// Builds the watcher entries in order. Free view comes first when it is active, the player's
    /// own entry is moved to index 0, and the player's name is the fallback when the list is empty.
    /// When free view is off but allowed, it is inserted at index 1. Example: watchers [A, Me, B]
    /// give [Me, A, B] and then [Me, FreeView, A, B].
    /// </summary>
    public void UpdateWatchList()
    {
        if (!isOpened || !isInited) return;

        watchList.items.Clear();
        watchList.value = null;
        if (Singleton<WatchManager>.Instance.IsFreeView)
            watchList.items.Add(FreeView);
        for (int i = 0; i < Singleton<WatchManager>.Instance.Watchers.Count; i++)
        {
            if (Singleton<WatchManager>.Instance.Watchers[i].pid == World.myself.id)
            {
                watchList.items.Insert(0, Singleton<WatchManager>.Instance.Watchers[i].name);
            }
            else
                watchList.items.Add(Singleton<WatchManager>.Instance.Watchers[i].name);
        }
        if (watchList.items.Count == 0)
            watchList.items.Add(World.myself.name);

        if (!Singleton<WatchManager>.Instance.IsFreeView&&Singleton<FightModeManager>.Instance.CanChangeFreeView())
            watchList.items.Insert(1, FreeView);
        lbWatchName.text = World.myself.name;
    }


    /// <summary>
    /// The player's own camp is placed first. The previous selection is kept if its name still
    /// appears, otherwise the first entry is selected.
    /// </summary>
    private void UpdateTeamList()
    {
        if (!isOpened || !isInited) return;

        string lastValue = teamList.value;
        teamList.items.Clear();
        for (int i = 0; i < Singleton<WatchManager>.Instance.TeamList.Count; i++)
        {
            string teamName = GetTeamName(Singleton<WatchManager>.Instance.TeamList[i]);
            if (Singleton<WatchManager>.Instance.TeamList[i].team_id == World.myself.camp)
            {
                teamList.items.Insert(0, teamName);
            }
            else
                teamList.items.Add(teamName);
        }
        if (teamList.items.Count > 0)
        {
            int teamIndex = -1;
            for (int i = 0; i < teamList.items.Count; i++)
            {
                if (teamList.items[i].Equals(lastValue))
                {
                    teamIndex = i;
                    break;
                }
            }
            if (teamIndex >= 0)
                teamList.value = teamList.items[teamIndex];
            else
                teamList.value = teamList.items[0];
        }
    }

    /// <summary>
    /// Choosing free view switches into it only if it is not already on. Choosing the player's own
    /// name outside free view, or the currently watched pid outside free view, sends nothing. An
    /// unknown name shows a notice. Any other choice asks the server to change the watched player.
    /// </summary>
    private void OnListChange()
    {
        if (watchList.value.Equals(FreeView))
        {
            // 自由视角
            if(!Singleton<WatchManager>.Instance.IsFreeView)
                Singleton<WatchManager>.Instance.ChangeFreeView();
            return;
        }
        // 选中自己就不发换人观战了
        if (watchList.value.Equals(World.myself.name) && !Singleton<WatchManager>.Instance.IsFreeView)
        {
            return;
        }
        PWatcherInfo watcher = Singleton<WatchManager>.Instance.GetWatcherByName(watchList.value);
        if (watcher == null)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240255), 2);
        }

        else if (watcher.pid == Singleton<WatchManager>.Instance.Pid&&!Singleton<WatchManager>.Instance.IsFreeView)
        {
            return;
        }
        else
        {
            Singleton<WatchController>.Instance.Send1813_ChangeWatcher(watcher.pid);
        }


    }

    /// <summary>
    /// Teams are matched by display name, so with duplicate names the first team wins. Watchers
    /// then refers to that team's fighterlist, and the watcher popup is rebuilt from it.
    /// </summary>
    private void OnTeamListChange()
    {
        lbTeamName.text = teamList.value;
        //阵营切换
        for (int i = 0; i < Singleton<WatchManager>.Instance.TeamList.Count; i++)
        {
            string teamName = GetTeamName(Singleton<WatchManager>.Instance.TeamList[i]);
            if (teamName.Equals(teamList.value))
            {
                Singleton<WatchManager>.Instance.Watchers = Singleton<WatchManager>.Instance.TeamList[i].fighterlist;
                UpdateWatchList();
                return;
            }
        }
    }

    /// <summary>
    /// A team without its own name falls back to the table name looked up by team_id.
    /// </summary>
    private string GetTeamName(PGameFightRoomTeamInfo teamInfo)
    {
        if (string.IsNullOrEmpty(teamInfo.team_name))
        {
            return TData<TTeam>.GetData(teamInfo.team_id).name;
        }
        else
            return teamInfo.team_name;
    }

    public void Update()
    {
        if (!isOpened || !isInited) return;

        refreshTotalTime += World.logicFrameTime;
        // No gift-total requests are sent while in free view.
        if (refreshTotalTime >= RefreshTotalTime&&!Singleton<WatchManager>.Instance.IsFreeView)
        {
            refreshTotalTime = 0;
            Singleton<WatchController>.Instance.Send3001_GiftTotal();
        }

        guessButton.Update();
        sender.Update();

        // Each zoom button is greyed out once the camera reaches that zoom limit.
        if(Singleton<WatchManager>.Instance.IsFreeView)
        {
            SetFreeViewBtnEnable(true,!MainCamera.Instance.IsMaxSize);
            SetFreeViewBtnEnable(false, !MainCamera.Instance.IsMinSize);
        }

        if (goRedPacket.activeInHierarchy)
            UpdateRedpacket();
    }

    private void UpdateGiftTotal()
    {
        if (!isOpened) return;

        // Both widgets are checked because replies can arrive before Init has assigned them.
        if (lbTotal == null || btnTotal == null) return;
        lbTotal.text = Singleton<WatchManager>.Instance.Gift.ToString();
        if (!btnTotal.gameObject.activeSelf)
            btnTotal.gameObject.SetActive(true);
    }

    public void UpdateLikeStatus(uint isLike, bool isPlay = false)
    {
        if (!isOpened || !isInited) return;

        sender.UpdateLikeStatus(isLike, isPlay);
    }

    public override void UpdateTheme(ThemeType theme)
    {
        base.UpdateTheme(theme);
        sender.UpdateLikeTheme();
    }

    public void SetMsg(string txt, string iconName, string nameAndMsg, byte gender, ulong pid, string name)
    {
        if (!isOpened || !isInited) return;

        barrage.SetMsg(txt, iconName);
        sender.AddMsg(nameAndMsg, gender, pid, name);
    }

    private void SetFreeViewBtnEnable(bool isUp,bool isEnable)
    {
        UISprite sp = isUp ? spFreeViewUp : spFreeViewDown;
        sp.spriteName = isEnable ? "button-huanyipihejiarubisai" : "button-hui";
    }

    /// <summary>
    /// The data is stored first, so a call made while the view is closed is still shown on the next
    /// open.
    /// </summary>
    public void ShowRedPacket(RedPacketTimeData redPacketTimeData)
    {
        this.redPacketTimeData = redPacketTimeData;
        if (!isInited || !isOpened) return;
        goRedPacket.SetActive(true);
    }

    /// <summary>
    /// Has three phases. While time remains, it shows the countdown and tips. Up to
    /// redPacketShowTime past zero, it shows the claim button. After that it hides the widget and
    /// ends the queue item. Example: with a value of 10, a remaining time of 30 shows the
    /// countdown, -5 shows the button, and -10 hides the widget.
    /// </summary>
    private void UpdateRedpacket()
    {
        long leftTime = redPacketTimeData.GetLeftTime();
        if (leftTime > 0)
        {
            lbRedPacketTime.text = CommonUtils.GetTimeForMS((int)leftTime);
            lbRedPacketTime.gameObject.SetActive(true);
            btnRedPacket.gameObject.SetActive(false);
            goRedPacketTips.SetActive(true);
        }
        else if (leftTime > -redPacketShowTime)
        {
            btnRedPacket.gameObject.SetActive(true);
            lbRedPacketTime.gameObject.SetActive(false);
            goRedPacketTips.SetActive(false);
        }
        else
        {
            goRedPacket.SetActive(false);
            Singleton<WatchManager>.Instance.RedPacketTimes.End();
        }
    }

    /// <summary>
    /// Claiming hides the widget, opens the main red-packet view with the stored data, and ends the
    /// current queue item.
    /// </summary>
    private void OnClickRedPacket(GameObject go)
    {
        goRedPacket.SetActive(false);
        Singleton<RedPacketMainView>.Instance.Open(redPacketTimeData);
        Singleton<WatchManager>.Instance.RedPacketTimes.End();
    }
}
