/*
 * Holds the exchange shop's state and forwards requests to PromotionControl. Only the 2900 reply
 * handler writes promotions and totalCostNum.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class PromotionModel : BaseModel<PromotionModel>
{
	/// <summary>
	/// The Unix epoch in local time, which PromotionView subtracts from endTime; endTime comes from
	/// a parsed global parameter string.
	/// </summary>
	public DateTime defaulTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
	public DateTime startTime = DateTime.Parse (TGlobalParam.GetString ("activity_store_open"));
	public DateTime endTime = DateTime.Parse (TGlobalParam.GetString ("activity_store_end"));

	/// <summary>
	/// 兑换商品
	/// </summary>
	public List<PromotionData> promotions;
	public uint totalCostNum;

	/// <summary>
	/// 获得兑换商品数据
	/// </summary>
	public void GetPromotionMsg ()
	{
		Singleton<PromotionControl> .Instance.Send2900_ActivityMallMsg ();
	}

	/// <summary>
	/// 兑换	
	/// </summary>
	public void ExchangePromotionItem (uint itemID, uint productID)
	{
		Singleton<PromotionControl> .Instance.Send2901_ActivityExchangeMsg(itemID, productID);
	}
}
