/*
 * Shows the decoration material bag: the player's stone count, a grid of materials for the level
 * chosen in a five-entry tab column, and sell controls. Clicking a level tab reloads the grid.
 * Every open refreshes both the stone count and the grid. The one-click sell button reveals three
 * level buttons that hand level 1, 2 or 3 to DecorationModel. The public UpdateSellAllView shows a
 * confirmation popup whose OK button sends the model's sellItem through DecorationControl. Grid
 * cells are cloned from a hidden template and kept for reuse.
 */
using System;
using System.Collections.Generic;
using Com.Data;

using UnityEngine;
using DORVOZA.Common;
public class DecorationBagView : BaseView<DecorationBagView>
{
    /// <summary>
    /// Cell i sits at column i % 5 and row i / 5, so i = 6 goes to column 1, row 1.
    /// </summary>
    const int COL_NUM = 5; //每行数量
    //n星石
    UILabel m_lblStoneNum;
    //空物品时的提示
    GameObject m_goEmpty;

    //素材列表
    Transform itemParent;
    UIScrollView scrollView;
    GameObject itemClone;
    /// <summary>
    /// This list grows to the largest item count shown so far. Cells beyond the current count are
    /// hidden, not destroyed.
    /// </summary>
    List<HwBagItem> itemList = new List<HwBagItem>();

    //素材等级标签
    Transform itemParentTab;
    UIScrollView scrollViewTab;
    GameObject itemCloneTab;
    /// <summary>
    /// The current down-button index of this tab list, plus one, is the material level listed in
    /// the grid.
    /// </summary>
    TwoStatusTabBtnList m_twoBtnTabList;
    //仓库素材tab按钮列表
    List<GameObject> tabBtnList = new List<GameObject>();

    //底部一键出售等级素材按钮
    Button m_btnSell;
    GameObject m_goSellBtns;
    Button m_btnSell1;
    Button m_btnSell2;
    Button m_btnSell3;
    Button m_btnSellMask;

    //一键出售弹窗
    GameObject m_goSellAll;
    UILabel m_lblSellAllDesc1;
    UISprite m_spSellAllStone;
    Button m_btnSellAllOk;
    Button m_btnSellAllCancle;

