using System.Linq;
using Com.Game.Behavior.Model;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from LoginView's buttons against the game server stand-in: stamps (J13).
[Collection(LoginJobTests.Proxy)]
public class LobbyMallStampTests
{
    /// Stamps 1 (new, x2) and 2 (x1) owned, no set exchanged; exchanging set 1 is accepted, then
    /// the exchanged sets hold it.
    [Fact]
    public void StampAlbumShowsTheOwnedStampsAndTheSetIsExchanged() => LoginJobTests.Run(typeof(LobbyMallStampTests), nameof(Stamp),
        LoginJobTests.LoginScript + "on 2500\n  send 2500 i16:2 u32:1 u32:2 u32:2 u32:1 i16:1 u32:1\non 2513\n  send 2513 i16:0\n"
        + "on 2514\n  send 2514 u8:1\n  after 0.5 send 2513 i16:1 u32:1\n");

    public static void Stamp()
    {
        const string exc = "StampExcView(Clone)/StampExcList/StampExcItem(Clone)/";
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnStamp");
        Shows("StampItem(Clone)/StampName  [UILabel Red appleX2]");
        Shows("StampItem(Clone)/StampName  [UILabel Green pearX1]");
        Host.Command("click StampView(Clone)/BtnExchange");
        Shows(exc + "LblStampCount  [UILabel 2/2]");
        Assert.Single(Host.Screen(), l => l.EndsWith(exc + "BtnExchange"));

        Host.Command("click " + exc + "BtnExchange");
        LoginJobTests.Until(() => Singleton<StampModel>.Instance.exchangeStamps.Contains(1u));
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.EndsWith(exc + "BtnExchange")));
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains(exc + "LblExchange ")));
    }

    /// Waits until a line of the screen ends so.
    private static void Shows(string lineEnd) => LoginJobTests.Until(() => Host.Screen().Any(l => l.EndsWith(lineEnd)));
}
