/*
 * Item records with static lookups over the inherited data table. Name and image lookups return
 * the first record whose id matches, or an empty string. The list lookups gather every record
 * matching a type plus an optional level or quality, in data.Values order, and return an empty
 * list when none match.
 */
using System.Collections.Generic;

namespace Com.Data
{
	public class TItems : TData<TItems>
	{
		public static readonly string fileName = "items";

		private int _id;

		private string _name;

		private string _imgName;
		
		private int _type;

		private int _level;

		private string _extend;

		private int _canSell;

		private int _sellPrice;

		private int _buyPrice;

		private int _quality;

		/// <summary>
		/// id and name are declared in this class, and the lookups below compare against these.
		/// </summary>
		public int id { get => _id; protected set => _id = value; }

		public string name { get => _name; protected set => _name = value; }

		public string imgName { get => _imgName; protected set => _imgName = value; }

		public int type { get => _type; protected set => _type = value; }
		
		public int level { get => _level; protected set => _level = value; }
		
		public string extend { get => _extend; protected set => _extend = value; }

		public int canSell { get => _canSell; protected set => _canSell = value; }
		
		public int sellPrice { get => _sellPrice; protected set => _sellPrice = value; }
		
		public int buyPrice { get => _buyPrice; protected set => _buyPrice = value; }
		
		public int quality { get => _quality; protected set => _quality = value; }

		// 通过物品ID获取物品名字
		public static string GetNameByID(int id)
		{

			// An id absent from the table returns "" rather than null, so callers can't tell it
			// apart from a record whose name is empty.
			string result = "";
			foreach (var iter in data.Values)
			{
				if (id == iter.id)
				{
					result = iter.name;
					break;
				}
			}
			
			return result;
		}

		// 通过物品ID获取物品iconName
		public static string GetImgNameByID(int id)
		{

			string result = "";
			foreach (var iter in data.Values)
			{
				if (id == iter.id)
				{
					result = iter.imgName;
					break;
				}
			}
			
			return result;
		}
		
		//通过物品类型获取物品列表
		public static List<TItems> GetItemsByType(int type)
		{
			List<TItems> result = new List<TItems>();
			foreach (var iter in data.Values)
			{
				if (iter.type == type )
				{
					result.Add(iter);
				}
			}
			
			return result;
		}
		
		//通过物品类型和等级获取物品列表
		public static List<TItems> GetItemsByTypeAndLv(int type ,int lv)
		{
			List<TItems> result = new List<TItems>();
			foreach (var iter in data.Values)
			{
				// Both fields must match exactly; there is no wildcard value for level.
				if (iter.type == type && iter.level==lv)
				{
					result.Add(iter);
				}
			}
			
			return result;
		}
		
		//通过物品类型和质量获取物品列表
		public static List<TItems> GetItemsByTypeAndQuality(int type ,int quality)
		{
			List<TItems> result = new List<TItems>();
			foreach (var iter in data.Values)
			{
				// Quality is compared the same way, by exact equality together with type.
				if (iter.type == type && iter.quality==quality)
				{
					result.Add(iter);
				}
			}
			
			return result;
		}
	
	}
}
