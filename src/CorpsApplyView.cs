/*
 * Shows the players applying to join the corps and lets the user accept or reject each one, or
 * reject them all at once. Opening the view registers a listener for command 2407 and sends the
 * list request. OnGetList then fills the rows from CorpsModel.Instance.ApplyList and requests head
 * images and VIP names for those pids. Each row sends its decision through Send2402_HandleJoin and
 * then locks itself with hasDeal, so further clicks on that row do nothing. Destory removes the
 * 2407 listener.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class CorpsApplyMemberItem: ListItem<PPowerTeamApplyPlayer>
{
	/// <summary>
	/// Set once a decision has been sent for this row. SetData resets it to false, so a row that is
	/// reused for another player accepts clicks again.
	/// </summary>
	bool hasDeal;


	private Button btnAgree;
	private Button btnIgorn;
	
	public override void SetData(PPowerTeamApplyPlayer data)
	{
		base.SetData(data);
		SetPid(data.pid);
		hasDeal = false;

		SetText(data.name, "LblName");
		SetGender((byte)data.gender, "ImgSex");
		SetGradeSimple((int)data.score, "ImgGradeIcon", "LblGrade");

		if(m_HeadItem == null) m_HeadItem = new HeadItem(GetComponentWithCache<UISprite>("HeadFg"), GetComponentWithCache<UITexture>("PcHeadTex"));

		InitPersonCenterButton("BtnPersonCenter");

		btnAgree = this.FindComponent<Button>("BtnAgree");
		btnIgorn = this.FindComponent<Button>("BtnIgorn");

		// The handlers are assigned with = rather than added on every SetData, so a reused row
		// keeps only the closures for its current pid.
		btnAgree.onClick = (go) =>
		{
			if (hasDeal) return;
			CorpsControl.Instance.Send2402_HandleJoin(1,data.pid);
			SetDeal();
		};
		btnIgorn.onClick = (go) =>
		{
			if (hasDeal) return;
			CorpsControl.Instance.Send2402_HandleJoin(2,data.pid);
			SetDeal();
		};
	}

	public void SetDeal()
	{
		hasDeal = true;
	}
}




public class CorpsApplyView : BaseView<CorpsApplyView> {
	public override string prefabName{get{return "CorpsApplyView";}}
	public override bool isFullUI { get { return false; } }
	public override  bool isNeedShowBg{get{ return false;}}
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	
	private ItemListView<PPowerTeamApplyPlayer,CorpsApplyMemberItem> memberList;
	
	private Button btnAllIgorn;

	protected override void Init ()
	{
		base.Init ();

		FindComponent<Button>("BtnClose").onClick = (go) => {
			CloseView(0);
			CorpsMemberView.Instance.RefreshData();
		};

		GameObject itemClone = FindTransform("MemberItem").gameObject;
		itemClone.SetActive(false);
		memberList = new ItemListView<PPowerTeamApplyPlayer,CorpsApplyMemberItem>(
			itemClone, FindComponent<UIScrollView>("MemberList"), 0, -85);

		btnAllIgorn = FindComponent<Button>("BtnAllIgorn");
		btnAllIgorn.onClick = IgornAll;
	}

	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();

		GetApplyList();
	}
	
	public override void Destory ()
	{
		CmdEventDispatcher.RemoveCmdListener(2407,OnGetList);
		base.Destory ();
		memberList.ItemList.Clear();
	}

	public void GetApplyList()
	{
		if (gameObject == null) return;
		CmdEventDispatcher.AddCmdListener(2407,OnGetList);
		CorpsControl.Instance.Send2407_ShowApplyList();
	}

	void OnGetList()
	{
		List<ulong> pids = new List<ulong>();
		for(int i = 0; i < CorpsModel.Instance.ApplyList.Count; i++)
		{
			pids.Add(CorpsModel.Instance.ApplyList[i].pid);
		}
		memberList.UpdateList(CorpsModel.Instance.ApplyList);
		memberList.UpdateHead(pids);
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(pids,false);
	}

	void IgornAll(GameObject go)
	{
		// Sends one reject-all request (code 3, pid 0). It then marks every row as dealt so that
		// their own buttons stop sending.
		CorpsControl.Instance.Send2402_HandleJoin(3,0);
		for(int i = 0; i < memberList.ItemList.Count; i++)
		{
			memberList.ItemList[i].SetDeal();
		}
	}
}
