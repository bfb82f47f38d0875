/*
 * Shows the list of treasure chests, with one row per slot created once at Init and refilled on
 * each UpdateView. Stored chests from the model go to their own indices, and the remaining slots
 * take fresh display chests chosen for the current level. UpdateExp shows a one-time level-up or
 * exp popup and fades it after three seconds. SetFxItems toggles the effect camera and every row's
 * effect, and it keeps them hidden while the chest detail view is open. The public update methods
 * return early unless the view is open and loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class TreasureView : BaseView<TreasureView>
{
    private uint tasTimer = 0;
    /// <summary>
    /// Both counts are read once when the view is constructed; slots from TreasureCount up to
    /// TotalTreasureCount are filled with display chests.
    /// </summary>
    private int TreasureCount = Singleton<TreasureModel>.Instance.TreasureCount;
    private int TotalTreasureCount = Singleton<TreasureModel>.Instance.TotalTreasureCount;
    private List<TreasureItem> ListTreasureItem = new List<TreasureItem>();
    private GameObject itemClone;
    private GameObject goConfirm;
    private GameObject goGetLeaf;
    private Button btnRecharge;
    private UILabel lblLeafNum;
    private UILabel lblLevelUp;
    private UILabel lblExpUp;
    private UILabel lblHouseLevel;
    private UILabel lblHouseContent;
    private UILabel lblTreasureTip;
    private TweenAlphas tasExpUp;
    private TweenAlphas tasLevelUp;
    private UISlider goSlider;
    private Button btnTreasureInfo;
    private Button btnOk;
    private Button btnDesc;
    private UIScrollView treasureList;
    public Camera cameraFx;

    public override string prefabName
    {
        get
        {
            return "TreasureView";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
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
            return false;
        }
    }

    protected override void Init()
    {
        itemClone = FindTransform("TreasureItem").gameObject;
        itemClone.SetActive(false);
        goConfirm = FindTransform("GoConfirm").gameObject;
        goConfirm.SetActive(false);
        goGetLeaf = FindTransform("GoGetLeaf").gameObject;
        btnRecharge = FindComponent<Button>("BtnRecharge");
        btnRecharge.SetActive(World.IsOpenMall());
        btnRecharge.onClick = ClickRecharge;
        lblLeafNum = FindComponent<UILabel>("LeafNum");
        lblLevelUp = FindComponent<UILabel>("LblLevelUp");
        NGUITools.SetActive(lblLevelUp, false);
        lblExpUp = FindComponent<UILabel>("LblExpUp");
        NGUITools.SetActive(lblExpUp, false);
        lblHouseLevel = FindComponent<UILabel>("LblHouseLevel");
        lblHouseContent = FindComponent<UILabel>("LblContent");
        lblTreasureTip = FindComponent<UILabel>("LblTreasureTip");
        lblTreasureTip.text = TLanguage.GetContent(240926);
        tasExpUp = FindComponent<TweenAlphas>("LblExpUp");
        tasLevelUp = FindComponent<TweenAlphas>("LblLevelUp");
        goSlider = FindComponent<UISlider>("GoFLSlider");
        btnTreasureInfo = FindComponent<Button>("BtnTreasureInfo");
        btnTreasureInfo.onClick = ClickTreasureInfo;
        btnOk = FindComponent<Button>("BtnOK");
        btnOk.onClick = ClickOK;
        btnDesc = FindComponent<Button>("BtnDesc");
        btnDesc.onClick = ClickDesc;
        treasureList = FindComponent<UIScrollView>("TreasureList");
        cameraFx = FindComponent<Camera>("camera_fx");
        cameraFx.GetComponent<UIViewport>().sourceCamera = World.cameraUI2;
        cameraFx.gameObject.SetActive(true);
        EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, SetFxItems);

        TreasureItem item;
        // One row for each slot, built once and reused by UpdateView.
        for (int i = 0; i < TotalTreasureCount; i++)
        {
            item = new TreasureItem(itemClone);
            item.SetDefault(i);
            item.SetActive(true);
            ListTreasureItem.Add(item);
        }
    }

    /// <summary>
    /// Shows row effects, which SetFxItems suppresses if the detail view is open, then asks the
    /// model for chest data.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetFxItems(false);
        Singleton<TreasureModel>.Instance.GetTreasureInfo();
    }

    /// <summary>
    /// Closing stops the popup fade timer and the model's treasure timer.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        TimerHeap.DelTimer(tasTimer);
        TimerHeap.DelTimer(Singleton<TreasureModel>.Instance.TreasureTimerID);
    }

    public override void Destory()
    {
        base.Destory();
        TimerHeap.DelTimer(tasTimer);
        TimerHeap.DelTimer(Singleton<TreasureModel>.Instance.TreasureTimerID);
        ListTreasureItem.Clear();
        EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, SetFxItems);
    }

    /// <summary>
    /// Each frame, it moves the effects of opening chests; the last row is not tested for state and
    /// always updates, so the loop stops one short.
    /// </summary>
    public override void Update()
    {
        if (ListTreasureItem.Count == 0)
            return;
        for (int i = 0; i < ListTreasureItem.Count - 1; i++)
        {
            if (ListTreasureItem[i].m_data != null && ListTreasureItem[i].m_data.state == (int)TreasureState.Opening)
                ListTreasureItem[i].UpdateFxPos();
        }
        //最后一个不缓存
        ListTreasureItem[ListTreasureItem.Count - 1].UpdateFxPos();
    }

    public void UpdateView()
    {
        if (!isOpened || !isLoaded)
            return;
        UpdateLeafNumView();
        byte level = Singleton<TreasureModel>.Instance.TreasureLevel;
        btnTreasureInfo.label.text = level.ToString();
        for (int i = 0; i < TotalTreasureCount; i++)
            ListTreasureItem[i].SetDefault(i);
        List<TreasureData> lisTreasure = Singleton<TreasureModel>.Instance.TreasureList;
        TreasureItem item;
        int listCount = lisTreasure.Count;
        for (int i = 0; i < listCount; i++)
        {
            // Stored chests go to the row named by their own index, which must be below
            // TotalTreasureCount.
            item = ListTreasureItem[lisTreasure[i].index];
            item.SetData(lisTreasure[i]);
        }
        //显示的数据不用缓存了（如这次显示他，下次不显示）,用新的数据
        List<int> listIDs = TTreasureLevel.GetPicIdListByLevel(level);
        List<TreasureData> listTD = new List<TreasureData>();
        for (int i = 0; i < listIDs.Count; i++)
        {
            // Each display chest is a new object built from its table entry, appended to the
            // model's list and to listTD.
            TreasureData data = new TreasureData(TData<TTreasure>.GetData(listIDs[i]));
            lisTreasure.Add(data);
            listTD.Add(data);
        }
        // Display chests fill the later slots in order; e.g. with 3 stored and 4 total, slot 3
        // gets listTD[0], and that needs at least TotalTreasureCount minus TreasureCount level
        // IDs.
        for (int i = TreasureCount; i < TotalTreasureCount; i++)
        {
            item = ListTreasureItem[i];
            int index = i - TreasureCount;
            lisTreasure[listCount + index].index = (byte)i;
            listTD[index].index = (byte)i;
            item.SetData(listTD[index]);
        }
    }

    /// <summary>
    /// Shows the level-up label or, without a level-up, "+exp" when the gain is positive. It then
    /// clears the model's flags so the popup shows only once, and fades both labels back after 3000
    /// ms.
    /// </summary>
    public void UpdateExp()
    {
        if (!isOpened || !isLoaded)
            return;
        bool isFlag = Singleton<TreasureModel>.Instance.TreasureLevelUp;
        int greatpearlAdd = Singleton<TreasureModel>.Instance.TreasureAddExp;
        NGUITools.SetActive(lblLevelUp, isFlag);
        NGUITools.SetActive(lblExpUp, !isFlag && greatpearlAdd > 0);
        if (!isFlag && greatpearlAdd <= 0)
            return;
        lblExpUp.text = "+" + greatpearlAdd;
        Singleton<TreasureModel>.Instance.TreasureLevelUp = false;
        Singleton<TreasureModel>.Instance.TreasureAddExp = 0;
        tasExpUp.PlayForward();
        tasLevelUp.PlayForward();
        TimerHeap.DelTimer(tasTimer);
        tasTimer = TimerHeap.AddTimer(3000, 0, () =>
        {
            tasExpUp.PlayReverse();
            tasLevelUp.PlayReverse();
        });
        isFlag = false;
        greatpearlAdd = 0;
    }

    public void UpdateLeafNumView()
    {
        if (!isOpened || !isLoaded)
            return;
        if (lblLeafNum != null)
        {
            lblLeafNum.text = World.myInfo.goldLeaves.ToString();
        }
    }

    /// <summary>
    /// While the detail view is open, effects are always hidden whatever is passed.
    /// </summary>
    public void SetFxItems(bool isHide = true)
    {
        if (Singleton<TreasurePicView>.Instance.isOpened)
            isHide = true;
        cameraFx.gameObject.SetActive(!isHide);
        for (int i = 0; i < ListTreasureItem.Count; i++)
            ListTreasureItem[i].SetFxItem(!isHide);
    }

    #region 点击事件
    /// <summary>
    /// Effects are hidden before the recharge screen opens over this view.
    /// </summary>
    private void ClickRecharge(GameObject go)
    {
        SetFxItems();
        Singleton<MallModel>.Instance.OpenRechargeView();
    }

    /// <summary>
    /// Hides effects behind the info panel, which ClickOK restores. The rate shows as a rounded-up
    /// percentage, e.g. 0.456 gives 46%.
    /// </summary>
    private void ClickTreasureInfo(GameObject go)
    {
        SetFxItems();
        goConfirm.SetActive(true);
        byte level = Singleton<TreasureModel>.Instance.TreasureLevel;
        lblHouseLevel.text = level.ToString();
        float levelRate = TTreasureLevel.GetLevelRate(level, Singleton<TreasureModel>.Instance.TreasureExp);
        goSlider.label.text = Mathf.Ceil(levelRate * 100) + "%";
        goSlider.value = levelRate;
    }

    private void ClickDesc(GameObject go)
    {
        Singleton<CommonDescView>.Instance.ShowDescView(241261, 241262);
    }

    private void ClickOK(GameObject go)
    {
        SetFxItems(false);
        goConfirm.SetActive(false);
    }
    #endregion
}
