/*
 * Drives a full-screen collection screen with a snake grid and a second grid of speed effects,
 * lights or wings, chosen by a secondary tab. Main-tab clicks show the inline detail panel or open
 * one of three singleton sub-views (ChestUpgradeView, TreasureView, DecorationView) and close the
 * other two, so at most one is left open by these handlers. Both grids are rebuilt from ChestModel
 * lists by the public Update* methods, which return early until the view is opened and loaded.
 * Items are pooled: rows are cloned from hidden templates only when a list grows, reused on later
 * refreshes, and hidden when the list shrinks.
 */
using System.Collections.Generic;
using Com.Data;
using Com.SDK;
using UnityEngine;
using DORVOZA.Common;

public class ChestView : BaseView<ChestView>
{
    /// <summary>
    /// Grid layout for both lists: four items per row, 210 units apart horizontally, and each new
    /// row 275 units lower (negative Y).
    /// </summary>
    private const int COL_NUM = 4;

    private const float GAP_X = 210f;

    private const float GAP_Y = -275f;

    public override string prefabName => "ChestView";

    public override ViewLayer layerType => ViewLayer.UI2;

    public override ViewType viewType => ViewType.NormalView;

    public override bool isFullUI => true;

    public override bool isNeedShowBg => true;

    public override bool isDestory => true;

    private Button btnClose;

    private Button btnSnake;

    private Button btnTeamSnake;

    private Button btnTreasure;

    private Button btnDecoration;

    /// <summary>
    /// Main tab strip: index 0 is selected when the view opens and index 2 when it is opened
    /// straight into the treasure, decoration or formula screens.
    /// </summary>
    private TwoStatusTabBtnList twoBtnList;

    private Button btnStab1;

    private Button btnStab2;

    private Button btnStab3;

    private Button btnStab4;

    private UISprite spStabBg;

    private TwoStatusTabBtnList twoBtnListStab;

    private GameObject goChestTabMark;

    private GameObject goBoxTabMark;

    private GameObject goDecorationTabMark;

    private GameObject goGetTabBtns;

    private Button btnSelectTab;

    private Button btnselectAll;

    private Button btnSelectGet;

    private GameObject goChestDetail;

    private Button btnShare;

    private GameObject goGetLeaf;

    private GameObject goTopView;

    private Button btnRecharge;

    private UILabel lblBallNum;

    private UILabel lblSugarNum;

    private UILabel lblLeafNum;

    private UILabel lblMyPid;

    private GameObject goChestList;

    private Transform itemParent;

    private UIScrollView scrollView;

    private GameObject itemClone;

    private GameObject goFxLightList;

    private Transform itemParentFL;

    private UIScrollView scrollViewFL;

    private GameObject itemCloneFL;

    /// <summary>
    /// Pools of row wrappers, indexed the same as the model list they show; entries are never
    /// removed here, only hidden, until Destory clears them.
    /// </summary>
    private List<ChestItem> itemList = new List<ChestItem>();

    private List<FxLightItem> itemListFL = new List<FxLightItem>();

    /// <summary>
    /// Picks which ChestModel list the effect grid shows; SpeedFx, Light and Wings each map to
    /// their own list, and Chest means the snake grid is shown instead.
    /// </summary>
    private ChestSTabType curStabType = ChestSTabType.Chest;

    /// <summary>
    /// Makes the snake grid scroll back to the top only on its first fill after Init; later
    /// refreshes keep the scroll offset.
    /// </summary>
    private bool isReset = true;

