/*
 * A flag picker. Init builds a 4-column grid of 16 cells from a template under FlagListRoot, and
 * cell i carries flag id i+1. On open it selects flag 1 when the picker was opened for creation,
 * or the family's current flag when opened from the main view. A cell click calls SelectFlag,
 * which stores curSelectFlag and marks only the matching cell. Sure closes the view and passes
 * curSelectFlag to FamilyModel.FlagSelectHandle; tapping the mask closes without passing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyFlagView : BaseView<FamilyFlagView>
{
	#region base
	public override string prefabName
	{
		get { return "FamilyFlagView"; }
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
	#endregion

    #region 控件
    Button m_btnSure;
    #endregion

    #region 数据列表
    const int FLAG_NUM = 16;
    const int COL_NUM = 4; //一行4列
    List<FamilyFlagItem> m_listFlag = new List<FamilyFlagItem>();
    UIScrollView scrollView;
    GameObject itemClone;
    #endregion

    #region 响应
	protected override void Init()
	{
        FindComponent<Button>("ViewMask").onClick += ClickbtnClose;
        m_btnSure = FindComponent<Button>("BtnSure");
        m_btnSure.onClick = OnClickSure;
        m_btnSure.label.text = TLanguage.GetContent((int)TLanguageKey.FAMILY_FLAG_SELECT_CONFIRM);
        m_trItemRoot = FindTransform("FlagListRoot");
        itemClone = FindTransform("FlagItem").gameObject;
        scrollView = FindComponent<UIScrollView>("FlagList");
        UpdateFlagList();
        // The template is hidden only after cloning; each clone is activated on its own.
        itemClone.SetActive(false);
        
	}
	#endregion

    #region 显示列表
    /*
     * 没有缓存过的值，进行实例化
     */
    Transform m_trItemRoot;

   public int curSelectFlag = 0;
    public void UpdateFlagList()
    {
        int totalCount = FLAG_NUM;
        // Cell i sits at column i % 4 and row i / 4, so i = 6 lands at column 2, row 1, which is
        // (340, -180).
        int widthInterval = 170;
        int heightInterval = -180;
        FamilyFlagItem flagItem;
        for (int i = 0; i < totalCount;i++ )
        {
            //实例化
            if (i >= m_listFlag.Count)
            {
                int col = i%COL_NUM;
                int row = i / COL_NUM;
              GameObject go = GameObject.Instantiate(itemClone)as GameObject;
              go.SetActive(true);
               go.transform.parent = m_trItemRoot;
               go.transform.localPosition = new Vector3(widthInterval*col,heightInterval*row,0);
               go.transform.localScale = Vector3.one;
                flagItem = go.AddComponent<FamilyFlagItem>();
                m_listFlag.Add(flagItem);
            }
            //复用对象
            flagItem = m_listFlag[i];
            flagItem.SetActive(true);
            flagItem.SetFlagId(i+1);
        }
        // Refreshes the scroll bounds after the cells are placed, then returns the list to its
        // start.
        scrollView.UpdatePosition();
        scrollView.ResetPosition();
    }

    #endregion

    public override void Destory()
	{
		base.Destory();
        m_listFlag.Clear();
	}

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Any other FlagViewType leaves the previous selection as it was.
        switch (Singleton<FamilyModel>.Instance.curFlagType)
        {
            case FlagViewType.Create:
                SelectFlag(1);
                break;
            case FlagViewType.MainView:
                SelectFlag(Singleton<FamilyModel>.Instance.myFamilyInfo.flag);
                break;
        }
    }

    void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    void OnClickSure(GameObject go)
    {
        CloseView();
        Singleton<FamilyModel>.Instance.FlagSelectHandle(curSelectFlag);
    }

    #region 点击
    public void SelectFlag(int flagId)
    {
        curSelectFlag = flagId;
        // Indexes FLAG_NUM cells, so m_listFlag must already hold 16 items, which Init's call to
        // UpdateFlagList provides. An id outside 1 to 16 clears every marker but is still stored.
        for (int i = 0; i < FLAG_NUM; i++)
        {
            m_listFlag[i].UpdateSelect(flagId);
        }
    }
    #endregion
}
