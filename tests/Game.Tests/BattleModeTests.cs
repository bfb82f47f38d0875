using System.IO;
using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The battle modes and the jobs in battle against the game server stand-in, each played from its
/// sample script in stubs/GameServer/sample (census core.md 2.5, modules.md J13, J15, J31).
[Collection(LoginJobTests.Proxy)]
public class BattleModeTests
{
    private static void Play(string session, string sample) => LoginJobTests.Run(typeof(BattleModeTests), session,
        File.ReadAllText(Path.Combine(LoginJobTests.SampleDir(), "stubs/GameServer/sample", sample)));

    /// Free mode (btnStart, 1100 type 0): today's best on the HUD, a death, relive, and leaving to the lobby.
    [Fact]
    public void FreeModeShowsTodaysBestRelivesAndLeaves() => Play(nameof(Free), "free.txt");

    public static void Free()
    {
        LoginJobTests.BootToLobby("Tester");
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        Assert.Equal(FightMode.Free, Singleton<FightModel>.Instance.mode);
        LoginJobTests.Shows("MainView(Clone)/TopLeft/TodayBest/lblBest  [UILabel Today's best: Rival (30)]");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("MainView(Clone)/TopLeft/Time"));

        LoginJobTests.Until(() => World.myself.isDead && Singleton<EndView>.Instance.isOpened);
        Host.Command("click EndView(Clone)/BtnCancel");
        LoginJobTests.Until(() => !World.myself.isDead);
        Host.Command("click MainView(Clone)/TopRight/BtnSetting");
        Host.Command("click SettingView(Clone)/BtnBack");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Assert.False(World.isInBattle);
        Assert.Empty(errors);
    }
}
