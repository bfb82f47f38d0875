/*
 * Holds one barrage lane's items in arrival order. New messages are placed at x 0 and kept apart
 * by the configured interval. Items remove themselves through RemoveItem, which recycles them to
 * the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;


public class BarrageRow
{
    float offsetX = World.cfg.barrageInterval;
    private float y;
    List<BarrageItem> items = new List<BarrageItem>();
    public float Y { get => y; set => y = value; }

    public bool IsFull {
        get
        {
            // The row stays full until the last item's right edge plus the gap reaches 0. With a
            // gap of 30 and a 200-wide item, the row reopens once that item's x is -230 or less.
            return StartX > 0;
        }
    }

    public float StartX
    {
        get
        {
            if (items.Count == 0)
                return 0;
            else
                return items[items.Count - 1].RightX + offsetX;
        }
    }

    public bool TrySetMsg(string msg, string iconName)
    {
        if (IsFull)
            return false;

        BarrageItem item = Singleton<BarrageItemPool>.Instance.GetItem();
        items.Add(item);
        item.SetMsg(msg);
        item.SetIcon(iconName);
        item.InitPos(Y);
        item.SetParent(this);
        return true;
    }

    public void RemoveItem(BarrageItem item)
    {
        items.Remove(item);
        item.OnRemove();
        Singleton<BarrageItemPool>.Instance.Recycle(item);
    }

    public void Update()
    {
        // Iterates backwards because an item's Update may remove that item from this list.
        for (int i = items.Count - 1; i >= 0; i--)
        {
            items[i].Update();
        }
    }

    public void Clear()
    {
        while (items.Count > 0)
        {
            RemoveItem(items[0]);
        }
    }
}
