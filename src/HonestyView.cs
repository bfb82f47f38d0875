/*
 * Shows the credit score panel for one player, whose pid ReportModel.OpenHonestyView stores in
 * curHonestyPid before opening this view. Init caches the three labels and wires the close and
 * description buttons. Each time the view opens, HanderAfterOpenView compares that pid with
 * World.pid to choose between the local player's data and the other player's PersonCenterModule
 * data.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// 信誉值面板
/// </summary>
public class HonestyView : BaseView<HonestyView>
{
    UILabel m_lblTitle;
    UILabel m_lblTips;
    UILabel m_lblScore;

    #region 重写父类方法
    // 资源名称
    public override string prefabName
    {
        get
        {
            return "HonestyView";
        }
    }
    // 是否全屏界面
    public override bool isFullUI
    {
        get
        {
            return true;
        }
    }
    // 需要显示大背景图
    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }
    // 界面类型
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    // 界面的层级
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    // 初始化面板相关
    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        FindComponent<Button>("BtnDesc").onClick = ClickbtnDesc;

        m_lblTitle = FindComponent<UILabel>("LblTitle");
        m_lblTips = FindComponent<UILabel>("LblTips");
        m_lblScore = FindComponent<UILabel>("LblHonesty");
    }

    //打开界面之后处理事件
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // curHonestyPid must be set before OpenView. If it equals the local player's pid, the
        // player's own data is shown. Any other pid reads otherPcData.
        if (Singleton<ReportModel>.Instance.curHonestyPid == World.pid)
        {
            m_lblScore.text = Singleton<PersonCenterModule>.Instance.myPcData.honesty.ToString();
            m_lblTitle.text = TLanguage.GetContent(240985);
            // The score label shows the raw honesty value, while the description lookup receives
            // it cast to int.
            m_lblTips.text = TCreditScore.GetDesc((int)Singleton<PersonCenterModule>.Instance.myPcData.honesty);
        }
        else
        {
            m_lblScore.text = Singleton<PersonCenterModule>.Instance.otherPcData.honesty.ToString();
            m_lblTitle.text = TLanguage.GetContent(240986);
            m_lblTips.text = TCreditScore.GetDesc((int)Singleton<PersonCenterModule>.Instance.otherPcData.honesty);
        }
    }
    #endregion

    /// <summary>
    /// 点击了关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// 点击了说明按钮
    /// </summary>
    /// <param name="go"></param>
    private void ClickbtnDesc(GameObject go)
    {
        // Opens the shared description popup with two language content ids.
        Singleton<CommonDescView>.Instance.ShowDescView(240987, 240988);
    }
}
