/*
 * Group-team player records looked up by type and level. Each method scans every entry of the
 * inherited data dictionary in enumeration order.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TGroupteamPlayer : TData<TGroupteamPlayer>
	{
		public static readonly string fileName = "groupteam_player";

		private int _type;
		
		private int _level;

		private int _playerId;

		private int _cost;

		private string _icon;

		public int type { get => _type; protected set => _type = value; }

		public int level { get => _level; protected set => _level = value; }

		public int playerId { get => _playerId; protected set => _playerId = value; }
		
		public int cost { get => _cost; protected set => _cost = value; }

		public string icon { get => _icon; protected set => _icon = value; }

		// 获得所有类型
		public static List<int> GetAllType()
		{
			List<int> result = new List<int>();
			
			foreach (KeyValuePair<int, TGroupteamPlayer> kvp in data)
			{
				// Contains skips repeats, so each type appears once, in order of first appearance.
				if (result.Contains(kvp.Value.type))
				{
					continue;
				}
				else
					result.Add(kvp.Value.type);
			}
			
			return result;
		}
		
		// 通过类型和等级获取对应的数据
		public static TGroupteamPlayer GetDataByTypeAndLevel(int type, int level)
		{
			TGroupteamPlayer result = null;
			
			foreach (KeyValuePair<int, TGroupteamPlayer> kvp in data)
			{
				// The first record matching both type and level wins; null is returned when none
				// does.
				if (kvp.Value.type == type && kvp.Value.level == level)
				{
					result = kvp.Value;
					break;
				}
			}
			
			return result;
		}
		
		// 获取type下的最大等级
		public static int GetMaxLevelByType(int type)
		{
			// Starting at 1 means an unknown type, or one whose levels are all 1 or below, returns
			// 1; levels 1, 3, 2 give 3.
			int maxNum = 1;
			foreach (KeyValuePair<int, TGroupteamPlayer> kvp in data)
			{
				if (kvp.Value.type == type && kvp.Value.level > maxNum)
				{
					maxNum = kvp.Value.level;
				}
			}

			return maxNum;
		}
	}
}
