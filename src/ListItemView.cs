/*
 * A pool of item views that grows one clone at a time and stacks each new clone downward from
 * startY by itemHeight. GetWithActive creates an item on first use of the next index and shows it;
 * SetInActive and Clear hide items but keep them for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ListItemView<T> where T : ItemView, new()
{
	List<T> items = new List<T>();

	GameObject itemClone;

	float itemHeight;
	float startY;

	public ListItemView(float itemHeight, float startY)
	{
		this.itemHeight = itemHeight;
		this.startY = startY;
	}

	public void SetClone(GameObject itemClone)
	{
		this.itemClone = itemClone;
		// Hidden so that only clones appear in the list.
		itemClone.SetActive(false);
	}

	T AddItem()
	{
		Transform o = GameObject.Instantiate(itemClone).transform;
		o.parent = itemClone.transform.parent;
		o.localScale = Vector3.one;
		o.localPosition = itemClone.transform.localPosition;
		T container = new T();
		container.Init(o);
		items.Add(container);


		// The third item gets y = startY - 2 * itemHeight; for example, 0 - 2 * 80 = -160.
		container.SetLocalPos(container.transform.localPosition.x, startY - (items.Count - 1) * itemHeight);

		return container;
	}

	public void UpdatePatchHead(List<ulong> pids)
	{
		// The batch runs only when the first item is a UserItemView, and every item is then
		// treated as one.
		if (items.Count == 0 || !(items[0] is UserItemView))
			return;
		AssetManager.Instance.LoadHeadUrl(pids, (Dictionary<ulong, string> url) =>
			{
				for (int i = 0; i < items.Count; i++)
				{
					ulong pid = (items[i] as UserItemView).Pid;
					if (url.ContainsKey(pid))
					{
						(items[i] as UserItemView).UpdateHead(url[pid]);
					}
				}

			});
	}

	public T GetWithActive(int index)
	{
		// Grows only when index equals Count, so indices must be requested in order; anything
		// further is out of range for the list.
		if (index == items.Count)
		{
			AddItem();
		}
		T t = items[index];
		t.SetActive(true);
		return items[index];
	}

	public void SetInActive(int index)
	{
		if (index < items.Count)
		{
			T t = items[index];
			t.SetActive(false);
		}
	}

	public void Clear()
	{
		for (int i = 0; i < items.Count; i++)
		{
			T t = items[i];
			t.SetActive(false);
		}
	}

	/// <summary>
	/// Forgets the pooled items without touching their GameObjects.
	/// </summary>
	public void Destory()
	{
		items.Clear();
	}
}
