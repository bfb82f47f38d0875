/*
 * Holds one recall_reward row: a recall_number and a reward dictionary, both settable only within
 * this class hierarchy; no lookups are added.
 */
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TRecallReward : TData<TRecallReward>
	{
		// 文件名
		public static readonly string fileName = "recall_reward";

		// ------ fields ------
		private int _recall_number;
		public int recall_number
		{
			get { return _recall_number; }
			protected set { _recall_number = value; }
		}

		private Dictionary<int,int> _reward;
		public Dictionary<int,int> reward
		{
			get { return _reward; }
			protected set { _reward = value; }
		}

	}
}
