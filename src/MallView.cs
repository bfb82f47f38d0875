/*
 * Runs a full-screen shop window with four tab panels: a featured product with cost buttons, chest
 * rewards and a 3D model, a grid of mall items, a list of recharge entries, and a membership panel
 * with reward items. Init caches every node, wires the click handlers and hands tab selection to
 * SetTab. SetTab shows one panel, builds that tab's items the first time it is chosen, then calls
 * UpdateView. The public Update* and Show* methods refresh labels, panels and effects from
 * MallModel and World.myInfo, and return early while the view is not opened and loaded. Closing
 * resets the tab to 0, stops the chest-light timer and drops the event listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class MallView:BaseView<MallView> {
	/// <summary>
	/// Width of one scrolling background tile. Update wraps the scroll offset at this value and
	/// places the second tile one width behind the first.
	/// </summary>
	private const int FG_LEN = 370;

	/// <summary>
	/// Set once the featured product's labels and reward items are built in UpdateView. ResetView
	/// and ClearView clear it so the next UpdateView builds them again.
	/// </summary>
	public bool isInitSnake = false;
	/// <summary>
	/// Set once the tab 1 grid exists, so UpdateView only reuses and refills items and does not
	/// build a second grid on top of the one from InitView.
	/// </summary>
	public bool isInitFrag = false;
	/// <summary>
	/// Set by UpdateChestOpenFx and cleared by ClickBtnConfirm. While it is set, ClickBtnOpenChest
	/// sends no new open request.
	/// </summary>
	private bool isOpeningChest = false;

	/// <summary>
	/// Body row for a type 1 featured product. GetEffectStr reads its length and turn-angle
	/// bonuses.
	/// </summary>
	private TPlayer tdata;
	private bool hasBought = false;
	/// <summary>
	/// Id of the featured product in its type's own table. Both purchase buttons send it to
	/// BuyClothes.
	/// </summary>
	private int tid = 0;
	private int currentTab = 0;
	/// <summary>
	/// Handle of the timer that spins the chest light, kept so it can be deleted before a new one
	/// is added and again on close.
	/// </summary>
	private uint chestLightId = 0;
	/// <summary>
	/// One flag per tab, indexed 0 to 3, marking tabs whose items InitView has already built.
	/// </summary>
	private List<bool> isInitView = new List<bool>();
	/// <summary>
	/// Recharge amount from the last successful membership purchase. ClickBtnBought shows it in a
	/// follow-up prompt and then the prompt callback sets it back to 0.
	/// </summary>
	private uint VIPChargeAmount = 0;
	/// <summary>
	/// Start and end points passed to the model controller. Init sets them, with the end point
	/// converted into the model camera's space.
	/// </summary>
	private Vector3 startPos = Vector3.zero;
	private Vector3 endPos = Vector3.right;
	private List<VIPRewardItem> listVIPRewardItem = new List<VIPRewardItem>();
	/// <summary>
	/// Chest reward items for the featured product, reused by index on later rebuilds.
	/// </summary>
	private List<ChestRewardItem> listRewardItem = new List<ChestRewardItem>();
	/// <summary>
	/// Grid items in the same order as TMall.GetMallData. OpenSnakeDetailView depends on this and
	/// uses a clicked item's index to look up its mall row.
	/// </summary>
	private List<FragItem> listFragment = new List<FragItem>();
	private float fg1X;
	private float fg2X;

	private GameObject goConfirm;
	private GameObject goBuyChest;
	private GameObject goChest;
	private GameObject cameraSnake;
	private GameObject newProduct;
	private GameObject fragmentShop;
	private GameObject recharge;
	private GameObject vip;
	private GameObject buyAlready;
	private GameObject goChestLight;
	private GameObject goChestLightIn;
	private GameObject goChestLightOut;
	private GameObject snakeModel;
	private GameObject goVIPPanel;
	private GameObject goVIPBuyPanel;
	private GameObject goBought;
	private GameObject goRenew;
	private GameObject goDesc;
	private GameObject goLeftPoint;
	private GameObject goRightPoint;
	private GameObject goChestFx;
	private GameObject goChestLightFx;
	private GameObject goChestOpenFx;
	private Transform modelSceneBg;
	private Transform modelSceneBg1;
	private Transform costInfo;

	/// <summary>
	/// Hidden template objects. Init deactivates them, and each item class is constructed from one
	/// of them.
	/// </summary>
	private GameObject rewardItemClone;
	private GameObject skinItemClone;
	private GameObject rechargeItemClone;
	private GameObject confirmItemClone;
	private GameObject vipItemClone;

	private UILabel lblSkinBought;
	private GameObject goSkinEffect;
	private UILabel lblSkinEffect;
	private UILabel lblRestTime;
	private UILabel lblConfirmText;
	private UILabel lblChestTitle;

	public override string prefabName {
		get { return "MallView"; }
	}

	public override ViewLayer layerType {
		get { return ViewLayer.UI2; }
	}

	public override ViewType viewType {
		get { return ViewType.NormalView; }
	}

	public override bool isFullUI {
		get { return true; }
	}

	public override bool isNeedShowBg {
		get { return true; }
	}

	#region Action

	protected override void Init()
	{
		// Node lookups by name. Each lookup assumes the node exists in the prefab and dereferences
		// the result with no null check.
		goConfirm = FindTransform("GoConfirm").gameObject;
        goBuyChest = FindTransform("GoBuyChest").gameObject;
		goChest = FindTransform("GoChest").gameObject;
		cameraSnake = FindTransform("camera_snake").gameObject;
		newProduct = FindTransform("NewProduct").gameObject;
		fragmentShop = FindTransform("FragmentShop").gameObject;
		recharge = FindTransform("Recharge").gameObject;
		vip = FindTransform("VIP").gameObject;
		snakeModel = FindTransform("snakeSlot").gameObject;
		goVIPPanel = FindTransform("VIPPanel").gameObject;
		goVIPBuyPanel = FindTransform("VIPBuyPanel").gameObject;
		goBought = FindTransform("GoBought").gameObject;
		goRenew = FindTransform("GoRenew").gameObject;
		goDesc = FindTransform("GoDesc").gameObject;
		goLeftPoint = FindTransform("GoLeftPoint").gameObject;
		goRightPoint = FindTransform("GoRightPoint").gameObject;
		buyAlready = FindTransform("BuyAlready").gameObject;
		goChestLight = FindTransform("ChestLight").gameObject;
		goChestLightIn = FindTransform("ChestLightIn").gameObject;
		goChestLightOut = FindTransform("ChestLightOut").gameObject;
		goSkinEffect = FindTransform("SkinEffectBg").gameObject;
		modelSceneBg = FindTransform("ModelSceneBg");
		modelSceneBg1 = FindTransform("ModelSceneBg1");
		costInfo = FindTransform("CostInfo");
		goChestFx = FindTransform("GoChestFx").gameObject;
		goChestLightFx = FindTransform("ChestLightFx").gameObject;
		goChestOpenFx = FindTransform("ChestOpenFx").gameObject;
		// The chest-open effect starts hidden. Only UpdateChestOpenFx turns it on.
		goChestOpenFx.SetActive(false);

		rewardItemClone = FindTransform("ChestRewardItem").gameObject;
		skinItemClone = FindTransform("SkinFragItem").gameObject;
		rechargeItemClone = FindTransform("RechargeItem").gameObject;
		confirmItemClone = FindTransform("RewardItem").gameObject;
		vipItemClone = FindTransform("VIPItem").gameObject;

		m_spMyHead = FindComponent<UISprite>("HeadImg");
		m_texMyHead = FindComponent<UITexture>("HeadTex");
		m_spHeadGarland = FindComponent<UISprite>("MyHeadGarland");
		m_spGarlandEdge1 = FindComponent<UISprite>("MyGarlandEdge1");
		m_spGarlandEdge2 = FindComponent<UISprite>("MyGarlandEdge2");
		m_lblGarlandLevel = FindComponent<UILabel>("MyGarlandLevel");
		m_expDate = FindComponent<UILabel>("ExpDate");
		m_infoContent = FindComponent<UILabel>("InfoContent");
		m_vipItemDesc3 = FindComponent<UILabel>("ItemDesc3");
		m_vipBoughtTitle = FindComponent<UILabel>("BoughtTitle");
		m_vipBoughtTip = FindComponent<UILabel>("BoughtTip");
		m_vipContent = FindComponent<UILabel>("LblVIPContent");
		m_vipInfoBg = FindComponent<UISprite>("InfoBg");
		m_vipLblTime = FindComponent<UILabel>("LblTime");
		m_vipMark = FindComponent<UISprite>("vipMark");
		m_vipBoughtBg = FindComponent<UISprite>("ItemBoughtBg");
		goSlider = FindComponent<UISlider>("GoSlider");

		goConfirm.SetActive(false);
		rewardItemClone.SetActive(false);
		skinItemClone.SetActive(false);
		rechargeItemClone.SetActive(false);
		confirmItemClone.SetActive(false);
		vipItemClone.SetActive(false);

		fScrollView = FindComponent<UIScrollView>("SkinList");
		rScrollView = FindComponent<UIScrollView>("RechargeList");

		lblSkinBought = FindComponent<UILabel>("LblSkinBought");
		lblSkinEffect = FindComponent<UILabel>("LblSkinEffect");
		lblRestTime = FindComponent<UILabel>("LblRestTime");
		lblConfirmText = FindComponent<UILabel>("LblConfirmText");
		lblChestTitle = FindComponent<UILabel>("ChestTitle");
		glCount1 = FindComponent<UILabel>("GLCount1");
		glCount2 = FindComponent<UILabel>("GLCount2");
		glCount3 = FindComponent<UILabel>("GLCount3");
		fmCount1 = FindComponent<UILabel>("FMCount1");
		fmCount2 = FindComponent<UILabel>("FMCount2");
		glOverPrice = FindComponent<UILabel>("OverPrice");
		chestIcon = FindComponent<UISprite>("ChestIcon");
		chestIcon1 = FindComponent<UISprite>("ChestIcon1");

		tabNewProduct = FindComponent<Button>("BtnNewProduct");
		tabFragmentShop = FindComponent<Button>("BtnFragmentShop");
		tabRecharge = FindComponent<Button>("BtnRecharge");
		tabVIP = FindComponent<Button>("BtnVIP");
		btnGift = FindComponent<Button>("BtnGift");
		btnGoldLeaf = FindComponent<Button>("BtnGoldLeaf");
		btnFragment = FindComponent<Button>("BtnFragment");
		btnOpenChest = FindComponent<Button>("BtnOpenChest");
		btnGLRecharge = FindComponent<Button>("GLRecharge");
		btnGLRecharge1 = FindComponent<Button>("GLRecharge1");
		btnMonth = FindComponent<Button>("BtnMonth");
		btnQuarter = FindComponent<Button>("BtnQuarter");
		btnBuyMonth = FindComponent<Button>("BtnBuyMonth");
		btnBuyQuarter = FindComponent<Button>("BtnBuyQuarter");
		btnVIPBuy = FindComponent<Button>("BtnBuy");
		btnConfirmOK = FindComponent<Button>("BtnConfirmOK");
		btnBoughtOK = FindComponent<Button>("BtnBoughtOK");
		btnDesc = FindComponent<Button>("BtnDesc");
		btnDescOK = FindComponent<Button>("BtnDescOK");
		btnChestDesc = FindComponent<Button>("BtnChestDesc");
		renewMask = FindComponent<Button>("RenewMask");
		btnClose = FindComponent<Button>("BtnClose");

		// The month and quarter buttons in both the renew and buy panels get the same price text,
		// built from the global price parameters.
		lblConfirmText.text = TLanguage.GetContent(240790);
		btnGift.onClick = ClickBtnGift;
		btnGoldLeaf.onClick = ClickBtnGoldLeaf;
		btnFragment.onClick = ClickBtnFragment;
		btnOpenChest.onClick = ClickBtnOpenChest;
		btnGLRecharge.onClick = ClickOpenRecharge;
		btnGLRecharge1.onClick = ClickOpenRecharge;
		btnMonth.label.text = TLanguage.GetContent(240963, TGlobalParam.GetString("vip_month_price"));
        btnMonth.onClick = ClickBtnMonth;
		btnQuarter.label.text = TLanguage.GetContent(240964, TGlobalParam.GetString("vip_quarter_price"));
        btnQuarter.onClick = ClickBtnQuarter;
		btnBuyMonth.label.text = TLanguage.GetContent(240963, TGlobalParam.GetString("vip_month_price"));
		btnBuyMonth.onClick = ClickBuyMonth;
		btnBuyQuarter.label.text = TLanguage.GetContent(240964, TGlobalParam.GetString("vip_quarter_price"));
		btnBuyQuarter.onClick = ClickBuyQuarter;
		btnVIPBuy.onClick = ClickVIPBuy;
		btnConfirmOK.onClick = ClickBtnConfirm;
		btnBoughtOK.onClick = ClickBtnBought;
		btnDesc.onClick = ClickBtnDesc;
		btnDescOK.onClick = ClickBtnDescOK;
		renewMask.onClick = ClickRenewMask;
		btnClose.onClick = ClickBtnClose;
		btnChestDesc.onClick = ClickChestDesc;

		// Tab buttons are added in order 0 to 3, which matches the indices SetTab, InitView and
		// UpdateView switch on.
		tabList = new TabButtonList();
		tabList.AddButton(tabNewProduct);
		tabList.AddButton(tabFragmentShop);
		tabList.AddButton(tabRecharge);
		tabList.AddButton(tabVIP);
		tabList.SetOnSelectAction(SetTab);

		// Fills isInitView to exactly four entries, or resets existing entries to false if it is
		// already filled, so tab 0 to 3 indexing is always valid.
		for (int i = 0; i < 4; i++) {
			if (i < isInitView.Count) {
				isInitView[i] = false;
			} else {
				isInitView.Add(false);
			}
		}

		// The chest effects, chest icon and model slot are moved to the model layer so the model
		// camera, rather than the UI camera, draws them.
		UIUtils.SetLayer(goChestFx, ViewLayer.UIModel);
		UIUtils.SetLayer(goChestLightFx, ViewLayer.UIModel);
		UIUtils.SetLayer(goChestOpenFx, ViewLayer.UIModel);
		UIUtils.SetLayer(chestIcon.gameObject, ViewLayer.UIModel);
		UIUtils.SetLayer(snakeModel, ViewLayer.UIModel);

		// The model is created asynchronously. controller stays null until the callback runs, so
		// every use of controller checks for null first.
		Singleton<UISnakeManager>
			.Instance
			.CreateSnake
			(FindTransform("snakeSlot"),
		     ViewLayer.UIModel,
		     (UISnakeController con) => {
				this.controller = con;
			});

		EventDispatcher.AddEventListener<IView>(GameEvent.UI_OpenFullUI, OpenFullUI);
		EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, EnterTeam);
        // endPos maps the right marker through the UI camera to screen space, and then into world
        // space of the model camera. This lets the model's path end where the marker appears on
        // screen.
        startPos = Vector2.zero;
        endPos = cameraSnake.GetComponent<Camera>().ScreenToWorldPoint(World.cameraUI2.WorldToScreenPoint(goRightPoint.transform.position));
	}

    public override void OpenView(float duration = 0, Action callback = null) {
        // Opening is ignored entirely when World.IsOpenMall is false.
        if (!World.IsOpenMall()) return;
        base.OpenView(duration, callback);
    }

	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView();
		// Restores the last chosen tab from cached data first, then requests fresh mall info.
		SetTab(currentTab);
		SetChestLight(true);
		UpdateCameraFx(true);
		Singleton<MallModel>.Instance.GetMallInfo();
	}

	protected override void HanderBeforeCloseView()
	{
		base.HanderBeforeCloseView();
		// ClearView runs on every close, so the tab, the timer and the listeners are reset each
		// time, not only on Destory.
		ClearView();
	}

	public override void Destory()
	{
		base.Destory();
		// Clears the reward item lists so a rebuilt view creates fresh items instead of reusing
		// references to destroyed ones.
		isOpeningChest = false;
		confirmRewardItem = null;
		listVIPRewardItem.Clear();
		listRewardItem.Clear();
		listFragment.Clear();
		ClearView();
	}
	
	private void ClearView()
	{
		// Resetting to tab 0 before closing means the next open starts on the featured product.
		isInitSnake = false;
		TimerHeap.DelTimer(chestLightId);
		currentTab = 0;
		tabList.Select(currentTab);
		Singleton<MallGiftView>.Instance.CloseView();
		EventDispatcher.RemoveEventListener<IView>(GameEvent.UI_OpenFullUI, OpenFullUI);
		EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, EnterTeam);
	}

	public override void Update()
	{
		base.Update();
		// The offset grows by a fixed 1.3875 per frame, not per second. It wraps to 0 once it
		// passes FG_LEN. For example, at 100 the first tile sits at x=100 and the second at
		// 100-370+2 = -268, so the two tiles overlap by 2 units with no seam.
		fg1X += 1.3875f;
		if (fg1X > MallView.FG_LEN) {
			fg1X = 0;
		}
		modelSceneBg.localPosition = new Vector3(fg1X, 0, 0);
		modelSceneBg1.localPosition = new Vector3(fg1X - MallView.FG_LEN + 2f, 0, 0);
	}

	/// <summary>
	/// Hides the model camera and its effects when some other full-screen view opens. Opening this
	/// view itself is ignored by comparing prefab names.
	/// </summary>
	private void OpenFullUI(IView view)
	{
		if (!isOpened || cameraSnake == null) {
			return;
		}

		if (view.prefabName != prefabName) {
			UpdateCameraFx(false);
		}
	}

	private void EnterTeam(bool isInTeam)
	{
		if (!isOpened || !isLoaded) {
			return;
		}
		// While the chest confirm panel is open, the event is handled as a hide request, so the
		// model cannot reappear over the panel.
		if (goConfirm.activeInHierarchy) {
			isInTeam = true;
		}
		// Hiding always applies. Showing again, when isInTeam is false, only happens if this view
		// is the top view.
		if (isInTeam) {
			if (cameraSnake == null) {
				return;
			}
			UpdateCameraFx(!isInTeam);
		} else {
			if (ViewManager.IsTopView(this)) {
				if (cameraSnake == null) {
					return;
				}
				UpdateCameraFx(!isInTeam);
			}
		}
	}

	public void UpdateChestLightFx(bool isShow)
	{
		if (!isOpened || !isLoaded) {
			return;
		}

		goChestLightFx.SetActive(isShow);
	}

	public void UpdateChestOpenFx(bool isShow)
	{
		if (!isOpened || !isLoaded) {
			return;
		}

		// The flag is set whether isShow is true or false. It blocks further chest opens until
		// ClickBtnConfirm clears it.
		isOpeningChest = true;
		goChestOpenFx.SetActive(isShow);
	}

	private void UpdateCameraFx(bool isShow)
	{
		// The camera, the model, the chest icon and both chest effects are always switched
		// together.
		cameraSnake.SetActive(isShow);
		snakeModel.SetActive(isShow);
		NGUITools.SetActive(chestIcon, isShow);
		goChestLightFx.SetActive(isShow);
		goChestFx.SetActive(isShow);
	}

	private void OpenSnakeDetailView(GameObject go)
	{
		List<TMall> malls = TMall.GetMallData();

		// Finds the clicked item's index in listFragment and reads the mall row at the same index.
		// Types 1, 2, 3 and 5 open the detail view on the matching tab. Any other type does
		// nothing, but still ends the search.
		for (int i = 0; i < listFragment.Count; i++) {
			if (go == listFragment[i].transform.gameObject) {
				switch (TMall.GetData(malls[i].id).type) {
					case 1:
						Singleton<ChestModel>.Instance.OpenSnakeModelView(malls[i].id, ChestSTabType.Mall);
						break;
					case 2:
						Singleton<ChestModel>.Instance.OpenSnakeModelView(malls[i].id, ChestSTabType.SpeedFx);
						break;
					case 3:
						Singleton<ChestModel>.Instance.OpenSnakeModelView(malls[i].id, ChestSTabType.Light);
						break;
					case 5:
						Singleton<ChestModel>.Instance.OpenSnakeModelView(malls[i].id, ChestSTabType.Wings);
						break;
				}
				return;
			}
		}
	}

	#endregion

	#region Render

	private void InitView(int tab)
	{
		// Builds each tab's content once per isInitView reset. Later visits only go through
		// UpdateView.
		if (isInitView[tab]) {
			return;
		}
		isInitView[tab] = true;

		if (tab == 0) {
			lblSkinBought.text = TLanguage.GetContent(240774);
			btnOpenChest.label.text = TLanguage.GetContent(240775, TChestReward.GetCostByID(1).ToString());
		} else if (tab == 1) {
			// Marking the grid as built here keeps UpdateView from adding a second set of items on
			// the first visit to tab 1.
			isInitFrag = true;
			List<TMall> malls = TMall.GetMallData();
			for (int i = 0; i < malls.Count; i++) {
				FragItem item = new FragItem(skinItemClone);
				item.SetData(malls[i]);
				item.SetPosByIndex(i);
				item.GetButton().onClick = OpenSnakeDetailView;
				listFragment.Add(item);
			}
		} else if (tab == 2) {
			List<TRecharge> recharges = TRecharge.GetRechargeData();
			for (int i = 0; i < recharges.Count; i++) {
				// Recharge items are not stored. They are built once and never refreshed by this
				// class.
				RechargeItem item = new RechargeItem(rechargeItemClone);
				item.SetData(recharges[i]);
				item.SetPosByIndex(i);
			}
		} else if (tab == 3) {
			Singleton<MallModel>.Instance.GetVIPInfo();
			int vipRewardDataSum = TVIPReward.GetDataCount();
			// Always builds five items from reward rows 1 to 5, whatever the table's size.
			for (int i = 0; i < 5; i++) {
				VIPRewardItem item = new VIPRewardItem(vipItemClone);
				TVIPReward vipRewardData = TVIPReward.GetData(i + 1);
				item.SetData(vipRewardData);
				item.SetPosByIndex(i);
			}
		}
	}

	public void SetRechargeView()
	{
		// Passing null is fine because ClickOpenRecharge never reads its argument.
		ClickOpenRecharge(null);
	}

	public void ResetView()
	{
		// The next UpdateView rebuilds the featured product's labels and rewards from the newly
		// requested mall info.
		isInitSnake = false;
		Singleton<MallModel>.Instance.GetMallInfo();
	}

	public void UpdateLeafNumView()
	{
		if (!isOpened || !isLoaded) {
			return;
		}
		// Checks only glCount1 and assumes the other two labels were found along with it.
		if (glCount1 != null) {
			string str = World.myInfo.goldLeaves.ToString();
			glCount1.text = str;
			glCount2.text = str;
			glCount3.text = str;
		}
	}

	public void UpdateView()
	{
		if (!isOpened || !isLoaded) {
			return;
		}

		uint newProductID = Singleton<MallModel>.Instance.newProductID;
		uint goldLeaves = World.myInfo.goldLeaves;
		uint skinFragment = World.myInfo.skinFragment;
		List<uint> clothes = Singleton<MallModel>.Instance.clothes;

		// Tab 0: the ownership state of the product is refreshed on every call, but the product's
		// labels and rewards are built only while isInitSnake is false and a product id is set.
		if (currentTab == 0) {
			hasBought = clothes.Contains(newProductID);
			buyAlready.SetActive(hasBought);
			btnGoldLeaf.SetActive(!hasBought);
			btnFragment.SetActive(!hasBought);
			glCount1.text = goldLeaves.ToString();
			fmCount1.text = skinFragment.ToString();
            
			if (!isInitSnake && newProductID != 0) {
				isInitSnake = true;
                
				// The product's mall type chooses which table supplies tid. For type 1 the body
				// row is also kept in tdata, and its effect panel shows only when it has a length
				// or turn-angle bonus. Other types leave tid unchanged.
				switch (TMall.GetData((int)newProductID).type) {
					case 1:
						tdata = TPlayer.GetBodyByItemID(newProductID);
						goSkinEffect.SetActive(tdata.addLen > 0 || tdata.addTurnAngle > 0);
						tid = tdata.id;
						break;
					case 2:
						tid = TSpeedEffect.GetData((int)newProductID).id;
						goSkinEffect.SetActive(true);
						break;
					case 3:
						tid = TLight.GetData((int)newProductID).id;
						goSkinEffect.SetActive(true);
						break;
					case 5:
						tid = TWings.GetData((int)newProductID).id;
						goSkinEffect.SetActive(true);
						break;
				}
				// GetEffectStr reads tdata, so it must run after the switch above.
				lblSkinEffect.text = GetEffectStr();
				lblRestTime.text = GetRestTime();
				btnGoldLeaf.label.text = TLanguage.GetContent(240776, TMall.GetCostLeafByID(newProductID));
				btnFragment.label.text = TLanguage.GetContent(240777, TMall.GetCostFragByID(newProductID));
				glOverPrice.text = TMall.GetCostFragOverByID(newProductID).ToString();

				// Each reward string is "type,id". An id of 0 stands for the featured product
				// itself, so for example "2,0" becomes type 2 with itemID = newProductID. Existing
				// items are reused by index and new ones are made from the template.
				List<string> rewards = TChestReward.GetRewardsByID((uint)TMall.GetData((int)newProductID).chest_id);
				for (int i = 0; i < rewards.Count; i++) {
					string[] reward = rewards[i].Split(new char[] { ',' });
					ChestRewardItem item;
					if (i < listRewardItem.Count) {
						item = listRewardItem[i];
					} else {
						item = new ChestRewardItem(rewardItemClone);
					}
					int itemType = int.Parse(reward[0]);
					int itemID = int.Parse(reward[1]);
					if (itemID == 0) {
						itemID = (int)newProductID;
					}
					item.SetData(itemID, itemType);
					item.SetPosByIndex(i);
					listRewardItem.Add(item);
				}
			}

			// The model is refreshed on every tab 0 update once the controller exists and a
			// product is set.
			if (newProductID != 0 && controller != null) {
				Camera camera = cameraSnake.GetComponent<Camera>();
				OutLog.Important("============start:" + startPos.ToString() + ", end:" + endPos.ToString(), false);
				controller.UpdateModel((int)newProductID, startPos, endPos);
			}
		} else if (currentTab == 1) {
			// Only reached when the grid was not built by InitView. Existing items are refilled
			// and new ones are created and positioned.
			if (!isInitFrag) {
				isInitFrag = true;
				List<TMall> malls = TMall.GetMallData();
				for (int i = 0; i < malls.Count; i++) {
					FragItem item;
					if (i < listFragment.Count) {
						item = listFragment[i];
					} else {
						item = new FragItem(skinItemClone);
						item.SetPosByIndex(i);
						listFragment.Add(item);
					}
					item.SetData(malls[i]);
				}
			}
			fmCount2.text = skinFragment.ToString();
			// Items whose mall id is already in the owned clothes list are passed true, which
			// hides them.
			for (int i = 0; i < listFragment.Count; i++) {
				var item = listFragment[i];
				item.HideItem(clothes.Contains((uint)item.mallData.id));
			}
			fScrollView.ResetPosition();
		} else if (currentTab == 2) {
			glCount2.text = goldLeaves.ToString();
			rScrollView.ResetPosition();

		} else if (currentTab == 3) {
			uint gold = World.myInfo.goldLeaves;
			glCount3.text = gold.ToString();
			UpdateNoticeMark();
			Singleton<MallModel>.Instance.GetVIPInfo();
		}

		// Any tab other than the featured product hides the model.
		if (currentTab != 0 && controller != null) {
			controller.Hide();
		}
		NGUITools.SetActive(m_vipMark, Singleton<MallModel>.Instance.isShowNoticeMark);
	}

	public void UpdateVipView()
	{
		if (!isOpened || !isLoaded) {
			return;
		}
		uint gold = World.myInfo.goldLeaves;
		glCount3.text = gold.ToString();
		// Any nonzero VIP type shows the member panel. Zero shows the buy panel.
		bool vipType = World.myInfo.VIPType != 0;
		goVIPPanel.SetActive(vipType);
		goVIPBuyPanel.SetActive(!vipType);
		if (vipType) {
			m_expDate.text = Singleton<MallModel>.Instance.GetTimeStrByTick(Singleton<MallModel>.Instance.VIPEndTick);
			m_vipLblTime.text = Singleton<MallModel>.Instance.GetRemainHour(Singleton<MallModel>.Instance.VIPChestTick);
			m_infoContent.text = TLanguage.GetContent(240953, World.myInfo.VIPId.ToString());
			// If no level row matches the player's VIP level, the row whose id equals the count of
			// level ids is used instead.
			m_vipItemDesc3.text = TLanguage.GetContent(240954, (TVIPLevel.GetData((int)World.myInfo.VIPLevel) ?? TVIPLevel.GetData(TVIPLevel.GetIdList().Count)).focus_limit);

			// Type 2 gets one background and text color. Every other nonzero type gets the other.
			if (World.myInfo.VIPType == 2) {
				m_vipInfoBg.spriteName = "panel-jika";
				m_infoContent.color = new UnityEngine.Color(0.7686275f, 0.5058824f, 0.20784314f);
			} else {
				m_vipInfoBg.spriteName = "panel-yueka";
				m_infoContent.color = new UnityEngine.Color(0.5411765f, 0.54901963f, 0.6f);
			}

			float progress = TVIPLevel.GetExpRate(Singleton<MallModel>.Instance.VIPExp);
			goSlider.label.text = TVIPLevel.GetExpStr(Singleton<MallModel>.Instance.VIPExp);
			goSlider.value = progress;

			String url = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
			if (string.IsNullOrEmpty(url)) {
				m_texMyHead.mainTexture = null;
			} else {
				// The head texture loads asynchronously and is assigned in the callback. An empty
				// URL clears the texture.
				AssetManager.Instance.LoadHead(url,
				                               (UnityEngine.Object obj) => {
					Texture2D tex = obj as Texture2D;
					m_texMyHead.mainTexture = tex;
				});
			}
			int garlandID = 0;
			// The garland comes from reward row 4 for type 1 and from row 5 otherwise. Its id also
			// selects the two edge sprites.
			if (World.myInfo.VIPType == 1) {
				garlandID = TVIPReward.GetData(4).type;
			} else {
				garlandID = TVIPReward.GetData(5).type;
			}
			m_spHeadGarland.spriteName = TGarland.GetGarlandByID((uint)garlandID);
			m_spGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID((uint)garlandID, 0);
			m_spGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID((uint)garlandID, 1);
			m_lblGarlandLevel.text = World.myInfo.VIPLevel.ToString();
		}
	}

	public void UpdateBoughtView(Com.Net.BuyMemberResponseMsg_1517 msg)
	{
		// Member type 0 only shows a prompt with the recharge amount, and on confirm VIP info is
		// requested again. Other types show the bought panel, but only when sc_result is 0.
		if (msg.sc_member_type == 0) {
			Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240958, msg.sc_recharge_num), ConfirmBtnType.Sure,
			                                         () => {
				Singleton<MallModel>.Instance.GetVIPInfo();
			}, true);
		} else {
			bool active = msg.sc_result == 0;
			goBought.SetActive(active);
			if (!active) {
				return;
			}
			SetModelCamera(false);
			// An sc_op of 1 selects one title. Any other value selects the alternative.
			if (msg.sc_op == 1) {
				m_vipBoughtTitle.text = TLanguage.GetContent(240955);
			} else {
				m_vipBoughtTitle.text = TLanguage.GetContent(240956);
			}
			m_vipBoughtTip.text = Singleton<MallModel>.Instance.GetTimeStrByTick(msg.sc_member_tick);
			if (msg.sc_member_type == 1) {
				m_vipBoughtBg.spriteName = "panel-yueka";
				m_vipContent.color = new UnityEngine.Color(0.5411765f, 0.54901963f, 0.6f);
				m_vipContent.text = TLanguage.GetContent(240953, msg.sc_member_id);
			} else if (msg.sc_member_type == 2) {
				m_vipBoughtBg.spriteName = "panel-jika";
				m_vipContent.color = new UnityEngine.Color(0.7686275f, 0.5058824f, 0.20784314f);
				m_vipContent.text = TLanguage.GetContent(240953, msg.sc_member_id);
			}
			// Stored so that closing the bought panel through ClickBtnBought can show a second
			// prompt with this amount.
			VIPChargeAmount = msg.sc_recharge_num;
		}
	}

	public void UpdateNoticeMark()
	{
		// The prompt shows once per set flag. The flag is cleared right after, so later calls only
		// update the mark.
		bool active = Singleton<MallModel>.Instance.isShowNoticeMark;
		NGUITools.SetActive(m_vipMark, active);
		if (active) {
			Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240957), ConfirmBtnType.Sure, null, true);
			if (Singleton<LoginView>.Instance.isOpened) {
				Singleton<LoginView>.Instance.UpdateMallMark(false);
			}
			Singleton<MallModel>.Instance.isShowNoticeMark = false;
		}
	}

	public void ShowConfirmView(uint type = 0, uint itemNum = 0)
	{
		if (!isOpened || !isLoaded) {
			return;
		}

		// Type 0 shows the buy-chest panel. Types 1 to 3 show the opened chest with one reward
		// item, which is created on first use and then reused.
		SetModelCamera(false);
		SetChestIcon(true);
		if (type == 1 || type == 2 || type == 3) {
			if (confirmRewardItem == null) {
				confirmRewardItem = new ChestRewardItem(confirmItemClone);
				confirmRewardItem.SetActive(true);
			}
			confirmRewardItem.SetData((int)itemNum, (int)type);
		}

		if (type == 1 || type == 2) {
			lblChestTitle.text = TLanguage.GetContent(240791);
		} else if (type == 3) {
			lblChestTitle.text = TLanguage.GetContent(240792);
		} else {
			// Types outside 1 to 3 get an empty title.
			lblChestTitle.text = "";
		}
		goBuyChest.SetActive(type == 0);
		goChest.SetActive(type == 1 || type == 2 || type == 3);
		// UpdateCameraFx turns goChestFx off, so the chest effect is switched back on afterwards
		// for types 1 and 3 only.
		UpdateCameraFx(false);
		goChestOpenFx.SetActive(false);
		goConfirm.SetActive(true);
		goChestFx.SetActive(type == 1 || type == 3);
	}

	#endregion

	#region Method

	private string GetEffectStr()
	{
		string str = "";
		int newId = (int)Singleton<MallModel>.Instance.newProductID;
		int newType = Singleton<MallModel>.Instance.newProductType;
		// Type 1 joins the length and turn-angle texts with a comma, including each only when it
		// is greater than 0. Types 2, 3 and 5 use the name from their own table. Other types
		// return an empty string.
		if (newType == 1) {
			if (tdata.addLen > 0) {
				str += TLanguage.GetContent(240778, tdata.addLen);
			}
			if (tdata.addTurnAngle > 0) {
				if (!String.IsNullOrEmpty(str)) {
					str += ",";
				}
				str += TLanguage.GetContent(240779, tdata.addTurnAngle);
			}
		} else if (newType == 2) {
			str = TSpeedEffect.GetData(newId).name;
		} else if (newType == 3) {
			str = TLight.GetData(newId).name;
		} else if (newType == 5) {
			str = TWings.GetData(newId).name;
		}
		return str;
	}
	
	private string GetRestTime()
	{
		DateTime startTime = Singleton<PromotionModel>.Instance.defaulTime;
		DateTime endTime = TMall.GetEndTimeByID(Singleton<MallModel>.Instance.newProductID);
		// Remaining seconds are the product's end time minus the default start time, minus the
		// server tick scaled down by 1000. For example, 90000 seconds gives 1 day. Exactly 3600
		// seconds is not greater than an hour, so it shows as 60 minutes. Zero or below shows the
		// expired text.
		int time = (int)((endTime - startTime).TotalSeconds - (World.serverTick / 1000));
		String timeStr = "";
        if (time > 60 * 60 * 24) {
            //1天
            timeStr = TLanguage.GetContent(240786, time / (60 * 60 * 24));
        } else if (time > 60 * 60) {
            //1小时
            timeStr = TLanguage.GetContent(240787, time / (60 * 60));
        } else if (time > 0){
            timeStr = TLanguage.GetContent(240788, time / 60);
        } else {
			timeStr = TLanguage.GetContent(240789);
		}
		return timeStr;
	}

	private void SetChestIcon(bool isOpen)
	{
		if (!isOpen) {
			chestIcon.spriteName = "icon-chongzhishangchengbaoxiang1";
			chestIcon1.spriteName = "icon-chongzhishangchengbaoxiang1";
		} else {
			chestIcon.spriteName = "icon-chongzhishangchengbaoxiang2";
			chestIcon1.spriteName = "icon-chongzhishangchengbaoxiang2";
		}
	}

	public void SetModelCamera(bool isActive)
	{
		if (cameraSnake == null) {
			return;
		}
		UpdateCameraFx(isActive);
	}

	private void SetChestLight(bool isOpen)
	{
		// Deletes any existing timer first so repeated opens do not stack timers. Each time the
		// timer fires, the light turns by 0.5 degrees about z.
		TimerHeap.DelTimer(chestLightId);
		chestLightId = TimerHeap.AddTimer(0, 30, () => {
			goChestLight.transform.Rotate(new Vector3(0, 0, 0.5f));
		});
	}

    private void SetTab(int tab) {
        currentTab = tab;

        GameObject costObg;
        // Shows only the child named "CostInfo" followed by the tab index, for indices 0 to 3.
        for (int i = 0; i < 4; i++) {
            costObg = costInfo.FindChild("CostInfo" + i).gameObject;
            costObg.SetActive(tab == i);
        }

		newProduct.SetActive(tab == 0);
		fragmentShop.SetActive(tab == 1);
		recharge.SetActive(tab == 2);
		vip.SetActive(tab == 3);
		// Panels are switched before InitView and UpdateView, so those calls work on the visible
		// tab.
		InitView(tab);
		UpdateView();
	}
		
	#endregion

	#region Click

	private void ClickBtnGift(GameObject go)
	{
		SetModelCamera(false);
		Singleton<MallGiftView>.Instance.OpenView();
	}

	private void ClickBtnGoldLeaf(GameObject go)
	{
		// Returns only when tdata and tid are both unset. BuyClothes gets pay mode 2 here and pay
		// mode 1 in ClickBtnFragment.
		if (tdata == null && tid == 0) {
			OutLog.Error(null, "ClickBtnGoldLeaf:tdata=null");
			return;
		}
		SetModelCamera(false);
		Singleton<MallModel>.Instance.BuyClothes((uint)tid, 2);
	}
	
	private void ClickBtnFragment(GameObject go)
	{
		if (tdata == null && tid == 0) {
			OutLog.Error(null, "ClickBtnFragment:tdata=null");
			return;
		}
		SetModelCamera(false);
		Singleton<MallModel>.Instance.BuyClothes((uint)tid, 1);
	}

	private void ClickBtnOpenChest(GameObject go)
	{
		// Stops a second open request while the result of the first is still on screen.
		if (isOpeningChest) {
			return;
		}

		SetModelCamera(false);
        Singleton<MallModel>.Instance.OpenChest();
	}

	private void ClickOpenRecharge(GameObject go)
	{
		if (!isOpened || !isLoaded) {
			return;
		}

		// Selecting through the tab list also updates the button state. Its select action was set
		// to SetTab in Init.
		tabList.Select(2);
	}

    /// <summary>
    /// The month and quarter buttons use recharge rows 8 and 9. These variants also close the renew
    /// panel first.
    /// </summary>
    private void ClickBtnMonth(GameObject go) {
        goRenew.SetActive(false);
        Singleton<MallModel>.Instance.CheckRecharge(TRecharge.GetData(8), 2);
    }

    private void ClickBtnQuarter(GameObject go) {
        goRenew.SetActive(false);
        Singleton<MallModel>.Instance.CheckRecharge(TRecharge.GetData(9), 2);
    }

    private void ClickBuyMonth(GameObject go) {
        Singleton<MallModel>.Instance.CheckRecharge(TRecharge.GetData(8), 2);
    }

    private void ClickBuyQuarter(GameObject go) {
        Singleton<MallModel>.Instance.CheckRecharge(TRecharge.GetData(9), 2);
    }

	private void ClickVIPBuy(GameObject go)
	{
		goRenew.SetActive(true);
	}

	private void ClickBtnConfirm(GameObject go)
	{
		// Closing the chest result clears the opening flag, brings the model back and sets both
		// chest icons to the first sprite.
		isOpeningChest = false;
		goConfirm.SetActive(false);
		SetModelCamera(true);
		SetChestIcon(false);
	}

	private void ClickBtnBought(GameObject go)
	{
		Singleton<WaitingView>.Instance.OpenView();
		Singleton<MallModel>.Instance.GetVIPInfo();
		goBought.SetActive(false);
		// A purchase that recorded an amount gets a follow-up prompt. Only its callback brings the
		// model back and resets the amount.
		if (VIPChargeAmount != 0) {
			Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240966, VIPChargeAmount), ConfirmBtnType.Ok,
			                                         () => {
				SetModelCamera(true);
				VIPChargeAmount = 0;
			}, true);
		}
	}

	private void ClickBtnDesc(GameObject go)
	{
		goDesc.SetActive(true);
	}

	private void ClickBtnDescOK(GameObject go)
	{
		goDesc.SetActive(false);
	}
	
	private void ClickRenewMask(GameObject go)
	{
		goRenew.SetActive(false);
	}

	private void ClickChestDesc(GameObject go)
	{
		Singleton<CommonDescView>.Instance.ShowDescView(241263, 241264);
	}

	private void ClickBtnClose(GameObject go)
	{
		CloseView(0);
	}

	public override void CloseView(float duration = 0)
	{
		base.CloseView(duration);
		// The model is hidden as well, since it is driven by the controller and not only by the
		// panel.
		if (controller != null) {
			controller.Hide();
		}
	}

	#endregion

	#region Tab

	TabButtonList tabList;
		
	Button tabNewProduct;
	Button tabFragmentShop;
	Button tabRecharge;
	Button tabVIP;

	#endregion

	Button btnGift;

	#region Content

	Button btnGoldLeaf;
	Button btnFragment;
	Button btnOpenChest;
	Button btnGLRecharge;
	Button btnGLRecharge1;
	UILabel glCount1;
	/// <summary>
	/// Set asynchronously by the snake creation callback in Init, and null until that callback
	/// runs.
	/// </summary>
	UISnakeController controller;
	
	#endregion

	#region FragmentShop

	UILabel fmCount1;
	UILabel fmCount2;
	UIScrollView fScrollView;

	#endregion

	#region Recharge
	//* Recharge      : 充值

	UILabel glCount2;
	UIScrollView rScrollView;

	#endregion

	#region VIP
	//* VIP          : VIP

	Button btnMonth;
	Button btnQuarter;
	Button btnBuyMonth;
	Button btnBuyQuarter;
	Button btnVIPBuy;
	Button btnConfirmOK;
	Button btnBoughtOK;
	Button btnDesc;
	Button btnDescOK;
	Button btnChestDesc;
	Button renewMask;
	Button btnClose;
	UILabel glCount3;
	UILabel glOverPrice;

	#endregion

	#region Confirm

	/// <summary>
	/// Created on the first chest result and reused after that. Destory sets it back to null.
	/// </summary>
	ChestRewardItem confirmRewardItem;

	#endregion

	#region Chest

	UISprite chestIcon;
	UISprite chestIcon1;
	UISprite m_spHeadGarland;
	UISprite m_spGarlandEdge1;
	UISprite m_spGarlandEdge2;
	UILabel m_lblGarlandLevel;
	UISprite m_spMyHead;
	UITexture m_texMyHead;
	UILabel m_expDate;
	UILabel m_infoContent;
	UILabel m_vipItemDesc3;
	UILabel m_vipBoughtTitle;
	UILabel m_vipBoughtTip;
	UILabel m_vipContent;
	UISprite m_vipInfoBg;
	UILabel m_vipLblTime;
	UISprite m_vipMark;
	UISlider goSlider;
	UISprite m_vipBoughtBg;

	#endregion
}
