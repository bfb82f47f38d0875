/*
 * One row of the area picker list. It keeps the position it had at Init and is placed 75 units
 * lower for each slot.
 */
using UnityEngine;

using Com.Data;

public class RankAreaItem : ItemView
{
	private UILabel LblArea;
	private UISprite SpItemBg;
	private UISprite SpItemSelect;

	private float posX;
	private float posY;
    public int itemAreaType;

	public override void Init (Transform rootTransform)
	{
		base.Init (rootTransform);
		//UI控件
		posX = transform.localPosition.x;
		posY = transform.localPosition.y;

		LblArea = FindComponent<UILabel> ("LblArea"); 
		SpItemBg = FindComponent<UISprite> ("ImgBg"); 
		SpItemSelect = FindComponent<UISprite> ("ImgSelect"); 
	}

	public void SetIndex (int index)
	{
        // Area types are 1-based, so index 0 becomes type 1.
        itemAreaType = index + 1;
    }

	public void SetData (string area)
	{
        SetArea(area);
	}

	public void SetPosByIndex (int index)
	{
		// Slot 0 also gets the selection sprite; slot 2 sits 150 below the starting y.
		SetBg (index);
        float itemHeight = 75f;
        transform.localPosition = new Vector2 (posX, posY - itemHeight * index);  
	}

    private void SetBg (int index)
    {
        NGUITools.SetActive(SpItemSelect, index == 0);
    }

    private void SetArea (string area)
    {
		LblArea.text = area;
    }

	public Button GetButton ()
	{
		return transform.GetComponent<Button>();
	}
}
