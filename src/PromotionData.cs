/*
 * Holds one exchange-shop entry built from a TActivityStore row. Its type matches PromotionType,
 * and isGot and gotNum are filled in later from the 2900 reply.
 */
using Com.Data;

/// <summary>
/// 兑换商品数据
/// </summary>
public class PromotionData
{
	public enum PromotionType
	{
		kHead = 1,
		kStamp = 2,
	}

	public uint id { get; set; }
	public uint type { get; set; }
	public uint itemID { get; set; }
	public uint costType { get; set; }
	public uint costPrice { get; set; }
	public bool isGot { get; set; }
	public uint gotNum { get; set; }

	public PromotionData (TActivityStore info)
	{
		type = info.type;
		itemID = info.exchange_id;
		costType = info.exchange_cost_type;
		costPrice = info.cost_number;
	}
}
