/*
 * Runs the in-match heads-up display of a snake game: joystick and speed button, radar markers,
 * rank list, ping icon, voice and mode-specific panels. Init looks up every widget once, wires
 * button handlers and event listeners, and clones pooled radar markers and rank rows.
 * HanderAfterOpenView reapplies the mode-dependent layout each time the view opens. After that,
 * outside callers push rank data, radar node lists, scores, stamps and broadcasts into the public
 * Update* methods, while the per-frame Update throttles ping and position refresh to 0.1 s and
 * broadcast banners to 4 s. Cooldowns, fades and auto-hides run on TimerHeap timers whose ids sit
 * in fields, so a new request can cancel the pending one first.
 */
using UnityEngine;

using System.Collections.Generic;
using Com.Game.Data;
using Com.Net;
using Random=UnityEngine.Random;
using DORVOZA.Common;

/// <summary>
/// 主界面
/// 注:不要使用OnDisable(),否则会大量关闭界面和打开界面
/// </summary>
public class MainView : BaseView<MainView> {
    #region UI变量
    /// <summary>
    /// Added as a component at Init time; UpdateRightMode swaps its local position with the speed
    /// button's and mirrors its collider.
    /// </summary>
    private UIJoyStick controlStick;
    private Button btnSetting;                              //菜单设置
    private Button btnSpeed;								//加速
	private Button btnStop;									//停下
    private UILabel lblDelay;								//延迟
    private UILabel lblTime;								//限时赛时间
    private UISprite imgDelay;								//信号
    private UILabel lblGuide;								//引导
	private UISprite imgBg;									//排行背景
	
	private GameObject goTime;								//限时赛时间
	
	private TweenAlpha twAlphaTime;                         //限时赛时间渐变
	
	private GameObject goNewStamp;							//最新的贴纸
	
	private UILabel lblNewStampName;						//贴纸名
	private UITexture stampIcon;							//贴纸图标
	private UISprite spNewStampMark;						//“新”标识
	private TweenAlphas spShowHide;							//新贴纸显示/消失
	private TweenPosition spShowHidePos;					//新贴纸显示/消失
	
	private GameObject joyStick;
	private GameObject leftButtons;
	private GameObject rightButtons;
	
	/// <summary>
	/// Prefab position of Button_37, captured once in Init; right-hand mode negates only its x, so
	/// repeated toggling never drifts.
	/// </summary>
	private Vector3 goBtn37Pos;
	
	/// <summary>
	/// Joystick prefab position; in left-hand mode the speed button sits at the mirrored x, and in
	/// right-hand mode it takes this exact position.
	/// </summary>
	private Vector3 JoystickOriPos;
	
	private GameObject goBtn37;
	
	private BoxCollider joyStickCld;
	/// <summary>
	/// Original collider center; right-hand mode mirrors its x so the touch area follows the moved
	/// joystick.
	/// </summary>
	private Vector3 oriCenter;
	#endregion

    #region 雷达UI变量
    private Transform pointParent; //指南针父节点
	private UISprite imgRaderBg;    //雷达背景
    private Transform pointMe;      //指南针-自己
    private GameObject pointOther;   //指南针-好友
    private GameObject pointEnemy;   //指南针-敌对rank1
    private GameObject point1;      //指南针-top1
    private GameObject point2;      //指南针-top2
    private GameObject point3;      //指南针-top3
	private GameObject pointLight;
    /// <summary>
    /// Five clones of point3 that UpdateTopAndAnemyPos uses for ranks 4 to 8.
    /// </summary>
    private List<GameObject> point3List = new List<GameObject>();
    /// <summary>
    /// Pool size for point3List; topList entries past index 7 (3 + 5 - 1) get no marker.
    /// </summary>
    private int POINT3_SIZE = 5; //排名2位置的长度
    /// <summary>
    /// Filled with five inactive clones of pointOther in Init.
    /// </summary>
    private List<GameObject> radarOtherList = new List<GameObject>();
    /// <summary>
    /// Index 0 is the prefab marker and acts as the clone template; UpdatePointTeam grows the list
    /// on demand and never shrinks it.
    /// </summary>
    private List<Transform> pointTeam = new List<Transform>();  //指南针-队友
    /// <summary>
    /// Total assemble markers: the prefab one plus four clones made in Init.
    /// </summary>
    private int TEAM_MEMBERS = 5;   //队友成员的位置
    /// <summary>
    /// Used as a ring by UpdateAssemblePoint through assembleIndex, so the sixth call overwrites
    /// the first marker.
    /// </summary>
    private List<TeamAssembleItem> pointAssemble = new List<TeamAssembleItem>();  //指南针-领地集合点
	/// <summary>
	/// Three items bound to GoTower0..GoTower2; their radar positions come from
	/// World.cfg.GetTeamPointPos(1..3).
	/// </summary>
	private List<TeamPointItem> listTeamPoint = new List<TeamPointItem>();  //指南针-点位据点
	/// <summary>
	/// Two markers filled from the first two nodes in TwoTeam/EloTeam modes.
	/// </summary>
	private List<GameObject> pointKing = new List<GameObject>();  //王蛇显示

    /// <summary>
    /// 90% of the radar background width; UpdateMyPos divides the map span by it, and ResetRadarPos
    /// recomputes it after resizing the background.
    /// </summary>
    private float radarWid;
    #endregion

    #region 排行版UI变量
    private GameObject goTeamTower; //据点个数
    private GameObject rankGo;
    private UILabel rankName;
    /// <summary>
    /// Baseline positions read once in Init; UpdateKillMode always offsets from these, so repeated
    /// calls don't accumulate.
    /// </summary>
    private float rankGoPosX;
    private float rankGoPosY;
    private float rankNamePosX;
    /// <summary>
    /// Row pitch in pixels; row i of the top list sits at y = -i * 21, so the third row is at -42.
    /// </summary>
    private int RANK_HIG = 21;
    /// <summary>
    /// Index 0 is the "rank_my" row for the player's own entry; indices 1..realTimeRankNum show the
    /// top ranks.
    /// </summary>
    private List<MainRankItem> rankList = new List<MainRankItem>();
    private UISprite rankBg;
    #endregion

	#region 今日最佳
	private GameObject goTodayBest;
	private UILabel lblTodayBest;
	private Button btnAddFriend;
	private AddFollowButton addFollowButton;
	#endregion

    #region 领地组队UI变量
    private Button btnAssemble;
    private UISprite spAssembleCd;
    /// <summary>
    /// Ticks counted by AssembleCd; the cooldown ends once this passes 25.
    /// </summary>
    private int assembleCount = 0;
    /// <summary>
    /// Guards ClickBtnAssemble so clicks during the cooldown are ignored.
    /// </summary>
    private bool isAssembleCd = false;
    private uint assembleTimer = 0;
    #endregion


    #region 语音UI变量
    private Button btnVoice;
    private UILabel lblNextTalkCdTime;

    private Button btnFamilyVoice;
    private UILabel lblNextFTalkCdTime;
    #endregion

    #region 族战信息UI变量
    private GameObject goFamilyWar;
    private UILabel lblMyWarTeamName;
    private UILabel lblOtherWarTeamName;

    private UILabel lblOtherWarScore;
    private UISlider warScoreSlider;
    #endregion

    #region 小队乱斗UI变量
    private GameObject goTeamKillVs;
    private UILabel lblMyTeamKillNum;
    private UILabel lblOtherTeamKillNum;
    #endregion

    #region 双队排行榜UI变量
    private GameObject goTwoTeam;
    /// <summary>
    /// Team ids (after mapping) above this are skipped in UpdateTwoTeamRankList.
    /// </summary>
    private int twoTeamNum = 2;
    private List<UISprite> spLen = new List<UISprite>();
    private List<UILabel> lbTeamNum = new List<UILabel>();
    private List<UILabel> lbTeamLen = new List<UILabel>();
    /// <summary>
    /// Length at which a team bar is full; the field initializer reads the global parameter when
    /// the view object is constructed.
    /// </summary>
    private int twoTeamMaxLength = Com.Data.TGlobalParam.GetInt("newgroupteam_team_maxlength");
    private UILabel lbTitle;
    /// <summary>
    /// Blink colors have a red channel below 1, which lets UpdateTwoTeamBlink tell them from white
    /// by checking r == 1.
    /// </summary>
    private Color team0Color = new Color(222f/255f, 224f/255f, 224f/255f);
    private Color team1Color = new Color(215f/255f, 196f/255f, 196f/255f);
    /// <summary>
    /// Per-team blink flags, set by UpdateTwoTeamItem when a bar reaches 95% of the cap.
    /// </summary>
    private List<bool> twoTeamBlink = new List<bool>{ false, false };
    private float twoTeamBlinkTime = 0;

    #endregion

    #region 箭头变量
    private Transform arrow;
    private UISprite arrowSp;
    /// <summary>
    /// -1 means no fade in progress; a value of 0 or more counts the seconds elapsed in the arrow
    /// fade.
    /// </summary>
    private float arrowFadeOutTime = -1;
    #endregion

    #region 设置引导界面变量
    private GameObject guideSettingGo;
    #endregion

    #region 移动端新增组件
    private UILabel lblMyLength;              //自身身长
    private WatchUI watchUI;          //好友围观
    #endregion

    #region GameEvent变量
    /// <summary>
    /// Set from the fight mode in UpdateKillMode; true only in FightMode.Kill.
    /// </summary>
    public bool isKillMode = false;     //在屏幕上方显示击杀者自身排名
    #endregion
	private TweenPosition twBeautyName;
    #region 广播
	private UISprite spBeautyBg;
	private UISprite spBeautyBg1;
	private UILabel lblBeautyName;
	protected TweenAlpha beautyTweenAlpha;
	/// <summary>
	/// Timer that reverses the banner after 5 s; cancelled whenever a newer banner starts.
	/// </summary>
	private uint beautyTimerId = 0;
	/// <summary>
	/// Parallel to beautyFxQueue: ShowBeauty enqueues into both and ShowBeautyMsg dequeues from
	/// both, so their counts stay equal.
	/// </summary>
	private Queue<string> beautyQueue = new Queue<string>();
	private Queue<uint> beautyFxQueue = new Queue<uint>();
    #endregion

