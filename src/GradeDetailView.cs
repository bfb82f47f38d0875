/*
 * Shows a scrollable list of every grade with its promotion and demotion ranks, under two tabs,
 * plus a pop-up description. Opening the view selects the Team tab. UpdateGradeList then fills
 * pooled GradeDetailItem rows from TGrade.GetGradeIdList() and scrolls toward the player's grade.
 * Tab buttons go through SwitchTabView, which stores curTabType and asks the existing rows to
 * redraw; the set of grades is the same for both tabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class GradeDetailView : BaseView<GradeDetailView>
{
    public override string prefabName
    {
        get
        {
            return "GradeDetailView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return true;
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

    #region  内部引用
    private UILabel m_lblTitle;
    private TwoStatusTabBtnList m_tblTab;
    private Button m_btnTeam;
    private Button m_btnLimit;
    private Button m_btnDesc;

    private Transform itemParent;
    private UIScrollView scrollView;
    private GameObject itemClone;

    private GameObject m_goSeasonTip;
    private Button m_btnKnow;

    #endregion

    #region 对象变量

    /// <summary>
    /// Row pool that only grows. Rows past the current grade count are hidden, not destroyed.
    /// </summary>
    List<GradeDetailItem> itemList = new List<GradeDetailItem>();

    /// <summary>
    /// UpdateGradeList reads this when it gives new rows their data, so it must be set before the
    /// list is built.
    /// </summary>
    public GradeDetailViewTab curTabType = GradeDetailViewTab.Team;

    #endregion

    #region 系统函数

    protected override void Init()
    {

        FindComponent<Button>("BtnClose").onClick += ClickbtnClose;
        m_lblTitle = FindComponent<UILabel>("LblGDTitle");
        m_lblTitle.text = Com.Data.TLanguage.GetContent(240231);
        FindComponent<UILabel>("LblTitleName").text = Com.Data.TLanguage.GetContent(240228);
        FindComponent<UILabel>("LblTitleUp").text = Com.Data.TLanguage.GetContent(240229);
        FindComponent<UILabel>("LblTitleDown").text = Com.Data.TLanguage.GetContent(240230);
        m_tblTab = FindComponent<TwoStatusTabBtnList>("GoGDTab");
        m_btnTeam = FindComponent<Button>("BtnTeam");
        m_btnTeam.onClick = OnClickTeam;
        m_btnTeam.label.text = Com.Data.TLanguage.GetContent(230004);
        m_btnLimit = FindComponent<Button>("BtnLimit");
        m_btnLimit.onClick = OnClickLimit;
        m_btnLimit.label.text = Com.Data.TLanguage.GetContent(240232);
        m_btnDesc = FindComponent<Button>("BtnDesc");
        m_btnDesc.onClick = OnClickDesc;
        itemParent = FindTransform("GDListRoot");
        scrollView = FindComponent<UIScrollView>("GradeList");
        itemClone = FindTransform("GradeItem").gameObject;
        itemClone.SetActive(false);
        m_goSeasonTip = FindTransform("GoSeasonTip").gameObject;
        FindComponent<UILabel>("STTitle").text = Com.Data.TLanguage.GetContent(240237);
        FindComponent<UILabel>("STContend").text = Com.Data.TLanguage.GetContent(240238);
        m_btnKnow = FindComponent<Button>("BtnKown");
        m_btnKnow.label.text = Com.Data.TLanguage.GetContent(240239);
        m_btnKnow.onClick = OnClickKnow;


    }

    /// <summary>
    /// Empties the row pool, so the next UpdateGradeList would instantiate fresh rows from
    /// itemClone.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        itemList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // On the first open the pool is still empty, so this call only sets curTabType.
        // UpdateGradeList below then builds the rows with Team data, and SetCurrentDownButton(0)
        // makes the tab bar match that choice.
        SwitchTabView(GradeDetailViewTab.Team);
        m_tblTab.SetCurrentDownButton(0);
        UpdateGradeList();
        // The description pop-up may still be showing from the previous visit, so it is hidden on
        // every open.
        m_goSeasonTip.SetActive(false);
    }


    #endregion

    #region UI响应事件

    private void ClickbtnClose(GameObject go)
    {
        CloseView();
    }


    private void OnClickLimit(GameObject go)
    {
        SwitchTabView(GradeDetailViewTab.Limit);
    }

    private void OnClickTeam(GameObject go)
    {
        SwitchTabView(GradeDetailViewTab.Team);
    }

    private void OnClickDesc(GameObject go)
    {
        m_goSeasonTip.SetActive(true);
    }

    private void OnClickKnow(GameObject go)
    {
        m_goSeasonTip.SetActive(false);
    }

    #endregion

    #region  public 方法


    /// <summary>
    /// Both tabs take the same path because UpdateView picks its fields from curTabType; only the
    /// stored tab differs.
    /// </summary>
    public void SwitchTabView(GradeDetailViewTab tab)
    {
        curTabType = tab;
        switch (tab)
        {
            case GradeDetailViewTab.Team:
                UpdateItemView();
                break;
            case GradeDetailViewTab.Limit:
                UpdateItemView();
                break;
        }
    }

    public void UpdateGradeList()
    {

        if (!isOpened || !isLoaded)
            return;
        if (gameObject == null)
            return;
        // Every row is hidden first, and only the first size rows are shown again. Rows left over
        // from a longer earlier list stay hidden.
        CloseAllItem();
        List<int> gradeList =TGrade.GetGradeIdList();
        int size = gradeList.Count;
        // Rows stack downward 80 units apart, for example row 0 at y 0 and row 3 at y -240. The
        // position is set only when a row is created; a reused row keeps the slot of its index.
        float itemOffsetY = -80;

        for (int i = 0; i < size; ++i)
        {
            if (i >= itemList.Count)
            {
                GameObject itemObj = GameObject.Instantiate(itemClone) as GameObject;
                itemObj.SetActive(true);
                itemObj.transform.parent = itemParent;
                itemObj.transform.localPosition = new Vector3(0, i * itemOffsetY, 0);
                itemObj.transform.localScale = Vector3.one;
                GradeDetailItem nItem = itemObj.AddComponent<GradeDetailItem>() as GradeDetailItem;
                itemList.Add(nItem);
            }
            GradeDetailItem curItem = itemList[i];
            itemList[i].SetActive(true);
            curItem.SetData(gradeList[i],curTabType);
           
        }
        // Refreshes the scroll view after all rows are active and before UpdateListCurPos sets the
        // scrollbar.
        scrollView.UpdatePosition();
        UpdateListCurPos();

    }
    void UpdateItemView()
    {
        for(int i=0;i<itemList.Count;++i)
        {
            itemList[i].UpdateView(curTabType);
        }
    }

    /// <summary>
    /// Maps the player's grade id to a scrollbar value in steps of one sixth. Ids above 290006 give
    /// 1, and ids up to 290001 give 0. Between them the value is (id - 290001) / 6, so 290004 gives
    /// 3/6 = 0.5.
    /// </summary>
    void UpdateListCurPos()
    {
        int myGradeId = TGrade.GetGradeId(Singleton<PersonCenterModule>.Instance.GetMyGradeStar());
        int rankPos = 0;
        if (myGradeId > 290006)
            rankPos = 6;
        else if (myGradeId > 290001)
            rankPos = myGradeId - 290001;
        else
            rankPos = 0;
        scrollView.verticalScrollBar.value = rankPos / 6f;

    }





    private void CloseAllItem()
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].SetActive(false);
        }
    }




    #endregion
}
