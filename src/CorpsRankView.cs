/*
 * Full-screen list of CorpsDataVo rank rows. The list is filled from outside through UpdateList,
 * and this view does not request its own data.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;

public class CorpsRankView : BaseView<CorpsRankView>
{
    UIInput searchInput;

    private GameObject itemClone;
    private UIScrollView scrollView;


    private ItemListView<CorpsDataVo, CorpsRankItem> itemList;

    public override string prefabName
    {
        get
        {
            return "CorpsRankView";
        }
    }
    public override bool isFullUI
    {
        get
        {
            return true;
        }
    }
    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    protected override void Init()
    {
        scrollView = this.FindComponent<UIScrollView>("CRankList");

        itemClone = FindTransform("CRankItem").gameObject;
        itemClone.SetActive(false);
        // The template is hidden, and copies are placed 90 units apart going downward.
        itemList = new ItemListView<CorpsDataVo, CorpsRankItem>(itemClone, scrollView, 0, -90);

        this.FindComponent<Button>("BtnClose").onClick = ClickbtnClose;
    }

    public override void Destory()
    {
        base.Destory();
        // Empties the item list's collection after the base teardown.
        itemList.ItemList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

    }

	/// <summary>
	/// Ignores calls when the view object no longer exists. Otherwise it forwards the whole list to
	/// itemList.
	/// </summary>
	public void UpdateList (List<CorpsDataVo> listData)
	{
        if (gameObject == null) return;

        itemList.UpdateList(listData, true, true);
    }

    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }
}
