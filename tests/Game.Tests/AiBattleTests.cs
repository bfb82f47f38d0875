using Com.Core;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The offline battle against robots, entered from the lobby after log-in.
[Collection(LoginJobTests.Proxy)]
public class AiBattleTests
{
    [Fact]
    public void AiBattleSteersEatsAndLeavesToTheLobby()
    {
        LoginJobTests.Run(typeof(AiBattleTests), nameof(Battle), LoginJobTests.LoginScript);
    }

    public static void Battle()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        UnityEngine.Random.seed = 1; // where the snakes are born and head at first
        Host.Command("click LoginView(Clone)/Login/btnAi");
        for (int i = 0; i < 100 && !(Singleton<MainView>.Instance.isOpened && World.myself.canStartMove); i++)
            Host.Wait(0.05f);
        Assert.True(World.isInAIBattle && Singleton<MainView>.Instance.isOpened);
        Assert.False(Singleton<LoadingView>.Instance.isOpened);
        Assert.True(SceneManager.Instance.SnakeIdList.Count > 1);
        Assert.Empty(errors); // the map's scene holds what LoadMapCallback looks up

        // the stick turns the snake toward the middle of the map: first along x, then along y
        float sx = World.myself.pos.x > 0 ? -1 : 1, sy = World.myself.pos.y > 0 ? -1 : 1;
        Steer(sx > 0 ? 0 : 180);
        Vector3 from = World.myself.pos;
        Host.Wait(0.5f);
        Assert.True((World.myself.pos.x - from.x) * sx > 1f, "along x: " + from + " -> " + World.myself.pos);
        Steer(sy > 0 ? 90 : 270);
        from = World.myself.pos;
        Host.Wait(0.5f);
        Assert.True((World.myself.pos.y - from.y) * sy > 1f, "along y: " + from + " -> " + World.myself.pos);

        // each light in its way is eaten and adds length
        uint length = World.myself.statLength;
        float face = World.myself.controller.currAiFace * Mathf.Deg2Rad;
        Vector3 ahead = World.myself.pos + new Vector3(Mathf.Cos(face), Mathf.Sin(face), 0) * 3f;
        for (int i = 0; i < 3; i++)
            RobotManager.Instance.AddSmallLight(1, ahead.x + Mathf.Cos(face) * i, ahead.y + Mathf.Sin(face) * i);
        LoginJobTests.Until(() => World.myself.statLength >= length + 3);

        Host.Command("click MainView(Clone)/TopRight/BtnSetting");
        Host.Wait(0.5f);
        Host.Command("click SettingView(Clone)/BtnBack");
        Host.Wait(0.5f);
        Host.Command("click ConfirmView(Clone)/BtnSure");
        Host.Wait(2f);
        Assert.True(Singleton<LoginView>.Instance.isOpened);
        Assert.False(World.isInBattle);
        Assert.DoesNotContain(Host.Screen(), l => l.Contains("BillboardView(Clone)/")); // the name boards are pooled out of sight
    }

    /// Holds the stick toward degrees until the snake heads that way (within 10 degrees, at most 3 s).
    private static void Steer(int degrees)
    {
        Host.Command("stick " + degrees);
        for (int i = 0; i < 60 && Mathf.Abs(Mathf.Repeat(World.myself.controller.currAiFace - degrees + 180, 360) - 180) > 10; i++)
            Host.Wait(0.05f);
    }
}
