/*
 * Handles the flower commands 2700 to 2704. Each Send method passes its arguments and a new
 * MemoryStream to FlowerModule_27. Each matching receive handler closes WaitingView if it is open,
 * parses the reply and pushes the results into PlantModel, PlantView or NotifyView. NetListener
 * must have run for any reply to reach these handlers. A successful creation opens the viewer's
 * own plant view, a state reply replaces the model's flower fields, a successful watering clears
 * the need-water flag, a garland list replaces the model's dictionary, and a garland operation
 * updates a single garland.
 */
using System.Collections.Generic;
using System.IO;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;
public class PlantControl : BaseControl<PlantControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(2700, Rece2700_CreateFlowerMsg);
        NetManager.Instance.AddCmd(2701, Rece2701_RequestFlowerStateMsg);
        NetManager.Instance.AddCmd(2702, Rece2702_WaterFlowerMsg);
        NetManager.Instance.AddCmd(2703, Rece2703_RequestHeadBorderMsg);
        NetManager.Instance.AddCmd(2704, Rece2704_HandlerHeadBorderMsg);
    }

    #region [2700 CreateFlower Begin]
    public void Send2700_CreateFlowerMsg(byte potType,byte flowerType)
    {
        FlowerModule_27.Send_2700(new MemoryStream(), potType, flowerType);
    }
    private void Rece2700_CreateFlowerMsg(INetData data)
    {
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        CreateFlowerMsg_2700 msg = new CreateFlowerMsg_2700(data);
        // Only result 0 opens the view; any other result only closes the waiting view.
        if(msg.sc_result == 0)
        {
            Singleton<PlantModel>.Instance.OpenPlantView(World.pid);
        }
    }
    #endregion
    #region [2701购请求花卉状态信息 Begin]
    public void Send2701_RequestFlowerStateMsg(ulong pid)
    {
        FlowerModule_27.Send_2701(new MemoryStream(), pid);
    }
    private void Rece2701_RequestFlowerStateMsg(INetData data)
    {
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        RequestFlowerStateMsg_2701 msg = new RequestFlowerStateMsg_2701(data);
        // The empty-greenhouse toast appears only when the state is 0 and the greenhouse belongs
        // to someone else; the viewer's own empty greenhouse shows no toast.
        if(msg.sc_state == 0 && msg.pid != World.pid)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("这间温室是空的!", 2);
        // hasFlower is true only for sc_state 1, while the flower, tick and pid are overwritten
        // whatever the state.
        Singleton<PlantModel>.Instance.hasFlower = msg.sc_state == 1;
        Singleton<PlantModel>.Instance.lastFlowerTick = msg.sc_last_req_tick;
        Singleton<PlantModel>.Instance.pid = msg.pid;
        Singleton<PlantModel>.Instance.flower = new PlantData(msg.sc_flower);
        Singleton<PlantView>.Instance.UpdateView();
    }
    #endregion
    #region [2702浇水 Begin]
    public void Send2702_WaterFlowerMsg(ulong fid)
    {
        FlowerModule_27.Send_2702(new MemoryStream(), fid);
    }
    private void Rece2702_WaterFlowerMsg(INetData data)
    {
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        WaterFlowerMsg_2702 msg = new WaterFlowerMsg_2702(data);
        if(msg.sc_result == 0)
        {
            // The model flag is cleared before the view refresh, so UpdateWater sees the watered
            // state.
            Singleton<PlantModel>.Instance.flower.isNeedWater = false;
            Singleton<PlantView>.Instance.UpdateWater(true);
        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("浇水失败", 2);
    }
    #endregion
    #region [2703请求请求头花卉信息 Begin]
    public void Send2703_RequestHeadBorderMsg(ulong pid)
    {
        FlowerModule_27.Send_2703(new MemoryStream(), pid);
    }
    private void Rece2703_RequestHeadBorderMsg(INetData data)
    {
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        RequestHeadBorderMsg_2703 msg = new RequestHeadBorderMsg_2703(data);
        OutLog.Debug(null, msg.ToString());
        // A new dictionary keyed by head_border replaces the model's one wholesale; Dictionary.Add
        // throws if the reply repeats a head_border.
        Dictionary<uint, GarlandData> garlands = new Dictionary<uint, GarlandData>();
        for(int i = 0,iMax=msg.sc_head_border.Count;i<iMax;i++)
        {
            garlands.Add(msg.sc_head_border[i].head_border, new GarlandData(msg.sc_head_border[i]));
        }
        Singleton<PlantModel>.Instance.garlands = garlands;
        Singleton<PlantView>.Instance.UpdateGarlandView(msg.pid);
    }
    #endregion

    #region [2704操作花环 Begin]
    public void Send2704_HandlerHeadBorderMsg(byte op, uint garland)
    {
        FlowerModule_27.Send_2704(new MemoryStream(), op, garland);
    }
    private void Rece2704_HandlerHeadBorderMsg(INetData data)
    {
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();
        HandlerHeadBorderMsg_2704 msg = new HandlerHeadBorderMsg_2704(data);
        OutLog.Debug(null, msg.ToString());
        // An op of 1 selects the first success or failure message, and any other op selects the
        // second.
        if(msg.sc_result == 0)
        {
            // The view receives the garland id and the op value exactly as they came in the reply.
            Singleton<PlantView>.Instance.UpdateGarlandState(msg.head_border, msg.op);
            if(msg.op == 1)
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("穿戴成功", 2);
            else
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("卸下成功", 2);
        }
        else
        {
            if(msg.op == 1)
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("穿戴失败", 2);
            else
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose("卸下失败", 2);
        }
    }
    #endregion
}
