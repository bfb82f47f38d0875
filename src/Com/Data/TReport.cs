/*
 * Holds report rows with a count, a score and a type code, plus two lookups by type that walk data
 * in enumeration order.
 */
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TReport : TData<TReport>
	{
		// 文件名
		public static readonly string fileName = "report";

		// ------ fields ------
		// 举报次数
		private int _count;
		public int count
		{
			get { return _count; }
			protected set { _count = value; }
		}

		// 奖励分数
		private int _score;
		public int score
		{
			get { return _score; }
			protected set { _score = value; }
		}

		// 是否默认举报类型
		private int _type;
		public int type
		{
			get { return _type; }
			protected set { _type = value; }
		}

		public static List<TReport> GetAllByType(int type)
		{
			List<TReport> typeList = new List<TReport>();
			foreach (var p in TReport.data)
			{
				if (p.Value.type == type) typeList.Add(p.Value);
			}
			return typeList;
		}

		/// <summary>
		/// Returns the id of the first row with this type, or 1 when no row matches.
		/// </summary>
		public static int GetDefaultByType(int type)
		{
			int result = 1;
			foreach (var p in TReport.data)
			{
				if (p.Value.type == type)
				{
					result = p.Value.id;
					break;
				}
			}
			return result;
		}
	}
}
