/*
 * Network layer for the decoration feature. It registers handlers for commands 3300 to 3305 and
 * offers request methods that build payloads and send them through DecorationModule_33. Every
 * request method opens the waiting view. The 3301 to 3304 handlers close it after updating
 * DecorationModel and showing a notice. ComposeFormula stores the requested formula id in
 * formulaTmp, which the 3303 handler reads on success. A successful 3304 reply with a non-zero
 * op_flag chains straight into a new compose request.
 */
using System.Collections.Generic;
using System.IO;
using Com.Net;
using DORVOZA.Common;
/// <summary>
/// 装备部分（编辑器）控制代码
/// </summary>
public class DecorationControl : BaseControl<DecorationControl>
{

    protected override void NetListener()
    {
        base.NetListener();
        // Each command number maps to exactly one handler below.
        NetManager.Instance.AddCmd(3300, Cmd3300_RequestDecoration);
        NetManager.Instance.AddCmd(3301, Cmd3301_SellMaterialsResp);
        NetManager.Instance.AddCmd(3302, Cmd3302_BuyMaterialsResp);
        NetManager.Instance.AddCmd(3303, Cmd3303_ComposeFormulaResp);
        NetManager.Instance.AddCmd(3304, Cmd3304_GetBackMaterialsResp);
        NetManager.Instance.AddCmd(3305, Cmd3305_UpdateMaterialsResp);
    }

    /// <summary>
    /// 1.5.1．请求装饰信息
    /// </summary>
    void Cmd3300_RequestDecoration(INetData data)
    {
        var resp = new RequestDecorationMsg_3300(data);
        OutLog.Debug(this, resp.ToString());
        Singleton<DecorationModel>.Instance.DecorationInfoHandle(resp);
    }

