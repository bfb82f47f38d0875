/*
 * Shows a full-screen detail panel for one item picked in the chest or mall screens: a snake skin,
 * speed effect, light or wings, selected by ChestModel.curStabType and curDetailId. Opening the
 * view loads the matching table row and fills the name, title and status widgets. It then hands a
 * TPlayer row to a UISnakeController, which renders a preview snake between two projected points.
 * Status updates split per tab into use, in-use and buy states, and the use and buy buttons send
 * the matching ChestModel or MallModel request. Update scrolls two background strips in a loop.
 */
using System;
using UnityEngine;
using Com.Data;
using Com.Game;
using Com.Game.Data;
using System.Linq;
using DORVOZA.Common;

public class SnakeDetailView : BaseView<SnakeDetailView>
{
    /// <summary>
    /// Width of one background strip; Update wraps the scroll offset at this value and places the
    /// second strip one width behind the first.
    /// </summary>
    private const  int FG_LEN=555;
    private Button          m_btnClose;
    private Button          m_btnUse;
    private Button          m_btnBuy;
    private UILabel         m_lblName;
    private UITexture       m_spSnake;
    private UISprite        m_spNew;
    private GameObject      m_goImgLimit;
    private UILabel         m_lblUseStatus;
    private UILabel         m_lblBollExNum;
    private UISprite        m_spBollExIcon;
    private UILabel         m_lblTitle;
    private GameObject      m_goBuy;
    private GameObject      m_goStatus;
    private GameObject      m_goGetTitle;
    private GameObject      m_goTitleBg;
    private Transform       m_trModelSceneBg;
    private Transform       m_trModelSceneBg1;
    private GameObject      m_goSnake;
    private GameObject      m_goLeftPoint;
    private GameObject      m_goRightPoint;
    private Camera          m_camSnake;
    /// <summary>
    /// Scroll offset shared by both background strips, advanced each frame in Update.
    /// </summary>
    private float fg1X;
    private float fg2X;

    public override string prefabName
    {
        get { return "SnakeDetailView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }
    
    public override bool isMutexUI
    {
        get { return true; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Looks up every widget once and wires the button handlers. It also projects the left and
    /// right marker points from UI2 camera screen space into the snake camera's world space, so the
    /// preview snake can be laid out between them. The controller arrives through the CreateSnake
    /// callback, and later code that calls controller.Hide or UpdateModel expects that callback to
    /// have run.
    /// </summary>
    protected override void Init()
    {
        m_btnClose = FindComponent<Button>("ImgMask");
        m_btnClose.onClick += ClickbtnClose;
        m_btnUse = FindComponent<Button>("BtnUse");
        m_btnUse.onClick += ClickbtnUse;
        m_btnBuy = FindComponent<Button>("BtnBuy");
        m_btnBuy.onClick += ClickbtnBuy;
        m_lblName = FindComponent<UILabel>("LblSnakeName");
        m_lblTitle = FindComponent<UILabel>("LblTitle");
        m_lblBollExNum = FindComponent<UILabel>("BollExNum");
        m_spBollExIcon = FindComponent<UISprite>("BollExIcon");
        m_lblUseStatus = FindComponent<UILabel>("LblUseStatus");
        m_spSnake = FindComponent<UITexture>("ImgSnake");
        NGUITools.SetActive(m_spSnake, false);
        m_spNew = FindComponent<UISprite>("ImgNew");
        m_goImgLimit = FindTransform("ImgLimit").gameObject;
        m_goBuy = FindTransform("GoBuy").gameObject;
        m_goStatus = FindTransform("GoStatus").gameObject;
        m_goGetTitle = FindTransform("GoGetTitle").gameObject;
        m_goTitleBg = FindTransform("ImgTitleBg").gameObject;
        m_trModelSceneBg = FindTransform("ModelSceneBg");
        m_trModelSceneBg1 = FindTransform("ModelSceneBg1");
        m_goSnake = FindTransform("snake").gameObject;
        m_goSnake.SetActive(false);
        
        m_btnUse.label.text = TLanguage.GetContent(240004);
        m_btnBuy.label.text = TLanguage.GetContent(240013);
        m_goLeftPoint = FindTransform("GoLeftPoint").gameObject;
        m_goRightPoint = FindTransform("GoRightPoint").gameObject;
        m_camSnake = FindComponent<Camera>("camera_snake");
        // The left marker's screen point under the UI2 camera, turned back into a world point
        // under the snake camera, gives the preview's start position; the right marker gives the
        // end.
        startPos = m_camSnake.ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(m_goLeftPoint.transform.position));
        endPos = m_camSnake.ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(m_goRightPoint.transform.position));
        Singleton<UISnakeManager>.Instance.CreateSnake(FindTransform("snakeSlot"), ViewLayer.UIModel, (con) =>
        {
            controller = con;
        });
        // Paired with the RemoveEventListener in Destory; HideSnakeModel toggles the preview
        // camera when the event fires.
        EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, HideSnakeModel);

    }

    public override void Destory()
    {
        base.Destory();
        EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, HideSnakeModel);
    }

