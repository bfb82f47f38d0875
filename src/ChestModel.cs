/*
 * Keeps the player's chest and shop state as a singleton model: owned snake skins, speed effects,
 * lights and wings, balloon, candy and gold-leaf counts, invite progress and the level of each
 * snake type. The Req methods send ClothesModule_15 messages, and the Update and Set methods take
 * decoded replies, rebuild the lists and refresh the open views. UpdateSnakeListView is the main
 * step. It merges owned skins with skins still for sale under the current tab, sorts them, and
 * closes the WaitingView that ReqGetShopInfo opened. Owned skin ids are also saved as a comma
 * string in SettingCfg.outlineGetSnake, so GetOutlineSnakeList can rebuild the list later.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

/// <summary>
/// 宝箱数据Model
/// </summary>
public class ChestModel : BaseModel<ChestModel> {
	/// <summary>
	/// 移动拥有的蛇皮列表，包括xml里的
	/// </summary>
	public List<int> listGetSnakes;
	
	/// <summary>
	/// 移动拥有的特效列表
	/// </summary>
	public List<int> listGetSpeedFx;

	/// <summary>
	/// 已获得的灯id列表
	/// </summary>
	public List<int> listGetLight;

	/// <summary>
	/// 已拥有的翅膀
	/// </summary>
	public List<int> listGetWings;

	/// <summary>
	/// 1524下发的蛇等级列表
	/// </summary>
	public Dictionary<int,int> teamSnakeLevel;
	
	//总共气球数量
	private uint _AllBalls;
	//每日获得气球数量
	private uint _TodayGetBalls;
	//每月获得气球数量
	private uint _MonthGetBalls;
	//拥有糖果数量
	private uint _CandyNum;
	//邀请级别
	private uint _inviteLevel;
	//累积邀请次数
	private uint _inviteNum;
	
	/// <summary>
	/// 总气球数量
	/// </summary>
	public uint AllBalls {
		set { _AllBalls = value;}
		get { return _AllBalls;}
	}
	
	/// <summary>
	/// 获得气球数量
	/// </summary>
	public uint TodayGetBalls {
		set { _TodayGetBalls = value;}
		get { return _TodayGetBalls ;}
	}
	/// <summary>
	/// 每月气球数量
	/// </summary>
	public uint MonthGetBalls {
		set {_MonthGetBalls = value;}
		get { return _MonthGetBalls;}
	}
	
	/// <summary>
	/// 糖果数量
	/// </summary>
	public uint CandyNum {
		set { _CandyNum = value;}
		get { return _CandyNum;}
	}
	
	/// <summary>
	/// 请求蛇列表和状态列表
	/// </summary>
	public List<TPlayer> listViewSnake = new List<TPlayer>();
	
	/// <summary>
	/// 蛇限购列表
	/// </summary>
	public Dictionary<int,int> dicSnakeLimitSell = new Dictionary<int, int>();
	
	/// <summary>
	/// tab的显示类型
	/// </summary>
	public GetTabType tabType = GetTabType.All;
	
	/// <summary>
	/// 蛇数据new的状态
	/// </summary>
	public List<int> listSnakeNewStatus = new List<int>();

	private bool _isOpenView = false;
	/// <summary>
	/// On any change, whether opening or closing, the current new-status ids are marked as seen and
	/// sent to the server, and the chest mark is checked again. This runs before _isOpenView is
	/// stored.
	/// </summary>
	public bool isOpenView {
		set {
			if (_isOpenView != value) {
				UpdateSnakeNewStatus();
				CheckIsShowMark();
			}
			_isOpenView = value;
		}
		get {
			return _isOpenView;
		}
	}	

	/// <summary>
	/// 邀请 是否领取的奖励 0否，1.始
	/// </summary>
	public uint canGetReward =0;
	public uint inviteLevel {
		set {  _inviteLevel = value;}
		get { return _inviteLevel;}
	}
	/// <summary>
	///好友邀请数量
	/// </summary>
	public uint inviteNum {
		set { _inviteNum = value;}
		get { return _inviteNum;}
	}
	
	/// <summary>
	/// 点击蛇item详情时保存的当前蛇id
	/// </summary>
	public int curDetailId = 0;
	/// <summary>
	/// 请求当前详情页所处的tabtype
	/// </summary>
	public ChestSTabType curStabType = ChestSTabType.Chest;
	
	public ChestModel()
	{
		listGetSnakes = new List<int>();
		listGetSpeedFx = new List<int>();
		listGetLight = new List<int>();
		listGetWings = new List<int>();
		teamSnakeLevel = new Dictionary<int, int>();
		
		// The handler sets the field directly, not through the setter, so switching user sends no
		// new-status request.
		EventDispatcher.AddEventListener(GameEvent.Switch_User_Complete, ResetChestData);
	}
	
	private void ResetChestData()
	{
		_isOpenView = false;
	}
	
	#region 请求
	public void ReqGetShopInfo()
	{
		// This waiting view stays open until UpdateSnakeListView closes it at its end.
		Singleton<WaitingView>.Instance.OpenView();
		MemoryStream _stream = new MemoryStream();
		ClothesModule_15.Send_1500(_stream);
	}

	public void ReqGetBuySnake(int snakeId)
	{
		MemoryStream _stream = new MemoryStream();
		ClothesModule_15.Send_1503(_stream,(uint)snakeId);
	}
	public void ReqGetShopLimitInfo()
	{
		MemoryStream _stream = new MemoryStream();
		ClothesModule_15.Send_1504(_stream);
	}
	public void ReqUseSnakeModel(int snakeId,int type)
	{
		MemoryStream _stream = new MemoryStream();
		ClothesModule_15.Send_1505(_stream,(uint)snakeId,(byte)type);
	}
	
	public void ReqSnakeNewStatus()
	{
		MemoryStream	_stream = new MemoryStream();
		
		List<string> listInt = new List<string>();
		for(int i=0;i<listSnakeNewStatus.Count;i++)
		{
			listInt.Add(listSnakeNewStatus[i].ToString());
		}
		// The payload is the seen ids followed by five colon-separated fields, for example
		// "3,7:n:w:p:0:a" for ids {3,7}. An empty list yields a leading empty segment, as in
		// ":n:w:p:0:a".
		string snakeStr = string.Join(",",listInt.ToArray());
        string verStr = snakeStr +":"+ Singleton<LoginModel>.Instance.noticeVer + ":" 
                    + Singleton<LoginModel>.Instance.wechatVer + ":" + Singleton<LoginModel>.Instance.plantVer + ":"+ 0 + ":" + Singleton<LoginModel>.Instance.activityVer;
		ClothesModule_15.Send_1506(_stream,verStr);
	}
	
	public void ReqGetInviteInfo()
	{
		MemoryStream	_stream = new MemoryStream();
		ClothesModule_15.Send_1507(_stream);
	}
	
	public void ReqGetInviteReward()
	{
		Singleton<WaitingView>.Instance.OpenView();
		MemoryStream	_stream = new MemoryStream();
		ClothesModule_15.Send_1508(_stream);
	}
	#endregion

	#region 解包
	
	/// <summary>
	/// 获取移动已获得的蛇皮列表
	/// </summary>
	public void UpdateGetSnakeList(List<uint> list)
	{
		// Replaces the owned list with the server's list and saves it as a comma string. It then
		// asks for limit counts, and UpdateSnakeLimitInfo uses those counts to rebuild the view.
		listGetSnakes.Clear();
		List<string> newList = new List<string>();
		for (int i=0; i<list.Count; i++) {
			listGetSnakes.Add((int)list[i]);
			newList.Add(list[i].ToString());
		}
		SettingCfg.outlineGetSnake = string.Join(",", newList.ToArray());
		ReqGetShopLimitInfo();
	}
	
	/// <summary>
	/// 获取移动已获得特效列表
	/// </summary>
	public void UpdateGetSpeedFxList(List<uint> list)
	{
		listGetSpeedFx.Clear ();
		for (int i=0; i<list.Count; i++) 
		{
			listGetSpeedFx.Add((int)list[i]);
		}
		// The random speed effect id is appended after the server ids, so it is always in the
		// owned list.
		listGetSpeedFx.Add(TSpeedEffect.GetRandomId());
	}
	
	public void AddSpeedFxAndUse(int id)
	{
		// The id is added only if missing. The use request then sends type 2, while lights use 3
		// and wings use 5.
		if(!listGetSpeedFx.Contains(id)) listGetSpeedFx.Add(id);

		Singleton<ChestModel>.Instance.ReqUseSnakeModel(id,2);
	}
	
	/// <summary>
	/// 获取已获得的灯id列表
	/// </summary>
	public void UpdateGetLightList(List<byte> list)
	{
		listGetLight.Clear ();
		for (int i=0; i<list.Count; i++) 
		{
			// Ids missing from the TLight config are logged and dropped. The random light id is
			// appended afterwards in every case.
			if(TLight.Contains(list[i]))
				listGetLight.Add(list[i]);
			else
				OutLog.Error(null,"light not exist id="+list[i]);
		}
		listGetLight.Add(TLight.GetIsRandomId());
	}
	
	public void AddLightAndUse(int id)
	{
		if(!listGetLight.Contains(id)) listGetLight.Add(id);
		Singleton<ChestModel>.Instance.ReqUseSnakeModel(id,3);
	}
	
	/// <summary>
	/// 获取已获得的翅膀id列表
	/// </summary>
	public void UpdateGetWingsList(List<uint> list)
	{
		listGetWings.Clear ();
		
		for (int i=0; i<list.Count; i++) {
			if(TWings.Contains((int)list[i]))
				listGetWings.Add((int)list[i]);
			else
				OutLog.Error(null,"wing not exist id="+list[i]);
		}
		
		// Id 0 is always appended after the checked ids. The wings tab refreshes only when
		// ChestView is open.
		listGetWings.Add(0);

		if(Singleton<ChestView>.Instance.isOpened) Singleton<ChestView>.Instance.UpdateWingsTab();
	}
	
	public void AddWingsAndUse(int id)
	{
		if(!listGetWings.Contains(id)) listGetWings.Add(id);
		
		Singleton<ChestModel>.Instance.ReqUseSnakeModel(id, 5);
	}
	
	#endregion

	#region 通用方法
	public void SetSnakeNewStatus(string str)
	{
		listSnakeNewStatus.Clear();
		// A null or empty string leaves the list empty and returns before CheckIsShowMark.
		if(string.IsNullOrEmpty(str))
			return;
		
		List<string> listInt = new List<string>(str.Split(','));
		
		for(int i=0;i<listInt.Count;i++)
		{
			try
			{
				// Entries that fail to parse are logged and skipped, so "4,x,9" gives [4,9].
				listSnakeNewStatus.Add(int.Parse(listInt[i]));
			}
			catch (System.Exception err)
			{
				OutLog.Error(null,"Error:SetSnakeNewStatus, "+ listInt[i]);
			}
		}

		CheckIsShowMark();
	}

	public void CheckIsShowMark()
	{
		// The mark shows for a new skin, or for a new decoration formula when not in the DJ
		// version. Otherwise it is hidden.
		if(IsHasNewSnake())
		{
			Singleton<LoginView>.Instance.IsShowChestMark(true);
		}else if(Singleton<DecorationModel>.Instance.haveNewFormula && !World.IsDJVersion())
		{
			Singleton<LoginView>.Instance.IsShowChestMark(true);
		}else
			Singleton<LoginView>.Instance.IsShowChestMark(false);
	}

	public void UpdateSnakeNewStatus()
	{
		listSnakeNewStatus.Clear();
		// The list is replaced with the full current new-status set. After this, IsHasNewSnake
		// finds nothing unseen until that set changes.
		listSnakeNewStatus = TPlayer.GetNewStatusId();
		
		ReqSnakeNewStatus();
	}

	public void UseSnakeResp(int sanke)
	{
		Singleton<LoginModel>.Instance.snakeModel = sanke;
		Singleton<SnakeDetailView>.Instance.RefleshView();
		Singleton<ChestView>.Instance.UpdateUseStatus ();
	}
	
	public bool IsHasNewSnake()
	{
		List<int> newSnakes = TPlayer.GetNewStatusId ();
		for(int i=0;i<newSnakes.Count;i++)
		{
			// Returns true as soon as any current new-status id is missing from the seen list. New
			// {5,8} with seen {5} gives true.
			if(!listSnakeNewStatus.Contains(newSnakes[i]))
				return true;
		}
		return false;
	}
	
	public bool IsSnakeHasGet(int snakeId)
	{
		if(listGetSnakes.Contains(snakeId)) return true;
		else return false;
	}	
	
	/// <summary>
	/// 新蛇皮被购买成功
	/// </summary>
	public void AddGetSnakeClothes(uint snakeId)
	{
		// The id is appended as is. The saved string is then rebuilt from the whole list.
		listGetSnakes.Add((int)snakeId);
		Singleton<SnakeDetailView>.Instance.RefleshView();
		UpdateSnakeListView();
		
		List<string> snake = new List<string>();
		for(int i=0; i<listGetSnakes.Count; i++)
		{
			snake.Add(listGetSnakes[i].ToString());
		}
		SettingCfg.outlineGetSnake = string.Join(",",snake.ToArray());
	}
	
	/// <summary>
	/// 更新蛇限购信息
	/// </summary>
	public void UpdateSnakeLimitInfo(List<PClothesShopItem> snakeSell)
	{
		dicSnakeLimitSell.Clear();
		
		for (int i=0; i<snakeSell.Count; i++) {
			int snakeId = (int)snakeSell[i].clothes_id;
			int buyCount = (int)snakeSell[i].buy_count;
			// Dictionary.Add throws on a repeated clothes_id, so each id must appear only once in
			// the reply.
			dicSnakeLimitSell.Add(snakeId,buyCount);
		}
		
		UpdateSnakeListView();
	}
	
	/// <summary>
	/// 刷新气球和糖果数量
	/// </summary>
	public void SetBallonNum(uint all)
	{
		AllBalls = all;
		Singleton<ChestView>.Instance.UpdateBallonView();
		Singleton<MysteryShopView>.Instance.UpdateBallonView();
	}
	
	public void SetCandyNum(uint num)
	{
		CandyNum = num;
		Singleton<ChestView>.Instance.UpdateCandyNumView();
		Singleton<MysteryShopView>.Instance.UpdateCandyView();
	}	
	
	public void SetGoldLeafNum(uint num)
	{
		World.myInfo.goldLeaves = num;
		Singleton<ChestView>.Instance.UpdateLeafNumView();
		Singleton<MallView>.Instance.UpdateLeafNumView();//商城
		Singleton<TreasureView>.Instance.UpdateLeafNumView();//宝藏
		Singleton<MysteryShopView>.Instance.UpdateGoldLeafView();
	}
	
	/// <summary>
	/// 获取某个蛇已售数量
	/// </summary>
	public int GetSnakeSellCount(int snakeId)
	{
		// A skin with no entry counts as 0 sold.
		int sellCount = 0;
		if(dicSnakeLimitSell.ContainsKey(snakeId))
			sellCount = dicSnakeLimitSell[snakeId];
		
		return sellCount;
	}
	
	/// <summary>
	/// 设置TAB类型
	/// </summary>
	public void SetTabType(GetTabType type)
	{
		tabType = type;
		UpdateSnakeListView();
	}
	
	/// <summary>
	/// 刷新蛇列表界面数据
	/// Random_iteam1，2：不属于任何列表，单独加上
	/// </summary>
	public void UpdateSnakeListView()
	{
		listViewSnake.Clear();

		TPlayer rev_one = TPlayer.GetRandomItem1();
		TPlayer rev_two = TPlayer.GetRandomItem2();
		TPlayer rev_three = TPlayer.GetRandomItem3();
		List<TPlayer> shopAllList = TPlayer.GetShopList();
		
		/**开始计算已获得蛇列表**/
		List<TPlayer> listHasGet = new List<TPlayer>();
		for (int i=0;i<listGetSnakes.Count;i++)
		{
			// Owned ids missing from the TPlayer config are logged and skipped. Random items and
			// forbidden skins are left out, and the random items are added back separately in the
			// switch below.
			if(TData<TPlayer>.Contains(listGetSnakes[i]))
			{
				TPlayer player = TData<TPlayer>.GetData(listGetSnakes[i]);
				if(!TPlayer.IsRandomSanke(player.id) && player.isForbidden != 1) //非随机组件
					listHasGet.Add(player);
			}
			else
				OutLog.Error("ChestModel ","Donot have this player.xml ID:" + listGetSnakes[i]);
		}
		
		/**开始计算未获得的蛇**/
		List<TPlayer> listSnakeShow = new List<TPlayer>();
		for (int i=0;i<shopAllList.Count;i++)
		{
			TPlayer p = shopAllList[i];
			
			if(!listGetSnakes.Contains(p.id))//没拥有的蛇
			{
				// A time-limited skin is hidden once its deadline has passed. The deadline is
				// parsed in local time and taken from a local-time Unix epoch, which gives seconds
				// since 1970 for comparison with the server timestamp.
				if (!string.IsNullOrEmpty( p.limitTime_y)) {//限时购买
					DateTime limitTime_y = DateTime.Parse(p.limitTime_y);
					DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0,DateTimeKind.Utc).ToLocalTime();
                    double disSeconds = (limitTime_y - startTime).TotalSeconds;
                    if (disSeconds <= ServerTime.Instance.Timestamp){
						continue;
					}
				}
				// A limitCount of 0 means no purchase limit. With limitCount 100 and 100 sold, the
				// skin is hidden.
				if (p.limitCount > 0 && GetSnakeSellCount(p.id) >= p.limitCount) {
					continue;
				}
				
				listSnakeShow.Add(shopAllList[i]);
			}
		}
		
		/**列表选择**/
		switch (tabType)
		{
		case GetTabType.All:
			// The DJ version adds only the third random item, and other versions add the first
			// two. An id of 0 means that item is not present.
			if(World.IsDJVersion())
			{
				if(rev_three.id != 0) listViewSnake.Add(rev_three);
			}else
			{
				if(rev_one.id != 0) listViewSnake.Add(rev_one);
				if(rev_two.id != 0) listViewSnake.Add(rev_two);
			}
			listViewSnake.AddRange(listHasGet);
			listViewSnake.AddRange(listSnakeShow);
			break;
		case GetTabType.Get:
			if(World.IsDJVersion())
			{
				if(rev_three.id != 0) listViewSnake.Add(rev_three);
			}else
			{
				if(rev_one.id != 0) listViewSnake.Add(rev_one);
				if(rev_two.id != 0) listViewSnake.Add(rev_two);
			}
			listViewSnake.AddRange(listHasGet);
			break;
		case GetTabType.UnGet:
			// The UnGet tab takes the unowned list object itself, with no random items.
			listViewSnake = listSnakeShow;
			break;
		default:break;
		}
		
		//排序
		listViewSnake.Sort(delegate(TPlayer a,TPlayer b){
			if(b.sortId > a.sortId) return -1;
			else return 1;
		});
		
		//刷新
		Singleton<ChestView>.Instance.UpdateSnakeView();
		Singleton<WaitingView>.Instance.CloseView();
	}

	/// <summary>
	/// 邀请奖励是否达到最大次数
	/// </summary>
	/// <returns></returns>
	public bool IsInviteMax()
	{
		// The highest configured invite level gives the required count. The limit is reached when
		// level and count both meet it and no reward is waiting (canGetReward not 1). For max
		// level 5 needing 20, level 5, count 20 and canGetReward 0 gives true.
		int limit_count = TFriendInvite.GetMaxLevel ();
		TFriendInvite _config = TData<TFriendInvite>.GetData(limit_count);
		
		if (inviteLevel >= limit_count && inviteNum >= _config.need_count && canGetReward != 1)
			return true;
		else
			return false;
	}
	
	public void SetShareBallon(uint daily,uint month)
	{
		TodayGetBalls = daily;
		MonthGetBalls = month;
	}
	#endregion

	#region 跨场景用到的方法
	/// <summary>
	/// 打开蛇商详细界面类型入口
	/// </summary>
	public void OpenSnakeModelView(int id,ChestSTabType type)
	{
		// The id and tab are stored before the detail view opens, so the view can read them. Chat
		// is hidden first.
		curDetailId = id;
		curStabType = type;
		Singleton<ChatManager>.Instance.ShowOrHideView(false);
		Singleton<SnakeDetailView>.Instance.OpenView();
	}
	
	public void GetOutlineSnakeList()
	{
		string snakeList = SettingCfg.outlineGetSnake;
		// Empty segments are skipped, so an empty saved string gives an empty owned list. Bad
		// entries are logged along with the whole string.
		List<string> listSnake = new List<string>(snakeList.Split(','));
		listGetSnakes.Clear ();
		for (int i=0;i<listSnake.Count;i++)
		{
			if(string.IsNullOrEmpty(listSnake[i])) continue;
			try
			{
				listGetSnakes.Add(int.Parse(listSnake[i]));
			}catch (System.Exception err){
				OutLog.Error(null,"Error:GetOutlineSnakeList, "+ snakeList);
			}
		}
		UpdateSnakeListView();
	}
	#endregion

	#region 蛇升级
	/// <summary>
	/// 更新蛇类型下发的填充列表
	/// </summary>
	public void UpdateTeamSnakeLevelList(PlayerGroupClothesMsg_1524 msg){

		// The cookie count from the 1524 message is stored as quqi before the level table is
		// refilled.
		World.myInfo.quqi = (int)msg.sc_cookies_num;

		teamSnakeLevel.Clear();
		for (int i = 0; i < msg.sc_info_list.Count; i++) {
			// The table is rebuilt from scratch. A type repeated in the message would make Add
			// throw.
			teamSnakeLevel.Add((int)msg.sc_info_list[i].type,(int)msg.sc_info_list[i].level);
		}

		Singleton<ChestUpgradeView>.Instance.UpdateQuqiNum ();
		Singleton<ChestUpgradeView>.Instance.UpdateSnakeView ();
	}

	/// <summary>
	/// 更新某个类型的蛇的等级--1522
	/// </summary>
	/// <param name="type">Type.</param>
	public void UpdateTeamSnakeLevel(int type){

		if (teamSnakeLevel.ContainsKey (type)) {
			// Only types already in the table go up by one. An unknown type stays absent and keeps
			// reading as level 1.
			teamSnakeLevel[type]++;//更新展示列表
		}

		Singleton<ChestUpgradeView>.Instance.UpdateQuqiNum ();
		Singleton<ChestUpgradeView>.Instance.UpdateSnakeLevel ();
	}

	/// <summary>
	/// 获取蛇类型的等级--1522+1502
	/// </summary>
	/// <returns>The team snake level.</returns>
	/// <param name="type">Type.</param>
	public int GetTeamSnakeLevel(int type){
		// Types the server has not sent default to level 1.
		int level = 1;
		if (teamSnakeLevel.ContainsKey (type)) {
			level = teamSnakeLevel[type];
		}
		return level;
	}
	#endregion
}