    #region 限时内在蛇速蛇减速有效
    /// <summary>
    /// Real time of the last speed-up press, used to measure how long the press lasted.
    /// </summary>
    private float time;
    /// <summary>
    /// True while the minimum speed-up sound duration is running; StopSpeedUpSound leaves the sound
    /// playing while it is set.
    /// </summary>
    private bool isInTimeLimit = false;
    private uint speedUpSoundID;            //加速声音timerID
    #endregion

    #region 加速提示
    private GameObject goMyTip;
    private UILabel lblTip;
    private bool isPressedBtnSpeed = false; //是否长按加速键
    /// <summary>
    /// Non-zero while a delayed speed-up release is pending; PressSpeed ignores new presses until
    /// the timer clears it.
    /// </summary>
    private uint speedupTimerId = 0;        //长按加速解除定时器
    private uint tipTimerId = 0;            //加速提示定时器
    private bool isShowTip = false;
    #endregion

    #region 清除花杂包网络封包
    /// <summary>
    /// Accumulates logic-frame time; reset to 0 (not reduced by 0.1) each time ping and position
    /// refresh.
    /// </summary>
    private float updateTime = 0;
    /// <summary>
    /// Consecutive high-delay samples; any sample under 300 resets it.
    /// </summary>
    private int checkCount = 0; //高延迟次数计数
    private float broadcastTime = 0;
    /// <summary>
    /// Last length shown, so the length label is reformatted only when the value changes.
    /// </summary>
    private uint lastLength = 0;
    /// <summary>
    /// Time of the last delay report; starting at 0, it blocks any report during the first 60 s
    /// after startup.
    /// </summary>
    private float upload1205Time;
    #endregion

    /// <summary>
    /// Cached arguments of the last rank update, replayed by the parameterless UpdateRankList on
    /// open.
    /// </summary>
    private MainRankData my = null;
    private List<MainRankData> data = null;
    private List<MainTeamRankData> teamData = null;
    /// <summary>
    /// World units per radar pixel on x, set in UpdateMyPos; while it is 0, GetRadarMapPos returns
    /// the origin.
    /// </summary>
    private float mapRate = 0;  //小地图坐标和世界坐标的比率
    private float mapRateY = 0;  //小地图坐标和世界坐标的比率

    private float lastUpdatePosTime;

    private bool isSpeedUp = false;
    private uint guideTimerId;

    /// <summary>
    /// Timer ids, running flags and remaining seconds for the voice-button cooldown; the F-prefixed
    /// trio does the same for the family voice button.
    /// </summary>
    private uint timerNextTalk = 0;
    private bool isNextTalkCd = false;
    private int timerNextTalkCount = 30;

    private uint timerNextFTalk = 0;
    private bool isNextFTalkCd = false;
    private int timerNextFTalkCount = 30;

    /// <summary>
    /// Next slot of the pointAssemble ring.
    /// </summary>
    private int assembleIndex = 0;
    /// <summary>
    /// Keeps the follow-up assemble sound to one per territory_voice_cd seconds.
    /// </summary>
    private bool isHurryUpPlayCd = false;

    #region 路径
    public override string prefabName {
        get { return "MainView"; }
    }
    #endregion

    #region 界面的层级类型
    public override ViewLayer layerType {
        get { return ViewLayer.BaseUI; }
    }
    #endregion

    #region 界面类型
    public override ViewType viewType {
        get { return ViewType.MainView; }
    }
    #endregion

    #region 是否全屏界面
    public override bool isFullUI {
        get { return false; }
    }
    #endregion

    public override bool isNeedShowBg {
        get { return false; }
    }
    public override bool isCloseMainUI { get { return false; } }

    public override bool isDestory { get { return false; } }

    #region 初始化
    //UI初始化
    protected override void Init() {
        //摇杆
        controlStick = FindTransform("Joystick").gameObject.AddComponent<UIJoyStick>();
        //加速
        btnSpeed = FindComponent<Button>("BtnShoot");
        // onPress fires on both press and release, and PressBtnSpeed records whether the button is
        // held down.
        btnSpeed.onPress += PressBtnSpeed;
        //设置
        btnSetting = FindComponent<Button>("BtnSetting");
        btnSetting.onClick += ClickBtnSetting;

        //停下(自己使用)
        btnStop = FindComponent<Button>("BtnStop");
        // Each click flips the global GmCfg.isStop flag.
        btnStop.onClick = (go) => { GmCfg.isStop = !GmCfg.isStop; };
        // Shown only when all four hold: GM display not suppressed, player whitelisted, server not
        // formal, and not the DJ version.
        btnStop.SetActive(!World.tswitch.isDontShowGm && World.isInWhiteList && !AppStart.IsFormalServer && !World.IsDJVersion());

        //(队伍模式)集合
        btnAssemble = FindComponent<Button>("BtnAssemble");
        btnAssemble.onClick = ClickBtnAssemble;
        //CD
        spAssembleCd = FindComponent<UISprite>("ImgAssembleCd");

        //延迟
        lblDelay = FindComponent<UILabel>("lblDelay");
        //时间
        lblTime = FindComponent<UILabel>("lblTime");
        //限时赛：游戏剩余时间
        goTime = FindTransform("Time").gameObject;
        //（限时赛）时间渐变
        twAlphaTime = FindComponent<TweenAlpha>("lblTime");
        //延迟信号
        imgDelay = FindComponent<UISprite>("imgDelay");

        goNewStamp = FindTransform("NewStamp").gameObject;
        // Hidden until UpdateNewStamp first shows it.
        goNewStamp.SetActive(false);
        lblNewStampName = FindComponent<UILabel>("LblStampName");
        stampIcon = FindComponent<UITexture>("StampIcon");
        spNewStampMark = FindComponent<UISprite>("StampMark");
        // Alpha and position tweeners on the same object, always played together for show and
        // hide.
        spShowHide = FindComponent<TweenAlphas>("NewStamp");
        spShowHidePos = FindComponent<TweenPosition>("NewStamp");

        #region 雷达UI
        pointParent = FindTransform("Radar");
		imgRaderBg = FindComponent<UISprite>("radarBg");
        pointMe = FindTransform("point_me");
        pointOther = FindTransform("point_other").gameObject;
        pointOther.SetActive(false);
        pointEnemy = FindTransform("point_enemy").gameObject;
        pointEnemy.SetActive(false);
        point1 = FindTransform("point_1").gameObject;
        point1.SetActive(false);
        point2 = FindTransform("point_2").gameObject;
        point2.SetActive(false);
        point3 = FindTransform("point_3").gameObject;
        point3.SetActive(false);
		pointKing.Add(FindTransform("point_king1").gameObject);
		pointKing.Add(FindTransform("point_king2").gameObject);
		pointKing[0].SetActive(false);
		pointKing[1].SetActive(false);
		pointLight = FindTransform("point_light").gameObject;
		pointLight.SetActive(false);
        // Clones of point3 are reparented under the radar and their local scale is reset to one,
        // because reparenting keeps world scale.
        for (int i = 0; i < POINT3_SIZE; i++) {
            GameObject go = GameObject.Instantiate(point3) as GameObject;
            go.transform.parent = pointParent;
            go.transform.localScale = Vector3.one;
            point3List.Add(go);
        }
		
        // Initial value; ResetRadarPos overwrites it on every open after resizing the background.
        radarWid = imgRaderBg.width * 0.9f;

        for (int i = 0; i < 5; i++) {
            GameObject go = GameObject.Instantiate(pointOther) as GameObject;
            go.transform.parent = pointParent;
            go.transform.localScale = Vector3.one;
            radarOtherList.Add(go);
        }

        // The prefab team marker becomes pointTeam[0], the template that UpdatePointTeam clones.
        pointTeam.Add(FindTransform("point_team"));
        pointTeam[0].gameObject.SetActive(false);

        goTeamTower = FindTransform("GoTeamTower").gameObject;

        GameObject goAssemble = FindTransform("point_assemble").gameObject;
        TeamAssembleItem assembleItem = new TeamAssembleItem();
        assembleItem.Init(goAssemble);
        pointAssemble.Add(assembleItem);

        // Starts at 1 because the prefab item above is already slot 0, so TEAM_MEMBERS items exist
        // in total.
        for (int i = 1; i < TEAM_MEMBERS; i++) {
            GameObject go = GameObject.Instantiate(goAssemble) as GameObject;
            go.transform.parent = pointParent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            TeamAssembleItem ai = new TeamAssembleItem();
            ai.Init(go);
            pointAssemble.Add(ai);
        }

        // Binds the three GoTower children in order; UpdateRaderTeamPoint relies on that order
        // matching its data list.
        for (int i = 0; i < 3; i++) {
            TeamPointItem item = new TeamPointItem();
            item.Init(FindTransform("GoTower"+i).gameObject);
            listTeamPoint.Add(item);
        }
        #endregion

        #region 排行版UI
        rankGo = FindTransform("Rank").gameObject;
        rankName = FindComponent<UILabel>("RankName");
        // Baselines for UpdateKillMode's offsets, read before anything moves the rank panel.
        rankGoPosX = rankGo.transform.localPosition.x;
        rankGoPosY = rankGo.transform.localPosition.y;
        rankNamePosX = rankName.transform.localPosition.x;
        rankGo.SetActive(false);

        GameObject go1 = FindTransform("infoClone").gameObject;
        Transform parent = FindTransform("RankList");
		rankBg = FindComponent<UISprite>("rankBg");
        // The template is hidden, and clones of an inactive object start inactive, so every row
        // below is activated explicitly.
        go1.SetActive(false);

        // Own-rank row starts at the origin; UpdateRankList moves it under the top rows when it is
        // shown.
        MainRankItem rankItem = new MainRankItem(parent, Instantiate(go1) as GameObject);
        rankItem.transform.name = "rank_my";
        rankItem.transform.localPosition = new Vector3(0, 0, 0);
        rankItem.transform.localScale = Vector3.one;
        rankItem.SetActive(true);
        rankList.Add(rankItem);

        // Top rows: clone i is at y = -i * RANK_HIG, so with realTimeRankNum 10 the rows span 0 to
        // -189.
        for (int i = 0; i < World.cfg.realTimeRankNum; i++) {
            MainRankItem item1 = new MainRankItem(parent, Instantiate(go1) as GameObject);
            item1.transform.name = "rank_" + (i + 1);
            item1.transform.localScale = Vector3.one;
            item1.transform.localPosition = new Vector3(0, -i * RANK_HIG, 0);
            item1.SetActive(true);
            rankList.Add(item1);
        }
        #endregion

		#region 今日最佳
		goTodayBest = FindTransform("TodayBest").gameObject;
		lblTodayBest = FindComponent<UILabel>("lblBest");
		SetLanguageId(lblTodayBest, 230608);
		btnAddFriend = FindComponent<Button>("BtnAdd");
		// Starts with id 0; UpdateTodayBest sets the real player id for the mode it shows.
		addFollowButton = AddFollowButton.Decorate(btnAddFriend, 0);
		#endregion

        // Path lookup under the Center child rather than FindTransform.
        arrow = transform.Find("Center").Find("Arrow");
        arrow.gameObject.SetActive(false);
        arrowSp = arrow.Find("ArrowSp").gameObject.GetComponent<UISprite>();
        // 引导设置游戏界面
        guideSettingGo = FindTransform("GuideSetting").gameObject;
        guideSettingGo.SetActive(false);

        #region 语音
        btnVoice = FindComponent<Button>("BtnVoice");
        btnVoice.onClick = ClickVoice;
        lblNextTalkCdTime = FindComponent<UILabel>("lblVoiceCdTime");

        btnFamilyVoice = FindComponent<Button>("BtnFamilyVoice");
        btnFamilyVoice.onClick = ClickFamilyVoice;
        lblNextFTalkCdTime = FindComponent<UILabel>("lblFVoiceCdTime");
        #endregion

        #region 自身长度
        lblMyLength = FindComponent<UILabel>("lblMyLength");
        lblMyLength.text = "";
        // The stored language id is read back in Update to format the length text.
        SetLanguageId(lblMyLength, 230613);
        #endregion

        #region 注册事件
        // Full-screen views hide and show this whole view through these two events.
        EventDispatcher.AddEventListener(UIEvent.OpenFullUI, EventOpenFullUI);
        EventDispatcher.AddEventListener(UIEvent.CloseFullUI, EventCloseFullUI);

        EventDispatcher.AddEventListener(GameEvent.Scene_Enter, HideArrow);
        // Refreshes the own radar marker as soon as the player's body is built, without waiting
        // for the 0.1 s tick.
        EventDispatcher.AddEventListener(GameEvent.Myself_InitedBody, UdpateMyPosForce);
        #endregion
        
        leftButtons = FindTransform("CenterLeft").gameObject;
        rightButtons = FindTransform("CenterRight").gameObject;

        // Original joystick, Button_37 and collider values captured once, so UpdateRightMode can
        // mirror from them however often it runs.
        JoystickOriPos = controlStick.transform.localPosition;
        goBtn37 = FindTransform("Button_37").gameObject;
        goBtn37Pos = goBtn37.transform.localPosition;

        joyStickCld = controlStick.GetComponent<BoxCollider>();
        oriCenter = joyStickCld.center;

        watchUI = new WatchUI(FindTransform("GoWatchNum"));

        goFamilyWar = FindTransform("GoFamilyWar").gameObject;
        lblMyWarTeamName = FindComponent<UILabel>("lblMyWarTeamName");
        lblOtherWarTeamName = FindComponent<UILabel>("lblOtherWarTeamName");

        lblOtherWarScore = FindComponent<UILabel>("LblOtherWarScore");
        warScoreSlider = FindComponent<UISlider>("GoMyScoreSlider");

        goTeamKillVs = FindTransform("GoTeamKillVs").gameObject;
        lblMyTeamKillNum = FindComponent<UILabel>("lblMyTeamKill");
        lblOtherTeamKillNum = FindComponent<UILabel>("lblOtherTeamKill");

        lblGuide = FindComponent<UILabel>("lblGuide");

		twBeautyName = FindComponent<TweenPosition>("BroadcastName");
		spBeautyBg = FindComponent<UISprite>("BNameBg");
		spBeautyBg1 = FindComponent<UISprite>("BNameBg1");
		lblBeautyName = FindComponent<UILabel>("LblBName");

        goTwoTeam = FindTransform("GoTwoTeam").gameObject;
        goTwoTeam.SetActive(false);
        spLen.Add(FindComponent<UISprite>("spLen0"));
        spLen.Add(FindComponent<UISprite>("spLen1"));
        lbTeamNum.Add(FindComponent<UILabel>("lbTeamNum0"));
        lbTeamNum.Add(FindComponent<UILabel>("lbTeamNum1"));
        lbTeamLen.Add(FindComponent<UILabel>("lbTeamLen0"));
        lbTeamLen.Add(FindComponent<UILabel>("lbTeamLen1"));
        lbTitle = FindComponent<UILabel>("lblTitle");
        // Title embeds the same length cap used for the bar widths.
        lbTitle.text = Com.Data.TLanguage.GetContent(241194, Com.Data.TGlobalParam.GetInt("newgroupteam_team_maxlength"));
        twoTeamBlink = new List<bool> { false, false };

        goMyTip = FindTransform("MyTip").gameObject; //加速提示
        goMyTip.SetActive(false);
        lblTip = FindComponent<UILabel>("LblTip");


        // Starts the voice cooldowns when a talk of the listed types ends.
        EventDispatcher.AddEventListener<TalkType>(SpeechEvent.TalkEnd, TalkEndListener);
    }

