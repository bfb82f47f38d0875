/*
 * Runs login over MQTT in stages. It fetches the broker address and a token over HTTP, connects on
 * a worker thread and sends the user's profile. It then waits for the server's reply through a
 * protocol listener. Any failed stage schedules a new full login on the main thread after one
 * second, with no retry limit. After a successful login, a broker reconnect reuses the token from
 * the server's reply instead of starting over. LoginSuccess, ReconnectSuccess and Disconnect tell
 * callers the outcome.
 */
using System;
using System.Collections;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Network;
using UnityEngine;

namespace DORVOZA.Common.Login
{
    public class LoginManager
    {
        public static LoginManager Instance { get; private set; }

        public event Action LoginSuccess;
        public event Action ReconnectSuccess;
        public event Action Disconnect;

        private string logintoken;
        private string reconnectToken;
        private Login2S login2S;
        
        
        /// <summary>
        /// The static constructor needs Main.Init to have run first, because it subscribes to
        /// Main.Instance. If Main.Instance is still null, type initialisation throws on first
        /// access to LoginManager.
        /// </summary>
        static LoginManager()
        {
            Instance = new LoginManager();
            ProtocolMgr.Instance.AddListener<Login2C>(Instance.OnLoginSuccess);
            MqttApi.Instance.ReconnectEvent += Instance.Reconnect;
            // The broker may raise this event off the main thread, so the Disconnect event is
            // passed to the main thread before subscribers run.
            MqttApi.Instance.DisconnectEvent += () => ThreadManager.ExecuteOnMainThread(() => { if (Instance.Disconnect != null) Instance.Disconnect(); });
            Main.Instance.ExecuteOnDestroy += Instance.OnDestroy; 
        }

        /// <summary>
        /// Call this before Login, because AfterGetMqttIP reads the user and network objects stored
        /// here to build the login request.
        /// </summary>
        public static void Init(IUserBase userBase, INetworkBase networkBase)
        {
            Userself.Instance.UserBase = userBase;
            NetworkBase.Instance.Network = networkBase;
        }
        
        public void Login()
        {
            LoginApi.GetMqttIP(AfterGetMqttIP, error =>
            {
                SystemLog.Info("获取mqttIP失败," + error);
                Relogin();
            });              
        }

        public void Logout()
        {
            MqttApi.Instance.Disconnect();
        }
        
        
        /// <summary>
        /// This is the HTTP success callback. It keeps the login token and starts the MQTT client,
        /// then moves the blocking connect to a worker thread.
        /// </summary>
        private void AfterGetMqttIP(GetMqttIP2C data)
        {
            SystemLog.Info("ip = " + data.IP);
            SystemLog.Info("port = " + data.Port);
            SystemLog.Info("token received: " + !String.IsNullOrEmpty(data.Token));
            logintoken = data.Token;
            try
            {
                // A port that is not a number makes int.Parse throw. The catch below handles that
                // like any other start-up error and retries.
                MqttApi.Instance.InitMqtt(data.IP, int.Parse(data.Port));
            }
            catch (Exception ex)
            {
                SystemLog.Info("初始化mqtt错误, " + ex);
                Relogin();
                return;
            }

            var ub = Userself.Instance.UserBase;
            var nb = NetworkBase.Instance.Network;
            login2S = Login2S.Create(ub.Uuid, logintoken, ub.Addr, ub.Desc,  ub.Ext, ub.Headimg, ub.Level, ub.Name, ub.RoleId, ub.RoleName,
                ub.Uid, ub.Age, ub.Sex, nb.Channel, nb.Channelsy, nb.Fngid, nb.Fnpid, nb.Fnpidraw, nb.ServerId, nb.Device,
                nb.Did, nb.Mac, nb.Mno, nb.Nm, nb.Pkg);
            
            // LoginMqtt reads the login2S field, so the field must be set before this call queues
            // it.
            ThreadManager.ExecuteOnThreadPool(LoginMqtt, null);
        }

        private void LoginMqtt()
        {
            try
            { 
                MqttApi.Instance.ConnectMqtt(Userself.Instance.UserBase.Uuid);
                ProtocolDefine.Send(login2S);
                // The request is disposed right after sending, so login2S must not be reused. Each
                // attempt builds a new one in AfterGetMqttIP.
                ProtocolTools.Dispose(login2S);
            }
            catch (Exception ex)
            {
                SystemLog.Info("mqtt服务器连接失败," + ex);
                Relogin();
            }
        }
        
        /// <summary>
        /// Failures can happen on worker threads, but coroutines must start on the main thread.
        /// That is why the restart is routed there first.
        /// </summary>
        private void Relogin()
        {
            ThreadManager.ExecuteOnMainThread(()=>
            {
                ThreadManager.StartCoroutine(WaitForRelogin());
            });
        }

        /// <summary>
        /// Waits one second and then runs Login again. If that attempt fails, it schedules this
        /// again, so retries go on until one succeeds.
        /// </summary>
        IEnumerator WaitForRelogin()
        {
            yield return new WaitForSeconds(1);
            Login();
        }
        
            
        

        /// <summary>
        /// Runs for each Login2C reply, both for a first login and for a reconnect.
        /// </summary>
        private void OnLoginSuccess(Login2C login2C)
        {
            if (login2C.Ret == 0)
            {
                SystemLog.Info("登陆成功");
                reconnectToken = login2C.Token;
                MessageData.STime = login2C.Servertime;
                // For a user whose Uuid is "abc", this subscribes to "/chat/user/abc" with QoS 1.
                var topic = "/chat/user/" + Userself.Instance.UserBase.Uuid;
                MqttApi.Instance.SubscribeMqtt(topic, 1);
                // IsReconnect chooses which event fires. If the matching event has no subscribers,
                // nothing is raised.
                if (LoginSuccess != null && !MqttApi.Instance.IsReconnect)
                    LoginSuccess.Invoke();
                else if (ReconnectSuccess != null && MqttApi.Instance.IsReconnect)
                    ReconnectSuccess.Invoke();
            }
            else
            {
                if (login2C.Ret == -4)
                {
                    SystemLog.Info("帐号在别处登录");
                }
                else if (login2C.Ret == -1)
                {
                    SystemLog.Info("重连失败");
                }
                else
                {
                    SystemLog.Info("登录失败");
                }
                // Every nonzero Ret leads to a full relogin, after one of the three log messages
                // above.
                Relogin();
            }
            // The reply is disposed on both paths, after its Token and Servertime have been read.
            ProtocolTools.Dispose(login2C);
        }
        
        
        private void Reconnect()
        {
            // A reconnect token exists only after a successful login reply. Until then, a broker
            // reconnect falls back to a full login.
            if (!String.IsNullOrEmpty(reconnectToken))
            {
                MqttApi.Instance.ConnectMqtt(Userself.Instance.UserBase.Uuid);
                var reconnectData = Reconnect2S.Create(reconnectToken);
                ProtocolDefine.Send(reconnectData);
                ProtocolTools.Dispose(reconnectData);
            }
            else
            {
                Relogin();
            }
            
        }

        private void OnDestroy()
        {
            MqttApi.Instance.Disconnect();
        }
    }
}
