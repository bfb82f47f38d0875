/*
 * Drives a full-screen lobby view: Init looks up and wires every widget, and each time the view
 * opens HanderAfterOpenView refreshes button visibility, the server line, the player card, tips
 * and several server requests. The play buttons all funnel into Login. Login checks the name,
 * resolves a server line and then either reconnects, starts verification or requests a fight.
 * Server choice is shared state: selectServerLineIndex indexes serverLineList, is resolved by
 * checkDefaultServerId whenever it is negative, and feeds CheckConnectServer, Login and
 * ReconnectServer. Outside code calls the many small Update/Show methods to toggle red-dot marks
 * and popups, and several of these fold into UpdateShowHideMark. TimerHeap timers drive the horn
 * message, the match countdown, the tip fade, the collapsing button column and the decorative
 * animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Com.Data;
using Com.SDK;
using Com.Net;
using DORVOZA.Common;
using Com.Game.Behavior.Model;
using Com.Game.Behavior.View;

public class LoginView : BaseView<LoginView>
{
    /// <summary>
    /// Number of star slots on the player card. Init looks up exactly this many PcStarFg/PcStarBg
    /// objects, and UpdatePersonGrade switches to a plain number once the star count exceeds it.
    /// </summary>
    private const int MAX_STARSHOW = 7;
    public const int MAX_SERVER = 15;
    public const float SERVER_ITEM_HIG = 30f;
    private const float eloBtnOffset = 50;

    private GameObject goLogin;
    private GameObject goMatch;
    private GameObject goTodayBest;
    private GameObject goOpenTips;
    private GameObject goTreasureTips;
    /// <summary>
    /// Alpha tween on the openTips object. UpdateTips plays it forward, then plays it in reverse
    /// from a one-shot timer.
    /// </summary>
    private TweenAlphas tasTipsHide;

    /// <summary>
    /// Timer ids kept so a pending timer can be deleted before it is replaced. ClickShowHide
    /// deletes both autoHideTimer and autoSetActiveTimer, so at most one auto-collapse and one
    /// delayed deactivation are pending.
    /// </summary>
    private uint tipsHideTimer;
    private uint autoHideTimer = uint.MaxValue;
    private uint autoSetActiveTimer = 0;

    private Button btnStart;
    private Button btnNewStart;
    private Button btnTeam;
    private Button btnSurvival;
    private Button btnPvp;
    private Button btnPvp2;
    private Button btnAi;
    private Button btnCompetition;
    private Button btnTeamAct;
    private Button btnTeamElo;
    private Button btnNameRefresh;


    private Button btnNotice;
    private Button btnWechat;
    private Button btnWebVideo;
    private Button btnWatch;
    private Button btnSign;
    private Button btnSevenDay;
    private Button btnMail;
    private Button btnMall;
    private Button btnChatPm;
    private GameObject m_goMallMark;
    private Button btnSetting;
    private Button btnStamp;

    private UILabel lblName;
    private UIInput inputName;

    private UILabel lblMatch;
    private UILabel lblTodyBest;
    private UILabel lblOpenTips;
    private UILabel lblTreasureTips;
    private UILabel lblTeamActTip;
    private UISprite imgBestBg;

    private Button btnGuess;
    private UILabel lbGuess;
    private GameObject imgGuessGift;

    private Button btnFriend;
    private Button btnRank;
    private Button btnChest;
    private GameObject m_goChestMark;
    private Button btnShare;

    private Button btnSdkChat;
    private GameObject goSdkChatMark;
    private Button btnPromotion;
    private GameObject goPromotionMark;

    private Button btnMystery;
    private Button btnBeauty;
    private Button btnFamily;
    private Button btnMonthSign;
    private Button btnFamilyWar;
    private Button btnGm;
    private Button btnVote;
    private Button btnCorps;

    private GameObject goFamilyMark;
    private GameObject goNoticeMark;
    private GameObject goWechatMark;
    private GameObject goMailMark;
    private GameObject goStampMark;
    private GameObject goShareMark;
    private GameObject goMonthSignMark;
    private GameObject goPersonMark;
    private GameObject goFamilyWarMark;
    private GameObject goVoteMark;
    private GameObject goCorpsMark;
    private GameObject goChatPmMark;
    private GameObject goSevenDayMark;

    private GameObject goCorpsTip;
    private UILabel lblCorpsMatchTip;

    private Button btnShowHide;
    private GameObject goShowHideMark;
    private GameObject goShowHideBtns;
    private TweenAlphas tasShowHide;
    private TweenPosition tpShowHide;
    /// <summary>
    /// True while the left button column is expanded. Only LeftSHShow and LeftSHHide change it, and
    /// UpdateShowHideMark hides the summary mark while it is true.
    /// </summary>
    private bool isGoSHShow = false;

    private Button btnPersonInfo;
    private UILabel lblPcAccount;
    private UILabel lblPcGrade;
    private GameObject goPcStarImg;
    private GameObject goPcStarMore;
    private UILabel lblPcStarNum;
    private UISprite spPcHeadFg;
    private UITexture texPcHead;

    private GameObject goNewMessageTip;
    private UILabel lblNewMessageTip;

    private GameObject goNewLikeTip;
    private UILabel lblNewLikeTip;

    private GameObject goNewStampTip;
    private UILabel lblNewStampTip;

    private GameObject goNewGiftTip;
    private UILabel lblNewGiftTip;

    private GameObject goNewChatPmTip;
    private UILabel lblNewChatPmTip;

    /// <summary>
    /// Index i holds the objects named PcStarBg i and PcStarFg i, filled in Init for i from 0 to
    /// MAX_STARSHOW - 1.
    /// </summary>
    private List<GameObject> pcStarBgList = new List<GameObject>();
    private List<GameObject> pcStarFgList = new List<GameObject>();

    private Button btnGoChat;
    private GameObject goChatMsg;
    private GameObject goChatLaba;
    private GameObject goFace1;
    private GameObject goFace2;
    private UILabel lblFaceName1;
    private UILabel lblFaceName2;
    private UISprite spChatFace1;
    private UISprite spChatFace2;
    private UILabel lblChatMsg1;
    private UILabel lblChatMsg2;
    private UILabel lblChatMsg3;

    /// <summary>
    /// timerButterfly1 runs the idle flap every 500 ms and timerButterfly2 the fast 100 ms flap
    /// during a flight. Only one of them runs at a time.
    /// </summary>
    private uint timerButterfly1 = 0;
    private uint timerButterfly2 = 0;
    private uint timerWindwill = 0;
    private uint timerDecoration = 0;
    /// <summary>
    /// Frame cursors for the three decoration timers. signbutterfly is the step (+1 or -1) that
    /// makes the butterfly frames bounce. signDecoration is -1 while a pass turns decorations on
    /// and 1 while a pass turns them off. markbutterfly is true only while no flight is running.
    /// </summary>
    private int indexButterfly = 0;
    private int indexWindwill = 0;
    private int indexDecoration = 0;
    private int signbutterfly = 1;
    private int signDecoration = -1;
    private bool markbutterfly = true;
    private UISprite imgButterfly;
    private UISprite imgWindwillleft;
    private UISprite imgWindwillright;
    /// <summary>
    /// Twelve decoration sprites named imgDecoration0 to imgDecoration11, which DoDecoration walks
    /// in order.
    /// </summary>
    private UISprite[] imgDecoration = new UISprite[12];
    private Button btnButterfly;

    /// <summary>
    /// Server line entry last taken from serverLineList[selectServerLineIndex]. CheckConnectServer,
    /// Login, SelectServerHandle and ReconnectServer re-read it from the index, and
    /// CheckServerState falls back to the first list entry when it is null.
    /// </summary>
    public ServerLineInfo selectServerInfo;
    private UILabel lblVersion;
    private Button btnVersion;
    /// <summary>
    /// Read in Init only to hide btnTeam when the configured end is not after the start, e.g. start
    /// 10 and end 10 hides it.
    /// </summary>
    private int teamStartTime;
    private int teamEndTime;
    private NewFansTips fansTips;
    /// <summary>
    /// Last state passed to UpdateTreasureTips. A state of 0 hides the treasure tip, and ClickChest
    /// opens the treasure view instead of the chest view when it is 2.
    /// </summary>
    private byte treasureState = 0;

    public override string prefabName
    {
        get { return "LoginView"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }

    public override bool isDestory
    {
        get { return false; }
    }

    /// <summary>
    /// Finds widgets by name, attaches click handlers, starts the decoration timers and registers
    /// listeners. It finishes by setting mode open times and button visibility.
    /// </summary>
    protected override void Init()
    {
        goLogin = FindTransform("Login").gameObject;
        goMatch = FindTransform("Match").gameObject;
        // The match and today-best panels start hidden. ShowMatch and UpdateTodayBest turn them on
        // later.
        goMatch.SetActive(false);
        goTodayBest = FindTransform("todayBest").gameObject;
        goTodayBest.SetActive(false);
        // goOpenTips and tasTipsHide come from the same openTips object, so UpdateTips fades the
        // object whose activeSelf it later checks.
        goOpenTips = FindComponent<UISprite>("openTips").gameObject;
        goTreasureTips = FindTransform("treasureTip").gameObject;

        tasTipsHide = FindComponent<TweenAlphas>("openTips");

        btnStart = FindComponent<Button>("btnStart");
        btnStart.onClick += ClickBtnStart;

        btnNewStart = FindComponent<Button>("btnNewStart");
        btnNewStart.onClick += ClickBtnNewStart;

        btnTeam = FindComponent<Button>("btnTeam");
        btnTeam.onClick += ClickBtnTeam;

        btnSurvival = FindComponent<Button>("btnSurvival");
        btnSurvival.onClick += ClickBtnSurvival;

        btnPvp = FindComponent<Button>("btnPvp");
        btnPvp.onClick += ClickBtnPvp;

        btnPvp2 = FindComponent<Button>("btnPvp2");
        // Labels on buttons like this one come from localized text by id, not from the prefab.
        btnPvp2.label.text = TLanguage.GetContent(240548);
        btnPvp2.onClick += ClickBtnPvp2;

        btnAi = FindComponent<Button>("btnAi");
        btnAi.onClick += ClickBtnAi;    
        // Hidden at first; UpdateBtnVisible decides later from the AI switch and server type.
        btnAi.SetActive(false);

        btnCompetition = FindComponent<Button>("btnCompetition");
        btnCompetition.onClick += ClickBtnCompetition;

        btnTeamAct = FindComponent<Button>("btnTeamAct");
        // These buttons are assigned with = rather than +=. That replaces any handler already on
        // the button, while the += lines add to it.
        btnTeamAct.onClick  = ClickBtnTeamAct;
        btnTeamAct.label.text = TLanguage.GetContent(240729);

        btnTeamElo = FindComponent<Button>("btnTeamElo");
        btnTeamElo.onClick = ClickBtnTeamElo;
        btnTeamElo.label.text = TLanguage.GetContent(241247);

        // CheckIOSEnable shows the button unless this is an iOS phone with iosVerify set.
        // UpdateBtnVisible at the end of Init then applies the remaining rules to btnTeamAct.
        CheckIOSEnable(btnTeamAct);

        lblTeamActTip = FindComponent<UILabel>("LblTeamActTip");

        btnNameRefresh = FindComponent<Button>("btnRefresh");

        btnNotice = FindComponent<Button>("btnNotice");
        btnWechat = FindComponent<Button>("btnWechat");
        btnWebVideo = FindComponent<Button>("btnWebVideo");
        btnSign = FindComponent<Button>("btnSign");
        btnSevenDay = FindComponent<Button>("btnSevenDay");
        btnMail = FindComponent<Button>("btnMail");
        btnMall = FindComponent<Button>("btnMall");
        btnChatPm = FindComponent<Button>("btnChatPm");
        m_goMallMark = FindTransform("mallMark").gameObject;
        // Mall visibility is first set from IsOpenMall here. UpdateBtnVisible recomputes it with
        // the other conditions.
        btnMall.SetActive(World.IsOpenMall());
        btnSetting = FindComponent<Button>("btnSetting");
        btnStamp = FindComponent<Button>("btnStamp");

        btnMonthSign = FindComponent<Button>("btnMonthSign");
        btnGm = FindComponent<Button>("BtnGm");
        btnVote = FindComponent<Button>("btnVote");

        btnGm.onClick = ClickBtnGm;
        // The GM button shows only when the GM switch doesn't suppress it, the account is in the
        // white list and the app is not on the formal server.
        btnGm.SetActive(!World.tswitch.isDontShowGm && World.isInWhiteList && !AppStart.IsFormalServer);

        CheckIOSEnable(btnWechat);
        CheckIOSEnable(btnWebVideo);
 
        btnNameRefresh.onClick += ClickBtnnameRefresh;
        btnNotice.onClick += ClickBtnNotice;
        btnWechat.onClick += ClickBtnWechat;
        btnWebVideo.onClick += ClickBtnWebVideo;
        btnSign.onClick = ClickBtnSign;
        btnSevenDay.onClick = ClickSevenDay;
        btnMail.onClick = ClickBtnMail;
        btnMall.onClick = ClickBtnMall;
        btnSetting.onClick = ClickBtnSetting;
        btnStamp.onClick = ClickBtnStamp;
        btnMonthSign.onClick = ClickBtnMonthSign;
        btnVote.onClick = ClickBtnVote;
        btnChatPm.onClick = ClickBtnChatPm;

        lblName = FindComponent<UILabel>("lblName");
        // Login validates lblName.text, not inputName.value, so this starting word is what gets
        // checked until the label changes.
        lblName.text = TFilter.common_word;

        lblMatch = FindComponent<UILabel>("LblMatch");

        inputName = FindComponent<UIInput>("inputName");

        lblTodyBest = FindComponent<UILabel>("lblBest");
        lblTodyBest.text = "";

        lblOpenTips = FindComponent<UILabel>("lblTips");
        lblOpenTips.text = TLanguage.GetContent(240547);
        lblTreasureTips = FindComponent<UILabel>("treasureLabel");

        imgBestBg = FindComponent<UISprite>("bgBest");

        btnGuess = FindComponent<Button>("BtnGuess");
        btnGuess.onClick = (go) =>
        {
            Singleton<GuessListView>.Instance.OpenView();
        };

        lbGuess = btnGuess.transform.FindChild("lable").GetComponent<UILabel>();

        imgGuessGift = FindTransform("ImgGuessGift").gameObject;

        // Whenever the cache changes, this re-evaluates whether the guess gift icon shows.
        CmdEventDispatcher.AddCmdListener(CommandEnum.CacheChanged, () =>
        {
            imgGuessGift.SetActive(Singleton<GuessModel>.Instance.HasGift);
        });

        lblVersion = FindComponent<UILabel>("lblVersion");
        btnVersion = FindComponent<Button>("btnVersion");
        btnVersion.onClick += ClickBtnVersion;

        btnFriend = FindComponent<Button>("btnFriend");
        btnFriend.onClick += ClickFriend;
        btnRank = FindComponent<Button>("btnRank");
        btnRank.onClick += ClickRank;
        btnChest = FindComponent<Button>("btnChest");
        btnChest.onClick += ClickChest;
        m_goChestMark = FindTransform("chestMark").gameObject;
        btnShare = FindComponent<Button>("btnShare");
        CheckIOSEnable(btnShare);
        btnShare.onClick += ClickShare;
        btnShare.label.text = TLanguage.GetContent(240034);
        btnSdkChat = FindComponent<Button>("btnSdkChat");
        btnSdkChat.onClick += ClickSdkChat;
        btnSdkChat.label.text = TLanguage.GetContent(240185);
        btnSdkChat.SetActive(false);
        goSdkChatMark = FindTransform("sdkChatMark").gameObject;


        btnPromotion = FindComponent<Button>("btnPromotion");
        btnPromotion.onClick = ClickPromotion;
        CheckIOSEnable(btnPromotion);

        btnMystery = FindComponent<Button>("btnMystery");
        btnMystery.onClick = ClickMystery;
        btnBeauty = FindComponent<Button>("btnBeauty");
        btnBeauty.onClick = ClickBeauty;
        goPromotionMark = FindTransform("promotionMark").gameObject;
        btnFamily = FindComponent<Button>("btnFamily");
        btnFamily.onClick = ClickFamily;
        btnFamilyWar = FindComponent<Button>("btnFamilyWar");
        btnFamilyWar.onClick = ClickFamilyWar;

        btnCorps = FindComponent<Button>("btnCorps");
        btnCorps.onClick = ClickCorps;

        goFamilyMark = FindTransform("familyMark").gameObject;
        goNoticeMark = FindTransform("noticeMark").gameObject;
        goWechatMark = FindTransform("wechatMark").gameObject;
        goMailMark = FindTransform("mailMark").gameObject;
        goStampMark = FindTransform("stampMark").gameObject;
        goShareMark = FindTransform("shareMark").gameObject;
        goMonthSignMark = FindTransform("monthSignMark").gameObject;
        goPersonMark = FindTransform("showPersonMark").gameObject;
        goFamilyWarMark = FindTransform("familyWarMark").gameObject;
        goVoteMark = FindTransform("voteMark").gameObject;
        goCorpsMark = FindTransform("corpsMark").gameObject;
        goChatPmMark = FindTransform("chatPmMark").gameObject;
        goSevenDayMark = FindTransform("sevenDayMark").gameObject;

        goCorpsTip = FindTransform("GoCorpsTip").gameObject;
        goCorpsTip.SetActive(false);
        lblCorpsMatchTip = FindComponent<UILabel>("LblCorpMatchTip");

        btnShowHide = FindComponent<Button>("btnShowHide");
        btnShowHide.onClick = ClickShowHide;
        goShowHideMark = FindTransform("showHideMark").gameObject;

        goShowHideBtns = FindTransform("goLeftTweenBtns").gameObject;
        tasShowHide = FindComponent<TweenAlphas>("goLeftTweenBtns");
        tpShowHide = FindComponent<TweenPosition>("goLeftTweenBtns");
 
        btnPersonInfo = FindComponent<Button>("GoPersonInfo");
        btnPersonInfo.onClick = ClickPersonInfo;
        lblPcAccount = FindComponent<UILabel>("PcAccountLbl");
        lblPcGrade = FindComponent<UILabel>("PcGradeLbl");
        lblPcStarNum = FindComponent<UILabel>("PcStarNum");
        spPcHeadFg = FindComponent<UISprite>("PcHeadImgFg");
        texPcHead = FindComponent<UITexture>("PcHeadTex");

        goPcStarImg = FindTransform("GoPcStarImg").gameObject;
        goPcStarMore = FindTransform("GoPcStarMore").gameObject;

        // The lblDesc object follows the showXunfeiText config flag.
        FindTransform("lblDesc").gameObject.SetActive(World.cfg.showXunfeiText);

        // Background and foreground star objects are paired by index, so both lists end up with
        // MAX_STARSHOW entries.
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            pcStarFgList.Add(FindTransform("PcStarFg" + i).gameObject);
            pcStarBgList.Add(FindTransform("PcStarBg" + i).gameObject);
        }

        // InitServerList returns at once while isInited is false. HanderAfterOpenView calls it
        // again on every open.
        InitServerList();

        teamStartTime = TGlobalParam.GetInt("team_start_time");
        teamEndTime = TGlobalParam.GetInt("team_end_time");
        if (teamEndTime <= teamStartTime) btnTeam.SetActive(false);

        // The fans popup is wrapped in its own helper, which OnGetNewFans drives.
        fansTips = new NewFansTips(FindTransform("NewFansTips").gameObject);


        // Each of the five popup tips below starts hidden. Its body button hides the tip and opens
        // the related view. Its close button hides the tip, and for messages, likes and stamps it
        // also clears the pending mark.
        goNewMessageTip = FindTransform("NewMessageTips").gameObject;
        goNewMessageTip.SetActive(false);
        lblNewMessageTip = FindComponent<UILabel>("lblNewMessageTips");
        FindComponent<Button>("btnNewMessageTips").onClick = ClickNewMessageTip;
        FindComponent<Button>("btnCloseNewMessageTips").onClick = ClickNewMessageClose;

        goNewLikeTip = FindTransform("NewLikeTips").gameObject;
        goNewLikeTip.SetActive(false);
        lblNewLikeTip = FindComponent<UILabel>("lblNewLikeTips");
        FindComponent<Button>("btnNewLikeTips").onClick = ClickNewLikeTip;
        FindComponent<Button>("btnCloseNewLikeTips").onClick = ClickNewLikeClose;

        goNewStampTip = FindTransform("NewStampTips").gameObject;
        goNewStampTip.SetActive(false);
        lblNewStampTip = FindComponent<UILabel>("lblStampGain");
        FindComponent<Button>("btnStampGain").onClick = ClickNewStampGain;
        FindComponent<Button>("btnCloseStampGain").onClick = ClickCloseStampGain;

        goNewGiftTip = FindTransform("NewGiftTips").gameObject;
        goNewGiftTip.SetActive(false);
        lblNewGiftTip = FindComponent<UILabel>("lblNewGiftTips");
        FindComponent<Button>("btnNewGiftTips").onClick = ClickNewGiftTip;
        FindComponent<Button>("btnCloseNewGiftTips").onClick = ClickNewGiftClose;

        goNewChatPmTip = FindTransform("NewChatPmTips").gameObject;
        goNewChatPmTip.SetActive(false);
        lblNewChatPmTip = FindComponent<UILabel>("lblNewChatPmTips");
        FindComponent<Button>("btnNewChatPmTips").onClick = ClickNewChatPmTip;
        FindComponent<Button>("btnCloseNewChatPmTips").onClick = ClickNewChatPmClose;

        btnWatch = FindComponent<Button>("btnWatch");
        btnWatch.gameObject.SetActive(true);
        btnWatch.onClick += ClickWatch;

        btnGoChat = FindComponent<Button>("GoChatMsg");
        btnGoChat.onClick = ClickChat;
        // The chat strip stays hidden until ShowChatView, which also refuses in the DJ version.
        btnGoChat.SetActive(false);
        goChatMsg = FindTransform("GoChatText").gameObject;
        goChatLaba = FindTransform("GoChatLaba").gameObject;
        goFace1 = FindTransform("GoFace1").gameObject;
        goFace2 = FindTransform("GoFace2").gameObject;

        lblFaceName1 = FindComponent<UILabel>("lblChatFaceName1");
        lblFaceName2 = FindComponent<UILabel>("lblChatFaceName2");
        spChatFace1 = FindComponent<UISprite>("spChatFace1");
        spChatFace2 = FindComponent<UISprite>("spChatFace2");
        lblChatMsg1 = FindComponent<UILabel>("lblChatText1");
        lblChatMsg2 = FindComponent<UILabel>("lblChatText2");
        lblChatMsg3 = FindComponent<UILabel>("lblChatText3");

        imgButterfly = FindComponent<UISprite>("imgButterfly");
        imgWindwillleft = FindComponent<UISprite>("imgWindwillleft");
        imgWindwillright = FindComponent<UISprite>("imgWindwillright");
        for (int i = 0; i < 12; ++i)
            imgDecoration[i] = FindComponent<UISprite>("imgDecoration" + i);
        btnButterfly = FindComponent<Button>("btnButterfly");
        btnButterfly.onClick = ClickBtnButterfly;

        // The old ids are deleted before new timers are added, so only one timer drives each
        // animation. By the way this class uses TimerHeap, the first argument is the delay and the
        // second is the repeat interval (0 means fire once). Frames change every 500 ms for the
        // butterfly, 100 ms for the windmills and 200 ms for the decorations.
        TimerHeap.DelTimer(timerButterfly1);
        TimerHeap.DelTimer(timerButterfly2);
        TimerHeap.DelTimer(timerWindwill);
        TimerHeap.DelTimer(timerDecoration);
        timerButterfly1 = TimerHeap.AddTimer(0, 500, DoButterfly);
        timerWindwill = TimerHeap.AddTimer(0, 100, DoWindwill);
        timerDecoration = TimerHeap.AddTimer(0, 200, DoDecoration);

        // Exactly one background is active: bg_tcs for the two listed service types, bg for every
        // other one.
        FindTransform("bg").gameObject.SetActive(AppStart.ServerType != ServiceType.ZHEJIANGMOBILE && !(AppStart.ServerType == ServiceType.AIHAOYOU));
        FindTransform("bg_tcs").gameObject.SetActive(AppStart.ServerType == ServiceType.ZHEJIANGMOBILE || AppStart.ServerType == ServiceType.AIHAOYOU);

        // CheckHideShare returns early while the view isn't open. UpdateBtnVisible calls it again,
        // and HanderAfterOpenView later runs UpdateBtnVisible.
        CheckHideShare();
        AddSocketListener();
        AddEventListener();
        // The two LoginModel calls come before UpdateBtnVisible, which reads LoginModel's mode
        // flags to place and show buttons.
        Singleton<LoginModel>.Instance.setLimitModeOpenTime();
        Singleton<LoginModel>.Instance.SetOpenEloTime();
        UpdateBtnVisible();
        UpdateVoteBtn();
    }

    public override void Update()
    {
        // Online state is polled every 20th frame while the view is open. On a competition server
        // the today-best text is refreshed every frame. That refresh can request competition time
        // when the remaining time reaches 0; isGettingCompetitionTime keeps it to one pending
        // request.
        if (isOpened && Time.frameCount % 20 == 0) CheckOnline();
        if (Singleton<CompetitionModel>.Instance.IsCompetitionServer) UpdateTodayBest();

    }

    /// <summary>
    /// Three exclusive branches set the play buttons: competition server, DJ version, or normal.
    /// Buttons a branch doesn't touch keep whatever state they had before.
    /// </summary>
    public void UpdateBtnVisible()
    {
        // On a competition server every play button is hidden except btnCompetition.
        if (Singleton<CompetitionModel>.Instance.IsCompetitionServer)
        {
            btnPvp.SetActive(false);
            btnPvp2.SetActive(false);
            btnTeam.SetActive(false);
            btnAi.SetActive(false);
            btnStart.SetActive(false);
            btnNewStart.SetActive(false);
            btnTeamAct.SetActive(false);
            btnTeamElo.SetActive(false);
            btnCompetition.SetActive(true);
        }
        else if (World.IsDJVersion())
        {
            btnNewStart.SetActive(true);
            btnStart.SetActive(false);
            btnCompetition.SetActive(false);
            btnPvp.SetActive(false);
            btnPvp2.SetActive(false);
            btnTeamAct.SetActive(false);
            btnTeamElo.SetActive(false);
            btnAi.SetActive(false);
            btnShowHide.SetActive(true);
            btnFamily.SetActive(false);
            btnMall.SetActive(false);
            btnMystery.SetActive(false);
            btnStamp.SetActive(false);
            btnWatch.SetActive(false);
            btnCorps.SetActive(false);
            btnBeauty.SetActive(false);
            btnGoChat.SetActive(false);
            btnFamilyWar.SetActive(false);
            CheckHideShare();
        }
        else
        {
            // btnStart and btnNewStart are complementary, chosen by IsNewPeriod.
            btnStart.SetActive(!World.IsNewPeriod());
            btnNewStart.SetActive(World.IsNewPeriod());
            btnCompetition.SetActive(false);

            // btnPvp and btnPvp2 are exclusive on isOpenKillMode, and both hide in a new period.
            // UpdateKillMode applies the same rule with an extra DJ check.
            btnPvp.SetActive(!Singleton<LoginModel>.Instance.isOpenKillMode && !World.IsNewPeriod());
            btnPvp2.SetActive(Singleton<LoginModel>.Instance.isOpenKillMode && !World.IsNewPeriod());
            btnTeam.SetActive(!World.IsNewPeriod());
            // The team activity button also needs the territory date window from IsOpenTeamAct and
            // must not be in iOS verify mode.
            btnTeamAct.SetActive(!World.IsNewPeriod() && !World.IsIOSEnable() && IsOpenTeamAct());
            // SetEloButton also moves the start, team and pvp buttons sideways to make room for
            // the Elo button.
            SetEloButton(Singleton<LoginModel>.Instance.isOpenEloMode && !World.IsNewPeriod() && !World.IsDJVersion());
            btnAi.SetActive(World.tswitch.isShowAiBtn && !AppStart.IsFormalServer);
            btnShowHide.SetActive(!World.IsNewPeriod());
            btnFamily.SetActive(!World.IsNewPeriod());
            btnMall.SetActive(World.IsOpenMall() && !World.IsNewPeriod());
            CheckHideShare();
            btnBeauty.SetActive(Singleton<BeautyModel>.Instance.IsBeautyOpen());
            // The mystery shop needs a positive mall_discount_open, no new period, an open mall,
            // and must not be an iOS phone with iosVerify on.
            btnMystery.SetActive(TGlobalParam.GetInt("mall_discount_open") > 0 && !World.IsNewPeriod() && (!World.isIosPhone || !World.cfg.iosVerify) && World.IsOpenMall());
        }
    }

    /// <summary>
    /// With Elo open, the x positions shift: start from -130 to -180, team from 186 to 116, and
    /// both pvp buttons from 57 to 2. The y coordinates are kept. MoveBtnBack restores the
    /// defaults.
    /// </summary>
    private void SetEloButton(bool isOpen)
    {
        if (!isOpen) MoveBtnBack(); else
        {
            btnStart.transform.localPosition = new Vector3(-180, btnStart.transform.localPosition.y);
            btnTeam.transform.localPosition = new Vector3(116, btnTeam.transform.localPosition.y);
            btnPvp.transform.localPosition = new Vector3(2, btnPvp.transform.localPosition.y);
            btnPvp2.transform.localPosition = new Vector3(2, btnPvp2.transform.localPosition.y);
        }
        btnTeamElo.SetActive(isOpen);
    }

    /// <summary>
    /// Default x layout without the Elo button. HanderBeforeCloseView calls it, so the next open
    /// starts from these positions.
    /// </summary>
    private void MoveBtnBack()
    {
        btnStart.transform.localPosition = new Vector3(-130, btnStart.transform.localPosition.y);
        btnTeam.transform.localPosition = new Vector3(186, btnTeam.transform.localPosition.y);
        btnPvp.transform.localPosition = new Vector3(57, btnPvp.transform.localPosition.y);
        btnPvp2.transform.localPosition = new Vector3(57, btnPvp2.transform.localPosition.y);
    }

    /// <summary>
    /// Both ends are inclusive and compared with local DateTime.Now, e.g. a check exactly at
    /// territory_end still counts as open.
    /// </summary>
    private bool IsOpenTeamAct()
    {
        DateTime startTime = TGlobalParam.GetDatetime("territory_open");
        DateTime endTime = TGlobalParam.GetDatetime("territory_end");
        DateTime now = DateTime.Now;
        return now >= startTime && now <= endTime;
    }

    /// <summary>
    /// Listeners for server-driven commands. They refresh the name, the red dots and the today-best
    /// text.
    /// </summary>
    private void AddSocketListener()
    {
        // After the main scene finishes loading, the user name is refreshed. A login that stopped
        // for verification resumes here.
        CmdEventDispatcher.AddCmdListener(CommandEnum.LoadMainSceneComplete, OnLoginStart);
        CmdEventDispatcher.AddCmdListener(CommandEnum.RefreshTodayBest, UpdateTodayBest);
        // Each red-dot version from global params is compared with the one LoginModel holds, and
        // only a strictly greater value turns a mark on. For example, redpoint_notify 5 against
        // noticeVer 4 lights the notice mark, while 4 against 4 leaves it unchanged. Nothing here
        // turns marks off.
        CmdEventDispatcher.AddCmdListener(CommandEnum.RefreshActivityMark, () =>
        {
            int noticeVer = TGlobalParam.GetInt("redpoint_notify");
            if (noticeVer > Singleton<LoginModel>.Instance.noticeVer)
            {
                UpdateNoticeMark(true);
                Singleton<NoticeModel>.Instance.noticeMark = true;
                Singleton<NoticeView>.Instance.UpdateNoticeMark(true);
            }

            int activityVer = TGlobalParam.GetInt("redpoint_activity");
            if (activityVer > Singleton<LoginModel>.Instance.activityVer)
            {
                UpdateNoticeMark(true);
                Singleton<NoticeModel>.Instance.activityMark = true;
            }

            int wechatVer = TGlobalParam.GetInt("redpoint_wechat");
            if (wechatVer > Singleton<LoginModel>.Instance.wechatVer)
            {
                Singleton<LoginView>.Instance.UpdateWechatMark(true);
            }
        });

        //月赛提示
        CmdEventDispatcher.AddCmdListener(CommandEnum.UpdateCompetitonTime, () =>
        {
            // Clearing the flag lets UpdateTodayBest send another time request the next time the
            // remaining time hits 0.
            UpdateTodayBest();
            isGettingCompetitionTime = false;
        });
        CmdEventDispatcher.AddCmdListener(CommandEnum.GetGuessCache, UpdateTodayBest);
    }

    private void AddEventListener()
    {
        // Stamp counts feed ShowNewStamp, every heartbeat re-checks the promotion window, and
        // leaving a scene shows any pending treasure.
        EventDispatcher.AddEventListener<int>(GameEvent.Receive_New_Stamp, ShowNewStamp);
        EventDispatcher.AddEventListener(GameEvent.ReceHeartbeat, UpdatePromotion);
        EventDispatcher.AddEventListener(GameEvent.Scene_Leave, CheckOpenTreasure);
        EventDispatcher.AddEventListener(GameEvent.Myself_Leave_Scene, () => { Singleton<MainView>.Instance.ResetBeautyInfo(); });
    }

    /// <summary>
    /// Login sets isNeedVerify when the account was not yet verified. This retries with type 0,
    /// whichever button started the first attempt.
    /// </summary>
    void OnLoginStart()
    {
        UpdateUserName(Singleton<LoginModel>.Instance.fightName);

        if (isOpened && isNeedVerify)
        {
            Login(0);
        }
    }

    /// <summary>
    /// Does nothing on iOS phones or while the view is closed. Each share-type button is
    /// null-checked and hidden for channels that need share hidden.
    /// </summary>
    public void CheckHideShare()
    {
        if (World.isIosPhone || !isOpened) return;

        if (btnWebVideo != null) btnWebVideo.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel() && !World.IsDJVersion());
        if (btnShare != null) btnShare.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel() && !World.IsNewPeriod());
        if (btnWechat != null) btnWechat.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel() && !World.IsDJVersion());
        if (btnMonthSign != null) btnMonthSign.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel());
    }

    /// <summary>
    /// Forces the button active unless this is an iOS phone with iosVerify set. An earlier hide is
    /// therefore undone on every other platform.
    /// </summary>
    private void CheckIOSEnable(Button go)
    {
        if (World.isIosPhone && World.cfg.iosVerify)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }

    protected override void HanderBeforeCloseView()
    {
        // The button layout is reset before the base close runs.
        MoveBtnBack();
        base.HanderBeforeCloseView();
    }

    private bool isFirstCheck = true;
    /// <summary>
    /// Resolves a negative selectServerLineIndex in this order: the saved server id (Windows editor
    /// only, first call only), then LoginModel's recommended server, then index 0. For example,
    /// with ids ["3","7"], nothing saved and recommended 7, the index becomes 1. With an empty list
    /// the index stays -1.
    /// </summary>
    private void checkDefaultServerId()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (selectServerLineIndex < 0)
            {
                if (isFirstCheck)
                {
                    // The flag is cleared before the search, so the saved id is tried once per
                    // instance even if no line matches it.
                    isFirstCheck = false;
                    var savedServerId = PlayerPrefs.GetString(GetServerKey());
                    for (int i = 0; i < serverLineList.Count; i++)
                    {
                        if (serverLineList[i].serverId == savedServerId)
                        {
                            selectServerLineIndex = i;
                            break;
                        }
                    }
                }
            }
        }
        if (serverLineList.Count > 0)
        {
            if (selectServerLineIndex < 0)
            {
                for (int i = 0; i < serverLineList.Count; i++)
                {
                    // The numeric recommended id is turned into a string, because serverId is
                    // compared as a string.
                    if (serverLineList[i].serverId == Singleton<LoginModel>.Instance.recommendServerId.ToString())
                    {
                        selectServerLineIndex = i;
                        break;
                    }
                }
            }

            if (selectServerLineIndex < 0)
            {
                selectServerLineIndex = 0;
            }
        }
    }
    /// <summary>
    /// Server lines from LoginModel, replaced on each InitServerList. ChangeServerLine stores
    /// info.index, not the position in this list, as the selected index.
    /// </summary>
    public List<ServerLineInfo> serverLineList = new List<ServerLineInfo>();
    public void InitServerList()
    {
        if (!isInited) return;
        serverLineList = Singleton<LoginModel>.Instance.GetServerLineList();

        // An index left over from a longer list is reset. For example, old index 5 with a new
        // 3-entry list becomes -1 and is resolved again below.
        if (selectServerLineIndex >= serverLineList.Count) selectServerLineIndex = -1;

        checkDefaultServerId();
        CheckConnectServer();
    }

    public override void OpenView(float duration = 0, Action callback = null)
    {
        base.OpenView(duration, callback);
        SoundManager.PlayMusic(240014);
    }


    /// <summary>
    /// Runs on every open. LoadSetting comes before InitServerList because in RunMode 0 it sets
    /// platformAccount, which CheckConnectServer compares with lastConnectAccount.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Casting to UnityEngine.Object uses Unity's overloaded equality, so a destroyed object
        // also counts as null here.
        if ((UnityEngine.Object)gameObject == (UnityEngine.Object)null) return;
        LoadSetting();
        InitServerList();
        UpdateKillMode();
        UpdateTodayBest();
        UpdateBtnVisible();
        UpdateTips();
        UpdatePromotion();
        UpdateTreasureState();
        Singleton<ChatManager>.Instance.OpenOrCloseMsg(true);

        World.isInBattle = false;
        Com.Data.TData<TPlayer>.GetData(CommandEnum.LogoutFight);
        // Every open resets to the login panel with the match countdown panel hidden.
        goMatch.SetActive(false);
        goLogin.SetActive(true);
        if (World.IsIOSEnable()) NGUITools.SetActive(lblVersion, false);

        // InitServerList has already called this. It reconnects only when the account differs from
        // lastConnectAccount, so repeated calls don't reconnect the same account twice.
        if (serverLineList.Count > 0)
        {
            CheckConnectServer();
        }

        UpdatePersonGrade();
        UpdateFamilyWarBtn();
        UpdateCorpsBtn();
        UpdateVersion(ClientUpdate.LocalStreamVersion);

        EventDispatcher.TriggerEvent(GameEvent.UI_Open_LoginView);
        // Fresh caches, fans, vote and guess data are requested from the server on each open.
        Singleton<LoginControl>.Instance.Send1014_MessageCacheMsg(2, "");
        Singleton<FriendControl>.Instance.Send1616_RequestNewFans();
        // The sign button shows only for one raw platform id, and only when gamebox_open is 1.
        if (SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399HEZI)
            btnSign.SetActive(TGlobalParam.GetInt("gamebox_open") == 1);
        else
            btnSign.SetActive(false);
        Singleton<VoteControl>.Instance.Send2511_VoteInformation();

        UpdateTeamActOpen();

        CheckDJNet();
        OutLog.UploadEventCode("6200");
        Singleton<GuessControl>.Instance.Send2605_RequestClutter();

        Com.SDK.SDKManager.GetBindPhoneInfo();
    }

    /// <summary>
    /// Null-checked so it can be called before Init has found the label. The version string is
    /// appended to a fixed prefix.
    /// </summary>
    public void UpdateVersion(string version)
    {
        if (lblVersion != null)
        {
            lblVersion.text = "当前版本：" + version;
        }
    }

    public override void AutoUpdateWhenTopClose()
    {
        base.AutoUpdateWhenTopClose();
        // Tells ChatManager whether this view is currently on top, as it gains or loses the top
        // spot.
        Singleton<ChatManager>.Instance.IsInMainView(true);
    }

    public override void UpdateWhenBecomeUnTopView()
    {
        base.UpdateWhenBecomeUnTopView();
        Singleton<ChatManager>.Instance.IsInMainView(false);
    }

    /// <summary>
    /// If the SDK login is not complete, the user is sent back to log in with a message and nothing
    /// else runs. Otherwise, a socket that is neither connected nor reconnecting is closed and a
    /// main-socket reconnect event is raised. This runs on every open, not only in the DJ version.
    /// </summary>
    private void CheckDJNet()
    {
        if (!SDKManager.isLoginComplete)
        {
            Singleton<LoginControl>.Instance.LoginAgain("账号已注销，请重新登录");
            return;
        }
        if (!World.socket.IsConnected() && !World.socket.IsReconnecting())
        {
            World.socket.Close(false);
            EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, SocketType.MainSocket);
        }
    }

    public void ShowChatView()
    {
        if (btnGoChat == null) return;
        if (World.IsDJVersion()) return;
        btnGoChat.SetActive(true);
    }

    /// <summary>
    /// Both face sprites take their atlas from the given object.
    /// </summary>
    public void SetFaceAltas(GameObject face)
    {
        if (spChatFace1 == null) return;
        spChatFace1.atlas = face.GetComponent<UIAtlas>();
        spChatFace2.atlas = face.GetComponent<UIAtlas>();
    }

    string lastChatName = "";
    string lastChatMsg = "";

    public void UpdateChat(string name, string msg)
    {
        if (string.IsNullOrEmpty(lblChatMsg1.text) && string.IsNullOrEmpty(lblFaceName1.text))
        {
            SetChatMsg(lblChatMsg1, goFace1, lblFaceName1, spChatFace1, name, msg);
        }
        else if (string.IsNullOrEmpty(lblChatMsg2.text) && string.IsNullOrEmpty(lblFaceName2.text))
        {
            SetChatMsg(lblChatMsg2, goFace2, lblFaceName2, spChatFace2, name, msg);
        }
        else
        {
            SetChatMsg(lblChatMsg1, goFace1, lblFaceName1, spChatFace1, lastChatName, lastChatMsg);
            SetChatMsg(lblChatMsg2, goFace2, lblFaceName2, spChatFace2, name, msg);
        }
        lastChatName = name;
        lastChatMsg = msg;
    }
    /// <summary>
    /// Plain messages get the sender name in NGUI colour markup. Face messages clear the text, show
    /// the sprite and put it after the name at x = name width - 140, e.g. width 100 gives -40.
    /// </summary>
    private void SetChatMsg(UILabel lblMsg, GameObject goFace, UILabel lblFname, UISprite spFace, string name, string msg)
    {
        string face = GetFace(msg);
        if (string.IsNullOrEmpty(face))
        {
            lblMsg.text = string.Format("[00f5bc]{0}：[-]{1}", name, msg);
            goFace.SetActive(false);
        }
        else
        {
            lblMsg.text = "";
            goFace.SetActive(true);
            lblFname.text = string.Format("[00f5bc]{0}：[-]", name);
            spFace.spriteName = face;
            spFace.transform.localPosition = new Vector3(lblFname.width - 140, 0, 0);
        }
    }
    /// <summary>
    /// Returns the message without its first and last characters when it starts with "[face_", e.g.
    /// "[face_12]" gives "face_12". Any other or empty message gives "". The last character is
    /// dropped without checking it.
    /// </summary>
    private string GetFace(string msg)
    {
        string recStr = "";
        if (string.IsNullOrEmpty(msg)) return recStr;
        // The msg[0] read is reached only after the empty check above, and Length >= 6 guards the
        // Substring.
        if (msg[0] == '[' && msg.Length >= 6 && msg.Substring(0, 6) == "[face_")
        {
            //取中间字符串
            recStr = msg.Substring(1, msg.Length - 2);
        }
        return recStr;
    }

    /// <summary>
    /// Seconds the current horn message has been shown, counted by timerChat's 1 s ticks.
    /// </summary>
    private int countChat = 0;
    private uint timerChat = 0;

    /// <summary>
    /// Does nothing while the horn queue is empty. While a horn message is showing and countChat is
    /// at most chat_horn_timeshort, the new one waits. Otherwise the next message is dequeued, the
    /// horn panel replaces the chat panel, and a fresh 1 s counter starts.
    /// </summary>
    public void UpdateChatHorn()
    {
        if (ChatManager.chatHorn.Count > 0)
        {
            int timeShort = TGlobalParam.GetInt("chat_horn_timeshort");
            if (goChatLaba.activeSelf && countChat <= timeShort) return;
            TimerHeap.DelTimer(timerChat);
            goChatMsg.SetActive(false);
            goChatLaba.SetActive(true);
            lblChatMsg3.text = ChatManager.chatHorn.Dequeue();
            countChat = 0;
            timerChat = TimerHeap.AddTimer(0, 1000, ChatHornTimer);
        }
    }
    /// <summary>
    /// Counts seconds for the current horn message. Once more than timeshort seconds have passed
    /// and another message is queued, it moves on. With nothing queued, after more than timelong
    /// seconds it returns to the chat panel. For example, with short 3 and long 10, a message
    /// queued at second 2 appears at count 4, and an empty queue reverts at count 11.
    /// </summary>
    private void ChatHornTimer()
    {
        countChat++;
        int timeShort = TGlobalParam.GetInt("chat_horn_timeshort");
        int timeLong = TGlobalParam.GetInt("chat_horn_timelong");
        if (countChat > timeShort && ChatManager.chatHorn.Count > 0)
        {
            UpdateChatHorn();
        }
        else if (countChat > timeLong)
        {
            goChatMsg.SetActive(true);
            goChatLaba.SetActive(false);
            TimerHeap.DelTimer(timerChat);
            countChat = 0;
            UpdateChatHorn();
        }
    }

    /// <summary>
    /// Reconnects automatically only when a line is selected, the account is verified and differs
    /// from lastConnectAccount, and the line state is 0 or ingoreServerState is set.
    /// </summary>
    public void CheckConnectServer()
    {
        OutLog.Debug(null, "CheckConnectServer:line count = " + serverLineList.Count);
        if (!(serverLineList.Count > 0)) return;
        if (selectServerLineIndex < 0)
        {
            checkDefaultServerId();
        }
        selectServerInfo = serverLineList[selectServerLineIndex];

        if (selectServerInfo != null && Singleton<LoginModel>.Instance.isVerify && Singleton<LoginModel>.Instance.platformAccount != lastConnectAccount)
        {
            if (World.tswitch.ingoreServerState)
            {
                ReconnectServer();
            }
            else if (selectServerInfo.state == 0)
            {
                ReconnectServer();
            }
        }
    }

    /// <summary>
    /// Also copies the name into LoginModel.userName. The check is skipped if the input is missing
    /// or destroyed.
    /// </summary>
    private void SetInputName(string name)
    {
        if ((UnityEngine.Object)inputName != (UnityEngine.Object)null)
        {
            inputName.value = name;
            Singleton<LoginModel>.Instance.userName = inputName.value;
        }
    }
    /// <summary>
    /// True until the first name load or generation. A saved name is only copied into the input
    /// once per instance, so reopening doesn't overwrite an edit.
    /// </summary>
    bool isFiristInitName = true;
    /// <summary>
    /// With no saved name and no random name yet, a random name is generated and saved at once. In
    /// RunMode 0 the input name also becomes the platform account.
    /// </summary>
    private void LoadSetting()
    {
        string text = PlayerPrefs.GetString(GetUserNameKey());
        if (string.IsNullOrEmpty(text))
        {
            if (!isRandomName)
            {
                SetInputName(TRandomName.GetRandomName());
                PlayerPrefs.SetString(GetUserNameKey(), inputName.value);
                PlayerPrefs.Save();
                isFiristInitName = false;
            }
        }
        else
        {
            if (isFiristInitName)
            {
                SetInputName(PlayerPrefs.GetString(GetUserNameKey()));
                isFiristInitName = false;
            }


        }
        if (AppStart.RunMode == 0)
        {
            Singleton<LoginModel>.Instance.platformAccount = inputName.value;
        }

    }

    /// <summary>
    /// Needs a valid selectServerLineIndex. Login resolves it before calling, and ChangeServerLine
    /// keeps the old index when the id isn't found.
    /// </summary>
    private void SaveSetting()
    {
        PlayerPrefs.SetString(GetUserNameKey(), inputName.value);
        PlayerPrefs.SetString(GetServerKey(), serverLineList[selectServerLineIndex].serverId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Both keys are prefixed with Application.dataPath, so installs at different paths keep
    /// separate saved names and servers.
    /// </summary>
    private string GetUserNameKey()
    {
        return Application.dataPath + ":UserName";
    }

    private string GetServerKey()
    {
        return Application.dataPath + ":ServerId";
    }

    /// <summary>
    /// Runs only while the view is open and loaded and btnPvp2 is visible. The tip fades in, and
    /// after bubble_disappear_time (the same units as the other delays) it fades back out if still
    /// active. The previous fade-out timer is deleted, so repeated calls restart the delay.
    /// </summary>
    public void UpdateTips()
    {
        if (!isOpened || !isLoaded) return;
        if (!btnPvp2.gameObject.activeSelf) return;
        uint time = (uint)TGlobalParam.GetInt("bubble_disappear_time");
        tasTipsHide.PlayForward();
        TimerHeap.DelTimer(tipsHideTimer);
        tipsHideTimer = TimerHeap.AddTimer(time, 0, () =>
        {
            if (!goOpenTips.activeSelf) return;
            tasTipsHide.PlayReverse();
        });
    }

    /// <summary>
    /// Shows the promotion button only between start and end. Times are measured in seconds from
    /// defaultTime against serverTick / 1000. For example, start 100 s, end 500 s and serverTick
    /// 150000 give 100 - 150 &lt; 0 (started) and 500 - 150 &gt;= 0 (not ended), so the button
    /// shows.
    /// </summary>
    private void UpdatePromotion() //推广按钮显示
    {
        if (World.IsIOSEnable() || !isOpened) return;

        var defaultTime = Singleton<PromotionModel>.Instance.defaulTime;
        var startTime = Singleton<PromotionModel>.Instance.startTime;
        var endTime = Singleton<PromotionModel>.Instance.endTime;

        var isStart = (startTime - defaultTime).TotalSeconds - World.serverTick / 1000 < 0;
        var isEnd = (endTime - defaultTime).TotalSeconds - World.serverTick / 1000 < 0;
        btnPromotion.SetActive(isStart && !isEnd);
    }

    /// <summary>
    /// The tip stays hidden until UpdateTreasureTips receives a non-zero state.
    /// </summary>
    public void UpdateTreasureState()
    {
        goTreasureTips.SetActive(false);
        Singleton<TreasureModel>.Instance.GetTreasureState();
    }

    /// <summary>
    /// Any non-zero state shows the tip, except in the DJ version. State 1 shows a countdown from
    /// secs, and states 2 and 3 show fixed texts. Any other non-zero state keeps the last text.
    /// </summary>
    public void UpdateTreasureTips(byte state, uint secs)
    {
        treasureState = state;
        goTreasureTips.SetActive(state != 0 && !World.IsDJVersion());
        if (state == 1)
        {
            lblTreasureTips.text = TLanguage.GetContent(240893, Singleton<TreasureModel>.Instance.GetRemainSecWithoutDays((int)secs));
        }
        else if (state == 2)
        {
            lblTreasureTips.text = TLanguage.GetContent(240894);
        }
        else if (state == 3)
        {
            lblTreasureTips.text = TLanguage.GetContent(240927);
        }
    }

    /// <summary>
    /// Called when a scene is left. A pending treasure with a non-zero id is shown once, then the
    /// model's info is replaced by an empty one so it won't show again.
    /// </summary>
    public void CheckOpenTreasure()
    {
        TreasureInfoData info = new TreasureInfoData();
        info = Singleton<TreasureModel>.Instance.TreasureInfo;
        if (info.id == 0) return;
        Singleton<TreasureGotView>.Instance.ShowView(info);
        Singleton<TreasureModel>.Instance.TreasureInfo = new TreasureInfoData();
    }

    /// <summary>
    /// Retries every second until the server timestamp is known. It then sets the team activity
    /// hint and shows the seven-day button strictly inside 604800 s after seven_reward_start_time.
    /// For example, start S shows it at S + 10 and hides it at S + 604800.
    /// </summary>
    public void UpdateTeamActOpen()
    {
        if (ServerTime.Instance.Timestamp == 0)
        {
            TimerHeap.AddTimer(1000, 0, UpdateTeamActOpen);
            return;
        }

        if (TeamModel.IsTeamActDayOpen() && TeamModel.IsTeamActHourOpen()) lblTeamActTip.text = "";
        else lblTeamActTip.text = TLanguage.GetContent(240795);
        ulong startTime = CommonUtils.GetSecondByDateTime(DateTime.Parse(TGlobalParam.GetString("seven_reward_start_time")));
        btnSevenDay.SetActive(ServerTime.Instance.Timestamp > startTime && ServerTime.Instance.Timestamp < startTime + 604800ul);
    }

    #region 按钮方法
    /// <summary>
    /// In a new period this goes to the AI map with no server login. Otherwise it logs in with type
    /// 0.
    /// </summary>
    void ClickBtnStart(GameObject obj)
    {
        SoundManager.StopMusic();
        SoundManager.PlaySound(240036);
        if (World.IsNewPeriod())
        {
            SceneManager.Instance.EnterAIMap();
        }
        else
        {
            Login(0);
        }
    }

    void ClickBtnNewStart(GameObject obj)
    {
        SoundManager.StopMusic();
        SoundManager.PlaySound(240036);
        SceneManager.Instance.EnterAIMap();
    }

    /// <summary>
    /// Login type per button: start 0, pvp 1, survival 2, pvp2 3. The type is passed on to
    /// ReqStartFight.
    /// </summary>
    void ClickBtnPvp(GameObject obj)
    {
        Login(1);
    }

    void ClickBtnPvp2(GameObject obj)
    {
        Login(3);
    }

    void ClickBtnAi(GameObject obj)
    {
        SceneManager.Instance.EnterAIMap();
    }

    private void ClickBtnGm(GameObject go)
    {
        Singleton<GmView>.Instance.OpenView();
    }

    void ClickBtnTeam(GameObject obj)
    {
        // CheckServerState returns true when the action must stop. It shows its own prompt in each
        // case except a kick.
        if (CheckServerState()) return;
        if (!TeamModel.IsTeamDayOpen())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(string.Format(TLanguage.GetContent(230102), Singleton<TeamModel>.Instance.GetTeamOpenTime()), 2);
        }
        else Singleton<TeamModel>.Instance.CreateTeam(TeamType.Normal);
    }

    void ClickBtnTeamAct(GameObject go)
    {
        if (CheckServerState()) return;
        if (!TeamModel.IsTeamActDayOpen())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240460), 2);
        }
        else if (!TeamModel.IsTeamActHourOpen())
        {
            var opentime = TGlobalParam.GetList("territory_daily_opentime");
            // The first two entries of territory_daily_opentime are parsed with int.Parse, which
            // throws on non-numeric text. Each is multiplied by 60 before formatting.
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240796, CommonUtils.GetTimeForHM(int.Parse(opentime[0]) * 60), CommonUtils.GetTimeForHM(int.Parse(opentime[1]) * 60)), 2);
        }
        else Singleton<TeamModel>.Instance.CreateTeam(TeamType.Activity);
    }

    void ClickBtnTeamElo(GameObject go)
    {
        if (CheckServerState()) return;
        Singleton<TeamModel>.Instance.OpenEloView();
    }

    void ClickBtnSurvival(GameObject obj)
    {
        Login(2);
    }

    void ClickBtnCompetition(GameObject go)
    {
        // The one-shot listener is added before the request is sent, so the reply can't arrive
        // before anything is listening. The view opens only when the state is not NOT_READY.
        CmdEventDispatcher.AddCmdListenerOnce(CommandEnum.GetCompetitionCount, () =>
        {
            if (Singleton<CompetitionModel>.Instance.State != CompetitionState.NOT_READY)
                Singleton<CompetitionView>.Instance.OpenView();
        });
        Singleton<CompetitionControl>.Instance.Send1106_ClickCompetition();
    }

    void ClickBtnnameRefresh(GameObject obj)
    {
        // An empty random name is ignored, so the current name stays.
        string text = TRandomName.GetRandomName();
        if (!string.IsNullOrEmpty(text))
        {
            SetInputName(text);
        }
    }

    void ClickBtnNotice(GameObject go)
    {
        Singleton<NoticeView>.Instance.OpenView();
    }

    void ClickBtnWechat(GameObject go)
    {
        Singleton<WeChatView>.Instance.OpenView();
    }

    void ClickBtnWebVideo(GameObject go)
    {
        SDKManager.openWebView();
    }

    void ClickBtnSign(GameObject go)
    {
        Singleton<SignInView>.Instance.OpenView();
    }

    void ClickSevenDay(GameObject go)
    {
        Singleton<DayLoginView>.Instance.OpenView();
    }

    private void ClickBtnMonthSign(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<MonthSignModel>.Instance.OpenMonthSignView();
    }

    /// <summary>
    /// Like the other entry buttons, this runs the server check, uploads an event code, then opens
    /// its view. Notice, WeChat, vote, sign and chat buttons skip the check.
    /// </summary>
    void ClickBtnMail(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<MailView>.Instance.OpenView();
    }

    void ClickBtnMall(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<MallView>.Instance.OpenView();
    }

    void ClickBtnSetting(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<SettingView>.Instance.OpenView();
    }

    void ClickBtnStamp(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<StampView>.Instance.OpenView();
    }

    void ClickChest(GameObject go)
    {
        // In the DJ version the server check is skipped entirely. A treasure state of 2 opens the
        // treasure page instead of the chest.
        if (!World.IsDJVersion() && CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        if (treasureState == 2) Singleton<ChestView>.Instance.OpenTreasureView();
        else Singleton<ChestView>.Instance.OpenView();
    }

    void ClickShare(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<ShareView>.Instance.OpenView();
    }

    void ClickSdkChat(GameObject go)
    {
        SDKManager.openChatView();
    }

    void ClickPromotion(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<PromotionView>.Instance.OpenView();
    }

    /// <summary>
    /// This requests shop data instead of opening a view directly, and hides the chat view.
    /// </summary>
    void ClickMystery(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<MysteryShopModel>.Instance.GetMysteryShopInfo();
        Singleton<ChatManager>.Instance.ShowOrHideView(false);
    }

    void ClickBeauty(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<BeautyView>.Instance.OpenView();
    }

    void ClickFamily(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<FamilyModel>.Instance.OpenMyFamilyView();
    }

    void ClickFamilyWar(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<FamilyWarModel>.Instance.OpenFamilyWar();
    }

    void ClickCorps(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<CorpsModel>.Instance.OpenMyCorpsView();
    }

    void ClickFriend(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<FriendView>.Instance.OpenView();
    }

    void ClickRank(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<RankView>.Instance.OpenView();
    }

    void ClickWatch(GameObject go)
    {
        if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        // Watching is refused with a notice while a family war is in progress.
        if (Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2);
        }
        else Singleton<WatchView>.Instance.OpenView();
    }

    /// <summary>
    /// Both pending timers are deleted first, so a stale auto-collapse or delayed deactivation
    /// can't act on the new state. Expanding schedules an auto-collapse after button_fold_time.
    /// </summary>
    void ClickShowHide(GameObject go)
    {
        TimerHeap.DelTimer(autoHideTimer);
        TimerHeap.DelTimer(autoSetActiveTimer);
        if (isGoSHShow) LeftSHHide(); else
        {
            LeftSHShow();
            int time = TGlobalParam.GetInt("button_fold_time");
            autoHideTimer = TimerHeap.AddTimer((uint)time, 0, () =>
            {
                LeftSHHide();
            });
        }
    }

    void ClickNewMessageTip(GameObject go)
    {
        goNewMessageTip.SetActive(false);
        Singleton<PersonCenterModule>.Instance.OpenCenterView(World.pid);
    }
    /// <summary>
    /// Closing the message tip clears mark type 1, and closing the like tip clears type 2. The gift
    /// and private-chat close buttons only hide the tip.
    /// </summary>
    void ClickNewMessageClose(GameObject go)
    {
        goNewMessageTip.SetActive(false);
        Singleton<PersonCenterControl>.Instance.ClearNewMessageOrLikeMark(1);
    }

    void ClickNewLikeTip(GameObject go)
    {
        goNewLikeTip.SetActive(false);
        Singleton<PersonCenterModule>.Instance.OpenCenterView(World.pid);
    }
    void ClickNewLikeClose(GameObject go)
    {
        goNewLikeTip.SetActive(false);
        Singleton<PersonCenterControl>.Instance.ClearNewMessageOrLikeMark(2);
    }

    void ClickNewGiftTip(GameObject go)
    {
        goNewGiftTip.SetActive(false);
        Singleton<LiveModel>.Instance.OpenLiveView(World.pid);
    }
    void ClickNewGiftClose(GameObject go)
    {
        goNewGiftTip.SetActive(false);
    }

    void ClickNewStampGain(GameObject go)
    {
        goNewStampTip.SetActive(false);
        Singleton<StampView>.Instance.OpenView();
    }
    void ClickCloseStampGain(GameObject go)
    {
        goNewStampTip.SetActive(false);
        Singleton<StampModel>.Instance.ClearGainStamp();
    }

    void ClickBtnVote(GameObject go)
    {
        Singleton<VoteView>.Instance.OpenView();
    }

    void ClickChat(GameObject go)
    {
        Singleton<ChatManager>.Instance.ShowOrHideView(true);
    }

    void ClickBtnChatPm(GameObject go)
    {
        Singleton<ChatModel>.Instance.OpenChatPmView();
    }
    void ClickNewChatPmTip(GameObject go)
    {
        goNewChatPmTip.SetActive(false);
        Singleton<ChatModel>.Instance.OpenChatPmView();
    }
    void ClickNewChatPmClose(GameObject go)
    {
        goNewChatPmTip.SetActive(false);
    }

    void ClickBtnButterfly(GameObject go)
    {
        // Ignored while a flight is running, because markbutterfly is false until the flight ends.
        if (markbutterfly) ButterflyMove();
    }
    #endregion

    public void UpdateMallMark(bool isShow)
    {
        m_goMallMark.SetActive(isShow);
    }

    public void IsShowChestMark(bool isShow)
    {
        m_goChestMark.SetActive(isShow);
    }

    public void UpdateSdkChatMark(bool isShow)
    {
        goSdkChatMark.SetActive(isShow);
    }

    public void UpdatePromotionMark(bool isShow)
    {
        goPromotionMark.SetActive(isShow);
    }

    public void UpdateFamilyMark(bool isShow)
    {
        if (goFamilyMark != null) goFamilyMark.SetActive(isShow);
    }

    public void UpdateFamilyWarMark(bool isShow)
    {
        if (goFamilyWarMark != null) goFamilyWarMark.SetActive(isShow);
    }

    public void UpdateCorpsMark(bool isShow)
    {
        if (goCorpsMark != null) goCorpsMark.SetActive(isShow);
    }


    /// <summary>
    /// The marks that call UpdateShowHideMark keep the summary mark on the collapse button in step
    /// after each change.
    /// </summary>
    public void UpdateNoticeMark(bool isShow)
    {
        if (goNoticeMark == null) return;
        goNoticeMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    public void UpdateWechatMark(bool isShow)
    {
        goWechatMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    public void UpdateChatPmMark(bool isShow)
    {
        if (goChatPmMark == null) return;
        goChatPmMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    public void UpdateSevenDayMark(bool isShow)
    {
        if (goSevenDayMark == null) return;
        goSevenDayMark.SetActive(isShow);
    }

    public void UpdateShareMark(bool isShow)
    {
        if (goShareMark != null) goShareMark.SetActive(isShow);
    }

    public void UpdateMonthSignMark(bool isShow)
    {
        if (goMonthSignMark != null) goMonthSignMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    public void UpdateMailMark(bool isShow)
    {
        if (goMailMark != null) goMailMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    public void UpdateStampMark(bool isShow)
    {
        if (goStampMark != null) goStampMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    /// <summary>
    /// Sets the summary mark directly. It stays hidden in the DJ version whatever isShow is.
    /// </summary>
    public void UpdateShowHideMark(bool isShow)
    {
        if (goShowHideMark == null) return;
        goShowHideMark.SetActive(isShow && !World.IsDJVersion());
    }

    public void UpdateShowPersonMark(bool isShow)
    {
        if (goPersonMark == null) return;
        goPersonMark.SetActive(isShow);
    }

    public void UpdateVoteMark(bool isShow)
    {
        if (goVoteMark == null) return;
        goVoteMark.SetActive(isShow);
        UpdateShowHideMark();
    }

    /// <summary>
    /// Index into serverLineList; -1 means not yet resolved. It is public, and
    /// ResetSelectedServerIndex sets it back to -1.
    /// </summary>
    public int selectServerLineIndex = -1;

    /// <summary>
    /// Snake model id sent with the fight request. It stays 0 unless tswitch.defaultSnakeId is
    /// positive.
    /// </summary>
    private int modelId = 0;
    public bool isNeedVerify = false;

    /// <summary>
    /// Tap counter and reset timer for ClickBtnVersion.
    /// </summary>
    private int clearVersionCount = 0;

    private uint clearTimerId = 0;

    /// <summary>
    /// Checks run in order: name, server list, selected line, server state, verification and
    /// connection status. Only when all pass is the name saved and the fight requested. Any failing
    /// step shows a prompt or starts the missing work and returns, so the user must press again,
    /// except that verification resumes through OnLoginStart.
    /// </summary>
    public void Login(int type)
    {
        OutLog.UploadEventCode("6450");
        inputName.Submit();

        if (string.IsNullOrEmpty(lblName.text))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240149), 2);
            return;
        }
        else if (lblName.text.Length < 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240150), 2);
            return;
        }
        else if (TFilter.IsIllegalText(lblName.text))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240151), 2);
            return;
        }
        else if (TFilter.IsContainFilterWord(lblName.text))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240152), 2);
            return;
        }

        // With no server lines, the list is requested behind the waiting view and this attempt
        // stops.
        if (!(serverLineList.Count > 0))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("正在请求服务器列表...", 2);
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<LoginModel>.Instance.LoadServerList();
            return;
        }
        if (selectServerLineIndex < 0)
        {
            checkDefaultServerId();
        }
        selectServerInfo = serverLineList[selectServerLineIndex];
        if (selectServerInfo == null)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("获取不到服务器，请查看您的网络状态", 2);
            return;
        }
        if (!World.tswitch.ingoreServerState)
        {
            // False skips the socket check here, because the NetStatus switch below handles the
            // connection itself.
            if (CheckServerState(false)) return;
        }

        if (!Singleton<LoginModel>.Instance.isVerify)
        {

            isNeedVerify = true;
            Singleton<NotifyView>.Instance.ShowFlow("正在重新进下账号验证", 1);
            World.main.Start10_ServerVerify(0);
            return;
        }

        isNeedVerify = false;
        // Only LinkOk continues to the fight request. None, LinkFail and LinkTimeout start a
        // reconnect and stop. Linking shows a wait notice, and any other status returns silently.
        switch (NetManager.Instance.status)
        {
            case NetStatus.LinkOk:
                //进入游戏
                break;
            case NetStatus.None:
            case NetStatus.LinkFail:
            case NetStatus.LinkTimeout:
                ReconnectServer();
                return;
            case NetStatus.Linking:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("正在连接服务器中，请稍后", 2);
                return;
            default:
                return;
        }
        SaveSetting();
        Singleton<LoginModel>.Instance.userName = lblName.text;
        if (AppStart.RunMode == 0)
        {
            Singleton<LoginModel>.Instance.platformAccount = lblName.text;
        }
        if (World.tswitch.defaultSnakeId > 0) modelId = World.tswitch.defaultSnakeId;
        Singleton<WaitingView>.Instance.OpenView();
        // The waiting view is opened before the fight request and stays up until other code closes
        // it.
        Singleton<FightModel>.Instance.ReqStartFight(Singleton<LoginModel>.Instance.userName, modelId, type);
    }

    /// <summary>
    /// Returns true to block the caller. A kick blocks silently. With no selection it falls back to
    /// the first line. State 2 and state 1 each open a notice of their own type and reload the
    /// server list. A dropped socket asks whether to reconnect, unless needCheckConnected is false.
    /// </summary>
    private bool CheckServerState(bool needCheckConnected = true)
    {
        if (World.isKick) return true;
        ServerLineInfo serverLineInfo = selectServerInfo;
        if (serverLineInfo == null && serverLineList.Count > 0) serverLineInfo = serverLineList[0];
        if (serverLineInfo == null)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("获取不到服务器，请查看您的网络状态", 2);
            return true;
        }
        if (serverLineInfo.state == 2)
        {
            Singleton<NoticeView>.Instance.OpenView(0, () =>
            {
                Singleton<NoticeView>.Instance.SetNoticeType(NoticeType.NewServer);
            });
            Singleton<LoginModel>.Instance.LoadServerList();
            return true;
        }
        else if (serverLineInfo.state == 1)
        {
            Singleton<NoticeView>.Instance.OpenView(0, () =>
            {
                Singleton<NoticeView>.Instance.SetNoticeType(NoticeType.MaintainServer);
            });
            Singleton<LoginModel>.Instance.LoadServerList();
            return true;
        }
        else if (!World.socket.IsConnected() && needCheckConnected)
        {
            Singleton<ConfirmView>.Instance.ShowSureCancel("网络已断开，是否尝试重连？", ConfirmBtnType.Sure, () =>
            {
                ReconnectServer();
            }, ConfirmBtnType.Cancel,null, true);
            return true;
        }
        else return false;
    }

    #region 新服务器列表
    /// <summary>
    /// Each tap restarts a 3 s timer that resets the count. The helper view therefore opens on the
    /// third tap when every tap comes within 3 s of the previous one, and on every tap after that.
    /// </summary>
    void ClickBtnVersion(GameObject go)
    {
        TimerHeap.DelTimer(clearTimerId);
        clearTimerId = TimerHeap.AddTimer(3000, 0, () =>
        {
            clearVersionCount = 0;
        });
        clearVersionCount++;
        if (clearVersionCount < 3) return;
        Singleton<HelperView>.Instance.OpenView();
    }

    /// <summary>
    /// If no line matches serverId, the index is left unchanged. The current selection is then
    /// saved and reconnected.
    /// </summary>
    public void ChangeServerLine(string serverId)
    {
        OutLog.Info(this, "ChangeServerLine:serverId=" + serverId);
        foreach (ServerLineInfo info in serverLineList)
        {
            if (info.serverId == serverId)
            {
                selectServerLineIndex = info.index;
                break;
            }
        }
        SaveSetting();
        SelectServerHandle(selectServerLineIndex);
    }

    /// <summary>
    /// An index at or past the end of the list is ignored. Otherwise isLeaveFight is cleared and a
    /// reconnect starts.
    /// </summary>
    public void SelectServerHandle(int serverIndex)
    {
        if (serverIndex >= serverLineList.Count) return;
        selectServerLineIndex = serverIndex;
        selectServerInfo = serverLineList[selectServerLineIndex];
        Singleton<FightModel>.Instance.isLeaveFight = false;
        ReconnectServer();
    }

    /// <summary>
    /// Set once UpdateUserName has generated a random name, so neither it nor LoadSetting generates
    /// another.
    /// </summary>
    public bool isRandomName = false;
    /// <summary>
    /// Account used for the last connect. CheckConnectServer skips auto-reconnect while the account
    /// is unchanged.
    /// </summary>
    public string lastConnectAccount;
    public bool needCheckDJNet;
    /// <summary>
    /// Does nothing after a kick. The unverified prompt doesn't stop the method, so the connection
    /// below is still started.
    /// </summary>
    private void ReconnectServer()
    {
        if (World.isKick) return;
        if (selectServerLineIndex < 0)
        {
            checkDefaultServerId();
        }
        selectServerInfo = serverLineList[selectServerLineIndex];

        if (selectServerInfo == null)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("无服务器信息", 2);
            return;
        }
        if (!Singleton<LoginModel>.Instance.isVerify)
        {
            Singleton<ConfirmView>.Instance.ShowSure("账号未验证，返回登录界面重新登录", ConfirmBtnType.Sure, () =>
            {
                Singleton<LoginControl>.Instance.LoginAgain(CodeConst.GetCodeShowMsg("1113", ""));
            });
        }
        Singleton<WaitingView>.Instance.OpenView();
        // The chosen line is copied into LoginModel: serverId from serverType, lineId from
        // serverId, plus the name and the whole entry. lastConnectAccount is recorded before
        // connecting.
        Singleton<LoginModel>.Instance.serverId = selectServerInfo.serverType.ToString();
        Singleton<LoginModel>.Instance.lineId = selectServerInfo.serverId;
        Singleton<LoginModel>.Instance.serverName = selectServerInfo.name;
        Singleton<LoginModel>.Instance.selectedServerInfo = selectServerInfo;
        lastConnectAccount = Singleton<LoginModel>.Instance.platformAccount;
        Com.SDK.SDKManager.SDKLoginServerLog("1", Singleton<LoginModel>.Instance.platformAccount, Singleton<LoginModel>.Instance.serverId);
        // The connection is started with both the main ip/port and the bgp ip/port of the selected
        // line.
        World.socket.StartConnect(
            Singleton<LoginModel>.Instance.selectedServerInfo.ip,
            Singleton<LoginModel>.Instance.selectedServerInfo.port,
            Singleton<LoginModel>.Instance.selectedServerInfo.bgpIp,
            Singleton<LoginModel>.Instance.selectedServerInfo.bgpPort
            );
    }

    #endregion

    UInt32 matchTimerId = 0;
    int matchTime = 0;
    /// <summary>
    /// A negative time hides the match panel, shows login and stops the countdown. Otherwise the
    /// countdown drops by 1 each second and holds at 0, e.g. 3, 2, 1, 0, 0, until ShowMatch(-1) is
    /// called.
    /// </summary>
    public void ShowMatch(int time)
    {
        if (time < 0)
        {
            goMatch.SetActive(false);
            goLogin.SetActive(true);
            TimerHeap.DelTimer(matchTimerId);
            return;
        }
        goMatch.SetActive(true);
        goLogin.SetActive(false);
        TimerHeap.DelTimer(matchTimerId);
        matchTime = time;
        lblMatch.text = TLanguage.GetContent(230101, matchTime);
        matchTimerId = TimerHeap.AddTimer(1000, 1000, () =>
        {
            matchTime--;
            if (matchTime < 0) matchTime = 0;
            lblMatch.text = TLanguage.GetContent(230101, matchTime);
        });
    }

    /// <summary>
    /// The same kill-mode rule as UpdateBtnVisible, plus a DJ-version check. It is null-guarded for
    /// calls made before Init.
    /// </summary>
    public void UpdateKillMode()
    {
        if (btnPvp == null) return;

        btnPvp.SetActive(!Singleton<LoginModel>.Instance.isOpenKillMode && !World.IsNewPeriod() && !World.IsDJVersion());
        btnPvp2.SetActive(Singleton<LoginModel>.Instance.isOpenKillMode && !World.IsNewPeriod() && !World.IsDJVersion());
    }

    public void UpdateEloMode()
    {
        if (btnTeamElo == null) return;

        SetEloButton(Singleton<LoginModel>.Instance.isOpenEloMode && !World.IsNewPeriod() && !World.IsDJVersion());
    }

    /// <summary>
    /// A competition server shows the start-time text, hides the guess button, and sizes the
    /// background to the text width + 20 (hidden when the text is empty). Otherwise the best
    /// records show with the background at width + 10, and the guess button sits right of the
    /// label: x = label x + width / 2 + 60. For example, x 0 and width 200 put the guess button at
    /// 160 and the gift icon at 208.
    /// </summary>
    public void UpdateTodayBest()
    {
        if (!isOpened || !isLoaded) return;

        if (Singleton<CompetitionModel>.Instance.IsCompetitionServer)
        {
            string str = Singleton<CompetitionModel>.Instance.GetStartTimeString();
            lblTodyBest.text = str;
            goTodayBest.SetActive(true);
            btnGuess.gameObject.SetActive(false);
            imgBestBg.width = lblTodyBest.width + 20;
            imgBestBg.gameObject.SetActive(str.Length > 0);

            if (Singleton<CompetitionModel>.Instance.GetLeftTime() == 0 && !isGettingCompetitionTime)
            {
                Singleton<CompetitionControl>.Instance.Send1110_GetCompetitionTime();
                isGettingCompetitionTime = true;
            }
        }
        else
        {
            goTodayBest.SetActive(Singleton<LoginModel>.Instance.todayBestLength > 0 && !World.IsNewPeriod());

            string todayBestText = TLanguage.GetContent(230607, Singleton<LoginModel>.Instance.todayBestName, Singleton<LoginModel>.Instance.todayBestLength);
            string unlimitBestText = TLanguage.GetContent(240213, Singleton<LoginModel>.Instance.lmtBestName, Singleton<LoginModel>.Instance.lmtBestLength);
            if (World.IsDJVersion())
            {
                lblTodyBest.text = todayBestText;
            }
            else
            {
                // Without isOpenTodayBest, a fixed text replaces both records.
                if (Singleton<LoginModel>.Instance.isOpenTodayBest) lblTodyBest.text = todayBestText + " " + unlimitBestText;
                else lblTodyBest.text = TLanguage.GetContent(240549);
            }

            imgBestBg.width = lblTodyBest.width + 10;

            btnGuess.transform.localPosition = new Vector3(lblTodyBest.transform.localPosition.x + lblTodyBest.width / 2 + 60, btnGuess.transform.localPosition.y);
            btnGuess.gameObject.SetActive(!World.IsDJVersion());
            imgGuessGift.transform.localPosition = new Vector3(btnGuess.transform.localPosition.x + 48, imgGuessGift.transform.localPosition.y);
            // A positive guess total shows the count; otherwise a fixed detail text shows.
            if (Singleton<GuessModel>.Instance.GuessTotal > 0)
                lbGuess.text = TLanguage.GetContent(240978, Singleton<GuessModel>.Instance.GuessTotal);
            else
                lbGuess.text = "详情";
        }
    }

    /// <summary>
    /// An empty name gets a random one only the first time. The current input value is then saved,
    /// even when it didn't change.
    /// </summary>
    public void UpdateUserName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            if (!isRandomName)
            {
                SetInputName(TRandomName.GetRandomName());
                isRandomName = true;
            }
        }
        else
        {
            SetInputName(name);
        }

        PlayerPrefs.SetString(GetUserNameKey(), inputName.value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Android only. It calls the static Java method newServerNotice on the current Unity
    /// activity's class. On other platforms it does nothing.
    /// </summary>
    public static void sendNewServerNotice(String msg)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.CallStatic("newServerNotice", new object[] { msg });
        }
    }

    /// <summary>
    /// The same bridge as sendNewServerNotice, calling maintainServerNotice instead.
    /// </summary>
    public static void sendMaintainServerNotice(String msg)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.CallStatic("maintainServerNotice", new object[] { msg });
        }
    }

    public void OnGetNewFans(uint num)
    {
        // Fans popups are dropped while the view is closed or not yet initialized.
        if (isOpened && isInited) fansTips.Show(num);
    }

    public void UpdateFamilyWarBtn()
    {
        if (btnFamilyWar != null)
        {
            // Hidden without a family (fid 0), in the DJ version or in a new period. Otherwise it
            // follows isWarOpen.
            if (Singleton<FamilyModel>.Instance.myFamilyInfo.fid == 0 || World.IsDJVersion() || World.IsNewPeriod())
            {
                btnFamilyWar.SetActive(false);
            }
            else
            {
                btnFamilyWar.SetActive(Singleton<FamilyWarModel>.Instance.isWarOpen != 0);
            }
        }
    }

    public void UpdateCorpsBtn()
    {
        if (btnCorps == null) return;

        btnCorps.SetActive(!World.IsDJVersion() && !World.IsNewPeriod() && Singleton<CorpsModel>.Instance.State != CorpsState.End);
    }

    /// <summary>
    /// Skipped while closed. The button shows when voting is open and not yet voted, or when the
    /// state is 2.
    /// </summary>
    public void UpdateVoteBtn()
    {
        if (!isOpened || btnVote == null) return;
        btnVote.SetActive((Singleton<VoteModel>.Instance.isOpen && !Singleton<VoteModel>.Instance.voteFlag) || Singleton<VoteModel>.Instance.state == 2);
    }

    /// <summary>
    /// True while a competition time request is pending. The UpdateCompetitonTime listener clears
    /// it.
    /// </summary>
    bool isGettingCompetitionTime = false;
    /// <summary>
    /// A time of 0 hides the tip. Otherwise the seconds are shown as "yyyy-MM-dd HH:mm".
    /// </summary>
    public void UpdateCorpsMatchTip(uint time)
    {
        if (time != 0)
        {
            goCorpsTip.SetActive(true);
            lblCorpsMatchTip.text = TLanguage.GetContent(241202, CommonUtils.GetDateTimeBySecond(time).ToString("yyyy-MM-dd HH:mm"));
        }
        else goCorpsTip.SetActive(false);
    }

    /// <summary>
    /// The DJ version opens the person view even when offline, after starting a reconnect if
    /// needed. Other versions stop when CheckServerState blocks.
    /// </summary>
    void ClickPersonInfo(GameObject go)
    {
        if (World.IsDJVersion())
        {
            if (!World.socket.IsConnected() && !World.socket.IsReconnecting())
            {
                World.socket.Close(false);
                EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, SocketType.MainSocket);
            }
        }
        else if (CheckServerState()) return;
        OutLog.UploadEventCode("6460");
        Singleton<PersonCenterModule>.Instance.OpenCenterView(World.pid);
    }

    /// <summary>
    /// Polled from Update every 20 frames. It shows the player id, "ID:-" when pid is not positive,
    /// or a not-connected text.
    /// </summary>
    public void CheckOnline()
    {
        if (lblPcAccount == null) return;

        bool onlineFlag = World.socket.IsConnected();
        if (onlineFlag)
        {
            lblPcAccount.text = World.pid > 0 ? "ID:" + World.pid : "ID:-";
        }
        else
        {
            lblPcAccount.text = "未连接服务器";
        }
    }

    /// <summary>
    /// Without a positive pid (except in the DJ version) the card is blanked. The DJ version reads
    /// its grade from SettingCfg.outlineGrade, and others read it from myPcData.gradeStar.
    /// </summary>
    public void UpdatePersonGrade()
    {
        if (lblPcAccount == null) return;

        if (World.pid <= 0 && !World.IsDJVersion())
        {
            lblPcAccount.text = "ID:-";
            lblPcGrade.text = "";
            goPcStarImg.SetActive(false);
            goPcStarMore.SetActive(false);
        }
        else
        {
            UpdatePcHeadImg();
            lblPcAccount.text = "ID:" + World.pid;

            int grade = 0;
            if (World.IsDJVersion())
                grade = SettingCfg.outlineGrade;
            else
                grade = Singleton<PersonCenterModule>.Instance.myPcData.gradeStar;

            lblPcGrade.text = TGrade.GetGradeName(grade);
            int starNum = TGrade.GetGradeStar(grade);
            UpdateShowStarBg(TGrade.GetGradeMaxStar(grade));

            // More than MAX_STARSHOW stars switches to a numeric count. Otherwise the first
            // starNum foregrounds light, e.g. 3 lights slots 0 to 2.
            if (starNum > MAX_STARSHOW)
            {
                goPcStarImg.SetActive(false);
                goPcStarMore.SetActive(true);
                lblPcStarNum.text = starNum.ToString();
            }
            else
            {
                goPcStarImg.SetActive(true);
                goPcStarMore.SetActive(false);
                for (int i = 0; i < MAX_STARSHOW; i++)
                {
                    if (starNum > i) pcStarFgList[i].SetActive(true);
                    else pcStarFgList[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Because of the decrement, one fewer background than the maximum is shown. For example, a max
    /// of 5 activates slots 0 to 3 of the 7.
    /// </summary>
    private void UpdateShowStarBg(int showStar)
    {
        showStar--;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (showStar > i) pcStarBgList[i].SetActive(true);
            else pcStarBgList[i].SetActive(false);
        }
    }

    private string m_strTmpHeadUrl = "";
    /// <summary>
    /// With no URL, a default head is picked by pid % 3 + 1, e.g. pid 10 gives friendhead2. The
    /// same URL as last time skips the reload. The texture is set in the load callback, after the
    /// cache string has already been updated.
    /// </summary>
    public void UpdatePcHeadImg()
    {
        if (texPcHead == null) return;

        string headUrl = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
        if (string.IsNullOrEmpty(headUrl))
        {
            texPcHead.gameObject.SetActive(false);
            spPcHeadFg.gameObject.SetActive(true);
            spPcHeadFg.spriteName = "friendhead" + (World.pid % 3 + 1);
        }
        else
        {
            texPcHead.gameObject.SetActive(true);
            spPcHeadFg.gameObject.SetActive(false);
            if (m_strTmpHeadUrl == headUrl) return;
            m_strTmpHeadUrl = headUrl;
            AssetManager.Instance.LoadHead(headUrl, (obj) =>
                                        {
                                            Texture2D tex = obj as Texture2D;
                                            texPcHead.mainTexture = tex;
                                        });
        }
    }

    /// <summary>
    /// Each of these popups shows when num is positive and hides otherwise. The gift text ignores
    /// num.
    /// </summary>
    public void ShowNewMessage(int num)
    {
        if (num > 0)
        {
            lblNewMessageTip.text = TLanguage.GetContent(240528, num);
            goNewMessageTip.SetActive(true);
        }
        else
        {
            goNewMessageTip.SetActive(false);
        }
    }

    public void ShowNewLike(int num)
    {
        if (num > 0)
        {
            lblNewLikeTip.text = TLanguage.GetContent(240529, num);
            goNewLikeTip.SetActive(true);
        }
        else
        {
            goNewLikeTip.SetActive(false);
        }
    }
    public void ShowNewGift(int num)
    {
        if (num > 0)
        {
            lblNewGiftTip.text = TLanguage.GetContent(240844);
            goNewGiftTip.SetActive(true);
        }
        else
        {
            goNewGiftTip.SetActive(false);
        }
    }

    public void ShowNewStamp(int num)
    {
        if (num > 0)
        {
            lblNewStampTip.text = TLanguage.GetContent(240663, num);
            goNewStampTip.SetActive(true);
        }
        else
        {
            goNewStampTip.SetActive(false);
        }
    }

    public void ShowNewChatPmMsg(int num)
    {
        if (num > 0)
        {
            lblNewChatPmTip.text = TLanguage.GetContent(241229, num);
            goNewChatPmTip.SetActive(true);
        }
        else
        {
            goNewChatPmTip.SetActive(false);
        }
    }

    #region 手引
    /// <summary>
    /// Forces checkDefaultServerId to resolve the selection again the next time it is used.
    /// </summary>
    public void ResetSelectedServerIndex()
    {
        int oldIndex = selectServerLineIndex;
        selectServerLineIndex = -1;
        OutLog.Info(this, "ResetSelectedServerIndex:oldIndex=" + oldIndex + ",selectServerIndex=" + selectServerLineIndex);
    }
    #endregion

    #region 左侧收起展开一排按钮

    /// <summary>
    /// The column is activated before the tweens toggle, so the tweens run on an active object.
    /// Toggle reverses the tween direction, so show and hide must alternate; ClickShowHide ensures
    /// that through isGoSHShow.
    /// </summary>
    private void LeftSHShow()
    {
        NGUITools.SetActive(btnShowHide.background, false);
        NGUITools.SetActive(btnShowHide.highLight, true);
        goShowHideBtns.SetActive(true);
        Singleton<FPSView>.Instance.UpdateVisible(goShowHideBtns.activeInHierarchy);
        isGoSHShow = true;
        tasShowHide.Toggle();
        tpShowHide.Toggle();
        UpdateShowHideMark();
    }

    /// <summary>
    /// Deactivation waits 1 s so the hide tweens can finish. The stored timer id lets ClickShowHide
    /// cancel it if the column is expanded again within that second.
    /// </summary>
    private void LeftSHHide()
    {
        NGUITools.SetActive(btnShowHide.background, true);
        NGUITools.SetActive(btnShowHide.highLight, false);
        isGoSHShow = false;
        tasShowHide.Toggle();
        tpShowHide.Toggle();
        autoSetActiveTimer = TimerHeap.AddTimer(1000, 0, () =>
        {
            if (goShowHideBtns != null)
            {
                goShowHideBtns.SetActive(false);
                Singleton<FPSView>.Instance.UpdateVisible(goShowHideBtns.activeInHierarchy);
            }
        });
        UpdateShowHideMark();
    }

    /// <summary>
    /// The summary mark is hidden while the column is expanded. Otherwise it lights when any listed
    /// mark is active. Missing goWechatMark means Init hasn't run, so the method returns.
    /// </summary>
    public void UpdateShowHideMark()
    {
        if (goWechatMark == null) return;
        if (isGoSHShow) UpdateShowHideMark(false); else
        {
            if (World.IsDJVersion())
            {
                if (goNoticeMark.activeSelf || goMailMark.activeSelf || goMonthSignMark.activeSelf) UpdateShowHideMark(true);
                else UpdateShowHideMark(false);
            }
            else
            {
                if (goWechatMark.activeSelf || goNoticeMark.activeSelf
                || goMailMark.activeSelf || goMonthSignMark.activeSelf || goVoteMark.activeSelf || goChatPmMark.activeSelf) UpdateShowHideMark(true);
                else UpdateShowHideMark(false);
            }
        }
    }
    #endregion

    #region 登陆装饰
    /// <summary>
    /// The index bounces 0, 1, 2, 1, 0, 1, …, showing sprite frames 1 to 3. The % 3 never changes a
    /// value, because the sign flips at both ends.
    /// </summary>
    void DoButterfly()
    {
        imgButterfly.spriteName = "panel-hudie" + (indexButterfly + 1);
        if (indexButterfly == 2)
            signbutterfly = -1;
        else if (indexButterfly == 0)
            signbutterfly = 1;
        indexButterfly = (indexButterfly + signbutterfly) % 3;
    }
    /// <summary>
    /// Both windmills share frames 0, 1, 2 in a loop, one step per 100 ms.
    /// </summary>
    void DoWindwill()
    {
        imgWindwillleft.spriteName = "panel-fengche" + indexWindwill;
        imgWindwillright.spriteName = "panel-fengche" + indexWindwill;
        indexWindwill = (indexWindwill + 1) % 3;
    }
    /// <summary>
    /// One sprite per tick: a pass with sign -1 turns sprites 0 to 11 on, then the sign flips and
    /// the next pass turns them off. A full cycle is 24 ticks, or 4.8 s at 200 ms.
    /// </summary>
    void DoDecoration()
    {
        if (signDecoration == -1)
            NGUITools.SetActive(imgDecoration[indexDecoration], true);
        else if (signDecoration == 1)
            NGUITools.SetActive(imgDecoration[indexDecoration], false);
        indexDecoration = (indexDecoration + 1) % 12;
        if (indexDecoration == 0)
            signDecoration *= -1;
    }
    /// <summary>
    /// Starts a four-leg flight that runs BfMove1, BfMove2 and BfMove3 in turn. It ends back at
    /// (246,303) after 1 + 2 + 1.5 + 1.5 = 6 s. The idle flap is swapped for the 100 ms flap, and
    /// clicks are ignored until the final callback.
    /// </summary>
    void ButterflyMove()
    {
        markbutterfly = false;
        TimerHeap.DelTimer(timerButterfly1);
        timerButterfly2 = TimerHeap.AddTimer(0, 100, DoButterfly);
        TweenPosition tp = btnButterfly.gameObject.AddComponent<TweenPosition>();
        tp.from = new Vector3(246, 303, 0);
        tp.to = new Vector3(215, 330, 0);
        tp.duration = 1;
        tp.Begin();
        TimerHeap.DelTimer(timerbf1);
        timerbf1 = TimerHeap.AddTimer(1000, 0, BfMove1);
    }
    /// <summary>
    /// Ids of the one-shot timers for each flight leg, deleted before reuse.
    /// </summary>
    uint timerbf1;
    uint timerbf2;
    uint timerbf3;
    uint timerbf4;
    void BfMove1()
    {
        TimerHeap.DelTimer(timerbf1);
        // A 180° turn about y flips the butterfly to face the new direction.
        btnButterfly.transform.localEulerAngles = new Vector3(0, 180, 0);
        TweenPosition tp = btnButterfly.GetComponent<TweenPosition>();
        tp.from = new Vector3(215, 330, 0);
        tp.to = new Vector3(285, 340, 0);
        tp.duration = 2;
        tp.Begin();
        TimerHeap.DelTimer(timerbf2);
        timerbf2 = TimerHeap.AddTimer(2000, 0, BfMove2);
    }
    void BfMove2()
    {
        TimerHeap.DelTimer(timerbf2);
        // Adds a 10° tilt on z for the downward leg.
        btnButterfly.transform.localEulerAngles = new Vector3(0, 180, 10);
        TweenPosition tp = btnButterfly.GetComponent<TweenPosition>();
        tp.from = new Vector3(285, 340, 0);
        tp.to = new Vector3(326, 294, 0);
        tp.duration = (float)1.5;
        tp.Begin();
        TimerHeap.DelTimer(timerbf3);
        timerbf3 = TimerHeap.AddTimer(1500, 0, BfMove3);
    }
    void BfMove3()
    {
        TimerHeap.DelTimer(timerbf3);
        btnButterfly.transform.localEulerAngles = new Vector3(0, 0, 0);
        TweenPosition tp = btnButterfly.GetComponent<TweenPosition>();
        tp.from = new Vector3(326, 294, 0);
        tp.to = new Vector3(246, 303, 0);
        tp.duration = (float)1.5;
        tp.Begin();
        TimerHeap.DelTimer(timerbf4);
        timerbf4 = TimerHeap.AddTimer(1500, 0, () =>
                                                {
                                                    TimerHeap.DelTimer(timerButterfly2);
                                                    timerButterfly1 = TimerHeap.AddTimer(0, 500, DoButterfly);
                                                    markbutterfly = true;
                                                    // The tween component is destroyed so the next
                                                    // flight's AddComponent doesn't leave two
                                                    // TweenPosition components on the button.
                                                    Destroy(btnButterfly.GetComponent<TweenPosition>());
                                                });
    }
    #endregion
}
