/*
 * Bridges the mystery shop model and the network. The model opens the waiting view and then calls
 * a Send method. The handlers registered in NetListener parse each reply, close that waiting view,
 * and then either update MysteryShopModel and MysteryShopView or show a notice. After a buy reply,
 * several result codes loop back into GetMysteryShopInfo, so the shop list is fetched again after
 * the purchase attempt.
 */
using System.IO;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

/// <summary>
/// 神秘商店实际操控类
/// </summary>
public class MysteryShopControl : BaseControl<MysteryShopControl> {
    /// <summary>
    /// Calls the base listener first, then maps each command code to its reply handler; 0x05EE and
    /// 0x05EF are 1518 and 1519 in decimal, matching the handler names.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(0x05EE, Rece1518_MysteriousShopMsg);
        NetManager.Instance.AddCmd(0x05EF, Rece1519_MysteriousBuyMsg);
    }

    #region 获取神秘商店[1518] 我要获取神秘商店信息

    /// <summary>
    /// 发送1518_我要获取神秘商店信息
    /// </summary>
    public void Send1518_MysteriousShopMsg()
    {
        // A fresh stream is handed to ClothesModule_15.Send_1518, which gets no other argument
        // from this method.
        MemoryStream ms = new MemoryStream();
        ClothesModule_15.Send_1518(ms);
    }

    /// <summary>
    /// 收到神秘商店信息
    /// </summary>
    private void Rece1518_MysteriousShopMsg(INetData data)
    {
        MysteriousShopMsg_1518 msg = new MysteriousShopMsg_1518(data);
        OutLog.Debug(null, msg.ToString());

        // Every reply closes the waiting view that MysteryShopModel opened before sending,
        // whatever the result code.
        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        // Result 0 replaces the model's round list and current round with the reply's, then opens
        // the view or refreshes it if it is already open. Result 1 and any other value only show
        // different notices and leave the model untouched.
        if (msg.sc_result == 0)
        {
            Singleton<MysteryShopModel>.Instance.mysterious = msg.sc_mysterious;
            Singleton<MysteryShopModel>.Instance.curRound = msg.sc_current_round;

            if (!Singleton<MysteryShopView>.Instance.isOpened)
                Singleton<MysteryShopView>.Instance.OpenView();
            else
                Singleton<MysteryShopView>.Instance.UpdateView();
        }
        else if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241017), 2f);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241018), 2f);
        }
    }

    #endregion

    #region 购买神秘商品[1519] 我要购买神秘商城商品
    /// <summary>
    /// 发送1519_我要购买神秘商城商品
    /// </summary>
    public void Send1519_MysteriousBuyMsg(byte round, uint productID)
    {
        MemoryStream ms = new MemoryStream();
        ClothesModule_15.Send_1519(ms, round, productID);
    }

    /// <summary>
    /// 收到神秘商店购买结果
    /// </summary>
    private void Rece1519_MysteriousBuyMsg(INetData data)
    {
        MysteriousBuyMsg_1519 msg = new MysteriousBuyMsg_1519(data);
        OutLog.Debug(null, msg.ToString());

        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        // Each result code maps to its own notice. Code 6 reuses the text of fetch result 1 and
        // also closes the shop view, and unknown codes fall back to the generic text used for
        // fetch failures.
        switch (msg.sc_result)
        {
            case 0:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241019), 2f);
                break;
            case 1:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241020), 2f);
                break;
            case 2:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241021), 2f);
                break;
            case 3:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241022), 2f);
                break;
            case 4:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241023), 2f);
                break;
            case 5:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241024), 2f);
                break;
            case 6:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241017), 2f);
                Singleton<MysteryShopView>.Instance.CloseView();
                break;
            default:
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241018), 2f);
                break;
        }              

        // Codes 0, 1, 2, 3 and 5 trigger a fresh 1518 fetch, which reopens the waiting view. Codes
        // 4, 6 and unknown codes do not, so after code 6 the shop stays closed.
        switch (msg.sc_result)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 5:
                Singleton<MysteryShopModel>.Instance.GetMysteryShopInfo();
                break;
        }
    }

    #endregion
}
