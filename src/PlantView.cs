/*
 * Shows a player's flower: the pot and flower model, level, an animated experience bar with gain
 * and level-up tips, the watering can and button, and a tab of garlands with owned and worn
 * states. PlantModel data reaches it through UpdateView, UpdateWater, UpdateGarlandView and
 * UpdateGarlandState; the first, third and fourth return early unless the view is opened and
 * loaded. Timers animate the bar, fade the tips and blink the can; ClearView releases the pot
 * entity and the blink timer on close and destroy. The 3D camera is switched off when another
 * full-screen view opens or the player enters a team.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game;
using Com.Core;
using Com.Data;
using DORVOZA.Common;

public class PlantView : BaseView<PlantView>
{
	public override string prefabName { get { return "PlantView"; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override bool isFullUI { get { return true; } }
	public override bool isNeedShowBg { get { return true; } }

	private PlantData flowerData;       //花朵数据
	private bool hasFlower = false;		//玩家是否拥有花朵
	private bool isMyPlant = false;						//是否是我的花
	private bool isMyGarland = false;					//是否是我的装饰
	private bool isLevelUp = false;		//是否升级		
	private bool isStateUp = false; 	//是否升阶
	private uint tipsHideTime = 3000;	//提示出现的时间为三秒
	private float itemGapX = 280;       //花环每一个的横向间距
	private float itemGapY = 270;       //花环每一个的纵向间距
	private uint waterTimerID = 0;      //浇水闪烁定时器ID

	private Camera cameraPlant;

	private Button btnClose;
	private Button btnSelect;
	private Button btnWater;

	private UILabel lblExpUp;
	private UILabel lblLevelUp;
	private UILabel lblExpRate;
	private UILabel lblLevel;

	private UILabel lblDescTitle;
	private UILabel lblDescContent;

	private TweenAlphas tasExpUp;
	private TweenAlphas tasLevelUp;

	private UISlider slBar;
	private UISprite slBarFg;

	private Transform Plant;
	private GameObject Room;
	private GameObject Garland;
	private GameObject DescView;
	private UISprite spWater;
	private UIScrollView scrollView;
	private Transform startView;
	private Transform plantView;
	private Transform ExpShow;
	private Transform plantBg;
	private EntityPot plant;
	private Button btnRoom;
	private Button btnGarland;
	private Button btnDesc;
	private Button btnKnow;
	private TabButtonList tabList;
	private GameObject itemClone;       //花环克隆物体
	/// <summary>
	/// Starts with six slots built in Init; UpdateGarlandView puts new items at the front, and
	/// index i here always pairs with index i of garlandIDList.
	/// </summary>
	private List<GarlandItem> listGarland = new List<GarlandItem>();		//花环集合
	private PlantBg bgComponent;          //作为子对象挂在平台上，实现底座的更换
	private List<uint> garlandIDList = new List<uint>();									//花环ID列表
	private uint tipsUpdateTimer = 0;														//提示显示定时器
	private float itemCloneX = 0.0f;														//记录克隆物体的初始X
	private float itemCloneY = 0.0f;														//记录克隆物体的初始Y

	//初始化
	protected override void Init(){
		cameraPlant = FindTransform("camera_plant").GetComponent<Camera> ();
		Garland = FindTransform("Garland").gameObject;
		Room = FindTransform("Room").gameObject;
		DescView = FindTransform ("Desc").gameObject;
		DescView.SetActive (false);
		Plant = FindTransform ("Plant");
		plantBg = FindTransform ("PlantBg");
		startView = FindTransform ("StartView");
		plantView = FindTransform ("FlowerView");
		ExpShow = FindTransform ("ExpShow");
		itemClone = FindTransform ("GarlandItem").gameObject;
		itemClone.SetActive (false);
		// The hidden template's position becomes the top-left origin of the three-column garland
		// grid.
		itemCloneX = itemClone.transform.localPosition.x;
		itemCloneY = itemClone.transform.localPosition.y;
		scrollView = FindComponent<UIScrollView> ("GarlandList");

		lblExpUp = FindComponent<UILabel> ("LblExpUp");
		tasExpUp = FindComponent<TweenAlphas> ("LblExpUp");
		lblLevelUp = FindComponent<UILabel> ("LblLevelUp");
		tasLevelUp = FindComponent<TweenAlphas> ("LblLevelUp");
		lblExpRate = FindComponent<UILabel> ("LblExpRate");
		lblDescTitle = FindComponent<UILabel>("LblTitle");
		lblDescContent = FindComponent<UILabel>("LblContent");
		lblLevel = FindComponent<UILabel>("LblLevel");
		slBar = FindComponent<UISlider> ("Bar");
		spWater = FindComponent<UISprite> ("Water");
		slBarFg = FindComponent<UISprite>("BarFg");
		NGUITools.SetActive (spWater, false);
		lblDescTitle.text = TLanguage.GetContent (240726);
		lblDescContent.text = TLanguage.GetContent (240727);

		btnRoom = FindComponent<Button> ("BtnRoom");
		btnGarland= FindComponent<Button> ("BtnGarland");
		btnDesc= FindComponent<Button> ("BtnDesc");
		btnKnow= FindComponent<Button> ("BtnKnow");
		btnSelect = FindComponent<Button>("BtnNext");
		btnWater = FindComponent<Button>("BtnWater");
		btnClose = FindComponent<Button>("BtnClose");


		btnSelect.onClick = ClickBtnSelect;
		btnWater.onClick = ClickBtnWater;
		btnDesc.onClick = ClickBtnDesc;
		btnKnow.onClick = ClickBtnKnow;
		btnClose.onClick = ClickBtnClose;

		tabList = new TabButtonList ();
		tabList.AddButton (btnRoom);
		tabList.AddButton (btnGarland);
		tabList.SetOnSelectAction (SetTab);

		bgComponent = plantBg.gameObject.AddComponent<PlantBg>();

		GarlandItem item;
		// Six slots cloned from the hidden template; any slot whose ID is 0 is hidden later in
		// UpdateGarlandView.
		for (int i = 0; i < 6; i++) {
			item = new GarlandItem (itemClone);
			item.SetActive (true);
			listGarland.Add (item);
		}

		EventDispatcher.AddEventListener<IView>(GameEvent.UI_OpenFullUI, OpenFullUI);
		EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, SetCameraPlant);
	}
		
	protected override void HanderAfterOpenView(){
		base.HanderAfterOpenView();
		Singleton<LoginModel>.Instance.UpdatePlantVersion();

        // Both tab panels start hidden until tab 0 is selected.
        HideView();
        tabList.Select(0);   
		cameraPlant.gameObject.SetActive (true);
	}

	protected override void HanderBeforeCloseView(){
		base.HanderBeforeCloseView ();
		ClearView ();
	}

	public override void Destory() {
		base.Destory ();
		ClearView ();
		garlandIDList.Clear ();
		listGarland.Clear ();
		EventDispatcher.RemoveEventListener<IView> (GameEvent.UI_OpenFullUI, OpenFullUI);
		EventDispatcher.RemoveEventListener<bool> (GameEvent.Hide_Fx_View, SetCameraPlant);
	}


	private void HideView()
	{
		Room.SetActive (false);
		Garland.SetActive (false);
	}

	public void UpdateView() {
		if(!isOpened || !isLoaded) return;
		hasFlower = Singleton<PlantModel>.Instance.hasFlower;
		// The garland ID list belongs to the shown flower's type; another type's list is dropped.
		if (flowerData != null && flowerData.flower != Singleton<PlantModel>.Instance.flower.flower) garlandIDList.Clear ();
		flowerData = Singleton<PlantModel>.Instance.flower;
		// isMyPlant decides whether the create panel and the water button appear; someone else's
		// flower shows neither.
		isMyPlant = Singleton<PlantModel> .Instance.pid == World.pid;

		plantView.gameObject.SetActive (hasFlower);	
		// The create panel is shown only to the owner when there is no flower; a visitor to an
		// empty plot sees neither panel.
		startView.gameObject.SetActive (!hasFlower && isMyPlant);

		//如果有花朵先判断是否升级，升级就要播放升级特效，然后播放背景音乐，更新经验条
		//如果没有升级那就直接更新经验条
		if(hasFlower) {
			// A new pot entity is created on every update; the previous one leaves the world first.
			if (plant != null) plant.LeaveWorld ();
			plant = new EntityPot (Plant);
			//先获取花朵当前的经验值和浇水前的经验值
			uint totalExp = flowerData.totalExp;
			// Experience before this update: totalExp 120 and addExp 30 give oldExp 90, and if
			// GetLevelUpExp(90) is 100 then 120 > 100 makes isLevelUp true.
			uint oldExp = flowerData.totalExp - flowerData.addExp;

			//获取溢出后的经验比例，计算具体的效果数值，之后再接着及效果显示当前的经验值
			uint phrase = Singleton<PlantModel>.Instance.GetFlowerPhrase(totalExp);
			uint levelUpExp = Singleton<PlantModel> .Instance.GetLevelUpExp (oldExp);
			isLevelUp = totalExp > levelUpExp;
			// The old and new phase, both scales and the level-up flag all go to SetPlant together
			// with the water need.
			isStateUp = phrase > Singleton<PlantModel> .Instance.GetFlowerPhrase (oldExp);

			float oldScale = Singleton<PlantModel>.Instance.GetCurrentScale (oldExp) / 2;
			float currentScale = Singleton<PlantModel>.Instance.GetCurrentScale (totalExp) / 2;

			plant.SetPlant ((int)flowerData.pot, (int)flowerData.flower, phrase, 
				isStateUp, oldScale, currentScale, isLevelUp, flowerData.isNeedWater);
			lblLevel.text = "Lv:" + Singleton<PlantModel> .Instance.GetFlowerLevel (totalExp);
			UpdateBarRate (oldExp, totalExp);
			// false applies the flower's water state at once without blinking the can.
			UpdateWater (false);
			bgComponent.TransColor(Singleton<PlantModel> .Instance.lastFlowerTick , World.serverTick / 1000);
			bgComponent.SetBgActive (true);
		}
	}

	/// <summary>
	/// Both rates share one denominator, the experience span of the level reached at
	/// flowerData.totalExp. The label shows the floored percent, the slider is capped at 1, and
	/// ExpShow moves down by rate times the bar height.
	/// </summary>
	private void UpdateBarRate(uint fromExp, uint toExp){
		float fromOverFlow = Singleton<PlantModel>.Instance.GetOverFlowExp (fromExp);
		float toOverFlow = Singleton<PlantModel>.Instance.GetOverFlowExp (toExp);
		uint levelExp = Singleton<PlantModel>.Instance.GetCurrentLevelExp (flowerData.totalExp);
		float fromRate = fromOverFlow / levelExp;
		float toRate = toOverFlow / levelExp;
		UIWidget barFg = slBarFg.GetComponent<UIWidget> ();

		// Unchanged rate and no level-up: draw once and show the tips right away.
		if (fromRate == toRate && !isLevelUp) {
			lblExpRate.text = System.Math.Floor(toRate * 100) + "%";
			slBar.value = toRate < 1 ? toRate : 1;
			ExpShow.localPosition = new Vector2(0, - (toRate * barFg.height));
			UpdateBarTips();
		}else {
			float rate = 0;
			float count = 0;       //播放次数
			uint timerID = 0;       //定时器ID
			if (isLevelUp) {
				// After a level-up the bar refills from empty up to the rate within the new level.
				fromRate = 0;
			}
			// Fires every 30 ms for count 0 to 100 and deletes itself at 101 or once the view is
			// closed. Each step adds a hundredth of the gap: fromRate 0.2 and toRate 0.7 give 0.45
			// and 45% at count 50, and exactly 0.7 at count 100, where the tips are shown.
			timerID = TimerHeap.AddTimer (0, 30, () => {
				if (!isOpened || ExpShow == null || count > 100) {
					TimerHeap.DelTimer(timerID);
				} else {
					if (count == 100) {
						UpdateBarTips ();               //升级时候需要特殊处理一次，因为在0的时候不会调用这个方法！
					}
					rate = fromRate + (toRate - fromRate) / 100 * count;
					lblExpRate.text = System.Math.Floor (rate * 100) + "%";
					slBar.value = rate < 1 ? rate : 1;
					ExpShow.localPosition = new Vector2 (0, -(rate * barFg.height));
					count ++;
				}
			});
		}
	}


	//更新经验条提示
	private void UpdateBarTips(){
		// Each label fades in only for its own condition, +addExp when experience was gained and
		// the level-up label on a level-up; after tipsHideTime one timer fades out whichever is
		// still active. With no gain and no level-up both are hidden at once.
		if (isLevelUp || flowerData.addExp != 0) {
			lblExpUp.text = "+" + flowerData.addExp;
			if(isLevelUp){
				NGUITools.SetActive (lblLevelUp, true);
				tasLevelUp.PlayForward ();
			} else {
				NGUITools.SetActive (lblLevelUp, false);
			}
			if(flowerData.addExp != 0){
				NGUITools.SetActive(lblExpUp, true);
				tasExpUp.PlayForward ();
			} else{
				NGUITools.SetActive(lblExpUp, false);
			}
			System.Action tipsUpdate = null;
			tipsUpdateTimer = TimerHeap.AddTimer (tipsHideTime, 0, tipsUpdate = () => {
				if(!isOpened || !isLoaded)
					return;
				if(lblExpUp != null && lblExpUp.gameObject.activeSelf)
					tasExpUp.PlayReverse ();
				if(lblLevelUp != null && lblLevelUp.gameObject.activeSelf)
					tasLevelUp.PlayReverse ();
			});
		} else {
			NGUITools.SetActive (lblExpUp, false);
			NGUITools.SetActive (lblLevelUp, false);
		}
	}

    //选择花的时候花进行左右移动时候调用
    public void UpdatePlant(float speed)
    {
		if(plant == null)
            return;
        if (plant != null && plant.isModeVisible)
			plant.Transform.Rotate(new Vector3(0, speed, 0));
    }

    //更新水壶显示状态
    public void UpdateWater(bool isBlink)
    {
        // Needs both the pot and its flower; before UpdateView builds the pot nothing is updated,
        // the water button included.
        if (plant == null || plant.GetFlower() == null)
            return;

        if (isBlink)
        {
			// A running blink is cancelled first so two timers never toggle the can together.
			if(waterTimerID != 0)
				TimerHeap.DelTimer (waterTimerID);
			bool isActive = false;
			int count = 0;
			// Every 200 ms counts 0 to 4 set the can hidden, shown, hidden, shown, hidden, so it
			// ends hidden; at count 4 the flower's water state is applied and count 5 deletes the
			// timer.
			waterTimerID = TimerHeap.AddTimer (0, 200, () => {
				if(!isOpened || count > 4 || spWater == null|| flowerData == null) {
					TimerHeap.DelTimer(waterTimerID);
				} else {
					if(count == 4) {
						plant.GetFlower().SetWater(flowerData.isNeedWater);
					}
					NGUITools.SetActive(spWater, isActive);
					isActive = !isActive;
					count ++;
				}
			});
        }
        else
        {
            if (plant.GetFlower() != null)
                plant.GetFlower().SetWater(flowerData.isNeedWater);
        }
        // Only the owner sees the button, and only while the flower needs water.
        btnWater.SetActive(flowerData.isNeedWater && isMyPlant);
    }

    //点击如果切到第二页
    private void SetTab(int tab)
    {
        // The base is shown only on the Room tab and only when there is a flower.
        bgComponent.SetBgActive(tab == 0 && hasFlower);
		if(tab == 0)
		{
			Room.SetActive(true);
			Garland.SetActive (false);
		}
		else
		{
			Room.SetActive(false);
			Garland.SetActive (true);
			if (flowerData == null)
				return;
			// Garlands are requested for the shown flower's owner each time the Garland tab is
			// picked; with no flower data yet nothing is requested.
			Singleton<PlantModel>.Instance.GetGarland(flowerData.pid);
		}
    }

    //更新花环view的数据,ulong是传进来的装饰是谁的
    public void UpdateGarlandView(ulong pid)
    {
        // Every slot is given this flag in SetData, so a visitor sees the owner's garlands with
        // isMyGarland false.
        isMyGarland = World.pid == pid;
        UpdateGarlandView();
    }

    //更新花环界面显示
    private void UpdateGarlandView()
    {
        if (!isOpened || !isLoaded) return;
		scrollView.ResetPosition ();
        Dictionary<uint, GarlandData> garlands = Singleton<PlantModel>.Instance.garlands;
        // The ID list is filled from the config only while it is still empty, so it stays across
        // refreshes of the same flower.
        if (garlandIDList.Count == 0)garlandIDList = Singleton<PlantModel>.Instance.GetGarlandList(Singleton<PlantModel>.Instance.flower.flower);

        // Each owned garland found in TGarland but not yet in the ID list goes first: its ID and a
        // new item are put at the front and the old pairs follow, copied up to listGarland's
        // length, so garlandIDList must hold at least that many IDs. IDs [5,6,7,8,9,10] with six
        // items and owned ID 12 give [12,5,6,7,8,9,10] with seven items.
        foreach (KeyValuePair<uint, GarlandData> temp in garlands)
        {
            if (TGarland.Contains((int)temp.Key) && !garlandIDList.Contains(temp.Key))
            {
                garlandIDList.Add(temp.Key);
                GarlandItem item = new GarlandItem(itemClone);
                item.SetActive(true);
                List<uint> inserList = new List<uint>();
                List<GarlandItem> insertListItem = new List<GarlandItem>();
                inserList.Add(temp.Key);
                insertListItem.Add(item);
                for (int i = 0; i < listGarland.Count; i++)
                {
                    inserList.Add(garlandIDList[i]);
                    insertListItem.Add(listGarland[i]);
                }
                garlandIDList = inserList;
                listGarland = insertListItem;
            }
        }
        uint garlandID;
        GarlandData mockData = new GarlandData();
        // Three columns: slot i sits at column i % 3 and row i / 3, so slot 4 is one gap right and
        // one gap down from the template. Owned IDs get server data, other IDs a state-0
        // placeholder, and ID 0 hides the slot.
        for (int i = 0; i < listGarland.Count; i++)
        {
            garlandID = garlandIDList[i];
            if (garlandID != 0)
            {
                listGarland[i].SetItemPos(itemCloneX + i % 3 * itemGapX, itemCloneY - i / 3 * itemGapY);
                if (garlands.ContainsKey(garlandID))
                    listGarland[i].SetData(garlands[garlandID], isMyGarland);
                else
                {
                    mockData.id = garlandID;
                    mockData.state = 0;
                    listGarland[i].SetData(mockData, isMyGarland);
                }
            }
            else
            {
                listGarland[i].SetActive(false);
            }
        }
    }

    //不用于新增花环时候的情况,突然发现花环还有新增的情况，这个方法又多了
    public void UpdateGarlandState(uint garland, byte state)
    {
        if (!isOpened || !isLoaded) return;
        // Every item of the view's list, in the table's order, owned or not.
        int garlandCount = listGarland.Count;
        // State 1 makes this garland the player's head garland in the person centre; any other
        // state clears it, and that view is refreshed before the items.
        if (state == 1)
            Singleton<PersonCenterModule>.Instance.myPcData.headGarland = garland;
        else
            Singleton<PersonCenterModule>.Instance.myPcData.headGarland = 0;
        Singleton<PersonCenterView>.Instance.UpdateMyGarland();
        // Only the item with this ID gets the new state, 2 when state is 1; items with state 0
        // stay unchanged.
        for (int i = 0; i < garlandCount; i++)
        {
            if (listGarland[i].garlandData.id == garland)
            {
                Singleton<PlantModel>.Instance.garland = garland;
                // The worn garland gets state 3 - state; every other owned item gets state 1.
                listGarland[i].SetState((byte)(3 - state));
            }
            else if (listGarland[i].garlandData.state != 0)
                listGarland[i].SetState(1);
        }
    }
    
    //全屏界面开启的时候的禁用框
    private void OpenFullUI(IView view)
    {
        if (!isOpened || !isLoaded) return;
        // Any other full-screen view hides this view's 3D camera; HanderAfterOpenView, or
        // SetCameraPlant(false) while this view is on top, turns it back on.
        if (view.prefabName != this.prefabName)
            cameraPlant.gameObject.SetActive(false);
    }

    //进入队伍域
	private void SetCameraPlant(bool isInTeam){     
		if (!isOpened || !isLoaded) return;
		if (isInTeam)
		{
            if (cameraPlant == null)
				return;
            cameraPlant.gameObject.SetActive(!isInTeam);
		}
		else
		{
			if (ViewManager.IsTopView(this))
			{
                if (cameraPlant == null)
					return;
                cameraPlant.gameObject.SetActive(!isInTeam);
			}
		}
	}

    //点击选择花盆按钮
    private void ClickBtnSelect(GameObject go)
    {
        //在这里调用花朵选择的界面
		Singleton<PlantSelectView>.Instance.OpenView();
    }

    //点击浇水按钮
    private void ClickBtnWater(GameObject go)
    {
        //通知后台浇水
        if (plant == null || plant.GameObject == null || !isOpened)return;
        // The waiting indicator opens here because WaterPlant sends the request without one.
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<PlantModel>.Instance.WaterPlant(flowerData.id);
    }

    //点击打开花语的界面
    private void ClickBtnDesc(GameObject go)
    {
        if (plant == null || plant.GameObject == null || DescView == null)
            return;
        // The pot model is hidden while the flower-language panel is open, and ClickBtnKnow shows
        // it again.
        plant.GameObject.SetActive(false);
        DescView.SetActive(true);
    }

    //点击确认按钮
    private void ClickBtnKnow(GameObject go)
    {
        plant.GameObject.SetActive(true);
        DescView.SetActive(false);
    }

    /// <summary>
    /// Called before closing and on destroy; removes the pot entity and any running blink timer,
    /// while the bar and tip timers end themselves by checking isOpened.
    /// </summary>
    private void ClearView()
    {
        if (plant != null)
        {
            plant.LeaveWorld();
            plant = null;
        }

		if(waterTimerID != 0)
		{
			TimerHeap.DelTimer(waterTimerID);
			waterTimerID = 0;
		}
        
    }

    private void ClickBtnClose(GameObject go)
    {
        CloseView();
    }
}
