/*
 * Holds the mystery shop state received from the 1518 reply and starts the two requests.
 * GetMysteryShopInfo and BuyMysteryItem both open the waiting view before sending, and
 * MysteryShopControl closes it when the reply arrives. The lookup methods turn a product or
 * currency type into a sprite name or a display name, returning an empty string for types they do
 * not match.
 */
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class MysteryData
{
}

/// <summary>
/// 神秘商店操作类
/// </summary>
public class MysteryShopModel : BaseModel<MysteryShopModel>
{
    // 已知神秘商店信息
    public List<MysteriousInfo> mysterious = new List<MysteriousInfo>();

    // 最新播出的神秘商店轮次
    public byte curRound = 0;
    
    /// <summary>
    /// Also called by the control after buy replies and by the view's countdown; each call shows
    /// the waiting view until the 1518 reply closes it.
    /// </summary>
    public void GetMysteryShopInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<MysteryShopControl>.Instance.Send1518_MysteriousShopMsg();
    }

    public void BuyMysteryItem(byte round, uint productID)
    {
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<MysteryShopControl>.Instance.Send1519_MysteriousBuyMsg(round, productID);
    }

    /// <summary>
    /// Item, stamp and head types read the name from config tables keyed by item_id, while the
    /// currency types return fixed sprite names. Balloon gets the same sprite that GetMoneyItemBg
    /// returns for USE_MONEY.
    /// </summary>
    public string GetMallItemBg(int item_id, int item_type)
    {
        string strBgName = "";
        if (item_type == (int)ProductIconType.Balloon)
            strBgName = "icon-jinyezi";
        else if (item_type == (int)ProductIconType.Items)
            strBgName = TData<TItems>.GetData(item_id).imgName;
        else if (item_type == (int)ProductIconType.Ballon)
            strBgName = "panel-qiqiu";
        else if (item_type == (int)ProductIconType.Candy)
            strBgName = "icon-tangguo";
        else if (item_type == (int)ProductIconType.Stamp)
            strBgName = TData<TStamp>.GetData(item_id).piture;
        else if (item_type == (int)ProductIconType.Head)
            strBgName = TPlayer.GetBodyByItemID((uint)item_id).head;
        return strBgName;
    }

    public string GetMoneyItemBg(int item_type)
    {
        string strBgName = "";
        if (item_type == TMallDiscount.USE_MONEY)
            strBgName = "icon-jinyezi";
        else if (item_type == TMallDiscount.USE_BALLON)
            strBgName = "panel-qiqiu";
        else if (item_type == TMallDiscount.USE_CANDY)
            strBgName = "icon-tangguo";
        return strBgName;
    }

    /// <summary>
    /// Follows the same branches as GetMallItemBg but returns display names. The currency types use
    /// the same text keys that MysteryShopItem.GetMoneyName uses for the three money types.
    /// </summary>
    public string GetMallItemName(int item_id, int item_type) 
    {
        string strBgName = "";
        if (item_type == (int)ProductIconType.Balloon)
            strBgName = TLanguage.GetContent(241014);
        else if (item_type == (int)ProductIconType.Items)
            strBgName = TData<TItems>.GetData(item_id).name;
        else if (item_type == (int)ProductIconType.Ballon)
            strBgName = TLanguage.GetContent(241015);
        else if (item_type == (int)ProductIconType.Candy)
            strBgName = TLanguage.GetContent(241016);
        else if (item_type == (int)ProductIconType.Stamp)
            strBgName = TData<TStamp>.GetData(item_id).name;
        else if (item_type == (int)ProductIconType.Head)
            strBgName = TPlayer.GetBodyByItemID((uint)item_id).name;
        return strBgName;
    }
}
