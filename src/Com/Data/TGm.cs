/*
 * Holds GM command records and lists them by flag or type. Assigning format trims it and derives
 * head, param, paramNum and isNeedParam from its space-separated parts, so those fields are set
 * whenever format is, CloneGm included. The static lists return the stored records themselves, in
 * data.Values order.
 */
using System.Collections.Generic;
using System;

namespace Com.Data
{
	public class TGm : TData<TGm>
	{
		public static readonly string fileName = "gm";
		
		private string _type;

		private string _format;

		private bool _isCommon;
		
		private bool _isClient;
		
		private bool _needVerify;

		private string _content;

		private string _head;

		private string _param;

		private string _inputParam;

		private int _paramNum;

		private bool _isHistory;

		private string _time;

		private bool _isNeedParam;

		public string type { get => _type; protected set => _type = value; }

		public string format
		{
			get
			{
				return _format;
			}
			protected set
			{
				// A null format would throw here, because Trim is called on it directly.
				_format = value.Trim();
				string[] separator = _format.Split(' ');
				this.isNeedParam = (separator.Length > 1);
				if (this.isNeedParam)
				{
					int spaceIndex = _format.IndexOf(' ');
					this.head = separator[0].Trim();
					this.paramNum = separator.Length - 1;
					// For "additem 100 5", head is "additem", paramNum is 2 and param is " 100 5",
					// which keeps the leading space; consecutive spaces create empty parts that
					// paramNum also counts.
					this.param = _format.Substring(_format.IndexOf(' '), _format.Length - spaceIndex);
                    this.inputParam = "";
				}
				else
				{
					this.head = this._format;
					this.param = "";
					this.inputParam = "";
				}
			}
		}

		public bool isCommon { get => _isCommon; protected set => _isCommon = value; }
		
		public bool isClient { get => _isClient; protected set => _isClient = value; }
		
		public bool needVerify { get => _needVerify; protected set => _needVerify = value; }

		public string content { get => _content; set => _content = value; }

		public string head { get => _head; set => _head = value; }

		public string param { get => _param; set => _param = value; }

		public string inputParam { get => _inputParam; set => _inputParam = value; }

		public int paramNum { get => _paramNum; set => _paramNum = value; }

		public bool isHistory { get => _isHistory; set => _isHistory = value; }

		public string time { get => _time; set => _time = value; }

		public bool isNeedParam { get => _isNeedParam; protected set => _isNeedParam = value; }

		// 克隆gm命令
		public TGm CloneGm()
		{
			// Only the listed members are copied. Assigning format re-derives head, param,
			// paramNum and isNeedParam and resets inputParam to "", while content, time, isHistory
			// and needVerify keep their defaults.
			TGm clone = new TGm
			{
				id = this.id,
				type = this.type,
				name = this.name,
				desc = this.desc,
				format = this.format,
				isCommon = this.isCommon,
				isClient = this.isClient
			};
			return clone;
		}

		// 获得gm命令列表
		public static List<TGm> GetGmList()
		{
			List<TGm> gmList = new List<TGm>();
			foreach (TGm gm in data.Values)
			{
				gmList.Add(gm);
			}
			return gmList;
		}

		// 获得常用gm命令列表
		public static List<TGm> GetGmCommonList()
		{
			List<TGm> gmList = new List<TGm>();
			foreach (TGm gm in data.Values)
			{
				// Only records flagged isCommon are kept; GetGmClientList below filters on
				// isClient the same way.
				if (gm.isCommon)
					gmList.Add(gm);
			}
			return gmList;
		}

		// 获得client端用的gm命令列表
		public static List<TGm> GetGmClientList()
		{
			List<TGm> gmList = new List<TGm>();
			foreach (TGm gm in data.Values)
			{
				if (gm.isClient)
					gmList.Add(gm);
			}
			return gmList;
		}

		// 根据gm命令类别获得gm命令列表
		public static List<TGm> GetGmList(string type)
		{
			List<TGm> gmList = new List<TGm>();
			foreach (TGm gm in data.Values)
			{
				// The type match is exact and case-sensitive.
				if (gm.type == type)
					gmList.Add(gm);
			}
			return gmList;
		}

		// 获得gm命令类别列表
		public static List<string> GetGmTypeList()
		{
			List<string> typeList = new List<string>();
			foreach (TGm gm in data.Values)
			{
				// Contains keeps each type once; Sort then orders the types with the default
				// string comparer.
				if (!typeList.Contains(gm.type))
					typeList.Add(gm.type);
			}
			typeList.Sort();
			return typeList;
		}

	}
}
