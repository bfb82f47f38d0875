/*
 * Shows a popup with the player's MVP count. It closes after six seconds or on a tap of the mask,
 * and either way the fight result view opens next.
 */
using UnityEngine;
using System;
using Com.Game.Data;
using Com.Game;
using Type = System.Type;
using DORVOZA.Common;

public class MvpView : BaseView<MvpView> {
    public override string prefabName { get { return "MvpView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    #region 成员变量
    private UILabel m_lblMvp;
    private GameObject m_goFx;
    #endregion
    #region 覆盖方法

    protected override void Init() {
        FindComponent<Button>("ViewMask").onClick += ClickClose;
        m_lblMvp = FindComponent<UILabel>("LblMvpNum");
        m_goFx = FindTransform("GoFx").gameObject;
        // The effect object is moved to the UIModel layer.
        UIUtils.SetLayer(m_goFx, ViewLayer.UIModel);
    }

    protected override void HanderAfterOpenView() {
        base.HanderAfterOpenView();
        // The count comes from PersonCenterModule when the view opens.
        m_lblMvp.text = string.Format("我的第{0}次MVP", Singleton<PersonCenterModule>.Instance.mvpNum);
        TimerHeap.DelTimer(timerClose);
        // Any earlier close timer is deleted first so only one automatic close is pending.
        timerClose = TimerHeap.AddTimer(6000, 0, CloseDo);
    }
    #endregion

    #region 界面元素事件
    private uint timerClose = uint.MaxValue;

    /// <summary>
    /// Deleting the timer keeps the automatic close from running CloseDo a second time.
    /// </summary>
    private void ClickClose(GameObject go) {
        TimerHeap.DelTimer(timerClose);
        CloseDo();
    }
    private void CloseDo()
    {
        CloseView(0);
        Singleton<FightModeManager>.Instance.OpenResultView();
    }
    #endregion


}
