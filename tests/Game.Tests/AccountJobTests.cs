using System.IO;
using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The jobs of the account and the line (census core.md 2.8 and 3, modules.md J33, J36, J37), each
/// from the start against its sample reply script in stubs/GameServer/sample.
[Collection(LoginJobTests.Proxy)]
public class AccountJobTests
{
    [Fact]
    public void ServerMovesThePlayerToTheSecondLineWhereHeLogsIn() => Run(nameof(Line), "line");

    public static void Line()
    {
        LoginJobTests.BootToLobby();
        LoginModel model = Singleton<LoginModel>.Instance;
        // 1009 names line 2 and asks for the 1021 after the new log-in, which clears the flag
        LoginJobTests.Until(() => model.lineId == "2");
        LoginJobTests.Until(() => model.changeLineFlag == 0 && World.socket.IsConnected());
        Assert.Equal("2", PlayerPrefs.GetString(Application.dataPath + ":ServerId"));
        Host.Command("click LoginView(Clone)/btnSetting");
        LoginJobTests.Shows("Server/btnDefaultServer/Label  [UILabel Local 2]");
    }

    [Fact]
    public void SettingsSwitchTheEnvironmentAndTheLobbyShowsAgain()
    {
        // the other environment's cfg names its own verify answer; a new log-in follows it
        var log = Run(nameof(Environment), "login").Log;
        Assert.Contains("recv 1002", string.Join("\n", log.Skip(log.FindIndex(l => l.Contains("/api/login_debug.json")))));
    }

    public static void Environment()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnSetting");
        Host.Command("click SettingView(Clone)/Server/btnDefaultServer");
        // the list's rows are all btnServerClone(Clone): the one of the zone Local 2 (cfg 22_cfg_debug)
        Transform list = Host.FindPath("SettingView(Clone)/Server/ServerList").transform;
        for (int i = 0; i < list.childCount; i++)
            if (list.GetChild(i).name == "btnServerClone(Clone)" && list.GetChild(i).Find("Label").GetComponent<UILabel>().text.Contains("Local 2"))
                list.GetChild(i).gameObject.SendMessage("OnClick");
        LoginModel model = Singleton<LoginModel>.Instance;
        LoginJobTests.Until(() => World.urlCfg.login_url.Contains("login_debug") && model.token == "token-debug-1001");
        Host.Wait(1f);
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened && World.socket.IsConnected());
        LoginJobTests.Shows("Server/btnDefaultServer/Label  [UILabel Local 2]");
        // the zone's own list (serverlist_debug.json): the new log-in is on its line
        Host.Command("click LoginView(Clone)/btnSetting");
        LoginJobTests.Shows("Server/btnDefaultServer/Label  [UILabel Debug 1]");
        Assert.Equal("3", model.lineId);
    }

    [Fact]
    public void DroppedLineIsConnectedAgainAnd1005Answered()
    {
        // after the drop: 1005 on the new link, answered, then the fight socket's 1010 again
        string log = string.Join("\n", Run(nameof(Reconnect), "reconnect").Log);
        Assert.Matches("close(.|\n)*recv 1005(.|\n)*send 1005(.|\n)*recv 1010", log);
    }

    public static void Reconnect()
    {
        LoginJobTests.BootToLobby();
        // the drop starts the reconnect
        LoginJobTests.Until(() => Singleton<LoginControl>.Instance.tryReconnectCount > 0);
        Host.Wait(1f);
        LoginJobTests.Until(() => World.socket.IsConnected() && World.fightSocket.IsConnected());
        Assert.True(Singleton<LoginView>.Instance.isOpened);
    }

    [Fact]
    public void ServerThatStaysAwaySendsThePlayerBackToLogin() => Run(nameof(Away), "away");

    public static void Away()
    {
        // the lobby only: the line goes down 2 s after its log-in, so no second log-in is waited for
        LoginJobTests.Boot();
        LoginJobTests.Until(() => !string.IsNullOrEmpty(Singleton<LoginModel>.Instance.fightName) && World.serverTick > 0);
        // the countdown of cfg.netTryConnectTime
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains("[UILabel 正在重连中...剩余 ")));
        LoginJobTests.Shows("ConfirmView(Clone)/TextContainer/LblText  [UILabel 网络已断开，返回登录界面重新登录]");
        Host.Command("click ConfirmView(Clone)/BtnOk");
        LoginJobTests.Until(() => Singleton<LoadingView>.Instance.isOpened && !Singleton<LoginView>.Instance.isOpened);
        Assert.False(Singleton<LoadingView>.Instance.isLogin);
    }

    [Fact]
    public void LoggedInElsewhereShowsItsConfirmAndExitQuits() => Run(nameof(Kick), "kick");

    public static void Kick()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("ConfirmView(Clone)/TextContainer/LblText  [UILabel This account has logged in somewhere else]");
        Host.Command("click ConfirmView(Clone)/BtnOk");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void GmServerCommandGoesOutAs1611AndIsKept()
    {
        // 1611's body: the typed command "add_gold 500" as a string (i16 length + 12 bytes)
        Assert.Contains(Run(nameof(Gm), "login").Log, l => l.EndsWith("recv 1611 body=14"));
    }

    public static void Gm()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnSetting");
        Host.Command("click SettingView(Clone)/BtnGm");
        Host.Command("click GmView(Clone)/GoTab/BtnType_item");
        Host.Command("click GmView(Clone)/GmList/GmListRoot/GmItem(Clone)");
        Host.Command("type GmView(Clone)/goInputParam/inputParam 500");
        Host.Command("click GmView(Clone)/BtnSend");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel 发送成功]");
        Host.Command("click LoginView(Clone)/btnSetting");
        Host.Command("click SettingView(Clone)/BtnGm");
        Host.Command("click GmView(Clone)/GoTab/BtnHistory");
        LoginJobTests.Shows("GmItem(Clone)/LblName  [UILabel Add gold]");
    }

    /// The command used again from the history of the reopened view goes out once more, not once per opening.
    [Fact]
    public void GmHistoryCommandOfTheReopenedViewGoesOutOnce()
    {
        Assert.Equal(2, Run(nameof(GmAgain), "login").Log.Count(l => l.EndsWith("recv 1611 body=14")));
    }

    public static void GmAgain()
    {
        Gm();
        Host.Command("click GmView(Clone)/GmList/GmListRoot/GmItem(Clone)/BtnUse");
        LoginJobTests.Until(() => !Singleton<GmView>.Instance.isOpened);
        Host.Wait(0.5f);
    }

    [Fact]
    public void ThreeTapsOnTheVersionOpenTheHelperWithTheAddressesAnswered() => Run(nameof(Helper), "login");

    public static void Helper()
    {
        LoginJobTests.BootToLobby();
        for (int i = 0; i < 3; i++)
            Host.Command("click LoginView(Clone)/btnVersion");
        Host.Command("click HelperView(Clone)/HomePage/BtnInfo");
        Host.Command("click HelperView(Clone)/BtnSure");
        // the two HTTP addresses' answers (http/index.json, http/service/getIpInfo.php?ip=...)
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains("我的IP：192.0.2.10 / China,East China,Zhejiang,Hangzhou,Telecom")));
    }

    /// The session in a fresh game against the sample reply script of that name.
    private static GameServer.Server Run(string session, string sample)
    {
        return LoginJobTests.Run(typeof(AccountJobTests), session, LoginJobTests.SampleScript(sample + ".txt"));
    }
}
