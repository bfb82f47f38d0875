/*
 * Routes mall, lucky draw, recharge, gift and membership traffic. NetListener registers a receive
 * handler per command number, and the Send methods write requests through ClothesModule_15. Each
 * handler parses its message, logs it and closes the waiting view if open. It then updates
 * MallModel, World.myInfo and the mall views according to sc_result, refreshing MallView after
 * stored values change.
 */
using Com.Data;
using Com.Game;
using Com.Net;
using System.IO;
using UnityEngine;
using DORVOZA.Common;

public class MallControl : BaseControl<MallControl>
{
    protected override void NetListener()
    {
        // The base registration runs first, then the mall commands are added.
        base.NetListener();
        NetManager.Instance.AddCmd(1509, Rece1509_MallInfoMsg);
        NetManager.Instance.AddCmd(1510, Rece1510_MallBuyClothesMsg);
        NetManager.Instance.AddCmd(1511, Rece1511_LuckyDrawMsg);
        NetManager.Instance.AddCmd(1512, Rece1512_CheckRechargeOpenMsg);
        NetManager.Instance.AddCmd(1513, Rece1513_RechargeResultMsg);
        NetManager.Instance.AddCmd(1515, Rece1515_GiveNewClothesMsg);
        NetManager.Instance.AddCmd(1516, Rece1516_RequestMemberMsg);
        NetManager.Instance.AddCmd(1517, Rece1517_BuyMemberResponseMsg);
    }

    /************************************************上行协议*************************************************************/

    /// <summary>
    /// 获得商城数据
    /// </summary>
    public void Send1509_MallInfoMsg()
    {
        // A fresh MemoryStream is used for every request, so no buffer is shared between sends.
        ClothesModule_15.Send_1509(new MemoryStream());
    }

