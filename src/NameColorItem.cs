/*
 * Clones a template colour swatch under the same parent and lays the copies out in a five-column
 * grid, starting from the template's position. Callers can then set each copy's sprite, toggle its
 * selection marker and get its button.
 */
using UnityEngine;

public class NameColorItem : ItemView
{
    UISprite spItemBg;
    Button btnItem;
    UISprite spSelect;
    public byte itemIdx = 0;
    float posX, posY;
    int itemWidth = 104;
    int itemHeight = 94;
    public NameColorItem(GameObject go)
    {
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        posX = transform.localPosition.x;
        posY = transform.localPosition.y;
        FillNameData(transform);
        spItemBg = transform.GetComponent<UISprite>();
        btnItem = transform.GetComponent<Button>();
        spSelect = this.FindComponent<UISprite>("ColorItemSelect");
        NGUITools.SetActive(spSelect, false);
    }

    public void SetColor(string colorStr)
    {
        spItemBg.spriteName = colorStr;
    }

    /// <summary>
    /// There are five items per row. Index 7 gives row 1, column 2, so the item sits at posX + 208
    /// and posY - 94, measured from the template position captured in the constructor.
    /// </summary>
    public void SetPosByIndex(int index)
    {
        itemIdx = (byte)index;
        int i = index / 5;
        int j = index % 5;
        transform.localPosition = new Vector2(posX + j * itemWidth, posY - i * itemHeight);
        transform.gameObject.SetActive(true);
    }

    public void SetSelect(bool isSelect)
    {
        NGUITools.SetActive(spSelect, isSelect);
    }

    public Button GetButton()
    {
        return btnItem;
    }
}
