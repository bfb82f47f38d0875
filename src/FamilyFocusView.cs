/*
 * Shows the paged list of families the player follows. Opening the view hides every existing row
 * and asks FamilyControl for index 1. When the response arrives, FamilyModel fills focusFamilyList
 * and calls UpdateFocusList, which rebinds pooled rows, clones new ones from the hidden template
 * only when the list has grown, and hides the waiting view. Dragging to the end of the scroll bar
 * requests the next index, the list count plus one, so later responses append to the same model
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using DORVOZA.Common;

public class FamilyFocusView : BaseView<FamilyFocusView> 
{
	private Transform itemParent;
	private UIScrollView scrollView;
	private GameObject itemClone;
	/// <summary>
	/// Row pool reused across openings; row i always stays at index i, and rows are not removed
	/// while the view lives.
	/// </summary>
	private List<FamilyFocusItem> itemList = new List<FamilyFocusItem> ();
	private GameObject m_goEmpty;

    public override string prefabName
    {
        get
        {
            return "FamilyFocusView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    protected override void Init()
    {
		itemParent = FindTransform ("FocusRoot");
		scrollView = FindComponent<UIScrollView> ("FocusList");
		scrollView.onDragFinished = DragFinished;
		itemClone = FindTransform ("FocusItem").gameObject;
		// The template stays hidden; only its clones are shown.
		itemClone.SetActive (false);
		m_goEmpty = FindTransform ("GoEmpty").gameObject;
		FindComponent<UILabel> ("LblTitleName").text = Com.Data.TLanguage.GetContent (240069);
		FindComponent<UILabel> ("LblTitleMember").text = Com.Data.TLanguage.GetContent (240302);
		FindComponent<UILabel> ("LblTitleRank").text = Com.Data.TLanguage.GetContent (240073);
		FindComponent<UILabel> ("LblTitleCup").text = Com.Data.TLanguage.GetContent (240310);
		FindComponent<UILabel> ("LblTitleFans").text = Com.Data.TLanguage.GetContent (240099);
		FindComponent<UILabel> ("LblFocusEmpty").text = "暂无关注的家族！";
    }
    public override void Destory()
    {
        base.Destory();
		itemList.Clear ();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

		// Hides rows left from a previous opening so stale entries do not show before the first
		// page arrives.
		CloseAllItem ();
		Singleton<FamilyControl>.Instance.GetFocusFamilyList (1);
    }
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
		if(scrollView != null)
			scrollView.ResetPosition ();
    }
	/// <summary>
	/// Starts true so the first drag to the end sends a request.
	/// </summary>
	private bool dragEnd  = true;
	private void DragFinished(){
		// A request fires only when the vertical bar is at its end (value 1) and the flag is set;
		// a drag right after one that requested only sets the flag again, so repeated drags at the
		// end request on every second drag.
		if (scrollView.verticalScrollBar.value == 1&&dragEnd) {
			dragEnd = false;
			// With 20 families loaded, the next request starts at index 21.
			Singleton<FamilyControl>.Instance.GetFocusFamilyList(Singleton<FamilyModel>.Instance.focusFamilyList.Count + 1);
		}else{
			dragEnd = true;
		}
	}
	public void UpdateFocusList()
	{
		// Responses that arrive while the view is closed or not yet loaded are not drawn.
		if (!isOpened || !isLoaded)
			return;
		if (gameObject == null)
			return;

		int len = Singleton<FamilyModel>.Instance.focusFamilyList.Count;
		// Negative so rows stack downward: row 3 is placed at y = -300.
		float itemHeight = -100f;

		for(int i=0; i<len; i++) 
		{
			// Only indexes beyond the pool create a new row; existing rows are rebound in place.
			if(i >= itemList.Count) 
			{
				GameObject go = GameObject.Instantiate (itemClone) as GameObject;
				go.SetActive (true);
				go.transform.parent = itemParent;
				go.transform.localPosition = new Vector3 (0, i * itemHeight, 0);
				go.transform.localScale = Vector3.one;
				FamilyFocusItem focusItem = go.AddComponent<FamilyFocusItem> ();
				itemList.Add (focusItem);
			}
			FamilyFocusItem item = itemList [i];
			item.SetActive (true);
			item.SetData(Singleton<FamilyModel>.Instance.focusFamilyList[i]);
		}

		// The scroll bars are refreshed only when more than 20 rows are filled.
		if (len > 20)
			scrollView.UpdateScrollbars (true);
		// The empty-state object shows only when the model list has no entries.
		m_goEmpty.SetActive (len == 0);
		Singleton<WaitingView>.Instance.CloseView ();
	}
	private void CloseAllItem() 
	{
		for(int i=0; i<itemList.Count; i++)
		{
			itemList [i].SetActive (false);
		}
	}
}
