/*
 * Shows the exchange shop as a grid of PromotionItem cells, with the player's currency balance and
 * the time left. Opening the view requests 2900. When the reply arrives, PromotionControl calls
 * UpdateView, which reuses cells or creates them from a hidden template. It wires each cell's
 * click to ClickBtnBuy and hides cells beyond the current list.
 */
using System;
using System.Collections.Generic;

using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class PromotionView : BaseView<PromotionView>
{
	/// <summary>
	/// 每个元素宽高
	/// </summary>
	private int itemWidth = 200;
	private int itemHeight = 260;

	private float itemPosX;
	private float itemPosY;

	private GameObject itemClone;
	private List<PromotionItem> listBtnPromotion = new List<PromotionItem>();

	private UISprite descPoint;
	private UISprite spCostIcon;
	private UILabel lblDesc;
	private UILabel lblCost;
	private UILabel lblRestTime;
	private UIScrollView scrollView;
	private Button btnClose;

	public override string prefabName {
		get {
			return "PromotionView";
		}
	}

	public override ViewLayer layerType {
		get {
			return  ViewLayer.UI2;
		}
	}

	public override ViewType viewType {
		get {
			return ViewType.NormalView; 
		}
	}

	public override bool isFullUI {
		get {
			return false; 
		}
	}

	public override bool isNeedShowBg {
		get {
			return true; 
		}
	}
	protected override void Init ()
	{
		itemClone = FindTransform ("ShoppingItem").gameObject;
		// The template's position is the grid origin for every cell.
		itemPosX = itemClone.transform.localPosition.x;
		itemPosY = itemClone.transform.localPosition.y;
		// The template itself stays hidden; only its clones are shown.
		itemClone.SetActive (false);

		descPoint = FindComponent<UISprite> ("Point");
		descPoint.alpha = 0.4f;
		spCostIcon = FindComponent<UISprite> ("CostIcon");
		lblCost = FindComponent<UILabel> ("LblCost");
		lblRestTime = FindComponent<UILabel> ("LblRestTime");
		lblDesc = FindComponent<UILabel> ("LblDesc");
        lblDesc.text = TLanguage.GetContent(240743);

		scrollView = FindComponent<UIScrollView> ("ShoppingList");
		btnClose = FindComponent<Button> ("BtnClose");
		btnClose.onClick = ClickBtnClose;
	}

	protected override void HanderAfterOpenView ()
	{
		base.HanderAfterOpenView ();
		Singleton<PromotionModel> .Instance.GetPromotionMsg ();
	}

	protected override  void HanderBeforeCloseView ()
	{
		base.HanderBeforeCloseView ();
	}

	public override void Destory ()
	{	
		base.Destory ();
		listBtnPromotion.Clear ();
	}

	#region 视图刷新
	public void UpdateView()
	{
		List<PromotionData> promos = Singleton<PromotionModel> .Instance.promotions;
		spCostIcon.spriteName = TItems.GetImgNameByID (TGlobalParam.GetInt ("activity_store_currency"));
		lblCost.text = Singleton<PromotionModel> .Instance.totalCostNum.ToString ();

		for (int i = 0; i < promos.Count; i++) {
            PromotionItem itemView;
			if (i >= listBtnPromotion.Count) {
				itemView = new PromotionItem (itemClone);
				// Three columns, each cell 200 wide and 260 tall. Index 4 lands in column 1, row
				// 1, which is origin x + 200 and origin y - 260.
				itemView.SetLocalPos (itemPosX + itemWidth* (i%3), itemPosY - itemHeight* (i/3));
				listBtnPromotion.Add (itemView);
			} else {
				itemView = listBtnPromotion [i];
			}

            // The handler and data are reapplied on every refresh, so reused cells show the new
            // list.
            itemView.GetButton().onClick = ClickBtnBuy;
            itemView.SetData(promos[i]);
		}


		//隐藏多余的ItemView
		for (int i = 0; i < listBtnPromotion.Count; i++) {
			PromotionItem itemView = listBtnPromotion [i];
			// Cells left over from a longer earlier list are hidden, not destroyed.
			itemView.SetActive (i < promos.Count);
		}

		lblRestTime.text =	 TLanguage.GetContent (240750) + GetRestTime();
	}

	/// <summary>
	/// 获得剩余时间
	/// </summary>
	private string GetRestTime ()
	{
		string str = "";
        DateTime endDate = Singleton<PromotionModel>.Instance.endTime;
		DateTime defaulDate = Singleton<PromotionModel>.Instance.defaulTime;

        // Seconds from the local epoch to endTime, minus the server tick treated as milliseconds.
        var totalS = (endDate - defaulDate).TotalSeconds - World.serverTick / 1000;
        // Rounded up by unit. For example, 90000 s is more than a day, and 90000/86400 is about
        // 1.04, so it shows 2 days. 61 to 3600 s show minutes, and 60 s or less show a dash.
        if (totalS > 3600 * 24)
            str = string.Format(TLanguage.GetContent(240751), Mathf.Ceil((float)(totalS / (3600.0 * 24))));
        else if (totalS > 3600)
            str = string.Format(TLanguage.GetContent(240752), Mathf.Ceil((float)(totalS / 3600.0)));
        else if (totalS > 60)
            str = string.Format(TLanguage.GetContent(240753), Mathf.Ceil((float)(totalS / 60.0)));
        else
            str = "-";

        return str;
	}
	#endregion  
	#region 按钮事件
	private void ClickBtnBuy (GameObject go)
	{
		foreach (PromotionItem btnView in listBtnPromotion) {
			// Finds the cell whose root object was clicked.
			if(go == btnView.transform .gameObject){
				btnView.Exchange ();
			}
		}
	}

	private void ClickBtnClose (GameObject go)
	{
		// The scroll position is reset before closing, so the next open starts at the top.
		scrollView.ResetPosition ();
		CloseView ();
	}
	#endregion

}
