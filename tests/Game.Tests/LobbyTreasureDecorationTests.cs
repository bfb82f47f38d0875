using System.Collections.Generic;
using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs against the game server stand-in: treasure pictures (J11), decoration (J10).
[Collection(LoginJobTests.Proxy)]
public class LobbyTreasureDecorationTests
{
    /// The treasure state is 2, so the chest button opens the treasure page (3201): house level 2 with
    /// 170 exp, the Old map waits in slot 1, and the level's special map (Golden map) fills the last
    /// slot; opening the Old map (3203) starts its 1 s countdown, and claiming it then (3204) reveals
    /// 2 Red beads and a Bead crown, which is not among the map's rewards; +10 exp is no level-up.
    [Fact]
    public void ChestButtonOpensTheTreasurePageAndTheMapIsOpenedAndClaimed() => LoginJobTests.Run(typeof(LobbyTreasureDecorationTests), nameof(Treasure),
        LoginJobTests.LoginScript + "on 3200\n  send 3200 u8:2 u16:0\non 1500\n  send 1500 u32:50 u32:20 u32:5 i16:1 u32:140001 i16:2 u8:1 u8:2 i16:0 u8:1 u32:0 i16:0 u32:0\n"
        + "on 1504\n  send 1504 i16:0\non 3201\n  send 3201 u8:2 u32:170 i16:1 u8:1 u8:1 u8:1 u8:1 u8:0 u32:600\n"
        + "on 3203\n  send 3203 u8:0 u8:1 u8:0 u16:1\non 3204\n  send 3204 u8:1 u8:0 i16:2 u64:301 u16:2 u64:302 u16:1\n");

    public static void Treasure()
    {
        const string item = "TreasureView(Clone)/TreasureList/TreasureItem(Clone)";
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/treasureTip/treasureLabel  [UILabel Treasure is open]");
        Host.Command("click LoginView(Clone)/btnChest");
        LoginJobTests.Shows(item + "/GoInfo/LblName  [UILabel Old map]");
        LoginJobTests.Shows(item + "/GoInfo/LblName  [UILabel Golden map]");
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.TreasureLevel == 2 && Singleton<TreasureModel>.Instance.TreasureExp == 170);

