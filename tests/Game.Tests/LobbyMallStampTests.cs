using System.Linq;
using Com.Game.Behavior.Model;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from LoginView's buttons against the game server stand-in: the mall (J7), stamps (J13).
[Collection(LoginJobTests.Proxy)]
public class LobbyMallStampTests
{
    /// The mall's new product is the Lucky snake (140002) with the chest of chest_reward row 1; 50 gold
    /// leaves, 12 fragments, the Blue snake owned; the chest's draw (1511) gives 5 fragments.
    [Fact]
    public void MallShowsTheNewProductAndTheChestDrawGivesFragments() => LoginJobTests.Run(typeof(LobbyMallStampTests), nameof(Mall),
        LoginJobTests.LoginScript + "on 1509\n  send 1509 u32:140002 u32:12 u32:50 u8:0 i16:1 u32:140001\n"
        + "on 1511\n  send 1511 u32:1 u8:0 u32:2 u32:5\n");

    public static void Mall()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnMall");
        LoginJobTests.Shows("MallView(Clone)/CostInfo/CostInfo0/GLCount1  [UILabel 50]");
        LoginJobTests.Shows("NewProduct/BtnGoldLeaf/Label  [UILabel 10 leaves]");
        LoginJobTests.Shows("NewProduct/BtnOpenChest/Label  [UILabel Open for 3]");
        LoginJobTests.Shows("NewProduct/ChestRewardList/ChestRewardItem(Clone)/ItemCountBg/ChestCount  [UILabel x5]");

        Host.Command("click MallView(Clone)/NewProduct/BtnOpenChest");
        LoginJobTests.Shows("ConfirmView(Clone)/BtnSure");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Until(() => World.myInfo.skinFragment == 17);
        LoginJobTests.Shows("MallView(Clone)/GoConfirm/ChestTitle  [UILabel You won]");
    }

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
        LoginJobTests.Shows("StampItem(Clone)/StampName  [UILabel Red appleX2]");
        LoginJobTests.Shows("StampItem(Clone)/StampName  [UILabel Green pearX1]");
        LoginJobTests.Shows("StampView(Clone)/LeftNum  [UILabel 1/2]");
        LoginJobTests.Shows("StampView(Clone)/RightNum  [UILabel 2/2]");
        Host.Command("click StampView(Clone)/BtnExchange");
        LoginJobTests.Shows(exc + "LblStampCount  [UILabel 2/2]");
        Assert.Single(Host.Screen(), l => l.EndsWith(exc + "BtnExchange"));

        Host.Command("click " + exc + "BtnExchange");
        LoginJobTests.Until(() => Singleton<StampModel>.Instance.exchangeStamps.Contains(1u));
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.EndsWith(exc + "BtnExchange")));
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains(exc + "LblExchange ")));
    }

    /// Waits until a line of the screen ends so.
}
