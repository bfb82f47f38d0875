/*
 * Runs the family-creation screen. Init binds every label and button once. Each time the view
 * opens, UpdateCost marks unaffordable prices in red and preselects a cost type. The candy and
 * balloon buttons write the shared costType, or open a recharge or share prompt when the player is
 * short. The create button checks the typed name and costType, then ShowCreateConfirm fills and
 * shows the confirm panel. That panel's sure button sends the create request with the name and
 * costType. UpdateCost and UpdateFlag are public so other code can refresh the prices and the flag
 * sprite.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyCreateView : BaseView<FamilyCreateView>
{
	#region base
	public override string prefabName
	{
		get { return "FamilyCreateView"; }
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
	#endregion

    #region 控件
    /// <summary>
    /// Read during validation, when the confirm panel is filled and when the request is sent, so
    /// the name sent is whatever the input holds when Sure is clicked.
    /// </summary>
    private UIInput m_inputName;
    private UISprite m_spFlag;
    private Button m_btnCFlag;

    private UILabel m_lblCandy;
    private UILabel m_lblBallon;
    private Button m_btnCandy;
    private Button m_btnBallon;

    private Button m_btnCreateDo;
    #endregion

    #region light Select

    private GameObject m_goCandySelect;
    private GameObject m_goBallonSelect;
    #endregion

    #region 点击
    private Button m_btnSearch;//寻找大酋长按钮
    #endregion

    #region 点击确定

    private GameObject m_goConfirm;

    private UILabel m_lblCost;
    private UISprite m_spCostIcon;
    private UISprite m_spComfirmFlag;
    private UILabel m_lblName;
    private Button m_btnSure;
    private Button m_btnCancel;
    #endregion
    #region 响应
	protected override void Init()
	{       
        // The close handler is added with += so any handler already on the button stays, while
        // every other button below has its handler replaced with =.
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        FindComponent<UILabel>("LblCNameDesc").text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_NAME_DESC);
        FindComponent<UILabel>("LblCFlagDesc").text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_FALG_DESC);
        FindComponent<UILabel>("LblCCostDesc").text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_COST_DESC);

        m_inputName = FindComponent<UIInput>("inputName");
        m_spFlag = FindComponent<UISprite>("ImgCFlag");
        m_btnCFlag = FindComponent<Button>("BtnCFlag");
        m_btnCFlag.onClick = OnClickCFlag;
        m_btnCFlag.label.text = TLanguage.GetContent((int)TLanguageKey.FAMILY_SELECT_FLAG);

        m_lblCandy = FindComponent<UILabel>("LblCCandy");
        m_lblBallon = FindComponent<UILabel>("LblCBallon");
        m_btnCandy = FindComponent<Button>("BtnCCandy");
        m_btnCandy.onClick = OnClickCandy;
        m_btnBallon = FindComponent<Button>("BtnCBallon");
        m_btnBallon.onClick = OnClickBallon;

        m_btnCreateDo = FindComponent<Button>("BtnCreateDo");
        m_btnCreateDo.onClick = OnClickCreateDo;
        m_btnCreateDo.label.text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE);

        // These markers and the candy and balloon buttons' highLight objects are always toggled
        // together by SelectCostType.
        m_goCandySelect = FindTransform("imgCandySelect").gameObject;
        m_goBallonSelect = FindTransform("imgBallonSelect").gameObject;

        m_btnSearch = FindComponent<Button>("BtnSearch");
        m_btnSearch.onClick = OnClickSearch;


        // The confirm panel lives inside this view; ShowCreateConfirm shows it, and Sure or Cancel
        // hides it.
        m_goConfirm = FindTransform("GoConfirm").gameObject;
        FindComponent<UILabel>("LblTextLast").text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE);
        m_lblCost = FindComponent<UILabel>("LblText");
        m_spCostIcon = FindComponent<UISprite>("ImgCostIcon");
        m_spComfirmFlag = FindComponent<UISprite>("ImgComfirmFlag");
        m_lblName = FindComponent<UILabel>("LblComfirmName");
        m_btnSure = FindComponent<Button>("BtnSure");
        m_btnSure.onClick = OnClickSure;
        m_btnSure.label.text = TLanguage.GetContent((int)TLanguageKey.SURE);
        m_btnCancel = FindComponent<Button>("BtnCancel");
        m_btnCancel.onClick = OnClickCancel;
        m_btnCancel.label.text = TLanguage.GetContent((int)TLanguageKey.CANCEL);
	}
	#endregion

	public override void Destory()
	{
		base.Destory();
	}

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Prices and the preselected cost type are recomputed on every open, because goldLeaves
        // and AllBalls may have changed while the view was closed.
        UpdateCost();
    }

    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    void OnClickSearch(GameObject go)
    {
        Singleton<FamilySearchView>.Instance.OpenView();
    }

    void OnClickCFlag(GameObject go)
    {
        Singleton<FamilyModel>.Instance.OpenFlagView(FlagViewType.Create);
    }

    void OnClickCandy(GameObject go)
    {
        // Candy is paid from goldLeaves; when the player is short, the recharge prompt opens and
        // costType keeps its previous value.
        int curCost = TGlobalParam.GetInt("family_candy_cost");
        if (World.myInfo.goldLeaves < curCost)
        {
            Singleton<MallModel>.Instance.OpenRechargeConfirmView();
            return;
        }
        SelectCostType(1);
    }

    void OnClickBallon(GameObject go)
    {
        int curCost = TGlobalParam.GetInt("family_ballon_cost");
        // Balloons are counted from ChestModel.AllBalls; when short, a dialog offers a share
        // button that opens ShareView, and costType keeps its previous value.
        if (Singleton<ChestModel>.Instance.AllBalls < curCost)
        {             Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent((int)TLanguageKey.BALLCHANGE_TO_SommonChiefBALL),ConfirmBtnType.Share,()=>{
             Singleton<ShareView>.Instance.OpenView();
         },ConfirmBtnType.Cancel,null);
            return;
        }
        SelectCostType(2);
    }

    void OnClickCreateDo(GameObject go)
    {
        // The checks run in order: empty name, illegal text, filter word, no cost type. The first
        // failure shows a two-second message and stops, so only input that passes all four reaches
        // the confirm panel.
        if (string.IsNullOrEmpty(m_inputName.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)TLanguageKey.FAMILY_NAME_ERR_NULL), 2f);
            return;
        }
        // A name with an illegal character is refused with the length message.
        if (TFilter.IsIllegalText(m_inputName.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)TLanguageKey.FAMILY_NAME_ERR_LENGTH), 2f);
            return;
        }
        if (TFilter.IsContainFilterWord(m_inputName.value))
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)TLanguageKey.FAMILY_NAME_ERR_FILTER), 2f);
            return;
        }
        // costType is 0 only when UpdateCost found neither currency sufficient and the player has
        // not picked one since.
        if (costType == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_NO_COST), 2f);
            return;
        }

        ShowCreateConfirm();
    }

    void OnClickSure(GameObject go)
    {
        // The request carries the current input value and costType (1 candy, 2 balloon); this
        // handler leaves the view itself open.
        m_goConfirm.SetActive(false);
        Singleton<FamilyControl>.Instance.CreateFamilyReq(m_inputName.value, costType);
    }

    void OnClickCancel(GameObject go)
    {
        m_goConfirm.SetActive(false);
    }

    /// <summary>
    /// Type 1 lights only the candy visuals, 2 only the balloon ones, and 0 or any other value
    /// lights neither, though the value is still stored.
    /// </summary>
    void SelectCostType(int type)
    {
        costType = type;

        NGUITools.SetActive(m_btnCandy.highLight, type == 1);
        m_goCandySelect.SetActive(type == 1);
        NGUITools.SetActive(m_btnBallon.highLight, type == 2);
        m_goBallonSelect.SetActive(type == 2);
    }

    public void UpdateCost()
    {
        int costCandy = TGlobalParam.GetInt("family_candy_cost");
        int costBallon = TGlobalParam.GetInt("family_ballon_cost");

        //糖果个数
        if (World.myInfo.goldLeaves >= costCandy)
            m_lblCandy.text = costCandy.ToString ();
        else
            m_lblCandy.text = "[ff4e00]"+costCandy+"[-]";//红色文本
        //气球个数
        if (Singleton<ChestModel>.Instance.AllBalls >= costBallon)
            m_lblBallon.text = costBallon.ToString ();
        else
            m_lblBallon.text = "[ff4e00]"+costBallon+"[-]";//红色文本
        // Resetting to 0 first clears any selection left from an earlier open when nothing is
        // affordable. Candy wins when both are affordable. Example: goldLeaves 50, candy cost 100,
        // AllBalls 30, balloon cost 20 gives a red candy price, a plain balloon price and costType
        // 2.
        SelectCostType (0);
        if (World.myInfo.goldLeaves >= costCandy)
        {
            SelectCostType(1);
        }
        else if (Singleton<ChestModel>.Instance.AllBalls >= costBallon)
        {
            SelectCostType(2);
        }
    }

    public void UpdateFlag(int flagIndex)
    {
        m_spFlag.spriteName = FamilyModel.GetFamilyFlagIconName(flagIndex);
    }

    /// <summary>
    /// Submit commits the input's pending text before its value is copied to the confirm name
    /// label.
    /// </summary>
    public void ShowCreateConfirm()
    {
        m_inputName.Submit();
        m_lblName.text = m_inputName.value;
        // Every costType other than 1 takes the balloon branch; OnClickCreateDo stops costType 0
        // before calling this.
        if (costType == 1)
        {
            m_lblCost.text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_COST_CANDY, TGlobalParam.GetInt("family_candy_cost"));
            m_spCostIcon.spriteName = "icon-jinyezi";
        }
        else
        {
            m_lblCost.text = TLanguage.GetContent((int)TLanguageKey.FAMILY_CREATE_COST_CANDY, TGlobalParam.GetInt("family_ballon_cost"));
            m_spCostIcon.spriteName = "panel-qiqiu";
        }

        m_spCostIcon.MakePixelPerfect();
        // The confirm flag comes from FamilyModel.selectFlag, not from the sprite shown in
        // m_spFlag.
        m_spComfirmFlag.spriteName = FamilyModel.GetFamilyFlagIconName(Singleton<FamilyModel>.Instance.selectFlag);
        m_goConfirm.SetActive(true);

        // The flag is hidden, then after the 50 delay it is placed left of the name by half the
        // label width plus 20 and shown again. A 120-wide name gives x = -80. The width is read
        // when the timer fires, not now.
        NGUITools.SetActive(m_spComfirmFlag, false);
        TimerHeap.AddTimer(50, 0, delegate()
        {
            m_spComfirmFlag.transform.localPosition = new Vector3(-(m_lblName.width / 2 + 20), 20f, 0f);
            NGUITools.SetActive(m_spComfirmFlag, true);
        });
        
    }

    #region 数据处理
    /// <summary>
    /// Starts at 1, but UpdateCost overwrites it every time the view opens.
    /// </summary>
    int costType = 1;//1.选择糖果，2.选择气球
    #endregion
}
