/*
 * Holds flower_pot table rows, each naming a pot resource; GetPotCount returns how many rows data
 * holds.
 */
using Com.Data;
using UnityEngine;

namespace Com.Data
{
	public class TPot : TData<TPot>
	{
		// 文件名
		public static readonly string fileName = "flower_pot";

		public static int GetPotCount()
		{
			return TPot.data.Count;
		}

		//花瓶资源名
		private string _flower_pot;
		public string flower_pot
		{
			get { return _flower_pot; }
			protected set { _flower_pot = value; }
		}
	}
}
