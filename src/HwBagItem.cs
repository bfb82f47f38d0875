/*
 * One cell of the decoration bag grid. It shows a material's icon, its level as a Roman numeral,
 * and its name with the owned count. Materials the player holds none of are greyed out. A click
 * opens the model's buy-and-sell view for the item.
 */
using UnityEngine;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class HwBagItem : ItemView
{
    UISprite m_spIcon;
    UISprite m_spIconBg;
    //素材等级标签
    UILabel m_lblLevel;
    //素材数量
    UILabel m_lblNum;

    public TItems curItem;

    public HwBagItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
        transform.GetComponent<Button>().onClick = ClickItem;

        m_spIcon = FindComponent<UISprite>("ImgIcon");
        m_spIconBg = FindComponent<UISprite>("ItemIconBg");
        m_lblLevel = FindComponent<UILabel>("LblLevel");
        m_lblNum = FindComponent<UILabel>("LblItemNum");
    }

    void ClickItem(GameObject go)
    {
        // This relies on SetData having set curItem before the cell is clicked.
        Singleton<DecorationModel>.Instance.OpenItemBuyAndSell(curItem.id);
    }

    public void SetData(TItems item)
    {
        curItem = item;
        m_lblLevel.text = DecorationModel.GetRomaNumber(curItem.level);
        // The owned count comes from the model at fill time, so the label changes only when
        // SetData runs again.
        m_lblNum.text = item.name + "x" + Singleton<DecorationModel>.Instance.GetItemNum(item.id);
        m_spIcon.spriteName = curItem.imgName;
        // A count above zero gives the normal background at full alpha. Zero uses the grey
        // background with the icon at half alpha.
        if (Singleton<DecorationModel>.Instance.GetItemNum(item.id) > 0)
        {
            m_spIconBg.spriteName = "panel-cailiaodi";
            m_spIcon.alpha = 1;
        }
        else
        {
            m_spIconBg.spriteName = "panel-cailiaodihuise";
            m_spIcon.alpha = 0.5f;
        }
    }

}
