/*
 * Runs the end-of-life panel shown in battle: Show records the snake that killed the player,
 * ShowHitWall records a wall death, and both store candy, flower and kill stats and open the view
 * only while World.isInBattle. HanderAfterOpenView then fills the panel from those fields, starts
 * the revive countdowns, a screenshot preview and, in AI mode, a random-delay revive. Reviving
 * goes through ReLive or the countdowns, which invoke onClose and close the view;
 * HanderBeforeCloseView removes the countdown timers and clears the screenshot. The back button
 * leaves the fight after a confirmation, and the share button asks the SDK to build a share photo.
 */
using Com.Data;
using System;
using UnityEngine;
using DORVOZA.Common;

public class EndView : BaseView<EndView>
{
    Button btnAdd;
    Button btnSure;
    Button btnCancel;
    UILabel lbMySnake;
    UILabel lbSnake;
    Button btnBack;//返回按钮
    UILabel lbText;
    UILabel lblSugar;
    UILabel lblFlower;
    UILabel lblSugar1;
    UILabel lblFlower1;
    GameObject goSugar;
    GameObject goFlower;
    GameObject goSugar1;
    GameObject goFlower1;

    UISprite spHead;
    UISprite myHead;
    UITexture myHeadPic;
    UITexture otherHeadPic;
    UISprite spRecord;
    UILabel lbLocation;
    AddFollowButton addFollowButton;
    UILabel lbKillNum;
    UISprite spRecordKill;
    System.Action onClose;
    bool isHitWall;
    HeadItem myHeadItem;
    HeadItem otherHeadItem;
    private ulong pid;
    private GameObject goShareScreen;
    private TweenPosition tpScreen;
    private TweenScale tsScreen;
    private UITexture texScreen;
    private string name;
    private uint length;
    private bool isRobot;
    private int candyNum;
    private int flowerNum;
    private uint killNum;
    private uint maxKill;
    private bool canShare;
    private bool isAutoRevive;
    uint reviveID;
    uint reviveTime;
    /// <summary>
    /// Starts at uint.MaxValue before any timer exists; ShowScreenshot and HanderBeforeCloseView
    /// pass this id to DelTimer either way.
    /// </summary>
    uint screenTimer = uint.MaxValue;
    /// <summary>
    /// Seconds left on the team relive countdown; UpdateTeamReliveCd counts it down and ReLive
    /// reports it while it is non-zero.
    /// </summary>
    private uint reliveCd;
    uint reliveTimer = uint.MaxValue;


