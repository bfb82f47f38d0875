using UnityEngine;
using System.Collections.Generic;
using Com.Data;

/// <summary>
/// Recipe entry: shows the decoration, its required (or partly hidden) materials, and a build
/// button that either composes directly or first recovers the materials of the recipe already in
/// progress.
/// </summary>
public class HwFormulaItem : ListItem<TDecorationRecipe>
{
    private List<HwMaterialItem> itemNeed = new List<HwMaterialItem>();

    private UISprite m_spHeadIcon;
    private UISprite m_spHwUnknow;
    private UISprite m_spHwUse;
    private UILabel m_lblDesc;
    private UILabel m_lblComposeTime;
    private Button m_btnUse;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        //挂接引用
        m_spHeadIcon = FindComponent<UISprite>("ImgHwIcon");
        m_spHwUnknow = FindComponent<UISprite>("ImgHwUnKnow");
        m_spHwUse = FindComponent<UISprite>("ImgHwUse");
        m_lblDesc = FindComponent<UILabel>("LblFormulaDes");
        m_lblComposeTime = FindComponent<UILabel>("LblFormulaTimes");
        m_btnUse = FindComponent<Button>("BtnUse");
        m_btnUse.onClick = ClickBtnUse;
        //初始化控件
        m_btnUse.label.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240004);//动工

        //记录信息
        for (int i = 0; i < DecorationModel.MAX_HOLE; i++)
        {
            // Slots must exist as children named GoNeedItem0 .. GoNeedItem(MAX_HOLE-1); all start
            // hidden and are shown per recipe in UpdateItemNum.
            HwMaterialItem hwItem = new HwMaterialItem(FindTransform("GoNeedItem" + i).gameObject);
            hwItem.SetActive(false);
            itemNeed.Add(hwItem);
        }
    }

    private void ClickBtnUse(GameObject go)
    {
        // 当前配方
        if (!DecorationModel.Instance.IsFormulaCanCompose(curData.id))
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)LangType.StringKey.StrID_240853), 2.0f);//条件不满足
            return;
        }

        // A recipe is already in progress: confirm paying getback_candy to recover its materials
        // before switching to this one.
        if (DecorationModel.Instance.curFormula > 0)
        {
            TDecorationRecipe td = TData<TDecorationRecipe>.GetData(DecorationModel.Instance.curFormula);
            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent((int)LangType.StringKey.StrID_240854, td.getback_candy), ConfirmBtnType.Ok,
                () =>
                {
                    // Candy is checked inside the confirm callback, so the value at the moment of
                    // confirming is used, not the value when the dialog opened.
                    if (World.myInfo.candy < td.getback_candy)
                    {
                        // 金币不足，不能生产新纹章！
                        NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)LangType.StringKey.StrID_240855), 2.0f);
                        return;
                    }
                    // Passes both the recipe being abandoned and the one to start next.
                    DecorationControl.Instance.GetBackMaterials(td.id, curData.id);
                }, ConfirmBtnType.Cancel, null, true, "");
            // Returning here keeps ComposeFormula from running alongside GetBackMaterials.
            return;
        }
        DecorationControl.Instance.ComposeFormula(curData.id);
    }

    public override void SetData(TDecorationRecipe data)
    {
        base.SetData(data);
        m_spHeadIcon.spriteName = TItems.GetImgNameByID(curData.decoration_id);
        m_lblDesc.text = TLanguage.GetContent(curData.description_id, TItems.GetNameByID(curData.decoration_id));

        //配方开启
        if (curData.nextrecipe_open_number == 0)
            m_lblComposeTime.text = "";
        else
            m_lblComposeTime.text = TLanguage.GetContent((int)LangType.StringKey.StrID_240856, DecorationModel.Instance.GetFormulaComposeTime(curData.id), curData.nextrecipe_open_number);

        UpdateItemNum();
    }

    /// <summary>
    /// 更新配方需求材料
    /// </summary>
    public void UpdateItemNum()
    {
        // Next free slot index; shared by both branches so hidden placeholders follow the shown
        // materials.
        int hvaeCount = 0;
        if (DecorationModel.Instance.IsFormulaOpen(curData.id))
        {
            //配方已开启
            foreach (KeyValuePair<int, int> item in curData.material)
            {
                // Assumes material has no more than MAX_HOLE entries, otherwise itemNeed indexing
                // throws.
                itemNeed[hvaeCount].SetData(TData<TItems>.GetData(item.Key), MaterialsItemType.Formula);
                itemNeed[hvaeCount].UpdateNum(item.Value);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            UpdateUse();
            m_spHeadIcon.SetActive(true);
            m_spHwUnknow.SetActive(false);
        }
        else
        {
            //配方未开启
            int hwNeedCount = TDecorationRecipe.GetShowItemNumCount(curData.id);
            foreach (KeyValuePair<int, int> item in curData.show_recipe)
            {
                itemNeed[hvaeCount].SetData(TData<TItems>.GetData(item.Key), MaterialsItemType.Formula);
                itemNeed[hvaeCount].UpdateNum(item.Value);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            // Fills the remaining slots with unknown placeholders. If show_recipe has more entries
            // than GetShowItemNumCount returns, hvaeCount can pass MAX_HOLE and index out of
            // range.
            for (int i = 0; i < DecorationModel.MAX_HOLE - hwNeedCount; i++)
            {
                itemNeed[hvaeCount].ShowHide(MaterialsItemType.Formula);
                itemNeed[hvaeCount].SetActive(true);
                hvaeCount++;
            }

            // A closed recipe can never be built, so the button is hidden regardless of UpdateUse.
            m_btnUse.SetActive(false);
            m_spHeadIcon.SetActive(false);
            m_spHwUnknow.SetActive(true);
        }

        for (; hvaeCount < itemNeed.Count; hvaeCount++)
            itemNeed[hvaeCount].SetActive(false);
    }

    public void UpdateUse()
    {
        if (null == m_btnUse)
            return;

        // Button only when this recipe is not the one in progress and its conditions are met; the
        // in-use mark shows exactly when it is in progress.
        m_btnUse.SetActive(DecorationModel.Instance.curFormula != curData.id && DecorationModel.Instance.IsFormulaCanCompose(curData.id));
        m_spHwUse.SetActive(DecorationModel.Instance.curFormula == curData.id);
    }

}
/// <summary>
/// 纹章ViewItem
/// </summary>
public class HwHoleItem : MonoBehaviour
{
    /// <summary>
    /// Hole slot in the current composition; curItemId 0 means empty.
    /// </summary>
    public int curIndex = 0;
    public int curItemId = 0;

    private Transform myTran;
    private UISprite m_spIcon;
    private GameObject m_goIconBg;
    private GameObject m_goGetBack;
    private Button m_btnItem;

    private void Awake()
    {
        myTran = transform;
        m_spIcon = transform.FindChild("ImgMIcon").GetComponent<UISprite>();
        m_spIcon.SetActive(false);
        m_goGetBack = transform.FindChild("ImgGetBack").gameObject;
        m_goGetBack.SetActive(false);
        m_goIconBg = transform.FindChild("ImgMIconBg").gameObject;
        m_goIconBg.SetActive(false);

        m_btnItem = transform.GetComponent<Button>();
        m_btnItem.onClick = ClickItem;
    }

    private void ClickItem(GameObject go)
    {
        // Clicking an empty hole does nothing.
        if (curItemId == 0)
            return;

        DecorationModel.Instance.DeleteMaterialsHole(curIndex);
    }

    public void SetIndex(int index)
    {
        curIndex = index;
    }

    public void UpdateHole()
    {
        // Refreshes from the model; any value above 0 counts as a filled hole.
        curItemId = DecorationModel.Instance.GetHoleMaterialByIndex(curIndex);
        if (curItemId > 0)
        {
            m_spIcon.SetActive(true);
            m_spIcon.spriteName = TItems.GetImgNameByID(curItemId);
            m_goGetBack.SetActive(true);
            m_goIconBg.SetActive(true);
        }
        else
        {
            m_spIcon.SetActive(false);
            m_goGetBack.SetActive(false);
            m_goIconBg.SetActive(false);
        }

    }
}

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
        // Bag tiles select curItem without a null check, so bag tiles must always have had SetData
        // called.
        if (curType == MaterialsItemType.Bag)
            DecorationModel.Instance.SelectMaterials(curItem.id);
        else
        {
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
        // Materials the player owns none of are drawn half transparent.
        if (DecorationModel.Instance.GetItemNum(curItem.id) == 0)
            m_spIcon.alpha = 0.5f;
        else
            m_spIcon.alpha = 1f;

        // Formula tiles get their count from the caller (required amount), bag tiles from the
        // model.
        if (curType == MaterialsItemType.Bag)
        {
            UpdateNum(DecorationModel.Instance.GetItemNum(curItem.id));
            UpdateSelect(DecorationModel.Instance.GetSelectMaterialNum(curItem.id));
        }
    }

    /// <summary>
    /// 显示为未知材料
    /// </summary>
    public void ShowHide(MaterialsItemType type = MaterialsItemType.Formula)
    {
        curType = type;
        // curItem is cleared so a click on this placeholder is ignored in ClickItem.
        curItem = null;

        m_spUnKnow.SetActive(true);
        m_spIcon.SetActive(false);
        m_lblLevel.text = "";
        m_lblNum.text = "";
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
            // Truncates to one decimal: 12345 -> 123 -> 12.3 -> "12.3k"; 1000 -> "1k".
            m_lblNum.text = ((int)(num / 100d) / 10d) + "k";
        }

        //颜色显示
        if (num > DecorationModel.Instance.GetItemNum(curItem.id))
        {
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
        // Selection overrides the background sprites chosen in UpdateNum, so it must be called
        // after UpdateNum.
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
        ShowBuyAndSell();
    }
    /// <summary>
    /// 显示买卖界面
    /// </summary>
    public void ShowBuyAndSell()
    {
        int itemId = DecorationModel.Instance.curbuyAndSellItem;
        TItems td = TData<TItems>.GetData(itemId);
        m_lblSBLevel.text = td.level.ToString();
        m_lblSBNum.text = td.name + "x" + DecorationModel.Instance.GetItemNum(itemId);
        m_spSBIcon.spriteName = td.imgName;
        //价格
        m_lblBuyPrice.text = td.buyPrice.ToString();
        m_lblSellPrice.text = td.sellPrice.ToString();
        // Sell button is greyed when the player owns none.
        if (DecorationModel.Instance.GetItemNum(itemId) > 0)
            m_btnSBSell.background.spriteName = "button_circle";
        else
            m_btnSBSell.background.spriteName = "button_circlehui";
    }

    public void UpdateBuyAndSellView(int itemId)
    {
        // Called on stock changes even when closed; skipped until the view is open and loaded
        // since the widgets may not exist.
        if (!isOpened || !isLoaded)
            return;

        TItems td = TData<TItems>.GetData(itemId);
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
        DecorationModel.Instance.BuyMaterials();
    }

    private void ClickBtnSBSell(GameObject go)
    {
        DecorationModel.Instance.SellMaterials();
    }
}
