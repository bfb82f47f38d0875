/*
 * Holds one row of the snake appearance table named by fileName and exposes each column through a
 * public getter whose setter is protected to this class and its subclasses. Static queries scan
 * the shared data rows, filtering mainly on isShown, randomFlag, isForbidden and isNew. A nonzero
 * randomFlag marks a random snake, which keeps the random pools apart from the shop list.
 * GetRandomId caches its pool in the static idList, while the other queries rebuild their lists on
 * every call. Instance helpers pick a random color and resolve effect URLs through TSpeedEffect.
 */
using System;
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TPlayer : TData<TPlayer>
	{
		// 文件名
		public static readonly string fileName = "player";

		// ------ fields ------
		// 蛇身编号
		private int _bodyNum;
		public int bodyNum
		{
			get { return _bodyNum; }
			protected set { _bodyNum = value; }
		}

		// 蛇头编号
		private int _headNumber;
		public int headNumber
		{
			get { return _headNumber; }
			protected set { _headNumber = value; }
		}

		// 开始域
		private int _startNum;
		public int startNum
		{
			get { return _startNum; }
			protected set { _startNum = value; }
		}

		// 结束域
		private int _endNum;
		public int endNum
		{
			get { return _endNum; }
			protected set { _endNum = value; }
		}

		// 0随机，1头顶，2身上
		private int _sortType;
		public int sortType
		{
			get { return _sortType; }
			protected set { _sortType = value; }
		}

		// 分类
		private List<int> _sortData;
		public List<int> sortData
		{
			get { return _sortData; }
			protected set { _sortData = value; }
		}

		// 间隔最小距离
		private float _minSpace;
		public float minSpace
		{
			get { return _minSpace; }
			protected set { _minSpace = value; }
		}

		// 间隔最大距离
		private float _maxSpace;
		public float maxSpace
		{
			get { return _maxSpace; }
			protected set { _maxSpace = value; }
		}

		private string _url;
		public string url
		{
			get { return _url; }
			protected set { _url = value; }
		}

		// 精灵名称
		private string _spriteName;
		public string spriteName
		{
			get { return _spriteName; }
			protected set { _spriteName = value; }
		}

		// 闪电id
		private int _shineId;
		public int shineId
		{
			get { return _shineId; }
			protected set { _shineId = value; }
		}

		// 尸体
		private int _deadShineId;
		public int deadShineId
		{
			get { return _deadShineId; }
			protected set { _deadShineId = value; }
		}

		// 随机显示
		private int _randomFlag;
		/// <summary>
		/// Zero marks a regular row; IsRandomSanke treats any nonzero value as a random snake, and
		/// GetRandomItem1 to GetRandomItem3 look up the values 1 to 3.
		/// </summary>
		public int randomFlag
		{
			get { return _randomFlag; }
			protected set { _randomFlag = value; }
		}

		private int _costBallon;
		public int costBallon
		{
			get { return _costBallon; }
			protected set { _costBallon = value; }
		}

		private int _costCandy;
		public int costCandy
		{
			get { return _costCandy; }
			protected set { _costCandy = value; }
		}

		private string _limitTime_y;
		public string limitTime_y
		{
			get { return _limitTime_y; }
			protected set { _limitTime_y = value; }
		}

		// 点亮次数
		private int _limitCount;
		public int limitCount
		{
			get { return _limitCount; }
			protected set { _limitCount = value; }
		}

		// 排序
		private int _sortId;
		public int sortId
		{
			get { return _sortId; }
			protected set { _sortId = value; }
		}

		// 蛇头
		private string _head;
		public string head
		{
			get { return _head; }
			protected set { _head = value; }
		}

		// 蛇身
		private string _body;
		public string body
		{
			get { return _body; }
			protected set { _body = value; }
		}

		// new
		private int _isNew;
		/// <summary>
		/// IsHaveNewBody and GetNewStatusId count a row only when this is 1 and isShown is also 1.
		/// </summary>
		public int isNew
		{
			get { return _isNew; }
			protected set { _isNew = value; }
		}

		// 最小体型
		private float _minScale;
		public float minScale
		{
			get { return _minScale; }
			protected set { _minScale = value; }
		}

		/// <summary>
		/// Derived, not stored: World.cfg.snakeScaleMax times minScale, so a maximum of 3 with
		/// minScale 0.5 yields 1.5, and it follows any later change to either value.
		/// </summary>
		public float maxScale
		{
			get { return World.cfg.snakeScaleMax*minScale; }
		}

		// 商店位置
		private int _isShown;
		/// <summary>
		/// The random picks, the shop list and the new-item queries include a row only when this
		/// equals 1.
		/// </summary>
		public int isShown
		{
			get { return _isShown; }
			protected set { _isShown = value; }
		}

		// 箭头名
		private string _arrow_sprite;
		public string arrow_sprite
		{
			get { return _arrow_sprite; }
			protected set { _arrow_sprite = value; }
		}
		
		// 头半径
		private float _headRadius;
		public float headRadius
		{
			get { return _headRadius; }
			protected set { _headRadius = value; }
		}

		// 身体半径
		private float _bodyRadius;
		public float bodyRadius
		{
			get { return _bodyRadius; }
			protected set { _bodyRadius = value; }
		}

		// 个身体会长长度
		private float _growth;
		public float growth
		{
			get { return _growth; }
			protected set { _growth = value; }
		}

		// 是否禁用,0普通身体，1禁用的身体
		private int _isForbidden;
		/// <summary>
		/// GetRandomItem skips rows where this is 1; the other queries here ignore it.
		/// </summary>
		public int isForbidden
		{
			get { return _isForbidden; }
			protected set { _isForbidden = value; }
		}

		// 皮肤间隔最小距离
		private float _skin_minSpace;
		public float skin_minSpace
		{
			get { return _skin_minSpace; }
			protected set { _skin_minSpace = value; }
		}
		
		// 皮肤间隔最大距离
		private float _skin_maxSpace;
		public float skin_maxSpace
		{
			get { return _skin_maxSpace; }
			protected set { _skin_maxSpace = value; }
		}

		// 颜色随机
		private List<int> _color;
		public List<int> color
		{
			get { return _color; }
			protected set { _color = value; }
		}

		// 头长
		private int _addLen;
		public int addLen
		{
			get { return _addLen; }
			protected set { _addLen = value; }
		}

		// 头翻
		private int _addRLen;
		public int addRLen
		{
			get { return _addRLen; }
			protected set { _addRLen = value; }
		}

		// 头旋转角
		private float _addTurnAngle;
		public float addTurnAngle
		{
			get { return _addTurnAngle; }
			protected set { _addTurnAngle = value; }
		}

		private float _wearDist;
		public float wearDist
		{
			get { return _wearDist; }
			protected set { _wearDist = value; }
		}

		private float _wearmaxDist;
		public float wearmaxDist
		{
			get { return _wearmaxDist; }
			protected set { _wearmaxDist = value; }
		}

		// 翅膀距离
		private float _wingsDist;
		public float wingsDist
		{
			get { return _wingsDist; }
			protected set { _wingsDist = value; }
		}

		// 翅膀最大距离
		private float _wingsmaxDist;
		public float wingsmaxDist
		{
			get { return _wingsmaxDist; }
			protected set { _wingsmaxDist = value; }
		}

		// 光交替时间
		private int _shine_space;
		public int shine_space
		{
			get { return _shine_space; }
			protected set { _shine_space = value; }
		}

		/// <summary>
		/// Draws from rows with a nonzero randomFlag and isShown 1. The pool is built into idList
		/// on the first call and reused afterwards, and nothing in this class clears it, so it
		/// reflects data as it stood then. At least one row must match, since indexing an empty
		/// list throws.
		/// </summary>
		public static int GetRandomId()
		{
			if (idList == null) 
			{
				idList = new List<int>();
				foreach(var t in data.Values)
				{
					if (IsRandomSanke(t.id)&&t.isShown==1) idList.Add(t.id);
				}
			}
			int l = idList.Count;
			int t_index = RandomUtils.GetRandomInt(l);
			return idList[t_index];
		}

		/// <summary>
		/// Rebuilds its pool on every call from shown rows whose randomFlag equals type, so passing
		/// 0 draws from regular rows rather than from random snakes.
		/// </summary>
		public static int GetRandomId(int type)
		{
			List<int> t_idList = new List<int>();
			foreach(var t in data.Values)
			{
				if (t.randomFlag == type && t.isShown==1) t_idList.Add(t.id);
			}
			int l = t_idList.Count;
			int t_index = RandomUtils.GetRandomInt(l);
			return t_idList[t_index];
		}

		/// <summary>
		/// Uses the same filter as GetShopList, shown rows with randomFlag 0, keeps only their ids
		/// and returns one at a random index.
		/// </summary>
		public static int GetRandomShowId()
		{
			List<int> t_idList = new List<int>();
			foreach(var t in data.Values)
			{
				if (t.isShown==1 && !IsRandomSanke(t.id)) t_idList.Add(t.id);
			}
			int l = t_idList.Count;
			int t_index = RandomUtils.GetRandomInt(l);
			return t_idList[t_index];
		}

		/// <summary>
		/// Lazy cache used only by GetRandomId; null means it has not been built yet.
		/// </summary>
		private static List<int> idList = null;

		/// <summary>
		/// Rows come back in data.Values enumeration order, with random snakes and unshown rows
		/// left out.
		/// </summary>
		public static List<TPlayer> GetShopList()
		{
			List<TPlayer> list = new List<TPlayer>();
			foreach(var t in data.Values)
			{
				if (IsRandomSanke(t.id) == false && t.isShown == 1) list.Add(t);
			}
			return list;
 		}

		public static TPlayer GetRandomItem1()
		{
			return GetRandomItem(1);
		}

		public static TPlayer GetRandomItem2()
		{
			return GetRandomItem(2);
		}

		public static TPlayer GetRandomItem3()
		{
			return GetRandomItem(3);
		}

		/// <summary>
		/// Returns the first shown, non-forbidden row with the given randomFlag in data.Values
		/// order, so the choice itself is not random. With no match the caller gets a newly
		/// constructed TPlayer instead of null.
		/// </summary>
		public static TPlayer GetRandomItem(int randomType)
		{
			TPlayer player = new TPlayer();
			foreach(var t in data.Values)
			{
				if(t.randomFlag == randomType && t.isShown==1 && t.isForbidden!=1)
				{
					player = t;
					break;
				}
			}
			return player;
		}

		/// <summary>
		/// Picks one entry of the color list by a random index; the list must hold at least one
		/// value.
		/// </summary>
		public int GetRandomColor()
		{
			int l = color.Count;
			int t_index = RandomUtils.GetRandomInt(l);
			return color[t_index];
		}
		
		/// <summary>
		/// Checks TSpeedEffect.Contains before fetching, so a missing shineId logs an error naming
		/// the player id and the shineId and returns null instead of a URL.
		/// </summary>
		public string shineName
		{
			get
			{
				if (TSpeedEffect.Contains(shineId))
					return TSpeedEffect.GetData(shineId).url;
				OutLog.Error(null,"player "+id+"  shineId="+shineId+" not exist");
				return null;
			}
		}

		public string deadShineName
		{
			get
			{
				return TSpeedEffect.GetData(deadShineId).url;
			}
		}

		/// <summary>
		/// Stops at the first shown row flagged new; GetNewStatusId applies the same test but
		/// collects every matching id.
		/// </summary>
		public static bool IsHaveNewBody()
		{
			bool isNewBody=false;
			foreach(var t in data.Values)
			{
				if(t.isNew==1 && t.isShown==1)
				{
					isNewBody=true;
					break;
				}
			}
			return isNewBody;
		}

		public static List<int> GetNewStatusId()
		{
			List<int> statusIDList=new List<int>();
			foreach(var t in data.Values)
			{
				if(t.isNew==1 && t.isShown==1)
				{
					statusIDList.Add(t.id);
				}
			}
			return statusIDList;
		}

		/// 根据道具itemID 在表中查找相应身体的数据
		public static TPlayer GetBodyByItemID(uint itemID)
		{
			// Linear scan for the row whose id equals itemID; with no match the caller gets a
			// newly constructed TPlayer, never null.
			TPlayer t_data = new  TPlayer();
			foreach(var t in data.Values)
			{
				if(t.id == itemID)
				{
					t_data = t;
					break;
				}
			}
			return t_data;
		}

		/// <summary>
		/// Any nonzero randomFlag counts, so rows flagged 1, 2 or 3 all fall into the random pools
		/// and out of the shop list.
		/// </summary>
		public static bool IsRandomSanke(int id)
		{
			TPlayer p = TPlayer.GetData(id);
			return p.randomFlag != 0;
		}
	}
}
