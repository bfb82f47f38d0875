/*
 * Defines the corps row used by both the list view and the search view, plus a search view that
 * looks up one corps by a numeric id typed into the input. Submitting the input clears the current
 * rows and, if the text parses as a ulong, sends Send2408_SearchCorps. The reply arrives through
 * UpdateView, which shows that single corps and requests its leader's head and VIP name. Clicking
 * a row opens that corps' detail view, and clicking the head opens the leader's profile. The join
 * button either sends the request directly or opens the password popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Game;
using DORVOZA.Common;


public class CorpsSearchItem : ListItem<CorpsDataVo>
{
	Transform myTran;
	private UISprite m_spHead;
	private UITexture m_texHead;
	private UILabel m_lblName;
	private UISprite m_spSex;
	private Button m_btnJoin;
	private Button m_btnHead;

	private UILabel m_lblId;
	private UILabel m_lblCName;
	private UILabel m_lblMembers;
	
	public override void Init(Transform rootTransform)
	{
		base.Init(rootTransform);
		// The whole row is itself a button, while BtnJoin and GoLeader are nested buttons with
		// their own handlers.
		transform.GetComponent<Button>().onClick = ClickItem;
		
		m_spHead = this.FindComponent<UISprite>("PHeadFg");
		m_texHead = this.FindComponent<UITexture>("PHeadFgTex");
		NGUITools.SetActive(m_texHead, false);
		
		m_lblName = this.FindComponent<UILabel>("LblPName");
		m_spSex = this.FindComponent<UISprite>("ImgPSex");
		
		m_btnJoin = this.FindComponent<Button>("BtnJoin");
		m_btnJoin.onClick += ClickJoin;
		m_btnJoin.label.text = TLanguage.GetContent(241040);
		m_btnHead = this.FindComponent<Button>("GoLeader");
		m_btnHead.onClick += ClickHead;
		
		m_lblId = this.FindComponent<UILabel>("LblID");
		m_lblCName = this.FindComponent<UILabel>("LblCName");
		m_lblMembers = this.FindComponent<UILabel>("LblMembers");

		m_HeadItem = new HeadItem(m_spHead, m_texHead);
	}

	private void ClickItem(GameObject go)
	{
		CorpsModel.Instance.OpenOtherCorpsView(curData.cid);
	}
	
	private void ClickJoin(GameObject go)
	{
		// With an empty password, the join request is sent at once with an empty string. Otherwise
		// CorpsModel shows the password prompt for this cid.
		if (string.IsNullOrEmpty(curData.password))
			CorpsControl.Instance.Send2401_ApplyJoinCorps(curData.cid,"");
		else
			CorpsModel.Instance.ShowJoinPassword(curData.cid);
	}

	private void ClickHead(GameObject go)
	{
		PersonCenterModule.Instance.OpenPersonInfoView(curData.pid);
	}

	public override void SetData(CorpsDataVo data)
	{
		base.SetData(data);
		
		SetPid(data.pid);
		m_lblId.text = curData.cid.ToString();
		m_lblCName.text = curData.cname;
		m_lblName.text = curData.roleName;
		// Shows the current member count over corps_member_limit, for example 12/30 when teamerNum
		// is 12 and the limit is 30.
		m_lblMembers.text = curData.teamerNum + "/" + TGlobalParam.GetInt("corps_member_limit");

		SetSex(curData.gender);
		// The join button is offered only while the corps state is SignUp.
		m_btnJoin.SetActive(CorpsModel.Instance.State == CorpsState.SignUp);
	}
	
	public void SetSex(int sex)
	{
		// Gender 1 shows the boy icon; any other value, including 0, shows the girl icon.
		if (sex == 1)
			m_spSex.spriteName = "icon_boy";
		else
			m_spSex.spriteName = "icon_girl";
	}

	public void SetName()
	{
		// Skips rows whose Init has not run yet. Otherwise it asks the base SetName to redraw the
		// leader name for curData.pid.
		if (m_lblName == null) return;
		SetName(curData.pid, m_lblName,1);
	}
}

public class CorpsSearchView : BaseView<CorpsSearchView> {
	public override string prefabName{get{return "CorpsSearchView";}}
	public override bool isFullUI { get { return true; } }
	public override  bool isNeedShowBg{get{ return true;}}
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }

	UIInput searchInput;

	private GameObject itemClone;
	private UIScrollView scrollView;
	private ItemListView<CorpsDataVo,CorpsSearchItem> itemList;

	protected override void Init ()
	{
		scrollView = this.FindComponent<UIScrollView>("SearchList");
		itemClone = FindTransform("SearchItem").gameObject;
		itemClone.SetActive(false);
		itemList = new ItemListView<CorpsDataVo,CorpsSearchItem>(itemClone, scrollView, 0, -90);

		searchInput = this.FindComponent<UIInput>("Input");
		searchInput.defaultText = TLanguage.GetContent(241059);

		this.FindComponent<Button>("BtnClose").onClick = ClickbtnClose;

		EventDelegate.Add(searchInput.onSubmit, new EventDelegate.Callback(onSubmit));

		EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);

		this.FindComponent<UILabel>("TtlName").text = TLanguage.GetContent(241041);
		this.FindComponent<UILabel>("TtlLeader").text = TLanguage.GetContent(241042);
		this.FindComponent<UILabel>("TtlMembers").text = TLanguage.GetContent(241043);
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
	}

	void onSubmit()
	{
		SearchFamily();
	}

	void SearchFamily()
	{
		itemList.CloseAllItem();

		// An empty search shows a tip. Text that does not parse as a ulong sends nothing, and the
		// rows stay closed after CloseAllItem.
		if (string.IsNullOrEmpty(searchInput.value))
		{
			NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241115), 2);
			return;
		}

		ulong pid;
		if(ulong.TryParse(searchInput.value,out pid))
		{
			CorpsControl.Instance.Send2408_SearchCorps(pid);
		}
	}

	public void UpdateView(CorpsDataVo data)
	{
		if (gameObject == null) return;

		// The single result is wrapped in one-element lists so it can go through the same
		// UpdateList and UpdateHead path as the full corps list.
		List<CorpsDataVo> dataList = new List<CorpsDataVo>();
		List<ulong> headPids = new List<ulong>();

		dataList.Add(data);
		headPids.Add(data.pid);
		itemList.UpdateList(dataList);
		itemList.UpdateHead(headPids);
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(headPids,false);
	}

	private void ClickbtnClose(GameObject go)
	{
		CloseView(0);
	}
}