    /// <summary>
    /// 1.5.2．出售装饰道具（材料）响应
    /// </summary>
    void Cmd3301_SellMaterialsResp(INetData data)
    {
        var resp = new SellItemsMsg_3301(data);
        OutLog.Debug(this, resp.ToString());
        // The gain is taken from World.myInfo.stone before the model is given the new total. For
        // example, 500 before and 650 in the reply gives 150.
        uint addStone = resp.sc_cur_stone - World.myInfo.stone;
        // The stone total is applied whatever sc_result says.
        Singleton<DecorationModel>.Instance.UpdateStone(resp.sc_cur_stone);
        if (resp.sc_result == 0)
        {
            Singleton<DecorationModel>.Instance.UpdateBuyAndSellView();
            // isSellOne picks the message. A single-item sale names curbuyAndSellItem, otherwise
            // the total stone gained is shown.
            if (Singleton<DecorationModel>.Instance.isSellOne)
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240888,Com.Data.TItems.GetNameByID(Singleton<DecorationModel>.Instance.curbuyAndSellItem)), 2);
            else
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240889, addStone), 2);
        }
        else if (resp.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240435, 2);
        
        // For results other than 0 and 1, no notice is shown, but the waiting view still closes.
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 1.5.3．购买装饰道具（材料）响应
    /// </summary>
    void Cmd3302_BuyMaterialsResp(INetData data)
    {
        var resp = new BuyItemsMsg_3302(data);
        OutLog.Debug(this, resp.ToString());
        // As with selling, the stone total is updated before the result is checked. Any non-zero
        // result shows entry 240866.
        Singleton<DecorationModel>.Instance.UpdateStone(resp.sc_cur_stone);
        if (resp.sc_result == 0)
        {
            Singleton<DecorationModel>.Instance.UpdateBuyAndSellView();
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240887, Com.Data.TItems.GetNameByID(Singleton<DecorationModel>.Instance.curbuyAndSellItem)), 2);
        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240866), 2);
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 1.5.4．合成装饰道具（材料）响应
    /// </summary>
    void Cmd3303_ComposeFormulaResp(INetData data)
    {

        var resp = new CompoundMsg_3303(data);
        OutLog.Debug(this, resp.ToString());
        if (resp.sc_result == 0)
        {
            // The id comes from formulaTmp, set by the most recent ComposeFormula call. A second
            // compose request sent before this reply would overwrite it.
            Singleton<DecorationModel>.Instance.ComposeFormulaHandle(formulaTmp);
        }
        else if (resp.sc_result == 2)//好吧，他表示失败
        {
            // Result 2 and every other non-zero result both play the failure effect and differ
            // only in message text.
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240853), 2);
            Singleton<DecorationView>.Instance.ShowFailFx();
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240867), 2);
            Singleton<DecorationView>.Instance.ShowFailFx();
        }
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 1.5.5．还可材料合成设计图响应
    /// </summary>
    void Cmd3304_GetBackMaterialsResp(INetData data)
    {
        var resp = new GetBackMsg_3304(data);
        OutLog.Debug(this, resp.ToString());
        if (resp.sc_result == 0)
        {
            // With op_flag 0 the model's GetBackMaterialsHandle runs. Any other op_flag value is
            // passed on as the formula id of a new compose request.
            if (resp.op_flag == 0)
                Singleton<DecorationModel>.Instance.GetBackMaterialsHandle();
            else
                ComposeFormula((int)resp.op_flag);
        }
        else if (resp.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240874), 2);
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(240868), 2);
        Singleton<WaitingView>.Instance.CloseView(); ;
    }
    /// <summary>
    /// 1.5.6．改变物品数量通知物品
    /// </summary>
    void Cmd3305_UpdateMaterialsResp(INetData data)
    {
        var resp = new RefreshItemsMsg_3305(data);
        OutLog.Debug(this, resp.ToString());
        // The changed item list goes straight to the model, and no waiting view is opened or
        // closed for this command.
        Singleton<DecorationModel>.Instance.UpdateMaterialsBagData(resp.sc_items);
    }

    /// <summary>
    /// 1.5.1．请求装饰信息
    /// </summary>
    public void GetDecorationInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        Com.Net.DecorationModule_33.Send_3300(ms);
    }

    /// <summary>
    /// 1.5.2．出售装饰道具（材料）请求
    /// </summary>
    /// <param name="items"></param>
    public void SellMaterials(Dictionary<int, int> items)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        List<PItemInfo> materials = new List<PItemInfo>();
        // Each dictionary entry becomes one PItemInfo with key as item id and value as count, both
        // cast to uint. For example, {1201: 3} becomes item_id 1201, num 3. An empty dictionary
        // sends an empty list.
        foreach (KeyValuePair<int, int> kvp in items)
        {
            PItemInfo item = new PItemInfo();
            item.item_id = (uint)kvp.Key;
            item.num = (uint)kvp.Value;
            materials.Add(item);
        }
        Com.Net.DecorationModule_33.Send_3301(ms, materials);
    }
    /// <summary>
    /// 1.5.3．购买装饰道具（材料）请求
    /// </summary>
    /// <param name="itemId">材料物品Id</param>
    /// <param name="num">数量</param>
    public void BuyMaterials(int itemId, int num = 1)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        List<PItemInfo> materials = new List<PItemInfo>();
        PItemInfo item = new PItemInfo();
        item.item_id = (uint)itemId;
        item.num = (uint)num;
        materials.Add(item);
        Com.Net.DecorationModule_33.Send_3302(ms, materials);
    }

    /// <summary>
    /// Holds the formula id of the latest compose request until its 3303 reply. Only
    /// Cmd3303_ComposeFormulaResp reads it.
    /// </summary>
    int formulaTmp = 0;
    /// <summary>
    /// 1.5.4．合成装饰道具（材料）请求
    /// </summary>
    /// <param name="formula">想要合成的装饰图id</param>
    public void ComposeFormula(int formula)
    {

        Singleton<WaitingView>.Instance.OpenView();
        formulaTmp = formula;//要合成的材料
        MemoryStream ms = new MemoryStream();
        Com.Net.DecorationModule_33.Send_3303(ms, (uint)formula);
    }
    /// <summary>
    /// 1.5.5．还可材料合成设计图请求
    /// </summary>
    /// <param name="formula"> 要合成的装饰图</param>
    /// <param name="useFormula">是否要使用装饰图</param>
    public void GetBackMaterials(int formula, int useFormula = 0)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        // useFormula is sent before formula, the reverse of this method's parameter order.
        Com.Net.DecorationModule_33.Send_3304(ms, (uint)useFormula, (uint)formula);
    }
}
