/*
 * Builds one titled group of reward cells. The constructor clones a template row. SetData fills a
 * pooled list of PicRewardShowItem cells, five per row. SetPosByLastItem stacks the group under
 * the previous one, using that group's reward count. SetReward and GetItemIndex find cells by item
 * id, so SetData must run first to fill the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using Com.Net;

public class PicRewardItem : ItemView
{
    private List<TItems> m_data;
    private float posX;
    private float posY;
    private int itemGap = 30;
    private int itemHeight = 90;
    private int totalRewardCount;

    private UILabel itemName;
    /// <summary>
    /// Hidden template that each new PicRewardShowItem is cloned from; it stays inactive so only
    /// the clones show.
    /// </summary>
    private GameObject itemClone;

    public List<PicRewardShowItem> listShowItems = new List<PicRewardShowItem>();

    public PicRewardItem(GameObject go)
    {
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        itemName = this.FindComponent<UILabel>("ItemName");
        itemClone = FindTransform("goItem").gameObject;
        itemClone.SetActive(false);
    }

    /// <summary>
    /// Existing cells are reused before new ones are made, and surplus cells are only hidden, so a
    /// shorter list keeps the pool. The title reads data[0], so data must hold at least one entry.
    /// Level 0 shows the bare type name; any other level uses the formatted text with the level.
    /// </summary>
    public void SetData(List<TItems> data)
    {
        m_data = data;
        totalRewardCount = data.Count;

        PicRewardShowItem item;
        for (int i = 0; i < totalRewardCount; i++)
        {
            if (i < listShowItems.Count)
            {
                item = listShowItems[i];
                item.SetActive(true);
            }
            else
            {
                item = new PicRewardShowItem(itemClone);
                item.SetActive(true);
                listShowItems.Add(item);
            }
            
            item.SetPosByIndex(i);
            item.SetData(data[i]);
        }
        for (int i = totalRewardCount; i < listShowItems.Count; i++)
        {
            listShowItems[i].SetActive(false);
        }
        // 奖励类型名称
        if (data[0].level == 0)
            itemName.text = Com.Data.TData<TItemsType>.GetData(data[0].type).name;
        else
            itemName.text = TLanguage.GetContent(240917, data[0].level, Com.Data.TData<TItemsType>.GetData(data[0].type).name);
    }

    public int GetItemIndex(TItems data)
    {
        int tempIndex = -1;
        // The search covers every pooled cell, including cells hidden by the last SetData; -1
        // means no cell has that id.
        for (int i = 0; i < listShowItems.Count; i++)
        {
            if (listShowItems[i].m_data.id == data.id)
            {
                tempIndex = i;
                break;
            }
        }
        return tempIndex;
    }

    /// <summary>
    /// Only the first cell whose id equals item_id gets the count; false means no cell holds that
    /// item.
    /// </summary>
    public bool SetReward(TreasurePicItem data)
    {
        for (int i = 0; i < listShowItems.Count; i++)
        {
            if (listShowItems[i].m_data.id == (int)data.item_id)
            {
                listShowItems[i].SetReward(data.item_num);
                return true;
            }
        }
        return false;
    }

    public void SetPosByLastItem(PicRewardItem item, bool isFirst)
    {
        this.posX = item.transform.localPosition.x;
        this.posY = item.transform.localPosition.y;
        if(!isFirst)
            transform.localPosition = new Vector2(posX, posY - itemHeight * Mathf.Ceil(item.totalRewardCount / 5f) - itemGap);
        else
            transform.localPosition = new Vector2(posX, posY);
    }
}
