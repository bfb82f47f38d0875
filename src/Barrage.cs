/*
 * Runs a barrage overlay made of stacked lanes. While active, it advances every BarrageRow each
 * frame and gives each message to the first lane with room. Lanes take their items from
 * BarrageItemPool, which is initialised with the hidden template label.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class Barrage : MonoBehaviour
{

    const float RowHeight = 40;
    UILabel label;
    bool isActive = false;
    int MaxRow = World.cfg.barrageLimitLines;
    List<BarrageRow> rows = new List<BarrageRow>();

    void Start()
    {
        label = transform.FindChild("LbBarrage").GetComponent<UILabel>();
        label.gameObject.SetActive(false);
        for (int i = 0; i < MaxRow; i++)
        {
            rows.Add(new BarrageRow());
            // Lanes stack downward 40 units apart below a 10-unit top margin: row 0 at -10, row 1
            // at -50, row 2 at -90.
            rows[i].Y = -RowHeight * i - 10;
        }

        if (isActive)
            Singleton<BarrageItemPool>.Instance.Init(label);
    }

    void Update()
    {
        if (!isActive)
            return;

        for (int i = 0; i < MaxRow; i++)
        {
            rows[i].Update();
        }
    }
    public void SetMsg(string msg, string iconName)
    {
        if (!isActive)
        {
            return;
        }
        for (int i = 0; i < rows.Count; i++)
        {
            // The first row that accepts the message wins; if every row is full the message is
            // dropped.
            if (rows[i].TrySetMsg(msg, iconName))
                return;
        }
    }
    public void SetActive(bool active)
    {
        isActive = active;
        if (!isActive)
        {
            Clear();
        }
        else
        {
            if (label != null)
            {
                Singleton<BarrageItemPool>.Instance.Init(label);
            }
        }
    }

    public void Clear()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].Clear();
        }
    }
}
