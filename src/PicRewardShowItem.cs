/*
 * Shows one reward cell. The constructor clones a template and keeps its position as the grid
 * origin, and SetPosByIndex places the cell from that origin. SetData picks a garland look or a
 * normal icon, and SetReward switches the cell to its received look with a count.
 */
using UnityEngine;
using Com.Data;
using Com.Net;

public class PicRewardShowItem : ItemView
{
    public TItems m_data;
    private float posX;
    private float posY;
    private int itemWidth = 92;
    private int itemHeight = 90;

    // Get
    private UILabel itemCount;
    private UILabel itemLevel;
    private UISprite itemBg;
    private UISprite itemBg1;
    private UISprite itemFg;
    private GameObject rewardFx;

    // Garland
    private UISprite itemGarland;
    private UISprite garlandEdge1;
    private UISprite garlandEdge2;

    public PicRewardShowItem(GameObject go)
    {
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;

        FillNameData(transform);
        itemCount = this.FindComponent<UILabel>("ItemGotCount");
        itemLevel = this.FindComponent<UILabel>("ItemCount");
        itemBg = this.FindComponent<UISprite>("ItemBg");
        itemBg1 = this.FindComponent<UISprite>("ItemBg1");
        itemFg = this.FindComponent<UISprite>("ItemFg");
        rewardFx = FindTransform("RewardItemFx").gameObject;

        itemGarland = this.FindComponent<UISprite>("ItemGarland");
        garlandEdge1 = this.FindComponent<UISprite>("GarlandEdge1");
        garlandEdge2 = this.FindComponent<UISprite>("GarlandEdge2");

        // A fresh cell starts with the count hidden and the default background; SetReward is what
        // reveals the count and swaps the background.
        NGUITools.SetActive(itemCount, false);
        itemBg.spriteName = "panel-toushidi";
    }

    /// <summary>
    /// There are five cells per row from the template's origin. For example, index 7 gives row 1,
    /// column 2, so x moves 2*92=184 and y drops 90.
    /// </summary>
    public void SetPosByIndex(int index)
    {
        int xParam = index / 5;
        int yParam = index % 5;
        transform.localPosition = new Vector2(posX + yParam * itemWidth, posY - xParam * itemHeight);
    }

    /// <summary>
    /// Garland items hide the icon, the level and the second background and show the garland
    /// sprite. Every other type shows those parts and uses imgName as the icon.
    /// </summary>
    public void SetData(TItems data)
    {
        m_data = data;
        itemLevel.text = DecorationModel.GetRomaNumber(data.level);
        NGUITools.SetActive(itemFg, data.type != (int)EItemType.GARLAND);
        NGUITools.SetActive(itemLevel, data.type != (int)EItemType.GARLAND);
        NGUITools.SetActive(itemGarland, data.type == (int)EItemType.GARLAND);
        NGUITools.SetActive(itemBg1, data.type != (int)EItemType.GARLAND);

        if (data.type == (int)EItemType.GARLAND)
        {
            uint tempGarlandID = 0;
            // The garland id comes from the extend text. If it does not parse, the error is
            // logged, TryParse leaves the id at 0, and 0 is still passed to the three garland
            // lookups.
            bool result = uint.TryParse(data.extend, out tempGarlandID);
            if (!result)
            {
                OutLog.Error(null, "Got Error GarlandID From TreasureCfg!");
            }
            itemGarland.spriteName = TGarland.GetGarlandByID(tempGarlandID);
            garlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(tempGarlandID, 0);
            garlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(tempGarlandID, 1);
        }
        else
            itemFg.spriteName = data.imgName;
    }

    public void SetReward(ushort count)
    {
        NGUITools.SetActive(itemCount, true);
        itemCount.text = count.ToString();
        itemBg.spriteName = "panel-toushidi2";
    }

    public void PlayEffect(bool isShow)
    {
        rewardFx.SetActive(isShow);
    }

    public UISprite GetItemSprite()
    {
        return itemFg;
    }
}