    public override void Destory() {
        // Empties the team marker list, including its template at index 0; UpdatePointTeam clones
        // pointTeam[0], so Init must refill the list before that runs again.
        base.Destory();
        pointTeam.Clear();
    }

    public void SetArrawEvt() {
        // Static hooks on UIJoyStick: dragging moves this arrow and releasing starts its fade.
        UIJoyStick.arrowEvtDir = MoveArrow;
        UIJoyStick.arrowEvtEnd = FadeOutArrow;
    }

    private void EventOpenFullUI() {
        // Hides the whole view while a full-screen view is open; HanderAfterOpenView fires
        // CloseFullUI itself to bring it back.
        gameObject.SetActive(false);
    }

    private void EventCloseFullUI() {
        gameObject.SetActive(true);
    }

    //每次打开界面都会调用一次
    protected override void HanderAfterOpenView() {
        base.HanderAfterOpenView();
        // UpdateKillMode runs before UpdateTodayBest, so it reads goTodayBest's active state as
        // the previous open left it.
        UpdateKillMode();
        // Bars are zeroed before the rank refresh, so a team missing from cached data shows empty.
        ResetTwoTeamItems();
        UpdateRankList();
        UpdateTodayBest();

		UpdateShowCdTime();		//限时赛时间
		UpdateShowVoice();
        UpdateRightMode();

        UpdatePointEnemyActive(!(Singleton<FightModel>.Instance.mode == FightMode.Team));
		UpdatePointTeam();		//队伍模式下指南针蛇头闪烁

		// Raises CloseFullUI so this view reactivates even if a full-screen view had hidden it.
		EventDispatcher.TriggerEvent(UIEvent.CloseFullUI);

        if (World.myself != null && World.myself.cfg != null) {
            SetArrow(World.myself.cfg.arrow_sprite);
        }

        // The controls are hidden while watching another player, and the watch panel is shown
        // instead.
        UpdateControlActive(!Singleton<WatchManager>.Instance.IsWatching);
        Singleton<WatchUIView>.Instance.UpdateWatchList();

        // Runs after UpdateRankList, so modes like FamilyWar and TwoTeam hide rankGo again after a
        // replay showed it.
        SwitchModeView();
        // Resizes the radar and recomputes radarWid; mapRate catches up on the next UpdateMyPos.
        ResetRadarPos();

        // Releases a speed button still held from before the view reopened.
        CheckCancelSpeed();
    }

    /// <summary>
    /// 双队模式信息栏闪烁
    /// </summary>
    private void UpdateTwoTeamBlink() {
        // Toggles every 0.2 s of logic time; subtracting 0.2 keeps the remainder so the rhythm
        // doesn't drift. A blinking bar alternates white and team color, a full cycle every 0.4 s.
        // A non-blinking bar is forced back to white.
        twoTeamBlinkTime += World.logicFrameTime;
        if (twoTeamBlinkTime > 0.2f) {
            twoTeamBlinkTime -= 0.2f;
            if (twoTeamBlink[0]) {
                if (spLen[0].color.r == 1) {
                    spLen[0].color = team0Color;
                } else spLen[0].color = Color.white;
            } else {
                if (spLen[0].color.r != 1) spLen[0].color = Color.white;
            }

            if (twoTeamBlink[1]) {
                if (spLen[1].color.r == 1) spLen[1].color = team1Color;
                else spLen[1].color = Color.white;
            } else {
                if (spLen[1].color.r != 1) spLen[1].color = Color.white;
            }
        }
    }

    public override void UpdateTheme(ThemeType theme) {
        base.UpdateTheme(theme);
        UpdateTodayBest();
        UpdateControlActive(!Singleton<WatchManager>.Instance.IsWatching);
        // Each rank row restyles itself for the new theme.
        for (int i = 0; i < rankList.Count; i++) {
            rankList[i].UpdateTheme();
        }
    }

    //关闭界面之前调用
    protected override void HanderBeforeCloseView() {
        base.HanderBeforeCloseView();
		// data is the caller's own list reference, so Clear empties that list too.
		if (data != null) data.Clear();
        my = null;
    }
    #endregion

    #region 帧数控制
	public override void Update() {
		base.Update();

        UpdateFadeOut();
        UpdateArrow();

        if (watchUI != null) watchUI.Update();
        
        // Both accumulators advance by logic-frame time, not real time.
        broadcastTime += World.logicFrameTime;
        updateTime += World.logicFrameTime;
        if (updateTime > 0.1f) {
            updateTime = 0;
            // The argument is replaced inside UpdateDelay by whichever socket is active.
            UpdateDelay(World.socket.delay);
            UpdateMyPos();

            if (World.myself != null && lastLength != World.myself.statLength) {
                lastLength = World.myself.statLength;
                lblMyLength.text = Com.Data.TLanguage.GetContent(GetLanguageId(lblMyLength), lastLength);
            }
        }

		// At most one queued broadcast starts every 4 s.
		if (broadcastTime > 4) {
            broadcastTime = 0;
			ShowBeautyMsg();
        }

        // Runs every frame even when the two-team panel is hidden.
        UpdateTwoTeamBlink();
	}
    #endregion

