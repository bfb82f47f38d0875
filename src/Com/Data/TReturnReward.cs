/*
 * Holds one return_reward row: a reward dictionary and its description text, both settable only
 * within this class hierarchy; no lookups are added.
 */
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TReturnReward : TData<TReturnReward>
	{
		// 文件名
		public static readonly string fileName = "return_reward";

		// ------ fields ------
		private Dictionary<int,int> _reward;
		public Dictionary<int,int> reward
		{
			get { return _reward; }
			protected set { _reward = value; }
		}

		// 生成文本
		private string _description;
		public string description
		{
			get { return _description; }
			protected set { _description = value; }
		}
	}
}