    #region 生命周期回调
    public override string prefabName
    {
        get { return "DecorationBagView"; }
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

    protected override void Init()
    {
        this.FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_lblStoneNum = this.FindComponent<UILabel>("LblStoneNum");

        //一键出售
        m_btnSell = this.FindComponent<Button>("BtnSell");
        m_btnSell.onClick = ClickSell;
        m_btnSell.label.text = Com.Data.TLanguage.GetContent(240857);
        m_goSellBtns = FindTransform("GoSellBtns").gameObject;
        // The level buttons stay hidden until ClickSell. Picking a level or tapping the mask hides
        // them again.
        m_goSellBtns.SetActive(false);
        m_btnSell1 = this.FindComponent<Button>("BtnSell1");
        m_btnSell1.onClick = ClickSell1;
        m_btnSell1.label.text = Com.Data.TLanguage.GetContent(240858);
        m_btnSell2 = this.FindComponent<Button>("BtnSell2");
        m_btnSell2.onClick = ClickSell2;
        m_btnSell2.label.text = Com.Data.TLanguage.GetContent(240859);
        m_btnSell3 = this.FindComponent<Button>("BtnSell3");
        m_btnSell3.onClick = ClickSell3;
        m_btnSell3.label.text = Com.Data.TLanguage.GetContent(240860);
        this.FindComponent<Button>("ImgSellMask").onClick += ClickSellMask;

        itemParent = FindTransform("MaterialsRoot");
        scrollView = this.FindComponent<UIScrollView>("MaterialsList");
        itemClone = FindTransform("MaterialsItem").gameObject;
        itemClone.SetActive(false);
        m_goEmpty = FindTransform("GoEmpty").gameObject;

        itemParentTab = FindTransform("TabListRoot");
        scrollViewTab = this.FindComponent<UIScrollView>("GoTabList");
        itemCloneTab = FindTransform("BtnLevel").gameObject;
        itemCloneTab.SetActive(false);
        m_twoBtnTabList = this.FindComponent<TwoStatusTabBtnList>("TabListRoot");
        // InitTabBtnList builds the tabs only if isOpened and isLoaded already hold at this point.
        InitTabBtnList();


        m_goSellAll = FindTransform("GoSellAll").gameObject;
        // The confirmation popup stays hidden until UpdateSellAllView shows it.
        m_goSellAll.SetActive(false);
        this.FindComponent<Button>("GoSellAllMask").onClick = ClickCloseSellAll;
        m_lblSellAllDesc1 = this.FindComponent<UILabel>("LblSellAllDesc1");
        m_lblSellAllDesc1.text = "";
        m_spSellAllStone = this.FindComponent<UISprite>("ImgSellAllStone");
        m_btnSellAllOk = this.FindComponent<Button>("BtnSellOk");
        m_btnSellAllOk.onClick = ClickBtnSellAllOk;
        m_btnSellAllOk.label.text = Com.Data.TLanguage.GetContent(240862);
        m_btnSellAllCancle = this.FindComponent<Button>("BtnSellCancle");
        m_btnSellAllCancle.onClick = ClickBtnSellAllCancle;
        m_btnSellAllCancle.label.text = Com.Data.TLanguage.GetContent(230403);
        this.FindComponent<UILabel>("LblSellAllDesc1").text = Com.Data.TLanguage.GetContent(240864);
    }


    public override void Destory()
    {
        base.Destory();
        // Emptying the lists here leaves this view with no references to the cloned cells and
        // tabs.
        itemList.Clear();
        tabBtnList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Both refreshes run on every open, so data that changed while the view was closed is
        // shown.
        UpdateStoneView();
        UpdateMaterialsList();
    }
    #endregion


    #region UI刷新
    public void UpdateStoneView()
    {
        // The null check returns quietly if this is called before Init has found the label, so
        // outside callers can use it at any time.
        if (m_lblStoneNum == null)
            return;
        m_lblStoneNum.text = World.myInfo.stone.ToString();
    }
    #endregion

    #region 按钮事件
    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    void ClickBtnTabLv(GameObject go)
    {
        // UpdateMaterialsList reads the selected tab from m_twoBtnTabList itself, so the clicked
        // button is not needed here.
        UpdateMaterialsList();
    }

    void ClickSell(GameObject go)
    {
        m_goSellBtns.SetActive(true);
    }

    void ClickSell1(GameObject go)
    {
        m_goSellBtns.SetActive(false);
        // The panel is hidden first, then only the level number goes to the model. The same
        // pattern holds for levels 2 and 3.
        Singleton<DecorationModel>.Instance.SellMaterialsByLevel(1);
    }

    void ClickSell2(GameObject go)
    {
        m_goSellBtns.SetActive(false);
        Singleton<DecorationModel>.Instance.SellMaterialsByLevel(2);
    }

    void ClickSell3(GameObject go)
    {
        m_goSellBtns.SetActive(false);
        Singleton<DecorationModel>.Instance.SellMaterialsByLevel(3);
    }

    void ClickSellMask(GameObject go)
    {
        m_goSellBtns.SetActive(false);
    }

    void ClickCloseSellAll(GameObject go)
    {
        m_goSellAll.SetActive(false);
    }

    void ClickBtnSellAllOk(GameObject go)
    {
        m_goSellAll.SetActive(false);
        // The popup closes before the sale request goes out with whatever the model holds in
        // sellItem.
        Singleton<DecorationControl>.Instance.SellMaterials(Singleton<DecorationModel>.Instance.sellItem);
    }

    void ClickBtnSellAllCancle(GameObject go)
    {
        m_goSellAll.SetActive(false);
    }
    #endregion

    #region 背包物体列表
    public void UpdateMaterialsList()
    {
        // This guard skips work while the view is closed or unloaded.
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        // The level is the selected tab index plus one, so the third tab, index 2, lists level 3
        // items of type 4.
        List<TItems> allItems = TItems.GetItemsByTypeAndLv(4, m_twoBtnTabList.GetCurrentDownButtonIndex() + 1);
        int max_num = allItems.Count;

        int offsetX = 150;
        int offsetY = -190;
        HwBagItem item;
        for (int i = 0; i < max_num; i++)
        {
            // A new cell is instantiated only when the pool has fewer cells than items. Switching
            // tabs therefore reuses cells.
            if (i >= itemList.Count)
            {
                int x = i % COL_NUM;
                int y = i / COL_NUM;

                GameObject materialsItem = (GameObject)GameObject.Instantiate(itemClone);
                materialsItem.SetActive(true);
                materialsItem.transform.parent = itemParent;
                // Cells are spaced 150 across and 190 down, so i = 7 (column 2, row 1) lands at
                // (300, -190).
                materialsItem.transform.localPosition = new Vector3(offsetX * x, offsetY * y, 0);
                materialsItem.transform.localScale = Vector3.one;
                item = new HwBagItem(materialsItem);
                itemList.Add(item);
            }

            // Both reused and fresh cells are re-shown and filled with the item at the same index.
            item = itemList[i];
            item.SetActive(true);
            item.SetData(allItems[i]);
        }


        // Cells left over from a longer earlier list are hidden.
        for (int i = max_num; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }

        scrollView.UpdatePosition();
        scrollView.ResetPosition();

        // The empty hint shows only when the selected level has no items.
        if (max_num > 0)
            m_goEmpty.SetActive(false);
        else
            m_goEmpty.SetActive(true);
    }
    #endregion

    #region 素材等级 tab
    public void InitTabBtnList()
    {
        if (!isOpened || !isLoaded) return;
        if (gameObject == null) return;
        // Five tabs are stacked 95 apart downward, so tab i sits at y = -95 * i. Each is labelled
        // from entry 240865 with level i + 1.
        int num = 5;
        int x0 = 0;
        int y0 = -95;
        for (int i = 0; i < num; i++)
        {
            GameObject tabItem = (GameObject)GameObject.Instantiate(itemCloneTab);
            tabItem.transform.parent = itemParentTab;
            tabItem.transform.localPosition = new Vector3(x0, i * y0, 0);
            tabItem.transform.localScale = Vector3.one;
            // Registering each tab with TwoStatusTabBtnList lets that list report the selected
            // index that UpdateMaterialsList reads.
            m_twoBtnTabList.tabButtonList.Add(tabItem.transform.GetComponent<TwoStatusTabBtn>());
            tabItem.transform.GetComponent<Button>().onClick = ClickBtnTabLv;
            tabItem.transform.GetComponent<Button>().label.text = Com.Data.TLanguage.GetContent(240865, (i + 1));
            tabBtnList.Add(tabItem);
            tabItem.SetActive(true);
        }
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
    }

    #endregion

    #region 一键出售
    public void UpdateSellAllView(int level, int stone)
    {
        m_goSellAll.SetActive(true);
        string levelDesc = Com.Data.TLanguage.GetContent(240858);
        // Levels 2 and 3 get their own names. Any other value, including 1, falls back to entry
        // 240858, the same text as the level-1 sell button.
        if (level == 2)
            levelDesc = Com.Data.TLanguage.GetContent(240859);
        else if (level == 3)
            levelDesc = Com.Data.TLanguage.GetContent(240860);
        else
            levelDesc = Com.Data.TLanguage.GetContent(240858);
        m_lblSellAllDesc1.text = Com.Data.TLanguage.GetContent(240863, levelDesc, stone);
        // The stone icon's x position moves with the description label's width. A 300-wide label
        // puts it at x = 160.
        m_spSellAllStone.transform.localPosition = new Vector3(m_lblSellAllDesc1.width - 140, 50, 0);
    }
    #endregion
}
