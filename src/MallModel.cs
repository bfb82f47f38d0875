/*
 * Holds the mall's client state and starts its purchase flows: getting mall info, gifting, buying
 * skins, opening chests, checking and starting recharge, and VIP member info. Most flows first
 * check that the current product, newProductID, is within its sale window, then check the balance.
 * They show a confirm dialog, and only its sure action opens the waiting view and sends the
 * request through MallControl. The mall's model camera and the snake model are hidden while a
 * dialog covers them and are turned back on in each dialog branch. Recharge depends on
 * CheckRecharge having stored the recharge entry first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using Com.SDK;
using DORVOZA.Common;

public class MallModel : BaseModel<MallModel> {

    #region property
    /// <summary>
    /// Id of the product the mall is featuring, read by the time check, OpenChest and MallGiftView;
    /// 0 means none.
    /// </summary>
    public uint newProductID = 0;
    public int newProductType = 0;
    public uint mallChest = 1;
    public bool isOpenMall = false;
    public bool isShowNoticeMark = false;
    /// <summary>
    /// Ids of owned clothes; BuyClothes refuses to buy any id in this list.
    /// </summary>
    public List<uint> clothes = new List<uint>();

    //贵族
    public uint VIPExp = 0;
    public uint VIPEndTick = 0;
    public uint VIPChestTick = 0;

    #endregion End

    #region request_data
    /// <summary>
    /// 获取商城信息
    /// </summary>
    public void GetMallInfo() {
        // The waiting view opens before the request is sent.
        Singleton<WaitingView>.Instance.OpenView();
        Com.SDK.SDKManager.GetBindPhoneInfo();
        Singleton<MallControl>.Instance.Send1509_MallInfoMsg();
    }

    /// <summary>
    /// 赠送皮肤
    /// </summary>
    public void GiveClothes(ulong pid,string text) {
        // Outside the sale window nothing is sent, and CheckClothInTime has already closed the
        // gift view.
        if (!CheckClothInTime())
            return;

        Singleton<WaitingView>.Instance.OpenView();
        Singleton<MallControl>.Instance.Send1515_GiveNewClothesMsg(pid,text);
    }

    /// <summary>
    /// 购买皮肤
    /// </summary>
    /// <param name="clothID"></param>
    /// <param name="type">money type 1 碎片 2 金叶</param>
    public void BuyClothes(uint clothID, byte type) {
        // The steps run in order: sale window, already owned, cost by currency, balance, then
        // confirm. Each failed step returns early after restoring the model camera or showing its
        // own dialog.
        if (!CheckClothInTime()) return;

        if (clothes.Contains(clothID)) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240766));
            ShowModelCamera();
            return;
        }
        uint cost = 0;
        string str = "";

        // Type 1 is priced in fragments, and any other value is priced in gold leaves.
        // CheckEnoughCost only checks types 1 and 2, so any other type passes the balance check.
        if (type == 1) {
            cost = TMall.GetCostFragByID(clothID);
            str = string.Format(TLanguage.GetContent(240767), cost);
        }
        else {
            cost = TMall.GetCostLeafByID(clothID);
            str = string.Format(TLanguage.GetContent(240768), cost);
        }

        if (!CheckEnoughCost(cost, type)) return;

        string skinName = TPlayer.GetBodyByItemID(clothID).name;

        // The snake model is hidden under the confirm dialog, and both sure and cancel show it
        // again.
        Singleton<SnakeDetailView>.Instance.ShowSnakeModel(false);
        Singleton<ConfirmView>.Instance.ShowSureCancel(string.Format(TLanguage.GetContent(240769), str, skinName),
                        ConfirmBtnType.Sure,
                        () => {
                            Singleton<WaitingView>.Instance.OpenView();
                            ShowModelCamera();
                            Singleton<SnakeDetailView>.Instance.ShowSnakeModel(true);
                            Singleton<MallControl>.Instance.Send1510_MallBuyClothesMsg(clothID, type);
                        },
                        ConfirmBtnType.Cancel,
                        () => {
                            ShowModelCamera();
                            Singleton<SnakeDetailView>.Instance.ShowSnakeModel(true);
                        }, true);
    }

    Com.Data.TRecharge currentRecharge;

    /// <summary>
    /// 查询充值是否开放
    /// </summary>
    /// <param name="data">充值数据</param>
    /// <param name="type">查询类型 1 商城查询  2 正常查询</param>
    public void CheckRecharge(TRecharge data,sbyte type=1) {
        currentRecharge = data;
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<MallControl>.Instance.Send1512_CheckRechargeOpenMsg(type);
    }

    /// <summary>
    /// 商城充值
    /// </summary>
    public void Recharge(sbyte rechargeType)
    {
        // isOpenMall is not set here, so Recharge does nothing until other code sets it to true.
        if (!isOpenMall)
            return;

        // When the server type is neither 8 nor 9, paying is not allowed and the platform matches
        // one constant, the player gets a download prompt instead of a payment.
        if (AppStart.ServerType != 8 && AppStart.ServerType != 9 && !World.IsCanPay() && Com.SDK.SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM) {
            Singleton<ConfirmView>.Instance.ShowSureCancel(240921, ConfirmBtnType.Download, delegate {
                if (Com.SDK.SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM)
                    Application.OpenURL(TLanguage.GetContent(240923));
                else if (Com.SDK.SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399HEZI)
                    Application.OpenURL(TLanguage.GetContent(240924));
                else if (Com.SDK.SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399)
                    Application.OpenURL(TLanguage.GetContent(240923));
            }, ConfirmBtnType.Cancel, null, true,false);
        }
        else if ((Com.SDK.SDKManager.fnRawPlatformId == SDKConst.PLATFORM_4399JM|| (World.isIosPhone && !World.cfg.iosVerify)) && World.myInfo.bindPhone == "") {
            Singleton<ConfirmView>.Instance.ShowSureCancel(240803,
                              ConfirmBtnType.BindPhone, delegate {
                                  SDKManager.SDKPay(
                                        LoginModel.Instance.serverId,
                                        LoginModel.Instance.suid,
                                        LoginModel.Instance.pid,
                                        PersonCenterModule.Instance.GetRoleName(),
                                        1,
                                        currentRecharge.id,
                                        currentRecharge.name,
                                        "",
                                        1,
                                        currentRecharge.rmb,
                                        LoginModel.Instance.pid + "_" + rechargeType
                                        );
                              }, ConfirmBtnType.Cancel, null, true, false);
        }
        else {
            SDKManager.SDKPay(
                                    LoginModel.Instance.serverId,
                                    LoginModel.Instance.suid,
                                    LoginModel.Instance.pid,
                                    PersonCenterModule.Instance.GetRoleName(),
                                    1,
                                    currentRecharge.id,
                                    currentRecharge.name,
                                    currentRecharge.description,
                                    1,
                                    currentRecharge.rmb,
                                    LoginModel.Instance.pid + "_" + rechargeType
                                    );
        }
    }

    /// <summary>
    /// 打开盒子
    /// </summary>
    public void OpenChest() {
        if (!CheckClothInTime()) return;

        // The chest to open comes from the current product's TMall row.
        mallChest = (uint)TData<TMall>.GetData((int)newProductID).chest_id;
        string content = string.Format(TLanguage.GetContent(240770), TChestReward.GetCostByID(mallChest));

        // Chest cost is always checked against gold leaves (type 2).
        if (!CheckEnoughCost(TChestReward.GetCostByID(mallChest), 2)) return;

        Singleton<ConfirmView>.Instance.ShowSureCancel(string.Format(TLanguage.GetContent(240782), content),
                            ConfirmBtnType.Sure, () => {
            Singleton<WaitingView>.Instance.OpenView();
            ShowModelCamera();
            Singleton<MallControl>.Instance.Send1511_LuckyDrawMsg(mallChest);
        },
                            ConfirmBtnType.Cancel, ShowModelCamera, true, true);
    }
    #endregion End

    #region function

    /// <summary>
    /// 检查时效性
    /// </summary>
    bool CheckClothInTime() {
        // Treats World.serverTick as milliseconds and adds it, in seconds, to defaulTime to get
        // the current time. For example, an open time 100 s after defaulTime with serverTick
        // 150000 gives 100 - 150 = -50, so the sale is open. Closed means the end time has also
        // passed.
        DateTime nowTime = Singleton<PromotionModel>.Instance.defaulTime;
        DateTime openTime = TMall.GetStartTimeByID(newProductID);
        DateTime closeTime = TMall.GetEndTimeByID(newProductID);
        bool isOpen = (openTime - nowTime).TotalSeconds - (World.serverTick / 1000) < 0;
        bool isClose = (closeTime - nowTime).TotalSeconds - (World.serverTick / 1000) < 0;
        bool isBetween = isOpen && !isClose;
        if (!isBetween) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240771));
            // When the sale window is over, the gift view closes, the mall view resets and the
            // model camera comes back on.
            Singleton<MallGiftView>.Instance.CloseView(0);
            Singleton<MallView>.Instance.ResetView();
        }
        if (!isBetween)
            ShowModelCamera();
        
        return isBetween;
    }

    /// <summary>
    /// 检查余额是否充足
    /// </summary>
    /// <param name="cost"></param>
    /// <param name="type">类型 1 碎片 2 金叶</param>
    /// <returns></returns>
    bool CheckEnoughCost(uint cost, int type) {
        // Too few fragments only shows a notice. Too few gold leaves offers a sure button that
        // opens the recharge view. Either way the model camera and snake model come back when the
        // dialog is answered.
        if (type == 1 && cost > World.myInfo.skinFragment) {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<SnakeDetailView>.Instance.ShowSnakeModel(false);
            Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240772),
                          ConfirmBtnType.Sure, () => {
                              Singleton<MallView>.Instance.SetModelCamera(true);
                              Singleton<SnakeDetailView>.Instance.ShowSnakeModel(true);
                          }, true);
            return false;
        }
        else if (type == 2 && cost > World.myInfo.goldLeaves) {
            Singleton<MallView>.Instance.SetModelCamera(false);
            Singleton<SnakeDetailView>.Instance.ShowSnakeModel(false);
            Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240773),
                  ConfirmBtnType.Sure,
                  () => {
                      Singleton<MallView>.Instance.SetModelCamera(true);
                      Singleton<SnakeDetailView>.Instance.ShowSnakeModel(true);
                      Singleton<MallView>.Instance.SetRechargeView();
                  }, ConfirmBtnType.Cancel,
                  () => {
                      Singleton<MallView>.Instance.SetModelCamera(true);
                      Singleton<SnakeDetailView>.Instance.ShowSnakeModel(true);
                  }, true);
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// 打开充值确认界面
    /// </summary>
    public void OpenRechargeConfirmView(Action act = null) {

        // If World.IsOpenMall is false, only a notice is shown. Otherwise, the sure button fires
        // Enter_Recharge_Room, opens the recharge view and then runs the optional callback.
        if (!World.IsOpenMall()) {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240931);
            return;
        }

        Singleton<ConfirmView>.Instance.ShowSureCancel(240773, ConfirmBtnType.Sure, () => {
            EventDispatcher.TriggerEvent(GameEvent.Enter_Recharge_Room);
            OpenRechargeView();
            if (act != null)
                act();
        }, ConfirmBtnType.Cancel);
    }

    /// <summary>
    /// 打开充值界面
    /// </summary>
    public void OpenRechargeView()
    {
        if (!World.IsOpenMall())
            return;

        // Switches to the recharge tab in the open callback, after MallView has opened.
        Singleton<MallView>.Instance.OpenView(0, () => {
            Singleton<MallView>.Instance.SetRechargeView();
        });
    }

    void ShowModelCamera() { Singleton<MallView>.Instance.SetModelCamera(true); }

    #endregion End

    #region 贵族信息
    /// <summary>
    /// 获取贵族信息
    /// </summary>
    public void GetVIPInfo()
    {
        Singleton<MallControl>.Instance.Send1516_RequestMemberMsg();
    }

    public string GetTimeStrByTick(uint tick)
    {
        System.DateTime timeStamp = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Adding seven zeros to the decimal text multiplies by 10,000,000, which turns seconds
        // into 100 ns TimeSpan ticks. For example, 86400 becomes one day after the local-time
        // epoch, and the date is formatted as year/month/day without zero padding.
        long longtick = long.Parse(tick.ToString() + "0000000");
        TimeSpan toNow = new TimeSpan(longtick);
        DateTime targetDt = timeStamp.Add(toNow);
        return targetDt.Year + "/" + targetDt.Month + "/" + targetDt.Day;
    }

    /// <summary>
    /// 剩余时间换算
    /// </summary>
    /// <param name="tick"></param>
    /// <returns></returns>
    public string GetRemainHour(uint tick)
    {
        // Ticks above int.MaxValue turn negative in this cast and return an empty string.
        int remainSec = (int)tick;
        if (remainSec <= 0)
            return "";

        string dayStr = "";
        // Seconds become whole days and leftover hours, and minutes are dropped. For example,
        // 90000 gives "1天1小时", 3600 gives "1小时" and 3599 gives an empty string.
        int day = remainSec / 86400;
        int hour = (remainSec % 86400) / 3600;
        if (day > 0)
            dayStr += day + "天";
        if (hour > 0)
            dayStr += hour + "小时";
        return dayStr;
    }

    #endregion End
}
