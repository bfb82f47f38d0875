/*
 * Clones the template object into the same parent and position, and keeps that position as the
 * grid origin. SetData fills the labels from a TRecharge row and stores it. SetPosByIndex places
 * the clone in a four-column grid and shows it. A click passes the stored row to
 * MallModel.CheckRecharge, so SetData must run first or a null row is passed.
 */
using UnityEngine;
using Com.Data;
using System;

public class RechargeItem : ItemView {

	private float posX;
	private float posY;
	private TRecharge rdata;
	private UILabel lblItemTitle;
	private GameObject goBundle;
	private UILabel lblItemBundleNum;
	private UILabel lblItemPrice;
	private Button btnRecharge;
	private UISprite spIcon;
	
	private float itemWidth = 240f;
	private float itemHeight = 305f;
	
	public RechargeItem(GameObject go)
	{
		// The template stays untouched; every item works on its own clone.
		this.transform = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
		this.transform.parent = go.transform.parent;
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = go.transform.localPosition;
		
		FillNameData(this.transform);
		// Origin for SetPosByIndex, captured before any repositioning.
		posX = this.transform.localPosition.x;
		posY = this.transform.localPosition.y;
		spIcon = FindComponent<UISprite>("RechargeIcon");
		lblItemTitle = FindComponent<UILabel>("LblItemTitle");
		goBundle = FindTransform("ItemBundleNumBg").gameObject;
		lblItemBundleNum = FindComponent<UILabel>("LblBundleNum");
		lblItemPrice = FindComponent<UILabel>("LblPrice");
		btnRecharge = this.transform.GetComponent<Button>();
		btnRecharge.onClick = OnClickRecharge;
	}
	
	public void SetData(TRecharge data)
	{
		this.rdata = data;
		this.lblItemTitle.text = data.name;
		this.spIcon.spriteName = data.img_name;
		// The bundle badge shows only for a positive bonus, though its label is filled either way.
		goBundle.SetActive( data.give_gold_leaf>0);
		this.lblItemBundleNum.text = string.Format(TLanguage.GetContent(240780),data.give_gold_leaf.ToString());
		this.lblItemPrice.text = string.Format(TLanguage.GetContent(240781),data.rmb.ToString());
	}
	
	public void SetPosByIndex(int index)
	{
		// Index 5 gives row 1, col 1, so the item sits at (posX+240, posY-305).
		int row = index / 4;
		int col = index % 4;
		this.transform.localPosition = new Vector2(posX + col * itemWidth,posY - row*itemHeight );
		this.transform.gameObject.SetActive(true);
	}

	void OnClickRecharge(GameObject go)
	{
		MallModel.Instance.CheckRecharge(rdata, 1);
	}
}
