/*
 * Draws one cell of the exchange shop and starts its redemption. The constructor clones a hidden
 * template under the same parent and caches its widgets. SetData stores the entry and fills in the
 * icon, price and owned count. Exchange, reached through the view's click handler, uses that
 * stored entry to ask the player for confirmation and then has PromotionModel send 2901.
 */
using System;
using UnityEngine;

using Com.Data;
using Com.Net;
using DORVOZA.Common;

/// <summary>
/// 一个兑换商品的item
/// </summary>
public class PromotionItem : ItemView
{
    private  PromotionData tdata;
	private float itemGap = 170f;
	private float posX;
	private float posY;

	private UITexture itemIconTex;
	private UISprite itemIconSp; 
	private UISprite itemCostIcon; 
	private UILabel itemPrice; 
	private UISprite stampBg;
	private UISprite itemGot;
	private UILabel itemGotNum;

	/// <summary>
	/// 初始化item
	/// </summary>
	/// <param name="go">父物体</param>
	public PromotionItem (GameObject go)
	{
		// The clone starts at the template's local position and unit scale; the view moves it into
		// its grid slot afterwards.
		transform = UnityEngine.Object.Instantiate<GameObject> (go).transform;
		transform.parent = go.transform.parent;
		transform.localScale = Vector3.one;
		transform.localPosition = go.transform.localPosition;
		FillNameData (transform);

		itemIconTex = FindComponent<UITexture> ("ShoppingIconTex");
		itemIconSp = FindComponent<UISprite> ("ShoppingIconSp"); 
		itemCostIcon = FindComponent<UISprite> ("CostItemIcon"); 
		itemPrice = FindComponent<UILabel> ("LblPrice"); 
		stampBg = FindComponent<UISprite> ("StampBg");
		itemGot = FindComponent<UISprite> ("ShoppingItemGot");
		itemGotNum = FindComponent<UILabel> ("LblGot");
	}
	public void SetData (PromotionData data)
	{
        // Kept for Exchange, so SetData must run before a click on this cell is handled.
        tdata = data;
		SetIcon (data);
		SetPrice (data);
		SetItemGot (data);
	}

	/// <summary>
	/// 设置图标
	/// </summary>
	private void SetIcon (PromotionData data)
	{
		if (data.type == (uint)PromotionData.PromotionType.kHead) {
			TPlayer player = TPlayer.GetBodyByItemID ((uint)data.itemID);
			// With asset bundles the texture arrives later through the callback; otherwise it is
			// loaded from the head image folder at once.
			if (AppStart.UseAssetbundle) {
				AssetManager.Instance.LoadAsset<Texture> (player.head, tex => {
					itemIconTex.mainTexture = tex;
				});
			} else {
				Texture tex = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", player.head), typeof(Texture)) as Texture;
				itemIconTex.mainTexture = tex;
			}	
		} else if (data.type == (uint)PromotionData.PromotionType.kStamp) {
			string pic = TStamp.GetPicById ((int)data.itemID);
			if (AppStart.UseAssetbundle) {
				AssetManager.Instance.LoadAsset<Texture> (pic, tex => {
					itemIconTex.mainTexture = tex;
				});
			} else {
				Texture tex = ResManager.Instance.Load (string.Format ("AssetBundle/Image/stamp/{0}", pic), typeof(Texture)) as Texture;
				itemIconTex.mainTexture = tex;
			}

		}


		// The texture widget shows only for head and stamp entries. The sprite icon is always
		// hidden, and the stamp background shows only for stamps.
		NGUITools.SetActive (itemIconTex, data.type == (uint)PromotionData.PromotionType.kHead || 
			data.type == (uint)PromotionData.PromotionType.kStamp); 
		NGUITools.SetActive (itemIconSp, false);
		NGUITools.SetActive (stampBg, data.type == (uint)PromotionData.PromotionType.kStamp); 
	}

	/// <summary>
	/// 设置价格
	/// </summary>
	private void SetPrice (PromotionData data)
	{
		itemCostIcon.spriteName = TItems.GetImgNameByID ((int)data.costType);
		itemPrice.text = data.costPrice.ToString ();
	}

	/// <summary>
	/// 设置兑换数目
	/// </summary>
	private void SetItemGot (PromotionData data)
	{
		NGUITools.SetActive (itemGot, data.isGot);
        // Zero owned uses text 240747; otherwise gotNum is formatted into text 240748.
        if (data.gotNum == 0) 
            itemGotNum.text = TLanguage.GetContent(240747);
        else
            itemGotNum.text = string.Format(TLanguage.GetContent(240748), data.gotNum);
    }

	/// <summary>
	/// 兑换
	/// </summary>
	public void Exchange ()
	{
        string str = "";
        // Any type other than head is named through the stamp table.
        if (tdata.type == (uint)PromotionData.PromotionType.kHead)
            str = string.Format(TLanguage.GetContent(240749), tdata.costPrice, TItems.GetNameByID((int)tdata.costType), TPlayer.GetBodyByItemID(tdata.itemID).name);
        else
            str = string.Format(TLanguage.GetContent(240749), tdata.costPrice, TItems.GetNameByID((int)tdata.costType), TStamp.GetStampByID((int)tdata.itemID).name);

        Singleton<ConfirmView>.Instance.ShowSureCancel(str, ConfirmBtnType.Sure, () =>
            {
                // A head owned once or more is not sent again; the player gets notice 240018
                // instead. Cost type and item ID are passed to the model in that order.
                if (tdata.type == (uint)PromotionData.PromotionType.kHead && tdata.gotNum >= 1)
                    Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240018), duration: 2.0f);
                else
                    Singleton<PromotionModel>.Instance.ExchangePromotionItem(tdata.costType, tdata.itemID);
            },
            ConfirmBtnType.Cancel,null, true  );

	}

	public Button GetButton ()
	{
		return transform.GetComponent<Button>();
	}
}
