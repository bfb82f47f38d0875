/*
 * Shows the mystery shop window: a column of round tabs built once from the discount time table, a
 * grid of product cards for the selected round, balance labels and a countdown to the next round.
 * Opening copies the model's current round into currentTab and calls UpdateView. UpdateView
 * relabels the tabs, takes the selected round's product list from MysteryShopModel, and reuses or
 * creates MysteryShopItem cards. A timer counts down to the next round; at zero it clears the tab
 * selection and fetches the shop again, and the reply calls UpdateView. Tab clicks change
 * currentTab and redraw.
 */
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 神秘商店View界面
/// </summary>
public class MysteryShopView : BaseView<MysteryShopView>
{
    private Button btnClose;
    private Button btnTimeClone;
    private GameObject goMShopItemClone;

    private UILabel lblBLCount;
    private UILabel lblCDCount;
    private UILabel lblGLCount;
    private UILabel lblCounting;

    private Button btnBLRecharge;
    private Button btnGLRecharge;

    /// <summary>
    /// Timer handle shared by UpdateCounting and ClickBtnClose; each new countdown deletes the
    /// previous one first.
    /// </summary>
    private uint countTimerID = 0;
    /// <summary>
    /// Once set, UpdateRounds stops moving the selection to the current round. A tab the user chose
    /// therefore survives refreshes until the countdown ends or the view is destroyed.
    /// </summary>
    private bool isSelectTab = false;
    private int currentTab = 1;
    private int btnTimeHeight = 80;
    /// <summary>
    /// Number of rounds in the time table, read when the view object is created; it sets how many
    /// tab buttons InitView clones.
    /// </summary>
    private int timeCount = TMallDiscountTime.GetDiscountTime();
    private List<Button> listBtnTime = new List<Button>();
    private List<PProductInfo> listProducts = new List<PProductInfo>();
    private List<MysteryShopItem> listItemProducts = new List<MysteryShopItem>();

    private GameObject camera_fx;
    private UISprite titleBg;

    public override string prefabName { get { return "MysteryShopView"; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }

    protected override void Init()
    {
        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickBtnClose;

        // The tab button and the product card are templates: they stay hidden, and only their
        // clones are shown.
        btnTimeClone = FindComponent<Button>("BtnTime");
        btnTimeClone.SetActive(false);
        goMShopItemClone = FindTransform("MShopItem").gameObject;
        goMShopItemClone.SetActive(false);

        titleBg = FindComponent<UISprite>("Bg1");
        NGUITools.SetActive(titleBg, false);

        lblBLCount = FindComponent<UILabel>("BLCount");
        lblCDCount = FindComponent<UILabel>("CDCount");
        lblGLCount = FindComponent<UILabel>("GLCount");

        lblCounting = FindComponent<UILabel>("LblCounting");

        btnBLRecharge = FindComponent<Button>("BLRecharge");
        btnBLRecharge.onClick = ClickBLRecharge;
        // On non-iOS the SDK check decides whether the balloon button shows; on iOS,
        // World.IsIOSEnable decides.
        if (!World.isIosPhone)
        {
            btnBLRecharge.SetActive(!Com.SDK.SDKManager.IsNeedHideShareChannel());
        }
        else
        {
            btnBLRecharge.SetActive(!World.IsIOSEnable());
        }

        btnGLRecharge = FindComponent<Button>("GLRecharge");
        btnGLRecharge.SetActive(World.IsOpenMall());
        btnGLRecharge.onClick = ClickGLRecharge;

        camera_fx = FindTransform("camera_fx").gameObject;
        UIUtils.SetLayer(FindTransform("fx_ui_MS_bg1").gameObject, ViewLayer.UIModel);

        // Destory removes both listeners added here, so Init and Destory must stay paired.
        EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, EnterTeam);
        EventDispatcher.AddEventListener(GameEvent.Enter_Recharge_Room, Close);

        InitView();
    }


    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // currentTab is set from the model's round, but UpdateRounds overrides it on the first
        // update while isSelectTab is still false.
        currentTab = Singleton<MysteryShopModel>.Instance.curRound;

