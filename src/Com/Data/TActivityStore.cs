/*
 * Holds one row of the activity store table: a type, an exchanged item id, a cost type and a cost
 * amount, all unsigned. GetPromotionData copies every loaded row into a new list.
 */
using System.Collections.Generic;
namespace Com.Data{
public class TActivityStore : TData<TActivityStore>
{
	public static readonly string fileName = "activity_store";

	private uint _type;
	private uint _exchange_id;
	private uint _exchange_cost_type;
	private uint _cost_number;

	public uint type
	{
		get { return _type; }
		protected set { _type = value; }
	}

	public uint exchange_id
	{
		get { return _exchange_id; }
		protected set { _exchange_id = value; }
	}

	public uint exchange_cost_type
	{
		get { return _exchange_cost_type; }
		protected set { _exchange_cost_type = value; }
	}

	public uint cost_number
	{
		get { return _cost_number; }
		protected set { _cost_number = value; }
	}

	public static List<TActivityStore> GetPromotionData()
	{
		List<TActivityStore> activityStoreList = new List<TActivityStore>();
		// A new list is built on each call, so callers can reorder or trim it without changing the
		// cached table. It is empty before data is initialised.
		foreach (TActivityStore t in data.Values)
		{
			activityStoreList.Add(t);
		}
			
		return activityStoreList;
	}
}
}
