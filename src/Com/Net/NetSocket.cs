/*
 * Keeps one TCP link to a game server: it connects, retries and switches between the ip/port and
 * bgpIp/bgpPort endpoints, splits the received bytes into length-prefixed messages, and times
 * heartbeats to estimate delay. StartConnect or Reconnect sets up a retry budget, and Update,
 * called once per logic frame, counts that budget down and delivers messages. Connect starts
 * BeginConnect; ConnectCallBack then starts BeginReceive, and OnReceive parses each chunk and
 * starts the next read. OnReceive runs as an async socket callback and fills netDatas under a
 * lock, and Update empties netDatas on its own caller's thread. Heartbeat sends and replies share
 * sendCount and the timestamps that delay, avgDelay and the reconnect thresholds are read from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;
using DORVOZA.Common;

namespace Com.Net
{
	internal class NetSocket : ISocket
	{
		/// <summary>
		/// Two-byte buffer for one length prefix, read by ResetBodyBuffer.
		/// </summary>
		private readonly byte[] headBuffer;
		/// <summary>
		/// Outgoing packets waiting for the queued async send path; guarded by its own lock and
		/// emptied on every connect, reconnect and Close.
		/// </summary>
		private readonly LinkedList<byte[]> dataList = new LinkedList<byte[]>();
		private byte[] bodyBuffer;
		private NetDataCallback dataCallback;
		private NetStatusCallback statusCallback;
		private TcpClient tcpClient;
		/// <summary>
		/// Passed with NetLinkOk and NetLinkFail so listeners can tell a reconnect from a first
		/// connect; cleared once either event fires.
		/// </summary>
		private bool isReconnect;
		/// <summary>
		/// Gates RetryConnect and the budget countdown in Update; only StartConnect and Reconnect
		/// set it, and running out of budget clears it.
		/// </summary>
		private bool canConnect;
		/// <summary>
		/// Seconds left before RetryConnect may make its next attempt; RetryConnect resets it to
		/// tryConnectEachTime after each attempt.
		/// </summary>
		private float tryEachTime;
		private int tryConnectNum;
		/// <summary>
		/// Total seconds of retrying left; at zero or below, the next RetryConnect gives up and
		/// fires NetLinkFail.
		/// </summary>
		private float tryConnectMaxTime;
		/// <summary>
		/// True while a BeginConnect is pending, so CheckReconnect does not start another attempt
		/// on top of it.
		/// </summary>
		private bool isConneting;
		private bool isStopSend = false;
		public IPEndPoint iPEndPoint;
		private float lastShowTimeoutTime;
		private bool isUseBgp = false;
		private uint _maxDealMsgNum = 8u;
		/// <summary>
		/// Heartbeats sent since the last reply; zero means none is outstanding.
		/// </summary>
		private uint sendCount;
		private uint pingCount;
		/// <summary>
		/// Total heartbeats sent, used only to tell whether any heartbeat has been sent yet.
		/// </summary>
		private uint heartbeatCount;
		private NetStatus status = NetStatus.None;
		private float tryConnectEachTime = 1f;
		private int cmd;
		private float checkReconnectTime;
		private float lastReceiveTime = 0f;
		private float lastSendTime = 0f;
		private float lastReceivePingTime = 0f;
		private float lastSendPingTime = 0f;
		/// <summary>
		/// Recent heartbeat round trips under 1000 ms, capped at 31 entries by ReceHeartbeat.
		/// </summary>
		private Queue<uint> delayQueue = new Queue<uint>(10);
		private Queue<NetData> netDatas = new Queue<NetData>();
		/// <summary>
		/// Collects received bytes across reads so a message split over two chunks can be finished
		/// later; Close replaces it to drop any partial message.
		/// </summary>
		private ByteArray byteArray = new ByteArray();
		private byte[] receiveBuffer = new byte[2048];
		private AsyncCallback onReceive;
		private SocketError socketError;
		private int currentStartIndex;
		private System.Net.NetworkInformation.Ping ping;
		private PingReply pingReply;
		/// <summary>
		/// Body length of the message being assembled; zero means the next bytes to parse are a
		/// length prefix.
		/// </summary>
		public int waitReceByte { get; set; }

		public int canReceByte { get; set; }

		public int maxWaitReceByte { get; set; }

		public int maxCanReceByte { get; set; }

		public float waitReceTime { get; set; }

		public uint maxDealMsgNum
		{
			get
			{
				return _maxDealMsgNum;
			}
			set
			{
				this._maxDealMsgNum = value;
			}
		}

		public long msgSendCount { get; set; }

		public long msgReceCount { get; set; }

		public long msgSendErrorCount { get; set; }

		public long msgReceErrorCount { get; set; }

		public bool IsPrintCmd { get; set; }

		private bool isAnsySending = false;

		/// <summary>
		/// The retry budget starts at 10 seconds, and the receive callback delegate is made once
		/// here so every BeginReceive reuses it.
		/// </summary>
		public NetSocket(SocketType type)
		{
			this.type = type;
			this.headBuffer = new byte[2];
			this.tryConnectMaxTime = 10f;
			this.onReceive = new AsyncCallback(OnReceive);
		}

		public SocketType type { get; set; }

		public string ip { get; set; }

		public string bgpIp { get; set; }

		public string currIp { get; set; }

		public int port { get; set; }

		public int bgpPort { get; set; }

		public int currPort { get; set; }

		public string destIp { get; set; }

		public IPAddress address { get; set; }

		public uint delay
		{
			get
			{
				// With no heartbeat outstanding this is the last finished round trip, e.g. sent at
				// 10.00 s and answered at 10.08 s gives 80; before any heartbeat it is a fixed 33.
				// With heartbeats outstanding, it is the time since the first unanswered one, so
				// it keeps growing until a reply arrives.
				if (sendCount == 0)
				{
					if (heartbeatCount < 1) return (uint) (33); else return (uint) ((lastReceiveTime - lastSendTime) * 1000);
				}
				else
				{
					return (uint) ((Time.realtimeSinceStartup - lastSendTime) * 1000);
				}
			}
		}

		public uint avgDelay { get; set; }

		public uint pingValue
		{
			get
			{
				// Same pattern as delay, but for the ICMP ping timestamps set by PingServer, with
				// 1 as the value before any heartbeat.
				if (pingCount == 0)
				{
					if (heartbeatCount < 1) return (uint) (1); else return (uint) ((lastReceivePingTime - lastSendPingTime) * 1000);
				}
				else
				{
					return (uint) ((Time.realtimeSinceStartup - lastSendPingTime) * 1000);
				}
			}
		}

		/// <summary>
		/// 开始连接
		/// </summary>
		public void StartConnect(string ip, int port, string bgpIp, int bgpPort)
		{
			this.ip = ip;
			this.port = port;
			this.bgpIp = bgpIp;
			this.bgpPort = bgpPort;
			// A fresh start gets 10 seconds of retries spaced 0.5 seconds apart and always begins
			// on the primary endpoint.
			canConnect = true;
			isUseBgp = false;
			tryConnectMaxTime = 10f;
			tryConnectEachTime = 0.5f;
			Connect(ip, port);
		}

		/// <summary>
		/// 重新连接
		/// </summary>
		public void Reconnect(float tryTime)
		{
			lock (dataList)
			{
				// Queued sends belong to the old link and are dropped before reconnecting.
				this.dataList.Clear();
			}
			isUseBgp = false;
			isReconnect = true;
			canConnect = true;
			tryConnectMaxTime = tryTime;
			tryConnectEachTime = 1f;
			// Zeroing the spacing timer lets the RetryConnect below attempt at once; later
			// attempts wait one second each.
			tryEachTime = 0f;
			RetryConnect();
		}

		protected void Connect(string _ip, int _port)
		{
			// While GmCfg.disconnectTime is positive, no connect is attempted at all.
			if (GmCfg.disconnectTime > 0)
				return;
			ClearHeartbeatCount();
			// Sends stay blocked until ConnectCallBack reports success.
			isStopSend = true;
			if (tcpClient != null)
			{
				if (tcpClient.Client != null)
				{
					tcpClient.Client.Close();
				}
				if (this.tcpClient != null)
				{
					tcpClient.Close();
				}
				tcpClient = null;
			}

			if (!IsConnected())
			{
				try
				{
					tryConnectNum++;
					isConneting = true;
					setNetStatus(NetStatus.Linking);
					currIp = _ip;
					currPort = _port;
					tcpClient = new TcpClient();
					tcpClient.NoDelay = true;
					tcpClient.SendTimeout = 5000;
					tcpClient.ReceiveTimeout = 5000;
					tcpClient.ReceiveBufferSize = 20480;
					// Name resolution is synchronous and uses only the first address returned; an
					// empty list throws and lands in the catch below.
					IPAddress[] addressList = System.Net.Dns.GetHostAddresses(_ip);
					iPEndPoint = new IPEndPoint(addressList[0], _port);
					destIp = addressList[0].ToString();
					OutLog.Important(string.Format ("game start:try connect to server:type={0},sour_ip={1},dest_ip={2},port={3}", 
						addressList[0].AddressFamily, _ip, addressList[0], currPort), false);
					// The socket is built for the resolved address family, so an IPv6-only result
					// gets an IPv6 socket.
					tcpClient.Client = new Socket(addressList[0].AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
					tcpClient.Client.ReceiveBufferSize = 20480;
					tcpClient.Client.NoDelay = true;
					// the answer of a connect that a newer one has replaced (closed) is dropped
					TcpClient client = tcpClient;
					// this is passed as the async state, and ConnectCallBack casts it back to
					// NetSocket.
					tcpClient.BeginConnect(_ip, currPort, ar => { if (client == tcpClient) ConnectCallBack(ar); }, this);
				}
				catch (Exception ex)
				{
					// No retry is scheduled here; Update's once-per-second CheckReconnect sees
					// isConneting false and calls RetryConnect.
					isConneting = false;
					OutLog.Important("game start: connect server fail,try num=" + tryConnectNum
					                 + ",error=" + ex, false);
				}
			}
		}

		/// <summary>
		/// Blocks up to 10 seconds on a pending connect's wait handle, so it must run off the frame
		/// thread; if the handle is not signalled in time it retries.
		/// </summary>
		private void cancelConnect(object obj)
		{
			IAsyncResult asyncResult = (IAsyncResult)obj;
			if (asyncResult != null && !asyncResult.AsyncWaitHandle.WaitOne(10000))
			{
				OutLog.Error(null, "connect timeout");
				RetryConnect();
			}
		}

		protected void RetryConnect()
		{
			if (!canConnect)
				return;
			
			// Attempts happen only when the spacing timer has run out, so calls that arrive sooner
			// do nothing while budget remains.
			if (tryConnectMaxTime > 0)
			{
				if (tryEachTime <= 0)
				{
					// The bgp endpoint is chosen only while the measured avgDelay is above the
					// configured threshold; the APM code is uploaded only on the switch to it, and
					// only for the main socket.
					if (avgDelay > World.urlCfg.tcp_bgp_delay)
					{
						if (!isUseBgp)
						{
							isUseBgp = true;
							if (type == SocketType.MainSocket)
							{
								OutLog.UploadApmCode("1200", "tcp");
							}
						}
						Connect(bgpIp, bgpPort);
					}
					else
					{
						isUseBgp = false;
						Connect(ip, port);
					}
					tryEachTime = tryConnectEachTime;
				}
			}
			else
			{
				// Giving up closes the link, reports the failure once, and clears canConnect so
				// Update stops the countdown.
				Close();
				EventDispatcher.TriggerEvent(NetEvent.NetLinkFail, isReconnect, type);
				isReconnect = false;
				canConnect = false;
			}
		}

		/// <summary>
		/// 发送消息
		/// </summary>
		public void Send(MemoryStream msdata, short cmdId)
		{
			if (IsPrintCmd) OutLog.Info(null, " try send:" + cmdId);
			// Packets sent while blocked or before the link is up are dropped without notice, not
			// queued.
			if (isStopSend || status == NetStatus.None|| status == NetStatus.Linking)
			{
				return;
			}
			send(NetData.Encode(msdata, cmdId), cmdId);
		}

		/// <summary>
		/// 刷新处理网络消息
		/// </summary>
		public void Update()
		{
			if (canConnect)
			{
				// Both timers run on logic frame time; only the total budget is held at zero, so
				// tryEachTime can go negative and stays due.
				tryConnectMaxTime -= (float)World.logicFrameTime;
				tryEachTime -= (float)World.logicFrameTime;
				if (tryConnectMaxTime < 0)
				{
					tryConnectMaxTime = 0;
				}
			}
			if (IsConnected())
			{
				// Every queued message is handled in this call, and the handlers run while
				// netDatas is locked, so OnReceive waits on this lock until they finish.
				lock (netDatas)
				{
					int i = 0;
					while (netDatas.Count > 0)
					{
						NetData netData = netDatas.Dequeue();
						DealCmd(netData);
						UpdateStat(netData);
						i++;
					}
				}
			}
			else
			{
				// While the link is down, a check happens about once per second of logic time
				// rather than every frame.
				checkReconnectTime += World.logicFrameTime;
				if (checkReconnectTime > 1f)
				{
					checkReconnectTime = 0f;
					CheckReconnect();
				}
			}
		}

		private void BeginReceive()
		{
			tcpClient.Client.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, onReceive, tcpClient.Client);
		}

		private void OnReceive(IAsyncResult ar)
		{
			// The out SocketError overload reports socket failures through socketError instead of
			// throwing them.
			int n = ((Socket)ar.AsyncState).EndReceive(ar, out socketError);
			// A read that Close (or a new Connect) aborted ends here; the closer links again.
			if (socketError == SocketError.OperationAborted) return;
			if (socketError != SocketError.Success)
			{
				OutLog.Error(null, "NetSocket OnReceive ERROR:" + socketError);
				CheckReconnect();
				return;
			}
			// no bytes: the server closed the link
			if (n == 0)
			{
				CheckReconnect();
				return;
			}

			// New bytes are added to anything left over from earlier reads before parsing resumes.
			byteArray.AddBytes(receiveBuffer, n);

			try
			{
				lock (netDatas)
				{
					while (true)
					{
						// A zero length from NextShort stops parsing until more bytes arrive.
						if (waitReceByte == 0)
						{
							waitReceByte = byteArray.NextShort();
							if (waitReceByte == 0)
							{
								break;
							}

							bodyBuffer = null;
						}
						if (bodyBuffer == null)
						{
							// The start is recorded before Next moves past the body, so the
							// NetData covers exactly the body bytes.
							currentStartIndex = byteArray.StartIndex;
							// If the body is not all here yet, waitReceByte keeps its value and
							// the next read resumes with the body, not a new prefix.
							if (!byteArray.Next(waitReceByte))
							{
								break;
							}
							netDatas.Enqueue(new NetData(byteArray.Bytes, currentStartIndex, waitReceByte));
							waitReceByte = 0;
							msgReceCount++;
						}
					}
				}
			}
			catch (Exception ex)
			{
				OutLog.Error(null, "NetSocket OnReceive Parse ERROR:" + ex);
				CheckReconnect();
				return;
			}

			// The next read is started only after a chunk parses cleanly; error paths return
			// without starting one.
			waitReceTime = 0;
			tcpClient.Client.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, onReceive, tcpClient.Client);
		}

		private void CheckReconnect()
		{
			// A link that was up is closed first, so the reconnect event fires only once per drop;
			// its handler connects again, and later calls only retry (a retry in the same call could
			// close the link that handler has just made).
			if (status == NetStatus.LinkOk)
			{
				Close();
				EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, type);
			}
			else if (!isConneting)
			{
				RetryConnect();
			}
		}

		/// <summary>
		/// 接受消息体
		/// </summary>
		private void ResetBodyBuffer()
		{
			// A blocking read of the two-byte prefix; it also records the largest length seen in
			// maxWaitReceByte.
			tcpClient.Client.Receive(headBuffer);
			waitReceByte = NetUtils.Byte2UShort(headBuffer);
			if (waitReceByte > maxWaitReceByte) maxWaitReceByte = waitReceByte;
			bodyBuffer = new byte[waitReceByte];
			waitReceTime = 0;
		}

		/// <summary>
		/// 处理消息
		/// </summary>
		private void DealCmd(NetData netData)
		{
			if (IsPrintCmd)
			{
				OutLog.Info(null, "rece cmd:" + netData.cmd);
			}
			// Heartbeat replies (cmd 1004) are handled here even while GmCfg.isStop is set; other
			// messages are dropped then, and otherwise dataCallback must already be set.
			if (netData.cmd == 1004)
				Cmd1004_Heartbeat(netData);
			else if (!GmCfg.isStop)
			{
				dataCallback(netData);
			}
		}

		private void UpdateStat(NetData netData)
		{
			if (netData == null) return;
			World.totalReceFlow += netData.Length;
			World.secondReceFlow += netData.Length;
			// Totals always grow; per-cmd counts and byte totals are kept only when the stats
			// switch exists and is on.
			if (World.tswitch != null && World.tswitch.isOpenStat)		// 需要统计协议
			{
				if (World.msgReceCountDic.ContainsKey(netData.cmd))
				{
					World.msgReceCountDic[netData.cmd] = World.msgReceCountDic[netData.cmd] + 1;
				}
				else
				{
					World.msgReceCountDic.Add(netData.cmd, 1);
				}
		
				if (World.msgReceFlowDic.ContainsKey(netData.cmd))
				{
					World.msgReceFlowDic[netData.cmd] = World.msgReceFlowDic[netData.cmd] + netData.Length;
				}
				else
				{
					World.msgReceFlowDic.Add(netData.cmd, netData.Length);
				}
			}
		}

		private void ResetFlag()
		{
			// Clears the per-message receive state and counts one more received message.
			bodyBuffer = null;
			msgReceCount++;
			waitReceByte = 0;
			waitReceTime = 0;
		}

		private void CheckWaitTimeout()
		{
			// Meant to be called each logic frame; after more than 3.5 seconds, it closes the link
			// and reconnects with a 5-second budget.
			waitReceTime += (float) World.logicFrameTime;
			if (waitReceTime > 3.5f)
			{
				waitReceTime = 0;
				Close();
				ClearHeartbeatCount();
				this.Reconnect(5);
			}
		}

		public bool IsUseBgp()
		{
			return isUseBgp;
		}

		public bool IsConnected()
		{
			// Both the socket's own Connected flag and a LinkOk status are needed, so a socket
			// that is up but not yet reported by ConnectCallBack counts as down.
			return tcpClient != null && tcpClient.Client != null && tcpClient.Client.Connected && status == NetStatus.LinkOk;
		}

		public bool IsReconnecting()
		{
			return tryConnectMaxTime > 0;
		}

		public void Close(bool isTimeout=false)
		{
			
			if (tcpClient != null)
			{
				if (tcpClient.Client != null)
				{
					tcpClient.Client.Close();
				}
				if (this.tcpClient != null)
				{
					tcpClient.Close();
				}
				tcpClient = null;
			}

			lock (dataList)
			{
				dataList.Clear();
			}

			// The parse buffer is swapped under the same lock OnReceive parses under, so a parse
			// never sees the swap halfway.
			lock (netDatas)
			{
				netDatas.Clear();
				byteArray = new ByteArray();
			}

			// Status listeners hear LinkTimeout only when the caller passes true; every other
			// close reports LinkFail.
			if (isTimeout)
			{
				setNetStatus(NetStatus.LinkTimeout);
			}
			else
			{
				setNetStatus(NetStatus.LinkFail);
			}
			// canConnect and the retry budget are left as they are, so retries already under way
			// keep going after a close.
			tryConnectNum = 0;
			bodyBuffer = null;
			waitReceByte = 0;
			isAnsySending = false;
		}

		public void SetStatusListener(NetStatusCallback listener)
		{
			this.statusCallback = listener;
		}

		public void SetDataListenner(NetDataCallback listener)
		{
			this.dataCallback = listener;
		}

		private void ConnectCallBack(IAsyncResult asyncresult)
		{
			NetSocket state = asyncresult.AsyncState as NetSocket;
			try
			{
				state.isConneting = false;
				// Connected is checked before EndConnect; a failed connect takes the else branch,
				// and exceptions from EndConnect go to the catch, both ending in RetryConnect.
				if (state.tcpClient.Client != null && state.tcpClient.Client.Connected)
				{
					state.isStopSend = false;
					state.isAnsySending = false;
					state.tcpClient.EndConnect(asyncresult);
					state.waitReceByte = 0;
					lock (dataList)
					{
						dataList.Clear();
					}
					state.setNetStatus(NetStatus.LinkOk);
					OutLog.Important ("game start:connect to server " + state.iPEndPoint + "," + status
						+ ",try num=" + state.tryConnectNum, false);
					EventDispatcher.TriggerEvent(NetEvent.NetLinkOk, isReconnect, state.type);
					isReconnect = false;
					state.tryConnectNum = 0;
					// Zeroing the budget ends the retry countdown; IsReconnecting turns false.
					state.tryConnectMaxTime = 0;
					BeginReceive();
				}
				else
				{
					OutLog.Important("game start:connect to server " + state.iPEndPoint + " fail,try num=" + state.tryConnectNum, false);
					state.RetryConnect();
				}
			}
			catch (Exception e)
			{
				OutLog.Important("game start:connect to server " + state.iPEndPoint + " error,try num=" + state.tryConnectNum + ",error=" + e.Message, false);
				state.RetryConnect();
			}
		}

		private void SendCallBack(IAsyncResult asyncresult)
		{
			try
			{
				// Send failures are only logged here; the link is not closed or retried from this
				// path.
				this.tcpClient.Client.EndSend(asyncresult);
			}
			catch (Exception e)
			{
				OutLog.Info(this, "NetSocket.SendCallBack()-close()： 发送数据失败，" + e);
			}
		}

		public void StopSend()
		{
			isStopSend = true;
		}

		private void send(byte[] data,short cmdId)
		{
			if (IsConnected())
			{
				try
				{
					// A blocking send; any exception hands over to CheckReconnect instead of
					// reaching the caller.
					this.tcpClient.Client.Send(data);
					UpdateSendStat(data, cmdId);
				}
				catch (Exception)
				{
					CheckReconnect();
				}
			}
			else
			{
				// The log line marks a socket that dropped while the status still said LinkOk.
				if (status == NetStatus.LinkOk) OutLog.Info(this, "NetSocket.send() socket is close");
				CheckReconnect();
			}
		}

		private void UpdateSendStat(byte[] data, short cmdId)
		{
			msgSendCount++;
			//发送包的统计
			World.totalSendFlow += data.Length;
			World.secondSendFlow += data.Length;
			World.secondSendCount++;
			if (World.tswitch.isOpenStat)		// 需要统计协议
			{
				// Count and byte maps are updated as a pair, keyed on whether the count map
				// already has the cmd.
				if (World.msgSendCountDic.ContainsKey(cmdId))
				{
					World.msgSendCountDic[cmdId] = World.msgSendCountDic[cmdId] + 1;
					World.msgSendFlowDic[cmdId] = World.msgSendFlowDic[cmdId] + data.Length;	
				}
				else
				{
					World.msgSendCountDic[cmdId] = 1;
					World.msgSendFlowDic[cmdId] = data.Length;	
				}
			}
			if (IsPrintCmd) OutLog.Info(null, " send cmd:" + cmdId);
		}

		private void trySendAnsy(byte[] data)
		{
			lock (dataList)
			{
				// While a send is in flight, the packet only joins the queue; otherwise sending
				// starts at once.
				dataList.AddLast(data);
				if (!isAnsySending) sendNext();
			}
		}

		private void sendAnsy(byte[] data)
		{
			if (IsConnected())
			{
				try
				{
					this.tcpClient.Client.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendCallBack), data);
				}
				catch (Exception ex)
				{
					OutLog.Info(this, "NetSocket.send() ERROR:" + ex.Message);
					CheckReconnect();
				}
			}
			else
			{
				OutLog.Info(this, "NetSocket.sendAnsy()-close()：网络未连接,关闭网络请重新连接");
				CheckReconnect();
			}
		}

		private void sendNext()
		{
			lock (dataList)
			{
				if (dataList.Count > 0)
				{
					// Sends the oldest queued packet and marks a send as in flight; an empty queue
					// clears the mark.
					isAnsySending = true;
					sendAnsy(dataList.First.Value);
					dataList.RemoveFirst();
				}
				else
				{
					isAnsySending = false;
				}
			}
		}

		private void setNetStatus(NetStatus netStatus)
		{
			// The status is stored before the listener runs, so a listener that calls IsConnected
			// sees the new value.
			status = netStatus;
			if (statusCallback != null)
			{
				statusCallback(netStatus);
			}
		}

		/// <summary>
		/// 清空心跳发送计数
		/// </summary>
		public void ClearHeartbeatCount()
		{
			// With nothing outstanding, delay falls back to the last finished round trip.
			sendCount = 0;
		}

		/// <summary>
		/// 心跳返回
		/// </summary>
		private void Cmd1004_Heartbeat(INetData data)
		{
			
			NetBeartMsg_1004 temp = new NetBeartMsg_1004(data);
			ReceHeartbeat(temp.sc_server_ms);
		}

		/// <summary>
		/// 心跳计数
		/// </summary>
		public void SendHeartbeat()
		{
			if (!IsConnected())
				return;
			
			// The heartbeat has an empty body and cmd 1004, the same cmd that DealCmd routes to
			// the heartbeat handler.
			Send(new MemoryStream(), 1004);
			float curTime = Time.realtimeSinceStartup;
			if (sendCount != 0)
			{
				if (Time.timeScale != 0)
				{
					// The checks use the unanswered count before this send, and are skipped while
					// Time.timeScale is zero.
					switch (type)
					{
						case SocketType.MainSocket:
							// E.g. with four heartbeats unanswered, the fifth call asks for a
							// reconnect, and so does each call after it until a reply comes.
							if (sendCount >= 4)
							{
								// 超过阈值，重连网络
								EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, type);
							}
							break;
						case SocketType.FightSocket:
							// A warning is shown at most once every 3 seconds, and not during AI
							// battles.
							if (sendCount >= 2 && curTime - lastShowTimeoutTime > 3f && !World.isInAIBattle)
							{
								// 显示提示
								Singleton<NotifyView>.Instance.ShowMiddleAutoClose("与服务器连接不稳定，请检查网络情况", 2f);
								lastShowTimeoutTime = curTime;
							}
							break;
						case SocketType.WatchSocket:
							if (Singleton<WatchManager>.Instance.IsWatching)
							{
								if (sendCount >= 4)
								{
									// 超过阈值，重连网络
									EventDispatcher.TriggerEvent(NetEvent.NetTryReconnect, type);
								}
								else if (sendCount >= 2 && curTime - lastShowTimeoutTime > 3f)
								{
									// 显示提示
									Singleton<NotifyView>.Instance.ShowMiddleAutoClose("与服务器连接不稳定，请检查网络情况", 2f);
									lastShowTimeoutTime = curTime;
								}
							}
							break;
					}
				}
			}
			else
			{
				// The send time is taken only for the first unanswered heartbeat, so delay
				// measures from there.
				lastSendTime = Time.realtimeSinceStartup;
			}
			sendCount++;
			heartbeatCount++;
		}

		/// <summary>
		/// 接收心跳
		/// </summary>
		public void ReceHeartbeat(ulong tick)
		{
			// The reply clears sendCount first, so delay here reads the just-finished round trip.
			lastReceiveTime = Time.realtimeSinceStartup;
			sendCount = 0;
			if (delay < 1000)
			{
				// Samples of 1000 ms or more are left out of the average; at 31 entries the oldest
				// is dropped before the new one is added.
				if (delayQueue.Count > 30)
				{
					delayQueue.Dequeue();
				}
				delayQueue.Enqueue(delay);
				avgDelay = GetAvgDelay();
			}
			if (type == SocketType.MainSocket)
			{
				uint curTimestamp = (uint) (tick / 1000);
				ServerTime.Instance.TimestampForVerify = curTimestamp;
				// Server tick is advanced by half the round trip, e.g. 80 ms of delay adds 40.
				World.serverTick = tick + delay / 2;
				
				// 收到心跳通知信息
				EventDispatcher.TriggerEvent(GameEvent.ReceHeartbeat);
				Singleton<LoginModel>.Instance.checkTodayBestOpen();
				Singleton<LoginModel>.Instance.checkKillModeOpen();
				Singleton<LoginModel>.Instance.CheckEloModeOpen();
				NetManager.Instance.CheckBgp();
			}
			else if (type == SocketType.FightSocket)
			{
				// 调整服务器移动反馈容忍时间
				CheckTolerateDelay();
				// 显示FPS
				Singleton<FPSView>.Instance.AddNetworkData((int)delay);
			}
		}

		private void CheckTolerateDelay()
		{
			// Clamps avgDelay, in ms, to the configured bounds, which the code compares in
			// seconds: with 0.1 and 0.5 as bounds, 250 ms gives 0.25 and 700 ms gives 0.5.
			if (avgDelay < World.cfg.clientMinMoveDelay * 1000)
				World.cfg.clientMoveDelay = World.cfg.clientMinMoveDelay;
			else if (avgDelay > World.cfg.clientMaxMoveDelay * 1000)
				World.cfg.clientMoveDelay = World.cfg.clientMaxMoveDelay;
			else
				World.cfg.clientMoveDelay = avgDelay / 1000f;
		}

		/// <summary>
		/// 计算平均延迟
		/// </summary>
		private uint GetAvgDelay()
		{
			// With five or more samples, one lowest and one highest are left out:
			// [50,60,70,80,500] gives 210 / 3 = 70. If all samples are equal and nonzero, both
			// indexes point at the first sample, so only it is dropped.
			uint minValue = 10000;
			uint maxValue = 0;
			uint[] delayArray = delayQueue.ToArray();
			int minIndex = 0;
			int maxIndex = delayArray.Length - 1;
			for (var i = 0; i < delayArray.Length; i++)
			{
				var value = delayArray[i];
				if (value < minValue)
				{
					minValue = value;
					minIndex = i;
				}
				if (value > maxValue)
				{
					maxValue = value;
					maxIndex = i;
				}
			}
			uint count = 0;
			uint sum = 0;
			for (var i = 0; i < delayArray.Length; i++)
			{
				if (delayArray.Length < 5)
				{
					sum += delayArray[i];
					count++;
				}
				else if (i != minIndex && i != maxIndex)
				{
					sum += delayArray[i];
					count++;
				}
			}
			// Only an empty queue gives a count of zero.
			if (count == 0) return 0;
			uint result = sum / count;
			return result;
		}

		/// <summary>
		/// ping服务器
		/// </summary>
		private void PingServer()
		{
			OutLog.Info(this, "PingServer:address=" + World.socket.address + ",pingCount=" + pingCount);
			// Only one ping runs at a time; it is skipped while one is in flight or while no
			// address is known.
			if (World.socket.address == null || pingCount > 0)
				return;
			try
			{
				pingCount++;
				ping = new System.Net.NetworkInformation.Ping();
				lastSendPingTime = Time.realtimeSinceStartup;
				// A synchronous ping that can block the calling thread for up to 15 seconds; every
				// outcome resets pingCount, and failures set pingValue to 0.
				pingReply = ping.Send("www.baidu.com", 15000);
				OutLog.Info(this, "PingReturn:" + pingReply.Status);
				if (pingReply.Status == IPStatus.Success)
				{
					pingCount = 0;
					lastReceivePingTime = Time.realtimeSinceStartup;
					World.pingValue = pingReply.RoundtripTime;
				}
				else
				{
					pingCount = 0;
					lastReceivePingTime = Time.realtimeSinceStartup;
					World.pingValue = 0;
				}
			}
			catch (Exception ex)
			{
				OutLog.Error(this, "PingServer ERROR:" + ex.Message);
				pingCount = 0;
				World.pingValue = 0;
				return;
			}
			
		}

		/// <summary>
		/// Completion handler in Ping.PingCompleted's shape, applying the same result rules as
		/// PingServer without touching the timestamps.
		/// </summary>
		private void PingReturn(object sender, PingCompletedEventArgs e)
		{
			OutLog.Info(this, "PingReturn:" + e.Reply.Status);
			if (e.Reply.Status == IPStatus.Success)
			{
				pingCount = 0;
				World.pingValue = e.Reply.RoundtripTime;
			}
			else
			{
				pingCount = 0;
				World.pingValue = 0;
			}
		}
	}
}
