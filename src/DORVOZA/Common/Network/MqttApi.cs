/*
 * Manages one MQTT connection, reached through Instance. InitMqtt creates the client and hooks its
 * callbacks. ConnectMqtt connects under the user's uuid and subscribes to that user's topic, and
 * Publish sends protocol objects as JSON. Incoming payloads are parsed in OnReceived, turned into
 * protocol objects by ProtocolMgr from their code, and dispatched through TriggerEvent. If the
 * connection closes without Disconnect, OnDisconnect raises DisconnectEvent and queues
 * ReconnectThread, which works in two passes tracked by isCannelConnect. InitMqtt must run first,
 * since the other methods use mqttClient directly.
 */
using LitJson;
using DORVOZA.Common.HttpRequest;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using UnityEngine;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace DORVOZA.Common.Network
{
    public class MqttApi
    {
        public static readonly MqttApi Instance;
        /// <summary>
        /// Passed to every Connect call: keep-alive in seconds and the clean-session flag.
        /// </summary>
        public ushort KeepAliveTime = 60;
        public bool CleanSession = true;
        /// <summary>
        ///     断开连接后的回调
        /// </summary>
        public event Action DisconnectEvent;
        /// <summary>
        ///     重新连接成功后的回调
        /// </summary>
        public event Action ReconnectEvent;
        private string uuid;
        /// <summary>
        ///     是否在重连
        /// </summary>
        public bool IsReconnect { get; private set; }
        /// <summary>
        /// Set by InitMqtt and null until then.
        /// </summary>
        private MqttClient mqttClient;
        /// <summary>
        /// False means the next reconnect pass does the connect-then-disconnect step; true means
        /// that step is done and the next pass raises ReconnectEvent.
        /// </summary>
        private bool isCannelConnect = false;
        /// <summary>
        /// Set by Disconnect and cleared by InitMqtt; while it is set, a closed connection starts
        /// no reconnect.
        /// </summary>
        private bool willDestroy = false;
        /// <summary>
        /// Serializes OnDisconnect's event and queueing with each reconnect pass.
        /// </summary>
        private object objectForLock = new object();

        static MqttApi()
        {
            // ProtocolDefine.RegisterAll runs here, on the first use of the class, before any
            // message can be received.
            Instance = new MqttApi();
            ProtocolDefine.RegisterAll();
        }

        /// <summary>
        /// Replaces any previous client; the old one is let go as by Disconnect, so its close
        /// starts no reconnect.
        /// </summary>
        public void InitMqtt(string ip, int port)
        {
            Disconnect();
            mqttClient = new MqttClient(ip, port, false, default(X509Certificate), default(X509Certificate), MqttSslProtocols.None);
            mqttClient.MqttMsgPublishReceived += OnReceived;
            mqttClient.ConnectionClosed += OnDisconnect;
            willDestroy = false;
        }

        public bool IsConnected
        {
            get
            {
                if (mqttClient != null)
                {
                    return mqttClient.IsConnected;
                }
                return false;
            }
        }
        /// <summary>
        ///     断开连接
        /// </summary>
        public void Disconnect()
        {
            willDestroy = true;
            if (mqttClient != null)
            {
                mqttClient.MqttMsgPublishReceived -= OnReceived;
                mqttClient.ConnectionClosed -= OnDisconnect;
                if (mqttClient.IsConnected)
                    mqttClient.Disconnect();
            }
        }
        /// <summary>
        ///     连接mqtt
        /// </summary>
        /// <param name="uuid"></param>
        public void ConnectMqtt(string uuid)
        {
            // uuid is kept for ReconnectThread, which connects again under the same client id.
            this.uuid = uuid;
            IsReconnect = false;
            ConnectAndSubscribeMqtt();
            // The log line runs only after Subscribe returns; an exception from Connect or
            // Subscribe propagates to the caller and skips it.
            SystemLog.Info(uuid + "订阅成功");
        }

        private void ConnectAndSubscribeMqtt()
        {
            // Each user listens on its own topic /sys/<uuid>/r at QoS 1, and no user name or
            // password is sent.
            string topic_1 = "/sys/" + uuid + "/r";
            mqttClient.Connect(uuid, null, null, CleanSession, KeepAliveTime);
            SubscribeMqtt(topic_1, 1);
        }

        public void SubscribeMqtt(string topic, byte qosLevel)
        {
            mqttClient.Subscribe(new string[] { topic }, new byte[] { qosLevel });
        }
        /// <summary>
        ///     发布mqtt协议
        /// </summary>
        /// <param name="msg"></param>
        public void Publish(ISendProtocol msg)
        {
            // When not connected, the message is dropped with no error and no retry.
            if (mqttClient.IsConnected)
            {
                // The payload is a JSON array holding one object: code carries msg.ID and data
                // carries what msg.Write produced, as in [{"code":ID,"data":{...}}], the same
                // shape OnReceived accepts.
                JsonData jsonData = new JsonData();
                msg.Write(jsonData);
                JsonData jd = new JsonData();
                jd["code"] = msg.ID;
                jd["data"] = jsonData;
                JsonData jds = new JsonData();
                jds.SetJsonType(JsonType.Array);
                jds.Add(jd);
                mqttClient.Publish(msg.Topic, System.Text.Encoding.UTF8.GetBytes(jds.ToJson()), msg.Qos_Level, msg.Retain);
            }
        }

        /// <summary>
        ///     收到publish消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReceived(object sender, MqttMsgPublishEventArgs e)
        {
            SystemLog.Debug("mqtt返回数据");
            string message = System.Text.Encoding.UTF8.GetString(e.Message);
            SystemLog.Debug(message);
            JsonData jsonData;
            try
            {
                jsonData = JsonMapper.ToObject(message);
            }
            catch (Exception error)
            {
                SystemLog.Info("mqtt返回数据出错 " + error.ToString());
                return;
            }
            // Both a top-level array and a single object are accepted. Each array element is
            // handled on its own, so an element without a code is logged and skipped while the
            // rest are still processed.
            if (jsonData.IsArray)
            {
                for (int i = 0; i < jsonData.Count; i++)
                {
                    var jd = jsonData[i];
                    CreateMsg(jd);
                }
            }
            else
            {
                CreateMsg(jsonData);
            }
        }
        /// <summary>
        ///     将收到jsondata转换为消息
        /// </summary>
        /// <param name="jd"></param>
        private void CreateMsg(JsonData jd)
        {
            if (!jd.IsObject)
            {
                SystemLog.Info("mqtt返回数据出错 ," + jd.ToString());
                return;
            }
            JsonData id;
            if (!JsonUtil.TryGetValue(jd, "code", out id))
            {
                SystemLog.Info("mqtt返回数据出错  ," + jd.ToString());
                return;
            }
            // code selects the protocol: ProtocolMgr.Create maps it to a registered factory, and a
            // null result is handled below.
            int code = JsonUtil.ToInt(id);
            
            //从工厂类创建对象
            IReceiveProtocol msg = (IReceiveProtocol)ProtocolMgr.Instance.Create(code);
            if (msg != null)
            {
                try
                {
                    msg.Read(jd["data"]);
                }
                catch (Exception error)
                {
                    SystemLog.Info("jsondata解析出错," + error.ToString());
                    return;
                }
                // TriggerEvent hands the object to listeners on the main thread, while this method
                // runs on the client's callback thread.
                ProtocolMgr.Instance.TriggerEvent(msg);
            }
            else
            {
                SystemLog.Info("msgbase工厂生成null");
            }
        }

        /// <summary>
        ///     mqtt断开连接后会调用此方法,尝试重连
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisconnect(object sender, EventArgs e)
        {
            SystemLog.Debug("断开连接");
            // DisconnectEvent is raised on the thread that reported the close, not on the Unity
            // main thread.
            if (!willDestroy)
            {
                lock (objectForLock)
                {
                    if (DisconnectEvent != null)
                        DisconnectEvent();
                    // The reconnect runs on a pool thread, so this callback returns at once.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ReconnectThread));
                }
            }
        }
        /// <summary>
        ///     开始重连
        /// </summary>
        /// <param name="state"></param>
        private void ReconnectThread(object state)
        {
            while (true)
            {
                try
                {
                    SystemLog.Debug("开始重连");
                    // IsReconnect stays true after reconnecting; only ConnectMqtt sets it back to
                    // false.
                    IsReconnect = true;
                    lock (objectForLock)
                    {
                        //如果重连时断网,唤不醒mqtt线程,需要重新连接broker.用isCannelConnect标志第一次连接
                        if (!isCannelConnect)
                        {
                            // The flag is set only if both Connect and Disconnect succeed, so a
                            // throw leaves it false and the same step is retried.
                            mqttClient.Connect(uuid, null, null, CleanSession, KeepAliveTime);
                            mqttClient.Disconnect();
                            isCannelConnect = true;
                        }
                        else
                        {
                            // A later pass, in a further run of ReconnectThread, clears the flag
                            // and raises ReconnectEvent. That pass does not connect, so
                            // ReconnectEvent subscribers must re-establish the session.
                            isCannelConnect = false;
                            if (ReconnectEvent != null)
                                ReconnectEvent();
                        }
                    }
                }
                catch (Exception error)
                {
                    // Any failure waits 2 s and repeats the loop, with no limit on attempts.
                    Debug.Log(error);
                    Thread.Sleep(2000);
                    continue;
                }
                // Reached after one successful pass, so each thread performs one step of the
                // two-step sequence.
                break;
            }
        }
    }
}
