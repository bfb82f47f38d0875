/*
 * Shows one friend as a selectable gift recipient, using a clone of a template row. The row labels
 * the friend, keeps its FriendData for the caller and toggles a highlight sprite.
 */
using Com.Data;
using UnityEngine;

public class MallGiftItem : ItemView
{
    public FriendData playerData;
    private UILabel playerInfo;
    private UISprite playerBg;

    public MallGiftItem(GameObject go)
    {
        transform = GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        playerInfo = this.FindComponent<UILabel>("LblFriendInfo");
        playerBg = this.FindComponent<UISprite>("playerSelectBg");
    }

    public void SetName()
    {
        // Reads playerData, so SetData must have run first.
        SetName(playerData.Id, playerInfo, 1);
    }

    public void SetData(FriendData data)
    {
        playerData = data;
        // The label shows the name followed by the ID in parentheses, such as "Name(12345)".
        playerInfo.text = data.Name + "(" + data.Id + ")";
    }

    public void SetSelected(bool isSelected)
    {
        NGUITools.SetActive(playerBg, isSelected);
    }

    public Button GetButton()
    {
        return transform.GetComponent<Button>();
    }
}