    #region 模式控制
    public void SwitchModeView() {
        // Every mode-specific widget is hidden first and only the current mode's are re-enabled.
        // rankGo and lblMyLength are not reset here, so modes that skip them keep their earlier
        // state.
        goFamilyWar.SetActive(false);
        btnFamilyVoice.SetActive(false);

        btnAssemble.SetActive(false);
        goTeamTower.SetActive(false);

        goTeamKillVs.SetActive(false);

        goTwoTeam.SetActive(false);

        UpdateVoiceFreeView();

        switch (Singleton<FightModel>.Instance.mode) {
            case FightMode.FamilyWar:
                goFamilyWar.SetActive(true);
                NGUITools.SetActive(rankName, false);
                // Shown only when the player belongs to a family (fid non-zero).
                btnFamilyVoice.SetActive(Singleton<FamilyModel>.Instance.myFamilyInfo.fid != 0);
                rankGo.SetActive(false);
                lblMyLength.gameObject.SetActive(false);
                lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240598);
                break;
            case FightMode.TeamActivity:
                btnAssemble.SetActive(!Singleton<WatchManager>.Instance.IsWatching);
                goTeamTower.SetActive(true);
                rankGo.SetActive(false);
                NGUITools.SetActive(rankName, false);
                lblMyLength.gameObject.SetActive(false);
                goTeamKillVs.SetActive(true);
                break;
            case FightMode.Team:
                btnAssemble.SetActive(!Singleton<WatchManager>.Instance.IsWatching);
                break;
            case FightMode.Match:
                btnAssemble.SetActive(!Singleton<WatchManager>.Instance.IsWatching);
                break;
            // TwoTeam and EloTeam share one layout: rank list and today-best hidden, assemble
            // button shown unless watching.
            case FightMode.TwoTeam:
            case FightMode.EloTeam:
                btnAssemble.SetActive(!Singleton<WatchManager>.Instance.IsWatching);
                rankGo.SetActive(false);
                goTodayBest.SetActive(false);
                break;
            default:
                lblMyLength.gameObject.SetActive(true);
                break;
        }
    }
    #endregion

    #region 限时赛限时赛时间限时赛限时赛时间限时赛限时赛时间限时赛限时赛时间
    /// <summary>
	/// 显示和刷新限时赛时间
	/// </summary>
	public void UpdateShowCdTime() {
		if (goTime == null)
            return;
        // Stops the fade tween and resets the alpha to 0.85 before deciding whether the countdown
        // is visible at all.
        UpdateTweenAphalTime(false);
        lblTime.alpha = 0.85f;
        goTime.SetActive(Singleton<FightModeManager>.Instance.IsNeedShowCD());
	}

	/// <summary>
	/// （限时赛）时间渐变
	/// </summary>
	public void UpdateTweenAphalTime(bool isEnable) {
        if (twAlphaTime == null)
			return;
		twAlphaTime.enabled = isEnable;
	}

	/// <summary>
	/// 更新计时
	/// </summary>
	/// <param name="timeStr">倒计时文本</param>
	public void UpdateTimeCount(string timeStr) {
		if (lblTime == null)
			return;
		lblTime.text = timeStr;
	}

	#endregion

    #region 加速和蛇速加速和蛇速加速和蛇速加速和蛇速加速和蛇速加速和蛇速加速和蛇速
    private void PressBtnSpeed(GameObject go, bool isPressed) {
        // Remembers the held state so CheckShowSpeedTip and CheckCancelSpeed know whether the
        // physical button is down.
        isPressedBtnSpeed = isPressed;
        PressSpeed(isPressed);
    }

    public void PressSpeed(bool isPress) {
        // A press while a delayed release is pending is dropped, so no second speed-up request
        // goes out.
        if (isPress) {
            if(speedupTimerId != 0) return;     //定时器还未释放
            CheckShowSpeedTip();
            time = Time.realtimeSinceStartup;
            Singleton<FightControl>.Instance.Send1407_SnakeSpeedUp(World.myself.id, isPress);
        }
        else {
            float now = Time.realtimeSinceStartup;
            float diffTime = now - time;

            // A press held 1 s or longer sends the release at once. A shorter press delays it
            // until snakeSpeedUpTime ms have passed since the press: with a config of 800 and a
            // 0.3 s hold, the release goes out 500 ms later.
            if (diffTime >= 1) {
                Singleton<FightControl>.Instance.Send1407_SnakeSpeedUp(World.myself.id, isPress);
            } else {
                uint needDelayTime = (uint)(World.cfg.snakeSpeedUpTime - diffTime * 1000);
                speedupTimerId = TimerHeap.AddTimer( needDelayTime , 0, () => {
                    Singleton<FightControl>.Instance.Send1407_SnakeSpeedUp(World.myself.id, isPress);
                    speedupTimerId = 0;
                });
            }
            // Sound stop runs on every release and still honors the minimum sound time.
            StopSpeedUpSound();
        }
    }

    public void CheckShowSpeedTip() {
        if (!isPressedBtnSpeed) return;
        // Tip shows only when all hold: length at or below snakeLimitLen, new period, and playTime
        // under 120.
        if (World.myself.statLength <= World.cfg.snakeLimitLen && World.IsNewPeriod() && SettingCfg.playTime < 120) {
            ShowTip(Com.Data.TLanguage.GetContent(240656));    
        }
    }

    public void ShowTip(string tip) {
        if (goMyTip == null) return;
        isShowTip = true;
        goMyTip.SetActive(true);
        TweenAlpha tweenAlpha = TweenAlpha.Begin(goMyTip.gameObject, 1, 1);
        tweenAlpha.method = UITweener.Method.EaseInOut;
        lblTip.text = tip;
        // Cancels any pending hide, so every tip gets a full 3 s. The hide fades alpha to 0 over 1
        // s but leaves goMyTip active.
        TimerHeap.DelTimer(tipTimerId);      // 新手教程显示提示，和左上角tip冲突，设置显示3秒隐藏
        tipTimerId = TimerHeap.AddTimer(3000, 0, () => {
            tweenAlpha = TweenAlpha.Begin(goMyTip.gameObject, 1, 0);
            tweenAlpha.method = UITweener.Method.EaseInOut;
            isShowTip = false;
        });
    }
	
	/// <summary>
    /// 是否长按加速键，是则取消
    /// </summary>
    public void CheckCancelSpeed() {
        if (!isPressedBtnSpeed) return;
        // Sends a synthesized release through the normal path, then restores the button's idle
        // look: highlight off, background on.
        PressBtnSpeed(null, false);
        NGUITools.SetActive(btnSpeed.highLight, false);
        NGUITools.SetActive(btnSpeed.background, true);
    }

    //播放加速声音，至少持续一段时间
    public void PlaySpeedUpSound(bool isUp) {
        if (!isOpened || !isLoaded) return;
        // The speed state is stored on FightModel so the min-time timer below can see whether the
        // player is still speeding up.
        Singleton<FightModel>.Instance.isSpeedUp = isUp;
        if (isUp == false) {
            StopSpeedUpSound(); return;
        }
        // No restart while the sound is already playing, so holding the boost doesn't retrigger
        // it.
        if( World.myself.audioSource == null || World.myself.audioSource.isPlaying ) return;
        TimerHeap.DelTimer(speedUpSoundID);

        World.myself.PlaySound(240035);
        isInTimeLimit = true;
        uint timeout = (uint)Com.Data.TGlobalParam.GetInt("speedup_sound_mintime");
        // After speedup_sound_mintime ms the guard lifts, and the sound stops only if the speed-up
        // has ended in the meantime, so the sound lasts at least that long.
        speedUpSoundID = TimerHeap.AddTimer(timeout, 0, () => {
            isInTimeLimit = false;
            if ( !World.myself.isDead && Singleton<FightModel>.Instance.isSpeedUp == false )
                World.myself.StopSound();
        });
    }

    /// <summary>
    /// 在限时内停止蛇速
    /// </summary>
    void StopSpeedUpSound() {
        // Leaves the sound alone while the minimum-duration window is still open.
        if ( !World.myself.isDead && !isInTimeLimit )
            World.myself.StopSound();
    }
    #endregion

    #region 设置
    void ClickBtnSetting(GameObject go) {
        // Closes any guide bubble and cancels its auto-hide timer before opening settings.
        guideSettingGo.SetActive(false);
        TimerHeap.DelTimer(guideTimerId);
        Singleton<SettingView>.Instance.OpenView();
    }
    #endregion

    #region 集合
    private void ClickBtnAssemble(GameObject go) {
        if (isAssembleCd) return;
        isAssembleCd = true;
        // Cooldown overlay starts full and AssembleCd drains it every 200 ms; the request is sent
        // immediately, not after the cooldown.
        spAssembleCd.fillAmount = 1;
        assembleCount = 0;
        spAssembleCd.gameObject.SetActive(true);
        assembleTimer = TimerHeap.AddTimer(0, 200, AssembleCd);
        Singleton<FightControl>.Instance.Send1433_TeamAssemble();
    }
    #endregion

    #region 右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息右侧信息
    //刷新连接延迟
    public void UpdateDelay(uint delay) {
        if (!isOpened || !isLoaded )
            return;
		if (lblDelay == null)
			return;
        // Priority: the watch socket while watching, else the fight socket, else the lobby socket.
        // With none connected, 2000 is used, which maps to the worst level.
        if (Singleton<WatchManager>.Instance.IsWatching) delay = World.watchSocket.delay;
        else if (World.fightSocket.IsConnected()) delay = World.fightSocket.delay;
        else if (World.socket.IsConnected()) delay = World.socket.delay;else
            delay = 2000;

        checkDelayUploadApm(delay);           // GM打印严重延迟日志
        if (World.isWifi) {
            // Level 1 (best) maps to sprite 4 and level 4 (worst) to sprite 1; level 0 means no
            // data.
            switch (getDelayType(delay)) {
                case 0: imgDelay.spriteName = "wifi0"; break;
                case 1: imgDelay.spriteName = "wifi4"; break;
                case 2: imgDelay.spriteName = "wifi3"; break;
                case 3: imgDelay.spriteName = "wifi2"; break;
                case 4: imgDelay.spriteName = "wifi1"; break;
                default: imgDelay.spriteName = "wifi4"; break;
            }
        } else {
            switch (getDelayType(delay)) {
                case 0: imgDelay.spriteName = "nowifi0"; break;
                case 1: imgDelay.spriteName = "nowifi4"; break;
                case 2: imgDelay.spriteName = "nowifi3"; break;
                case 3: imgDelay.spriteName = "nowifi2"; break;
                case 4: imgDelay.spriteName = "nowifi1"; break;
                default: imgDelay.spriteName = "nowifi4"; break;
            }
        }
    }

    void checkDelayUploadApm(uint delay ) {
        // Called about every 0.1 s. More than 60 consecutive samples of 300 ms or more (roughly 6
        // s) trigger one report, and reports are at least 60 s apart.
        if (delay < 300) {
            checkCount = 0;
        } else {
            checkCount++;
            if (checkCount > 60) {
                checkCount = 0;
                if (Time.realtimeSinceStartup - upload1205Time > 60) {
                    upload1205Time = Time.realtimeSinceStartup;
                    OutLog.UploadApmCode("1205", string.Format("mode={0},delay={1}ms", Singleton<FightModel>.Instance.mode.ToString(), delay));
                }
            }
        }
    }

    //延迟等级(0无延迟数据，大于1000为4，大于300为3)
    int getDelayType(uint delay) {
        // Example: 0 gives 0, 1200 gives 4, 500 gives 3; values at or below 300 give 2 or 1
        // depending on clientMinMoveDelay * 1000.
        if (delay == 0) return 0;
        else if (delay > 1000) {
            return 4;
        } else if (delay > 300) {
            return 3;
        } else if (delay > World.cfg.clientMinMoveDelay * 1000) {
            return 2;
        } else {
            return 1;
        }
    }

    //改变延迟的颜色(大于500红，200-500黄，小于200绿
    Color getDelayColor(uint delay) {
        if (delay > 500) {
            return Color.red;
        } else if (delay > 200) {
            return Color.yellow;
        } else {
            return Color.green;
        }
    }
    #endregion

    #region 排行EX里程碑信息EX杀戮指数EX里程碑信息EX杀戮指数EX里程碑信息EX杀戮指数EX里程碑信息EX杀戮指数EX里程碑信息EX杀戮指数EX里程碑信息EX杀戮指数EX里程碑
    //刷新EX、里程碑排行榜界面
    public void UpdateRankList() {
        // Replays the cached data for the current mode; Team uses team rows, TwoTeam and EloTeam
        // use the bar panel, every other mode uses player rows.
        if (Singleton<FightModel>.Instance.mode.Equals(FightMode.Team)) {
            UpdateRankList(teamData);
        }
        else if (Singleton<FightModel>.Instance.mode.Equals(FightMode.TwoTeam) 
             ||Singleton<FightModel>.Instance.mode.Equals(FightMode.EloTeam))
            UpdateTwoTeamRankList(teamData);
        else
            UpdateRankList(my, data);
    }

    public void UpdateRankList(MainRankData my, List<MainRankData> data) {
        // Caches first, so data that arrives while the view is closed is shown on the next open.
        this.my = my;
        this.data = data;

        if (!isOpened || !isLoaded)
            return;
        if (!isInited || data == null || my == null) { return; }

        if (!rankGo.activeInHierarchy) {
            rankGo.SetActive(true);
        }

        // isOut means the list is full and the player ranks below it. With realTimeRankNum 10 and
        // rank 15, the own row goes under 10 rows: bg height 21*11+24 = 255, row y = -(210+15) =
        // -225.
        bool isOut = (data.Count >= rankList.Count -1 && my.rank > World.cfg.realTimeRankNum);
        bool isKills = Singleton<FightModel>.Instance.mode.Equals(FightMode.Kill);

        rankList[0].SetData(my, isOut, isKills, true);

        int num = Mathf.Min(data.Count, rankList.Count-1);

        // If the player is already in the top rows, the own row is hidden and the background fits
        // only the top rows (21*num + 8).
        if (my.rank > World.cfg.realTimeRankNum) {
            rankList[0].SetActive(true);
            if (isOut) {
                rankBg.height = RANK_HIG * (num + 1) + 4 + 20;
                rankList[0].transform.localPosition = new Vector3(0, -(RANK_HIG * num + 15), 0);
            } else {
                rankBg.height = RANK_HIG * (num + 1) + 4;
                rankList[0].transform.localPosition = new Vector3(0, -RANK_HIG * num, 0);
            }
        } else {
            rankList[0].SetActive(false);
            rankBg.height = RANK_HIG * num + 8;
        }

        for (int i = 0; i < num; i++) {
            rankList[i + 1].SetActive(true);
            // The top row whose rank equals the player's rank gets the highlight flag.
            rankList[i + 1].SetData( data[i], false, isKills, (data[i].rank == my.rank) );
        }

        // Rows beyond the data count are hidden, so a shrinking list leaves no stale rows.
        for (int i = num; i < rankList.Count-1; i++) {
            rankList[i+1].SetActive(false);
        }
    }
    #endregion

    #region 排行由队伍信息转变的排行由队伍信息转变的排行由队伍信息转变的排行由队伍信息转变的排行由队伍信息转变的排行由队伍信息转变的排行
    public void UpdateRankList(List<MainTeamRankData> data) {
        // Cached for replay even when the view is not open.
        teamData = data;

        if (!isOpened || !isInited || data == null) return;


        // Two-team modes render bars instead of rows.
        if (Singleton<FightModel>.Instance.mode.Equals(FightMode.TwoTeam)
            || Singleton<FightModel>.Instance.mode.Equals(FightMode.EloTeam)) {
            UpdateTwoTeamRankList(data);
            return;
        }

        if (!rankGo.activeInHierarchy) {
            rankGo.SetActive(true);
        }

        // Team rows have no own-rank entry.
        rankList[0].SetActive(false);

        int num = Mathf.Min(data.Count, rankList.Count-1);
        for (int i = 0; i < num; i++) {
            rankList[i + 1].SetActive(true);
            rankList[i + 1].SetData(data[i]);
        }

        for (int i = num; i < rankList.Count-1; i++) {
            rankList[i + 1].SetActive(false);
        }
    }

    private void UpdateTwoTeamRankList(List<MainTeamRankData> data) {
        if (!isOpened || !isInited || data == null)
            return;
        if (!goTwoTeam.activeInHierarchy) {
            goTwoTeam.SetActive(true);
        }

        // Both bars zeroed first, so a team absent from data shows empty.
        spLen[0].width = 0; spLen[1].width = 0;
        for (int i = 0; i < data.Count; i++) {
            // Ids 15 and up are mapped down by 14 (15 to 1, 16 to 2); mapped ids above twoTeamNum
            // are skipped, and id n fills slot n-1.
            int teamId = (data[i].teamId >= 15 )? data[i].teamId - 14 : data[i].teamId;
            if (teamId > twoTeamNum) continue;
            UpdateTwoTeamItem(teamId-1, data[i]);
        }
       
    }

    private void UpdateTwoTeamItem(int index, MainTeamRankData data) {
        uint length = data.length;
        // Length clamped to the cap; bar width runs from 16 to 182 px. With cap 1000 and length
        // 500: 0.5*166+16 = 99. The bar blinks from 950 up.
        if (length > twoTeamMaxLength) {
            length = (uint)twoTeamMaxLength;
        }
        float width = 1f * length / twoTeamMaxLength;
        if ( width > 1f) width = 1;
        spLen[index].width = (int)(width * 166 + 16);

        lbTeamNum[index].text = "(" + data.count + ")";
        lbTeamLen[index].text = "" + length;
        twoTeamBlink[index] = width >= 0.95f;
    }

    /// <summary>
    /// Empty bars, zero counts and no blink, applied on every open.
    /// </summary>
    private void ResetTwoTeamItems() {
        for ( int i=0;i<twoTeamNum;i++ ) {
            spLen[ i ].width = 0;
            lbTeamNum[ i ].text = "(0)";
            lbTeamLen[ i ].text = "0";
            twoTeamBlink[i] = false;
        }
    }
    #endregion

    #region 指南针&雷达指南针&雷达
    private void UpdateKillMode() {
        // Kill mode shows the rank title and shifts the panel from the baseline: down 60 if
        // today-best is visible, else up 30. New-period mode shifts up 60; otherwise the baseline
        // is used.
        isKillMode = Singleton<FightModel>.Instance.mode.Equals(FightMode.Kill);
        if (isKillMode) {
            NGUITools.SetActive(rankName, true);
            if (goTodayBest.activeSelf) {
                rankGo.transform.localPosition = new Vector2(rankGoPosX, rankGoPosY -60f);
                rankName.transform.localPosition = new Vector2(rankNamePosX, rankGoPosY - 60f);
            }
            else {
                rankGo.transform.localPosition = new Vector2(rankGoPosX, rankGoPosY + 30);
                rankName.transform.localPosition = new Vector2(rankNamePosX, rankGoPosY + 30);
            }
        } else if (World.IsNewPeriod()) {
            NGUITools.SetActive(rankName, false);
            rankGo.transform.localPosition = new Vector2(rankGoPosX, rankGoPosY + 60);
        } else {
            NGUITools.SetActive(rankName, false);
            rankGo.transform.localPosition = new Vector2(rankGoPosX, rankGoPosY);
        }
    }

    public void UdpateMyPosForce() {
        UpdateMyPos(true);
    }

    //更新自己坐标点
    public void UpdateMyPos(bool force = false) {
        if (!isOpened || !isLoaded)
            return;
        if (World.myself != null && World.myself.head != null && SceneManager.Instance.tmap != null) {
            // World units per radar pixel: a map from -5000 to 5000 on a 130 px radar (radarWid
            // 117) gives about 85.5. Positions are divided directly, so radar origin matches world
            // origin.
            mapRate = (SceneManager.Instance.tmap.maxMapX - SceneManager.Instance.tmap.minMapX) / radarWid;
            mapRateY = (SceneManager.Instance.tmap.maxMapY - SceneManager.Instance.tmap.minMapY) / radarWid;

            pointMe.localPosition = GetRadarMapPos(World.myself.pos);
            // Tower markers are repositioned together with the own marker so they use the same
            // rate.
            UpdateRaderTeamPointPos();
        }
    }

	//根据全局坐标获取相对坐标
	Vector3 GetRadarMapPos(float x ,float y) {
        // Returns the origin until UpdateMyPos has set a rate; mapRateY is not checked separately.
        if (mapRate == 0) {
            return new Vector3(0, 0, 0);
        }
		float _x = x / mapRate;
		float _y = y / mapRateY;
		return new Vector3(_x ,_y ,0);
	}

    Vector3 GetRadarMapPos(Vector3 pos) {
        return GetRadarMapPos(pos.x, pos.y);
    }

    //显示天降蛇头
    public void UpdateOtherSnakeDead(List<PSnakeNode> posList) {
        if (!isOpened || !isLoaded)
            return;
        if (mapRate <= 0)
            return;
        // Node coordinates are divided by 100 to match world units, as elsewhere. Each marker
        // clones pointOther and destroys itself after 7 s.
        for (int i = 0; i < posList.Count; i++) {
            GameObject go = GameObject.Instantiate(pointOther) as GameObject;
            go.transform.parent = pointParent;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.transform.localPosition = new Vector3(posList[i].node_x / 100f / mapRate, posList[i].node_y / 100f / mapRateY, 0);
            Object.Destroy(go, 7f);
        }
    }

    #endregion

	#region 今日最佳
	public void UpdateTodayBest() {
		if (!isOpened || !isLoaded)
            return;
		if (lblTodayBest == null)
			return;

		// Shown by default; the final branch hides it for modes without a best player.
		goTodayBest.SetActive(true);

        string str = "";
        // DJ version in an AI battle, Free mode and Limit mode each pick a theme language id and
        // the matching name, length and follow target. Free and Limit choose a different id
        // depending on isOpenTodayBest.
        if (World.IsDJVersion() && World.isInAIBattle) {
            str = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(5), Singleton<LoginModel>.Instance.todayBestName, Singleton<LoginModel>.Instance.todayBestLength);
            addFollowButton.SetId(Singleton<LoginModel>.Instance.todayBestPid);
            lblTodayBest.text = str;
        }
        else if (Singleton<FightModel>.Instance.mode.Equals(FightMode.Free)) {
            if (Singleton<LoginModel>.Instance.isOpenTodayBest) {
                str = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(5), Singleton<LoginModel>.Instance.todayBestName, Singleton<LoginModel>.Instance.todayBestLength);
            }
            else {
                str = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(13), Singleton<LoginModel>.Instance.todayBestName, Singleton<LoginModel>.Instance.todayBestLength);
            }
            addFollowButton.SetId(Singleton<LoginModel>.Instance.todayBestPid);
            lblTodayBest.text = str;
        }
        else if (Singleton<FightModel>.Instance.mode.Equals(FightMode.Limit)) {
            if (Singleton<LoginModel>.Instance.isOpenTodayBest) {
                str = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(6), Singleton<LoginModel>.Instance.lmtBestName, Singleton<LoginModel>.Instance.lmtBestLength);
            }
            else {
                str = Com.Data.TLanguage.GetContent(Com.Data.TUITheme.GetLanguageId(14), Singleton<LoginModel>.Instance.lmtBestName, Singleton<LoginModel>.Instance.lmtBestLength);
            }
            addFollowButton.SetId(Singleton<LoginModel>.Instance.lmtBestPid);
            lblTodayBest.text = str;
        }
        else {
            goTodayBest.SetActive(false);
        }
	}

    /// <summary>
    /// 是否出现添加好友
    /// </summary>
    void UpdateAddFriendActive(Button btn, ulong pid) {
    }

    void ClickBtnAddFriend(GameObject go) {
        if (Singleton<FightModel>.Instance.mode.Equals(FightMode.Limit))
            Singleton<FriendControl>.Instance.Send1603_AddFocus(Singleton<LoginModel>.Instance.lmtBestPid);
        else
            Singleton<FriendControl>.Instance.Send1603_AddFocus(Singleton<LoginModel>.Instance.todayBestPid);
    }
    #endregion
	#region levelwar1挑战赛新手引导
	public void UpdateTopAndAnemyPos( List<PSnakeNode> topList, List<PSnakeNode> enemyList ) {
		if (!isOpened || !isLoaded)
            return;
		// First three nodes go to point1 to point3, the next up to five to point3List. With 5
		// nodes, point3List[0] and [1] are filled and the second loop hides slots 2 to 4; with 2
		// or fewer nodes all five are hidden.
		if (topList != null && point1 != null && point2 != null && point3 != null) {
			point1.SetActive(topList.Count >= 1);
			point2.SetActive(topList.Count >= 2);
			point3.SetActive(topList.Count >= 3);
			if (topList.Count >= 1)
				point1.transform.localPosition = GetRadarMapPos(topList[0].node_x/100f, topList[0].node_y/100f);
			if (topList.Count >= 2)
				point2.transform.localPosition = GetRadarMapPos(topList[1].node_x/100f, topList[1].node_y/100f);
			if (topList.Count >= 3)
				point3.transform.localPosition = GetRadarMapPos(topList[2].node_x/100f, topList[2].node_y/100f);
			
			for( int i = 3; i < topList.Count && i - 3 < POINT3_SIZE; i++ ) {
				point3List[ i - 3 ].SetActive( true );
				point3List[ i - 3 ].transform.localPosition = GetRadarMapPos( topList[ i ].node_x/100f, topList[ i ].node_y/100f );
			}
			for( int i = topList.Count > 3 ? topList.Count - 3 : 0; i < POINT3_SIZE; i++ ) {
				point3List[ i ].SetActive( false );
			}
		}
		if (enemyList != null && pointEnemy != null) {
            // The enemy marker is never shown in Team mode.
            pointEnemy.SetActive(enemyList.Count >= 1 && !Singleton<FightModel>.Instance.mode.Equals(FightMode.Team));
			if (enemyList.Count >= 1)
				pointEnemy.transform.localPosition = GetRadarMapPos(enemyList[0].node_x/100f, enemyList[0].node_y/100f);
		}

	}
	#endregion

    #region 雷达xxxx雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达雷达
    private void ResetRadarPos() {
        // Hides every radar marker so the new mode starts clean.
        point1.SetActive(false);
        point2.SetActive(false);
        point3.SetActive(false);
        pointEnemy.SetActive(false);
        pointKing[0].SetActive (false);
        pointKing[1].SetActive (false);
        for (int i = 0; i < point3List.Count; i++) {
            point3List[i].SetActive(false);
        }
        
        for (int i = 0; i < pointTeam.Count; i++) {
            pointTeam[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < pointAssemble.Count; i++) {
            pointAssemble[i].gameObject.SetActive(false);
        }

        #region 雷达UI
        // TeamActivity uses a 250 px radar (radarWid 225); other modes use 130 px (radarWid 117).
        if (Singleton<FightModel>.Instance.mode == FightMode.TeamActivity) {
            pointParent.localPosition = new Vector3(140, -130, 0);
			imgRaderBg.width = 250;
			imgRaderBg.height = 250;
			radarWid = imgRaderBg.width * 0.9f;
        } else {
            pointParent.localPosition = new Vector3(88, -80, 0);
			imgRaderBg.width = 130;
            imgRaderBg.height = 130;
			radarWid = imgRaderBg.width * 0.9f;
        }
        #endregion
    
    }

    public void UpdatePointEnemyActive(bool active) {
        if ( pointEnemy != null )
            pointEnemy.SetActive( false );
    }

    public void UpdatePointTeam() {
        // Hides the team markers but keeps them in the pool.
        for (int i = 0; i < pointTeam.Count; i++) {
            pointTeam[i].gameObject.SetActive(false);
        }
    }

    public void UpdatePointTeam(List<PSnakeNode> nodes) {
        if (!isInited) return;
        // Two-team modes show the first two nodes on the king markers and skip the team pool.
        if (Singleton<FightModel>.Instance.mode == FightMode.TwoTeam || Singleton<FightModel>.Instance.mode == FightMode.EloTeam) {
            if (nodes.Count >= 1) {
                pointKing[0].transform.localPosition = GetRadarMapPos(nodes[0].node_x/100f, nodes[0].node_y/100f);
                pointKing[0].SetActive(true);

                if (nodes.Count >= 2) {
                    pointKing[1].transform.localPosition = GetRadarMapPos(nodes[1].node_x/100f, nodes[1].node_y/100f);
                    pointKing[1].SetActive(true);
                } else pointKing[1].SetActive(false);
            } else pointKing[0].SetActive(false);

            return;
        }

        // The pool grows by cloning pointTeam[0]: three nodes with a pool of one add two clones.
        // Markers beyond the node count are hidden, not destroyed.
        for (int i = 0; i < nodes.Count; i++) {
            if (i >= pointTeam.Count) {
                Transform go = GameObject.Instantiate(pointTeam[0]) as Transform;
                go.parent = pointParent;
                go.localScale = Vector3.one;
                go.gameObject.SetActive(true);
                pointTeam.Add(go);
            } else {
                pointTeam[i].gameObject.SetActive(true);
            }
            pointTeam[i].localPosition = GetRadarMapPos(nodes[i].node_x/100f, nodes[i].node_y/100f);
        }
        for (int i = nodes.Count; i < pointTeam.Count; i++) {
            pointTeam[i].gameObject.SetActive(false);
        }
    }
    #endregion

    #region 箭头片箭头箭头箭头箭头箭头箭头箭头箭头箭头箭头
    //移动箭头（pos为单位坐标）
	public void MoveArrow(Vector2 direction, float dist) {
        if (!isOpened || !isLoaded)
            return;
        // Does nothing while the Arrow setting is switched off.
        if (!SettingCfg.GetSwitchState("Arrow"))
            return;
        // Restarting from hidden or mid-fade resets color, scale and fade state before moving.
        if (!arrow.gameObject.activeSelf || arrowFadeOutTime >= 0) {
            arrow.gameObject.SetActive(true);
            arrowSp.color = Color.white;
            arrowFadeOutTime = -1;
            arrow.localScale = Vector3.one;
        }
        // Placed dist units along the direction, with y negated for both position and rotation.
        arrow.localPosition = new Vector3(direction.x * dist, -direction.y * dist, 0);
        arrow.localEulerAngles = EntityUtils.GetEulerAngleVector3(new Vector2(direction.x, -direction.y));
    }

	/// <summary>
	/// 开始淡出箭头
	/// </summary>
	public void FadeOutArrow() {
        if (!isOpened || !isLoaded)
            return;
		// Starts a fade only if none is running and the arrow is visible.
		if (arrowFadeOutTime < 0 && arrow.gameObject.activeSelf) {
			arrowFadeOutTime = 0;
		}
    }

    public void HideArrow() {
        if (arrow != null) arrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// 箭头淡出
    /// </summary> 
    void UpdateFadeOut() {
        // Over 1 s the color lerps from white to clear while the arrow drifts right each frame.
        // Past 1 s it hides and resets to -1; Color.Lerp clamps its t, so that frame leaves the
        // sprite white.
        if (arrowFadeOutTime >= 0) {
			arrowFadeOutTime += World.logicFrameTime;
            if (arrowFadeOutTime > 1) {
				arrowFadeOutTime = -1;
                arrow.gameObject.SetActive(false);
            }
            arrowSp.color = Color.Lerp(Color.white, Color.clear, arrowFadeOutTime);
            arrow.Translate(Vector2.right * World.logicFrameTime);
        }
    }

    public void SetArrow(string spriteName) {
        // Sprite comes from the player's config on each open.
        if (arrowSp != null) {
            arrowSp.spriteName = spriteName;
        }
    }
    #endregion

    #region 右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换右手模式切换
    public void UpdateRightMode() {
        if (!isOpened || goBtn37 == null)
            return;
        // Right-hand mode swaps the two anchor sides, mirrors Button_37, puts the speed button at
        // the joystick's original slot and moves the joystick to the mirrored slot. Left-hand mode
        // restores them.
        if (SettingCfg.isRightMode) {
            leftButtons.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomRight;
            rightButtons.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomLeft;

            goBtn37.transform.localPosition = new Vector3(-goBtn37Pos.x, goBtn37Pos.y, goBtn37Pos.z);

            btnSpeed.transform.localPosition = JoystickOriPos;

            controlStick.transform.localPosition = new Vector3(-JoystickOriPos.x, JoystickOriPos.y, JoystickOriPos.z);

            joyStickCld.center = new Vector3(-oriCenter.x, oriCenter.y, oriCenter.z);
        } else {
            leftButtons.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomLeft;
            rightButtons.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomRight;

            goBtn37.transform.localPosition = goBtn37Pos;

            btnSpeed.transform.localPosition = new Vector3(-JoystickOriPos.x, JoystickOriPos.y, JoystickOriPos.z);

            controlStick.transform.localPosition = JoystickOriPos;

            joyStickCld.center = oriCenter;
        }
        // Passes the final joystick position and handedness to the joystick itself.
        controlStick.SetControllerStick(controlStick.transform.localPosition, SettingCfg.isRightMode);
    }
    #endregion

    public void SpeedUp(bool up) {
        isSpeedUp = up;
    }

    /// <summary>
    /// scalePer = 0.5 / 0.3 / 60, about 0.0278 per call; at 60 calls per second the arrow grows
    /// from 1 to 1.5 in 0.3 s. The step is per call, not scaled by frame time.
    /// </summary>
    const float speedUpNeedTime = 0.3f;
    static float maxScale = 1.5f;
    static float scalePer = (maxScale - 1) / speedUpNeedTime /60;
    void UpdateArrow() {
        // Nothing to do once scale has reached the limit for the current speed state.
        if ((arrow.localScale.x <= 1 && !isSpeedUp) || (arrow.localScale.x >= maxScale && isSpeedUp))
            return;
        float scale = arrow.localScale.x;
        if ( isSpeedUp ) {
            scale += scalePer;
            if (scale > maxScale) scale = maxScale;
        } else {
            scale -= scalePer;
            if (scale < 1) scale = 1;
        }

        arrow.localScale = new Vector3(scale, scale, scale);
    }

    #region 设置游戏界面设置游戏界面设置游戏界面设置游戏界面设置游戏界面设置游戏界面
    public void OpenGuideSetting() {
        if (!isOpened || !isLoaded)
            return;
        lblGuide.text = Com.Data.TLanguage.GetContent(230612);
        // Marks the guide as shown and turns effects off, then saves, so the guide is persisted.
        SettingCfg.isGuideSetting = true;
        SettingCfg.isOpenEffect= false;
        SettingCfg.SaveSetting();
        guideSettingGo.SetActive(true);
		// Cancels the earlier guide timer so the new guide stays the full 6 s; ClickBtnSetting
		// cancels the same timer.
		TimerHeap.DelTimer(guideTimerId);
        guideTimerId = TimerHeap.AddTimer(6000, 0, () => {
            guideSettingGo.SetActive(false);
        });

		if (World.myself.controller != null) {
			World.myself.controller.ResetColor();
		}
    }

    public void GuideOpenHighFrame() {  // 引导打开高帧率
        if (!isOpened || !isLoaded)
            return;
        lblGuide.text = Com.Data.TLanguage.GetContent(240947);
        // Same 6 s guide flow, turning high frame rate on.
        SettingCfg.isGuideOpenHighFrame = true;
        SettingCfg.isOpenHighFrame = true;
        SettingCfg.SaveSetting();
        guideSettingGo.SetActive(true);
        TimerHeap.DelTimer(guideTimerId);
        guideTimerId = TimerHeap.AddTimer(6000, 0, () => {
            guideSettingGo.SetActive(false);
        });
    }
    public void GuideCloseHighFrame() {  // 引导关闭高帧率
        if (!isOpened || !isLoaded)
            return;
        lblGuide.text = Com.Data.TLanguage.GetContent(240946);
        // Same flow, turning high frame rate off.
        SettingCfg.isGuideCloseHighFrame = true;
        SettingCfg.isOpenHighFrame = false;
        SettingCfg.SaveSetting();
        guideSettingGo.SetActive(true);
        TimerHeap.DelTimer(guideTimerId);
        guideTimerId = TimerHeap.AddTimer(6000, 0, () => {
            guideSettingGo.SetActive(false);
        });
    }
    #endregion

    #region 语音
    void UpdateShowVoice() {
        btnVoice.SetActive(Singleton<FightModeManager>.Instance.NeedShowVoice());
    }

    void ClickVoice(GameObject go) {
        // Blocked during the cooldown. In Free mode a free talk is used while any remain;
        // otherwise the player needs candy at least free_void_cost, or a 2 s notice is shown.
        if (isNextTalkCd) return;
        if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
            Singleton<SpeechModel>.Instance.StartTalk(TalkType.FamilyWarTeam);
        else if (Singleton<FightModel>.Instance.mode == FightMode.Match) {
            Singleton<SpeechModel>.Instance.StartTalk(TalkType.Match);
        }
        else if (Singleton<FightModel>.Instance.mode == FightMode.Free) {
            if (Singleton<SpeechModel>.Instance.freeTalkCount > 0)
                Singleton<SpeechModel>.Instance.StartTalk(TalkType.Fight);
            else {
                int cost = Com.Data.TGlobalParam.GetInt("free_void_cost");
                if (World.myInfo.candy >= cost )
                    Singleton<SpeechModel>.Instance.StartTalk(TalkType.Fight);
                else
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240935), 2f);
            }
        }
        else
            Singleton<SpeechModel>.Instance.StartTalk(TalkType.Fight);
    }

    void TalkEndListener(TalkType type) {
        // Fight, FamilyWarTeam and Match share the main voice cooldown; FamilyWar uses the family
        // button's. Both count GetNextTalkCD seconds on a 1 s timer.
        if (type == TalkType.Fight || type == TalkType.FamilyWarTeam || type == TalkType.Match) {
            isNextTalkCd = true;
            timerNextTalkCount = Singleton<FightModeManager>.Instance.GetNextTalkCD();
            timerNextTalk = TimerHeap.AddTimer(0, 1000, NextTalkTimer);
        }
        else if (type == TalkType.FamilyWar) {
            isNextFTalkCd = true;
            timerNextFTalkCount = Singleton<FightModeManager>.Instance.GetNextTalkCD();
            timerNextFTalk = TimerHeap.AddTimer(0, 1000, NextFTalkTimer);
        }
    }

    void NextTalkTimer() {
        // With a count of 3 the label shows 3, 2, 1 on successive ticks; the next tick restores
        // the idle text, deletes the timer and clears the flag.
        if (timerNextTalkCount > 0) {
            lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240085, timerNextTalkCount);
            NGUITools.SetActive(lblNextTalkCdTime, true);
            timerNextTalkCount--;
        } else {
            if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
                lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240598);
            else
                UpdateVoiceFreeView();
            TimerHeap.DelTimer(timerNextTalk);
            isNextTalkCd = false;
        }
    }

    public void UpdateVoiceFreeView() {
        // Free mode shows remaining-free text or the cost; other modes clear the label.
        if (Singleton<FightModel>.Instance.mode == FightMode.Free) {
            if (Singleton<SpeechModel>.Instance.freeTalkCount > 0)
                lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240933);
            else {
                int cost = Com.Data.TGlobalParam.GetInt("free_void_cost");
                lblNextTalkCdTime.text = Com.Data.TLanguage.GetContent(240934, cost);
            }
        } else 
            lblNextTalkCdTime.text = "";
    }

    void ClickFamilyVoice(GameObject go) {
        // Blocked while the family cooldown runs.
        if (isNextFTalkCd) return;
        Singleton<SpeechModel>.Instance.StartTalk(TalkType.FamilyWar);  
    }

    void NextFTalkTimer() {
        // Same countdown as NextTalkTimer, ending with the family idle text.
        if (timerNextFTalkCount > 0) {
            lblNextFTalkCdTime.text = Com.Data.TLanguage.GetContent(240085, timerNextFTalkCount);
            NGUITools.SetActive(lblNextFTalkCdTime, true);
            timerNextFTalkCount--;
        } else {
            lblNextFTalkCdTime.text = Com.Data.TLanguage.GetContent(240599);
            TimerHeap.DelTimer(timerNextFTalk);
            isNextFTalkCd = false;
        }
    }
    #endregion

    #region 族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息族战信息
    public void UpdateFamilyWarView(string myTeam, string otherTeam, int myScore, int otherScore) {
        if (!isInited || !isOpened)
            return;
        lblMyWarTeamName.text = Com.Data.TLanguage.GetContent(240687, myTeam);
        lblOtherWarTeamName.text = Com.Data.TLanguage.GetContent(240687, otherTeam);

        lblOtherWarScore.text = otherScore.ToString();
        warScoreSlider.label.text = myScore.ToString();

        // Slider shows my share of the total: 30 vs 10 gives 0.75, and 0 vs 0 gives 0.5 to avoid
        // dividing by zero.
        int allScore = myScore + otherScore;

        if (allScore == 0)
            warScoreSlider.value = 0.5f;
        else {
            float value = 1.0f * myScore / allScore;
            value = value > 1 ? value = 1 : value;
            warScoreSlider.value = value;
        }
        
    }
    #endregion

    #region 控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界面控制界
    public void UpdateControlActive(bool active) {
        if ( !isInited || !isOpened )
            return;
        // Controls and watch panel are inverse: active is false while watching.
        controlStick.gameObject.SetActive(active);
        controlStick.enabled = active;
        btnSpeed.gameObject.SetActive(active);

        // Voice shows only with active controls and either a non-DJ version or TwoTeam mode.
        btnVoice.gameObject.SetActive(active && (!World.IsDJVersion() || Singleton<FightModel>.Instance.mode == FightMode.TwoTeam));

        watchUI.SetWatchActive(!active);
        UpdateWatchNum();
    }

    public void UpdateWatchNum() {
        if (!isOpened || !isInited )
            return;
        watchUI.UpdateWatchNum();
    }

    //围观列表
    public void UpdateWatchList() {
        if (!isOpened || !isInited )
            return;
        Singleton<WatchUIView>.Instance.UpdateWatchList();
    }

    public void UpdateMsg(string name, string msg, byte gender, ulong pid, byte type, int msgId) {
        if (watchUI != null) {
            watchUI.UpdateMsg(name, msg, gender, pid, type, msgId);
        }
    }

    public void UpdateWatchLikeStatus(ulong pid, uint isLike, bool isPlay = false) {
        if (!isOpened || !isInited )
            return;
        // Applies only when the like concerns the player being watched.
        if ( Singleton<WatchManager>.Instance.Pid == pid )
            Singleton<WatchUIView>.Instance.UpdateLikeStatus(isLike, isPlay);
    }
    #endregion

    #region 新的贴纸
    /// <summary>
    /// Initial values before any timer id is stored; both are passed to DelTimer at the start of
    /// every UpdateNewStamp.
    /// </summary>
    uint autoHideTimer = uint.MaxValue;
    uint autoSetActiveTimer = uint.MinValue;
    public void UpdateNewStamp(uint stampID, bool isNew, bool isReplay = false) {
        // Cancels pending hide and deactivate timers so an older stamp can't hide the new one.
        TimerHeap.DelTimer(autoHideTimer);
        TimerHeap.DelTimer(autoSetActiveTimer);
        NGUITools.SetActive(spNewStampMark, isNew);
        // With asset bundles the texture loads asynchronously and arrives in the callback;
        // otherwise it loads synchronously from the stamp image path.
        if (AppStart.UseAssetbundle) {
            string name = Com.Data.TStamp.GetData((int)stampID).piture;
            AssetManager.Instance.LoadAsset< Texture>(name, (tex) => {
                stampIcon.mainTexture = tex;
            });
        } else {
            Texture texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", Com.Data.TStamp.GetData((int)stampID).piture), typeof(Texture)) as Texture;
            stampIcon.mainTexture = texture;
        }
        lblNewStampName.text = Com.Data.TStamp.GetData((int)stampID).name;
        // When the panel is hidden it is shown and auto-hidden after stamp_fight_existtime ms.
        // When already shown it is deactivated and the method runs again with replay, which then
        // finds it hidden, so the recursion is one level deep.
        if (!goNewStamp.activeInHierarchy) {
            HideStamp(false, isReplay);
            uint hideTime = (uint)Com.Data.TGlobalParam.GetInt("stamp_fight_existtime");
            autoHideTimer = TimerHeap.AddTimer(hideTime, 0, () => {
                HideStamp(true);
            });
        } else {
            goNewStamp.SetActive(false);
            UpdateNewStamp(stampID,isNew,true);
        }
    }

    /// <summary>
    /// 隐藏贴纸
    /// </summary>
    /// <param name="isHide"></param>
    void HideStamp(bool isHide, bool isReplay = false) {
        // Hiding plays both tweens in reverse and deactivates after 500 ms. Showing activates and
        // plays forward, or replays from the start when replacing a stamp.
        if (isHide) {
            spShowHide.PlayReverse();
            spShowHidePos.PlayReverse();

            autoSetActiveTimer = TimerHeap.AddTimer(500, 0, () => {
                goNewStamp.SetActive(false);
            });
        } else {
            goNewStamp.SetActive(true);
            if (isReplay) {
                spShowHide.Replay();
                spShowHidePos.Replay();
            }
            else {
                spShowHide.PlayForward();
                spShowHidePos.PlayForward();
            }

        }
    }
    #endregion

    #region 广播
    public void ShowBeauty(uint fxId, string content) {
        beautyFxQueue.Enqueue(fxId);
        beautyQueue.Enqueue(content);
    }

    void ShowBeautyMsg() {
        if (!isOpened || beautyQueue.Count <= 0)
            return;

        // Shows one entry per call; Update calls this every 4 s. The frame sprites and text
        // template come from the broadcast table row for the fx id.
        int fxId = (int)beautyFxQueue.Dequeue();
        string str = beautyQueue.Dequeue();
        Com.Data.TBroacast data = Com.Data.TData<Com.Data.TBroacast>.GetData(fxId);
        spBeautyBg.spriteName = data.frame2;
        spBeautyBg1.spriteName = data.frame;

        lblBeautyName.text = Com.Data.TLanguage.GetContent(data.chinese_id, str);

        // Resets to the tween start, plays in, then reverses after 5 s; a newer banner cancels the
        // pending reverse.
        twBeautyName.gameObject.transform.localPosition = twBeautyName.from;
        twBeautyName.PlayForward();
        TimerHeap.DelTimer(beautyTimerId);
        beautyTimerId = TimerHeap.AddTimer(5000, 0, () => {
            twBeautyName.PlayReverse();
            beautyTimerId = 0;
        });
    }

    public void ResetBeautyInfo() {
        // Drops queued banners and the pending reverse.
        beautyQueue.Clear();
        beautyFxQueue.Clear();
        TimerHeap.DelTimer(beautyTimerId);
    }
    #endregion

    //Update领地集合点
    public void UpdateAssemblePoint(float x, float y) {
        if (!isInited)
            return;
        // Wraps the ring: the sixth point reuses marker 0.
        if (assembleIndex >= pointAssemble.Count)
            assembleIndex = 0;
        pointAssemble[assembleIndex].SetPosition(GetRadarMapPos(new Vector3(x, y, 0)));
        pointAssemble[assembleIndex].Play();
        assembleIndex++;

        SoundManager.PlaySound(240045);
        // The second sound follows 1 s later, at most once per territory_voice_cd seconds.
        if (!isHurryUpPlayCd) {
            isHurryUpPlayCd = true;
            TimerHeap.AddTimer(1000, 0, () => {
                SoundManager.PlaySound(240046);
            });
            int time = Com.Data.TGlobalParam.GetInt("territory_voice_cd");
            TimerHeap.AddTimer((uint)(time * 1000), 0, () => {
                isHurryUpPlayCd = false;
            });
        }
    }

    //领地集合CD
    void AssembleCd() {
        assembleCount++;
        // Fill = 1 - count/25 per 200 ms tick; the cooldown ends on the 26th tick, about 5 s after
        // the click.
        float cd = assembleCount / 25.0f;
        spAssembleCd.fillAmount = 1 - cd;
        if (assembleCount > 25) {
            TimerHeap.DelTimer(assembleTimer);
            isAssembleCd = false;
            spAssembleCd.gameObject.SetActive(false);
        }
    }

    //Update领地队友据点
    public void UpdateRaderTeamPointPos() {
        if (!isInited)
            return;
        // Towers exist only in TeamActivity; config positions are indexed from 1.
        if (!Singleton<FightModel>.Instance.mode.Equals(FightMode.TeamActivity))
            return;
        for (int i = 0; i < listTeamPoint.Count; i++) {
            listTeamPoint[i].UpdatePos(GetRadarMapPos(World.cfg.GetTeamPointPos(i + 1)));
        }
    }

    public void UpdateRaderTeamPoint(List<TeamPointData> listTeamPointData) {
        if (!isInited)
            return;
        // Reads one data entry per tower item, so the list needs at least three entries, and
        // raises Team_Point_Info for each.
        for (int i = 0; i < listTeamPoint.Count; i++) {
            listTeamPoint[i].UpdatePoint(listTeamPointData[i]);
            EventDispatcher.TriggerEvent(GameEvent.Team_Point_Info, listTeamPointData[i]);
        }
    }

    //小队乱斗击杀数
    public void UpdateTeamKillNum(uint myTeam, uint otherTeam) {
        if (lblMyTeamKillNum == null)
            return;
        lblMyTeamKillNum.text = myTeam.ToString();
        lblOtherTeamKillNum.text = otherTeam.ToString();
    }

    public void GMActiveUI(bool show) {
        // Toggles the six top-level anchor groups at once.
        FindTransform("BottomLeft").gameObject.SetActive(show);
        FindTransform("BottomRight").gameObject.SetActive(show);
        FindTransform("Top").gameObject.SetActive(show);
        FindTransform("Center").gameObject.SetActive(show);
        FindTransform("TopRight").gameObject.SetActive(show);
        FindTransform("TopLeft").gameObject.SetActive(show);
    }

	public void UpdateEloBigLightPos(Vector2 pos) {
		if (pointLight == null || pointOther == null)
			return;
		// pointOther is also the template UpdateOtherSnakeDead clones. The light pulses at 0, 1
		// and 2 s and hides at 3 s; the marker hides at 6 s.
		pointLight.SetActive(true);
		pointOther.SetActive(true);
		pointLight.GetComponent<TweenAlpha>().Replay();
		pointLight.GetComponent<TweenScale>().Replay();
		TimerHeap.AddTimer(1000, 0, () => {
			pointLight.GetComponent<TweenAlpha>().Replay();
			pointLight.GetComponent<TweenScale>().Replay();
		});
		TimerHeap.AddTimer(2000, 0, () => {
			pointLight.GetComponent<TweenAlpha>().Replay();
			pointLight.GetComponent<TweenScale>().Replay();
		});
		pointLight.transform.localPosition = GetRadarMapPos(pos);
		pointOther.transform.localPosition = GetRadarMapPos(pos);
		TimerHeap.AddTimer(3000, 0, () => {
			pointLight.SetActive(false);
		});
		TimerHeap.AddTimer(6000, 0, () => {
			pointOther.SetActive(false);
		});
	}
}
