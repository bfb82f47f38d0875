/*
 * Holds one sign_accu row: a day, a reward dictionary, a mark number and an image name, each with
 * a protected setter; the class adds no lookups.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TSignAccu : TData<TSignAccu>
	{
		// 文件名
		public static readonly string fileName = "sign_accu";

		// ------ fields ------
		private int _day;
		public int day
		{
			get { return _day; }
			protected set { _day = value; }
		}

		private Dictionary<int, int> _reward;
		public Dictionary<int, int> reward
		{
			get { return _reward; }
			protected set { _reward = value; }
		}

		private int _mark;
		public int mark
		{
			get { return _mark; }
			protected set { _mark = value; }
		}

		private string _image;
		public string image
		{
			get { return _image; }
			protected set { _image = value; }
		}
	}
}
