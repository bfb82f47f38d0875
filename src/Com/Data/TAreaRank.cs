/*
 * Answers region lookups from the area_rank table. Each row has a display name in rank_list and
 * location strings in area_list. The lookups fall back to row 1, or to id 20, when nothing
 * matches.
 */
using System.Collections.Generic;
namespace Com.Data{
public class TAreaRank : TData<TAreaRank>
{
	public static readonly string fileName = "area_rank";

	private string _rank_list;
	private List<string> _area_list;

	public string rank_list
	{
		get { return _rank_list; }
		protected set { _rank_list = value; }
	}


	public List<string> area_list
	{
		get { return _area_list; }
		protected set { _area_list = value; }
	}

	public static List<string> GetAreaRankList()
	{
		List<string> list = new List<string>();
		foreach (KeyValuePair<int, TAreaRank> kv in data)
		{
			list.Add(kv.Value.rank_list);
		}
		return list;
	}

	public static string GetAreaNameByID(int areaID)
	{
		// Row 1 is read first as the fallback, so it must exist even when the id is valid. Only
		// ids 1 to 27 are looked up directly.
		string areaName = TAreaRank.data[1].rank_list;
		if (areaID > 0 && areaID < 28)
		{
			areaName = TAreaRank.data[areaID].rank_list;
		}

		return areaName;
	}

	public static string GetServerAreaNameByID(int areaID)
	{
		// Returns the row's first location string instead of its display name, with the same row-1
		// fallback and the same 1 to 27 range.
		string area = TAreaRank.data[1].area_list[0];
		if (areaID > 0 && areaID < 28)
		{
			area = TAreaRank.data[areaID].area_list[0];
		}

		return area;
	}




	public static string GetAreaNameByLocation(string areaName)
	{
		string name = TAreaRank.data[1].rank_list;

		foreach (KeyValuePair<int, TAreaRank> kv in data)
		{
			// Only the first entry of each area_list is compared here, whereas GetAreaIDByLocation
			// checks every entry. areaName must not be null.
			if (areaName.Equals(kv.Value.area_list[0]))
			{
				name = kv.Value.rank_list;
				break;
			}
		}
		return name;
	}


	/// <summary>
	/// 获取地域对应的ID
	/// </summary>
	public static int GetAreaIDByLocation(string areaName)
	{
		// Returned when no row's area_list contains the location.
		int areaID = 20;
		foreach (KeyValuePair<int, TAreaRank> kv in data)
		{
			for (int i = 0; i < kv.Value.area_list.Count; i++)
			{
				if (areaName.Equals(kv.Value.area_list[i]))
				{
					return kv.Value.id;
				}
			}
			
	
		}
		return areaID;
	}
}
}
