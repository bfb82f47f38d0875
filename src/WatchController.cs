/*
 * Client side of the spectator protocol (commands 1801–1828) plus the gift commands 3000–3001.
 * Send methods write each request through WatchModule_18 or GiftModule_30 into a new MemoryStream.
 * Receive handlers parse the reply, store results on the WatchManager singleton, and refresh
 * views. Joining a watch takes several steps. Send1802 records RoomId and Pid, and the 1802 reply
 * supplies the watch server address. The watch socket then connects, and its first successful link
 * sends 1811 with the recorded ids. A successful 1811 leads to the 1825 anchor-info request.
 * Switching viewpoint relies on changingPid, which is shared between Send1813 and its reply.
 */
using System.IO;

using Com.Net;
using Com.Data;
using DORVOZA.Common;

//观战协议 1801-1900
public class WatchController : BaseControl<WatchController>
{
      /// <summary>
      /// Pid requested by the last Send1813. It becomes WatchManager.Pid only if the 1813 reply
      /// reports status 1, and a newer request overwrites it before any reply.
      /// </summary>
      private ulong changingPid;
      //初始化监听
      protected override void NetListener()
      {
            base.NetListener();
            NetManager.Instance.AddCmd(1801, Rece1801_RecommendList);
            NetManager.Instance.AddCmd(1802, Rece1802_WatchLogic);
            NetManager.Instance.AddCmd(1803, Rece1803_WatchJoin);
            NetManager.Instance.AddCmd(1804, Rece1804_WatchNum);
            NetManager.Instance.AddCmd(1811, Rece1811_WatchFromWatchServer);
            NetManager.Instance.AddCmd(1812, Rece1812_ExitWatch);
            NetManager.Instance.AddCmd(1815, Rece1815_PlayerExit);
            NetManager.Instance.AddCmd(1814, Rece1814_WatchList);
            NetManager.Instance.AddCmd(1813, Rece1813_ChangeWatcher);
            NetManager.Instance.AddCmd(1816, Rece1816_SendMsg);
            NetManager.Instance.AddCmd(1817, Rece1817_ReceMsg);
            NetManager.Instance.AddCmd(1818, Rece1818_FreeView);
            NetManager.Instance.AddCmd(1820, Rece1820_UpdateFreeView);

            NetManager.Instance.AddCmd(1824, Rece1824_CompetitionWatchList);
            NetManager.Instance.AddCmd(1825, Rece1825_AnchorInfo);
            NetManager.Instance.AddCmd(3000, Rece3000_BuyGift);
            NetManager.Instance.AddCmd(3001, Rece3001_GiftTotal);
            // Commands 1826–1828 are not in the AddCmd list above; their handlers carry ListenCmd
            // attributes instead.
            InitCmdAttributes();
            // Socket link events drive the second stage of joining a watch (see NetLinkOk and
            // NetLinkFail).
            EventDispatcher.AddEventListener<bool, SocketType>(NetEvent.NetLinkOk, NetLinkOk);
            EventDispatcher.AddEventListener<bool, SocketType>(NetEvent.NetLinkFail, NetLinkFail);
      }

      //1801 获取观战推荐列表
      public void Send1801_RecommendList(byte type, byte focus = 0)
      {
            WatchModule_18.Send_1801(new MemoryStream(), type, focus);
      }

      //1801 获取观战推荐列表
      private void Rece1801_RecommendList(INetData data)
      {
            // Flags are exact matches: only a value of 1 sets HasFamilyWar or HsaCompetition; any
            // other byte clears them.
            ReqWFighterListMsg_1801 msg = new ReqWFighterListMsg_1801(data);
            OutLog.Debug(this, msg.ToString());
            Singleton<WatchManager>.Instance.RecommentWatchList = msg.sc_watcherlist;
            Singleton<WatchManager>.Instance.HasFamilyWar = msg.sc_guild == 1;
            Singleton<WatchManager>.Instance.HsaCompetition = msg.sc_game == 1;
            Singleton<WatchManager>.Instance.SetCompetitionCountDown(msg.sc_ready_remainsec);
      }

