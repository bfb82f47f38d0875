/*
 * Links the stamp feature's server messages to the client's model, views and scene. NetListener
 * binds each command number to a receive handler. Each public Send method passes a fresh stream
 * and its arguments to StampModule_25, and any reply arrives later in the handler with the same
 * number. Handlers parse and log the payload, then do one or more of these: replace or merge state
 * in the StampModel singleton, refresh StampView or StampExcView, add or remove EntityStamp
 * objects through SceneManager, or show a timed notice. Handlers for requests that show
 * WaitingView close it first when it is open.
 */
using Com.Core;
using Com.Data;
using Com.Net;
using System.Collections.Generic;
using System.IO;
using DORVOZA.Common;
using Com.Game.Behavior.Model;
using Com.Game.Behavior.View;

public class StampControl : BaseControl<StampControl>
{

    /// <summary>
    /// Runs the base registration first, then binds each stamp command number to its handler so the
    /// network layer routes those messages here.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(2500, Rece2500_GetStampList);
        NetManager.Instance.AddCmd(2501, Rece2501_StampCountChanged);
        NetManager.Instance.AddCmd(2502, Rece2502_StampGained);
        NetManager.Instance.AddCmd(2503, Rece2503_StampGiving);
        NetManager.Instance.AddCmd(2504, Rece2504_PersonStampReflesh);
        NetManager.Instance.AddCmd(2505, Rece2505_ServerStampReflash);
        NetManager.Instance.AddCmd(2507, Rece2507_ServerStampDisp);
        NetManager.Instance.AddCmd(2508, Rece2508_CollideStamp);
        NetManager.Instance.AddCmd(2509, Rece2509_PlayerCollisionNewStampMsg);
        NetManager.Instance.AddCmd(2513, Rece2513_StampExchangeInfoMsg);
        NetManager.Instance.AddCmd(2514, Rece2514_StampExchangeMsg);
    }

    #region 请求玩家印章数据
    /// <summary>
    /// 请求玩家印章数据
    /// </summary>
    public void Send2500_GetStampList()
    {
        StampModule_25.Send_2500(new MemoryStream());
    }

    /// <summary>
    /// 收到玩家印章数据
    /// </summary>
    private void Rece2500_GetStampList(INetData data)
    {
        PlayerRequestMyStampsMsg_2500 msg = new PlayerRequestMyStampsMsg_2500(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        int count = msg.sc_stamps.Count;
        // Builds a new stamp table instead of merging, so stamps missing from this reply drop out
        // of the model. A stamp is flagged new when its id also appears in sc_new_stamps.
        // Dictionary.Add throws if the reply lists the same id twice.
        var stampDic = new Dictionary<uint, StampData>();
        var list = msg.sc_stamps;
        var newlist = msg.sc_new_stamps;
        StampData tData;
        for (int i = 0; i < count; i++)
        {
            tData = new StampData(list[i]);
            tData.isNew = newlist.Contains(tData.id);
            stampDic.Add(tData.id, tData);
        }
        // The model is replaced before UpdateView so the view reads the new table.
        Singleton<StampModel>.Instance.stamps = stampDic;
        Singleton<StampView>.Instance.UpdateView();
    }
    #endregion

    #region 玩家印章数量变化
    /// <summary>
    /// 玩家印章数量变化，更新玩家印章数据
    /// </summary>
    private void Rece2501_StampCountChanged(INetData data)
    {
        AlterPlayerStampsChangeMsg_2501 msg = new AlterPlayerStampsChangeMsg_2501(data);
        OutLog.Debug(null, msg.ToString());
        Singleton<StampModel>.Instance.ChangeStamp(msg.sc_stamp_id, msg.sc_stamp_cnt);
    }
    #endregion

    #region 玩家获得印章
    /// <summary>
    /// 请求获得印章刷新
    /// </summary>
    public void Send2502_StampGained()
    {
        StampModule_25.Send_2502(new MemoryStream());
    }

    /// <summary>
    /// 玩家获得印章
    /// </summary>
    private void Rece2502_StampGained(INetData data)
    {
        AlterPlayerGainStampsMsg_2502 msg = new AlterPlayerGainStampsMsg_2502(data);
        OutLog.Debug(null, msg.ToString());
        StampGainData tData;
        List<PGainStampInfo> list = msg.sc_gain_stamps;
        Dictionary<uint, StampGainData> dic = Singleton<StampModel>.Instance.gainStamps;
        for (int i = 0; i < list.Count; i++)//玩法模块发送过来的印章刷新列表
        {
            tData = new StampGainData(list[i]);
            uint tid = tData.stampID;
            // Merges into the model's pending-gain table. An id already present gains one count
            // per incoming entry and takes the newest content. A new id keeps the count it arrived
            // with. Example: the table holds id 7 with count 1 and the reply lists id 7 twice, so
            // the count ends at 3 with the second entry's content.
            if (dic.ContainsKey(tData.stampID))
            {
                dic[tid].count += 1;
                dic[tid].content = tData.content;
            }
            else
            {
                dic.Add(tid, tData);
            }
        }
        Singleton<StampModel>.Instance.gainStamps = dic;

        //计算印章总数
        int totalCount = 0;
        // Sums counts over all pending ids and broadcasts the total with Receive_New_Stamp; ids 7
        // with count 3 and 9 with count 1 give 4.
        foreach (var stampItem in dic)
        {
            totalCount += (int)stampItem.Value.count;
        }
        EventDispatcher.TriggerEvent<int>(GameEvent.Receive_New_Stamp, totalCount);
    }
    #endregion

    #region 赠送印章
    /// <summary>
    /// 赠送印章
    /// </summary>
    public void Send2503_StampGiving(ulong pid, uint stampID, uint count, string content)
    {
        StampModule_25.Send_2503(new MemoryStream(), pid, stampID, count, content);
    }

    /// <summary>
    /// 赠送印章返回
    /// </summary>
    private void Rece2503_StampGiving(INetData data)
    {
        PlayerGivingStampMsg_2503 msg = new PlayerGivingStampMsg_2503(data);
        OutLog.Debug(null, msg.ToString());
        // Results 0 through -4 each pick their own language entry for a two-second notice; any
        // other result shows nothing.
        if (msg.sc_result == 0)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240645), 2f);
        else if (msg.sc_result == -1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240646), 2f);
        else if (msg.sc_result == -2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240647), 2f);
        else if (msg.sc_result == -3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240648), 2f);
        else if (msg.sc_result == -4)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240649), 2f);
    }
    #endregion

    #region 玩法显示
    /// <summary>
    /// 人物印章刷新
    /// 当包裹中的印章在玩法进行显示时，进行创建刷新
    /// </summary>
    private void Rece2504_PersonStampReflesh(INetData data)
    {
        PersonStampReflashMsg_2504 _Msg = new PersonStampReflashMsg_2504(data);
        OutLog.Debug(null, _Msg.ToString());

        // The stamp id fills both the entity id and its config id, and no position is set here,
        // unlike in 2505.
        EntityStamp _MySelf = new EntityStamp();
        _MySelf.id = _Msg.sc_stamp_id;
        _MySelf.cfgId = (int)_Msg.sc_stamp_id;

        SceneManager.Instance.EntityAdd(_MySelf);
    }

    /// <summary>
    /// A stamp the server shows on the map at its place (hundredths, as every other position) and
    /// moves itself, until it leaves with 2507.
    /// </summary>
    private void Rece2505_ServerStampReflash(INetData data)
    {
        ServerStampReflashMsg_2505 msg = new ServerStampReflashMsg_2505(data);
        OutLog.Debug(null, msg.ToString());
        // Positions arrive as integers and are divided by 100, so an sc_show_x of 1250 becomes
        // 12.5. isServerCtl marks the entity as one the server moves.
        SceneManager.Instance.EntityAdd(new EntityStamp { id = msg.sc_stamp_id, cfgId = (int)msg.sc_stamp_id, isServerCtl = true, posX = msg.sc_show_x / 100f, posY = msg.sc_show_y / 100f });
    }

    /// <summary>
    /// 服务器印章显隐
    /// 服务器因为超时或超出数量限制时将印章从玩法移除
    /// </summary>
    void Rece2507_ServerStampDisp(INetData data)
    {
        ServerStampDispMsg_2507 msg = new ServerStampDispMsg_2507(data);
        OutLog.Debug(null, msg.ToString());
        // Removes the entity by the stamp id that 2505 used as its entity id, so the two messages
        // pair on that id.
        SceneManager.Instance.EntityLeave(msg.sc_stamp_id);
    }
    #endregion

    #region 撞击印章

    /// <summary>
    /// 玩家撞击印章
    /// </summary>
    public void Send2508_CollideStamp(ulong stampId)
    {
        // The message carries a 32-bit id, so the cast keeps only the low 32 bits of stampId.
        StampModule_25.Send_2508(new MemoryStream(), (uint)stampId );
    }

    /// <summary>
    /// The server's answer to a collision has no body; the stamp got comes with 2509.
    /// </summary>
    private void Rece2508_CollideStamp(INetData data)
    {
        OutLog.Debug(null, new PlayerCollisionStampMsg_2508(data).ToString());
    }

    /// <summary>
    /// 玩法收到新增印章
    /// </summary>
    private void Rece2509_PlayerCollisionNewStampMsg(INetData data)
    {
        PlayerCollisionNewStampMsg_2509 msg = new PlayerCollisionNewStampMsg_2509(data);
        // An sc_is_new of 1 counts as new; any other value passes false. No log line is written
        // for this message.
        Singleton<StampModel>.Instance.GetNewStampInBattle(msg.sc_stamp_id, msg.sc_is_new == 1);
    }
    #endregion

    #region 印章兑换
    /// <summary>
    /// 获取兑换印章状态
    /// </summary>
    public void Send2513_StampExchangeInfoMsg() 
    {
        StampModule_25.Send_2513(new MemoryStream()); 
    }

    /// <summary>
    /// 印章兑换信息
    /// </summary>
    private void Rece2513_StampExchangeInfoMsg(INetData data)
    {
        StampExchangeInfoMsg_2513 msg = new StampExchangeInfoMsg_2513(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        // The list of exchanged ids replaces the model's list. StampExcView.UpdateView returns
        // early unless that view is open and loaded.
        Singleton<StampModel>.Instance.exchangeStamps = msg.sc_exchanges;
        Singleton<StampExcView>.Instance.UpdateView();
    }

    /// <summary>
    /// 兑换印章
    /// </summary>
    public void Send2514_StampExchangeMsg(uint stampID)
    {
        StampModule_25.Send_2514(new MemoryStream(), stampID);
    }

    /// <summary>
    /// 兑换印章返回
    /// </summary>
    private void Rece2514_StampExchangeMsg(INetData data)
    {
        StampExchangeMsg_2514 msg = new StampExchangeMsg_2514(data);
        OutLog.Debug(null, msg.ToString());
        if (Singleton<WaitingView>.Instance.isOpened) Singleton<WaitingView>.Instance.CloseView();
        // Only result 1 counts as success: it shows the success notice and asks StampModel for the
        // exchange list again. Every other result shows the shortage notice.
        if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("兑换成功", 2f);
            Singleton<StampModel>.Instance.GetExchangeStampList();
        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("数量不足,兑换失败", 2f);
    }
    #endregion
}