    /// <summary>
    /// Runs on each opening: it resets the preview and limit image, then fills the view for the
    /// current tab. Chest and Mall show the TPlayer row for curDetailId itself. SpeedFx, Light and
    /// Wings show their own row's name but preview with the snake chosen by SetSnakeData.
    /// InitSnakeModel runs last, so the preview uses whichever m_data the branch left.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        controller.Hide();
        m_goImgLimit.SetActive(false);
        m_camSnake.gameObject.SetActive(true);
        int id = Singleton<ChestModel>.Instance.curDetailId;
        switch(Singleton<ChestModel>.Instance.curStabType)
        {
            case ChestSTabType.Chest:
                m_data = TData<TPlayer>.GetData(id);
                UpdateSnakeView();
                break;
            case ChestSTabType.Mall:
                m_data = TData<TPlayer>.GetData(id);
                UpdateSnakeView();
                break;
            case ChestSTabType.SpeedFx:
                m_lblName.text = TData<TSpeedEffect>.GetData(id).name;
                NGUITools.SetActive(m_spNew, false);
                SetSnakeData();
                UpdateStatus();
                break;
            case ChestSTabType.Light:
                m_lblName.text = TData<TLight>.GetData(id).name;
                NGUITools.SetActive(m_spNew, false);
                SetSnakeData();
                UpdateStatus();
                break;
            case ChestSTabType.Wings:
                m_lblName.text = TData<Com.Data.TWings>.GetData(id).name;
                NGUITools.SetActive(m_spNew, false);
                SetSnakeData();
                UpdateStatus();
                break;
        }
        InitSnakeModel();
    }

    /// <summary>
    /// Picks the preview snake from the player's snakeModel. Values 1, 2 and 3 call the matching
    /// TPlayer.GetRandomItem method, and any other value is used directly as a TPlayer id; for
    /// example, snakeModel 1004 loads row 1004.
    /// </summary>
    private void SetSnakeData()
    {
        if(Singleton<LoginModel>.Instance.snakeModel==1)
        {
            m_data=TPlayer.GetRandomItem1();
        }
        else if (Singleton<LoginModel>.Instance.snakeModel == 2)
        {
            m_data = TPlayer.GetRandomItem2();
        }
        else if (Singleton<LoginModel>.Instance.snakeModel == 3)
        {
            m_data=TPlayer.GetRandomItem3();
        }
        else
        {
            m_data=TData<TPlayer>.GetData(Singleton<LoginModel>.Instance.snakeModel);
        }
    }

    /// <summary>
    /// Also hides the preview controller, guarded against the controller not being set.
    /// </summary>
    public override void CloseView(float duration = 0)
    {
        base.CloseView(duration);
        if (controller != null)
        {
            controller.Hide();
        }
    }

    /// <summary>
    /// Scrolls the two background strips together: fg1X grows by 2.08125 per frame and wraps to 0
    /// once past FG_LEN. The second strip sits at fg1X - 555 + 2, so it trails the first by one
    /// strip width with a 2-unit overlap. For example, at fg1X 100 the strips sit at 100 and -453.
    /// </summary>
    public override void Update()
    {        
        // Returns before base.Update when the view's GameObject is not present.
        if(gameObject == null) return;
        base.Update();
        fg1X += 2.08125f;
        if (fg1X > FG_LEN) fg1X = 0;       
        m_trModelSceneBg.localPosition = new Vector3(fg1X, 0, 0);
        m_trModelSceneBg1.localPosition = new Vector3(fg1X - FG_LEN + 2, 0, 0);
    }

    /// <summary>
    /// isInTeam true always hides the preview camera. False shows it again only while this view is
    /// on top, so a view above it keeps the camera off.
    /// </summary>
    private void HideSnakeModel(bool isInTeam)
    {
        if (m_camSnake==null) return;
        if (isInTeam)
        {
            m_camSnake.gameObject.SetActive(!isInTeam);
        }else
        {
            if(ViewManager.IsTopView(this))
            {
                m_camSnake.gameObject.SetActive(!isInTeam);
            }
        }
    }

    //===================================================================================
    private void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// Sends a use request whose second argument depends on the tab: 1 for Chest and Mall snakes, 2
    /// for SpeedFx, 3 for Light and 5 for Wings.
    /// </summary>
    private void ClickbtnUse(GameObject go)
    {
        if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Chest)
        {
            // A random snake entry is requested by its randomFlag; any other entry by its own id.
            int snakeId = m_data.randomFlag;
            if (!TPlayer.IsRandomSanke(m_data.id)) snakeId = m_data.id;

            // When offline, UseSnakeResp applies the choice locally instead of sending a request.
            if (!World.socket.IsConnected())
                Singleton<ChestModel>.Instance.UseSnakeResp(snakeId);
            else
                Singleton<ChestModel>.Instance.ReqUseSnakeModel(snakeId, 1);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Mall)
        {
            if (!World.socket.IsConnected())
                Singleton<ChestModel>.Instance.UseSnakeResp(m_data.id);
            else
                Singleton<ChestModel>.Instance.ReqUseSnakeModel(m_data.id, 1);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.SpeedFx)
        {
            // The entry with randomFlag 1 is sent as id 0 rather than its own id; Light below
            // keeps the same rule.
            if (TData<TSpeedEffect>.GetData(Singleton<ChestModel>.Instance.curDetailId).randomFlag == 1) Singleton<ChestModel>.Instance.ReqUseSnakeModel(0, 2);
            else Singleton<ChestModel>.Instance.ReqUseSnakeModel(Singleton<ChestModel>.Instance.curDetailId, 2);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Light)
        {
            if (TData<TLight>.GetData(Singleton<ChestModel>.Instance.curDetailId).randomFlag == 1) Singleton<ChestModel>.Instance.ReqUseSnakeModel(0, 3);
            else Singleton<ChestModel>.Instance.ReqUseSnakeModel(Singleton<ChestModel>.Instance.curDetailId, 3);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Wings)
        {
            Singleton<ChestModel>.Instance.ReqUseSnakeModel(Singleton<ChestModel>.Instance.curDetailId, 5);
        }
    }

    /// <summary>
    /// Blocks repeated buy clicks from the moment a request is sent until the timer added at the
    /// end of ClickbtnBuy clears it.
    /// </summary>
    private bool buyCd = false;

    private void ClickbtnBuy(GameObject go)
    {
        if (buyCd) return;
        // The offline check returns before buyCd is set, so a refused attempt does not start the
        // cooldown.
        if (!World.socket.IsConnected())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("未连接服务器", 2);
            return;
        }
        buyCd = true;
        // Chest snakes are bought through ChestModel. Every other tab turns the mall model camera
        // off and buys through MallModel, by TPlayer id for Mall and by curDetailId for the rest.
        if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Chest)
        {
            Singleton<ChestModel>.Instance.ReqGetBuySnake(m_data.id);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Mall)
        {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<MallModel>.Instance.BuyClothes((uint)m_data.id, 1);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.SpeedFx)
        {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<MallModel>.Instance.BuyClothes((uint)Singleton<ChestModel>.Instance.curDetailId, 1);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Light)
        {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<MallModel>.Instance.BuyClothes((uint)Singleton<ChestModel>.Instance.curDetailId, 1);
        }
        else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Wings)
        {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<MallModel>.Instance.BuyClothes((uint)Singleton<ChestModel>.Instance.curDetailId, 1);
        }
        // Clears buyCd after the timer delay, whichever tab branch ran.
        TimerHeap.AddTimer(1000, 0, () => { buyCd = false; });
    }
    //===================================================================================
    public void UpdateSnakeView()
    {
        if (m_data == null || m_lblName == null) return;
        if (TPlayer.IsRandomSanke(m_data.id))
            m_lblName.text = TLanguage.GetContent(240007);
        else
            m_lblName.text = m_data.name;

        UpdateStatus();
        UpdateLimitView();
    }
    //===================================================================================
    public void InitSnakeModel()
    {
        ShowSnakeModel(true);
        controller.UpdateModel(Singleton<ChestModel>.Instance.curStabType,m_data, startPos, endPos, false);
    }

    public void ShowSnakeModel(bool isShow)
    {
        if(m_camSnake!=null) m_camSnake.gameObject.SetActive(isShow);
    }
    //===================================================================================
    public void RefleshView()
    {
        if (!isOpened || !isLoaded) return;
        UpdateStatus();
        if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Chest || Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Mall)
            UpdateLimitView();
    }

    //更新使用状态
    public void UpdateStatus()
    {
        switch ((int)Singleton<ChestModel>.Instance.curStabType)
        {
            case (int)ChestSTabType.Chest:
            case (int)ChestSTabType.Mall:
                UpdateSnakeStatus();
                break;
            case (int)ChestSTabType.SpeedFx:
                UpdateSpeedFxStatus();
                break;
            case (int)ChestSTabType.Light:
                UpdateLightStatus();
                break;
            case (int)ChestSTabType.Wings:
                UpdateWingsStatus();
                break;
        }
    }

    /// <summary>
    /// Puts the panel in one of three states: in use (status label, no buttons), owned (use button)
    /// or not owned (buy group with price). The current snake comes from
    /// SettingCfg.outlineSnakeModel when offline and from LoginModel otherwise.
    /// </summary>
    public void UpdateSnakeStatus()
    {
        m_goImgLimit.SetActive(false);
        int snakeLocalID = Singleton<LoginModel>.Instance.snakeModel;
        if (!World.socket.IsConnected())
            snakeLocalID = SettingCfg.outlineSnakeModel;
        else
            snakeLocalID = Singleton<LoginModel>.Instance.snakeModel;
        // Random entries match by randomFlag, the value ClickbtnUse sends for them, and never show
        // the new badge or the buy group.
        if (TPlayer.IsRandomSanke(m_data.id))
        {
            if (snakeLocalID == m_data.randomFlag)
            {
                m_goBuy.SetActive(false);
                m_btnUse.SetActive(false);
                m_goStatus.SetActive(true);
                m_lblUseStatus.text = TLanguage.GetContent(240005);
            }
            else
            {
                m_goBuy.SetActive(false);
                m_btnUse.SetActive(true);
                m_goStatus.SetActive(false);
                m_lblUseStatus.text = "";
            }
            m_spNew.gameObject.SetActive(false);
        }
        else
        {
            if (m_data.id == snakeLocalID)
            {
                m_spNew.gameObject.SetActive(false);
                m_goBuy.SetActive(false);
                m_btnUse.SetActive(false);
                m_goStatus.SetActive(true);
                m_lblUseStatus.text = TLanguage.GetContent(240005);
                UpdateLimitImg();
            }
            else if (Singleton<ChestModel>.Instance.IsSnakeHasGet(m_data.id))
            {
                m_spNew.gameObject.SetActive(false);
                m_goBuy.SetActive(false);
                m_btnUse.SetActive(true);
                m_goStatus.SetActive(false);
                m_lblUseStatus.text = "";
                UpdateLimitImg();
            }
            else
            {
                // The new badge is hidden for ids in listSnakeNewStatus; otherwise it follows the
                // row's isNew flag.
                if (Singleton<ChestModel>.Instance.listSnakeNewStatus.Contains(m_data.id)) NGUITools.SetActive(m_spNew, false);
                else m_spNew.gameObject.SetActive(m_data.isNew == 1);
                m_goBuy.SetActive(true);
                m_btnUse.SetActive(false);
                m_goStatus.SetActive(false);
                uint costNum = 0;
                // Chest prices use costBallon when it is positive and costCandy otherwise; for
                // example, costBallon 0 and costCandy 30 shows 30 with the candy icon. Mall prices
                // come from TMall's fragment cost, and a zero cost leaves the label and icon as
                // they were.
                if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Chest)
                {
                    if (m_data.costBallon > 0)
                    {
                        costNum = (uint)m_data.costBallon;
                        m_lblBollExNum.text = costNum.ToString();
                        m_spBollExIcon.spriteName = "panel-qiqiu";
                    }
                    else
                    {
                        costNum = (uint)m_data.costCandy;
                        m_lblBollExNum.text = costNum.ToString();
                        m_spBollExIcon.spriteName = "icon-tangguo";
                    }
                }
                else if (Singleton<ChestModel>.Instance.curStabType == ChestSTabType.Mall)
                {
                    costNum = TMall.GetCostFragByID((uint)m_data.id);
                    if (costNum != 0)
                    {
                        m_lblBollExNum.text = costNum.ToString();
                        m_spBollExIcon.spriteName = "icon-suipian";
                    }
                }
                m_lblUseStatus.text = "";
            }
        }
    }

    /// <summary>
    /// Chooses the title. Random entries get a title by randomFlag (2, 1, or any other), and owned
    /// snakes show m_goGetTitle instead. Others show a time limit when limitTime_y is set, else the
    /// remaining count when limitCount is positive; for example, limitCount 5 with 2 sold shows 3.
    /// </summary>
    public void UpdateLimitView()
    {
        m_goGetTitle.SetActive(false);
        if (TPlayer.IsRandomSanke(m_data.id))
        {
            if (m_data.randomFlag == 2) m_lblTitle.text = TLanguage.GetContent(240510);
            else if (m_data.randomFlag == 1) m_lblTitle.text = TLanguage.GetContent(240006);
            else m_lblTitle.text = TLanguage.GetContent(241131);

            m_goTitleBg.SetActive(true);
        }
        else if (Singleton<ChestModel>.Instance.IsSnakeHasGet(m_data.id))
        {
            m_lblTitle.text = "";
            m_goTitleBg.SetActive(false);
            m_goGetTitle.SetActive(true);
        }
        else
        {
            // The sold count is only used by the count-limit branch.
            var BuyedNum = Singleton<ChestModel>.Instance.GetSnakeSellCount(m_data.id);
            if (!string.IsNullOrEmpty(m_data.limitTime_y))
            {
                UpdateTimeLimit();
            }
            else if (m_data.limitCount > 0)
            {
                m_lblTitle.text = string.Format(TLanguage.GetContent(240008), m_data.limitCount - BuyedNum);
                m_goTitleBg.SetActive(true);
            }
            else
            {
                m_lblTitle.text = "";
                m_goTitleBg.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Remaining seconds are endTime's offset from the local-time epoch minus the server timestamp.
    /// Above one day the day count is the floor plus one (90000 s gives 2). Above one hour or one
    /// minute the count is truncated (7200 s gives 2 hours), and otherwise the raw seconds are
    /// formatted. DateTime.Parse throws on text it cannot parse.
    /// </summary>
    private void UpdateTimeLimit()
    {
        DateTime endTime = DateTime.Parse(m_data.limitTime_y);
        // The Unix epoch converted to local time, so subtracting it from the parsed endTime gives
        // seconds comparable with the server timestamp.
        DateTime staticDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        double lastSecon = (endTime - staticDate).TotalSeconds - ServerTime.Instance.Timestamp;
        string descStr = "限时出售";
        if (lastSecon > 24 * 60 * 60)
        {
            int day = (int)((lastSecon) / (24.0 * 60 * 60)) + 1;
            descStr = string.Format(TLanguage.GetContent(240009), day);
        }
        else if (lastSecon > 60 * 60)
        {
            int hour = (int)((lastSecon) / (60.0 * 60));
            descStr = string.Format(TLanguage.GetContent(240010), hour);
        }
        else if (lastSecon > 60)
        {
            int minut = (int)((lastSecon) / (60.0));
            descStr = string.Format(TLanguage.GetContent(240011), minut);
        }
        else
        {
            descStr = string.Format(TLanguage.GetContent(240012), lastSecon);
        }
        m_lblTitle.text = descStr;
        m_goTitleBg.SetActive(true);
    }

    /// <summary>
    /// Shows the limit image once limitTime_y has passed, measured on the device clock rather than
    /// server time. Items without a time limit leave the image as it is.
    /// </summary>
    public void UpdateLimitImg()
    {
        if (!string.IsNullOrEmpty(m_data.limitTime_y))
        {
            DateTime endTime = DateTime.Parse(m_data.limitTime_y);
            double lastSecon = (endTime - DateTime.Now).TotalSeconds;
            m_goImgLimit.SetActive(lastSecon <= 0);
        }
    }

    /// <summary>
    /// Resets the title and buy widgets, then chooses a state. The randomFlag 1 entry counts as
    /// equipped when myInfo.speedFx is 0, matching the id 0 that ClickbtnUse sends for it. Other
    /// entries are equipped when speedFx equals curDetailId, usable when listed in listGetSpeedFx,
    /// and otherwise offered for purchase at their TMall fragment cost.
    /// </summary>
    public void UpdateSpeedFxStatus()
    {
        m_goBuy.SetActive(false);
        m_lblUseStatus.text = "";
        m_lblTitle.text = "";
        m_goTitleBg.SetActive(false);
        m_goGetTitle.SetActive(false);
        bool bshowBuy=false;
        if (TData<TSpeedEffect>.GetData(Singleton<ChestModel>.Instance.curDetailId).randomFlag == 1)
        {
            m_btnUse.SetActive(World.myInfo.speedFx != 0);
            m_goStatus.SetActive(World.myInfo.speedFx == 0);
        }
        else
        {
            if (Singleton<ChestModel>.Instance.listGetSpeedFx.Contains(Singleton<ChestModel>.Instance.curDetailId))
            {
                m_btnUse.SetActive(World.myInfo.speedFx != Singleton<ChestModel>.Instance.curDetailId);
                m_goStatus.SetActive(World.myInfo.speedFx == Singleton<ChestModel>.Instance.curDetailId);
            }
            else
            {
                m_btnUse.SetActive(false);
                m_goStatus.SetActive(false);
                bshowBuy=true;                
            }
        }

        if (bshowBuy)
        {
            m_goBuy.SetActive(true);
            uint costNum = TMall.GetCostFragByID((uint)Singleton<ChestModel>.Instance.curDetailId);
            if (costNum != 0)
            {
                m_lblBollExNum.text = costNum.ToString();
                m_spBollExIcon.spriteName = "icon-suipian";
            }
        }
    }

    /// <summary>
    /// Same layout as UpdateSpeedFxStatus, using myInfo.deadLight and listGetLight.
    /// </summary>
    public void UpdateLightStatus()
    {
        m_goBuy.SetActive(false);
        m_lblUseStatus.text = "";
        m_lblTitle.text = "";
        m_goTitleBg.SetActive(false);
        m_goGetTitle.SetActive(false);
        bool bshowBuy=false;
        if (TData<TLight>.GetData(Singleton<ChestModel>.Instance.curDetailId).randomFlag == 1)
        {
            m_btnUse.SetActive(World.myInfo.deadLight != 0);
            m_goStatus.SetActive(World.myInfo.deadLight == 0);
        }
        else
        {
            if (Singleton<ChestModel>.Instance.listGetLight.Contains(Singleton<ChestModel>.Instance.curDetailId))
            {
                m_btnUse.SetActive(World.myInfo.deadLight != Singleton<ChestModel>.Instance.curDetailId);
                m_goStatus.SetActive(World.myInfo.deadLight == Singleton<ChestModel>.Instance.curDetailId);
            }
            else
            {
                m_btnUse.SetActive(false);
                m_goStatus.SetActive(false);
                bshowBuy=true;         
            }
        }
         if (bshowBuy)
        {
            m_goBuy.SetActive(true);
            uint costNum = TMall.GetCostFragByID((uint)Singleton<ChestModel>.Instance.curDetailId);
            if (costNum != 0)
            {
                m_lblBollExNum.text = costNum.ToString();
                m_spBollExIcon.spriteName = "icon-suipian";
            }
        }
    }

    /// <summary>
    /// Like UpdateLightStatus but with no random entry: ownership comes from listGetWings and the
    /// equipped check from myInfo.wing.
    /// </summary>
    public void UpdateWingsStatus()
    {
        m_goBuy.SetActive(false);
        m_lblUseStatus.text = "";
        m_lblTitle.text = "";
        m_goTitleBg.SetActive(false);
        m_goGetTitle.SetActive(false);
        bool bshowBuy=false;
        if (Singleton<ChestModel>.Instance.listGetWings.Contains(Singleton<ChestModel>.Instance.curDetailId))
        {
            m_btnUse.SetActive(World.myInfo.wing != Singleton<ChestModel>.Instance.curDetailId);
            m_goStatus.SetActive(World.myInfo.wing == Singleton<ChestModel>.Instance.curDetailId);
        }
        else
        {
            m_btnUse.SetActive(false);
            m_goStatus.SetActive(false);
            bshowBuy=true;
        }
        if (bshowBuy)
        {
            m_goBuy.SetActive(true);
            uint costNum = TMall.GetCostFragByID((uint)Singleton<ChestModel>.Instance.curDetailId);
            if (costNum != 0)
            {
                m_lblBollExNum.text = costNum.ToString();
                m_spBollExIcon.spriteName = "icon-suipian";
            }
        }
    }    
    
    //===================================================================================
    private TPlayer     m_data = null;
    private UISnakeController controller;
    /// <summary>
    /// Preview end points computed in Init; these defaults hold only until Init runs.
    /// </summary>
    private Vector3 startPos = Vector3.zero;
    private Vector3 endPos = Vector3.right;
}
