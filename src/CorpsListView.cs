/*
 * Shows all corps in a scrolling list, with buttons to create, search, refresh, read the
 * description and open the match schedule. Opening the view sends Send2409_GetCorpsList. The reply
 * arrives through UpdateList, which fills the rows and requests leader heads and VIP names. The
 * Receive_VIP_Name event then makes every row redraw its leader name. The create and match buttons
 * follow CorpsModel.Instance.State, and UpdateNearMatchTime fills the tip label from the state and
 * a time value.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Game;
using DORVOZA.Common;

public class CorpsListView : BaseView<CorpsListView> {
	public override string prefabName{get{return "CorpsListView";}}
	public override bool isFullUI { get { return true; } }
	public override  bool isNeedShowBg{get{ return true;}}
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }

	private GameObject itemClone;
	private UIScrollView scrollView;
	/// <summary>
	/// The rows are CorpsSearchItem, the same row type the search view uses, cloned from the hidden
	/// CorpsItem template.
	/// </summary>
	private ItemListView<CorpsDataVo,CorpsSearchItem> itemList;

	private UILabel m_lblTip;
	
	private Button m_btnSearch;
	private Button m_btnDesc;
	private Button m_btnCreate;
	private Button m_btnMatch;
	private Button m_btnReflesh;

	protected override void Init ()
	{
		scrollView = this.FindComponent<UIScrollView>("CorpsList");
		itemClone = FindTransform("CorpsItem").gameObject;
		itemClone.SetActive(false);
		itemList = new ItemListView<CorpsDataVo,CorpsSearchItem>(itemClone, scrollView, 0, -90);

		m_lblTip = this.FindComponent<UILabel>("LblMatchTip");

		this.FindComponent<Button>("BtnClose").onClick = ClickbtnClose;

		m_btnCreate = this.FindComponent<Button>("BtnCreate");
		m_btnCreate.onClick = OnClickCreate;
		m_btnCreate.label.text = TLanguage.GetContent(241037);
		m_btnMatch = this.FindComponent<Button>("BtnMatch");
		m_btnMatch.onClick = OnClickMatch;
		m_btnMatch.label.text = TLanguage.GetContent(241094);
		m_btnSearch = this.FindComponent<Button>("BtnSearch");
		m_btnSearch.onClick = OnClickSearch;
		m_btnSearch.label.text = TLanguage.GetContent(241039);
		m_btnDesc = this.FindComponent<Button>("BtnDesc");
		m_btnDesc.onClick = OnClickDesc;
		m_btnDesc.label.text = TLanguage.GetContent(241038);
		m_btnReflesh = this.FindComponent<Button>("BtnReflesh");
		m_btnReflesh.onClick = OnClickReflesh;
		m_btnReflesh.label.text = TLanguage.GetContent(240222);

		this.FindComponent<UILabel>("TtlName").text = TLanguage.GetContent(241041);
		this.FindComponent<UILabel>("TtlLeader").text = TLanguage.GetContent(241042);
		this.FindComponent<UILabel>("TtlMembers").text = TLanguage.GetContent(241043);

		this.FindComponent<UILabel>("LblJPwDesc").text = TLanguage.GetContent(241046);
		this.FindComponent<UILabel>("LblJPassword").text = TLanguage.GetContent(241045);

		// This listener is paired with its removal in Destory.
		EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}
	
	public override void Destory ()
	{
		base.Destory ();
		itemList.ItemList.Clear();

		EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	private void UpdateVIPName()
	{
		foreach(CorpsSearchItem item in itemList.ItemList)
		{
			item.SetName();
		}
	}

	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();

		CorpsControl.Instance.Send2409_GetCorpsList();

		// The create button is visible only during SignUp.
		m_btnCreate.SetActive(CorpsModel.Instance.State == CorpsState.SignUp);
		// The match button shows in Prepare, ReadyFight or Fight. The negated condition is true
		// exactly when State is Prepare or ReadyFight.
		m_btnMatch.SetActive(!(CorpsModel.Instance.State != CorpsState.Prepare && CorpsModel.Instance.State != CorpsState.ReadyFight)
		                     ||CorpsModel.Instance.State == CorpsState.Fight);
	}

	public void UpdateList(List<CorpsDataVo> corpsList, List<ulong> pids)
	{
		// Ignores replies that arrive after the view's objects are gone.
		if (gameObject == null) return;

		itemList.UpdateList(corpsList);
		// An empty pid list skips the head and VIP-name requests, but the corps list is still
		// passed to UpdateList.
		if (pids.Count > 0)
		{
			itemList.UpdateHead(pids);
			Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids, false);
		}
	}

	public void UpdateNearMatchTime(uint time)
	{
		if (gameObject == null) return;

		if (CorpsModel.Instance.State == CorpsState.SignUp)
		{
			m_lblTip.text = TLanguage.GetContent(241091, TGlobalParam.GetString("corps_continue_time"));
		}
		else
		{
			// A time of 0 clears the tip. Any other value is converted from seconds with
			// CommonUtils.GetDateTimeBySecond and formatted to the minute.
			if (time != 0) 
				m_lblTip.text = TLanguage.GetContent(241092, CommonUtils.GetDateTimeBySecond(time).ToString("yyyy-MM-dd HH:mm"));
			else 
				m_lblTip.text = "";
		}
	}

	private void ClickbtnClose(GameObject go)
	{
		CloseView(0);
	}

	private void OnClickCreate(GameObject go)
	{
		// Creating a corps needs gradeStar to reach corps_grade_limit and the corps count to stay
		// below corps_count_limit. For example, with a limit of 50 and 50 existing corps, the
		// second check blocks it.
		if (Singleton<PersonCenterModule>.Instance.myPcData.gradeStar < TGlobalParam.GetInt("corps_grade_limit"))
		{
			NotifyView.Instance.ShowMiddleAutoClose(241048,2);
			return;
		}

		if (CorpsModel.Instance.corpsTeamCount >= TGlobalParam.GetInt("corps_count_limit"))
		{
			NotifyView.Instance.ShowMiddleAutoClose(241049,2);
			return;
		}

		CorpsCreateView.Instance.OpenView();
	}

	private void OnClickMatch(GameObject go)
	{
		CorpsScheduleView.Instance.OpenView();
	}

	private void OnClickSearch(GameObject go)
	{
		CorpsSearchView.Instance.OpenView();
	}

	private void OnClickDesc(GameObject go)
	{
		CommonDescView.Instance.ShowDescView(241089,241087);
	}

	private void OnClickReflesh(GameObject go)
	{
		CorpsControl.Instance.Send2409_GetCorpsList();
	}
}
