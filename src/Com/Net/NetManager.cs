/*
 * Routes received network messages to handlers registered per command number and runs periodic
 * connection checks. ReceiveNetData puts each message that has a handler into a high-frequency
 * queue (the seven commands IsHFCmd lists) or a low-frequency queue. HandleSocket updates the
 * three sockets, then CheckCmd invokes handlers under a per-call budget, high-frequency first, and
 * CheckNet follows. AddCmd must run before a command's messages arrive, or they are dropped.
 */
using System.Collections.Generic;
using System;
using DORVOZA.Common;

namespace Com.Net
{
    public class NetManager
    {
        private static NetManager _instance;
        public static NetManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NetManager();
                    _instance.status = NetStatus.None;
                }
                return _instance;
            }
        }

        #region m_AddCmd

        private Dictionary<int, NetDataCallback> netDataCallbackDic;
        #endregion
        #region variables
        private NetStatus _status;
        /// <summary>
        /// Static, so a change made by the Scene_Enter listener applies to every later CheckCmd.
        /// </summary>
        private static int MAX_LW_CMD_NUM_PER_FRAME = 1; //每帧接收的低权限消息数
        private static int MAX_HF_CMD_NUM_PER_FRAME = 15; //每帧接收的高权限消息数
        /// <summary>
        /// Capacities only set the initial size; both queues grow with no cap.
        /// </summary>
        private Queue<INetData> lwCmdList = new Queue<INetData>(200);
        private Queue<INetData> hfCmdList = new Queue<INetData>(400);
        private int lwCmdPerFrame;
        private int hfCmdPerFrame;

        private int max;
        private int i;
        private INetData data;
        #endregion
        #region 暴露属性

        public bool canSendHeartbeat = false;   //是否可以发送心跳
        uint hbTick = 0;

        /// <summary>
        /// 网络连接和消息状态
        /// 
        /// </summary>
        public NetStatus status
        {
            get { return _status; }
            private set { _status = value; }
        }
        #endregion

        protected NetManager()
        {
            
            netDataCallbackDic = new Dictionary<int, NetDataCallback>();
            // On every scene entry the high-frequency budget becomes 15 in free view and 8
            // otherwise; the low-frequency budget stays 1.
            EventDispatcher.AddEventListener(GameEvent.Scene_Enter, () =>
            {
                if (Singleton<WatchManager>.Instance.IsFreeView)
                    MAX_HF_CMD_NUM_PER_FRAME = 15;
                else
                    MAX_HF_CMD_NUM_PER_FRAME = 8;
            });
        }

        public int lwCmdCount { get { return lwCmdList.Count; } }

        public int hfCmdCount { get { return hfCmdList.Count; } }

        public void HandleSocket()
        {
            // Sockets are updated before CheckCmd, so any message they queue during Update can be
            // handled in this same call, budget permitting.
            World.fightSocket.Update();
            World.socket.Update();
            World.watchSocket.Update();
            CheckCmd();
            CheckNet();
        }

        private void CheckCmd()
        {
            // With budget 15 and 20 queued, 15 run now and 5 wait for the next call; the
            // low-frequency queue then gets its single slot.
            while (hfCmdList.Count > 0 && hfCmdPerFrame > 0)
            {
                DeadCmd(hfCmdList.Dequeue());
                hfCmdPerFrame--;
            }
            while (lwCmdList.Count > 0 && lwCmdPerFrame > 0)
            {
                DeadCmd(lwCmdList.Dequeue());
                lwCmdPerFrame--;
            }
            // Budgets are refilled after draining, so the counters start at 0 and the first call
            // after construction handles nothing.
            hfCmdPerFrame = MAX_HF_CMD_NUM_PER_FRAME;
            lwCmdPerFrame = MAX_LW_CMD_NUM_PER_FRAME;
        }

        float checkNetTime = 0;
        private void CheckNet()
        {
            // Checks run at most once per 10 units of accumulated logicFrameTime; anything above
            // 10 is discarded on reset.
            checkNetTime += World.logicFrameTime;
            if (checkNetTime < 10f)
                return;
            checkNetTime = 0;
            if (!World.isInBattle || World.isLogout || World.isKick || World.isBan)
                return;

            // A reconnect is requested only in battle, with no confirm dialog open, no reconnect
            // running, not in an AI battle, and GmCfg.disconnectTime not positive.
            if (!Singleton<ConfirmView>.Instance.isOpened && !World.socket.IsReconnecting() && !World.isInAIBattle && GmCfg.disconnectTime <= 0)
            {
                if (!World.socket.IsConnected())
                {
                    EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, SocketType.MainSocket);
                }
                else if(!Singleton<WatchManager>.Instance.IsWatching && World.myself.isDead && !Singleton<EndView>.Instance.isOpened && !World.isRoomTimeout)
                {

                }
            }
        }
        /// <summary>
        /// 线路检测,每秒检测一次相应连接速度
        /// </summary>
        public void CheckBgp()
        {
            // canCheckBgp is cleared after one forced reconnect, so later checks do nothing until
            // something sets it true again.
            if (!canCheckBgp)
                return;
            // Triggers when the main socket's average delay reaches the configured tcp_bgp_delay
            // while in battle.
            if (World.socket.avgDelay >= World.urlCfg.tcp_bgp_delay && World.isInBattle)
            {
                canCheckBgp = false;
                World.socket.Close(false);
                EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, SocketType.MainSocket);
            }
        }
        /// <summary>
        /// 重置监测时间
        /// </summary>
        public void ResetCheckNetTime()
        {
            // Restarts the 10-unit wait in CheckNet.
            checkNetTime = 0;
        }


        /// <summary>
        /// 发送心跳
        /// </summary>
        public void SendHeartbeat()
        {
            if (!canSendHeartbeat)
                return;
            // hbTick counts calls: the main socket beats on calls 3, 6, 9 and so on, the watch and
            // fight sockets on every call.
            hbTick++;
            if (hbTick % 3 == 0)
            {
                World.socket.SendHeartbeat();
            }
            World.watchSocket.SendHeartbeat();
            World.fightSocket.SendHeartbeat();
        }

        /// <summary>
        /// 增加消息处理函数
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="callback"></param>
        public void AddCmd(int cmd, NetDataCallback callback)
        {
            if (callback == null)
            {
                OutLog.Error(this, "callback is null:cmd=" + cmd);
                return;
            }
            // Only one handler per command: a second registration is logged and ignored, keeping
            // the first, so RemoveCmd must come before replacing a handler.
            if (netDataCallbackDic.ContainsKey(cmd))
            {
                OutLog.Error(this, "cmd regist repeat! cmd=" + cmd);
                return;
            }
            else
            {
                netDataCallbackDic.Add(cmd, callback);
            }
        }

        /// <summary>
        /// 移除消息处理函数
        /// </summary>
        /// <param name="cmd"></param>
        public void RemoveCmd(int cmd)
        {
            if (netDataCallbackDic.ContainsKey(cmd))
            {
                netDataCallbackDic.Remove(cmd);
            }
        }

        /// <summary>
        /// 接收网络协议
        /// </summary>
        /// <param name="data">网络协议</param>
        public void ReceiveNetData(INetData data)
        {
            // Counted for every message, handled or not; messages without a handler are dropped
            // here and never queued.
            World.secondReceCount++;
            if (netDataCallbackDic.ContainsKey(data.cmd))
            {
                if (IsHFCmd(data.cmd))
                    hfCmdList.Enqueue(data);
                else
                    lwCmdList.Enqueue(data);
            }
            else
            {
                if (!World.IsDJVersion() && !AppStart.IsFormalServer)
                {
                    OutLog.Error(this, "no listen cmd:" + data.cmd);
                }
            }
        }

        private void DeadCmd(INetData data)
        {
            try
            {
                // The handler is looked up again at dispatch, so a command removed after queuing
                // throws here. Any exception is logged, draining continues, and the command event
                // below still fires.
                netDataCallbackDic[data.cmd].Invoke(data);
            }
            catch (Exception exp)
            {
                OutLog.Error((string)null, "NetManager DealCmd ERROR:" + exp.Message + "\n" + exp.StackTrace);
            }
            // Commands 1400, 1401, 1405 and 1428 skip the command event; the other high-frequency
            // commands 1407, 1414 and 1415 still raise it.
            if (IsEventCmd(data.cmd))
                CmdEventDispatcher.TriggerCmd(data.cmd);
        }

        private bool IsEventCmd(int cmd)
        {
            return cmd != 1400 && cmd != 1401 && cmd != 1405 && cmd != 1428;
        }

        private bool IsImportCmd(int cmd)
        {
            return cmd == 1004;
        }

        /// <summary>
        /// 是否是高频协议  大量对象显示相关
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private bool IsHFCmd(int cmd)
        {
            // These seven commands go to the high-frequency queue and share its larger per-call
            // budget.
            switch (cmd)
            {
                case 1400://1400	协议号	UInt16	对象出现在视野（必要信息：位置、朝向、血量）
                case 1401://1401	协议号	UInt16	对象消失【消失：1、出视野，2、被击杀】
                case 1405://1405	协议号	UInt16	更新位置（1秒4次）
                case 1407://1407	协议号	UInt16	更新状态信息
                case 1414://1414	协议号	UInt16	更新资源-单项
                case 1415://1415	协议号	UInt16	更新状态信息（如果为死亡，转服务器端为Kill）
                case 1428://1428	协议号	UInt16	更新属性-多项
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 收到网络状态改变
        /// </summary>
        public void ReceiveNetStatus(NetStatus status)
        {
            this.status = status;
            switch (status)
            {
                case NetStatus.LinkOk:

                    break;
                case NetStatus.LinkFail:
                    break;
                case NetStatus.LinkTimeout:
                    break;
                case NetStatus.Linking:
                    break;
            }
        }

        private static Action netCloseAction;
        /// <summary>
        /// No initializer, so it is false until set from outside, and CheckBgp does nothing until
        /// then.
        /// </summary>
        public bool canCheckBgp;
    }

    public class NetEvent
    {
        public NetEvent() { }

        /// <summary>
        /// Event names passed to EventDispatcher; NetTryReconnect carries the socket type to
        /// reconnect.
        /// </summary>
        public static string NetLinkOk = "NetEvent.NetLinkOk";
        public static string NetLinkFail = "NetEvent.NetLinkFail";
        public static string NetTryReconnect = "NetEvent.NetTryReconnect";
    }
}
