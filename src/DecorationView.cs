/*
 * Draws the decoration crafting screen from DecorationModel: MAX_HOLE hole widgets, a two-column
 * material list built on demand, a formula popup list, and short success and fail effects. Opening
 * the view asks DecorationControl for fresh info and draws whatever the model holds at that
 * moment; after that, the model calls the public update methods whenever its data changes. Several
 * of these methods return early when the view is not open and loaded, so the model can call them
 * at any time.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;
/// <summary>
/// 宠物婚礼装饰界面
/// </summary>
public class DecorationView : BaseView<DecorationView>
{
    public override string prefabName { get { return "DecorationView"; } }

    public override bool isFullUI { get { return false; } }

    public override bool isNeedShowBg { get { return false; } }

    public override ViewType viewType { get { return ViewType.NormalView; } }

    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    const int COL_NUM = 2;
    private Button btnDesc;
    private Button btnFormula;
    private Button btnGet;
    private Button btnBuy;
    /// <summary>
    /// Keyed 1 to MAX_HOLE, the same keys as the model's holes.
    /// </summary>
    private Dictionary<int, HwHoleItem> holeMaterials = new Dictionary<int, HwHoleItem>();
    private UILabel m_lblGetCandyNum;
    private UILabel m_lblHeadwearDesc;
    private UISprite m_spHeadIcon;
    private UILabel m_lblHwNoFormula;
    private GameObject m_goFormulaMark;
    private GameObject m_goEmpty;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;
    /// <summary>
    /// Pool of material widgets reused between refreshes; it only grows, and extra entries are
    /// hidden.
    /// </summary>
    private List<HwMaterialItem> itemList = new List<HwMaterialItem>();

    private GameObject m_goFormula;
    private Button m_btnCloseFormula;
    //formula
    private GameObject m_goEmptyF;
    private Transform itemParentF;
    private UIScrollView scrollViewF;
    private GameObject itemCloneF;
    private ItemListView<TDecorationRecipe, HwFormulaItem> formulaList;

    private GameObject m_goFxSuccess;
    private GameObject m_goFxFail;

    protected override void Init()
    {
        btnDesc = FindComponent<Button>("BtnDesc");
        btnDesc.onClick = ClickDesc;
        btnFormula = FindComponent<Button>("BtnFormula");
        btnFormula.onClick = ClickFormula;
        btnFormula.label.text = TLanguage.GetContent(240848);
        btnGet = FindComponent<Button>("BtnGet");
        btnGet.onClick = ClickGet;
        btnGet.label.text = TLanguage.GetContent(240847);
        btnBuy = FindComponent<Button>("BtnBuy");
        btnBuy.onClick = ClickBuy;
        btnBuy.label.text = TLanguage.GetContent(240849);
        m_lblGetCandyNum = FindComponent<UILabel>("LblGetCandyNum");
        m_lblHeadwearDesc = FindComponent<UILabel>("LblHeadwearDesc");
        m_spHeadIcon = FindComponent<UISprite>("ImgHeadwearIcon");
        m_lblHwNoFormula = FindComponent<UILabel>("LblHwNoFormula");
        m_goFormulaMark = FindTransform("goFormulaMark").gameObject;

        // Scene objects GoMItem0.. are numbered from zero, while the keys and hole indexes start
        // at 1 to match the model.
        for (int i = 0; i < DecorationModel.MAX_HOLE; i++)
        {
            HwHoleItem item = FindTransform("GoMItem" + i).gameObject.AddComponent<HwHoleItem>();
            int index = i + 1;
            item.SetIndex(index);
            holeMaterials.Add(index, item);
        }
        itemParent = FindTransform("MaterialsRoot");
        scrollView = FindComponent<UIScrollView>("MaterialsList");
        itemClone = FindTransform("MaterialsItem").gameObject;
        // The template stays hidden; only its copies are shown.
        itemClone.SetActive(false);
        m_goEmpty = FindTransform("GoEmpty").gameObject;

        m_goFormula = FindTransform("GoFormulaView").gameObject;
        m_goFormula.SetActive(false);
        m_btnCloseFormula = FindComponent<Button>("BtnCloseFormula");
        m_btnCloseFormula.onClick = ClickCloseFormula;

        itemParentF = FindTransform("FormulaRoot");
        scrollViewF = FindComponent<UIScrollView>("FormulaList");
        itemCloneF = FindTransform("FormulaItem").gameObject;
        itemCloneF.SetActive(false);
        m_goEmptyF = FindTransform("GoFormulaEmpty").gameObject;
        formulaList = new ItemListView<TDecorationRecipe, HwFormulaItem>(itemCloneF, scrollViewF, 0, -200, itemParentF, 0);
        m_goFxSuccess = FindTransform("GoComposeFxOk").gameObject;
        m_goFxFail = FindTransform("GoComposeFxFail").gameObject;
        // Both effects are moved to the UIModel layer.
        UIUtils.SetLayer(m_goFxSuccess, ViewLayer.UIModel);
        UIUtils.SetLayer(m_goFxFail, ViewLayer.UIModel);
        FindComponent<UILabel>("LblMaterialsTitle").text = TLanguage.GetContent(240850);
        FindComponent<UILabel>("LblFormulaDesc").text = TLanguage.GetContent(240852);
        FindComponent<UILabel>("LblEmpty").text = TLanguage.GetContent(240890);
    }
    public override void Destory()
    {
        // Drops the cached widget references, so Init must run again before they are used.
        base.Destory();
        holeMaterials.Clear();
        itemList.Clear();
        formulaList.ItemList.Clear();
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Singleton<DecorationControl>.Instance.GetDecorationInfo();
        // Draws the cached state at once, without waiting for the info request;
        // DecorationInfoHandle redraws when it runs.
        UpdateView();
        m_goFormulaMark.SetActive(Singleton<DecorationModel>.Instance.haveNewFormula);

    }
    #region 界面内容 
    public void UpdateView()
    {
        if (!isOpened || !isLoaded)
            return;
        UpdateFormulaView();
        UpdateHole();
    }
    #endregion
    #region 点击
    private void ClickDesc(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(240872, 240873);
    }

    private void ClickFormula(GameObject go)
    {
        ShowFormulaView();
    }

    private void ClickGet(GameObject go)
    {
        // Unlike clearing a hole, this returns the composed formula without a confirmation, and
        // only when one is composed.
        if (Singleton<DecorationModel>.Instance.curFormula > 0)
            Singleton<DecorationControl>.Instance.GetBackMaterials(Singleton<DecorationModel>.Instance.curFormula, 0);
    }

    private void ClickBuy(GameObject go)
    {
        Singleton<DecorationBagView>.Instance.OpenView();
    }

    private void ClickCloseFormula(GameObject go)
    {
        CloseFormualView();
    }
    #endregion
    public void UpdateFormulaView()
    {
        // With a composed formula, shows its decoration icon, the return button and the
        // getback_candy amount; otherwise hides the icon and button.
        if (Singleton<DecorationModel>.Instance.curFormula > 0)
        {
            NGUITools.SetActive(m_spHeadIcon, true);
            m_spHeadIcon.spriteName = TItems.GetImgNameByID(TData<TDecorationRecipe>.GetData(Singleton<DecorationModel>.Instance.curFormula).decoration_id);
            this.btnGet.SetActive(true);
            m_lblGetCandyNum.text = TData<TDecorationRecipe>.GetData(Singleton<DecorationModel>.Instance.curFormula).getback_candy.ToString();
        }
        else
        {
            NGUITools.SetActive(m_spHeadIcon, false);
            this.btnGet.SetActive(false);
        }
    }

    /// <summary>
    /// 更新所有已放置的材料格子
    /// </summary>
    public void UpdateHole()
    {
        if (!isOpened || !isLoaded)
            return;
        // Each hole widget redraws itself, then the per-item selected counts in the material list
        // are refreshed.
        for (int i = 1; i <= DecorationModel.MAX_HOLE; i++)
        {
            holeMaterials[i].UpdateHole();
        }
        UpdateSelectNum();
    }

    public void UpdateMaterialsList()
    {
        if (!isOpened || !isLoaded)
        {
            return;
        }
        if (gameObject == null)
        {
            return;
        }
        // Places widgets in two columns: index 5 gives col 1, row 2, so localPosition is (100,
        // -200).
        List<TItems> data = Singleton<DecorationModel>.Instance.GetBagMaterials();
        int count = data.Count;
        int x = 100;
        int y = -100;
        HwMaterialItem item;
        for (int i = 0; i < count; i++)
        {
            // A new copy is made only when the data outgrows the pool.
            if (i >= itemList.Count)
            {
                int col = i % 2;
                int row = i / 2;
                GameObject itemGo = GameObject.Instantiate(itemClone);
                itemGo.SetActive(true);
                itemGo.transform.parent = this.itemParent;
                itemGo.transform.localPosition = new Vector3(x * col, y * row, 0);
                itemGo.transform.localScale = Vector3.one;
                item = new HwMaterialItem(itemGo);
                itemList.Add(item);
            }
            item = itemList[i];
            item.SetActive(true);
            item.SetData(data[i], MaterialsItemType.Bag);
        }
        // Pooled widgets past the current data are hidden instead of destroyed.
        for (int j = count; j < itemList.Count; j++)
        {
            itemList[j].SetActive(false);
        }
        scrollView.UpdatePosition();//更新组件的布局
        scrollView.ResetPosition();
        // Shows the empty hint only when the bag is empty.
        if (count > 0)
            m_goEmpty.SetActive(false);
        else
            m_goEmpty.SetActive(true);
    }

    public void UpdateSelectNum()
    {
        Dictionary<int, int> selectNums = Singleton<DecorationModel>.Instance.GetSelectMaterialsNum();//key道具ID，value是选中数量
        // Walks the whole pool, hidden widgets included, using each one's curItem from its last
        // SetData call.
        for (int i = 0; i < itemList.Count; i++)
        {
            int itemId = itemList[i].curItem.id;
            if (selectNums.ContainsKey(itemId))
                itemList[i].UpdateSelect(selectNums[itemId]);
            else
                itemList[i].UpdateSelect(0);
        }
    }

    public void ShowFormulaView()
    {
        m_goFormula.SetActive(true);
        UpdateFormulaList();
    }

    /// <summary>
    /// Closing the popup also clears the new-formula mark and has ChestModel recompute its own
    /// mark.
    /// </summary>
    public void CloseFormualView()
    {
        m_goFormula.SetActive(false);
        //hide mark
        if (Singleton<DecorationModel>.Instance.haveNewFormula)
        {
            Singleton<DecorationModel>.Instance.haveNewFormula = false;
            Singleton<ChestModel>.Instance.CheckIsShowMark();
        }
        Singleton<ChestView>.Instance.UpdateTabMark();
        m_goFormulaMark.SetActive(false);
    }
    public void UpdateFormulaList()
    {
        List<TDecorationRecipe> rec = new List<TDecorationRecipe>();
        rec = TDecorationRecipe.GetAll();
        // Orders recipes by rankId, from low to high.
        rec.Sort((TDecorationRecipe a, TDecorationRecipe b) =>
        {
            if (b.rankId > a.rankId)//合成等级
            {
                return -1;
            }
            else
            {
                return 1;
            }
        });
        formulaList.UpdateList(rec, true, true);
    }

    public void UpdateFormulaItemNum()
    {
        // Item counts are refreshed only while the formula popup is visible.
        if (m_goFormula == null)
            return;
        if (!m_goFormula.activeSelf)
            return;
        for (int i = 0; i < formulaList.ItemList.Count; i++)
        {
            formulaList.ItemList[i].UpdateItemNum();
        }
    }

    public void UpdateFormulaUse()
    {
        // Use-button states are refreshed only while the popup is visible.
        if (!m_goFormula.activeSelf)
            return;
        for (int i = 0; i < formulaList.ItemList.Count; i++)
        {
            formulaList.ItemList[i].UpdateUse();//更新按钮状态
        }
    }

    public void ShowSuccessFx()
    {
        // Closes the popup first, then shows the effect and hides it when the 1500 timer fires.
        if (m_goFormula.activeSelf)
            CloseFormualView();
        m_goFxSuccess.SetActive(true);
        TimerHeap.AddTimer(1500, 0, () =>
        {
            // The null check covers a view whose objects were destroyed before the timer fired.
            if (m_goFxSuccess != null)
                m_goFxSuccess.SetActive(false);
        });
    }

    public void ShowFailFx()
    {
        // Same timed show and hide as the success effect, but the formula popup is not closed.
        m_goFxFail.SetActive(true);
        TimerHeap.AddTimer(1500, 0, () =>
        {
            if (m_goFxFail != null)
                m_goFxFail.SetActive(false);
        });
    }
}
