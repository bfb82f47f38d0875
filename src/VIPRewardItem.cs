/*
 * Clones the template object beside it and records its x as the row origin. SetData shows either
 * the garland widgets or the plain item icon, depending on whether data.type is a TGarland key.
 * SetPosByIndex places items in one horizontal row 190 apart and keeps y.
 */
using UnityEngine;
using Com.Data;
using System;

public class VIPRewardItem : ItemView {
		
	private float posX;
	private TVIPReward rdata;

	private UISprite garlandIcon;				//物品图标
	private UISprite garlandEdge1;
	private UISprite garlandEdge2;
	private UILabel garlandLevel;
    private UISprite itemIcon;				//物品图标
    private UILabel itemCount;				//物品数量
	private UILabel itemDesc;			//物品名称

	private float itemWidth = 190f;

	public VIPRewardItem(GameObject go)
	{
		this.transform = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
		this.transform.parent = go.transform.parent;
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = go.transform.localPosition;

		posX = this.transform.localPosition.x;
		FillNameData(this.transform);
		garlandIcon = FindComponent<UISprite>("GarlandIcon");
		garlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
		garlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
		garlandLevel = FindComponent<UILabel>("GarlandLevel");
        itemIcon = FindComponent<UISprite>("ItemIcon");
	    itemCount = FindComponent<UILabel>("ItemCount");
		itemDesc = FindComponent<UILabel>("ItemDesc");
	}

	public void SetData(TVIPReward data)
	{
		uint type = (uint)data.type;
		// data.type serves as both the garland key and, cast to uint, the id for the sprite
		// lookups.
		bool isGarland = TData<TGarland>.Contains(data.type);
		NGUITools.SetActive(garlandIcon, isGarland);
        NGUITools.SetActive(itemIcon, !isGarland);
		if (isGarland)
		{
			garlandIcon.spriteName = TGarland.GetGarlandByID(type);
			garlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(type, 0);
			garlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(type, 1);
			// Only ids 4 and 5 set a level; any other id leaves the label's existing text.
			if (data.id == 4)
				garlandLevel.text = "1";
			else if (data.id == 5)
				garlandLevel.text = "3";
			this.itemCount.text = data.name;	//count
			this.itemDesc.text = "";
		}
		else
		{
			string spriteName = "";
			// Types 3, 1 and 2 map to icons; any other type leaves the sprite name empty.
			if (data.type == 3)
                spriteName = "icon-jinyezi";
			else if (data.type ==1)
				spriteName = "panel-qiqiu";
			else if (data.type == 2)
                spriteName = "icon-tangguo";
			
			this.itemIcon.spriteName = spriteName;
	        this.itemCount.text = data.name;	//count
	        this.itemDesc.text = data.desc;	//desc
		}
	}
	
	public void SetPosByIndex(int index)
	{
		// Index 2 gives x = posX + 380, with y unchanged.
		this.transform.localPosition = new Vector2(posX + index * itemWidth, this.transform.localPosition.y);
		this.transform.gameObject.SetActive(true);
	}
}
