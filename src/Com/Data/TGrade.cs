/*
 * Grade records tied to ranges of accumulated stars. Every star lookup scans data.Values in order
 * and uses the first record whose score range contains the count, both ends inclusive. Overlapping
 * ranges therefore resolve to the earlier record, and counts in gaps between ranges fall through
 * to the default: 0 for numbers, "" for names.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TGrade : TData<TGrade>
	{
		public static readonly string fileName = "grade";

		/// <summary>
		/// The code reads score[0] as the lower star bound and score[1] as the upper one; a record
		/// with fewer than two entries makes any lookup that reaches it throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private List<int> _score;

		private int _star;

		private int _addRank;

		private int _delRank;

		private int _resetScore;

		private string _icon;

		private string _iconBg;
		
		private int _addGroupRank;
		
		private int _delGroupRank;
		
		private int _addDjRank;
		
		private int _delDjRank;
		
		private int _addDjTeamRank;
		
		private int _delDjTeamRank;

		public List<int> score { get => _score; protected set => _score = value; }
		public int star { get => _star; protected set => _star = value; }
		public int addRank { get => _addRank; protected set => _addRank = value; }
		public int delRank { get => _delRank; protected set => _delRank = value; }
		public int resetScore { get => _resetScore; protected set => _resetScore = value; }
		public string icon { get => _icon; protected set => _icon = value; }
		public string iconBg { get => _iconBg; protected set => _iconBg = value; }
		public int addGroupRank { get => _addGroupRank; protected set { _addGroupRank = value; } }
		public int delGroupRank { get => _delGroupRank; protected set { _delGroupRank = value; } }
		public int addDjRank { get => _addDjRank; protected set { _addDjRank = value; } }
		public int delDjRank { get => _delDjRank; protected set { _delDjRank = value; } }
		public int addDjTeamRank { get => _addDjTeamRank; protected set { _addDjTeamRank = value; } }
		public int delDjTeamRank { get => _delDjTeamRank; protected set { _delDjTeamRank = value; } }

		// 获得gradeId列表
		public static List<int> GetGradeIdList()
		{
			List<int> gradeIdList = new List<int>();
			foreach (TGrade tGrade in data.Values)
			{
				// Ids come out in data.Values order, unsorted.
				gradeIdList.Add(tGrade.id);
			}
			return gradeIdList;
		}

		// 根据累计星星数获得gradeId
		public static int GetGradeId(int starNum)
		{
			int gradeId = 0;
			foreach (TGrade tGrade in data.Values)
			{
				// With score [10, 19], star counts 10 through 19 match, and 20 moves on to the
				// next record.
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					gradeId = tGrade.id;
					break;
				}
			}

			return gradeId;
		}

		// 根据累计星星数获得当前段位的累计星星
		public static int GetGradeStar(int starNum)
		{
			int gradeStar = 0;
			foreach (TGrade tGrade in data.Values)
			{
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					// Stars within the grade, counted from its lower bound: 15 stars in [10, 19]
					// gives 5.
					gradeStar = starNum - tGrade.score[0];
					break;
				}
			}

			return gradeStar;
		}
		
		// 根据累计星星数获得当前段位的满星
		public static int GetGradeMaxStar(int starNum)
		{
			int gradeMaxStar = 0;
			foreach (TGrade tGrade in data.Values)
			{
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					// This is the record's configured star field, not a value computed from the
					// width of the range.
					gradeMaxStar = tGrade.star;
					break;
				}
			}

			return gradeMaxStar;
		}

		// 根据累计星星数获得重设星星
		public static int GetResetStar(int starNum)
		{
			int resetStar = 0;
			foreach (TGrade tGrade in data.Values)
			{
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					// Returns the matched grade's configured resetScore, not a value derived from
					// starNum.
					resetStar = tGrade.resetScore;
					break;
				}
			}

			return resetStar;
		}

		// 根据累计星星数获得段位名称
		public static string GetGradeName(int starNum)
		{
			string gradeName = "";
			// Negative counts return "" before scanning; the numeric lookups above have no such
			// check.
			if (starNum < 0) return gradeName;
			foreach (TGrade tGrade in data.Values)
			{
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					gradeName = tGrade.name;
					break;
				}
			}

			return gradeName;
		}
		
		// 根据累计星星数获得段位名称加星数
		public static string GetGradeNameAndStar(int starNum)
		{
			string gradeNameAndStar = "";
			if (starNum < 0) return gradeNameAndStar;
			foreach (TGrade tGrade in data.Values)
			{
				if (starNum >= tGrade.score[0] && starNum <= tGrade.score[1])
				{
					int starIndex = starNum - tGrade.score[0];
					// The offset is appended as digits: a name "N" with score [10, 19] and 12
					// stars gives "N2".
					gradeNameAndStar = tGrade.name + starIndex;
					break;
				}
			}

			return gradeNameAndStar;
		}

	}
}
