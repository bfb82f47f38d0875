/*
 * Shows the player's social lists in tabs (follows, fans, mutual, nearby, blacklist) as rows
 * cloned from a hidden template. Each tab click or open resets the FriendModel singleton and asks
 * it for that tab's list. Replies come back through OnGetNum, OnGetFriendList and the Update
 * methods, which rebuild or patch the FriendItem rows. UpdateView adds rows only past
 * itemList.Count, so paging after a drag grows the list, while ClearView empties it for a new tab.
 * The tab field is shared by the click handlers, SelectBtn, UpdateView and DragFinished, and
 * lastTab decides when the scroll position is reset.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class FriendView : BaseView<FriendView>
{	
	public override string prefabName
	{
		get{return "FriendView";}
	}
	
	public override ViewLayer layerType
	{
		get{ return ViewLayer.UI2;}
	}

	public override ViewType viewType { 
		get { return ViewType.NormalView; } 
	}

	public override bool isFullUI {
		get{return true;}
	}

	public override bool isNeedShowBg {
		get{return true;}
	}

	public FriendType Tab {
		get{return tab;}
	}
	
	private Button btnClose;
	
	private Button btnFans;//粉丝
	private Button btnFollow;//关注

	private Button btnEach;//互相关注

	private Button btnNear;//附近玩家

	private Button btnDefriend;	//仇敌黑名单

	private Button btnSearch;

	//刷新按钮
	private Button btnRefresh;
	
	private Button btnSetGay;
	private Button btnSaveGay;
	
	private UILabel lbFans;
	private UILabel lbFollow;

	private UILabel lbEach;

	private UILabel lbMyId;

	private UILabel lblTitlePos;
	
	private UIScrollView scrollView;
	private GameObject itemClone;
	private Button itemFollow;
	private Button itemInvite;
	private Button itemPlay;
	private Transform itemParent;

	/// <summary>
	/// The order filled in Init is the index SelectBtn uses: 0 Follow, 1 Fans, 2 Each, 3 Near, 4
	/// Defriend.
	/// </summary>
	private List<Button> listTwoStatusBtn = new List<Button>();
	
	private List<FriendItem> itemList = null;

	/// <summary>
	/// Set when DragFinished sends a page request and cleared by the next drag end, so two drag
	/// ends in a row never both send a request.
	/// </summary>
	private bool dragTag = false;

	/// <summary>
	/// Head URLs from the last UpdateHead call, kept so their load callbacks can be removed before
	/// a new set replaces them.
	/// </summary>
	private Dictionary<ulong,string> myheads = new Dictionary<ulong, string>();

	private GameObject emptyTips;

	#region 实现基类方法
	protected override void Init ()
	{
		// Stays null until ClearView runs on open. UpdateView and the other row methods read
		// itemList.Count, so ClearView must run before them.
		itemList = null;
		myheads = new Dictionary<ulong, string> ();
		listTwoStatusBtn = new List<Button> ();

		btnClose = this.FindComponent<Button>("BtnClose");
		btnClose.onClick += ClickbtnClose;

		lbFans = this.FindComponent<UILabel>("LbFans");
		lbFollow = this.FindComponent<UILabel>("LbFollow");
		lbEach = this.FindComponent<UILabel> ("LbEach");
		lbMyId = this.FindComponent<UILabel> ("LbMyId");
		
		emptyTips = this.FindTransform ("EmptyTips").gameObject;
		emptyTips.SetActive (false);

		btnFans = this.FindComponent<Button>("BtnFans");
		btnFollow = this.FindComponent<Button>("BtnFollow");
		btnEach = this.FindComponent<Button> ("BtnEach");
		btnNear = this.FindComponent<Button> ("BtnNear");
		btnDefriend = this.FindComponent<Button> ("BtnDefriendTab");

		// Plain assignment replaces any handler already on these buttons. All five tabs share
		// ClickBtnTab, which tells them apart by GameObject.
		btnFans.onClick = ClickBtnTab;
		btnFollow.onClick = ClickBtnTab;
		btnEach.onClick = ClickBtnTab;
		btnNear.onClick = ClickBtnTab;
		btnDefriend.onClick = ClickBtnTab;
		
		btnSearch = this.FindComponent<Button> ("BtnSearch");
		btnRefresh = this.FindComponent<Button> ("BtnReflesh");
		btnSearch.onClick = ClickSearch;
		btnRefresh.onClick = OnClickRefresh;

		btnSetGay = this.FindComponent<Button>("BtnSetGay");
		btnSetGay.onClick = ClickSetGay;
		btnSaveGay = this.FindComponent<Button> ("BtnSaveGay");
		btnSaveGay.onClick = ClickSaveGay;

		listTwoStatusBtn.Add (btnFollow);
		listTwoStatusBtn.Add (btnFans);
		listTwoStatusBtn.Add (btnEach);
		listTwoStatusBtn.Add (btnNear);
		listTwoStatusBtn.Add (btnDefriend);

		// Passes the tab's numeric value, so the right button is highlighted only when that value
		// matches the listTwoStatusBtn order.
		SelectBtn ((int)tab);

		scrollView = this.FindComponent<UIScrollView>("FriendList");
		scrollView.onDragFinished += DragFinished;

		itemClone = this.FindTransform("FriendItem").gameObject;
		itemFollow = itemClone.transform.FindChild("BtnRight/BtnAddFollow").GetComponent<Button>();
		itemInvite = itemClone.transform.FindChild("BtnRight/BtnAddInvite").GetComponent<Button>();
		itemClone.SetActive(false);
		itemParent = this.FindTransform("FriendList");
		// The template's position is row 0, and UpdateView steps each later row down by itemHight
		// from here.
		itemStartX = itemClone.transform.localPosition.x;
		itemStartY = itemClone.transform.localPosition.y;

		lblTitlePos = this.FindComponent<UILabel> ("LblTitlePos");
		lblTitlePos.text = TLanguage.GetContent (240070);
		btnRefresh.label.text = TLanguage.GetContent (240222);
		btnDefriend.label.text = TLanguage.GetContent (240515);
		this.FindComponent<UILabel> ("LblTitleGrade").text = TLanguage.GetContent (230007);

		// Removed again in Destory. It refreshes row names whenever VIP names arrive.
		EventDispatcher.AddEventListener (GameEvent.Receive_VIP_Name, UpdateVIPName);
	}
	
	public override void Destory ()
	{
		base.Destory ();
		listTwoStatusBtn.Clear();
		EventDispatcher.RemoveEventListener (GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();

		lbMyId.text = TLanguage.GetContent (240068, World.pid.ToString ());

		// Rows from an earlier opening are dropped before the new request, so old entries never
		// mix with the reply.
		ClearView ();
		SelectBtn ((int)tab);
		NGUITools.SetActive (lbMyId, true);
		btnSearch.SetActive (true);

		if (tab == FriendType.Defriend)
		    this.FindComponent<UILabel> ("Lblnofriend").text = TLanguage.GetContent (240532);
        else
            this.FindComponent<UILabel> ("Lblnofriend").text = TLanguage.GetContent (240071);

        // Sent last, after the view is cleared and the tab button is set.
        Singleton<FriendControl>.Instance.Send1600_FriendInfo (World.pid);
	}
	
	public override void AutoUpdateWhenTopClose ()
	{
	}

	protected override void HanderBeforeCloseView ()
	{
		base.HanderBeforeCloseView ();

		if (scrollView!=null)
			scrollView.ResetPosition ();
		// The blacklist tab is not kept across closes, so the next open starts on Follow. Clearing
		// lastTab makes the first UpdateView after reopening reset the scroll position.
		if (tab == FriendType.Defriend)
			tab = FriendType.Follow;
		lastTab = FriendType.Null;
	}
	#endregion

	//获取总个数
	public void OnGetNum(){
		// Does the same reset as a tab switch: rows and model paging are cleared, then the current
		// tab is requested as a byte.
		ClearView();
		Singleton<FriendModel>.Instance.Reset();
		Singleton<FriendModel>.Instance.SendUpdateList((byte)tab);
	}

	//获取列表
	public void OnGetFriendList(List<FriendData> friends){
		// The argument is not read; rows are built from the model's lists. On the Fans tab, the
		// new-fans count in LoginView is set to 0.
		this.UpdateView ();
		if (tab == FriendType.Fans)
			Singleton<LoginView>.Instance.OnGetNewFans (0);
	}

	
	//初始化按钮上的数量
	public void InitBtnNums(){
		lbFans.text = TLanguage.GetContent (240066,Singleton<FriendModel>.Instance.GetFansCount().ToString());
		lbFollow.text = TLanguage.GetContent (240065,Singleton<FriendModel>.Instance.GetFollowCount().ToString());
		lbEach.text = TLanguage.GetContent (240067, Singleton<FriendModel>.Instance.GetEachCount ().ToString ());
	}

	void ClickbtnClose(GameObject go)
	{
		CloseView ();
	}
	
	void ClickBtnTab(GameObject go)
	{
		lblTitlePos.text = TLanguage.GetContent (240070);
		// The old tab is kept so that UpdateView resets scrolling only when the tab has really
		// changed.
		lastTab = tab;
		if (go == btnFans.gameObject) {
			tab = FriendType.Fans;
			SelectBtn(1);
		}
		else if(go == btnFollow.gameObject)
		{
			tab = FriendType.Follow;
			SelectBtn(0);
		}
		else if (go == btnEach.gameObject) {
			tab = FriendType.Each;
			SelectBtn(2);
		}
		else if (go == btnDefriend.gameObject) {
			tab = FriendType.Defriend;
			SelectBtn(4);
		}
		else
		{
			// Any button not matched above falls through to the nearby tab, which also gets its
			// own title text.
			lblTitlePos.text = TLanguage.GetContent (240223);
			tab = FriendType.Near;
			SelectBtn(3);
		}
		
		scrollView.ResetPosition ();
		ClearView();
        Singleton<FriendModel>.Instance.Reset();
		Singleton<FriendModel>.Instance.SendUpdateList((byte)tab);
	}
	
	/// <summary>
	/// Hides and destroys every row, then starts a fresh list. When the list is null, it only
	/// creates the new list.
	/// </summary>
	void ClearView(){
		if (itemList != null){
			OutLog.Debug (this,itemList.Count);
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].SetActive(false);
				Destroy(itemList[i].transform.gameObject);
			}
		}
		itemList = new List<FriendItem>();
	}

	public void SetOpenTab(FriendType tabType){
		tab = tabType;
		SelectBtn ((int)tab);
	}


	FriendType tab = FriendType.Follow;
	FriendType lastTab = FriendType.Null;
	private float itemStartX;
	private float itemStartY;
	/// <summary>
	/// Adds rows only for friends[itemList.Count..]. Example: with 20 rows shown and 40 friends in
	/// the model, i runs 20..39, and row 25 lands at itemStartY - 2125.
	/// </summary>
	public void UpdateView(){
		if (!isOpened || !isLoaded || itemClone == null)
			return;
		List<ulong> tempPids = new List<ulong> ();
		// TempFriends serves the Fans, Near and Defriend tabs, while Follow and Each take their
		// own model lists.
		List<FriendData> friends = Singleton<FriendModel>.Instance.TempFriends;
		if (tab == FriendType.Follow)
			friends = Singleton<FriendModel>.Instance.GetFollows ();
		else if (tab == FriendType.Each)
			friends = Singleton<FriendModel>.Instance.GetEach ();

		if (friends == null)
			return;
		for (int i = itemList.Count; i < friends.Count; i++) {
			GameObject clone = GameObject.Instantiate (itemClone) as GameObject;
			clone.SetActive (true);
			clone.transform.parent = itemParent;
			clone.transform.localPosition = new Vector3 (itemStartX, itemStartY - itemHight * i, 0f);
			clone.transform.localScale = Vector3.one;

			FriendItem item = new FriendItem (clone);
			itemList.Add (item);
			item.SetData (friends [i]);
			tempPids.Add (friends[i].Id);
		}
		// DragFinished sets lastTab to tab, so a page added after a drag keeps the scroll
		// position.
		if (tab != lastTab) {
			scrollView.ResetPosition ();
		}

		emptyTips.SetActive (friends.Count == 0);
		InitBtnNums ();

		// Closes the waiting overlay opened by OnClickRefresh once the list is drawn.
		if (Singleton<WaitingView>.Instance.isOpened){
			Singleton<WaitingView>.Instance.CloseView(0f);
		}
		// VIP names are requested only for the rows added in this call.
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids (tempPids, false);
		UpdateGaySetNum ();
	}

	/// <summary>
	/// Applies TempFriends to the existing rows by index. Rows past its count keep their data, and
	/// no row is added.
	/// </summary>
	public void UpdateFriendData(){
		if (!isOpened || !isLoaded)
			return;
		List<FriendData> tempFriends = Singleton<FriendModel>.Instance.TempFriends;
		for (int i = 0; i < itemList.Count; i++) {
			if(i < tempFriends.Count)
				itemList[i].SetData(tempFriends[i]);
		}
		UpdateGaySetNum ();
	}

	/// <summary>
	/// The passed dictionary is kept by reference. Rows whose friend Id has no URL in it are left
	/// unchanged.
	/// </summary>
	public void UpdateHead(Dictionary<ulong,string> heads){
		foreach(string url in myheads.Values){
			AssetManager.Instance.RemoveHeadCallback(url);
		}
		myheads = heads;
		for (int i = 0; i < itemList.Count; i++) {
			if(heads.ContainsKey(itemList[i].friendData.Id))
			{
				itemList[i].UpdateHead(heads[itemList[i].friendData.Id]);
			}
		}
	}
	//更新VIP名
	public void UpdateVIPName(){
		if (itemList == null || itemList.Count <= 0)
			return;
		foreach(FriendItem item in itemList){
			if(item!=null)
			    item.SetName ();
		}
	}
	
	//更新Follow状态
	public void UpdateFollows(FriendData fd){
		// Stops at the first row whose friendData == fd.
		for (int i = 0; i < itemList.Count; i++) {
			if (itemList[i].friendData == fd)
			{
				itemList[i].UpdateFollow();
				return;
			}
		}
	}

	/// <summary>
	/// 更新Gay的设置状态
	/// </summary>
	public void UpdateGay(bool isSet){
		for (int i = 0; i < itemList.Count; i++) {
			itemList[i].UpdateGaySelect(isSet);
		}

		// Only entering select mode updates the save label.
		if(isSet) UpdateGaySaveNum();
	}
	/// <summary>
	/// 设置女闺密总人数
	/// </summary>
	public void UpdateGaySetNum(){
		// Shows the gayList count over the sfriend_num limit, e.g. "2/5" with 2 chosen and a limit
		// of 5.
		btnSetGay.label.text = TLanguage.GetContent(241238,Singleton<FriendModel>.Instance.gayList.Count + "/" + TGlobalParam.GetInt("sfriend_num"));
	}
	/// <summary>
	/// 保持女闺密的时候显示有多少个女闺密。
	/// </summary>
	public void UpdateGaySaveNum(){
		int num = TGlobalParam.GetInt ("sfriend_num");
		int gayNum = Singleton<FriendModel>.Instance.gayList.Count;
		// Below the limit the count gets one colour tag; at or above it, e.g. 5/5 or 6/5, it gets
		// the other.
		if (gayNum < num) {
			btnSaveGay.label.text = TLanguage.GetContent (241239, string.Format ("[1AD533]{0}/{1}[-]", gayNum, num));
		} else {
			btnSaveGay.label.text = TLanguage.GetContent (241239, string.Format ("[F33333]{0}/{1}[-]", gayNum, num));
		}
	}
	/// <summary>
	/// 点击查找好友
	/// </summary>
	/// <param name="go">Go.</param>
	void ClickSearch(GameObject go){
		Singleton<FriendModel>.Instance.OpenFriendSearchView (FriendSearchType.Friend);
	}

	//点击刷新按钮
	void OnClickRefresh(GameObject go){
		// The overlay stays open until UpdateView closes it.
		Singleton<WaitingView>.Instance.OpenView (0f, null);
		ClearView ();
		Singleton<PersonCenterModule>.Instance.GetNearInvitePlayer ();
	}

	/// <summary>
	/// 点击设置女闺密界面
	/// </summary>
	/// <param name="go">Go.</param>
	void ClickSetGay(GameObject go){
		btnSaveGay.SetActive(true);
		btnSetGay.SetActive (false);
		UpdateGay (true);
	}

	void ClickSaveGay(GameObject go){
		btnSaveGay.SetActive(false);
		btnSetGay.SetActive (true);
		Singleton<FriendControl>.Instance.Send1621_UpdateGayList ();
		UpdateGay (false);
	}

	
	//关注和邀请状态的切换
	void SelectBtn(int index){
		// Refresh shows only on Near (3) and the set button only on Follow (0). The save button
		// stays hidden until ClickSetGay.
		if (btnRefresh != null)
			btnRefresh.SetActive (index == 3);
		if (btnSetGay != null) {
			btnSetGay.SetActive(index == 0);
			btnSaveGay.SetActive (false);
		}
		for (int i = 0; i < listTwoStatusBtn.Count; i++) {
			if(i == index){
				NGUITools.SetActive(listTwoStatusBtn[i].background,false);
				NGUITools.SetActive(listTwoStatusBtn[i].highLight,true);
			}else
			{
				NGUITools.SetActive(listTwoStatusBtn[i].background,true);
				NGUITools.SetActive(listTwoStatusBtn[i].highLight,false);
			}
			// On the blacklist tab (4) only its own button is visible. On any other tab, every
			// button except the blacklist one is visible.
			if (index == 4) {
				listTwoStatusBtn[i].gameObject.SetActive(i==index);
			}else {
				listTwoStatusBtn[i].gameObject.SetActive(!(i==4));
			}
		}
	}

	private float itemHight = 85f;

	private void DragFinished(){
		lastTab = tab;
		// This reduces to itemHight*(startIndex-1) - 600. Example: startIndex 41 and pageNum 20
		// give 85*20*2 - 600 = 2800, so the next page is requested once the panel is above y 2800.
		float pos = itemHight * ((float)Singleton<FriendModel>.Instance.pageNum) * ((Singleton<FriendModel>.Instance.startIndex -1) / (float)Singleton<FriendModel>.Instance.pageNum) - 600;
		if (scrollView.panel.transform.localPosition.y > pos && !dragTag) {
			dragTag = true;
			Singleton<FriendModel>.Instance.SendUpdateList((byte)tab);
		}else{
			dragTag = false;
		}
	}
}
