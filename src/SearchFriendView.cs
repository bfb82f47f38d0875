/*
 * Searches players by the text typed in the input and lists the results. The search button or
 * submitting the input sends the query and empties the list. OnSearchFriend then receives the
 * reply, requests VIP names for the found ids and rebuilds every row. Each row is a clone of a
 * hidden template with a SearchFriendItem added, which fills the labels, loads the avatar and
 * opens the person center on click. Closing returns to the chat view or to FriendView, depending
 * on where the search was opened from.
 */
using UnityEngine;
using Com.Data;
using System.Collections.Generic;
using DORVOZA.Common;

public class SearchFriendItem : MonoBehaviour{
	private UILabel lbName;
	public FriendData friendData;
	private UISprite spSex;
	private UILabel lbLocation;
	private UILabel lbLevel;
	
	private Button btnAddFollow;
	private Button btnPersonCenter;
	
	private UISprite spAddFollow;
	
	private UISprite spHead;
	
	private UITexture texHead;

	private AddFollowButton addFollowButton;

	// Use this for initialization
	void Awake () {
		lbName = transform.FindChild ("LbName").GetComponent<UILabel> ();
		spSex = transform.FindChild ("ImgSex").GetComponent<UISprite> ();
		lbLocation = transform.FindChild ("LbLocation").GetComponent<UILabel> ();
		lbLevel = transform.FindChild ("LbLevel").GetComponent<UILabel> ();
		btnAddFollow = transform.FindChild ("BtnAddFollow").GetComponent<Button> ();
		btnPersonCenter = transform.FindChild ("BtnPersonCenter").GetComponent<Button> ();
		// The decorator handles the follow button, and SetData gives it the friend's Id.
		addFollowButton = AddFollowButton.Decorate(btnAddFollow, 0);

		btnPersonCenter.onClick += ClickPersonCenter;

		spHead = transform.FindChild ("IconHead").FindChild ("HeadFg").GetComponent<UISprite> ();
		texHead = transform.FindChild ("IconHead").FindChild ("PcHeadTex").GetComponent<UITexture> ();
		NGUITools.SetActive(texHead,false);
	}
	
	public void SetData(FriendData friendData){
		this.friendData = friendData;
		lbName.text = friendData.Name;
		SetSex (friendData.Sex);
		lbLocation.text = friendData.Location.ToString ();
		lbLevel.text = friendData.Level.ToString();
		UpdateFollow (friendData);
		// The default head is picked by Id: Id 7 gives 7 % 3 + 1 = 2, so "friendhead2". It stays
		// until an avatar loads.
		spHead.spriteName = "friendhead" + ((friendData.Id %3) + 1);
		if (friendData.AvatarUrl.Length > 0) {
			AssetManager.Instance.LoadHead(friendData.AvatarUrl, (Object obj) =>{
					Texture2D texture = obj as Texture2D;
					// The loaded texture is applied only while this item exists and the view is
					// still open. An item already destroyed would otherwise be touched.
					if(texture != null && this != null && Singleton<SearchFriendView>.Instance.isOpened)
					{
						NGUITools.SetActive(texHead,true);
						texHead.mainTexture = texture;
						NGUITools.SetActive(spHead,false);
					}
				});
		}
		// Overwrites the level set above with the grade name derived from Score.
		lbLevel.text = PersonCenterModule.GetGradeNameAndStar ((int)friendData.Score);
		addFollowButton.SetId (friendData.Id);
	}
	//获取vip名并设置
	public void SetName(){
		if (friendData == null)
			return;
		Singleton<PersonCenterModule>.Instance.SetVIPName(friendData.Id,lbName, 1);
	}
	
	/// <summary>
	/// 1 picks the boy icon; any other value picks the girl icon.
	/// </summary>
	public void SetSex(int sex){
		if(sex == 1) 
			spSex.spriteName = "icon_boy";
		else
			spSex.spriteName = "icon_girl";
	}
	void ClickAddFollow(GameObject go){
		if (!friendData.IsFollow) {
			Singleton<FriendControl>.Instance.Send1603_AddFocus(friendData.Id);
		}else{
			Singleton<FriendControl>.Instance.Send1608_DelFocus(friendData.Id);
		}
	}

	void ClickPersonCenter(GameObject go){
		Singleton<PersonCenterModule>.Instance.OpenCenterView (friendData.Id);
	}

	//更新关注状态
	public void UpdateFollow(FriendData fd){
	}
}

public class SearchFriendView : BaseView<SearchFriendView>
{
	public override string prefabName
	{
		get{return "SearchFriendView";}
	}
	
	public override ViewLayer layerType
	{
		get{ return ViewLayer.UI2;}
	}

	public override ViewType viewType { get { return ViewType.NormalView; } }

	public override bool isFullUI {
		get{return true;}
	}

	public override bool isNeedShowBg {
		get{return true;}
	}
	
	private Button btnClose;

	private Button btnSearch;
	
	private UIScrollView scrollView;
	private GameObject itemClone;
	private Transform itemParent;

