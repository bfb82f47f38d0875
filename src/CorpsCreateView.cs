/*
 * Lets the player name a new corps, pay with either gold leaves or balloons, set an optional
 * password and confirm before the create request is sent. On open, UpdateCost shows each
 * configured price and colours any price the player cannot afford. It also preselects the first
 * affordable currency, and leaves costType at 0 when neither is affordable. OnClickCreateDo checks
 * that the name is non-empty, legal and free of filtered words and that a cost type is chosen,
 * then shows the GoConfirm panel. Only OnClickSure sends Send2400_CreateCorps with the name,
 * costType and password.
 */
using UnityEngine;
using Com.Data;
using Com.Game;

public class CorpsCreateView : BaseView<CorpsCreateView> {
	public override string prefabName{get{return "CorpsCreateView";}}
	public override bool isFullUI { get { return true; } }
	public override  bool isNeedShowBg{get{ return true;}}
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }

	private UIInput m_inputName;

	private UILabel m_lblCandy;
	private UILabel m_lblBallon;
	private Button m_btnCandy;
	private Button m_btnBallon;

	private Button m_btnCreateDo;

	private GameObject m_goCandySelect;
	private GameObject m_goBallonSelect;
	/// <summary>
	/// The chosen currency: 1 for gold leaves, 2 for balloons and 0 for none. UpdateCost overwrites
	/// this starting value every time the view opens.
	/// </summary>
	private int costType = 1;

	private UIInput m_inputPw;

	private Button m_btnSearch;


	private GameObject m_goConfirm;
	private UILabel m_lblName;
	private UILabel m_lblCPw;
	private Button m_btnSure;
	private Button m_btnCancel;

	protected override void Init ()
	{
		this.FindComponent<Button>("BtnClose").onClick += ClickbtnClose;

		this.FindComponent<UILabel>("LblCNameDesc").text = TLanguage.GetContent(241041);
		this.FindComponent<UILabel>("LblCCostDesc").text = TLanguage.GetContent(240327);
		this.FindComponent<UILabel>("LblCPwDesc").text = TLanguage.GetContent(241046);
		m_inputName = this.FindComponent<UIInput>("inputName");

		m_lblCandy = this.FindComponent<UILabel>("LblCCandy");
		m_lblBallon = this.FindComponent<UILabel>("LblCBallon");
		m_btnCandy = this.FindComponent<Button>("BtnCCandy");
		m_btnCandy.onClick = OnClickCandy;
		m_btnBallon = this.FindComponent<Button>("BtnCBallon");
		m_btnBallon.onClick = OnClickBallon;

		m_btnCreateDo = this.FindComponent<Button>("BtnCreateDo");
		m_btnCreateDo.onClick = OnClickCreateDo;
		m_btnCreateDo.label.text = TLanguage.GetContent(241037);

		m_goCandySelect = FindTransform("imgCandySelect").gameObject;
		m_goBallonSelect = FindTransform("imgBallonSelect").gameObject;

		m_inputPw = this.FindComponent<UIInput>("inputPassword");
		m_btnSearch = this.FindComponent<Button>("BtnSearch");
		m_btnSearch.onClick = OnClickSearch;

		this.FindComponent<Button>("BtnPasswordDesc").onClick = OnClickPwDesc;

		m_goConfirm = FindTransform("GoConfirm").gameObject;
		m_lblName = this.FindComponent<UILabel>("LblName");
		m_lblCPw = this.FindComponent<UILabel>("LblCPassword");
		m_btnSure = this.FindComponent<Button>("BtnSure");
		m_btnSure.onClick = OnClickSure;
		m_btnSure.label.text = TLanguage.GetContent(230402);

		m_btnCancel = this.FindComponent<Button>("BtnCancel");
		m_btnCancel.onClick = OnClickCancel;
		m_btnCancel.label.text = TLanguage.GetContent(230403);

		this.FindComponent<UILabel>("LblNText").text = TLanguage.GetContent(241041);
		this.FindComponent<UILabel>("LblPwText").text = TLanguage.GetContent(241046);
		this.FindComponent<UILabel>("LblDesText").text = TLanguage.GetContent(241057);
	}
	
	public override void Destory ()
	{
		base.Destory ();
	}

	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();

		UpdateCost();
	}

	private void ClickbtnClose(GameObject go)
	{
		CloseView(0);
	}

	private void OnClickSearch(GameObject go)
	{
		CorpsSearchView.Instance.OpenView(0, null);
	}

	private void OnClickPwDesc(GameObject go)
	{
		CommonDescView.Instance.ShowDescView(241090,241088);
	}

	private void OnClickCFlag(GameObject go)
	{
		FamilyModel.Instance.OpenFlagView(FlagViewType.Create);
	}

	private void OnClickCandy(GameObject go)
	{
		// When the player holds fewer gold leaves than corps_leaf_cost, the recharge confirm view
		// opens instead and costType stays unchanged.
		int cost = TGlobalParam.GetInt("corps_leaf_cost");

		if (World.myInfo.goldLeaves < cost)
		{
			MallModel.Instance.OpenRechargeConfirmView();
			return;
		}
		SelectCostType(1);
	}

	private void OnClickBallon(GameObject go)
	{
		int cost = TGlobalParam.GetInt("corps_balloon_cost");
		
		// With too few balloons, a confirm dialog offers a share button that opens ShareView, and
		// costType is not changed.
		if (ChestModel.Instance.AllBalls < cost)
        {
            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(240015), ConfirmBtnType.Share, () =>
            {
                ShareView.Instance.OpenView(0, null);
            },ConfirmBtnType.Cancel,null);
			return;
		}
		SelectCostType(2);
	}

	private void OnClickCreateDo(GameObject go)
	{
		if (string.IsNullOrEmpty(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240197), 2);
			return;
		}
		if (TFilter.IsIllegalText(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240151), 2);
			return;
		}
		if (TFilter.IsContainFilterWord(m_inputName.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240152), 2);
			return;
		}
        // This case happens when UpdateCost found neither price affordable and the player has not
        // picked a currency since.
        if (costType == 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(241110, 2);
            return;
        }
		ShowCreateConfirm();
	}

	private void OnClickSure(GameObject go)
	{
		m_goConfirm.SetActive(false);

		// The values are read from the inputs at this moment, not from the labels shown on the
		// confirm panel.
		CorpsControl.Instance.Send2400_CreateCorps(m_inputName.value, costType, m_inputPw.value);
	}
	
	private void OnClickCancel(GameObject go)
	{
		m_goConfirm.SetActive(false);
	}

	/// <summary>
	/// Type 0 turns off both highlights and both select marks. UpdateCost uses this to clear the
	/// choice before picking one.
	/// </summary>
	private void SelectCostType(int type)
	{
		costType = type;
		NGUITools.SetActive(m_btnCandy.highLight, type == 1);
		m_goCandySelect.SetActive(type == 1);
		NGUITools.SetActive(m_btnBallon.highLight, type == 2);
		m_goBallonSelect.SetActive(type == 2);
	}

	public void UpdateCost()
	{
		int leaf = TGlobalParam.GetInt("corps_leaf_cost");
		int balloon = TGlobalParam.GetInt("corps_balloon_cost");
		// Example: with corps_leaf_cost at 100 and 80 gold leaves, the candy label shows the price
		// inside an NGUI colour tag and leaves are not preselected.
		if (World.myInfo.goldLeaves >= leaf)
			m_lblCandy.text = leaf.ToString();
		else
			m_lblCandy.text = "[ff4e00]" + leaf + "[-]";
		if (ChestModel.Instance.AllBalls >= balloon)
			m_lblBallon.text = balloon.ToString();
		else
			m_lblBallon.text = "[ff4e00]" + balloon + "[-]";

		// Leaves take priority: when both prices are affordable, type 1 is chosen. Type 2 is
		// chosen only when leaves fall short and balloons suffice.
		SelectCostType(0);
		if (World.myInfo.goldLeaves >= leaf)
		{
			SelectCostType(1);
		}
		else if (ChestModel.Instance.AllBalls >= balloon)
		{
			SelectCostType(2);
		}
	}

	public void ShowCreateConfirm()
	{
		m_goConfirm.SetActive(true);

		// Submit is called on both inputs before their values are copied into the confirm labels.
		m_inputName.Submit();
		m_inputPw.Submit();

		m_lblName.text = m_inputName.value;
		m_lblCPw.text = m_inputPw.value;
		
	}
}