    public override string prefabName
    {
        get
        {
            return "EndView";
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
            return true;
        }
    }
    /// <summary>
    /// 是否互斥界面
    /// </summary>
    public override bool isMutexUI
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 是否关闭主界面
    /// </summary>
    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否永久存在
    /// </summary>
    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否显示在战斗界面
    /// </summary>
    public override bool isShowInBattle
    {
        get
        {
            return true;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    /// <summary>
    /// Binds widgets by child name. The follow button is created with id 0 and receives the
    /// killer's id on each opening in UpdateHitOther.
    /// </summary>
    protected override void Init()
    {

        btnAdd = FindComponent<Button>("BtnAdd");
        btnSure = FindComponent<Button>("BtnSure");
        btnCancel = FindComponent<Button>("BtnCancel");

        lbMySnake = FindComponent<UILabel>("LbMySnake");
        lbSnake = FindComponent<UILabel>("LbSnake");
        lbText = FindComponent<UILabel>("LblText");
        lblSugar = FindComponent<UILabel>("Lblsugar");
        lblSugar1 = FindComponent<UILabel>("Lblsugar1");
        lblFlower = FindComponent<UILabel>("Lblflower");
        lblFlower1 = FindComponent<UILabel>("Lblflower1");

        goSugar = FindTransform("LbSugar").gameObject;
        goSugar1 = FindTransform("LbSugar1").gameObject;
        goFlower = FindTransform("LbFlower").gameObject;
        goFlower1 = FindTransform("LbFlower1").gameObject;
        addFollowButton = AddFollowButton.Decorate(btnAdd, 0);

        btnSure.onClick += ClickBtnSure;
        btnCancel.onClick += ClickBtnCancel;
        btnBack = FindComponent<Button>("BtnBack");
        btnBack.onClick += ClickBtnBack;
        myHead = FindComponent<UISprite>("HeadFgMe");
        myHeadPic = FindComponent<UITexture>("PcHeadTex");
        spHead = FindComponent<UISprite>("HeadFgOther");
        otherHeadPic = FindComponent<UITexture>("PcHeadOther");
        myHeadItem = new HeadItem(myHead, myHeadPic);
        otherHeadItem = new HeadItem(spHead, otherHeadPic);

        spRecord = FindComponent<UISprite>("newrecord");
        lbLocation = FindComponent<UILabel>("LbLocation");
        lbLocation.gameObject.SetActive(false);
        lbKillNum = FindComponent<UILabel>("LbKillNum");
        spRecordKill = FindComponent<UISprite>("newrecordKill");
        tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();

        goShareScreen = FindTransform("GoShareImage").gameObject;
        tpScreen = FindComponent<TweenPosition>("GoShareImage");
        tsScreen = FindComponent<TweenScale>("GoShareImage");
        texScreen = FindComponent<UITexture>("texShare");
    }

    /// <summary>
    /// Stores every argument for HanderAfterOpenView, which reads them once the view opens. Outside
    /// a battle the values are kept but the panel stays closed. isHitWall is cleared so an earlier
    /// wall death does not switch this opening to the wall layout.
    /// </summary>
    public void Show(string name, uint length, ulong pid, bool isRobot, Action onClose, int candyNum = 0, int flowerNum = 0, uint kill = 0, uint maxKill = 0, bool canShare = false, bool isAutoRevive = false, uint reliveCd = 0)
    {
        this.pid = pid;
        this.onClose = onClose;
        this.name = name;
        this.length = length;
        this.isRobot = isRobot;
        this.candyNum = candyNum;
        this.flowerNum = flowerNum;
        this.killNum = kill;
        this.canShare = canShare;
        this.isAutoRevive = isAutoRevive;
        this.maxKill = maxKill;
        this.reliveCd = reliveCd;
        this.isHitWall = false;

        if (!World.isInBattle)
            return;

        OpenView(0f);
    }

    /// <summary>
    /// Wall deaths have no killer, so name, length, pid and isRobot keep their values from the
    /// previous Show; the wall layout does not read them.
    /// </summary>
    public void ShowHitWall(Action onClose, int candyNum = 0, int flowerNum = 0, uint kill = 0, uint maxKill = 0, bool canShare = false, bool isAutoRevive = false, uint reliveCd = 0)
    {
        this.isHitWall = true;
        this.candyNum = candyNum;
        this.flowerNum = flowerNum;
        this.killNum = kill;
        this.canShare = canShare;
        this.isAutoRevive = isAutoRevive;
        this.maxKill = maxKill;
        this.onClose = onClose;
        this.reliveCd = reliveCd;
        if (!World.isInBattle)
            return;
        OpenView(0f);
    }



    /// <summary>
    /// ai复活
    /// </summary>
    void CheckAI()
    {
        if (GmCfg.isOpenAI)
        {
            int time = UnityEngine.Random.Range(1, 3);
            time = time * 1000;
            uint timeId = TimerHeap.AddTimer((uint)time, 0, () =>
            {
                ReLive();
            });
        }
    }

    /// <summary>
    /// The length shown is read live from World.myself, not from the length passed to Show, which
    /// belongs to the killer.
    /// </summary>
    void UpdateNames()
    {
        lbText.text = TLanguage.GetContent(230601);
        lbMySnake.text = TLanguage.GetContent(240184, World.myself.statLength);
    }
    /// <summary>
    /// One layout shows per case: only candy shows goSugar, only flowers shows goFlower, both show
    /// the paired goSugar1 and goFlower1, and none shows nothing. For example candy 3 and flower 0
    /// shows only goSugar.
    /// </summary>
    void UpdateCandy()
    {
        goSugar.SetActive(candyNum > 0 && flowerNum <= 0);
        goFlower.SetActive(candyNum <= 0 && flowerNum > 0);
        goSugar1.SetActive(candyNum > 0 && flowerNum > 0);
        goFlower1.SetActive(candyNum > 0 && flowerNum > 0);
        lblSugar.text = candyNum.ToString();
        lblSugar1.text = candyNum.ToString();
        lblFlower.text = flowerNum.ToString();
        lblFlower1.text = flowerNum.ToString();
    }
    /// <summary>
    /// With auto revive, each tick of the timer shows reviveTime on the cancel button and
    /// decrements it; the tick that finds it at 0 invokes onClose and closes. For example
    /// revive_time 3 shows 3, 2, 1 and closes on the fourth tick. Without auto revive the button
    /// just gets a fixed label.
    /// </summary>
    void UpdateReviveStatus()
    {

        if (isAutoRevive)
        {
            reviveTime = (uint)TGlobalParam.GetInt("revive_time");
            reviveID = TimerHeap.AddTimer(30u, 1000, () =>
            {
                // Ticks while the panel is closed or not loaded do nothing, so the timer never
                // writes to widgets that are not shown.
                if (!isOpened || !isLoaded)
                    return;
                if (reviveTime != 0)
                {
                    btnCancel.label.text = string.Format(TLanguage.GetContent(240536), reviveTime);
                    reviveTime--;
                }
                else
                {
                    onClose();
                    CloseView();
                }

            });
        }
        else
        {
            btnCancel.label.text = TLanguage.GetContent(240537);
        }
    }
    /// <summary>
    /// 组队模式显示复活CD
    /// </summary>
    void UpdateTeamReliveCd()
    {
        // This reschedules itself every second until reliveCd reaches 0. Closing the view early
        // removes the pending timer.
        if (reliveCd != 0)
        {
            //复活倒计是按钮
            btnCancel.background.spriteName = "button_circlehui";
            // The button is greyed while counting, and HanderAfterOpenView restores the normal
            // sprite on the next opening. The value is shown before the decrement: reliveCd 3
            // shows 3, 2, 1 over three calls, and the fourth call revives.
            btnCancel.label.text = string.Format(TLanguage.GetContent(240536), reliveCd);
            --reliveCd;
            reliveTimer = TimerHeap.AddTimer(1000u, 0, UpdateTeamReliveCd);
        }
        else
        {
            onClose();
            //自动复活
            CloseView();
        }
    }
    /// <summary>
    /// 刷新头像
    /// </summary>
    void UpdateMyHead()
    {
        myHeadItem.SetData(World.myself.id, Singleton<PersonCenterModule>.Instance.GetMyHeadUrl(), false);

    }
    /// <summary>
    /// Resets the other-player head to its sprite form and hides the location before the wall or
    /// killer branch fills them.
    /// </summary>
    void InitHeads()
    {
        NGUITools.SetActive(spHead, true);
        NGUITools.SetActive(otherHeadPic, false);
        lbLocation.gameObject.SetActive(false);
    }

    void UpdateOtherHead()
    {
        otherHeadItem.SetData(pid, false);
    }
    /// <summary>
    /// Looks up the killer's entity by pid; the location label appears only when the entity still
    /// exists and has a non-empty location, and otherwise stays hidden from InitHeads.
    /// </summary>
    void UpdateLocation()
    {
        Com.Core.EntitySnake snakeInfo = SceneManager.Instance.GetEntity<Com.Core.EntitySnake>(pid);
        if (snakeInfo != null)
        {

            if (!string.IsNullOrEmpty(snakeInfo.location))
            {
                lbLocation.gameObject.SetActive(true);
                lbLocation.text = snakeInfo.location;
            }
        }
    }
    void UpdateHitWall()
    {
        btnAdd.SetActive(false);
        spHead.spriteName = "panel-qiang";
        lbSnake.text = TLanguage.GetContent(240155);
    }
    /// <summary>
    /// The follow button is hidden in AI battles, and robots pass 0 instead of their pid. If the
    /// room has already timed out, the panel closes right after being filled.
    /// </summary>
    void UpdateHitOther()
    {
        btnAdd.SetActive(!World.isInAIBattle);

        lbSnake.text = TLanguage.GetContent(230604, name, length);
        addFollowButton.SetId(isRobot ? 0u : pid);
        UpdateOtherHead();
        UpdateLocation();

        if (World.isRoomTimeout)
        {
            CloseView();
        }

    }
    /// <summary>
    /// The kill badge shows only when this game's kills exceed the previous best: kill 5 with
    /// maxKill 4 shows it, 4 with 4 does not. The length badge asks FightModeManager about the
    /// current length cast to int.
    /// </summary>
    void UpdateRecords()
    {
        if (lbKillNum != null) lbKillNum.text = killNum.ToString();
        if (spRecordKill != null) spRecordKill.gameObject.SetActive(killNum > maxKill);
        if (spRecord != null) spRecord.gameObject.SetActive(Singleton<FightModeManager>.Instance.IsNewRecord((int)World.myself.statLength));
    }

    /// <summary>
    /// InitHeads must run before the wall or killer branch because it resets the widgets those
    /// branches fill. In team mode UpdateTeamReliveCd runs after UpdateReviveStatus, so its
    /// countdown text is written after the cancel label, and the sprite reset above undoes the grey
    /// sprite from a previous countdown.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        btnSure.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel());
        btnCancel.background.spriteName = "button_circle";
        UpdateNames();
        UpdateCandy();
        UpdateReviveStatus();
        if (Singleton<FightModel>.Instance.mode == FightMode.TeamActivity)
            UpdateTeamReliveCd();
        InitHeads();
        if (isHitWall)
        {
            UpdateHitWall();
        }
        else
        {
            UpdateHitOther();
        }
        UpdateMyHead();

        UpdateRecords();
        ShowScreenshot();
        CheckAI();
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        // The auto-revive timer and the team relive chain are removed here. The AI timer keeps
        // running.
        if (isAutoRevive) TimerHeap.DelTimer(reviveID);
        TimerHeap.DelTimer(reliveTimer);
        //清理照片
        if (texScreen != null) texScreen.mainTexture = null;
        if (goShareScreen != null) goShareScreen.SetActive(false);

    }

    void ClickBtnAdd(GameObject go)
    {
        Singleton<FriendControl>.Instance.Send1603_AddFocus(pid);
    }

    /// <summary>
    /// Logs the share, then asks the SDK to compose a photo from the current length, kills and head
    /// URL, using the end screenshot under persistentDataPath. Each flag is "1" when a length
    /// record or a kill record (kills above maxKill) was set, else "0". Without canShare only a
    /// notice is shown.
    /// </summary>
    void ClickBtnSure(GameObject go)
    {
        if (canShare)
        {
            Singleton<LoginModel>.Instance.SetShareLogData(1, FightModeManager.GetSharePvpMode());
            string path = Application.persistentDataPath + "/" + Com.SDK.SDKConst.SCREENSHOT_END;
            string newRecord = "0";//1为打破记录
            string killRecord = "0";//1为打败击杀记录
            if (Singleton<FightModeManager>.Instance.IsNewRecord((int)World.myself.statLength)) newRecord = "1";
            if (killNum > maxKill) killRecord = "1";
            Com.SDK.SDKManager.sdkMakeSharePhotoV3("exit_game_v3", PersonCenterModule.MAKEPHOTO_LOCAL_PATH, World.myself.statLength.ToString(), killNum.ToString(), Singleton<PersonCenterModule>.Instance.myPcData.headUrl, 100, "", "", path, killRecord, newRecord);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240430), 2);
        }

    }

    void ClickBtnCancel(GameObject go)
    {
        ReLive();

    }

    /// <summary>
    /// In team mode reviving comes only from the countdown: a click while reliveCd is non-zero
    /// shows the seconds left, and a click at 0 does nothing. Other modes invoke onClose and close.
    /// CheckAI's timer also calls this.
    /// </summary>
    public void ReLive()
    {
        if (Singleton<FightModel>.Instance.mode == FightMode.TeamActivity)
        {
            if (reliveCd != 0)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240794, reliveCd), 2);
            }
        }
        else
        {
            onClose();
            CloseView();  
        }
    }

    /// <summary>
    /// Leaving goes through FightModeManager's exit confirmation, which receives LeaveFight as its
    /// callback.
    /// </summary>
    void ClickBtnBack(GameObject go)
    {
        Singleton<FightModeManager>.Instance.OnSureExit(LeaveFight);
    }
    /// <summary>
    /// Closes the panel first, then sends the leave-fight message to the server.
    /// </summary>
    public void LeaveFight()
    {
        this.CloseView();
        Singleton<FightControl>.Instance.Send1104_LeaveFight();
    }

    /// <summary>
    /// Removes the timer of an earlier preview, then shows the screenshot only if the length
    /// reaches printscreen_newrecord and it is either a new record or reaches printscreen_length.
    /// With thresholds 100 and 500, length 50 never shows it, 300 shows it only on a new record,
    /// and 600 always does.
    /// </summary>
    void ShowScreenshot()
    {
        TimerHeap.DelTimer(screenTimer);

        if (TGlobalParam.GetInt("printscreen_newrecord") > World.myself.statLength) return;
        if (!Singleton<FightModeManager>.Instance.IsNewRecord((int)World.myself.statLength) && TGlobalParam.GetInt("printscreen_length") > World.myself.statLength)
            return;
        string imageUrl = "";
        // In the Windows editor the file is read from the project folder, the parent of the Assets
        // folder; on other platforms it is read from persistentDataPath, the same path
        // ClickBtnSure passes to the SDK.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            imageUrl = "file://" + new System.IO.DirectoryInfo(Application.dataPath).Parent.FullName.Replace("\\", "/") + "/" + Com.SDK.SDKConst.SCREENSHOT_END;
        }
        else
        {
            imageUrl = "file://" + Application.persistentDataPath + "/" + Com.SDK.SDKConst.SCREENSHOT_END;
        }


        // The load finishes later, so the callback returns if the panel has closed in the
        // meantime. It shows the preview centred at full scale with both tweens stopped, then a
        // timer replays both tweens; the null check skips the replay if the widget is gone.
        AssetManager.Instance.LoadImageNoCache(imageUrl, (obj) =>
        {
            if (!isOpened || !isLoaded)
                return;
            goShareScreen.SetActive(true);
            tpScreen.enabled = false;
            tsScreen.enabled = false;
            Texture2D texture = obj as Texture2D;
            texScreen.mainTexture = texture;
            goShareScreen.transform.localPosition = Vector3.zero;
            goShareScreen.transform.localScale = Vector3.one;
            screenTimer = TimerHeap.AddTimer(1000, 0, () =>
            {
                if (tpScreen == null) return;
                tpScreen.Replay(true);
                tsScreen.Replay(true);
            });
        }
        );

    }





}
