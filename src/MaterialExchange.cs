/*
 * A buy-and-sell popup for one material. It is not full screen, sits on layer UI2 and shows a
 * background. Each time it opens, it reads DecorationModel.curbuyAndSellItem and shows that item's
 * level, name with owned count, icon and prices. The item must be chosen in the model before the
 * popup opens. The buy and sell buttons hand off to DecorationModel. UpdateBuyAndSellView
 * refreshes only the count and the sell button after a change. Clicking the mask closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;

/// <summary>
/// 材料买卖
/// </summary>
public class MaterialExchange : BaseView<MaterialExchange>
{
    public override string prefabName
    {
        get
        {
            return "MaterialExchange";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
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

    //界面元素
    private UISprite m_spSBIconBg;
    private UISprite m_spSBIcon;
    private UILabel m_lblSBLevel;
    private UILabel m_lblSBNum;
    private UILabel m_lblBuyPrice;
    private UILabel m_lblSellPrice;
    private Button m_btnSBBuy;
    private Button m_btnSBSell;

    /// <summary>
    /// Every widget field is set here. Each button and its description label share one string:
    /// 240861 for buy and 240862 for sell.
    /// </summary>
    protected override void Init()
    {
        //面板引用
        FindComponent<Button>("GoSellAndBuyMask").onClick = ClickCloseSellBuy;
        m_spSBIconBg = FindComponent<UISprite>("ImgSBIconBg");
        m_spSBIcon = FindComponent<UISprite>("ImgSBIcon");
        m_lblSBLevel = FindComponent<UILabel>("LblSBLevel");
        m_lblSBNum = FindComponent<UILabel>("LblSBNum");
        m_lblBuyPrice = FindComponent<UILabel>("LblSBBuyPrice");
        m_lblSellPrice = FindComponent<UILabel>("LblSBSellPrice");
        m_btnSBBuy = FindComponent<Button>("BtnSBBuy");
        m_btnSBBuy.onClick = ClickBtnSBBuy;
        m_btnSBSell = FindComponent<Button>("BtnSBSell");
        m_btnSBSell.onClick = ClickBtnSBSell;

        m_btnSBBuy.label.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240861);
        m_btnSBSell.label.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240862);

        FindComponent<UILabel>("LblSBBuyDesc").text = TLanguage.GetContent((int)LangType.StringKey.StrID_240861);
        FindComponent<UILabel>("LblSBSellDesc").text = TLanguage.GetContent((int)LangType.StringKey.StrID_240862);
    }

    public override void Destory()
    {
        base.Destory();
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // This runs on every open, so reopening the popup for another item redraws it from the
        // model's current item.
        ShowBuyAndSell();
    }
    /// <summary>
    /// 显示买卖界面
    /// </summary>
    public void ShowBuyAndSell()
    {
        int itemId = DecorationModel.Instance.curbuyAndSellItem;
        TItems td = TData<TItems>.GetData(itemId);
        // The level is shown as a plain number, whereas HwMaterialItem shows it in Roman numerals.
        m_lblSBLevel.text = td.level.ToString();
        m_lblSBNum.text = td.name + "x" + DecorationModel.Instance.GetItemNum(itemId);
        m_spSBIcon.spriteName = td.imgName;
        //价格
        m_lblBuyPrice.text = td.buyPrice.ToString();
        m_lblSellPrice.text = td.sellPrice.ToString();
        // Only the sprite changes when nothing is owned: the sell click handler stays wired.
        if (DecorationModel.Instance.GetItemNum(itemId) > 0)
            m_btnSBSell.background.spriteName = "button_circle";
        else
            m_btnSBSell.background.spriteName = "button_circlehui";
    }

    public void UpdateBuyAndSellView(int itemId)
    {
        // This skips the refresh while the popup is closed or not loaded. The widget fields are
        // only set in Init.
        if (!isOpened || !isLoaded)
            return;

        TItems td = TData<TItems>.GetData(itemId);
        // Only the count label and the sell button are redrawn. The prices, icon and level keep
        // their values from ShowBuyAndSell.
        m_lblSBNum.text = td.name + "x" + DecorationModel.Instance.GetItemNum(itemId);

        if (DecorationModel.Instance.GetItemNum(itemId) > 0)
            m_btnSBSell.background.spriteName = "button_circle";
        else
            m_btnSBSell.background.spriteName = "button_circlehui";
    }

    private void ClickCloseSellBuy(GameObject go)
    {
        CloseView();
    }

    private void ClickBtnSBBuy(GameObject go)
    {
        // No item is passed; the model call takes no argument.
        DecorationModel.Instance.BuyMaterials();
    }

    private void ClickBtnSBSell(GameObject go)
    {
        DecorationModel.Instance.SellMaterials();
    }
}
