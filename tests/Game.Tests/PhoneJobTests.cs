using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Com.SDK;
using DORVOZA.Common;
using MQTTnet;
using UnityEngine;
using Xunit;

/// The jobs that go through the phone platform, on its stand-in: the example started as the phone player.
[Collection(LoginJobTests.Proxy)]
public class PhoneJobTests
{
    /// The phone's accounts: the first logs in.
    private const string Accounts = "tester:5001:t5001,second:5002:t5002";

    /// The log-in and the own profile on request (its view opens), as the README's profile job has them.
    private static readonly string Profile = LoginJobTests.SampleScript("profile.txt");

    [Fact]
    public void PhoneStartReachesTheLobbyAsThePlatformsAccount()
    {
        LoginJobTests.Run(typeof(PhoneJobTests), nameof(Start), LoginJobTests.LoginScript);
    }

    public static void Start()
    {
        List<string> logs = Logs();
        LoginJobTests.BootToLobby(Player("1"));
        Assert.Equal(RuntimePlatform.Android, Application.platform);
        Assert.Equal(1, SDKManager.fnRawPlatformId);
        LoginModel model = Singleton<LoginModel>.Instance;
        Assert.Equal("5001", model.suid);
        Assert.Equal("5001", model.platformAccount);
        Assert.Equal("t5001", model.chatToken);
        Assert.True(model.isVerify);
        Assert.Contains(Host.Screen(), l => l.EndsWith("Login/inputName/lblName  [UILabel Tester]"));
        Assert.Contains("[phone] LoginServerLog_FN (1, 5001, 1)", logs);
    }

    [Fact]
    public void SwitchUserLogsTheLobbyAndChatInAsTheNextAccountAndLogoutGoesBackToLogin()
    {
        ChatJobTests.Run(typeof(PhoneJobTests), nameof(SwitchAndLogout), Profile);
    }

