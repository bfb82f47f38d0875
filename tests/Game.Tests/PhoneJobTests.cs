using System.Collections.Generic;
using Com.SDK;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The jobs that go through the phone platform, on its stand-in: the example started as the phone player.
[Collection(LoginJobTests.Proxy)]
public class PhoneJobTests
{
    /// The phone's accounts: the first logs in.
    private const string Accounts = "tester:5001:t5001,second:5002:t5002";

    [Fact]
    public void PhoneStartReachesTheLobbyAsThePlatformsAccount()
    {
        LoginJobTests.Run(typeof(PhoneJobTests), nameof(Start), LoginJobTests.LoginScript);
    }

    public static void Start()
    {
        List<string> logs = Logs();
        LoginJobTests.BootToLobby(() => Program.PhonePlayer("1", Accounts));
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

    /// Everything the game and the stand-in log from now on.
    private static List<string> Logs()
    {
        List<string> logs = new List<string>();
        Application.logMessageReceived += (message, trace, type) => logs.Add(message);
        return logs;
    }
}
