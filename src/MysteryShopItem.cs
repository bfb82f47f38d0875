/*
 * Draws one mystery shop product card and handles its buy button. MysteryShopView clones a card
 * per product from a hidden template. It calls SetData with the product and the selected round
 * tab, then SetPosByIndex to place the card in a two-column grid. SetData looks up the discount
 * row by product id and keeps it in tdata, which ClickBtnBuy, GetMoneyName and IsMoneyEnough read
 * later, so SetData must run before the button is pressed. A buy request is only sent when the tab
 * equals the model's current round and the matching currency covers the real price.
 */
using System;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 1518、1519增加了神秘商店商品信息
/// </summary>
public class MysteryShopItem : ItemView
{
    /// <summary>
    /// Template position captured in the constructor; SetPosByIndex offsets from it, so every
    /// card's grid slot is relative to where the template sits.
    /// </summary>
    private float posX;
    private float posY;

    private TMallDiscount tdata;
    private UISprite spIcon;
    private UISprite itemIcon;
    private UITexture texIcon;
    private UISprite buyIcon;
    private UISprite itemBg1;
    private UISprite itemBg2;
    private UILabel lblName;
    private UILabel lblDesc;
    private UILabel lblNum;
    private UILabel lblCurPrice;
    private UILabel lblOverPrice;
    private UIScrollBar sbListBar;
    private Button btnBuy;

    /// <summary>
    /// Round tab passed to the last SetData call; ClickBtnBuy compares it with the model's current
    /// round.
    /// </summary>
    private int curTab = 0;
    private float itemWidth = 300f;
    private float itemHeight = 450f;

    public MysteryShopItem(GameObject go)
    {
        // Clones the template and parents the clone beside it, copying its local position so the
        // grid origin matches the template.
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;

        spIcon = FindComponent<UISprite>("ImgIcon");
        itemIcon = FindComponent<UISprite>("ItemIcon");
        texIcon = FindComponent<UITexture>("TexIcon");
        buyIcon = FindComponent<UISprite>("icon");
        itemBg1 = FindComponent<UISprite>("ImgBg1");
        itemBg2 = FindComponent<UISprite>("ImgBg2");
        lblName = FindComponent<UILabel>("LblName");
        lblDesc = FindComponent<UILabel>("LblDesc");
        lblNum = FindComponent<UILabel> ("LblCount");
        lblCurPrice = FindComponent<UILabel>("lblCurPrice");
        lblOverPrice = FindComponent<UILabel>("lblOverPrice");
        sbListBar = FindComponent <UIScrollBar>("ListBar");
        
        btnBuy = FindComponent<Button>("BtnBuy");
        btnBuy.onClick = ClickBtnBuy;
    }

    public void SetData(PProductInfo data, int tab)
    {
        curTab = tab;
        tdata = TData<TMallDiscount>.GetData((int)data.product_id);
        // Head and stamp products show a texture; every other type uses one of the two sprites.
        bool bIcon = tdata.itemType == (int)ProductIconType.Head || tdata.itemType == (int)ProductIconType.Stamp;
        string item_bg = Singleton<MysteryShopModel>.Instance.GetMallItemBg(tdata.itemId, tdata.itemType);

        if(bIcon)
        {
            if (AppStart.UseAssetbundle)
            {
                // With asset bundles the texture is set when the load callback fires. Otherwise it
                // is loaded at once from the head or stamp folder, chosen by item type.
                AssetManager.Instance.LoadAsset<Texture>(item_bg, (Texture tex) =>
                {
                    texIcon.mainTexture = tex;
                });
            }
            else
            {
                Texture itemTextrue;
                if (tdata.itemType == (int)ProductIconType.Head)
                    itemTextrue = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", item_bg), typeof(Texture)) as Texture;
                else
                    itemTextrue = ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}", item_bg), typeof(Texture)) as Texture;
                texIcon.mainTexture = itemTextrue;
            }
        }
        else
        {
            if (tdata.itemType == (int)ProductIconType.Items)
                itemIcon.spriteName = item_bg;
            else
                spIcon.spriteName = item_bg;
        }

        // Exactly one of the texture, the item sprite and the generic sprite stays active. For
        // example, an Items product hides the texture and spIcon and shows itemIcon.
        NGUITools.SetActive(itemBg2, !bIcon);
        NGUITools.SetActive(texIcon, bIcon);
        NGUITools.SetActive(spIcon, (!bIcon) && (tdata.itemType != (int)ProductIconType.Items));
        NGUITools.SetActive(itemIcon, (!bIcon) && (tdata.itemType == (int)ProductIconType.Items));

        // Bar size is (limitServer - num) / limitServer; with limitServer 100 and num 30 the bar
        // is 0.7.
        sbListBar.barSize = (float)(tdata.limitServer - data.num) / (float)tdata.limitServer;
        buyIcon.spriteName = Singleton<MysteryShopModel>.Instance.GetMoneyItemBg(tdata.moneyType);

