/*
 * Garland records with static lookups over the inherited data table. The id lookups scan
 * data.Values in order and stop at the first record whose id equals the given one, returning an
 * empty string or 0 when none does, while the list methods walk every record.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TGarland : TData<TGarland>
	{
		/// <summary>
		/// nameof yields the literal text "flower_garland", which matches the property name below.
		/// </summary>
		public static readonly string fileName = nameof (flower_garland);

		private int _id;

		private List<string> _flower_garland;

		private byte _garland_kind;

		private int _open_level;

		private int _is_vip;

		public int id { get => _id; protected set => _id = value; }
		public List<string> flower_garland { get => _flower_garland; protected set => _flower_garland = value; }
		public byte garland_kind { get => _garland_kind; protected set => _garland_kind = value; }
		public int open_level { get => _open_level; protected set => _open_level = value; }
		public int is_vip { get => _is_vip; protected set => _is_vip = value; }

		// 获得花环数据列表
		public static List<TGarland> GetGarlandData()
		{
			List<TGarland> result = new List<TGarland>();
			
			foreach (KeyValuePair<int, TGarland> kvp in data)
			{
				result.Add(kvp.Value);
			}
			
			return result;
		}
		
		// 通过花环 id 获取花环类型
		public static string GetGarlandByID(uint id)
		{
			string result = "";
			foreach (var iter in data.Values)
			{
				if (id == iter.id)
				{
					// The kind is appended as a number, so kind 3 gives "panel-huaduo3".
					result = "panel-huaduo" + iter.garland_kind;
					break;
				}
			}
			
			return result;
		}
		
		// 通过花环 id 和部码获取花环类型
		public static string GetGarlandEdgeByID(uint id, int edge)
		{
			string result = "";
			foreach (var iter in data.Values)
			{
				if (id == iter.id)
				{
					// An edge index at or past the list length leaves the result empty; with four
					// entries, edge 4 returns "".
					if (iter.flower_garland.Count > edge)
						result = iter.flower_garland[edge];
					break;
				}
			}
			
			return result;
		}
		
		// 通过花环 id 获取花环开放等级
		public static int GetOpenLevelByID(uint id)
		{
			int result = 0;
			foreach (var iter in data.Values)
			{
				if (id == iter.id)
				{
					result = iter.open_level;
					break;
				}
			}
			
			return result;
		}
		
		// 通过花环类型获取花环列表
		public static List<uint> GetGarlandList(byte flowerType)
		{
			List<uint> result = new List<uint>();
			// Records of any other kind are skipped, and matching ids are cast from int to uint.
			foreach (var iter in data.Values)
			{
				if (flowerType == 0)
					result.Add((uint)0);
				else if(flowerType == iter.garland_kind)
					result.Add((uint)iter.id);
			}
			
			return result;
		}
	}
}
