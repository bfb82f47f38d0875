/*
 * Shows the three stages of one achievement side by side in a window. Init hides the template row,
 * records its position and builds three AchieveDetailItem clones spaced itemWidth apart.
 * UpdateView(id) fills the title and description from the table, takes the player's record from
 * the model or builds a blank one from the table row, and hands it to each row with stages 1 to 3.
 * UpdateView must come after the view has opened and loaded, or it does nothing.
 */
using Com.Data;
using Com.Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class AchieveDetailView : BaseView<AchieveDetailView>
{
    private Button btnClose;
    /// <summary>
    /// Horizontal spacing between rows in local units. Row i sits at itemPos.x + 300 * i, which
    /// gives offsets 0, 300 and 600.
    /// </summary>
    private int itemWidth = 300;
    private List<AchieveDetailItem> listDetailItems = new List<AchieveDetailItem>();

    private Vector2 itemPos;
    private GameObject itemClone;

    private UILabel lblTitle;
    private UILabel lblDesc;

    public override string prefabName
    {
        get { return "AchievementDetailView"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return false; }
    }

    public override bool isNeedShowBg
    {
        get { return false; }
    }

    protected override void Init()
    {
        itemClone = FindTransform("ACMItem").gameObject;
        // The template stays hidden and only serves as the source for the clones.
        itemClone.SetActive(false);
        itemPos = itemClone.transform.localPosition;

        lblTitle = FindComponent<UILabel>("LblTitle");
        lblDesc = FindComponent<UILabel>("LblDesc");
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickbtnClose;

        InitView();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    private void InitView()
    {
        AchieveDetailItem item;
        for (int i = 0; i < 3; i++)
        {
            // Rows are created only while the list has fewer than three entries. A later call
            // reuses them and only re-shows and repositions them.
            if (i >= listDetailItems.Count)
            {
                item = new AchieveDetailItem(itemClone);
                listDetailItems.Add(item);
            }
            else
            {
                item = listDetailItems[i];
            }
            item.SetActive(true);
            item.SetLocalPos(itemPos.x + itemWidth * i, itemPos.y);
        }
    }

    public void UpdateView(int id)
    {
        // Calls made before the view has opened and finished loading are dropped, because the rows
        // do not exist yet.
        if (!isOpened || !isLoaded) return;
        if (!TData<TAchievement>.Contains(id))
        {
            OutLog.Error(null , "Error Achieve ID: " + id);
            return;
        }

        AchievementData data;
        TAchievement tData = TData<TAchievement>.GetData(id);
        lblTitle.text = tData.name;
        lblDesc.text = tData.achievement_desc;

        if (Singleton<AchievementModel>.Instance.dicAchieveGot.ContainsKey(id))
            data = Singleton<AchievementModel>.Instance.dicAchieveGot[id];
        else
            data = new AchievementData(TData<TAchievement>.GetData(id));

        for (int i = 0; i < 3; i++)
        {
            // Rows get stages 1, 2 and 3. Index 0 of the table's per-stage arrays is never read
            // here.
            listDetailItems[i].SetData(data, i + 1);
        }
    }

    private void ClickbtnClose(GameObject go)
    {
        CloseView();
    }

    public override void Destory()
    {
        base.Destory();
        // Emptying the list makes the next Init build three new clones for the new prefab instance
        // instead of reusing rows from a destroyed one.
        listDetailItems.Clear();
    }
}
