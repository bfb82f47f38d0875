/*
 * Keeps the registry of UI views: views are listed as loading, then moved into the open list by
 * Register, which assigns panel depths per layer, toggles the main UI and tracks the top
 * full-screen view. UnRegister undoes this and recomputes the shared background. Depth and
 * background state are derived each time from the open list, with topFullBgDepth and
 * topNotFullBgDepth written by IsOpenNotFullOpenBgUI and read by CheckBackground. Update ticks
 * each open view and then the background view, and ClickEmptyCloseTopView answers the click-empty
 * event subscribed when the background object is set.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public static class ViewManager
{
    private static List<IView> openViewList = new List<IView>();//已打开UI列表
    private static List<IView> loadingViewList = new List<IView>();//加载中的UI列表
    public static bool isOpenMutexUI = false;
    private static IView topView = null;
    public static UnityEngine.GameObject background;
    private static int topNotFullBgDepth;
    private static int topFullBgDepth;

    // loading, load asset.
    public static void LoadingView(IView view)
    {
        lock (loadingViewList)
        {
            if (!loadingViewList.Contains(view))
            {
                loadingViewList.Add(view);
            }
        }
    }
    public static void Register(IView view)
    {
        lock (loadingViewList)
        {
            loadingViewList.Remove(view);
        }

        if (view.isCloseMainUI)
            ViewTree.mainui.SetActive(false);


        // Order matters here: a MainView re-enables the main UI after any isCloseMainUI hide
        // above, and turns the background off.
        if (view is MainView)
        {
            ViewTree.mainui.SetActive(true);
            SetBackgroundActive(false);
        }
        AddView(view);

        // The previous top view is told before the event fires and before topView switches to the
        // new view.
        if (view.isFullUI)
        {

            if (topView != null)
                topView.UpdateWhenBecomeUnTopView();

            EventDispatcher.TriggerEvent(GameEvent.UI_OpenFullUI, view);

            topView = view;
        }

        if (view.isHideFxWhenOpen)
        {
            EventDispatcher.TriggerEvent(GameEvent.Hide_Fx_View, true);
        }
    }

    //当前不一定是全屏
    public static void UpdateTopView()
    {
        int depth = -1;
        // Picks the full-screen view with the largest depth, FPSView excluded; on ties the first
        // one found is kept.
        foreach (IView view in openViewList)
        {
            if (view is FPSView) continue;
            if (view.depth > depth && view.isFullUI)
            {
                topView = view;
                depth = view.depth;
            }
        }

        //更新topView
        if (topView != null && topView.isOpened)
            topView.AutoUpdateWhenTopClose();
    }

    public static bool IsTopView(IView view)
    {
        return view == topView;
    }

    /// <summary>
    /// 已打开的UI，带背景的。
    /// </summary>
    private static void ClickEmptyCloseTopView()
    {
        int depth = -1;
        IView viewResult = null;
        foreach (IView view in openViewList)
        {
            if (view is FPSView) continue;
            if (view == null || view.gameObject == null) continue;
            // Only active, non-full views flagged for click-empty closing qualify, and only the
            // deepest of them closes per click.
            if (view.depth > depth && !view.isFullUI && view.isClickEmptyClose && view.gameObject.activeSelf)
            {
                viewResult = view;
                depth = view.depth;
            }
        }

        if (viewResult != null)
            viewResult.CloseView(0);
    }

    public static string GetOpenViewInfo()
    {
        string result = "";
        foreach (IView view in openViewList)
        {
            result += view.depth + " " + view.gameObject.name + "\n";
        }
        return result;
    }

    public static void CloseAllView()
    {
        // Both lists are copied into one array first, so the loop is unaffected if closing a view
        // removes it from a list; FPSView is reopened afterwards.
        IView[] ary = new IView[openViewList.Count + loadingViewList.Count];
        openViewList.CopyTo(ary);
        loadingViewList.CopyTo(ary, openViewList.Count);
        foreach(IView view in ary) 
        {
            if (view is BeautyFxView)continue;
            view.CloseView(0);
        }
        Singleton<FPSView>.Instance.OpenView(0);
    }

    public static void SetBackgroundGo(UnityEngine.GameObject go)
    {

        background = go;
        SetBackgroundActive(true);
        EventDispatcher.AddEventListener(GameEvent.UI_ClickEmptyClose, ClickEmptyCloseTopView);
    }


    public static void CheckBackground()
    {
        SetBackgroundActive(IsOpenBackground());
        // Arguments are evaluated left to right, so IsOpenNotFullOpenBgUI refreshes both depth
        // fields before they are read; a full view at depth 40 puts the full background at 39 and
        // FPSView at 41.
        Singleton<BackgroundView>.Instance.UpdateBg(IsOpenFullUI(), IsOpenNotFullOpenBgUI(), topFullBgDepth - 1, topNotFullBgDepth - 1);
        Singleton<FPSView>.Instance.UpdateDepth(topFullBgDepth + 1);
    }

    private static void SetBackgroundActive(bool active)
    {
        if (background)
        {
            // In battle the background fades through panel alpha instead of being deactivated;
            // with no background object nothing changes.
            if (Singleton<BackgroundView>.Instance.isShowInBattle)
            {
                Singleton<BackgroundView>.Instance.panel.alpha = active ? 1 : 0;
            }
            else
            {
                background.SetActive(active);
            }
        }
    }

    /// <summary>
    /// 是否打开了全屏界面
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenFullUI()
    {
        foreach (IView view in openViewList)
        {
            if (view.isFullUI)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 是否打开了背景界面
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenBackground()
    {
        foreach (IView view in openViewList)
        {
            if (view.isNeedShowBg)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 是否打开了非全屏的背景界面
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenNotFullOpenBgUI()
    {
        // With no qualifying full view, topFullBgDepth stays 1, so CheckBackground puts that
        // background at 0 and FPSView at 2.
        topNotFullBgDepth = 0;
        bool flag = false;
        topFullBgDepth = 1;
        lock (openViewList)
        {
            foreach (IView view in openViewList)
            {
                // Only views that are opened and active in the hierarchy count here, unlike
                // IsOpenFullUI and IsOpenBackground, which check every listed view.
                if (view.isNeedShowBg && view.isOpened && view.gameObject != null && view.gameObject.activeInHierarchy)
                {
                    if (!view.isFullUI)
                    {
                        if (topNotFullBgDepth < view.depth)
                            topNotFullBgDepth = view.depth;
                        flag = true;
                    }
                    else
                    {
                        if (topFullBgDepth < view.depth)
                            topFullBgDepth = view.depth;
                    }
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// 释放view
    /// </summary>
    /// <param name="view">view</param>
    public static void UnRegister(IView view)
    {
        lock (openViewList)
        {
            openViewList.Remove(view);
        }

        // The main UI comes back only when no remaining view has isCloseMainUI, and SetActive is
        // called only on a change.
        bool flag = true;
        foreach (IView v in openViewList)
        {
            if (v.isCloseMainUI)
            {
                flag = false;
                break;
            }
        }
        if (ViewTree.mainui.activeInHierarchy != flag)
        {
            ViewTree.mainui.SetActive(flag);
        }

        CheckBackground();

        // Only closing a full view triggers re-selection of the top view.
        if (view.isFullUI)
        {
            UpdateTopView();
        }

        if (view.isHideFxWhenOpen)
        {
            EventDispatcher.TriggerEvent(GameEvent.Hide_Fx_View, false);
        }
    }

    /// <summary>
    /// 更新view 
    /// </summary>
    public static void Update()
    {
        lock (openViewList)
        {
            // The loop tolerates views leaving the list during their own Update: if the list
            // shrank by k, i steps back by k. With five views, if the one at index 2 closes
            // itself, count drops to 4, i becomes 1, and the increment revisits index 2, which now
            // holds the next view.
            for (int i = 0,count = openViewList.Count; i < count; i++)
            {
                int c = openViewList.Count;
                openViewList[i].Update();
                count = openViewList.Count;
                if(c-count >0){
                    i -= c - count;
                    i = i < 0 ? 0 : i;
                }
            }
        }
        Singleton<BackgroundView>.Instance.Update();
    }
    //关闭上层UI
    private static void HidePrevFullUI(IView topView)
    {
        foreach (IView view in openViewList)
        {
            // Hides every root-level or main-UI view other than the given one, calling
            // HideCallback after deactivating it.
            if (view != null && view != topView && CheckIsFullInCloseOrOpen(view))
            {
                view.gameObject.SetActive(false);
                view.HideCallback();
            }
        }
    }
    // 检测view是否是全屏界面，排除掉特殊的界面
    private static bool CheckIsFullInCloseOrOpen(IView view)
    {
        if (view != null && view.gameObject != null && view.gameObject.transform != null && view.gameObject.transform.parent != null)
        {
            var go = view.gameObject.transform.parent.gameObject;
            if (go == ViewTree.go || go == ViewTree.mainui)
            {
                // Direct children of the UI root or of the main UI count, except loading and FPS
                // views.
                return !(view is LoadingView || view is FPSView);
            }
        }
        return false;
    }
    private static void AddView(IView view)
    {
        if (view.layerType != ViewLayer.None)
        {
            // A view registered for the first time is not yet in openViewList, so its own panels
            // are left out of GetMaxDepth.
            int d = GetMaxDepth(view.layerType);
            d += 10;
            int lastDepth = -9999;
            foreach (UIPanel p in view.panels)
            {
                // A panel with the same original depth as the previous panel shares that panel's
                // new depth, while the others step by 3; depths 5, 5, 8 with d at 210 become 210,
                // 210, 213.
                if (p.depth == lastDepth)
                {
                    p.depth = d - 3;
                }
                else
                {
                    lastDepth = p.depth;
                    p.depth = d;
                    d += 3;
                }
            }
        }

        lock (openViewList)
        {
            if (!openViewList.Contains(view))
            {
                openViewList.Add(view);
            }
        }
    }
    private static int DepthCompare(UIPanel left, UIPanel right)
    {
        // Orders panels by ascending depth, in the form List.Sort accepts as a comparison.
        if (left.depth == right.depth) return 0;
        else if (left.depth > right.depth) return 1;
        else return -1;
    }

    private static int GetMaxDepth(ViewLayer layer)
    {
        // Each layer's depth range starts at 100 times its layer value.
        int min = 100 * (int)layer;
        int max = int.MaxValue;
        int depth = min;

        foreach (IView view in openViewList)
        {
            if (view.layerType == layer)
            {
                foreach (UIPanel p in view.panels)
                {
                    if (depth < p.depth) depth = p.depth;
                    if (max > p.depth) max = p.depth;
                }
            }
        }

        // Every panel of the layer is shifted so the lowest depth lands on min; layer 2 panels at
        // 230 to 245 move to 200 to 215, and 215 is returned.
        foreach (IView view in openViewList)
        {
            if (view.layerType == layer)
            {
                foreach (UIPanel p in view.panels)
                {
                    p.depth = p.depth - max + min;
                }
            }
        }
        // An empty layer returns min, since no panel lowers max.
        if (max == int.MaxValue) return min;
        return depth - max + min < min ? min : depth - max + min;
    }

    public static void UpdateTheme(ThemeType theme)
    {
        lock (openViewList)
        {
            foreach (IView view in openViewList)
            {
                view.UpdateTheme(theme);
            }
        }
    }
}
