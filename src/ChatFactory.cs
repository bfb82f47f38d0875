/*
 * A generic object pool: CreateObject pops the most recently returned instance, or clones the
 * prefab when none remain, and DeleteObject resets an instance and pushes it back;
 * ChatMessageItemFactory binds the pool to chat message boxes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSFactory<T> where T : CSFactoryInterface<T>
{
	private T prefab;

	private List<T> rest = new List<T>();

	public CSFactory(T sourcePrefab)
	{
		this.prefab = sourcePrefab;
	}

	public virtual T CreateObject()
	{
		T result;
		if (this.rest.Count > 0)
		{
			int index = this.rest.Count - 1;
			T t = this.rest[index];
			this.rest.RemoveAt(index);
			result = t;
		}
		else
		{
			result = this.prefab.Clone();
		}
		return result;
	}

	public virtual void DeleteObject(T go)
	{
		go.Reset();
		this.rest.Add(go);
	}
}

public class ChatMessageItemFactory : CSFactory<ChatMessageParent>
{
	public ChatMessageItemFactory(ChatMessageParent box) : base(box)
	{
	}
}
