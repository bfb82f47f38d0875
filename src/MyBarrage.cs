/*
 * A MonoBehaviour that queues barrage messages and feeds them into a single BarrageRow while
 * active. SetMsg adds to the queue, and each frame Update advances the row and tries to place the
 * message at the head, removing it only when TrySetMsg accepts it. The hidden LbMyBarrage label is
 * given to the shared BarrageItemPool either in Start or in SetActive(true), whichever finds the
 * label ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// 描述：我的弹幕层
/// </summary>
public class MyBarrage : MonoBehaviour
{
    BarrageRow row = new BarrageRow();
    Queue<BarrageMsgData> msgs = new Queue<BarrageMsgData>();
    UILabel label;

    bool isActive;
	private void Start()
	{
        label = transform.FindChild("LbMyBarrage").GetComponent<UILabel>();
        label.gameObject.SetActive(false);
        // If SetActive(true) ran before Start, label was still null there, so the pool is set up
        // here instead.
        if (isActive) Singleton<BarrageItemPool>.Instance.Init(label);
	}

    public void Init()
    {

    }
	private void Update()
	{
        if (!isActive) return;
        row.Update();
        if (msgs.Count <= 0) return;

        // A refused message stays at the head and is retried next frame, which keeps messages in
        // order.
        if (row.TrySetMsg(msgs.Peek().msg, msgs.Peek().iconName))
        {
            msgs.Dequeue();
        }
	}

    /// <summary>
    /// /传入弹幕的文字
    /// </summary>
    public void SetMsg(string msg,string iconName)
    {
        if (!isActive) return;
        msgs.Enqueue(new BarrageMsgData(msg,iconName));
    }

    public void SetActive(bool active)
    {
        isActive = active;
        // Going inactive drops both the row content and every queued message.
        if (!isActive) { Clear(); }
        else
        {
            if (label != null)
            {

                Singleton<BarrageItemPool>.Instance.Init(label);
                
            }
        }
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public void Clear()
    {
        row.Clear();
        msgs.Clear();
    }
}

public class BarrageMsgData
{
    public string msg;
    public string iconName;
    public BarrageMsgData(string msg, string iconName)
    {
        this.msg = msg;
        this.iconName = iconName;
    }
}