        Host.Command("click " + item);
        LoginJobTests.Shows("TreasurePicView(Clone)/Introduct/IntroductName  [UILabel Old map]");
        Host.Command("click TreasurePicView(Clone)/BtnOpen");
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.isOpening
            && Singleton<TreasureModel>.Instance.TreasureList.Any(d => d.id == 1 && d.state == 1));
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.TreasureList.Any(d => d.id == 1 && d.state == 2));
        List<string> exceptions = new List<string>();
        Application.logMessageReceived += (message, trace, type) => { if (type == LogType.Exception) exceptions.Add(message); };
        Host.Command("click TreasurePicView(Clone)/BtnOpen");
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.TreasureAddExp == 10);
        LoginJobTests.Shows("TreasurePicView(Clone)/GoRewardInfo/RewardItem/RewardItemName  [UILabel Red bead]");
        LoginJobTests.Shows("TreasurePicView(Clone)/GoRewardInfo/RewardItem/RewardItemName  [UILabel Bead crown]");
        LoginJobTests.Shows("TreasurePicView(Clone)/GoRewardCount/RewardCount  [UILabel 0]");
        Host.Wait(0.5f);
        Assert.Empty(exceptions);
        Host.Command("click TreasurePicView(Clone)/BtnClose");
        LoginJobTests.Shows("TreasureView(Clone)/LblExpUp  [UILabel +10]");
        Assert.DoesNotContain(Host.Screen(), l => l.Contains("TreasureView(Clone)/LblLevelUp"));
    }

    /// While the Old map in slot 1 opens, the one in slot 2 is opened at once for gold leaves (3203
    /// operation 1): its reward is then ready to claim.
    [Fact]
    public void AMapOpenedAtOnceCanBeClaimed() => LoginJobTests.Run(typeof(LobbyTreasureDecorationTests), nameof(OpenAtOnce),
        LoginJobTests.LoginScript + "on 3200\n  send 3200 u8:2 u16:0\non 1500\n  send 1500 u32:50 u32:20 u32:5 i16:1 u32:140001 i16:2 u8:1 u8:2 i16:0 u8:1 u32:0 i16:0 u32:0\n"
        + "on 1504\n  send 1504 i16:0\non 3201\n  send 3201 u8:2 u32:170 i16:2 u8:1 u8:1 u8:1 u8:1 u8:1 u32:600 u8:2 u8:1 u8:1 u8:1 u8:0 u32:600\n"
        + "on 3203\n  send 3203 u8:1 u8:2 u8:0 u16:0\n");

    public static void OpenAtOnce()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnChest");
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.TreasureList.Count(d => d.id == 1) == 2);
        Host.Command("click TreasureView(Clone)/TreasureList/TreasureItem(Clone)#2");
        LoginJobTests.Shows("TreasurePicView(Clone)/BtnOpen");
        Host.Command("click TreasurePicView(Clone)/BtnOpen");
        LoginJobTests.Shows("ConfirmView(Clone)/BtnSure");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Shows("TreasurePicView(Clone)/BtnOpen/Label  [UILabel Claim reward]");
        Assert.Equal(2, Singleton<TreasureModel>.Instance.TreasureList.Single(d => d.index == 1).state);
    }

    /// The Golden map pushed in a free-mode battle (3202, treasuregot.txt) shows in the lobby on leaving.
    [Fact]
    public void APictureFoundInBattleShowsOnLeaving() => LoginJobTests.Run(typeof(LobbyTreasureDecorationTests), nameof(TreasureGot),
        LoginJobTests.SampleScript("treasuregot.txt"));

    public static void TreasureGot()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => Singleton<TreasureModel>.Instance.TreasureInfo.id == 2);
        BattleModeTests.Leave();
        LoginJobTests.Shows("TreasureGotView(Clone)/LblTitle  [UILabel You found Golden map!]");
        LoginJobTests.Shows("TreasureGotView(Clone)/ItemName  [UILabel Level 1 map]");
        Host.Command("click TreasureGotView(Clone)/BtnOK");
        Assert.False(Singleton<TreasureGotView>.Instance.isOpened);
        Assert.Empty(errors);
    }

    /// The chest view's decoration button opens the decoration view, which asks for its info (3300):
    /// 7 Red beads in the material bag, 30 stones, no formula yet; five beads in the holes make the Bead
    /// crown formula, and composing it (3303) is accepted; the bag shows the stones and the beads.
    [Fact]
    public void DecorationViewShowsTheMaterialBagAndComposesTheFormula() => LoginJobTests.Run(typeof(LobbyTreasureDecorationTests), nameof(Decoration),
        LoginJobTests.LoginScript + "on 1500\n  send 1500 u32:50 u32:20 u32:5 i16:1 u32:140001 i16:2 u8:1 u8:2 i16:0 u8:1 u32:0 i16:0 u32:0\n"
        + "on 1504\n  send 1504 i16:0\non 3300\n  send 3300 i16:1 u32:301 u32:7 u32:0 u32:30 i16:0\n"
        + "on 3303\n  send 3303 u8:0\n");

    public static void Decoration()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnChest");
        LoginJobTests.Shows("ChestView(Clone)/BtnDecoration");
        Host.Command("click ChestView(Clone)/BtnDecoration");
        LoginJobTests.Shows("DecorationView(Clone)/MaterialsList/MaterialsRoot/MaterialsItem(Clone)/LblItemNum  [UILabel 7]");

        for (int i = 0; i < 5; i++)
            Host.Command("click DecorationView(Clone)/MaterialsList/MaterialsRoot/MaterialsItem(Clone)");
        LoginJobTests.Until(() => Singleton<DecorationModel>.Instance.curFormula == 1);
        LoginJobTests.Shows("DecorationView(Clone)/LblGetCandyNum  [UILabel 3]");
        Host.Command("click DecorationView(Clone)/BtnBuy");
        LoginJobTests.Shows("DecorationBagView(Clone)/LblStoneNum  [UILabel 30]");
        LoginJobTests.Shows("DecorationBagView(Clone)/MaterialsList/MaterialsRoot/MaterialsItem(Clone)/LblItemNum  [UILabel Red beadx7]");
    }

    /// decoration.txt: the formula list shows the Bead crown's five Red beads, whose tile opens the
    /// bead's exchange: one is bought (3302 after the bag's 3305), leaving 10 stones, too few for a
    /// second at 20; one is sold (3301).
    [Fact]
    public void AFormulasMaterialIsBoughtAndSold() => LoginJobTests.Run(typeof(LobbyTreasureDecorationTests), nameof(Exchange), LoginJobTests.SampleScript("decoration.txt"));

    public static void Exchange()
    {
        const string formula = "DecorationView(Clone)/GoFormulaView/FormulaList/FormulaRoot/FormulaItem(Clone)/", view = "MaterialExchange(Clone)/";
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnChest");
        LoginJobTests.Shows("ChestView(Clone)/BtnDecoration");
        Host.Command("click ChestView(Clone)/BtnDecoration");
        LoginJobTests.Until(() => Singleton<DecorationModel>.Instance.GetItemNum(301) == 7);
        Host.Command("click DecorationView(Clone)/BtnFormula");
        LoginJobTests.Shows(formula + "LblFormulaDes  [UILabel Makes the Bead crown]");
        LoginJobTests.Shows(formula + "GoNeedItem0/LblItemNum  [UILabel 5]");
        Host.Command("click " + formula + "GoNeedItem0");
        LoginJobTests.Shows(view + "LblSBNum  [UILabel Red beadx7]");
        Host.Command("click " + view + "BtnSBBuy");
        LoginJobTests.Shows("LblMiddleText  [UILabel Bought Red bead]");
        LoginJobTests.Shows(view + "LblSBNum  [UILabel Red beadx8]");
        Host.Command("click " + view + "BtnSBBuy");
        LoginJobTests.Shows("LblMiddleText  [UILabel Not enough stones]");
        Host.Command("click " + view + "BtnSBSell");
        LoginJobTests.Shows("LblMiddleText  [UILabel Sold Red bead]");
        Assert.Equal(15u, World.myInfo.stone);
    }

    /// Waits until a line of the screen ends so.
}
