using System;
using System.Collections;
using System.Security;
using Com.Core;
using Com.Net;
using Com.SDK;
using DORVOZA.Common;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's start: it sits on the boot scene's GameObject, sets up the shared state, the three
/// sockets and the controls, loads the settings, the environment cfg and the data, logs in through
/// the SDK and the verify URL, then drives the per-frame work of the client.
/// Steps 1..8 are not named by any caller; their order is the plainest reading of what
/// LoginControl, LoadingView, SceneManager and SDKCallback expect to have happened.
/// </summary>
public class Main : MonoBehaviour
{
    /// set once the assets and the data have loaded
    public bool isAssetInited = false;

    /// seconds between NetManager.SendHeartbeat calls (the main socket gets every third one)
    private const float HEARTBEAT_INTERVAL = 1f;
    private float heartbeatTime = 0;

    void Awake()
    {
        // 1. shared state and the scene's parents
        World.main = this;
        DontDestroyOnLoad(gameObject);
        World.startTimestamp = DateTime.Now.Ticks;
        World.isPhone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        World.isIosPhone = Application.platform == RuntimePlatform.IPhonePlayer;
        World.driver = transform;
        World.parent = transform;
        World.bodyFree = new GameObject("BodyFree").transform;
        World.bodyFree.parent = transform;
        World.bodyClone = new GameObject("BodyClone").transform;
        World.bodyClone.parent = transform;
        World.myInfo = new MyInfo();
        World.myself = new EntityMyself();

        // 2. the sockets, all three feeding NetManager
        World.socket = new NetSocket(SocketType.MainSocket);
        World.fightSocket = new NetSocket(SocketType.FightSocket);
        World.watchSocket = new NetSocket(SocketType.WatchSocket);
        World.socket.SetStatusListener(NetManager.Instance.ReceiveNetStatus);
        World.socket.SetDataListenner(NetManager.Instance.ReceiveNetData);
        World.fightSocket.SetDataListenner(NetManager.Instance.ReceiveNetData);
        World.watchSocket.SetDataListenner(NetManager.Instance.ReceiveNetData);

        // 3. every control registers its message handlers in its constructor: touch them all
        // before any connect
        foreach (Type type in typeof(Main).Assembly.GetTypes())
        {
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(BaseControl<>))
                typeof(Singleton<>).MakeGenericType(type).GetField("Instance").GetValue(null);
        }

        // 4. the player's settings, read before TDataController.InitData; the sound sources
        // (children of this "driver" object) take their volumes from them
        SettingCfg.LoadSetting();
        SoundManager.Init();
    }

    IEnumerator Start()
    {
        // 5. the environment cfg, set into World.urlCfg as SettingView does
        WWW www = new WWW(TUrlCfg.cfgUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
            SetUrlCfg(www.text);
        else
            OutLog.Error(this, "load cfg fail:" + TUrlCfg.cfgUrl + "," + www.error);

        // 6. the client update: the desktop player ships its resources, the SDK's update is Android's
        SDKManager.SDKAutoUpdate();

        // 7. assets and data; the loading view opens on the way
        AssetManager.Instance.FirstLoad(obj =>
        {
            isAssetInited = true;
            // the entity pools, filled once the models and tables are loaded (nothing else starts them)
            LightPools.Instance.Init();
            SnakePools.Instance.Init();
            RobotPools.Instance.Init();
            // 8. SDK init; off Android no SdkInitComplete comes back, so the login starts here. The
            // device facts are asked of the platform too (each comes back to PhoneUtil through
            // SDKCallback before the log-in sends them; the desktop keeps SystemInfo's), and the
            // location, which PersonCenterModule keeps until the first own profile uploads it and the
            // chat log-in joins the nearby channel by it
            SDKManager.SDKInit();
            SDKManager.GetPhoneInfo();
            SDKManager.startLocation();
            if (Application.platform != RuntimePlatform.Android)
                Start9_SdkLogin();
        });
    }

    private void SetUrlCfg(string text)
    {
        SecurityElement root = XMLParser.LoadXML(text);
        var fields = typeof(TUrlCfg).GetProperties();
        foreach (SecurityElement x in root.Children)
        {
            foreach (var f in fields)
            {
                if (f.Name == x.Tag && !string.IsNullOrEmpty(x.Text))
                {
                    var val = CommonUtils.GetValue(x.Text, f.PropertyType);
                    if (val != null)
                        f.SetValue(World.urlCfg, val, null);
                }
            }
        }
    }

    public void Start9_SdkLogin()
    {
        // whether the platform takes payments (asked on the platforms that say, see SDKIsSupportPay)
        SDKManager.SDKIsSupportPay();
        SDKManager.SDKLogin();
    }

    /// <summary>
    /// Verifies the SDK login with the login server (login_url?uid=&amp;token=), which answers
    /// {code:"1", token, pid} as select_url does; then the server list and the lobby.
    /// </summary>
    public void Start10_ServerVerify(int tryCount = 0)
    {
        LoginModel model = Singleton<LoginModel>.Instance;
        string url = "{0}?uid={1}&token={2}";
        HttpUtils.GetHttpByWWW(string.Format(url, HttpUtils.LOGIN_URLX, model.suid, model.verifyToken),
            string.Format(url, HttpUtils.LOGIN_URLX_BGP, model.suid, model.verifyToken),
            resp =>
            {
                JsonData json = JsonMapper.ToObject(resp);
                if (json["code"].ToString() == "1")
                {
                    model.isVerify = true;
                    model.token = json["token"].ToString();
                    model.pid = json["pid"].ToString();
                    if (AppStart.RunMode != 0)
                        model.platformAccount = model.suid;
                    model.loginSuc = true;
                    Singleton<LoadingView>.Instance.SdkLoginStats(true);
                    model.LoadServerList(0, () => Singleton<LoginView>.Instance.OpenView());
                    Singleton<LoadingView>.Instance.LoadFinish();
                }
                else
                    VerifyFail(tryCount, json["error"].ToString());
            },
            err => VerifyFail(tryCount, err));
    }

    private void VerifyFail(int tryCount, string err)
    {
        OutLog.Error(this, "ServerVerify fail:tryCount=" + tryCount + ",error=" + err);
        if (tryCount <= World.HTTP_TRY_COUNT)
            Start10_ServerVerify(++tryCount);
        else
            Singleton<LoadingView>.Instance.SdkLoginStats(false, err);
    }

    void Update()
    {
        World.logicFrameTime = Time.deltaTime;
        TimerHeap.Tick();
        NetManager.Instance.HandleSocket();
        heartbeatTime += Time.deltaTime;
        if (heartbeatTime >= HEARTBEAT_INTERVAL)
        {
            heartbeatTime = 0;
            NetManager.Instance.SendHeartbeat();
        }
        SceneManager.Instance.UpdateLogic();
        if (World.isInAIBattle)
            SceneManager.Instance.AIMove(Time.deltaTime);
        SceneManager.Instance.UpdateShow();
        ViewManager.Update();
        SoundManager.Update();
        Singleton<StatManager>.Instance.Update();
    }
}