      //1802 服务器返回观战服IP和端口，连接观战服
      private void Rece1802_WatchLogic(INetData data)
      {
            ReqToLogicMsg_1802 msg = new ReqToLogicMsg_1802(data);
            // Only result 2 is treated as a full room. Every other result value proceeds to
            // connect.
            if (msg.sc_result == 2)//房间满
            {
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240538), 2f);
            }
            else
            {
                  // IsWatching is set before connecting, so a link failure reaches NetLinkFail
                  // while IsWatching is true and is reported through OnJoinWatchFail.
                  Singleton<WatchManager>.Instance.IsWatching = true;
                  World.watchSocket.StartConnect(msg.sc_ip, (int)msg.sc_port, msg.sc_ip, (int)msg.sc_port);
                  Singleton<WaitingView>.Instance.OpenView();
            }
      }

      //1802 发送观战请求
      public void Send1802_Watch(string roomId, ulong pid = 0)
      {
            // RoomId and Pid are kept because Send1811 reads them later, once the watch socket
            // connects. A pid of 0 is passed through as given.
            Singleton<WatchManager>.Instance.RoomId = roomId;
            Singleton<WatchManager>.Instance.Pid = pid;
            WatchModule_18.Send_1802(new MemoryStream(), roomId, pid);
      }

      //1803 推送观战人员信息
      private void Rece1803_WatchJoin(INetData data)
      {
            S2CWatcherJoinMsg_1803 msg = new S2CWatcherJoinMsg_1803(data);
            // Only watch state 1 produces a notice; other states are ignored.
            if (msg.sc_watchstate == 1)
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240257, msg.sc_watchname), 2f);
      }

      //1804 广播观战人数
      private void Rece1804_WatchNum(INetData data)
      {
            S2CWatcherNumMsg_1804 msg = new S2CWatcherNumMsg_1804(data);
            Singleton<WatchManager>.Instance.WatchSelfNum = msg.sc_selfNum;
            Singleton<WatchManager>.Instance.WatchTotalNum = msg.sc_totalNum;
            Singleton<MainView>.Instance.UpdateWatchNum();
      }

      /// <summary>
      /// Only the first successful connect of the watch socket sends 1811; reconnects and links on
      /// other sockets do nothing here.
      /// </summary>
      private void NetLinkOk(bool isReconnect, SocketType type)
      {
            if (type != SocketType.WatchSocket) return;
            if (isReconnect) return;
            Send1811_Watch();
      }

      private void NetLinkFail(bool isReconnect, SocketType type)
      {
            // A failure on either the watch or the main socket closes the waiting view. It counts
            // as a failed join only while IsWatching is set, and is then reported with state 0.
            if (type == SocketType.WatchSocket || type == SocketType.MainSocket)
            {
                  if (Singleton<WatchManager>.Instance.IsWatching)
                        Singleton<WatchManager>.Instance.OnJoinWatchFail(0);
                  Singleton<WaitingView>.Instance.CloseView();
            }
      }

      public void Send1811_Watch()
      {
            // Combines the room and target pid recorded by Send1802_Watch with the local player's
            // World.pid.
            WatchModule_18.Send_1811(new MemoryStream(), Singleton<WatchManager>.Instance.RoomId, Singleton<WatchManager>.Instance.Pid, World.pid);
      }

      //1811 观战服务器返回观战界面需要的玩家和球队信息
      private void Rece1811_WatchFromWatchServer(INetData data)
      {
            ReqToWatchMsg_1811 msg = new ReqToWatchMsg_1811(data);
            // State 1 means the watch server accepted the join; the next step asks for anchor info
            // about the watched pid.
            if (msg.sc_state == 1)//成功
            {
                  Send1825_AnchorInfo(Singleton<WatchManager>.Instance.Pid);
            }
            else
            {
                  // Any other state closes the waiting view and hands the raw state to
                  // OnJoinWatchFail.
                  Singleton<WaitingView>.Instance.CloseView();
                  Singleton<WatchManager>.Instance.OnJoinWatchFail(msg.sc_state);
            }
      }

      //1812 观战者主动退出观战
      public void Send1812_ExitWatch()
      {
            WatchModule_18.Send_1812(new MemoryStream(), "");
      }

      //1812 退出观战
      private void Rece1812_ExitWatch(INetData data)
      {
            // The exit reply only raises Exit_Watch; no watch state is changed in this handler.
            EventDispatcher.TriggerEvent(GameEvent.Exit_Watch);
      }

      //1813 更改观战视角
      public void Send1813_ChangeWatcher(ulong pid)
      {
            changingPid = pid;
            WatchModule_18.Send_1813(new MemoryStream(), pid);
      }

      //1813 更改观战视角
      private void Rece1813_ChangeWatcher(INetData data)
      {
            ReqChangeViewMsg_1813 msg = new ReqChangeViewMsg_1813(data);
            OutLog.Debug(this, msg.ToString());
            // Status 4 reuses text 240538, the same one shown for a full room in the 1802 reply.
            // Status 1 is success, and every other status shows the failure notice.
            if (msg.sc_status == 4)
            {
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240538), 2f);
            }
            else if (msg.sc_status == 1)
            {
                  // Commits the pending pid and refreshes its like status. The success notice is
                  // queued on Scene_Enter so it appears after the view switch, and any free-view
                  // mode is ended.
                  Singleton<WatchManager>.Instance.Pid = changingPid;
                  Singleton<PersonCenterControl>.Instance.GetLikeStatus(changingPid);
                  var flow = new ActionFlow();
                  flow.AddAction(GameEvent.Scene_Enter, () => Singleton<NotifyView>.Instance.ShowMiddleAutoClose("切换视角成功", 2f));
                  if (Singleton<WatchManager>.Instance.IsFreeView)
                  {
                        Singleton<WatchManager>.Instance.EndFreeView();
                  }
            }
            else
            {
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose("切换视角失败", 2f);
            }
      }

      //1814 推送观战人员信息
      public void Send1814_WatchList()
      {
            WatchModule_18.Send_1814(new MemoryStream());
      }

      //1814 推送观战人员信息
      private void Rece1814_WatchList(INetData data)
      {
            ReqFightersInfoMsg_1814 msg = new ReqFightersInfoMsg_1814(data);
            // Replaces the whole watcher list rather than merging, then redraws it.
            Singleton<WatchManager>.Instance.Watchers = msg.sc_fighterlist;
            Singleton<MainView>.Instance.UpdateWatchList();
      }

      //战场1815 战场踢出观战者
      private void Rece1815_PlayerExit(INetData data)
      {
            // Being kicked shows a confirm dialog; ExitWatch runs only from its confirm callback.
            Singleton<ConfirmView>.Instance.ShowSure(240255, ConfirmBtnType.ExitWatch, () =>
                                                     {
                                                           Singleton<WatchManager>.Instance.ExitWatch();
                                                     }, true);
      }

      //1816 观战者广播
      public void Send1816_SendMsg(string msg)
      {
            // Message type 1 is plain text with id 0.
            WatchModule_18.Send_1816(new MemoryStream(), 1, 0, msg);//普通消息就是消息类型为1
      }

      public void Send1816_SendMsg(int id)
      {
            // Type 2 sends only the emote id and an empty text.
            WatchModule_18.Send_1816(new MemoryStream(), 2, (uint)id, "");//表情消息2
      }

      public void Send1816_SendBuyGiftMsg(int giftId, int num)
      {
            // Type 3 carries the gift id and the count as text. For example, (giftId 5, num 3)
            // sends type 3, id 5, text "3".
            WatchModule_18.Send_1816(new MemoryStream(), 3, (uint)giftId, "" + num);
      }

      //1816 观战者广播返回
      private void Rece1816_SendMsg(INetData data)
      {
            ReqSendSubTitleMsg_1816 msg = new ReqSendSubTitleMsg_1816(data);
            // Status 0 (failed) and status 2 (too frequent) show notices; any other status is
            // silent.
            if (msg.sc_status == 0)//发送失败
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240426), 2f);
            else if (msg.sc_status == 2)
                  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241027), 2f);//即时通信发言过于频繁，请稍候再试！
      }

      //1817 收到观战者广播
      private void Rece1817_ReceMsg(INetData data)
      {
            S2CBroadcastSubTitleMsg_1817 msg = new S2CBroadcastSubTitleMsg_1817(data);
            string message = msg.sc_message;
            // Forwards the sender details, message type and id so MainView can render text, emote
            // or gift messages.
            Singleton<MainView>.Instance.UpdateMsg(msg.sc_sendername, message, msg.sc_sendergender, msg.sc_senderid, msg.sc_msgtype, (int)msg.sc_msgid);
      }

      //1818 观战者切换为自由视角
      public void Send1818_FreeView(float x, float y, uint radius)
      {
            // Coordinates are scaled by 100 and truncated to short, so x = 12.345 is sent as 1234.
            // Values above 327.67 do not fit in a short. The radius is sent unscaled.
            WatchModule_18.Send_1818(new MemoryStream(), Singleton<WatchManager>.Instance.RoomId, World.pid, (short)(x * 100), (short)(y * 100), radius);
            OutLog.Debug(this, "send 1818", x, y, radius);
      }

      //1818 观战者切换为自由视角
      private void Rece1818_FreeView(INetData data)
      {
            ReqWatchFreeMsg_1818 msg = new ReqWatchFreeMsg_1818(data);
      }

      //1819 观战者退出自由视角
      private void Send1819_ExitFreeView()
      {
            WatchModule_18.Send_1819(new MemoryStream());
      }

      //1820 观战者更新自由视角范围
      public void Send1820_UpdateFreeView(float x, float y, uint radius)
      {
            // Same ×100 scaling as 1818 but cast to uint, so x = 1.5 becomes 150. Negative
            // coordinates do not fit the unsigned type.
            WatchModule_18.Send_1820(new MemoryStream(), (uint)(x * 100), (uint)(y * 100), (uint)(radius));
      }

      //1820 更新自由视角返回
      private void Rece1820_UpdateFreeView(INetData data)
      {
            ReqWatchUpdateMsg_1820 msg = new ReqWatchUpdateMsg_1820(data);
      }

      //1824 赛事比赛前的观战列表
      private void Rece1824_CompetitionWatchList(INetData data)
      {
            ReqRoomFightersInfoMsg_1824 msg = new ReqRoomFightersInfoMsg_1824(data);
            OutLog.Debug(this, msg);
            // Replaces the pre-match team list with the reply's list.
            Singleton<WatchManager>.Instance.TeamList = msg.sc_teamlist;
      }

      //1825 观战主播信息(josn内容见协议)
      public void Send1825_AnchorInfo(ulong pid)
      {
            WatchModule_18.Send_1825(new MemoryStream(), pid);
      }

      //1825 观战主播信息(josn内容见协议)
      private void Rece1825_AnchorInfo(INetData data)
      {
            AnchorInfoMsg_1825 msg = new AnchorInfoMsg_1825(data);
            // Anchor data for the watched pid. The score is narrowed from the message type to int.
            Singleton<WatchManager>.Instance.Gender = msg.sc_gender;
            Singleton<WatchManager>.Instance.Gift = msg.sc_recv_gift;
            Singleton<WatchManager>.Instance.Score = (int)msg.sc_score;
      }

      //1826 服务器广播红包雨
      [ListenCmd(1826)]
      private void Rece1826_ProduceRedPacket(INetData data)
      {
            S2CProduceRedPacketMsg_1826 msg = new S2CProduceRedPacketMsg_1826(data);
            OutLog.Debug(this, msg);
            // Enqueues one RedPacketTimeData per entry, in list order; an empty list adds nothing.
            for (int i = 0; i < msg.sc_info_list.Count; i++)
            {
                  var info = msg.sc_info_list[i];
                  Singleton<WatchManager>.Instance.RedPacketTimes.Enqueue(new RedPacketTimeData(msg.sc_info_list[i]));
            }
      }

      //1827 客户端请求开启红包
      public void Send1827_OpenRedPacket(uint id)
      {
            WatchModule_18.Send_1827(new MemoryStream(), id);
      }

      //1827 推送开启红包结果
      [ListenCmd(1827)]
      private void Rece1827_OpenRedPacket(INetData data)
      {
            C2SOpenRedPacketMsg_1827 msg = new C2SOpenRedPacketMsg_1827(data);
            OutLog.Debug(this, msg);
            // Keeps only the latest open result; each reply overwrites the previous one.
            Singleton<WatchManager>.Instance.RedPacketResult = msg;
      }

      //1828 广播红包雨开启时间
      [ListenCmd(1828)]
      private void Rece1828_BroadcastRedPacket(INetData data)
      {
            BroadcastRedPacketMsg_1828 msg = new BroadcastRedPacketMsg_1828(data);
            OutLog.Debug(this, msg);
            // Broadcasts are queued in arrival order. This message type is the one
            // RedPacketView.Open takes.
            Singleton<WatchManager>.Instance.BroadcastRedPacketQueue.Enqueue(msg);
      }

      //3000 送观战者围观神器信息/赠送围观神器成功
      public void Send3000_BuyGift(int giftId)
      {
            // The gift target is the local player's own id, so World.myself must be set before
            // calling.
            GiftModule_30.Send_3000(new MemoryStream(), (uint)giftId, World.myself.id);
      }

      /// <summary>
      /// Holds the most recent 3000 reply; each reply replaces it.
      /// </summary>
      public BuyGiftMsg_3000 BuyGiftMsg;
      //3000 送观战者围观神器信息/赠送围观神器成功
      private void Rece3000_BuyGift(INetData data)
      {
            BuyGiftMsg_3000 msg = new BuyGiftMsg_3000(data);
            BuyGiftMsg = msg;
      }

      //3001 请求全服围观神器信息/请求成功
      public void Send3001_GiftTotal()
      {
            GiftModule_30.Send_3001(new MemoryStream(), World.myself.id);
            
      }

      //3001 请求全服围观神器信息/请求成功
      private void Rece3001_GiftTotal(INetData data)
      {
            RequestGiftTotalMsg_3001 msg = new RequestGiftTotalMsg_3001(data);
            // Writes the same WatchManager.Gift field that the 1825 reply sets; whichever arrives
            // last wins.
            Singleton<WatchManager>.Instance.Gift = msg.sc_recv_gift;
      }

      private void Rece3002(INetData data)
      {

      }
}
