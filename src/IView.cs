/*
 * Contract for a UI window: prefab and scene handles, layer and depth placement, open-state and
 * display flags, and open, close, update and theme hooks.
 */
using System;
using UnityEngine;

public interface IView
{
    string prefabName { get; }
    GameObject gameObject { get; }
    Transform transform { get; }
    ViewType viewType { get; }
    ViewLayer layerType { get; }
    int depth { get; }
    UIPanel[] panels { get; }
    bool isOpened { get; }
    bool isFullUI { get; }
    bool isNeedShowBg { get; }
    bool isCloseMainUI { get; }
    bool isHideFxWhenOpen { get; }
    bool isClickEmptyClose { get; }
    bool isNeedUpdateLastTopUIWhenClose { get; }

    /// <summary>
    /// DataUpdate matches DataUpdateHandler, so implementations can subscribe it in
    /// RegisterUpdateHandler and remove it in CancelUpdateHandler.
    /// </summary>
    void SetActiveCallback();
    void HideCallback();
    void OpenView(float duration = 0f, Action callback = null);
    void CloseView(float duration = 0f);
    void Update();
    void UpdateTheme(ThemeType theme);
    void RegisterUpdateHandler();
    void CancelUpdateHandler();
    void DataUpdate(object sender, int code);
    void AutoUpdateWhenTopClose();
    void UpdateWhenBecomeUnTopView();
}
