/*
 * Shows one player's achievement grid with score, rank and a help panel. One tab lists every table
 * entry; the other lists only the player's records with level at most zero. UpdateView reuses a
 * growing pool of AchievementItem tiles cloned from a hidden template, paints each from the table
 * and then from the player's record if one exists, and lays them out three per row. Tab clicks
 * reset the scroll, swap the highlights and rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class AchievementView : BaseView <AchievementView>
{
	private GameObject itemClone;
	private GameObject goDesc;
	
	private UIScrollView scrollView;

	/// <summary>
	/// Position of the hidden template, used as the grid origin.
	/// </summary>
	private Vector2 itemPos;
	/// <summary>
	/// True for the all-entries tab; Destory resets it to true.
	/// </summary>
	private bool isShowAll = true;
	private int itemWidth = 330;
	private int itemHeight = 330;

	private List<AchievementItem> listACMItem = new List<AchievementItem>();

	private UILabel lblScore;
	private UILabel lblRank;
	private UILabel lblDesc;

	private Button btnAll;
	private Button btnAchieve;
	private Button btnClose;
	private Button btnDesc;
	private Button btnKnow;


	public override string prefabName { get {return "AchievementView";} }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override bool isFullUI { get { return true; } }
	public override bool isNeedShowBg{ get { return true; } }

	protected override void Init()
	{
		this.goDesc = this.FindTransform("Desc").gameObject;
		this.itemClone = this.FindTransform("ACMItem").gameObject;
		this.itemPos = this.itemClone.transform.localPosition;
		this.itemClone.SetActive(false);

		this.scrollView = this.FindComponent<UIScrollView>("ACMList");

		this.lblScore = this.FindComponent<UILabel>("LblScore");
		this.lblRank = this.FindComponent<UILabel>("LblRank");
		this.lblDesc = this.FindComponent<UILabel>("LblContent");
		this.lblDesc.text = TLanguage.GetContent(241225);

		this.btnAll = this.FindComponent<Button>("BtnAll");
		this.btnAll.label.text = TLanguage.GetContent(241226);
		this.btnAchieve = this.FindComponent<Button>("BtnAchieve");
		this.btnAchieve.label.text = TLanguage.GetContent(241221);
		this.btnClose = this.FindComponent<Button>("BtnClose");

		this.btnDesc = this.FindComponent<Button>("BtnDesc");
		this.btnKnow = this.FindComponent<Button>("BtnKnow");

		this.btnAll.onClick = this.ClickbtnTab;
		this.btnAchieve.onClick = this.ClickbtnTab;
		this.btnClose.onClick = this.ClickbtnClose;
		this.btnDesc.onClick = this.ClickbtnDesc;
		this.btnKnow.onClick = this.ClickbtnKnow;

	}

	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView ();
	}
	
	protected override void HanderBeforeCloseView()
	{
		base.HanderBeforeCloseView();
	}

	public void UpdateView()
	{
		// Calls made before the prefab is loaded or while the view is closed are dropped.
		if(!this.isOpened || !this.isLoaded)
			return;

		this.lblScore.text = TLanguage.GetContent(241227,Singleton<AchievementModel>.Instance.achieveScore);
		this.lblRank.text = TLanguage.GetContent(241228,Singleton<AchievementModel>.Instance.achieveRate);

		Dictionary<int,AchievementData> data = Singleton<AchievementModel>.Instance.dicAchieveGot;
		List<AchievementData> list = new List<AchievementData>();
		List<AchievementData> listAll = TAchievement.GetAllData ();
		// The filtered tab keeps only records with level 0 or below, in the dictionary's
		// enumeration order.
		if (!this.isShowAll) {
			foreach (var userData in data) {
				if(userData.Value.level <= 0)
					list.Add(userData.Value);
			}
		} else {
			list = listAll;
		}
		//创建成就列表
		AchievementItem item;
		for (int i = 0; i < list.Count; i++)
		{
			if (i < this.listACMItem.Count)
			{
				item = this.listACMItem[i];
			}
			else
			{
				item = new AchievementItem(this.itemClone);
				this.listACMItem.Add(item);
			}
			
			item.SetActive(true);
			// SetData first resets the tile, so SetCurData below only has to apply the player's
			// record where one exists.
			item.SetData(list[i]);
			item.SetWear(list[i].id == Singleton<AchievementModel>.Instance.curAchieve);
			// Three columns: index 4 lands in column 1 of row 1, at itemPos.x + 330 and itemPos.y
			// - 330.
			item.SetLocalPos(this.itemPos.x + ((i % 3) * this.itemWidth), this.itemPos.y - ((i / 3) * this.itemHeight));
			if(data.ContainsKey(list[i].id))
				item.SetCurData(data[list[i].id]);
		}
		
		// Pooled tiles past the filtered count are hidden, up to the size of the full table,
		// because the all tab may have created that many.
		if (!this.isShowAll)
		{
			for (int i = list.Count; i < listAll.Count; i++)
			{
				if (i < this.listACMItem.Count)
					this.listACMItem[i].SetActive(false);
			}
		}
	}

	private void ClickbtnTab(GameObject go)
	{   
		scrollView.ResetPosition ();
		// Both tabs share this handler; the clicked object decides which tab is active.
		this.isShowAll = go == this.btnAll.gameObject;
		NGUITools.SetActive(this.btnAll.background, !this.isShowAll);
		NGUITools.SetActive(this.btnAll.highLight, this.isShowAll);
		NGUITools.SetActive(this.btnAchieve.background, this.isShowAll);
		NGUITools.SetActive(this.btnAchieve.highLight, !this.isShowAll);
		this.UpdateView();
	}

	private void ClickbtnClose(GameObject go)
	{
		CloseView();
	}

	private void ClickbtnDesc(GameObject go)
	{   
		this.goDesc.SetActive(true);
	}

	private void ClickbtnKnow(GameObject go)
	{   
		this.goDesc.SetActive(false);
	}

	public override void Destory()
	{
		base.Destory();
		this.isShowAll = true;
		// Dropping the wrappers makes the next UpdateView create new tiles instead of reusing
		// these.
		this.listACMItem.Clear();
	}
}