    /// <summary>
    /// Looks up every widget by name and wires click handlers; both item templates are hidden so
    /// only their clones appear, and the effect list starts hidden behind the snake list.
    /// </summary>
    protected override void Init()
    {
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick += ClickbtnClose;
        // The get-ball button and the share button both use ClickGetBall, so the same connection
        // and platform checks gate both.
        Button component = FindComponent<Button>("BtnGetBall");
        component.onClick = (UIWidgetContainer.VoidDelegate)ClickGetBall;
        btnSnake = FindComponent<Button>("BtnSnake");
        btnSnake.onClick += ClickbtnSnake;
        btnTeamSnake = FindComponent<Button>("BtnTeamSnake");
        btnTeamSnake.onClick += ClickbtnTeamSnake;
        btnTreasure = FindComponent<Button>("BtnTreasure");
        btnTreasure.onClick += ClickbtnTreasure;
        btnDecoration = FindComponent<Button>("BtnDecoration");
        btnDecoration.onClick += ClickbtnDecoration;
        twoBtnList = FindComponent<TwoStatusTabBtnList>("ChestTab");
        btnStab1 = FindComponent<Button>("BtnStab1");
        btnStab1.onClick += ClickbtnStab1;
        btnStab2 = FindComponent<Button>("BtnStab2");
        btnStab2.onClick += ClickbtnStab2;
        btnStab3 = FindComponent<Button>("BtnStab3");
        btnStab3.onClick += ClickbtnStab3;
        btnStab4 = FindComponent<Button>("BtnStab4");
        btnStab4.onClick += ClickbtnStab4;
        spStabBg = FindComponent<UISprite>("RankSecondTabBg");
        twoBtnListStab = FindComponent<TwoStatusTabBtnList>("ChestSecondTab");
        goChestTabMark = FindTransform("chestTabMark").gameObject;
        goBoxTabMark = FindTransform("boxTabMark").gameObject;
        goDecorationTabMark = FindTransform("decorationTabMark").gameObject;
        goTopView = FindTransform("GoTopView").gameObject;
        goGetTabBtns = FindTransform("GoGetTabBtns").gameObject;
        // The filter dropdown (all / obtained) starts closed; BtnSelectTab opens it, and the mask
        // or either choice closes it.
        goGetTabBtns.SetActive(value: false);
        btnSelectTab = FindComponent<Button>("BtnSelectTab");
        btnSelectTab.onClick += ClickbtnSelectTab;
        btnSelectTab.label.text = TLanguage.GetContent(240001);
        btnselectAll = FindComponent<Button>("BtnGetAll");
        btnselectAll.onClick += ClickbtnSelectAll;
        btnselectAll.label.text = TLanguage.GetContent(240001);
        btnSelectGet = FindComponent<Button>("BtnGetAleady");
        btnSelectGet.onClick += ClickbtnSelectGet;
        btnSelectGet.label.text = TLanguage.GetContent(240002);
        component = FindComponent<Button>("ImgGetTabMask");
        component.onClick = (UIWidgetContainer.VoidDelegate)ClickCloseSelectTab;
        goChestDetail = FindTransform("ChestDetail").gameObject;
        btnShare = FindComponent<Button>("BtnShare");
        btnShare.label.text = TLanguage.GetContent(240020);
        component = btnShare;
        component.onClick = (UIWidgetContainer.VoidDelegate)ClickGetBall;
        // Share visibility uses the same platform split as ClickGetBall: iOS asks
        // World.IsIOSEnable, other platforms ask the SDK whether the share channel is hidden.
        if (!World.isIosPhone)
        {
            btnShare.SetActive(!SDKManager.IsNeedHideShareChannel());
        }
        else
        {
            btnShare.SetActive(!World.IsIOSEnable());
        }
        goGetLeaf = FindTransform("GoGetLeaf").gameObject;
        btnRecharge = FindComponent<Button>("BtnRecharge");
        btnRecharge.SetActive(World.IsOpenMall());
        component = btnRecharge;
        component.onClick = (UIWidgetContainer.VoidDelegate)ClickRecharge;
        lblBallNum = FindComponent<UILabel>("BallNum");
        lblSugarNum = FindComponent<UILabel>("SugarNum");
        lblLeafNum = FindComponent<UILabel>("LeafNum");
        lblMyPid = FindComponent<UILabel>("LbMyId");
        goChestList = FindTransform("GoChestList").gameObject;
        goChestList.SetActive(value: true);
        itemParent = FindTransform("ChestListRoot");
        scrollView = FindComponent<UIScrollView>("ChestList");
        itemClone = FindTransform("SnakeItem").gameObject;
        itemClone.SetActive(value: false);
        goFxLightList = FindTransform("GoFxLightList").gameObject;
        goFxLightList.SetActive(value: false);
        itemParentFL = FindTransform("FxLightListRoot");
        scrollViewFL = FindComponent<UIScrollView>("FxLightList");
        itemCloneFL = FindTransform("FxLightItem").gameObject;
        itemCloneFL.SetActive(value: false);
        btnSnake.label.text = TLanguage.GetContent(240032);
        btnTreasure.label.text = TLanguage.GetContent(240845);
        btnDecoration.label.text = TLanguage.GetContent(240846);
        FindComponent<UILabel>("LblShareDesc").text = TLanguage.GetContent(240033);
        isReset = true;
    }

