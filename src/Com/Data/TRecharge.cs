/*
 * Holds one recharge tier row per id and offers two queries: the tiers to list for the current
 * platform, and the store product id for a given tier.
 */
using System.Collections.Generic;
using Com.Data;

namespace Com.Data
{
	public class TRecharge : TData<TRecharge>
	{
		// 文件名
		public static readonly string fileName = "recharge";

		// ------ fields ------
		// ID
		private int _id;
		public int id
		{
			get { return _id; }
			protected set { _id = value; }
		}

		// 充值档位名字
		private string _name;
		public string name
		{
			get { return _name; }
			protected set { _name = value; }
		}

		// 需消耗的人民币
		private int _rmb;
		public int rmb
		{
			get { return _rmb; }
			protected set { _rmb = value; }
		}

		// 赠送的金叶
		private int _give_gold_leaf;
		public int give_gold_leaf
		{
			get { return _give_gold_leaf; }
			protected set { _give_gold_leaf = value; }
		}

		// 法典大众苹果id
		private string _id_ios_ccdzz;
		public string id_ios_ccdzz
		{
			get { return _id_ios_ccdzz; }
			protected set { _id_ios_ccdzz = value; }
		}

		// 世界蝇王外包苹果id
		private string _id_ios_tcslwb;
		public string id_ios_tcslwb
		{
			get { return _id_ios_tcslwb; }
			protected set { _id_ios_tcslwb = value; }
		}

		//特别渠道是否显示 0不显示 1显示
		private int _special_channel;
		public int special_channel
		{
			get { return _special_channel; }
			protected set { _special_channel = value; }
		}

		// 充值档位说明文字
		private string _description;
		public string description
		{
			get { return _description; }
			protected set { _description = value; }
		}

		// 功能图的一些素材名
		private string _img_name;
		public string img_name
		{
			get { return _img_name; }
			protected set { _img_name = value; }
		}

		/// <summary>
		/// Ids 8 and 9 are never listed. Rows with special_channel 0 are always listed, rows with 1
		/// only when SDKManager.IsYYBPlatform() is true, and any other value leaves the row out.
		/// </summary>
		public static List<TRecharge> GetRechargeData()
		{
			List<TRecharge> list = new List<TRecharge>();
			foreach( var t in data.Values)
			{
				if(t.id == 8 ||t.id == 9) continue;
				if(t.special_channel == 0) list.Add(t);
				if(t.special_channel == 1 && Com.SDK.SDKManager.IsYYBPlatform()) list.Add(t);
			}
			return list;
		}
	
		//根据档位ID 区分相应的苹果服id
		public static string GetIAPID(int id)
		{
			// Scans every row without stopping, so the last row with a matching id decides.
			// IOS_FZYW and IOS_WB_FZYW servers get id_ios_tcslwb and all others get id_ios_ccdzz;
			// an unknown id returns the empty string.
			string iapID = "";
			foreach(var t in data.Values)
			{
				if(id == t.id)
				{
					if (AppStart.ServerType == SourceServer.IOS_FZYW || AppStart.ServerType == SourceServer.IOS_WB_FZYW)
						iapID = t.id_ios_tcslwb;
					else
						iapID = t.id_ios_ccdzz;
				}
			}
			return iapID;
		}
	}
}
