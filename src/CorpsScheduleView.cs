/*
 * Read-only competition schedule list. Like the settings screen, it requests schedules on every
 * open behind a waiting overlay and fills the list when command 2416 arrives. Its settings button
 * is shown only when the model reports the player as admin, and it switches to the settings
 * screen.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class CorpsScheduleView : BaseView<CorpsScheduleView>
{
    ItemListView<Com.Net.CompeteSchedule, CorpsScheduleItem> corpsList;
    Button btnSetting;
    public override string prefabName
    {
        get { return "CorpsScheduleView"; }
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
        GameObject itemModel = FindTransform("CorpsItem").gameObject;
        itemModel.SetActive(false);
        corpsList = new ItemListView<Com.Net.CompeteSchedule, CorpsScheduleItem>(itemModel, FindComponent<UIScrollView>("CorpsList"), 159, -80, itemModel.transform.parent);
        btnSetting = FindComponent<Button>("BtnSetting");
        btnSetting.onClick = ClickSetting;
        // This listener is paired with RemoveCmdListener in Destory, so 2416 stops reaching the
        // view once it is destroyed.
        CmdEventDispatcher.AddCmdListener(2416, OnGetSchedule);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        Singleton<CorpsControl>.Instance.Send2416_Schedule();
        Singleton<WaitingView>.Instance.OpenView();
        // Admin visibility is recomputed on every open, so a change in IsAdmin shows up the next
        // time the view opens.
        btnSetting.SetActive(Singleton<CorpsModel>.Instance.IsAdmin);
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

    void ClickSetting(GameObject go)
    {
		// This view closes before the settings view opens, so the two schedule screens are not
		// shown together. The settings screen then sends its own schedule request.
		CloseView();
		Singleton<CorpsScheduleSettingView>.Instance.OpenView();
    }


}