        this.UpdateView();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }

    public override void Destory()
    {
        base.Destory();

        isSelectTab = false;
        listBtnTime.Clear();
        listProducts.Clear();
        listItemProducts.Clear();

        EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, EnterTeam);
        EventDispatcher.RemoveEventListener(GameEvent.Enter_Recharge_Room, Close);
    }

    private void EnterTeam(bool isInTeam)
    {
        if (!isOpened)
            return;
        if (camera_fx == null)
            return;
        camera_fx.SetActive(!isInTeam);
        NGUITools.SetActive(titleBg, isInTeam);
    }

    private void InitView()
    {
        float posX = btnTimeClone.transform.localPosition.x;
        float posY = btnTimeClone.transform.localPosition.y;

        // Each tab is placed btnTimeHeight below the previous one; with height 80, the third tab
        // (i = 2) sits 160 units below the template.
        for (int i = 0; i < timeCount; i ++)
        {
            Button btn = Object.Instantiate<Button>(btnTimeClone);
            btn.transform.parent = btnTimeClone.transform.parent;
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = new Vector2(posX, posY - i * btnTimeHeight);
            btn.onClick = ClickTabTime;
            btn.SetActive(true);

            listBtnTime.Add(btn);
        }

        UpdateBallonView();
        UpdateCandyView();
        UpdateGoldLeafView();
    }

    public void UpdateView()
    {
        // Skips the redraw when the prefab isn't loaded, the view is closed, or the card template
        // is missing.
        if (!isLoaded || !isOpened || goMShopItemClone == null)
            return;

        UpdateRounds();

        UpdateProducts();

        // Cards are pooled: existing ones are reused by index, and only extra products create new
        // cards. Cards beyond the product count are hidden rather than destroyed.
        for (int i = 0; i < listProducts.Count; i++)
        {
            MysteryShopItem item;
            if (i < listItemProducts.Count)
            {
                item = listItemProducts[i];
            }
            else
            {
                item = new MysteryShopItem(goMShopItemClone);
                listItemProducts.Add(item);
            }

            item.SetData(listProducts[i], currentTab);
            item.SetPosByIndex(i);
        }

        for (int k = 0; k < listItemProducts.Count; k++)
        {
            listItemProducts[k].SetActive(k < listProducts.Count);
        }
    }

    private void UpdateRounds()
    {
        if (lblCounting == null)
            return;

        NGUITools.SetActive(lblCounting, false);

        int round = Singleton<MysteryShopModel>.Instance.curRound;
        string _tempTime = "";

        int sum = TMallDiscountTime.GetDiscountTime();
        // Rounds are numbered from 1 while listBtnTime is indexed from 0, hence i - 1 below.
        for (int i = 1; i <= sum; i++)
        {
            _tempTime = TMallDiscountTime.GetStartTime(i);

            // Past rounds, the current round and later rounds each get their own label format.
            // When round is 0 no round is known, so each label shows the start time plus whether
            // that time has passed today.
            if (i < round)
                _tempTime = TLanguage.GetContent(241005, _tempTime);
            else if (i == round)
                _tempTime = TLanguage.GetContent(241006, _tempTime);
            else if (i > round && round > 0)
                _tempTime = TLanguage.GetContent(241007, _tempTime);
            else
                _tempTime = _tempTime + GetTimeStr(i);

            listBtnTime[i - 1].label.text = _tempTime;

            // With no known round, the countdown targets the round after
            // TMallDiscountTime.GetCurRound. Otherwise it targets the round after the current one,
            // and the last round starts no countdown.
            if (round == 0)
                UpdateCounting(0);

            if (i == round && i + 1 <= sum)
                UpdateCounting(i);
        }

        if (!isSelectTab)
        {
            isSelectTab = true;

            // Round 0 selects the first tab; round 3, for example, highlights index 2 and sets
            // currentTab to 3.
            int selIndex = round > 0 ? round - 1 : 0;
            currentTab = selIndex + 1;
            for (int j = 0; j < listBtnTime.Count; j++)
                listBtnTime[j].SetHighLightState(j == selIndex);
        }
    }

    private string GetTimeStr(int idx)
    {
        // Same H:M comparison as MysteryShopItem.ClickBtnBuy: a start time strictly earlier than
        // the server's current hour and minute counts as passed.
        string[] stimes = TData<TMallDiscountTime>.GetData(idx).timeStart_t.Split(':');
        int hour = int.Parse(stimes[0]);
        int minute = int.Parse(stimes[1]);
        System.DateTime dt = CommonUtils.GetDateTimeBySecond(World.serverTick / 1000);

        if (hour < dt.Hour || (hour == dt.Hour && minute < dt.Minute))
            return TLanguage.GetContent(241008);
        else
            return TLanguage.GetContent(241009);
    }

    private void UpdateProducts()
    {
        if (currentTab <= 0)
            currentTab = 1;

        // Copies the model's round list before searching and keeps the matching round's product
        // list itself. With no match the list stays empty, so every card is hidden.
        var _tempmysterious = new List<MysteriousInfo>(Singleton<MysteryShopModel>.Instance.mysterious);

        listProducts = new List<PProductInfo>();
        foreach (var item in _tempmysterious)
        {
            if (item.round == currentTab)
            {
                listProducts = item.products;
                break;
            }
        }
    }

    private void UpdateCounting(int idx)
    {
        long ticks = 0;

        // idx 0 means no round is known, so the target is the round after the table's own current
        // round; a target past the last round starts no timer.
        if (idx == 0)
            idx = TMallDiscountTime.GetCurRound() + 1;
        else
            idx = idx + 1;

        if (idx > TMallDiscountTime.GetDiscountTime())
            return;

        ticks = TMallDiscountTime.GetTickByTime(idx);

        TimerHeap.DelTimer(countTimerID);
        // The callback lowers the captured ticks by one per call and formats the remainder through
        // TreasureModel.GetRemainSec.
        countTimerID = TimerHeap.AddTimer(0, 1000, delegate
        {
            // At 3600 or more, the label is hidden and the timer deleted, so the countdown only
            // runs within the last hour. At zero, isSelectTab is cleared so the refreshed view
            // reselects the new current round.
            if (ticks < 3600)   // 如果超过60分钟就不再倒计时
            {
                lblCounting.text = string.Format(TLanguage.GetContent(241077), Singleton<TreasureModel>.Instance.GetRemainSec((int)ticks));
                ticks--;

                if (ticks <= 0)
                {
                    isSelectTab = false;
                    Singleton<MysteryShopModel>.Instance.GetMysteryShopInfo();
                    TimerHeap.DelTimer(countTimerID);
                }
            }
            else
            {
                NGUITools.SetActive(lblCounting, false);
                TimerHeap.DelTimer(countTimerID);
            }
        });

        // The label is shown here; the timer callback hides it again when ticks is 3600 or more.
        NGUITools.SetActive(lblCounting, true);
    }

    public void UpdateBallonView()
    {
        if (!isOpened || !isLoaded)
            return;

        lblBLCount.text = World.myInfo.ballon.ToString();
    }

    public void UpdateCandyView()
    {
        if (!isOpened || !isLoaded)
            return;

        lblCDCount.text = World.myInfo.candy.ToString();
    }

    public void UpdateGoldLeafView()
    {
        if (!isOpened || !isLoaded)
            return;

        lblGLCount.text = World.myInfo.goldLeaves.ToString();
    }

    private void ClickTabTime(GameObject go)
    {
        // Loops over all tabs so the clicked one gets highlighted and every other one cleared.
        for (int i = 0; i < timeCount; i++)
        {
            if (go == listBtnTime[i].gameObject)
            {
                currentTab = i + 1;
                UpdateView();
            }
            listBtnTime[i].SetHighLightState(go == listBtnTime[i].gameObject);
        }
    }

    private void ClickBLRecharge(GameObject go)
    {
        if (!World.socket.IsConnected())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("未连接服务器", 2f);
        }
        else
        {
            if (!World.isIosPhone)
            {
                if (Com.SDK.SDKManager.IsNeedHideShareChannel())
                    return;
            }
            else
            {
                if (World.cfg.iosVerify)
                    return;
            }
            CloseView();
            Singleton<ShareView>.Instance.OpenView();
        }
    }

    private void ClickGLRecharge(GameObject go)
    {
        CloseView();
        Singleton<MallModel>.Instance.OpenRechargeView();
    }

    private void Close()
    {
        ClickBtnClose(null);
    }

    private void ClickBtnClose(GameObject go)
    {
        // Deleting the countdown before closing means the callback no longer updates the label or
        // refetches after closing; the Enter_Recharge_Room event also ends up here.
        TimerHeap.DelTimer(countTimerID);
        CloseView();
    }
}