	private UIInput input;

	private List<SearchFriendItem> itemList;
	private List<FriendData> friends;
	
	#region 实现基类方法
	protected override void Init ()
	{
		btnClose = this.FindComponent<Button>("BtnClose");
		btnClose.onClick += ClickbtnClose;

		btnSearch = this.FindComponent<Button> ("BtnSearch");
		btnSearch.onClick += ClickSearch;

		scrollView = this.FindComponent<UIScrollView>("FriendList");
		
		itemClone = this.FindTransform("FriendItem").gameObject;
		itemClone.SetActive(false);
		itemParent = this.FindTransform("FriendList");
		itemStartX = itemClone.transform.localPosition.x;
		itemStartY = itemClone.transform.localPosition.y;

		input = transform.FindChild ("Input").GetComponent<UIInput> ();
		EventDelegate.Add(input.onSubmit, onSubmit);
		this.FindComponent<UILabel> ("LblTitleName").text = TLanguage.GetContent (240069);
		this.FindComponent<UILabel> ("LblTitlePos").text = TLanguage.GetContent (240070);
		input.defaultText = TLanguage.GetContent (240072);
		this.FindComponent<UILabel> ("LblTitleGrade").text = TLanguage.GetContent (230007);

		EventDispatcher.AddEventListener (GameEvent.Receive_VIP_Name, UpdateVIPName);
	}
	
	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();
		// Rows from the last opening are dropped and friends is cleared, so the view opens empty.
		ClearList ();
		friends = null;
	}
	
	public override void Destory()
	{
		ClearList();
		base.Destory();
		EventDispatcher.RemoveEventListener (GameEvent.Receive_VIP_Name, UpdateVIPName);
	}

	#endregion


	public void OnGetFriendList(List<FriendData> friends){
		this.friends = friends;
		this.UpdateView ();
	}
	
	void ClickbtnClose(GameObject go)
	{
		CloseView ();

		// Returns to where the search came from: the SDK chat view for Chat, FriendView otherwise.
		if (Singleton<FriendModel>.Instance.curSearchOpenType == FriendSearchType.Chat)
			Com.SDK.SDKManager.openChatView ();
		else
			Singleton<FriendView>.Instance.OpenView ();
	}

	
	/// <summary>
	/// Unlike FriendView, every call destroys and rebuilds all rows from friends. So friends must
	/// already be set by OnGetFriendList or OnSearchFriend.
	/// </summary>
	public void UpdateView(){
		if (!isOpened || !isLoaded)
			return;
		ClearList ();
		List<FriendData> tempFriends = friends;
		for (int i = 0; i < tempFriends.Count; i++) {
			GameObject clone = GameObject.Instantiate(itemClone) as GameObject;
			clone.SetActive(true);
			clone.transform.parent = itemParent;
			// Rows step down from the template position. Row 2 sits at startY-170.
			clone.transform.localPosition = new Vector3(itemStartX, itemStartY - itemHight * i, 0f);
			clone.transform.localScale = Vector3.one;
			SearchFriendItem item = clone.AddComponent<SearchFriendItem>();
			itemList.Add(item);
			item.SetData(tempFriends[i]);
		}
		scrollView.UpdatePosition ();
	}
	

	//更新VIP名
	void UpdateVIPName(){
		foreach(SearchFriendItem item in itemList){
			if(item != null)
				item.SetName ();
		}
	}
	
	//清除List
	void ClearList(){
		// Hides and destroys each row's object, then starts a new list. When the list is null, it
		// only creates the new list.
		if (itemList != null){
			for (int i = 0; i < itemList.Count; i++)
			{
				itemList[i].gameObject.SetActive(false);
				Destroy(itemList[i].gameObject);
			}
		}
		itemList = new List<SearchFriendItem>();
	}

	//更新Follow状态
	public void UpdateFollows(FriendData fd){
		for (int i = 0; i < itemList.Count; i++) {
			// Rows are matched by Id, so a different FriendData object for the same player still
			// finds its row.
			if (itemList[i].friendData.Id == fd.Id)
			{
				itemList[i].UpdateFollow(fd);
				return;
			}
		}
	}

	float itemHight = 85f;
	float itemStartX, itemStartY;
	void ClickSearch(GameObject go){
		SearchFriend ();
	}

	void onSubmit(){
		SearchFriend ();
	}

	void SearchFriend(){
		// Old rows are cleared right after the query is sent, and OnSearchFriend draws the reply.
		Singleton<FriendControl>.Instance.Send1611_SearchFriend (input.value);
		ClearList ();
		scrollView.UpdatePosition ();
	}

	public void OnSearchFriend(List<FriendData> friends){
		List<ulong> tempPids = new List<ulong>();
		foreach(FriendData fd in friends)
		{
			tempPids.Add (fd.Id);
		}
		// Names are requested before the rows are built. UpdateVIPName applies them when
		// Receive_VIP_Name fires.
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids (tempPids, false);
		this.friends = friends;
		this.UpdateView ();
	}
}