    public static void SwitchAndLogout(ChatServer.Server chat)
    {
        LoginJobTests.BootToLobby(Player("1"));
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined world-1"));
        LoginModel model = Singleton<LoginModel>.Instance;
        Host.Command("click LoginView(Clone)/GoPersonInfo");
        LoginJobTests.Until(() => Singleton<PersonCenterView>.Instance.isOpened);
        List<string> logs = Logs();
        Host.Command("click PersonCenterView(Clone)/BtnSwitch");
        // the lobby verifies the second account and logs in to the game line with it, up to the start (1002)
        LoginJobTests.Until(() => logs.Any(l => l.StartsWith("[phone] getShareInfo (5002, 1001,")));
        Assert.Equal("5002", Singleton<LoginView>.Instance.lastConnectAccount);
        Assert.Equal("t5002", model.chatToken);
        // the profile that follows the new log-in logs the chat kit out and in again with the new token
        Host.Command("click LoginView(Clone)/GoPersonInfo");
        LoginJobTests.Until(() => chat.Log.Count(l => l == "1001 request 100000") == 2);
        Assert.Contains(chat.Log, l => l.Contains("/v2/getips?") && l.Contains("uid=5002&") && l.Contains("token=t5002&"));

        // the platform's own log-out: back to the login, where the first account logs in again
        Host.Command("phone logout");
        LoginJobTests.Shows("Confirm/LblConfirm  [UILabel 账号已注销，请重新登录]");
        Host.Command("click LoadingView(Clone)/Confirm/BtnConfirm");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened && Singleton<LoginView>.Instance.lastConnectAccount == "5001");
    }

    [Fact]
    public void DeviceFactsOfThePhoneReachTheChatLogIn()
    {
        ChatJobTests.Run(typeof(PhoneJobTests), nameof(DeviceFacts), LoginJobTests.LoginScript);
    }

    public static void DeviceFacts(ChatServer.Server chat)
    {
        // what the player sends the chat service (Login2S on /sys/1001/w), seen by a second subscriber
        List<JsonNode> sent = new List<JsonNode>();
        IMqttClient spy = new MqttClientFactory().CreateMqttClient();
        spy.ApplicationMessageReceivedAsync += e =>
        {
            lock (sent) sent.AddRange(JsonNode.Parse(Encoding.UTF8.GetString(e.ApplicationMessage.Payload)).AsArray());
            return Task.CompletedTask;
        };
        spy.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", chat.MqttPort).WithClientId("spy").Build()).GetAwaiter().GetResult();
        spy.SubscribeAsync("/sys/1001/w").GetAwaiter().GetResult();

        LoginJobTests.BootToLobby(Player("1"));
        LoginJobTests.Until(() => chat.Log.Contains("1001 request 100000"));
        JsonNode login;
        lock (sent) login = sent.First(frame => (int)frame["code"] == 100000)["data"];
        Assert.Equal("860000000000001", (string)login["dinfo"]["did"]);
        Assert.Equal("Test Mobile", (string)login["dinfo"]["mno"]);
        Assert.Equal("WIFI", (string)login["dinfo"]["nm"]);
    }

    /// The mall's recharge goes to the platform's pay page, which pays nothing here: the code's own
    /// message shows and nothing is delivered.
    [Fact]
    public void PayIsAnsweredUnpaid() => LoginJobTests.Run(typeof(PhoneJobTests), nameof(Pay), LoginJobTests.LoginScript
        + "on 1509\n  send 1509 u32:140002 u32:12 u32:50 u8:0 i16:1 u32:140001\non 1512\n  send 1512 u8:1 u8:0\n");

    public static void Pay()
    {
        List<string> logs = Logs();
        LoginJobTests.BootToLobby(Player("1"));
        Host.Command("click LoginView(Clone)/btnMall");
        LoginJobTests.Shows("MallView(Clone)/CostInfo/CostInfo0/GLCount1  [UILabel 50]");
        Host.Command("click MallView(Clone)/Tabs/BtnRecharge");
        Host.Command("click MallView(Clone)/Recharge/RechargeList/RechargeItem(Clone)");
        LoginJobTests.Shows("[UILabel Payment failed]");
        Assert.Contains(logs, l => l.StartsWith("[phone] Pay_FN (1, 5001, 1001, Tester, 1, 1, Leaf pouch, 60 gold leaves, 1, 6, 1001_1)"));
        Assert.DoesNotContain(logs, l => l.Contains("PaySuccess"));
        Assert.False(Singleton<WaitingView>.Instance.isOpened);
    }

    /// On raw platform 274 the profile's bind button opens the platform's account settings, where the
    /// account's phone is bound; the platform says so and the game claims the reward (1526).
    [Fact]
    public void PhoneBoundInThePlatformsAccountSettingsClaimsTheReward() => LoginJobTests.Run(typeof(PhoneJobTests), nameof(BindPhone),
        Profile);

    public static void BindPhone()
    {
        LoginJobTests.BootToLobby(() => Program.PhonePlayer("274", "tester:5001:t5001:13800000001"));
        Assert.Equal("", World.myInfo.bindPhone);
        Host.Command("click LoginView(Clone)/GoPersonInfo");
        LoginJobTests.Until(() => Singleton<PersonCenterView>.Instance.isOpened);
        Host.Command("click PersonCenterView(Clone)/GoPCView/BtnBindPhone");
        LoginJobTests.Shows("[UILabel Phone bound! You got 20 balloons]");
        Assert.Equal("13800000001", World.myInfo.bindPhone);
    }

    /// The game goes to the background and back: a minute later it goes on, past 180 s it logs in afresh.
    [Fact]
    public void PauseAndResumeGoOnOrLogInAfreshPast180Seconds()
    {
        LoginJobTests.Run(typeof(PhoneJobTests), nameof(PauseAndResume), LoginJobTests.LoginScript);
    }

    public static void PauseAndResume()
    {
        LoginJobTests.BootToLobby(Player("1"));
        Host.Command("pause");
        Assert.True(PhoneUtil.isInBackground && World.isRunInBackgroud);
        Host.Command("wait 60");
        Host.Command("resume");
        Host.Wait(1f);
        Assert.False(PhoneUtil.isInBackground || World.isRunInBackgroud);
        Assert.True(Singleton<LoginView>.Instance.isOpened && World.socket.IsConnected());

        Host.Command("pause");
        Host.Command("wait 200");
        Host.Command("resume");
        LoginJobTests.Shows("Confirm/LblConfirm  [UILabel 离开时间过长，请重新登录试试\n（1104）]");
        Assert.False(World.socket.IsConnected());
    }

    /// In a battle against robots a gamepad on the phone turns the snake with its stick and speeds it
    /// up with button A.
    [Fact]
    public void GamepadTurnsAndSpeedsUpTheSnake()
    {
        LoginJobTests.Run(typeof(PhoneJobTests), nameof(Gamepad), LoginJobTests.LoginScript);
    }

    public static void Gamepad()
    {
        LoginJobTests.BootToLobby(Player("1"));
        UnityEngine.Random.seed = 1; // where the snakes are born
        Host.Command("click LoginView(Clone)/Login/btnAi");
        LoginJobTests.Until(() => Singleton<MainView>.Instance.isOpened && World.myself.canStartMove);
        // the stick held up (y is down on the pad), then right
        Host.Command("pad STICK_L 0 -1");
        LoginJobTests.Until(() => Heads(90));
        Host.Command("pad STICK_L 1 0");
        LoginJobTests.Until(() => Heads(0));
        // a snake longer than the start may speed up: three lights in its way
        float face = World.myself.controller.currAiFace * Mathf.Deg2Rad;
        for (int i = 3; i < 6; i++)
            RobotManager.Instance.AddSmallLight(1, World.myself.pos.x + Mathf.Cos(face) * i, World.myself.pos.y + Mathf.Sin(face) * i);
        LoginJobTests.Until(() => World.myself.statLength > World.cfg.snakeLimitLen);
        Host.Command("pad BUTTON_A down");
        Assert.True(World.myself.isSpeedUp);
        Host.Command("pad BUTTON_A up");
        LoginJobTests.Until(() => !World.myself.isSpeedUp);
    }

    /// Whether the own snake heads that way (within 10 degrees).
    private static bool Heads(int degrees)
    {
        return Mathf.Abs(Mathf.Repeat(World.myself.controller.currAiFace - degrees + 180, 360) - 180) < 10;
    }

    /// The phone player of raw platform id with the test's accounts, as the example starts it.
    private static Action Player(string platformId)
    {
        return () => Program.PhonePlayer(platformId, Accounts);
    }

    /// Everything the game and the stand-in log from now on.
    private static List<string> Logs()
    {
        List<string> logs = new List<string>();
        Application.logMessageReceived += (message, trace, type) => logs.Add(message);
        return logs;
    }
}
