/*
 * Holds a reward dictionary for each sign row keyed by day, and reads its first entry for day
 * lookups.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TSign : TData<TSign>
	{
		// 文件名
		public static readonly string fileName = "sign";

		// ------ fields ------
		private Dictionary<int, int> _reward;
		public Dictionary<int, int> reward
		{
			get { return _reward; }
			protected set { _reward = value; }
		}

		/// <summary>
		/// Takes the key of the first reward entry, or 1 if the dictionary is empty; GetRewardNum
		/// takes that entry's value instead, or 0.
		/// </summary>
		public static int GetRewardType(int day)
		{
			TSign sign=TSign.GetData(day);
			int i=1;	
			foreach(var p in sign.reward)
			{
				i=p.Key;		
				break;
			}
			return i;
		}

		public static int GetRewardNum(int day)
		{
			TSign sign=TSign.GetData(day);
			int i=0;	
			foreach(var p in sign.reward)
			{
				i=p.Value;		
				break;
			}
			return i;
		}
	}
}
