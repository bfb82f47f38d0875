/*
 * A pool of list items cloned from a template, laid out along one axis and reused across
 * UpdateList calls. Each data entry is bound to the item at the same index, and clones are created
 * only when the pool is too short. Items past the data count are hidden only when asked. Head URLs
 * for many players are loaded in one batch and applied to the active items whose Pid matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemListView<TData, TItem> 
	where TData:class
	where TItem:ListItem<TData>, new()
{
	List<TItem> itemList = new List<TItem>();

    public List<TItem> ItemList
    {
        get
        {
            return itemList;
        }
    }


	Transform itemParent;
	UIScrollView scrollView;
	GameObject itemClone;

	float _start = 0;
	float _gap = 0;
	int _moveType = 0;			// 0 : vertical  1 : horizontal
    public ItemListView(GameObject item, UIScrollView scroll, float start = 0, float gap = 0, Transform parent = null, int moveType = 0) 
	{
		itemClone = item;
		scrollView = scroll;
		if(parent == null)
			itemParent = itemClone.transform.parent;
		else
			itemParent = parent;
        _start = start;
        _gap = gap;
		_moveType = moveType;
	}
	
	public void UpdateList(List<TData> dataList, bool isAutoClose = true, bool isAutoUpdatePos = true)
	{
		// Without isAutoClose, items left over from a longer earlier list stay visible with their
		// old data.
		int count = dataList.Count;
		if (isAutoClose)
		{
			CloseAllItem();
		}
		for (int i = 0; i < count; i++) 
		{
			if(i >= itemList.Count)
			{
				GameObject go = GameObject.Instantiate(itemClone) as GameObject;
				go.SetActive(true);
				go.transform.parent = itemParent;
                // Position is set only at creation, so reused items keep their slot for the same
                // index.
                go.transform.localPosition = GetItemVector(i);
				go.transform.localScale = Vector3.one;
				TItem t = new TItem();
				t.Init(go.transform);
				itemList.Add(t);
			}
			itemList[i].SetActive(true);
			 itemList[i].SetData(dataList[i]);
		}

		// Lets the scroll view recompute its bounds and return to its start.
		if (isAutoUpdatePos) {
			scrollView.UpdatePosition();
			scrollView.ResetPosition();
		}
	}

	public void CloseAllItem(){
		for(int i =0; i< itemList.Count; i++){
			itemList[i].SetActive(false);
		}
	}

	/// <summary>
	/// 批量更新头像
	/// </summary>
	/// <param name="listPid">玩家列表</param>
	public void UpdateHead(List<UInt64> listPid){
		AssetManager.Instance.LoadHeadUrl(listPid, HeadFinish);
	}

	Vector3 GetItemVector(int index){
        // For example, vertical with start 0 and gap -100 puts index 3 at y -300.
        Vector3 vector = Vector3.zero;
        if (_moveType == 0)
        {
            vector = new Vector3(0, _start + index * _gap, 0);
        }
        else
        {
            vector = new Vector3(_start + index * _gap, 0, 0);
        }
        return vector;

	}

	void HeadFinish(Dictionary<ulong, string> url){
		for(int i =0; i< itemList.Count; i++){
			// Hidden pooled items and items whose Pid is absent from the result keep their current
			// head.
			if(!itemList[i].transform.gameObject.activeSelf)continue;
			if(url.ContainsKey(itemList[i].Pid)){
				itemList[i].SetHead(url[itemList[i].Pid]);
			}
		}
	}

}