    private void Rece1509_MallInfoMsg(INetData data)
    {
        MallInfoMsg_1509 msg = new MallInfoMsg_1509(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        // A result of 1 only shows a notice and leaves all stored mall data unchanged.
        if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240757), 2f);
        }
        else
        {
            // This comparison must run before newProductID is overwritten below. A changed new
            // product clears both MallView init flags, so the following UpdateView sees them as
            // not initialised.
            if(msg.sc_new_clothes != Singleton<MallModel>.Instance.newProductID)
            {
                Singleton<MallView>.Instance.isInitSnake = false;
                Singleton<MallView>.Instance.isInitFrag = false;
            }

            Singleton<MallModel>.Instance.newProductID = msg.sc_new_clothes;
            // The new product's type comes from its TMall row, so the ID must exist in that table.
            Singleton<MallModel>.Instance.newProductType = TData<TMall>.GetData((int)msg.sc_new_clothes).type;
            World.myInfo.goldLeaves = msg.sc_gold_leaf;
            World.myInfo.skinFragment = msg.sc_clothes_frag;
            // The owned clothes list is replaced whole, not merged.
            Singleton<MallModel>.Instance.clothes = msg.sc_clothes;

            Singleton<MallView>.Instance.UpdateView();
        }
    }

    /// <summary>
    ///购买服装
    /// </summary>
    /// <param name="clothID">Clot identifier.</param>
    /// <param name="type">Type. 货币类型，1：左叶商城Id，2左叶非商城Id，3蜗钻，4礼券， 5惊喜箱碎片</param>
    public void Send1510_MallBuyClothesMsg(uint clothID, byte type)
    {
        ClothesModule_15.Send_1510(new MemoryStream(), clothID, type);
    }

    private void Rece1510_MallBuyClothesMsg(INetData data)
    {
        MallBuyClothesMsg_1510 msg = new MallBuyClothesMsg_1510(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        if (msg.sc_result == 0)
        {
            // On success the clothes ID is appended to the owned list. Fragments are deducted here
            // only when currency_type is 1, using the price table rather than a value from the
            // message.
            Singleton<MallModel>.Instance.clothes.Add(msg.clothes_id);
            if (msg.currency_type == 1) World.myInfo.skinFragment -= TMall.GetCostFragByID(msg.clothes_id);
            Singleton<MallView>.Instance.UpdateView();

            TMall mall = TData<TMall>.GetData((int)msg.clothes_id);
            //切换皮肤
            if(mall.type == 2) Singleton<ChestModel>.Instance.AddSpeedFxAndUse(mall.id);
            else if(mall.type == 3) Singleton<ChestModel>.Instance.AddLightAndUse(mall.id);
            else if(mall.type == 5) Singleton<ChestModel>.Instance.AddWingsAndUse(mall.id);
        }
        else if (msg.sc_result == 2) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240759), 2f);
        else Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240760), 2f);
    }

    /// <summary>
    ///转盘抽奖
    /// </summary>
    /// <param name="boxID">Box identifier. 转盘ID，对应data_clothes_csv</param>
    public void Send1511_LuckyDrawMsg(uint boxID)
    {
        ClothesModule_15.Send_1511(new MemoryStream(), boxID);
    }

    private void Rece1511_LuckyDrawMsg(INetData data)
    {
        LuckyDrawMsg_1511 msg = new LuckyDrawMsg_1511(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        uint type = Singleton<MallModel>.Instance.mallChest;

        if (msg.sc_result == 0)
        {
            // sc_type 1 means sc_num is a clothes ID, which is added and equipped as for a
            // purchase. Any other sc_type treats sc_num as a number of fragments to add.
            if (msg.sc_type == 1)
            {
                Singleton<MallModel>.Instance.clothes.Add(msg.sc_num);
                TMall mall = TData<TMall>.GetData((int)msg.sc_num);

                //切换皮肤
                if (mall.type == 2) Singleton<ChestModel>.Instance.AddSpeedFxAndUse(mall.id);
                else if (mall.type == 3) Singleton<ChestModel>.Instance.AddLightAndUse(mall.id);
                else if (mall.type == 5) Singleton<ChestModel>.Instance.AddWingsAndUse(mall.id);
            }
            else
            {
                World.myInfo.skinFragment += msg.sc_num;
            }

            Singleton<MallView>.Instance.UpdateView();
            // After the refresh, the chest light effect is turned off and the open effect on. The
            // result view follows after a 500 delay passed to TimerHeap.
            Singleton<MallView>.Instance.UpdateChestLightFx(false);
            Singleton<MallView>.Instance.UpdateChestOpenFx(true);

            TimerHeap.AddTimer(500, 0, () =>
            {
                // The lambda captures msg, so the delayed view shows this draw's type and number.
                Singleton<MallView>.Instance.ShowConfirmView(msg.sc_type, msg.sc_num);
            });
        }
        else if (msg.sc_result == 2) Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240764), 2f);
        else Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240765), 2f);
    }

    /// <summary>
    ///充值前的准备 初始化充值信息
    /// </summary>
    /// <param name="type">Type.关闭 0，金额 1，蜗钻 2</param>
    public void Send1512_CheckRechargeOpenMsg(sbyte type)
    {
        ClothesModule_15.Send_1512(new MemoryStream(), type);
    }

    private void Rece1512_CheckRechargeOpenMsg(INetData data)
    {
        CheckRechargeOpenMsg_1512 msg = new CheckRechargeOpenMsg_1512(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        // The mall counts as open only on result 0.
        Singleton<MallModel>.Instance.isOpenMall = msg.sc_result == 0;

        // Result 1 closes the mall view. Result 2 goes on to Recharge only when recharge_type is 1
        // and otherwise shows a notice. Result 0 and every other value call Recharge with the
        // received type.
        if (msg.sc_result == 1)
        {
            Singleton<MallView>.Instance.CloseView();
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240806), 2f);
        }
        else if (msg.sc_result == 2)
        {
            if(msg.recharge_type == 1) Singleton<MallModel>.Instance.Recharge(msg.recharge_type);
            else Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240965), 2f);
        }
        else Singleton<MallModel>.Instance.Recharge(msg.recharge_type);
    }

    /************************************************下行协议*************************************************************/

    private void Rece1513_RechargeResultMsg(INetData data)
    {
        RechargeResultMsg_1513 msg = new RechargeResultMsg_1513(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        if (msg.sc_result == 0)
        {
            // recharge_amount is passed into the success language text.
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240808, msg.recharge_amount), 2f);
        }
        else
        {
            //提示充值失败 尝试联系客服
            Singleton<ConfirmView>.Instance.ShowSure(240807, ConfirmBtnType.Sure, null, true);
        } 

        // The balance is overwritten with cur_amount whatever the result, so a failed recharge
        // also resyncs the gold leaves.
        World.myInfo.goldLeaves = msg.cur_amount;
        Singleton<MallView>.Instance.UpdateView();
    }

    /// <summary>
    ///赠送新服装
    /// </summary>
    /// <param name="pid">Pid角色ID</param>
    /// <param name="text">Text.赠送留言</param>
    public void Send1515_GiveNewClothesMsg(ulong pid, string text)
    {
        ClothesModule_15.Send_1515(new MemoryStream(), pid, text);
    }

    private void Rece1515_GiveNewClothesMsg(INetData data)
    {
        // Result 1 opens the recharge prompt, so it is read as not enough currency.
        GiveNewClothesMsg_1515 msg = new GiveNewClothesMsg_1515(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        // Only success closes the gift view; result 2 and the other results show notices and leave
        // it open.
        if (msg.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240936), 2f);
            Singleton<MallGiftView>.Instance.CloseView(0);
        }
        else if(msg.sc_result == 1)
        {
            Singleton<MallModel>.Instance.OpenRechargeConfirmView();
        }
        else if (msg.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240937), 2f);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240938), 2f);
        }
    }

    /// <summary>
    ///请求会员信息
    /// </summary>
    public void Send1516_RequestMemberMsg()
    {
        ClothesModule_15.Send_1516(new MemoryStream());
    }

    private void Rece1516_RequestMemberMsg(INetData data)
    {
        RequestMemberMsg_1516 msg = new RequestMemberMsg_1516(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        World.myInfo.VIPId = msg.sc_member_id;
        World.myInfo.VIPType = msg.sc_member_type;
        // The VIP level is not in the message; it is derived from the experience through
        // TVIPLevel.GetLevelByExp.
        World.myInfo.VIPLevel = TVIPLevel.GetLevelByExp(msg.sc_member_exp);
        Singleton<MallModel>.Instance.VIPExp = msg.sc_member_exp;
        // End and chest ticks are stored as received in MallModel.
        Singleton<MallModel>.Instance.VIPEndTick = msg.sc_end_tick;
        Singleton<MallModel>.Instance.VIPChestTick = msg.sc_chest_tick;

        Singleton<MallView>.Instance.UpdateVipView();
    }

    /// <summary>
    ///购买参赛资格和会员返回
    /// </summary>
    private void Rece1517_BuyMemberResponseMsg(INetData data)
    {
        BuyMemberResponseMsg_1517 msg = new BuyMemberResponseMsg_1517(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();

        // Result 1 only shows a notice, and any other result is handled as a completed purchase.
        if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240962), 2f);
        }
        else
        {
            // An open mall view is given the message to show what was bought; otherwise
            // MallModel.GetVIPInfo is called instead.
            if (Singleton<MallView>.Instance.isOpened) Singleton<MallView>.Instance.UpdateBoughtView(msg);
            else Singleton<MallModel>.Instance.GetVIPInfo();
        }
    }
}
