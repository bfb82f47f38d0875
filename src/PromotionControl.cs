/*
 * Handles the activity exchange shop's two messages: 2900 fetches which reward products the player
 * owns and their cost-currency balance, and 2901 redeems one product. NetListener binds each reply
 * code to its handler, and the Send methods only serialize a request. The 2900 reply rebuilds
 * PromotionModel's list from TActivityStore and then has PromotionView.UpdateView redraw it. A
 * successful 2901 triggers a new 2900, so the owned counts refresh.
 */
using System.Collections.Generic;
using System.IO;

using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class PromotionControl: BaseControl<PromotionControl>
{
	protected override void NetListener()
	{
		base.NetListener ();
        NetManager.Instance.AddCmd(2900, Rece2900_ActivityMallMsg);
        NetManager.Instance.AddCmd(2901, Rece2901_ActivityExchangeMsg);
	}


	/// <summary>
	/// 2900_活动-奖励商品查询
	/// </summary>
	public void Send2900_ActivityMallMsg()
	{
		ActivityModule_29.Send_2900 (new MemoryStream ());
	}

	private void Rece2900_ActivityMallMsg(INetData data)
	{
		ActivityMallMsg_2900 info = new ActivityMallMsg_2900 (data);
		OutLog.Debug (null,info.ToString());


		// Maps product_id to owned count. A repeated product_id in the reply makes Dictionary.Add
		// throw, and the view is then not updated.
		Dictionary<uint,uint> giftProducts = new Dictionary<uint,uint>();
		foreach (PProductInfo productInfo in info.sc_products) {
			giftProducts.Add (productInfo.product_id, productInfo.num);
		}	

		Dictionary<uint,uint> costTypeNum = new Dictionary<uint,uint> ();
		foreach (PItemInfo itemInfo in info.sc_items) {
			costTypeNum.Add (itemInfo.item_id, itemInfo.num);
		}	
			
		List<PromotionData> datas = new List<PromotionData> ();
		// Each row that GetPromotionData returns becomes one entry, owned or not. The reply only
		// decides isGot and gotNum.
		List<TActivityStore> store = TActivityStore.GetPromotionData ();
		foreach (var item in store) {
			PromotionData data1 = new PromotionData (item);
			data1.isGot = giftProducts.ContainsKey ((uint)data1.itemID);
			if (data1.isGot)
				data1.gotNum = giftProducts [data1.itemID];
			else
				data1.gotNum = 0;
			datas.Add (data1);
		}
		Singleton<PromotionModel> .Instance.promotions = datas;
		// Throws KeyNotFoundException when the reply lacks the item configured as
		// activity_store_currency.
		Singleton<PromotionModel> .Instance.totalCostNum = costTypeNum[(uint)TGlobalParam.GetInt("activity_store_currency")];

		Singleton<PromotionView>.Instance.UpdateView ();
	}

	/// <summary>
	/// 2901_活动-兑换商品
	/// </summary>
	public void Send2901_ActivityExchangeMsg(uint itemID, uint productID)
	{
		ActivityModule_29.Send_2901 (new MemoryStream (),itemID,productID);
	}

	/// <summary>
	/// 活动商品结果
	/// </summary>
	private void Rece2901_ActivityExchangeMsg(INetData data)
	{
		ActivityExchangeMsg_2901 info = new ActivityExchangeMsg_2901 (data);
		OutLog.Debug (null,info.ToString());
		// Result 0 shows the success text and requests 2900 again. Results 1 and 2 show their own
		// texts, and any other value shows nothing.
		if (info.sc_result == 0) {
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose (TLanguage.GetContent (240744), duration: 2.0f);
			Singleton<PromotionModel> .Instance.GetPromotionMsg ();
		}
		else if(info.sc_result == 1)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose (TLanguage.GetContent (240745), duration: 2.0f);
		else if(info.sc_result == 2)
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose (TLanguage.GetContent (240746), duration: 2.0f);
	}



}
