/*
 * Shows a fixed help panel: four member rows built once in Init, plus a line naming the player's
 * own family position. Each row is a FamilyDescItem cloned from the hidden DescContent template
 * and stacked downward from the template's y. Each row is filled with a localized heading and its
 * bullet texts. Opening the view scrolls back to the start, and OK closes it.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyDescView : BaseView<FamilyDescView>
{
	#region base
	public override string prefabName
	{
		get { return "FamilyDescView"; }
	}

	public override bool isFullUI
	{
		get { return false; }
	}

	public override bool isNeedShowBg
	{
		get { return true; }
	}

	public override ViewType viewType
	{
		get { return ViewType.NormalView; }
	}

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }
	#endregion

    #region 控件
    Button btnOK;
    UILabel lblMine;
    #endregion

    #region 介绍项
    /// <summary>
    /// Must be at least 4, because Init fills listContent[0] through listContent[3] by index.
    /// </summary>
    int MemberItemCount = 4;
    /// <summary>
    /// Row i sits at itemPosY - 139 * i. With the template at y = 0, the rows land at 0, -139, -278
    /// and -417.
    /// </summary>
    int itemInterval = 139;
    float itemPosY;
    UIScrollView scrollview;
    GameObject descContent;
    List<FamilyDescItem> listContent = new List<FamilyDescItem>();
    #endregion


    #region 响应
	protected override void Init()
	{
        btnOK = FindComponent<Button>("BtnOK");
        lblMine = FindComponent<UILabel>("LblMine");
        scrollview = FindComponent<UIScrollView>("ContentList");
        descContent = FindTransform("DescContent").gameObject;
        // The template's y is read before it is hidden; each clone is activated on its own, so the
        // template never shows.
        itemPosY = descContent.transform.localPosition.y;
        descContent.SetActive(false);
        btnOK.onClick = OnClickOK;
        // The position text is read only once, here, so myFamilyInfo must already be set when the
        // view first initializes.
        lblMine.text = string.Format(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_MYSELF), FamilyModel.GetPositionName(Singleton<FamilyModel>.Instance.myFamilyInfo.position));
        FamilyDescItem item;
        for (int i = 0; i < MemberItemCount;i++ )
        {
            item = new FamilyDescItem(descContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, itemPosY - itemInterval * i, 0);
            item.SetActive(true);
            listContent.Add(item);
        }
        // One list is reused for every row, which is why it is cleared between rows; SetItem reads
        // it right away and keeps no reference to it.
        List<string> listDesc = new List<string>();
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M1A));
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M1B));
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M1C));
        listContent[0].SetItem(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M1), listDesc);
        listDesc.Clear();
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M2A));
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M2B));
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M2C));
        listContent[1].SetItem(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M2), listDesc);
        listDesc.Clear();
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M3A));
        listContent[2].SetItem(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M3), listDesc);
        listDesc.Clear();
        listDesc.Add(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M4A));
        listContent[3].SetItem(TLanguage.GetContent((int)TLanguageKey.FAMILY_DESC_M4), listDesc);
        listDesc.Clear();
    }
    #endregion

    public override void Destory()
    {
        base.Destory();
        // Drops this view's references to the row items after the base teardown.
        listContent.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Returns the scroll list to its starting position on every open.
        scrollview.ResetPosition();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    void OnClickOK(GameObject go)
    {
        CloseView();
    }
}
