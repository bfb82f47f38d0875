/*
 * Admin screen listing competition schedules, with per-row change and delete controls and buttons
 * to add a schedule, delete all and open the all-teams view. Every open sends a schedule request
 * and shows a waiting overlay. The listener for command 2416 is added in Init and removed in
 * Destory. It closes the overlay and rebuilds the list from the model's ScheduleList.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class CorpsScheduleSettingView : BaseView<CorpsScheduleSettingView>
{
    ItemListView<Com.Net.CompeteSchedule, CorpsScheduleSettingItem> corpsList;
    Button btnSetting;

    Button btnDelete;
    Button btnAllTeam;

    public override string prefabName
    {
        get { return "CorpsScheduleSettingView"; }
    }

    public override bool isFullUI
    {
        get { return true; }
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
        base.Init();
        FindComponent<Button>("BtnClose").onClick = (go) => { CloseView(); };
        // The CorpsItem row is handed to the list as its template and is hidden itself.
        GameObject itemModel = FindTransform("CorpsItem").gameObject;
        itemModel.SetActive(false);
        corpsList = new ItemListView<Com.Net.CompeteSchedule, CorpsScheduleSettingItem>(itemModel, FindComponent<UIScrollView>("CorpsList"), 159, -80, itemModel.transform.parent);
        btnSetting = FindComponent<Button>("BtnSetting");
        btnSetting.onClick = (go) =>
        {
            // Rows pass their own compete_idx to OpenGroup, while this button passes 0.
            Singleton<CorpsGroupSettingView>.Instance.OpenGroup(0);
        };
        btnSetting.label.text = Com.Data.TLanguage.GetContent(241100);

        btnDelete = FindComponent<Button>("BtnDeleteAll");
        btnDelete.onClick = OnClickDelete;
        btnDelete.label.text = Com.Data.TLanguage.GetContent(241099);

        btnAllTeam = FindComponent<Button>("BtnAllTeam");
        btnAllTeam.onClick = OnClickAllTeam;
        btnAllTeam.label.text = Com.Data.TLanguage.GetContent(241101);

        // The matching RemoveCmdListener in Destory keeps a destroyed view from still receiving
        // 2416.
        CmdEventDispatcher.AddCmdListener(2416, OnGetSchedule);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Singleton<CorpsControl>.Instance.Send2416_Schedule();
        // The overlay opened here is closed only in OnGetSchedule, when command 2416 arrives.
        Singleton<WaitingView>.Instance.OpenView();
    }

    public override void Destory()
    {
        base.Destory();
        CmdEventDispatcher.RemoveCmdListener(2416, OnGetSchedule);
    }

    void OnGetSchedule()
    {
        Singleton<WaitingView>.Instance.CloseView();
        corpsList.UpdateList(Singleton<CorpsModel>.Instance.ScheduleList, true, true);
    }

    void OnClickDelete(GameObject go)
    {
        // Delete-all reuses request 2415 with index 0, the same request a row sends with its own
        // index.
        Singleton<ConfirmView>.Instance.ShowSureCancel(
            Com.Data.TLanguage.GetContent(241098),
            ConfirmBtnType.Sure,
            () => { Singleton<CorpsControl>.Instance.Send2415_DeleteSchedule(0); },
            ConfirmBtnType.Cancel, null);
    }

    void OnClickAllTeam(GameObject go)
    {
        // Opens the all-teams view on top, without closing this one.
        Singleton<CorpsAllView>.Instance.OpenView();
    }


}
