/*
 * Holds one seven_reward row: the reward and reward_limit integer lists, both settable only within
 * this class hierarchy; no lookups are added.
 */
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TSevenReward : TData<TSevenReward>
	{
		// 文件名
		public static readonly string fileName = "seven_reward";

		// ------ fields ------
		private List<int> _reward;
		public List<int> reward
		{
			get { return _reward; }
			protected set { _reward = value; }
		}

		private List<int> _reward_limit;
		public List<int> reward_limit
		{
			get { return _reward_limit; }
			protected set { _reward_limit = value; }
		}

	}
}