    /// <summary>
    /// Besides dropping the pooled wrappers, it puts the secondary tab, the model's filter and the
    /// filter label back to their defaults (Chest, All and text 240001), so a reopened view starts
    /// from the same state as a fresh one.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
        itemListFL.Clear();
        curStabType = ChestSTabType.Chest;
        Singleton<ChestModel>.Instance.SetTabType(GetTabType.All);
        btnSelectTab.label.text = TLanguage.GetContent(240001);
    }

    /// <summary>
    /// Runs each time the view is shown: it selects main tab 0 and shows the detail panel, then
    /// loads data from the server or the local list depending on the socket.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        goChestDetail.SetActive(value: true);
        twoBtnList.SetCurrentDownButton(0);
        // When connected, the shop request is sent and the player id is shown; otherwise the
        // model's local snake list is used and the id label is blanked.
        if (World.socket.IsConnected())
        {
            Singleton<ChestModel>.Instance.ReqGetShopInfo();
            lblMyPid.text = TLanguage.GetContent(240068, new object[1]
            {
                World.pid
            });
        }
        else
        {
            Singleton<ChestModel>.Instance.GetOutlineSnakeList();
            lblMyPid.text = "";
        }
        UpdateLeafNumView();
        UpdateTabMark();
        // This version hides the treasure and decoration tabs and the leaf counter, and shifts the
        // top bar to x = 250.
        if (World.IsDJVersion())
        {
            btnTreasure.SetActive(active: false);
            btnDecoration.SetActive(active: false);
            goGetLeaf.SetActive(value: false);
            goTopView.transform.localPosition = new Vector3(250f, 0f, 0f);
        }
    }

    /// <summary>
    /// Closing this view also closes all three sub-views so none stays on screen without it.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        Singleton<ChestUpgradeView>.Instance.CloseView();
        Singleton<DecorationView>.Instance.CloseView();
        Singleton<TreasureView>.Instance.CloseView();
        Singleton<ChestModel>.Instance.isOpenView = true;
    }

    public override void AutoUpdateWhenTopClose()
    {
    }

    /// <summary>
    /// The sub-view is opened inside the OpenView callback, so it runs only after this view has
    /// opened; the detail panel is hidden and tab 2 is selected.
    /// </summary>
    public void OpenTreasureView()
    {
        OpenView(0f, delegate
        {
            goChestDetail.SetActive(value: false);
            Singleton<TreasureView>.Instance.OpenView();
            Singleton<ChestUpgradeView>.Instance.CloseView();
            Singleton<DecorationView>.Instance.CloseView();
            twoBtnList.SetCurrentDownButton(2);
        });
    }

    public void OpenDecorationView()
    {
        OpenView(0f, delegate
        {
            goChestDetail.SetActive(value: false);
            Singleton<ChestUpgradeView>.Instance.CloseView();
            Singleton<TreasureView>.Instance.CloseView();
            Singleton<DecorationView>.Instance.OpenView();
            twoBtnList.SetCurrentDownButton(2);
        });
    }

    public void OpenFormulaView()
    {
        OpenView(0f, delegate
        {
            goChestDetail.SetActive(value: false);
            Singleton<ChestUpgradeView>.Instance.CloseView();
            Singleton<TreasureView>.Instance.CloseView();
            // The formula screen is shown only after DecorationView has finished opening, because
            // ShowFormulaView runs inside that view's own open callback.
            Singleton<DecorationView>.Instance.OpenView(0f, delegate
            {
                Singleton<DecorationView>.Instance.ShowFormulaView();
            });
            twoBtnList.SetCurrentDownButton(2);
        });
    }

    /// <summary>
    /// The null check on one marker skips the update when the widgets have not been looked up yet
    /// or are gone; the other marker is assumed to share that state.
    /// </summary>
    public void UpdateTabMark()
    {
        if (!(goChestTabMark == null))
        {
            goChestTabMark.SetActive(Singleton<ChestModel>.Instance.IsHasNewSnake());
            goDecorationTabMark.SetActive(Singleton<DecorationModel>.Instance.haveNewFormula);
        }
    }

    private void ClickbtnClose(GameObject go)
    {
        CloseView();
        Singleton<ChestUpgradeView>.Instance.CloseView();
        Singleton<TreasureView>.Instance.CloseView();
        Singleton<DecorationView>.Instance.CloseView();
    }

    /// <summary>
    /// With no socket connection an auto-closing notice is shown for 2 seconds. Otherwise iOS
    /// returns early when cfg.iosVerify is set, other platforms return early when the share channel
    /// is hidden, and only then is ShareView opened.
    /// </summary>
    private void ClickGetBall(GameObject go)
    {
        if (!World.socket.IsConnected())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("未连接服务器", 2f);
        }
        else
        {
            if (World.isIosPhone)
            {
                if (World.cfg.iosVerify)
                {
                    return;
                }
            }
            else if (SDKManager.IsNeedHideShareChannel())
            {
                return;
            }
            Singleton<ShareView>.Instance.OpenView();
        }
    }

    private void ClickRecharge(GameObject go)
    {
        Singleton<MallModel>.Instance.OpenRechargeView();
    }

    /// <summary>
    /// Returns to the inline snake list: all three sub-views are closed, the detail panel is shown
    /// again, and the model is asked to refresh the snake list.
    /// </summary>
    private void ClickbtnSnake(GameObject go)
    {
        Singleton<DecorationView>.Instance.CloseView();
        Singleton<TreasureView>.Instance.CloseView();
        Singleton<ChestUpgradeView>.Instance.CloseView();
        goChestDetail.SetActive(value: true);
        Singleton<ChestModel>.Instance.UpdateSnakeListView();
        UpdateTabMark();
    }

    private void ClickbtnTeamSnake(GameObject go)
    {
        goChestDetail.SetActive(value: false);
        Singleton<TreasureView>.Instance.CloseView();
        Singleton<DecorationView>.Instance.CloseView();
        Singleton<ChestUpgradeView>.Instance.OpenView();
        UpdateTabMark();
    }

    private void ClickbtnTreasure(GameObject go)
    {
        goChestDetail.SetActive(value: false);
        Singleton<DecorationView>.Instance.CloseView();
        Singleton<ChestUpgradeView>.Instance.CloseView();
        Singleton<TreasureView>.Instance.OpenView();
        UpdateTabMark();
    }

    private void ClickbtnDecoration(GameObject go)
    {
        goChestDetail.SetActive(value: false);
        Singleton<ChestUpgradeView>.Instance.CloseView();
        Singleton<TreasureView>.Instance.CloseView();
        Singleton<DecorationView>.Instance.OpenView();
        UpdateTabMark();
    }

    /// <summary>
    /// The snake grid is only shown, not refilled, because the model refreshes it through
    /// UpdateSnakeView when its data changes.
    /// </summary>
    private void ClickbtnStab1(GameObject go)
    {
        curStabType = ChestSTabType.Chest;
        goChestList.SetActive(value: true);
        goFxLightList.SetActive(value: false);
    }

    /// <summary>
    /// Each effect tab switches the shared effect grid to its own list and refills it at once,
    /// since the same pooled items are reused across the three tabs.
    /// </summary>
    private void ClickbtnStab2(GameObject go)
    {
        curStabType = ChestSTabType.SpeedFx;
        goChestList.SetActive(value: false);
        goFxLightList.SetActive(value: true);
        UpdateFxLigthView();
    }

    private void ClickbtnStab3(GameObject go)
    {
        curStabType = ChestSTabType.Light;
        goChestList.SetActive(value: false);
        goFxLightList.SetActive(value: true);
        UpdateFxLigthView();
    }

    private void ClickbtnStab4(GameObject go)
    {
        curStabType = ChestSTabType.Wings;
        goChestList.SetActive(value: false);
        goFxLightList.SetActive(value: true);
        UpdateFxLigthView();
    }

    private void ClickbtnSelectTab(GameObject go)
    {
        goGetTabBtns.SetActive(value: true);
    }

    /// <summary>
    /// Both filter choices show a brief waiting overlay, update the button label, set the model's
    /// filter and scroll the snake list to the top before closing the dropdown.
    /// </summary>
    private void ClickbtnSelectAll(GameObject go)
    {
        ShowLoadind();
        btnSelectTab.label.text = TLanguage.GetContent(240001);
        Singleton<ChestModel>.Instance.SetTabType(GetTabType.All);
        scrollView.ResetPosition();
        goGetTabBtns.SetActive(value: false);
    }

    private void ClickbtnSelectGet(GameObject go)
    {
        ShowLoadind();
        btnSelectTab.label.text = TLanguage.GetContent(240002);
        Singleton<ChestModel>.Instance.SetTabType(GetTabType.Get);
        scrollView.ResetPosition();
        goGetTabBtns.SetActive(value: false);
    }

    private void ClickCloseSelectTab(GameObject go)
    {
        goGetTabBtns.SetActive(value: false);
    }

    /// <summary>
    /// Fills the snake grid from ChestModel.listViewSnake, reusing pooled items and cloning the
    /// template only for indexes past the pool size.
    /// </summary>
    public void UpdateSnakeView()
    {
        if (!isOpened || !isLoaded)
        {
            return;
        }
        GameObject obj = gameObject;
        if ((Object)obj == (Object)null)
        {
            return;
        }
        List<TPlayer> listViewSnake = Singleton<ChestModel>.Instance.listViewSnake;
        int count = listViewSnake.Count;
        for (int i = 0; i < count; i++)
        {
            if (i >= itemList.Count)
            {
                // Position comes from the index: item 5 gives col 1 and row 1, so it is placed at
                // (210, -275).
                int col = i % 4;
                int row = i / 4;
                GameObject itemGo = Object.Instantiate(itemClone);
                itemGo.SetActive(value: true);
                itemGo.transform.parent = itemParent;
                itemGo.transform.localPosition = new Vector3(210f * (float)col, -275f * (float)row, 0f);
                itemGo.transform.localScale = Vector3.one;
                ChestItem item = new ChestItem(itemGo);
                itemList.Add(item);
            }
            ChestItem chestItem = itemList[i];
            chestItem.SetActive(active: true);
            chestItem.SetData(listViewSnake[i]);
        }
        // Items beyond the current list are hidden, not destroyed: if the pool holds 12 and the
        // list now holds 8, items 8 to 11 are hidden.
        int index = count;
        while (index < itemList.Count)
        {
            itemList[index].SetActive(active: false);
            index++;
        }
        if (isReset)
        {
            isReset = false;
            scrollView.ResetPosition();
        }
        // UpdatePosition runs on every fill so the scroll bounds match the new number of visible
        // rows.
        scrollView.UpdatePosition();
    }

    /// <summary>
    /// Refreshes only the in-use state of existing items, without rebinding data or cloning;
    /// indexes past the pool are skipped.
    /// </summary>
    public void UpdateUseStatus()
    {
        if (isOpened && isLoaded)
        {
            GameObject obj = gameObject;
            if (!((Object)obj == (Object)null))
            {
                List<TPlayer> listViewSnake = Singleton<ChestModel>.Instance.listViewSnake;
                int count = listViewSnake.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i < itemList.Count)
                    {
                        ChestItem chestItem = itemList[i];
                        chestItem.UpdateStatus();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works the same way as UpdateSnakeView for the effect grid, but it also scrolls back to the
    /// top on every call, since it runs when a tab is switched.
    /// </summary>
    public void UpdateFxLigthView()
    {
        if (!isOpened || !isLoaded)
        {
            return;
        }
        GameObject obj = gameObject;
        if ((Object)obj == (Object)null)
        {
            return;
        }
        // With curStabType at Chest no case matches, so the empty list hides every pooled effect
        // item.
        List<int> list = new List<int>();
        switch (curStabType)
        {
            case ChestSTabType.SpeedFx:
                list = Singleton<ChestModel>.Instance.listGetSpeedFx;
                break;
            case ChestSTabType.Light:
                list = Singleton<ChestModel>.Instance.listGetLight;
                break;
            case ChestSTabType.Wings:
                list = Singleton<ChestModel>.Instance.listGetWings;
                break;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (i >= itemListFL.Count)
            {
                int col = i % 4;
                int row = i / 4;
                GameObject itemGo = Object.Instantiate(itemCloneFL);
                itemGo.SetActive(value: true);
                itemGo.transform.parent = itemParentFL;
                itemGo.transform.localPosition = new Vector3(210f * (float)col, -275f * (float)row, 0f);
                itemGo.transform.localScale = Vector3.one;
                FxLightItem item = new FxLightItem(itemGo);
                itemListFL.Add(item);
            }
            FxLightItem fxLightItem = itemListFL[i];
            fxLightItem.SetActive(active: true);
            fxLightItem.SetData(list[i], curStabType);
        }
        int index = count;
        while (index < itemListFL.Count)
        {
            itemListFL[index].SetActive(active: false);
            index++;
        }
        scrollViewFL.ResetPosition();
        scrollViewFL.UpdatePosition();
    }

    /// <summary>
    /// Picks the list with the same switch as UpdateFxLigthView, then only asks each existing item
    /// to refresh its in-use state.
    /// </summary>
    public void UpdateFxLightUseStatus()
    {
        if (isOpened && isLoaded)
        {
            GameObject obj = gameObject;
            if (!((Object)obj == (Object)null))
            {
                List<int> list = new List<int>();
                switch (curStabType)
                {
                    case ChestSTabType.SpeedFx:
                        list = Singleton<ChestModel>.Instance.listGetSpeedFx;
                        break;
                    case ChestSTabType.Light:
                        list = Singleton<ChestModel>.Instance.listGetLight;
                        break;
                    case ChestSTabType.Wings:
                        list = Singleton<ChestModel>.Instance.listGetWings;
                        break;
                }
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i < itemListFL.Count)
                    {
                        FxLightItem fxLightItem = itemListFL[i];
                        fxLightItem.UpdateStatus();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the waiting overlay and closes it from a timer set for 1000, whether or not the
    /// filtered data has arrived by then.
    /// </summary>
    public void ShowLoadind()
    {
        Singleton<WaitingView>.Instance.OpenView();
        TimerHeap.AddTimer(1000u, 0, delegate
        {
            Singleton<WaitingView>.Instance.CloseView();
        });
    }

    /// <summary>
    /// The wings tab is shown only when the model's wings list holds more than one entry; with
    /// exactly one entry it is hidden and the tab background shrinks from 290 to 220 high.
    /// </summary>
    public void UpdateWingsTab()
    {
        if (!(btnStab4 == null))
        {
            if (Singleton<ChestModel>.Instance.listGetWings.Count > 1)
            {
                btnStab4.SetActive(active: true);
                spStabBg.height = 290;
            }
            else
            {
                btnStab4.SetActive(active: false);
                spStabBg.height = 220;
            }
        }
    }

    /// <summary>
    /// Each counter label is refreshed only while the view is opened, loaded and the label exists,
    /// so the model can call these at any time.
    /// </summary>
    public void UpdateBallonView()
    {
        if (isOpened && isLoaded && !(lblBallNum == null))
        {
            lblBallNum.text = Singleton<ChestModel>.Instance.AllBalls.ToString();
        }
    }

    public void UpdateCandyNumView()
    {
        if (isOpened && isLoaded && !(lblSugarNum == null))
        {
            lblSugarNum.text = Singleton<ChestModel>.Instance.CandyNum.ToString();
        }
    }

    public void UpdateLeafNumView()
    {
        if (isOpened && isLoaded && !(lblLeafNum == null))
        {
            lblLeafNum.text = World.myInfo.goldLeaves.ToString();
        }
    }

    /// <summary>
    /// Updates limit info on existing snake items only; indexes past the pool are skipped.
    /// </summary>
    public void UpdateSnakeLimitInfo()
    {
        if (isOpened && isLoaded)
        {
            List<TPlayer> listViewSnake = Singleton<ChestModel>.Instance.listViewSnake;
            for (int i = 0; i < listViewSnake.Count; i++)
            {
                if (itemList.Count > i)
                {
                    itemList[i].UpdateLimit();
                }
            }
        }
    }
}