        lblName.text = string.Format("{0}*{1}", Singleton<MysteryShopModel>.Instance.GetMallItemName(tdata.itemId, tdata.itemType), tdata.itemNumber);
        lblDesc.text = tdata.description;
        lblNum.text = TLanguage.GetContent(241010, data.num);
        lblCurPrice.text = tdata.moneyReal.ToString();
        lblOverPrice.text = tdata.moneyBefore.ToString();
    }

    public void SetPosByIndex(int index)
    {
        // Fills rows of two: index 3 gives row 1, col 1, so the card sits one itemWidth right of
        // and one itemHeight below the template.
        int row = index / 2;
        int col = index % 2;

        this.transform.localPosition = new Vector2(posX + col * itemWidth, posY - row * itemHeight);
        this.transform.gameObject.SetActive(true);
    }

    private void ClickBtnBuy(GameObject go)
    {
        int round = Singleton<MysteryShopModel>.Instance.curRound;

        // Only a notice is shown in this branch and nothing is bought; the tab's configured start
        // time, an H:M string, is compared with the server clock.
        if (round == 0) //  还没获取到最新轮次时
        {
            string[] stimes = TData<TMallDiscountTime>.GetData(curTab).timeStart_t.Split(':');
            int hour = int.Parse(stimes[0]);
            int minute = int.Parse(stimes[1]);
            // serverTick is divided by 1000 before conversion, so it is treated as milliseconds.
            DateTime dt = CommonUtils.GetDateTimeBySecond(World.serverTick / 1000);

            // A start time earlier than the current hour and minute gets the 241011 notice;
            // otherwise the notice carries the tab's start time. For example, a 10:30 start counts
            // as passed at 11:00, but not at exactly 10:30, because equal minutes fail the check.
            if (hour < dt.Hour || (hour == dt.Hour && minute < dt.Minute))
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241011), 2f);
            else
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241012, TMallDiscountTime.GetStartTime(curTab)), 2f);
            return;
        }

        // Tabs before the current round get the 241011 notice and later tabs get the start-time
        // notice, so only the current round's tab can buy.
        if (curTab < round)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241011), 2f);
            return;
        }
        else if (curTab > round)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241012, TMallDiscountTime.GetStartTime(curTab)), 2f);
            return;
        }

        // When funds are short, the response depends on the currency. Gold leaves open the
        // recharge confirmation, while balloons and candy show a notice. An unknown money type
        // does nothing, since IsMoneyEnough returns false for it.
        if (!IsMoneyEnough())
        {
            if (tdata.moneyType == TMallDiscount.USE_MONEY)
            {
                Singleton<MallModel>.Instance.OpenRechargeConfirmView();
            }
            else if (tdata.moneyType == TMallDiscount.USE_BALLON)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240015), 2f);
            }
            else if (tdata.moneyType == TMallDiscount.USE_CANDY)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240329), 2f);
            }
        }
        else
        {
            // The buy request is only sent from the confirm callback, with the tab as the round
            // byte and the discount row id as the product id.
            Singleton<ConfirmView>.Instance.ShowSureCancel(
                TLanguage.GetContent(241013, tdata.moneyReal, GetMoneyName(tdata.moneyType),
                    Singleton<MysteryShopModel>.Instance.GetMallItemName(tdata.itemId, tdata.itemType), 
                    tdata.itemNumber), 
                ConfirmBtnType.Buy, 
                () =>
                {
                    Singleton<MysteryShopModel>.Instance.BuyMysteryItem((byte)curTab, (uint)tdata.id);
                } , 
                ConfirmBtnType.Cancel, 
                null);
        }
    }

    private string GetMoneyName(int type)
    {
        var str = "";
        if (tdata.moneyType == TMallDiscount.USE_MONEY)
        {
            str = TLanguage.GetContent(241014);
        }
        else if (tdata.moneyType == TMallDiscount.USE_BALLON)
        {
            str = TLanguage.GetContent(241015);
        }
        else if (tdata.moneyType == TMallDiscount.USE_CANDY)
        {
            str = TLanguage.GetContent(241016);
        }
        return str;
    }

    /// <summary>
    /// Compares the player's balance in the row's currency with moneyReal; an equal balance counts
    /// as enough.
    /// </summary>
    private bool IsMoneyEnough()
    {
        if (tdata.moneyType == TMallDiscount.USE_MONEY)
        {
            return World.myInfo.goldLeaves >= tdata.moneyReal;
        }
        else if (tdata.moneyType == TMallDiscount.USE_BALLON)
        {
            return World.myInfo.ballon >= tdata.moneyReal;
        }
        else if (tdata.moneyType == TMallDiscount.USE_CANDY)
        {
            return World.myInfo.candy >= tdata.moneyReal;
        }

        return false;
    }
}
