/*
 * Recycles barrage items. GetItem dequeues a returned item or clones the template label given to
 * Init, then reparents it beside the template; Recycle puts items back. Init must run before
 * GetItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class BarrageItemPool : Singleton<BarrageItemPool>
{
    Queue<BarrageItem> pool = new Queue<BarrageItem>();
    UILabel label;
    public void Init(UILabel label)
    {
        // The template itself stays hidden; only clones are shown.
        label.SetActive(false);
        this.label = label;
    }

    public BarrageItem GetItem()
    {
        BarrageItem item;
        if (pool.Count > 0)
            item = pool.Dequeue();
        else
            item = CreateItem();
        item.Init(label.transform);
        return item;
    }

    private BarrageItem CreateItem()
    {
        UILabel label = UnityEngine.Object.Instantiate(this.label);
        return new BarrageItem(label);
    }

    public void Recycle(BarrageItem item)
    {
        pool.Enqueue(item);
    }

    public void Destory()
    {
        pool.Clear();
    }
}
