/*
 * A popup that fills a grid of eight DayLigonItem cells. Opening it requests the seven-day login
 * info from MonthSignControl; UpdateView then rebuilds the list. Cells are created only when
 * missing and are reused on later refreshes, and Destory clears the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Data;

public class DayLoginView : BaseView<DayLoginView> {
	public override string prefabName { get { return "DayLoginView"; } }
    public override bool isFullUI { get { return false; } }
	public override bool isNeedShowBg { get { return true;}}
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get {return ViewLayer.UI2;} }	
	public override bool isClickEmptyClose { get { return true; } }
	
	/// <summary>
	/// Number of cells per grid row.
	/// </summary>
	const int COL_NUM_DAY=4;
	
	UIScrollView scrollViewDay;

	GameObject itemCloneDay;

	Transform m_trItemRootDay;
	List<DayLigonItem> m_listDay = new List<DayLigonItem>();

	protected override void  Init()
    {
		FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
		itemCloneDay = FindTransform("DayItem").gameObject;
		m_trItemRootDay = FindTransform("DayListRoot");
		scrollViewDay = FindComponent<UIScrollView>("DayList");
		
		itemCloneDay.SetActive(false);

		// The title shows the start date and the date six days later; DateTime.Parse throws if the
		// parameter is not a valid date.
		string start = TGlobalParam.GetString("seven_reward_start_time");
		DateTime startT = DateTime.Parse(start);
		DateTime endT = startT.AddDays(6);
		FindComponent<UILabel>("LblTitle").text = string.Format("{0}({1}～{2})", TLanguage.GetContent(241255), DateTime.Parse(start).ToString("yyyy-M-dd"), endT.ToString("yyyy-M-dd"));
	}
	
	public override void Destory()
	{
		base.Destory();
		m_listDay.Clear();
	}
	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView();
		MonthSignControl.Instance.GetSevenDayLoginInfo();
	}
	void ClickbtnClose(GameObject go)
	{
		CloseView(0f);
	}
	public void  UpdateView()
	{
		// Skips the refresh once the view's object is gone.
		if(this.gameObject == null) return;
		UpdateDayList();
	}	
	
	public void UpdateDayList()
	{
		int width=185;
		int height = -220;
		DayLigonItem dayItem;
		int row;
		int col;
		GameObject go;
		// Only cells beyond the current list count are cloned, so repeated refreshes reuse
		// existing ones.
		for(int i = 0; i < 8; i++ )
		{
			if(i >=m_listDay.Count)
			{
				// row is the horizontal slot and col the vertical one: i=5 gives row 1, col 1, so
				// the cell sits at (185, -220).
				row = i % COL_NUM_DAY;
				col = i / COL_NUM_DAY;
				
				go = GameObject.Instantiate(itemCloneDay) as GameObject;
				go.SetActive(true);
				go.transform.parent = m_trItemRootDay;
				go.transform.localPosition = new Vector3(width*row,height*col,0f);
				go.transform.localScale = Vector3.one;
				dayItem = new DayLigonItem(go);
				
				m_listDay.Add(dayItem);
			}
			dayItem = m_listDay[i];
			dayItem.SetActive(true);
			// Indices are one-based, so the last pass (i=7) creates the special cell 8.
			dayItem.SetData(i+1);
		}
		
		// Runs after all cells are placed so the scroll view fits the new content.
		scrollViewDay.UpdatePosition();
		scrollViewDay.ResetPosition();
	}
}
