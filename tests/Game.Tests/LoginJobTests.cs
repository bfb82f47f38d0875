using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

// the game's state is static and job tests set the process's HTTP proxy: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// The log-in job through Main on the engine stand-in against the game server stand-in. Each run
/// loads the game (with the engine and NGUI) into a fresh load context, since all of its state is static.
[Collection(LoginJobTests.Proxy)]
public class LoginJobTests
{
    /// The replies of a log-in of player 1001, "Tester".
    internal const string LoginScript = "on 1000\n  send 1000 u64:1001 u8:0 u8:0 str:Tester u8:0\n"
        + "on 1002\n  send 1002 u8:0 str:Tester u32:1 str:Home str:127.0.0.1 str:$tcp\n";

    /// Job tests set the process's HttpClient.DefaultProxy, so they run one at a time.
    internal const string Proxy = "HttpClient.DefaultProxy";

    [Fact]
    public void LoginReachesTheLobbyWithThePlayer()
    {
        Run(typeof(LoginJobTests), nameof(Lobby), LoginScript);
    }

    [Fact]
    public void VerifyFailureShowsItsMessageAndReturnsToLogin()
    {
        Run(typeof(LoginJobTests), nameof(VerifyFailed), "on 1000\n  send 1000 u64:1001 u8:2 u8:0 str: u8:0\n");
    }

    public static void Lobby()
    {
        Boot();
        Until(() => !string.IsNullOrEmpty(Singleton<LoginModel>.Instance.fightName) && World.serverTick > 0);
        LoginModel model = Singleton<LoginModel>.Instance;
        Assert.Equal(1001UL, World.pid);
        Assert.True(model.isVerify && model.loginSuc);
        Assert.Equal("token-1001", model.token);
        Assert.Equal("1001", model.pid);
        Assert.Equal("Tester", model.fightName);
        Assert.True(Singleton<LoginView>.Instance.isOpened);
        Assert.Contains(Host.Screen(), l => l.EndsWith("Login/inputName/lblName  [UILabel Tester]"));
        Assert.True(World.serverTick > 0);
    }

    public static void VerifyFailed()
    {
        Boot();
        Until(() => Host.Screen().Any(l => l.Contains("[UILabel 验证失败，返回登录界面重新进入]")));
        Host.Command("click ConfirmView(Clone)/BtnOk");
        Host.Wait(0.5f);
        Assert.False(Singleton<LoginView>.Instance.isOpened);
        Assert.True(Singleton<LoadingView>.Instance.isOpened);
        Assert.False(Singleton<LoadingView>.Instance.isLogin);
    }

    /// The example's start, with the test's own persistent-data folder; player, when given, selects
    /// another player than the desktop one (as Program.Main does from its settings).
    internal static void Boot(Action player = null)
    {
        // a new user: a fresh persistent-data folder
        Host.Init(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(Path.GetTempPath(), "loginjob-" + Guid.NewGuid().ToString("N")));
        player?.Invoke();
        Program.BootScene();
    }

    /// The example's start up to the lobby: the game line's log-in answered, the link up, a heartbeat
    /// back. A new user's desktop account is the lobby's random name: once the lobby refreshes, as when
    /// a view over it closes, it logs in again under the role's name; that is done first, and a second
    /// later the line is still up.
    internal static void BootToLobby(Action player = null)
    {
        Boot(player);
        Func<bool> inLobby = () => Singleton<LoginView>.Instance.isOpened && !string.IsNullOrEmpty(Singleton<LoginModel>.Instance.fightName)
            && Singleton<LoginView>.Instance.lastConnectAccount == Singleton<LoginModel>.Instance.platformAccount
            && (AppStart.RunMode != 0 || Singleton<LoginModel>.Instance.platformAccount == Singleton<LoginModel>.Instance.fightName)
            && World.socket.IsConnected() && World.serverTick > 0;
        Until(() => Singleton<LoginView>.Instance.isOpened && !string.IsNullOrEmpty(Singleton<LoginModel>.Instance.fightName));
        Singleton<LoginView>.Instance.AutoUpdateWhenTopClose();
        Until(inLobby);
        Host.Wait(1f);
        Until(inLobby);
    }

    /// The errors the game logs from now on.
    internal static List<string> Errors()
    {
        List<string> errors = new List<string>();
        Application.logMessageReceived += (message, trace, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(message); };
        return errors;
    }

    /// Runs frames until a line of the screen ends with lineEnd (at most 20 s).
    internal static void Shows(string lineEnd)
    {
        Until(() => Host.Screen().Any(l => l.EndsWith(lineEnd)));
    }

    /// Runs frames until the condition holds (at most 20 s).
    internal static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 400 && !condition(); i++)
            Host.Wait(0.05f);
        Assert.True(condition());
    }

    /// Runs the static method `session` of `suite` in a fresh load context against a game server
    /// stand-in that answers with `script`; returns the stand-in (its Log).
    internal static GameServer.Server Run(Type suite, string session, string script)
    {
        return Run(suite, session, script, null);
    }

    /// Starts the game server stand-in with the script and runs tests.session in a fresh load context
    /// with its args; front, when given, starts what HTTP_PROXY points at (in front of the game
    /// server's HTTP port) and returns its port.
    internal static GameServer.Server Run(Type tests, string session, string script, Func<int, int> front, params object[] args)
    {
        string sample = SampleDir();
        // not stopped: the game left behind in its load context would see a disconnect and reconnect
        // from a socket thread; the server ends with the test process
        GameServer.Server server = new GameServer.Server(script, Path.Combine(sample, "stubs/GameServer/sample/http"), 0, 0);
        server.Start();
        // what HTTP_PROXY does for a process, for this process's next HttpClient
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + (front == null ? server.HttpPort : front(server.HttpPort)));
        Assembly assembly = new GameContext().LoadFromAssemblyPath(tests.Assembly.Location);
        try
        {
            assembly.GetType(tests.FullName).GetMethod(session).Invoke(null, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return server;
    }

    /// The text of the reply script `name` of stubs/GameServer/sample.
    internal static string SampleScript(string name)
    {
        return File.ReadAllText(Path.Combine(SampleDir(), "stubs/GameServer/sample", name));
    }

    /// The repository folder (it holds stubs/).
    internal static string SampleDir()
    {
        string sample = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(sample, "stubs/GameServer/sample/http")))
            sample = Path.GetDirectoryName(sample);
        return sample;
    }

    /// Loads the game, the engine and NGUI stand-ins, the example and these tests anew; the rest is shared.
    private class GameContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name is "Game" or "UnityEngine" or "NGUI" or "Example" ? LoadFromAssemblyPath(path) : null;
        }
    }
}
