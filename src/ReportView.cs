/*
 * Shows the report dialog: the target's name, a button showing the selected reason, and a
 * drop-down list of every reason for the current ReportModel report type. Init caches the widgets
 * and sets the static texts. On open, the name and the selected reason are read from ReportModel.
 * The default button shows the list, built by cloning a hidden template into pooled ActionItem
 * rows. A selection through ReportModel.SelectAction, or a tap on the mask, hides the list again.
 * The confirm button either reports a robot locally or sends the report request with the chosen
 * reason.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// 举报界面
/// </summary>
public class ReportView : BaseView<ReportView>
{
    Button m_btnSure;
    Button m_btnDefault;
    UILabel m_lblName;
    GameObject goActionList;                                //选项列表

    private Transform itemParent;
    private UIScrollView scrollView;                        //列表滚动容器
    private GameObject itemClone;

    private List<ActionItem> itemList = new List<ActionItem>(); //列表项

    #region 重写父类方法
    // 资源名称
    public override string prefabName
    {
        get
        {
            return "ReportView";
        }
    }
    // 是否全屏界面
    public override bool isFullUI
    {
        get
        {
            return false;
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

    public override bool isClickEmptyClose
    {
        get
        {
            return true;
        }
    }

    // 初始化面板相关
    protected override void Init()
    {
        FindComponent<Button>("ActMask").onClick = ClickCloseList;
        
        m_btnSure = FindComponent<Button>("BtnSure");
        m_btnSure.onClick = ClickSure;
        m_btnSure.label.text = TLanguage.GetContent(240716);
        m_btnDefault = FindComponent<Button>("BtnDefault");
        m_btnDefault.onClick = ClickDefault;
        // This is cleared here and filled by UpdateSelectAction once the view opens.
        m_btnDefault.label.text = "";
        m_lblName = FindComponent<UILabel>("LblReportName");

        goActionList = FindTransform("GoAction").gameObject;
        goActionList.SetActive(false);
        itemParent = FindTransform("ActionList");
        scrollView = FindComponent<UIScrollView>("ActionList");
        itemClone = FindTransform("ActionItem").gameObject;
        // The template stays hidden; only its clones appear in the list.
        itemClone.SetActive(false);

        FindComponent<UILabel>("LblText").text = TLanguage.GetContent(240989);
        FindComponent<UILabel>("LblReportDesc").text = TLanguage.GetContent(240991);
        FindComponent<UILabel>("LblReportAct").text = TLanguage.GetContent(240992);
        FindComponent<UILabel>("LblReportTip").text = TLanguage.GetContent(240993);
    }

    public override void Destory()
    {
        // Only the cached row wrappers are dropped, so the next UpdateActionList builds its rows
        // again from index 0.
        itemList.Clear();
    }

    //打开界面之后处理事件
	protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        m_lblName.text = Singleton<ReportModel>.Instance.reportName;
        UpdateSelectAction();
    }
    #endregion

    /// <summary>
    /// 点击了确定按钮
    /// </summary>
    /// <param name="go"></param>
    private void ClickSure(GameObject go)
    {
        // A curRobot value of 1 completes the report locally; any other value sends curReportPid
        // and selectAct.
        if (Singleton<ReportModel>.Instance.curRobot == 1)
            Singleton<ReportModel>.Instance.ReportRobot();
        else
            Singleton<FightControl>.Instance.Send1115_ReportPlayer(Singleton<ReportModel>.Instance.curReportPid, Singleton<ReportModel>.Instance.selectAct);
    }

    /// <summary>
    /// 点击了默认选项
    /// </summary>
    /// <param name="go"></param>
    private void ClickDefault(GameObject go)
    {
        ShowActionList();
    }

    /// <summary>
    /// 点击关闭列表按钮
    /// </summary>
    /// <param name="go"></param>
    private void ClickCloseList(GameObject go)
    {
        HideActionList();
    }

    /// <summary>
    /// 显示选项列表
    /// </summary>
    public void ShowActionList()
    {
        goActionList.SetActive(true);
        UpdateActionList();
    }

    /// <summary>
    /// 隐藏选项列表
    /// </summary>
    public void HideActionList()
    {
        if (goActionList == null) return;
        goActionList.SetActive(false);
    }

    /// <summary>
    /// 刷新选项列表
    /// </summary>
    public void UpdateActionList()
    {
        // This is skipped until the view is open and loaded, since the widgets it uses are
        // assigned in Init.
        if (!isOpened || !isLoaded)
            return;

        if (gameObject == null)
            return;
        List<TReport> tData = TReport.GetAllByType((int)Singleton<ReportModel>.Instance.curType);
        int count = tData.Count;
        for (int i = 0; i < count; ++i)
        {
            // Rows are pooled: indices past the pool create a clone, and earlier indices reuse an
            // existing row. With 5 rows and a pool of 3, two clones are made. A later type with 2
            // rows hides items 2 to 4 in the loop below.
            if (i >= itemList.Count)
            {
                //创建项目
                GameObject go = GameObject.Instantiate(itemClone) as GameObject;
                go.SetActive(true);
                go.transform.parent = itemParent;
                // Each clone is placed 40 units below the previous one when it is created, so row
                // i=2 sits at y=-80. Reused rows keep that slot, since their index never changes.
                go.transform.localPosition = new Vector3(0, i * -40, 0);
                go.transform.localScale = Vector3.one;
                ActionItem item = new ActionItem(go);
                itemList.Add(item);
            }

            ActionItem actionItem = itemList[i];
            actionItem.SetActive(true);
            actionItem.SetData(tData[i]);
        }

        for (int i = count, max = itemList.Count; i < max; i++)
        {
            itemList[i].SetActive(false);
        }
        // Refreshes the scroll view for the changed row count, then resets it to its start
        // position.
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 刷新选中选项
    /// </summary>
    public void UpdateSelectAction()
    {
        // Guards calls that arrive through ReportModel.SelectAction before Init has assigned the
        // button.
        if (m_btnDefault == null) return;
        // Choosing a reason also closes the drop-down list.
        HideActionList();
        // selectAct is used as the TReport data id whose name labels the button.
        m_btnDefault.label.text = TData<TReport>.GetData(Singleton<ReportModel>.Instance.selectAct).name;
    }
}
