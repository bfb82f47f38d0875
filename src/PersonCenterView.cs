/*
 * Shows and edits the local player's personal page. Init looks up widgets by their prefab node
 * names, attaches click handlers, sets localized texts, chooses which buttons appear from platform
 * and build checks, and lays out the utility buttons in a grid. HanderAfterOpenView runs on each
 * open: it fills the page from PersonCenterModule's myPcData and requests friend and VIP-name
 * data. Edits (name, name colour, gender, location, constellation, signature, like) are sent as
 * requests to PersonCenterModule or PersonCenterControl. The public Update methods only re-read
 * current module state, so they can be called again whenever that state changes. All six popups
 * share one mask button, and Destory clears the per-build lists and flags so the next Init starts
 * from empty.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using Com.SDK;
using DORVOZA.Common;

public class PersonCenterView : BaseView<PersonCenterView>
{
	/// <summary>
	/// Full-page mask shared by every popup: each Show method toggles it together with its own
	/// panel, and clicking it closes all six popups at once.
	/// </summary>
	private Button m_btnMask;
	private Button m_btnMyHead;
	private Button m_btnTakePhoto;
	private Button m_btnSelect;
	private Button m_btnDelete;
	private Button m_btnShare;
	private Button m_btnCenter;
	private Button m_btnService;
	private Button m_btnExchange;
	private Button m_btnBindPhone;
	private Button m_btnUnBindPhone;
	private Button m_btnBeautySignUp;
	private Button m_btnSex;
	private Button m_btnLocation;
	private Button m_btnMyStar;
	private Button m_btnLikeStar; 
	private Button m_btnFans;
	private Button m_btnFocus;
	private Button m_btnGradeDetail;
	private Button m_btnDeFriend;
	private Button m_btnMessage;
	private Button m_btnLikeView;
	private Button m_btnLike;
	private Button m_btnGift;
	private Button m_btnHonesty;
	private Button m_btnAchieve;
	/// <summary>
	/// Twelve constellation buttons, BtnStar0 to BtnStar11, filled in Init. List index i always
	/// matches the name suffix i, and ClickbtnStarSelect turns index i into constellation id i + 1.
	/// </summary>
	private List<Button> m_listStarBtns = new List<Button>();
	private GameObject m_goTakeBtns;
	private UIInput  m_inputDesc;
	private UISprite m_spHeadGarland;
	private UISprite m_spGarlandEdge1;
	private UISprite m_spGarlandEdge2;
	private UITexture m_texMyHead;
	private UILabel  m_lblHeadTip;
	private UILabel  m_lblAccount;
	private UILabel  m_lblRankLv;
	private UILabel  m_lblLongest;
	private UILabel m_lblFreeLongest;
	private UISprite m_spRankIcon;
	private UILabel m_lblPersonName;
	private Button m_btnFamily;
	private UILabel m_lblFamilyText;
	private UISprite m_spFamilyFlag;
	private UILabel m_lblFamilyNull;
	private GameObject m_goEditName;
	private GameObject m_goEditNameColor;
	private Button m_btnEditNameDo;
	/// <summary>
	/// Guards UpdateColorView so the colour items are cloned only once per Init/Destory cycle.
	/// Destory resets it and clears listColorItem at the same time, so both always stay in step.
	/// </summary>
	private bool isInitColorView = false;
	private Button m_btnFlower;
	private UISprite m_flowerMark;
	private UISprite m_bindMark;
	private UIInput m_inputName;
	private Button m_btnEditName;
	private Button m_btnEditNameColor;
	/// <summary>
	/// Colour index currently applied. It is 1-based into TNameColor, and 0 is what cancel sends.
	/// It is loaded from vipNameInfo the first time the colour panel is built.
	/// </summary>
	private byte m_colorIdx = 0;
	/// <summary>
	/// Colour picked in the panel but not yet confirmed. ClickNameColorSure copies it into
	/// m_colorIdx only when it is non-zero.
	/// </summary>
	private byte m_curColorIdx = 0;
	private GameObject m_goSexSelect;
	private GameObject m_goStarSelect;
	private GameObject m_goLocationSelect;
	private Button m_btnBoy;
	private Button m_btnGirl;
	private Button m_btnNowLocation;
	private Button m_btnUnknow;
	private UISprite m_spGender;
	private UILabel  m_lblLocation;
	private UILabel m_lblMyStar;
	private UILabel m_lblLoveStar;
	private UILabel m_lblFocus;
	private UILabel  m_lblFans;
	private UILabel m_lblDeFriend;
	private UILabel m_lblMessage;
	private UILabel m_lblLikeNum;
	private UILabel m_lblHonesty;
	private UILabel m_lblAchieve;
	private GameObject m_goNewMessageMark;
	private GameObject m_goNewLikeMark;
	private TweenScale m_twsLikePlay;
	private List<NameColorItem> listColorItem = new List<NameColorItem>();
    /// <summary>
    /// Head URL for which a load was last started. UpdateMyHead skips reloading while the URL is
    /// unchanged. Destory resets it, so a rebuilt view loads the image again.
    /// </summary>
    private string m_strTmpHeadUrl = "";
	private UILabel m_lblGiftNum;
	private GameObject m_goPCView;
	private Button m_btnPc;
	private Button m_btnGame;
	private Button m_btnHonor;
	private Button m_btnPhoto;
	private Button m_btnSwitch;
	private TwoStatusTabBtnList m_tblTab;
	private GameObject m_colorItemClone;
	private UISprite m_vipLevelBg;
	private UILabel m_vipLevel;
	private UILabel m_vipColorName;
	private UILabel m_colorTitleName;
	private Button m_btnColorSure;
	private Button m_btnColorCancel;
	private Button m_colorMask;
	
	/// <summary>
	/// 1 edits the player's own constellation and 2 the liked one. The value is passed as the first
	/// argument of SetConstellationReq.
	/// </summary>
	private int m_curStarSelect = 1;											// 当前选择位置

	/// <summary>
	/// True while the like animation plays. ClickbtnLike ignores clicks until the timer callback
	/// clears it.
	/// </summary>
	private bool likeCd = false;
	/// <summary>
	/// Id of the pending like-animation timer. It holds uint.MaxValue until UpdateLikeStatus stores
	/// a real id, and it is passed to DelTimer before a new timer is added and again in Destory.
	/// </summary>
	private uint likeTimer = uint.MaxValue;
	
	/// <summary>
	/// Utility buttons in grid order for UpdateButtonPos. Only those active in the hierarchy take a
	/// slot.
	/// </summary>
	private List<Button> buttonList = new List<Button>();

	/// <summary>
	/// Grid used by UpdateButtonPos: three columns 220 apart starting at x = -220, and rows 80
	/// apart starting at y = 0.
	/// </summary>
	private float START_X = -220f;
	private float START_Y = 0f;
	private float WID = 220f;
	private float HIG = 80f;

	public override string prefabName
    {
        get { return "PersonCenterView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

	public override bool isNeedShowBg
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
	
    /// <summary>
    /// Every widget is found by its node name in the prefab, so renaming a node breaks the matching
    /// lookup. Most handlers are added with +=. Those assigned with = replace any handler already
    /// on the button.
    /// </summary>
    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;

        m_goPCView = FindTransform("GoPCView").gameObject;

        m_tblTab = FindComponent<TwoStatusTabBtnList>("MypcTab");

        m_btnPc = FindComponent<Button>("BtnPc");
        m_btnPc.onClick = OnClickPc;
        m_btnPc.label.text = TLanguage.GetContent(240191);
        m_btnGame = FindComponent<Button>("BtnGame");
        m_btnGame.onClick = OnClickGame;
        m_btnGame.label.text = TLanguage.GetContent(240192);
        m_btnHonor = FindComponent<Button>("BtnHonor");
        m_btnHonor.onClick = OnClickHonor;
        m_btnHonor.label.text = TLanguage.GetContent(240193);
        m_btnPhoto = FindComponent<Button>("BtnPhoto");
        // The Photo tab reuses the head-image handler, so both open the same Photo tab.
        m_btnPhoto.onClick = ClickbtnMyHead;
        m_btnPhoto.label.text = TLanguage.GetContent(240194);
        m_btnSwitch = FindComponent<Button>("BtnSwitch");
        m_btnSwitch.onClick = ClickbtnSwitch;
        // The account-switch button is shown only for the two raw platform ids checked here.
        m_btnSwitch.SetActive(SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399 || SDKManager.fnRawPlatformId == SDKConst.PLATFORM_YYB2);
        m_btnMask = FindComponent<Button>("PCViewMask");
        m_btnMask.onClick = ClickMask;

        m_btnMyHead = FindComponent<Button>("GoMyHead");
        m_btnMyHead.onClick += ClickbtnMyHead;
        m_btnTakePhoto = FindComponent<Button>("BtnTakePhoto");
        m_btnTakePhoto.onClick += ClickbtnTakePhoto;
        m_btnSelect = FindComponent<Button>("BtnSelect");
        m_btnSelect.onClick += ClickbtnSelect;
        m_btnDelete = FindComponent<Button>("BtnDelete");
        m_btnDelete.onClick += ClickbtnDelete;

        m_btnShare = FindComponent<Button>("BtnShare");

        m_btnFlower = FindComponent<Button>("BtnPlant");
        m_flowerMark = FindComponent<UISprite>("PlantMark");
        m_bindMark = FindComponent<UISprite>("BindMark");
        m_btnFlower.onClick = ClickbtnFlower;
        // The plant button and its mark are hidden in the DJ build. UpdatePlantMark later narrows
        // the mark further by plantVer.
        m_btnFlower.SetActive(!World.IsDJVersion());
        NGUITools.SetActive(m_flowerMark, !World.IsDJVersion());

        // CheckIOSEnable first forces the share button visible unless the iOS review setting is
        // on. Off iOS, the share-channel check may then hide it again, so these two steps must
        // stay in this order.
        CheckIOSEnable(m_btnShare);
        if (!World.isIosPhone)
        {
            m_btnShare.SetActive(!SDKManager.IsNeedHideShareChannel());
        }
        m_btnShare.onClick += ClickbtnShare;        
        m_btnShare.label.text = TLanguage.GetContent(240030);
        m_btnCenter = FindComponent<Button>("BtnCenter");
        m_btnCenter.onClick += ClickbtnCenter;
        m_btnCenter.label.text = TLanguage.GetContent(230013);
        m_btnService = FindComponent<Button>("BtnService");
        m_btnService.onClick += ClickbtnService;
        m_btnService.label.text = TLanguage.GetContent(240088);

        // The user-center button is always hidden here. It stays in buttonList but takes no grid
        // slot, because UpdateButtonPos skips inactive buttons.
        m_btnCenter.SetActive(false);
        // The service button is shown in three cases: one specific raw platform id; IsYYBPlatform
        // with share channels not hidden; or an iOS phone with iosVerify off.
        m_btnService.SetActive(((SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM) || ((SDKManager.IsYYBPlatform()) && !SDKManager.IsNeedHideShareChannel())) || (World.isIosPhone && !World.cfg.iosVerify));
        m_btnExchange = FindComponent<Button>("BtnExchange");
        CheckIOSEnable(m_btnExchange);
        m_btnExchange.onClick += ClickbtnExchange;
        m_btnExchange.label.text = TLanguage.GetContent(240096);

        m_btnBindPhone = FindComponent<Button>("BtnBindPhone");
        m_btnBindPhone.onClick += ClickbtnBindPhone;
        m_btnBindPhone.label.text = TLanguage.GetContent(240240);
        // The bind-phone button is always shown on iOS. Elsewhere it is shown only for one raw
        // platform id, and only while share channels are not hidden.
        if (!World.isIosPhone) {
            m_btnBindPhone.SetActive(SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM && !SDKManager.IsNeedHideShareChannel());
        } else m_btnBindPhone.SetActive(true);

        m_btnUnBindPhone = FindComponent<Button>("BtnUnBindPhone");
        m_btnUnBindPhone.onClick = ClickbtnUnBindPhone;
        // The unbind button is shown for server types 7 and 10, and for server type 6 only on an
        // iOS phone.
        m_btnUnBindPhone.SetActive((World.isIosPhone && AppStart.ServerType == 6) || AppStart.ServerType == 7 || AppStart.ServerType == 10);

        m_btnBeautySignUp = FindComponent<Button>("BtnBeautySignUp");
        m_btnBeautySignUp.onClick = ClickbtnBeautySignUp;
        m_btnBeautySignUp.SetActive(BeautyModel.Instance.IsBeautyOpen());


        m_btnGradeDetail = FindComponent<Button>("BtnGradeDetail");
        m_btnGradeDetail.onClick += ClickbtnGradeDetail;
        m_btnGradeDetail.label.text = TLanguage.GetContent(240231);
        m_btnSex = FindComponent<Button>("GoSex");
        m_btnSex.onClick += ClickbtnSex;
        m_btnSex.label.text = TLanguage.GetContent(240116);

        m_btnLocation = FindComponent<Button>("GoLocation");
        m_btnLocation.onClick += ClickbtnLocation;
        m_btnLocation.label.text = TLanguage.GetContent(240117);
        m_btnMyStar = FindComponent<Button>("GoMyStar");
        m_btnMyStar.onClick += ClickbtnMyStar;
        m_btnMyStar.label.text = TLanguage.GetContent(240119);
        m_btnLikeStar = FindComponent<Button>("GoLikeStar");
        m_btnLikeStar.onClick += ClickbtnLikeStar;
        m_btnLikeStar.label.text = TLanguage.GetContent(240133);
       
		m_btnFans = FindComponent<Button>("GoFans");
		m_btnFans.onClick += ClickbtnFans;
		m_btnFans.label.text = TLanguage.GetContent(240141);
		m_btnFocus = FindComponent<Button>("GoFocus");
		m_btnFocus.onClick += ClickbtnFocus;
		m_btnFocus.label.text = TLanguage.GetContent(240142);
		m_btnDeFriend = FindComponent<Button>("GoDeFriend");
		m_btnDeFriend.onClick += ClickbtnDeFriend;
		m_btnDeFriend.label.text = TLanguage.GetContent(240515);
		m_btnMessage = FindComponent<Button>("GoMessage");
		m_btnMessage.onClick += ClickbtnMessage;
		m_btnMessage.label.text = TLanguage.GetContent(240516);
		m_btnLikeView = FindComponent<Button>("BtnLikeView");
		m_btnLikeView.onClick += ClickbtnLikeView;
		m_btnLikeView.label.text = TLanguage.GetContent(240517);
		m_btnLike = FindComponent<Button>("BtnLike");
		m_btnLike.onClick += ClickbtnLike;
		m_btnGift = FindComponent<Button>("GoGift");
		m_btnGift.onClick += ClickbtnGift;
		m_btnGift.label.text = TLanguage.GetContent(240811);
		m_btnHonesty = FindComponent<Button>("GoHonesty");
		m_btnHonesty.onClick += ClickbtnHonesty;
		m_btnHonesty.label.text = TLanguage.GetContent(240994);
        m_btnAchieve = FindComponent<Button>("GoAchievement");
        m_btnAchieve.onClick = ClickbtnAchieve;
        m_btnAchieve.label.text = "成就";

       
		// Button i gets text 240120 + i, so BtnStar0 gets 240120 and BtnStar11 gets 240131.
		// UpdateConstellation relies on this offset when it shows a stored id.
		int i = 0;
		while (i < 12)
		{
			m_listStarBtns.Add(FindComponent<Button>("BtnStar" + i));
			m_listStarBtns[i].onClick = ClickbtnStarSelect;
			m_listStarBtns[i].label.text = TLanguage.GetContent(240120 + i);
			i++;
		}
		
		m_goSexSelect = FindTransform("GoSexSelect").gameObject;
		m_goStarSelect = FindTransform("GoStarSelect").gameObject;
 		m_goLocationSelect = FindTransform("GoLocationSelect").gameObject;
 
		m_btnBoy = FindComponent<Button>("BtnBoy");
		m_btnBoy.onClick = ClickBoy;
		m_btnGirl = FindComponent<Button>("BtnGirl");
		m_btnGirl.onClick = ClickGirl;
		m_btnNowLocation = FindComponent<Button>("BtnNow");
		m_btnNowLocation.onClick = ClickNowLocation;
		// The current-location button shows gpsLocation as it is at Init. Nothing in this class
		// refreshes that text later.
		m_btnNowLocation.label.text = Singleton<PersonCenterModule>.Instance.gpsLocation;
		m_btnUnknow = FindComponent<Button>("BtnUnKnow");
		m_btnUnknow.onClick = ClickUnknowLocation;
		m_btnUnknow.label.text = TLanguage.GetContent(240118);
		m_spGender = FindComponent<UISprite>("ImgSexIcon");
		m_lblLocation = FindComponent<UILabel>("LblLocation");	
		m_lblMyStar = FindComponent<UILabel>("LblMyStar");
		m_lblLoveStar = FindComponent<UILabel>("LblLikeStar");
		m_lblFocus = FindComponent<UILabel>("LblFocus");
 		m_lblFans = FindComponent<UILabel>("LblFansCount");
		m_lblDeFriend = FindComponent<UILabel>("LblDeFriend");
		m_lblMessage = FindComponent<UILabel>("LblMessage");
		m_lblLikeNum = FindComponent<UILabel>("LblLike");
		m_lblHonesty = FindComponent<UILabel>("LblHonesty");
        m_lblAchieve = FindComponent<UILabel>("LblAchievement");
 			
		m_goNewMessageMark = FindTransform("ImgMessageMark").gameObject;
		m_goNewLikeMark = FindTransform("ImgLileMark").gameObject;
		m_twsLikePlay = FindComponent<TweenScale>("ImgLikeIconPlay");
		m_lblGiftNum = FindComponent<UILabel>("LblGiftNum");
     
		m_texMyHead = FindComponent<UITexture>("MyHeadTex");
		m_spHeadGarland = FindComponent<UISprite>("MyHeadGarland");
		m_spGarlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
     	m_spGarlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
 		m_lblHeadTip = FindComponent<UILabel>("MyHeadTipLbl");

		m_lblAccount  = FindComponent<UILabel>("LblPersonId");
		m_lblRankLv = FindComponent<UILabel>("LblRankLv");
		m_spRankIcon = FindComponent<UISprite>("RankLvIcon");
		m_lblLongest = FindComponent<UILabel>("LblLongest");
		m_lblFreeLongest = FindComponent<UILabel>("LblFreeLongest");
		m_goTakeBtns = FindTransform("GoTakeBtns").gameObject;
		m_inputDesc = FindComponent<UIInput>("inputDesc");
		// The signature is saved only when the input raises onSubmit, not on every keystroke.
		EventDelegate.Add(m_inputDesc.onSubmit, onSubmit);
		m_inputDesc.defaultText = TLanguage.GetContent(240063);
		m_lblHeadTip.text = TLanguage.GetContent(240107);
		
		m_lblPersonName = FindComponent<UILabel>("LblPersonName");
		m_btnEditName = FindComponent<Button>("BtnEditName");
		m_btnEditName.onClick += ClickbtnEditName;
		m_btnEditName.label.text = TLanguage.GetContent(240148);
		m_btnEditNameColor = FindComponent<Button>("BtnEditNameColor");
		m_btnEditNameColor.onClick = ClickbtnEditNameColor;

		m_lblFamilyText = FindComponent<UILabel>("LblFamilyText");
		m_spFamilyFlag = FindComponent<UISprite>("ImgFamilyFlag");
		m_btnFamily = FindComponent<Button>("GoHaveFamily");
		m_btnFamily.onClick = ClickFamily;
		m_lblFamilyNull  = FindComponent<UILabel>("LblFamilyNull");
		m_goEditName = FindTransform("GoEditName").gameObject;
		m_goEditNameColor = FindTransform("GoEditNameColor").gameObject;
	
		m_inputName =  FindComponent<UIInput>("inputName");
		m_btnEditNameDo = FindComponent<Button>("BtnEditNameDo");
		m_btnEditNameDo.onClick += ClickbtnEditNameDo;
		m_btnEditNameDo.label.text = TLanguage.GetContent(230402);
		FindComponent<UILabel>("LblNameDesc").text = TLanguage.GetContent(240196);
		FindComponent<UILabel>("LblNameTtileDesc").text = TLanguage.GetContent(240195);

		// Template for the colour items. It is kept inactive, and UpdateColorView builds one
		// NameColorItem from it for each TNameColor entry.
		m_colorItemClone = FindTransform("ColorItem").gameObject;
		m_colorItemClone.SetActive(false);

		m_vipLevelBg = FindComponent<UISprite>("GarlandLevelBg");
		m_vipLevel = FindComponent<UILabel>("GarlandLevel");
		m_vipColorName = FindComponent<UILabel>("LblColorfulName");
		m_colorTitleName = FindComponent<UILabel>("LblColorfulName");
		
		m_btnColorSure = FindComponent<Button>("BtnEditNameColorSure");
		m_btnColorCancel = FindComponent<Button>("BtnEditNameColorCancel");
		m_colorMask = FindComponent<Button>("EditNameColorMask");
		m_btnColorSure.onClick = ClickNameColorSure;
		m_btnColorCancel.onClick = ClickNameColorCancel;
		m_colorMask.onClick = ClickHideNameColor;

		buttonList.Add(m_btnShare);
		buttonList.Add(m_btnExchange);
		buttonList.Add(m_btnSwitch);
		buttonList.Add(m_btnBindPhone);
		buttonList.Add(m_btnGradeDetail);
		buttonList.Add(m_btnCenter);
		buttonList.Add(m_btnService);
		
		// Positions depend on the active states set above, so this must run after every SetActive
		// call in Init. Moving it earlier would leave gaps for buttons hidden later.
		UpdateButtonPos();
		// Called last so its label text replaces the one set on the bind-phone button earlier in
		// Init.
		UpdateBindPhoneMark();

		// This listener is removed again in Destory.
		EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	/// <summary>
	/// Clears per-build state so the next Init starts from empty lists. If m_listStarBtns were
	/// kept, Init would append twelve more buttons, and m_listStarBtns[i] would still point at the
	/// old ones.
	/// </summary>
	public override void Destory()
	{
		base.Destory();
		 
		isInitColorView = false;
		listColorItem.Clear();
		m_listStarBtns.Clear();
		buttonList.Clear();
		m_strTmpHeadUrl = "";

		TimerHeap.DelTimer(likeTimer);
		EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	/// <summary>
	/// Packs the visible buttons into three columns, row by row. For example, showIndex 3 goes to x
	/// = -220 + 0*220 = -220 and y = 0 + 1*80 = 80, while showIndex 2 goes to x = 220 and y = 0.
	/// </summary>
	private void UpdateButtonPos()
	{
		int showIndex = 0;
		Transform trans;
		for (int i = 0; i < buttonList.Count; i++) 
		{
			trans = buttonList[i].transform;
			if (trans.gameObject.activeInHierarchy) 
			{
				trans.localPosition = new Vector3(START_X + showIndex % 3 * WID, START_Y + showIndex / 3 * HIG, 0);
				showIndex ++;
			}
		}
	}

	/// <summary>
	/// Handler for Receive_VIP_Name. It lets the module style the name label for the local pid.
	/// </summary>
	public void UpdateVIPName()
	{
		Singleton<PersonCenterModule>.Instance.SetVIPName(World.pid, m_lblPersonName, 1);
	}

	/// <summary>
	/// Hides the button only on an iOS phone with iosVerify set. Otherwise it forces the button
	/// visible, overriding any earlier state.
	/// </summary>
	private void CheckIOSEnable(Button go)
	{
		if (World.isIosPhone && World.cfg.iosVerify) {
			go.SetActive(false);
		}else {	
			go.SetActive(true);
		}
	}

	/// <summary>
	/// First resets the module's current pid to the local player. Then it returns to the Pc tab and
	/// refreshes each section from module data. Name, rank and signature are written only when
	/// myPcData exists.
	/// </summary>
	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView();
		Singleton<PersonCenterModule>.Instance.ResetCurPcPid(World.pid);
		
		SwitchTabView(PcViewTab.Pc);
		// Set separately because SwitchTabView moves the tab strip only for the Photo case.
		m_tblTab.SetCurrentDownButton(0);

		m_lblAccount.text = TLanguage.GetContent(240060, World.pid);
		if (Singleton<PersonCenterModule>.Instance.myPcData != null)
		{
           
			m_lblPersonName.text = Singleton<PersonCenterModule>.Instance.myPcData.name;
			m_lblRankLv.text = TLanguage.GetContent(240061, PersonCenterModule.GetGradeNameAndStar(Singleton<PersonCenterModule>.Instance.myPcData.gradeStar));
			m_spRankIcon.spriteName = PersonCenterModule.GetGradeIcon(Singleton<PersonCenterModule>.Instance.myPcData.gradeStar);
			// An empty or missing signature leaves the input as it is.
			if (!string.IsNullOrEmpty(Singleton<PersonCenterModule>.Instance.myPcData.signature))
			  m_inputDesc.value = Singleton<PersonCenterModule>.Instance.myPcData.signature;
		}
		UpdateLocation();
		UpdateGender();
		UpdateLongest();
		UpdateMyHead();
		UpdateMyGarland();
		UpdateConstellation();
		UpdateFamilyData();
		UpdateMessageOrLikeMark();
		UpdateLikeStatus();
		UpdatePlantMark();
		UpdateGiftNum();
		 
		// Friend counts are only requested here. Their labels change only when UpdateFriendData
		// runs.
		Singleton<PersonCenterModule>.Instance.GetFriendData(World.pid);
		List<ulong> pids = new List<ulong>();
		pids.Add(World.pid);
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids (pids);
		Singleton<WaitingView>.Instance.CloseView(0);
		// Chat is hidden while the page is open. ClickbtnClose shows it again only when
		// isOpenHomePage is set.
		Singleton<ChatManager>.Instance.SetChatVisible(false);

		// In the DJ build the Game tab is hidden and Honor and Photo move up one slot, keeping
		// their 130 spacing. Both record labels are hidden too.
		if (World.IsDJVersion()) {
			m_btnGame.SetActive(false);
            m_btnHonor.transform.localPosition = new Vector3(-500, 90, 0);
            m_btnPhoto.transform.localPosition = new Vector3(-500, -40, 0);
            NGUITools.SetActive(m_lblFreeLongest, false);
            NGUITools.SetActive(m_lblLongest, false);
        }
        else
        {
            m_btnGame.SetActive(true);
            m_btnHonor.transform.localPosition = new Vector3(-500, -40, 0);
            m_btnPhoto.transform.localPosition = new Vector3(-500, -170, 0);
            NGUITools.SetActive(m_lblFreeLongest, true);
            NGUITools.SetActive(m_lblLongest, true);
        }
    }

    /// <summary>
    /// Closes this view and the three tab views it may have opened. If isOpenHomePage was set, the
    /// flag is cleared and chat is shown again.
    /// </summary>
    private void ClickbtnClose(GameObject go)
	{
		CloseView(0);
		Singleton<PersonHonorView>.Instance.CloseView(0);
		Singleton<PersonGameView>.Instance.CloseView(0);
		Singleton<PersonPhotoView>.Instance.CloseView(0);
		if (Singleton<ChatManager>.Instance.isOpenHomePage)
		{
			Singleton<ChatManager>.Instance.isOpenHomePage = false;
			Singleton<ChatManager>.Instance.SetChatVisible(true);
		}
	}

	private void OnClickPc(GameObject go)
	{
		SwitchTabView(PcViewTab.Pc);
	}

	private void OnClickGame(GameObject go)
	{
		SwitchTabView(PcViewTab.Game);
	}

	private void OnClickHonor(GameObject go)
	{
		SwitchTabView(PcViewTab.Honor);
	}

	/// <summary>
	/// Closes every popup. Each Show call with false also hides the shared mask.
	/// </summary>
	private void ClickMask(GameObject go)
	{
		ShowTakeBtns(false);
		ShowSexSelect(false);
		ShowLocationSelect(false);
		ShowStarSelect(false);
		ShowEditName(false);
		ShowEditNameColor(false);

	}
	private void ClickbtnMyHead(GameObject go)
	{
		SwitchTabView(PcViewTab.Photo);
	}
	
	private void ClickbtnSwitch(GameObject go)
	{
		SDKManager.SDKSwitchUser();
	}

	private void ClickFamily(GameObject go)
	{
		FamilyModel.Instance.OpenMyFamilyView();
	}

	/// <summary>
	/// Both picture sources use the same file name and the PersonCenter tag. This view only starts
	/// the SDK flow and handles no result itself.
	/// </summary>
	private void ClickbtnTakePhoto(GameObject go)
	{
		ShowTakeBtns(false);
		SDKManager.takePhoto("myHead.jpg",TakePhotoType.PersonCenter);
	}

	private void ClickbtnSelect(GameObject go)
	{
		ShowTakeBtns(false);
		SDKManager.takeSave("myHead.jpg",TakePhotoType.PersonCenter);
	}

	/// <summary>
	/// Sends an empty URL to clear the head image, but only when one is set. UpdateMyHead then
	/// shows the tip for the empty URL.
	/// </summary>
	private void  ClickbtnDelete(GameObject go)
	{
		ShowTakeBtns(false);
		string oldUrl = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
		if (string.IsNullOrEmpty(oldUrl))
			return;
		Singleton<PersonCenterModule>.Instance.UpdateMyHead("");
	}

	private void ClickbtnFlower(GameObject go)
	{
		PlantModel.Instance.OpenPlantView(World.pid);
	}

	private void ClickbtnEditName(GameObject go)
	{
		m_inputName.value = "";
		ShowEditName(true);
	}

	private void ClickbtnEditNameColor(GameObject go)
	{
		ShowEditNameColor(true);
	}

	/// <summary>
	/// With no new pick (m_curColorIdx 0), confirming sends the current m_colorIdx again.
	/// </summary>
	private void ClickNameColorSure(GameObject go)
	{
		if (m_curColorIdx != 0)
			m_colorIdx = m_curColorIdx;
		PersonCenterControl.Instance.ModifyNameColor(m_colorIdx);
		ShowEditNameColor(false);
	}

	/// <summary>
	/// Cancel resets both indices and sends ModifyNameColor(0), so it removes the name colour.
	/// Clicking the mask only closes the panel.
	/// </summary>
	private void ClickNameColorCancel(GameObject go)
	{
		m_colorIdx = 0;
		m_curColorIdx = 0;
		PersonCenterControl.Instance.ModifyNameColor(0);
		ShowEditNameColor(false);
	}

	private void ClickHideNameColor(GameObject go)
	{
		ShowEditNameColor(false);
	}

	/// <summary>
	/// Checks run in order: empty, shorter than two characters, IsIllegalText, then the filter word
	/// list. Each failure shows its own notice and stops the request. The request is sent with the
	/// input value. The label and the cached name change only in EditNameSuccess.
	/// </summary>
	private void ClickbtnEditNameDo(GameObject go)
	{
		if (string.IsNullOrEmpty(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240197),2.0f);
			return;
		}
		// Length counts UTF-16 code units, so "ab" passes and a single character is rejected.
		if (m_inputName.value.Length < 2)
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240150),2.0f);
			return;
		}
		if (TFilter.IsIllegalText(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240151),2.0f);
			return;
		}
		if (TFilter.IsContainFilterWord(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240152),2.0f);
			return;
		}
		// m_inputName keeps the value after this, and EditNameSuccess reads it later.
		// ClickbtnEditName clears it, so the field must not be cleared before the reply.
		m_inputName.Submit();
		ShowEditName(false);
		Singleton<PersonCenterModule>.Instance.SetRoleNameReq(m_inputName.value);
	}
	
	/// <summary>
	/// Closes this page before opening the share view.
	/// </summary>
	private void ClickbtnShare(GameObject go)
	{
		CloseView(0);
		Singleton<ShareView>.Instance.OpenView(0, null);
	}
	
	private void ClickbtnCenter(GameObject go)
	{
		SDKManager.SDKOpenUserCenter();
	}
	
	/// <summary>
	/// When IsYYBPlatform is true, it opens the URL held in text 240928. Otherwise it calls
	/// SDKOpenQQServices.
	/// </summary>
	private void ClickbtnService(GameObject go)
	{
		if (SDKManager.IsYYBPlatform()) {
			Application.OpenURL(TLanguage.GetContent(240928));
		}else {
			SDKManager.SDKOpenQQServices();
		}
	}
	
	private void ClickbtnExchange(GameObject go)
	{
		Singleton<RedeemCodeView>.Instance.OpenView(0, null);
	}

	private void ClickbtnBindPhone(GameObject go)
	{
		SDKManager.SDKOpenAccountSet();
	}

	private void ClickbtnUnBindPhone(GameObject go)
	{
		SDKManager.SDKResetAccountSet();
	}

	private void ClickbtnBeautySignUp(GameObject go)
	{
		Singleton<BeautySignView>.Instance.OpenView(0, null);
	}

	private void ClickbtnGradeDetail(GameObject go)
	{
		Singleton<GradeDetailView>.Instance.OpenView(0, null);
	}
 	private void onSubmit()
	{
		Singleton<PersonCenterModule>.Instance.UpdateSignature(m_inputDesc.value);
	}
	
	private void ClickbtnSex(GameObject go)
	{
		ShowSexSelect(true);
	}
 	private void ClickbtnLocation(GameObject go)
	{
		ShowLocationSelect(true);
	}
	/// <summary>
	/// Sets which constellation is being edited and moves the shared selection panel next to the
	/// field: x -160 for the player's own, 160 for the liked one.
	/// </summary>
	private void ClickbtnMyStar(GameObject go)
	{
		m_curStarSelect = 1;
		m_goStarSelect.transform.localPosition = new Vector3(-160, -20, 0);
		ShowStarSelect(true);
	}
 	private void ClickbtnLikeStar(GameObject go)
	{
		m_curStarSelect = 2;
		m_goStarSelect.transform.localPosition = new Vector3(160, -20, 0);
		ShowStarSelect(true);
	}   
	private void ClickbtnFans(GameObject go)
	{
		Singleton<FriendView>.Instance.SetOpenTab(FriendType.Fans);
		Singleton<FriendView>.Instance.OpenView(0, null);
	}
  	private void ClickbtnFocus(GameObject go)
	{
		Singleton<FriendView>.Instance.SetOpenTab(FriendType.Follow);
		Singleton<FriendView>.Instance.OpenView(0, null);
	}
 	private void ClickbtnDeFriend(GameObject go)
	{
		Singleton<FriendView>.Instance.SetOpenTab(FriendType.Defriend);
		Singleton<FriendView>.Instance.OpenView(0, null);
	}
 	private void ClickbtnMessage(GameObject go)
	{
		Singleton<PCMessageView>.Instance.OpenView(0, null);
	}
  	private void ClickbtnLikeView(GameObject go)
	{
		 Singleton<PCLikeView>.Instance.OpenView(0, null);
	}
  	/// <summary>
  	/// Clicks are ignored while likeCd runs. Once isLike is 1, a notice is shown instead. Otherwise
  	/// the like request goes to PersonCenterControl.
  	/// </summary>
  	private void ClickbtnLike(GameObject go)
	{
		if (likeCd)
			return;
		if(Singleton<PersonCenterModule>.Instance.myPcData.isLike == 1)
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240518),2.0f);
			return;
		}
		Singleton<PersonCenterControl>.Instance.AddLike(World.pid);
	}
	private void ClickbtnGift(GameObject go)
	{
		LiveModel.Instance.OpenLiveView(World.pid);
	}
	
	private void ClickbtnHonesty(GameObject go)
	{
		ReportModel.Instance.OpenHonestyView(World.pid);
	}

    private void ClickbtnAchieve(GameObject go)
    {
        AchievementModel.Instance.OpenAchieveView(World.pid);
    }

	/// <summary>
	/// Sends gender code 1 here and 0 from ClickGirl. This matches UpdateGender, which shows the
	/// boy icon only for 1.
	/// </summary>
	private void ClickBoy(GameObject go)
	{
		ShowSexSelect(false);
		Singleton<PersonCenterModule>.Instance.SetGenderReq(1);
	}
	private void ClickGirl(GameObject go)
	{
		ShowSexSelect(false);
		Singleton<PersonCenterModule>.Instance.SetGenderReq(0);
	}
	/// <summary>
	/// Mode 0 sends the GPS text. ClickUnknowLocation sends mode 1 with the localized unknown text.
	/// </summary>
	private void ClickNowLocation(GameObject go)
	{
		ShowLocationSelect(false);
		Singleton<PersonCenterModule>.Instance.SetLocationReq(0, Singleton<PersonCenterModule>.Instance.gpsLocation);
	}
	private void ClickUnknowLocation(GameObject go)
	{
		ShowLocationSelect(false);
		Singleton<PersonCenterModule>.Instance.SetLocationReq(1, TLanguage.GetContent(240087));
	}
	
	/// <summary>
	/// Finds the pressed button by GameObject name and turns its index into a 1-based id. For
	/// example, BtnStar3 gives 4, and UpdateConstellation shows that as text 240123, the same text
	/// Init put on BtnStar3. If no name matches, the id stays 1.
	/// </summary>
	private void ClickbtnStarSelect(GameObject go)
	{
		int chooseId = 1;
		for (int i = 0; i < m_listStarBtns.Count; i++)
		{
			if (m_listStarBtns[i].name == go.name)
			{
				chooseId  = i + 1;
				break;
			}
		}
		ShowStarSelect(false);
		Singleton<PersonCenterModule>.Instance.SetConstellationReq(m_curStarSelect, chooseId);
	}	
	/// <summary>
	/// Marks only the clicked item as selected and previews its colour, with an outline, on the
	/// title label. itemIdx is 0-based, so item 0 reads TNameColor entry 1.
	/// </summary>
	private void ClickColorItem(GameObject go)
	{
		foreach (NameColorItem item in listColorItem)
		{
			item.SetSelect(item.transform.gameObject == go);
			if (item.transform.gameObject == go)
			{
				m_curColorIdx = (byte)(item.itemIdx + 1);
				Color color, outlineColor;
				ColorUtility.TryParseHtmlString(TNameColor.GetData(m_curColorIdx).name_color, out color);
				ColorUtility.TryParseHtmlString(TNameColor.GetData(m_curColorIdx).outline_color, out outlineColor);
				m_colorTitleName.color = color;
				m_colorTitleName.effectDistance = new Vector2(1, 1);
				m_colorTitleName.effectColor = outlineColor;
				m_colorTitleName.effectStyle = UILabel.Effect.Outline;
			}
		}
	}

	/// <summary>
	/// Pc shows the inline page and closes the three tab views. Game and Honor hide the page, open
	/// their own view and close the other two. Photo shows the waiting view, has the module open
	/// the photo view, and sets the tab strip to index 3 itself, because this case is also reached
	/// from the head button.
	/// </summary>
	public void SwitchTabView(PcViewTab tab)
	{
		switch (tab)
		{
		case PcViewTab.Pc:
			m_goPCView.SetActive(true);
			Singleton<PersonHonorView>.Instance.CloseView(0);
			Singleton<PersonGameView>.Instance.CloseView(0);
			Singleton<PersonPhotoView>.Instance.CloseView(0);
			break;
		case PcViewTab.Game:
			m_goPCView.SetActive(false);
			Singleton<PersonHonorView>.Instance.CloseView(0);
			Singleton<PersonGameView>.Instance.OpenView(0, null);
			Singleton<PersonPhotoView>.Instance.CloseView(0);
			break;
		case PcViewTab.Honor:
			m_goPCView.SetActive(false);
			Singleton<PersonHonorView>.Instance.OpenView(0, null);
			Singleton<PersonGameView>.Instance.CloseView(0);
			Singleton<PersonPhotoView>.Instance.CloseView(0);
			break;
		case PcViewTab.Photo:
			m_goPCView.SetActive(false);
			Singleton<PersonHonorView>.Instance.CloseView(0);
			Singleton<PersonGameView>.Instance.CloseView(0);
			Singleton<WaitingView>.Instance.OpenView(0, null);
			Singleton<PersonCenterModule>.Instance.OpenPhotoView(World.pid);
			m_tblTab.SetCurrentDownButton(3);
			break;
		}
	}
	
	private void ShowViewMask(bool isShow)
	{
		m_btnMask.gameObject.SetActive(isShow);
	}
	public void ShowTakeBtns(bool isShow)
	{
		m_goTakeBtns.SetActive(isShow);
		ShowViewMask(isShow);
	}
	public void ShowEditName(bool isShow)
	{
		m_goEditName.SetActive(isShow);
		ShowViewMask(isShow);
	}
	/// <summary>
	/// Builds the colour list on its first call, even a call with false, so the first mask click
	/// already builds it. Item i (1-based) is marked selected when i equals m_colorIdx, and 0
	/// selects none. When showing, the title label is restyled through SetVIPName first.
	/// </summary>
	public void ShowEditNameColor(bool isShow)
	{
		if (isShow)
			Singleton<PersonCenterModule>.Instance.SetVIPName(World.pid, m_colorTitleName, 1);
		UpdateColorView();
		for (int i = 1; i <= listColorItem.Count; i++)
			listColorItem[i - 1].SetSelect(i == m_colorIdx);
		m_goEditNameColor.SetActive(isShow);
		ShowViewMask(isShow);
	}
	public void ShowSexSelect(bool isShow)
	{
		m_goSexSelect.SetActive(isShow);
		ShowViewMask(isShow);
	}
	public void ShowLocationSelect(bool isShow)
	{
		m_goLocationSelect.SetActive(isShow);
		ShowViewMask(isShow);
	}
	public void ShowStarSelect(bool isShow)
	{
		m_goStarSelect.SetActive(isShow);
		ShowViewMask(isShow);
	}

	/// <summary>
	/// Runs once per build. It takes the saved colour for the local pid from vipNameInfo when an
	/// entry exists; otherwise m_colorIdx keeps its value. It then writes the name and clones one
	/// item per TNameColor entry, with item i showing entry i + 1.
	/// </summary>
	private void UpdateColorView()
	{
		if (isInitColorView)
			return;
		isInitColorView = true;
		if (Singleton<PersonCenterModule>.Instance.vipNameInfo.ContainsKey(World.pid))
			m_colorIdx = Singleton<PersonCenterModule>.Instance.vipNameInfo[World.pid].name_color;
		m_colorTitleName.text = Singleton<PersonCenterModule>.Instance.myPcData.name;
		int nameColor = TNameColor.GetColorCount();
		for (int i =  0; i < nameColor; i++)
		{
			NameColorItem item = new NameColorItem(m_colorItemClone);
			item.SetColor(TNameColor.GetData(i + 1).img);
			item.SetPosByIndex(i);
			item.GetButton().onClick = ClickColorItem;
			listColorItem.Add(item);
		}

	}

	/// <summary>
	/// The colour-edit button is shown for any non-zero VIPType. The level badge needs three
	/// things: a garland id other than 0, a non-zero VIPType, and an is_vip flag above 0 on that
	/// garland entry. The level text is written in every case.
	/// </summary>
	public void UpdateMyGarland()
	{
		if (m_spHeadGarland == null)
			return;
		uint garland = Singleton<PersonCenterModule>.Instance.myPcData.headGarland;
		m_spHeadGarland.spriteName = TGarland.GetGarlandByID(garland);
		m_spGarlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(garland, 0);
		m_spGarlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(garland, 1);
		m_btnEditNameColor.SetActive(!(World.myInfo.VIPType == 0));
		if (garland == 0)
			NGUITools.SetActive(m_vipLevelBg, false);
		else
			NGUITools.SetActive(m_vipLevelBg, World.myInfo.VIPType != 0 && TData<TGarland>.GetData((int)garland).is_vip > 0);
		m_vipLevel.text = World.myInfo.VIPLevel.ToString();
	}
	
	/// <summary>
	/// An empty URL clears the texture and shows the tip. A URL equal to the last requested one
	/// returns early, so repeated refreshes don't reload. Any other URL starts a load, and its
	/// callback sets the texture when the load finishes.
	/// </summary>
	public void UpdateMyHead()
	{
		string headUrl;
		if (m_texMyHead == null)
			return;

		headUrl = Singleton<PersonCenterModule>.Instance.myPcData.headUrl;
		if(string.IsNullOrEmpty(headUrl))
		{
			m_texMyHead.mainTexture = null;
			m_lblHeadTip.gameObject.SetActive(true);
		}
		else
		{
			m_lblHeadTip.gameObject.SetActive(false);
            if (m_strTmpHeadUrl == headUrl)
                return;
            m_strTmpHeadUrl = headUrl;
            AssetManager.Instance.LoadHead(headUrl, new LoadAssetFinish<Object>(obj =>
            {
                Texture2D tex2D = obj as Texture2D;
                m_texMyHead.mainTexture = tex2D;
            }));
		}
	}
	
	public void UpdateLongest()
	{
		if (m_lblLongest == null)
			return;
		m_lblLongest.text = TLanguage.GetContent(240062, Singleton<PersonCenterModule>.Instance.myPcData.personalRecord);
		m_lblFreeLongest.text = TLanguage.GetContent(240115, Singleton<PersonCenterModule>.Instance.myPcData.freeRecord);
	}

	public void UpdateLocation()
	{
		if (m_lblLocation == null)
			return;
		m_lblLocation.text = Singleton<PersonCenterModule>.Instance.myLocation;
	}
	/// <summary>
	/// Any gender value other than 1, including an unset one, shows the girl icon.
	/// </summary>
	public void UpdateGender()
	{
		if (m_spGender == null)
			return;
		if (Singleton<PersonCenterModule>.Instance.myPcData.gender == 1)
			m_spGender.spriteName = "icon_boy";
		else
			m_spGender.spriteName = "icon_girl";
	}

	/// <summary>
	/// Ids 1 to 12 show text 240119 + id, the same texts the star buttons carry. 0 means unset and
	/// shows a dash.
	/// </summary>
	public void UpdateConstellation()
	{
		if (m_lblMyStar == null)
			return;
		if (Singleton<PersonCenterModule>.Instance.myPcData.myStar != 0)
			m_lblMyStar.text = TLanguage.GetContent((int)Singleton<PersonCenterModule>.Instance.myPcData.myStar + 240119);
		else
			m_lblMyStar.text = "-";
		if (Singleton<PersonCenterModule>.Instance.myPcData.likeStar != 0)
			m_lblLoveStar.text = TLanguage.GetContent((int)Singleton<PersonCenterModule>.Instance.myPcData.likeStar + 240119);
		else
			m_lblLoveStar.text = "-";
	}

	/// <summary>
	/// The blocked-friend count always shows a dash. The other counts come straight from myPcData.
	/// </summary>
	public void UpdateFriendData()
	{
		if (m_lblFocus == null)
			return;
		m_lblFocus.text = Singleton<PersonCenterModule>.Instance.myPcData.focus.ToString();
		m_lblFans.text = Singleton<PersonCenterModule>.Instance.myPcData.fans.ToString();
		m_lblDeFriend.text = "-";
		m_lblMessage.text = Singleton<PersonCenterModule>.Instance.myPcData.message.ToString();
		m_lblLikeNum.text = Singleton<PersonCenterModule>.Instance.myPcData.likeNum.ToString();
		m_lblHonesty.text = Singleton<PersonCenterModule>.Instance.myPcData.honesty.ToString();
        m_lblAchieve.text = Singleton<PersonCenterModule>.Instance.myPcData.achievementScore.ToString();
	}

	/// <summary>
	/// The mark needs plantVer 1 and a build that is not DJ.
	/// </summary>
	private void UpdatePlantMark()
	{
		NGUITools.SetActive(m_flowerMark, Singleton<LoginModel>.Instance.plantVer == 1 && !World.IsDJVersion());
	}

	/// <summary>
	/// When isBindPhone is false, it shows text 241279 and the bind mark. Once bound, it shows
	/// 241280 and hides the mark.
	/// </summary>
	public void UpdateBindPhoneMark()
	{
		if (m_btnBindPhone == null)
			return;
		bool bBind = Singleton<PersonCenterModule>.Instance.isBindPhone;
		if (!bBind)
			m_btnBindPhone.label.text = TLanguage.GetContent(241279);
		else
			m_btnBindPhone.label.text = TLanguage.GetContent(241280);
		NGUITools.SetActive(m_bindMark, !bBind);
	}

	/// <summary>
	/// Below 10000 the exact count is shown. From 10000 up, text 241243 gets the count in
	/// ten-thousands, cut to one decimal: 123456 / 1000.0 = 123.456, cast to 123, then / 10.0 =
	/// 12.3.
	/// </summary>
	public void UpdateGiftNum()
	{
		uint giftNum = Singleton<PersonCenterModule>.Instance.myPcData.recvGift;
		if (giftNum < 10000)
			m_lblGiftNum.text = giftNum.ToString();
		else
			m_lblGiftNum.text = TLanguage.GetContent(241243, ((int)(giftNum / 1000.0)) / 10.0);
	}

	/// <summary>
	/// isLike 1 shows the pressed sprite, and any other value shows the plain one. Only with isPlay
	/// does it delete the previous timer, set likeCd, replay the tween, and add a timer with first
	/// argument 1000. That timer hides the tween and clears likeCd.
	/// </summary>
	public void UpdateLikeStatus(bool isPlay = false)
	{
		if (m_btnLike == null)
			return;
		if (Singleton<PersonCenterModule>.Instance.myPcData.isLike == 1)
		{
			m_btnLike.background.spriteName = "button-zandianji";
			if (isPlay)
			{
				TimerHeap.DelTimer(likeTimer);
				likeCd = true;
				m_twsLikePlay.gameObject.SetActive(true);
				m_twsLikePlay.Replay(true);
				likeTimer = TimerHeap.AddTimer(1000, 0, () => {
					likeCd = false;
					m_twsLikePlay.gameObject.SetActive(false);
				});
			}
		}
		else
		{
			m_btnLike.background.spriteName = "button-zan";
		}
	}

	/// <summary>
	/// Each mark is shown only while its count of new items is above 0.
	/// </summary>
	public void UpdateMessageOrLikeMark()
	{
		if (m_goNewMessageMark == null)
			return;
		m_goNewMessageMark.SetActive(Singleton<PersonCenterModule>.Instance.newMessageNum > 0);
		m_goNewLikeMark.SetActive(Singleton<PersonCenterModule>.Instance.newLikeNum > 0);
	}

	/// <summary>
	/// With a family (fid not 0), the button shows the name and the position in parentheses. The
	/// flag goes to x = -(label width / 2 + 20), so a width of 200 gives -120. With no family, the
	/// button is hidden and the empty-family text is shown.
	/// </summary>
	public void UpdateFamilyData()
	{
		if (m_btnFamily == null)
			return;
		if (FamilyModel.Instance.myFamilyInfo.fid != 0)
		{
			m_lblFamilyNull.text = "";
			m_btnFamily.SetActive(true);
			m_lblFamilyText.text = FamilyModel.Instance.myFamilyInfo.fname + " (" + FamilyModel.GetPositionName(FamilyModel.Instance.myFamilyInfo.position) + ")";
			m_spFamilyFlag.spriteName = FamilyModel.GetFamilyFlagIconName(FamilyModel.Instance.myFamilyInfo.flag);
			m_spFamilyFlag.transform.localPosition = new Vector3(-(m_lblFamilyText.width / 2 + 20), 0, 0);
		}
		else
		{
			m_lblFamilyNull.text = TLanguage.GetContent(240405);
			m_btnFamily.SetActive(false);
		}
	}

	/// <summary>
	/// Copies the submitted name from m_inputName into the label and into myPcData. It depends on
	/// the field still holding that text.
	/// </summary>
	public void EditNameSuccess()
	{
		if (m_inputName == null)
			return;
		m_lblPersonName.text = m_inputName.value;
		Singleton<PersonCenterModule>.Instance.myPcData.name = m_inputName.value;
	}
}
