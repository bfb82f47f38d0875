/*
 * Wraps one material cell built from an existing GameObject. The constructor finds the child
 * widgets by name, hooks up the click handler and hides the selection marker. SetData fills the
 * cell from a TItems. ShowHide turns it into an unknown placeholder and clears curItem. curType
 * decides what a click does: in Bag mode it selects the material, and in any other mode it opens
 * buy-and-sell for it. In Bag mode, SetData also pulls the owned count and the selected count from
 * DecorationModel.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;

/// <summary>
/// 材料ItemView 节点逻辑
/// </summary>
public class HwMaterialItem : ItemView
{
    public TItems curItem;

    private UISprite m_spIcon;
    private UISprite m_spIconBg;
    private UILabel m_lblLevel;
    private UILabel m_lblNum;
    private GameObject m_goSelect;
    private UILabel m_lblSelectNum;

    private UISprite m_spNumBg;
    private UISprite m_spUnKnow;

    /// <summary>
    /// Besides routing clicks, this decides whether SetData refreshes the count and selection
    /// widgets.
    /// </summary>
    private MaterialsItemType curType = MaterialsItemType.Bag;

    public HwMaterialItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
        transform.GetComponent<Button>().onClick = ClickItem;

        m_spIcon = FindComponent<UISprite>("ImgIcon");
        m_spIconBg = FindComponent<UISprite>("ItemIconBg");
        m_lblLevel = FindComponent<UILabel>("LblLevel");
        m_lblNum = FindComponent<UILabel>("LblItemNum");
        m_goSelect = FindTransform("GoSelect").gameObject;
        m_lblSelectNum = FindComponent<UILabel>("lblSelectNum");
        m_spNumBg = FindComponent<UISprite>("ImgHave");
        m_spUnKnow = FindComponent<UISprite>("ImgUnKnow");
        m_goSelect.SetActive(false);
    }

    private void ClickItem(GameObject go)
    {
        if (curType == MaterialsItemType.Bag)
            DecorationModel.Instance.SelectMaterials(curItem.id);
        else
        {
            // ShowHide sets curItem to null, so an unknown cell outside Bag mode ignores clicks.
            if (curItem == null)
                return;
            DecorationModel.Instance.OpenItemBuyAndSell(curItem.id);
        }
    }

    /// <summary>
    /// 设置 Item 对应的材料
    /// </summary>
    public void SetData(TItems item, MaterialsItemType type = MaterialsItemType.Bag)
    {
        curItem = item;
        curType = type;
        m_spUnKnow.SetActive(false);
        m_spIcon.SetActive(true);

        //更新界面
        m_spIcon.spriteName = curItem.imgName;
        m_lblLevel.text = DecorationModel.GetRomaNumber(curItem.level);
        // When none are owned, the icon is drawn at half opacity but stays visible.
        if (DecorationModel.Instance.GetItemNum(curItem.id) == 0)
            m_spIcon.alpha = 0.5f;
        else
            m_spIcon.alpha = 1f;

        // Outside Bag mode, SetData leaves the count label, the selection marker and both
        // background sprites as they were.
        if (curType == MaterialsItemType.Bag)
        {
            UpdateNum(DecorationModel.Instance.GetItemNum(curItem.id));
            // This runs after UpdateNum and sets both background sprites again. The selected or
            // normal look therefore replaces the one UpdateNum chose.
            UpdateSelect(DecorationModel.Instance.GetSelectMaterialNum(curItem.id));
        }
    }

    /// <summary>
    /// 显示为未知材料
    /// </summary>
    public void ShowHide(MaterialsItemType type = MaterialsItemType.Formula)
    {
        curType = type;
        curItem = null;

        m_spUnKnow.SetActive(true);
        m_spIcon.SetActive(false);
        m_lblLevel.text = "";
        m_lblNum.text = "";
        // Uses the same gray background that UpdateNum uses for a count above the owned amount.
        m_spIconBg.spriteName = "panel-cailiaodihuise";

        m_spNumBg.SetActive(false);
        m_goSelect.SetActive(false);
    }

    public void UpdateNum(int num)
    {
        if (num < 1000)
            m_lblNum.text = num.ToString();
        else
        {
            // Truncates to one decimal. For example, 12345 becomes 123.45, then 123, then 12.3,
            // giving "12.3k". 1000 gives "1k".
            m_lblNum.text = ((int)(num / 100d) / 10d) + "k";
        }

        //颜色显示
        if (num > DecorationModel.Instance.GetItemNum(curItem.id))
        {
            // Gray appears only when num exceeds the owned count. SetData passes the owned count
            // itself, so it gets the normal look.
            m_spIconBg.spriteName = "panel-cailiaodihuise";
            m_spNumBg.spriteName = "panel-toushishulianghui";
        }
        else
        {
            m_spIconBg.spriteName = "panel-cailiaodi";
            m_spNumBg.spriteName = "panel-toushishuliang";
        }
        m_spNumBg.SetActive(true);
    }

    public void UpdateSelect(int num)
    {
        // The marker shows only for a positive count. The text is still formatted from string
        // 240851 either way.
        m_goSelect.SetActive(num > 0);
        m_lblSelectNum.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240851, num);
        if (num > 0)
        {
            m_spIconBg.spriteName = "panel-cailiaodixuanzhong";
            m_spNumBg.spriteName = "panel-toushishuliangxuanzhong";
        }
        else
        {
            m_spIconBg.spriteName = "panel-cailiaodi";
            m_spNumBg.spriteName = "panel-toushishuliang";
        }
    }

}
