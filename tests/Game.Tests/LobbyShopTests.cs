using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Shop jobs from LoginView's buttons against the game server stand-in: the mall's VIP membership and
/// gift (J7), the wardrobe's purchases, team snakes and chat horns (J8), stamps gained and given (J13), the
/// beauty contest (J28).
[Collection(LoginJobTests.Proxy)]
public class LobbyShopTests
{
    static string Sample(string name) => LoginJobTests.SampleScript(name);

    /// The member of vip.txt (1516: monthly, exp 150 of level 2) shows on the VIP tab; renewing the
    /// monthly card (recharge row 8) asks whether recharge is open (1512) and then goes to the SDK's
    /// payment, which on the desktop player pays nothing.
    [Fact]
    public void VipTabShowsTheMembershipAndTheMonthlyCardGoesToThePayment() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(Vip), Sample("vip.txt"));

    public static void Vip()
    {
        List<string> log = new List<string>();
        Application.logMessageReceived += (message, trace, type) => log.Add(message);
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnMall");
        LoginJobTests.Shows("MallView(Clone)/NewProduct/BtnGift");
        Host.Command("click MallView(Clone)/Tabs/BtnVIP");
        LoginJobTests.Shows("VIP/VIPPanel/InfoContent  [UILabel Member ID: 880001]");
        LoginJobTests.Shows("VIP/VIPPanel/GoSlider/Label  [UILabel 150/199]");
        LoginJobTests.Shows("VIP/VIPPanel/ItemDesc3  [UILabel Follow up to 60 players]");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("MallView(Clone)/GoRenew"));
        Host.Command("click MallView(Clone)/VIP/VIPPanel/BtnBuy");
        LoginJobTests.Shows("MallView(Clone)/GoRenew/BtnMonth/Label  [UILabel Monthly card 30 yuan]");
        Host.Command("click MallView(Clone)/GoRenew/BtnMonth");
        LoginJobTests.Until(() => log.Any(l => l.Contains("SDKPay") && l.Contains("productId=8") && l.EndsWith("payInfo=1001_2")));
        Assert.Equal(50u, World.myInfo.goldLeaves);
    }

    /// A member with exp 250, above the top level's 199, is shown against the top level (vip_level row 2).
    [Fact]
    public void VipTabShowsExpBeyondTheTopLevel() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(VipBeyondTop), Sample("vip.txt").Replace("u32:150 ", "u32:250 "));

    public static void VipBeyondTop()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnMall");
        LoginJobTests.Shows("MallView(Clone)/NewProduct/BtnGift");
        Host.Command("click MallView(Clone)/Tabs/BtnVIP");
        LoginJobTests.Shows("VIP/VIPPanel/GoSlider/Label  [UILabel 250/199]");
        LoginJobTests.Shows("VIP/VIPPanel/ItemDesc3  [UILabel Follow up to 60 players]");
    }

    /// The mutual friend Rival of the log-in's follow list (1614) is offered in the gift view; the
    /// new product given to him (1515) is sent and the view closes.
    [Fact]
    public void TheNewProductIsGivenToAFriend() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(Gift), Sample("gift.txt"));

    public static void Gift()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnMall");
        LoginJobTests.Shows("NewProduct/BtnGoldLeaf/Label  [UILabel 10 leaves]");
        // the gift view lists the mutual friends of the follow list the log-in asked for
        LoginJobTests.Until(() => Singleton<FriendModel>.Instance.GetEach().Count == 1);
        Host.Command("click MallView(Clone)/NewProduct/BtnGift");
        LoginJobTests.Shows("MallGiftView(Clone)/LblGiftTip  [UILabel Give Lucky snake to a friend]");
        LoginJobTests.Shows("MallGiftList/MallGiftItem(Clone)/LblFriendInfo  [UILabel Rival(2002)]");
        Host.Command("click MallGiftView(Clone)/MallGiftList/MallGiftItem(Clone)");
        Host.Command("type MallGiftView(Clone)/Input Happy birthday");
        Host.Command("click MallGiftView(Clone)/BtnGift");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Gift sent]");
        Assert.False(Singleton<MallGiftView>.Instance.isOpened);
    }

    /// The new Plain snake marks the chest button until the chest has been seen (1506 pushed); the Green snake
    /// (30 balloons of player.xml) is bought (1503, then 1502 and 1501) and put in use (1505); the team snake of type 1 is raised from level 1 to 2 (1524, 1525) for 10 of 30 cookies.
    [Fact]
    public void ASkinIsBoughtAndATeamSnakeRaisedALevel() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(Wardrobe), Sample("wardrobe.txt"));

    public static void Wardrobe()
    {
        const string green = "ChestView(Clone)/ChestDetail/GoChestList/ChestList/ChestListRoot/SnakeItem(Clone)#3";
        const string team = "ChestUpgradeView(Clone)/TSnakeList/TSnakeRoot/TSnakeItem(Clone)/";
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/btnChest/chestMark");
        Host.Command("click LoginView(Clone)/btnChest");
        LoginJobTests.Shows("SnakeItem(Clone)/GoBallExchange/LblNeedBall  [UILabel 30]");
        Host.Command("click " + green);
        LoginJobTests.Shows("SnakeDetailView(Clone)/LblSnakeName  [UILabel Green snake]");
        LoginJobTests.Shows("SnakeDetailView(Clone)/GoBuy/BollExNum  [UILabel 30]");
        Host.Command("click SnakeDetailView(Clone)/GoBuy/BtnBuy");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Bought]");
        LoginJobTests.Shows("ChestView(Clone)/GoTopView/BallNum  [UILabel 20]");
        LoginJobTests.Shows("SnakeDetailView(Clone)/GoStatus/LblUseStatus  [UILabel In use]");
        Assert.Equal(140004, Singleton<LoginModel>.Instance.snakeModel);
        Host.Command("click SnakeDetailView(Clone)/ImgMask");

        Host.Command("click ChestView(Clone)/ChestTab/BtnTeamSnake");
        LoginJobTests.Shows(team + "LblSnakeDesc  [UILabel Team snake, level 1]");
        LoginJobTests.Shows("ChestUpgradeView(Clone)/LblQuqiNum  [UILabel 30]");
        Host.Command("click " + team + "BtnUpgrade");
        LoginJobTests.Shows(team + "LblSnakeDesc  [UILabel Team snake, level 2]");
        LoginJobTests.Shows("ChestUpgradeView(Clone)/LblQuqiNum  [UILabel 20]");
        Host.Command("click ChestView(Clone)/BtnClose");
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.EndsWith("btnChest/chestMark")));
    }

    /// With no horns and 10 gold leaves (1502), the chat panel's horn button offers to buy horns at
    /// chat_horn_cost 2; buying 3 (1521) is answered with the horn count (1520) and the leaves left.
    [Fact]
    public void HornsAreBoughtFromTheChatPanel()
    {
        object[] chat = new object[1];
        LoginJobTests.Run(typeof(LobbyShopTests), nameof(Horn), Sample("horn.txt"), gameHttp =>
        {
            ChatServer.Server server = new ChatServer.Server(0, "0=127.0.0.1:" + gameHttp);
            server.Start();
            chat[0] = server;
            return server.HttpPorts[0];
        }, chat);
    }

    public static void Horn(ChatServer.Server chat)
    {
        const string horn = "ChatSystem(Clone)/ChatRoot/BottomInputPanel/BottomInput/HornBtn";
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined world-1"));
        Host.Command("click LoginView(Clone)/GoChatMsg");
        LoginJobTests.Shows(horn + "/Count  [UILabel 0]");
        Host.Command("click " + horn);
        LoginJobTests.Shows("FlowerBuyView(Clone)/CostInfo/LblCostConut  [UILabel 2]");
        Host.Command("type FlowerBuyView(Clone)/inputFlower 3");
        Host.Command("click FlowerBuyView(Clone)/BtnSendOK");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Bought]");
        LoginJobTests.Shows(horn + "/Count  [UILabel 3]");
        LoginJobTests.Until(() => World.myInfo.goldLeaves == 4);
    }

    /// Rival's Green pear (2502) shows as the lobby's new-stamp tip and, with the album open, in the
    /// gain view; a Red apple given to Rival (2503) is accepted and the album counts one left (2501).
    [Fact]
    public void AGainedStampShowsAndAStampIsGiven() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(StampGift), Sample("stamp-gift.txt"));

    public static void StampGift()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("NewStampTips/btnStampGain/lblStampGain  [UILabel 1 new stamps]");
        Host.Command("click LoginView(Clone)/NewStampTips/btnStampGain");
        LoginJobTests.Shows("StampGainView(Clone)/LblStampSender  [UILabel From Rival]");
        LoginJobTests.Shows("StampGainView(Clone)/LblStampContent  [UILabel For your album]");
        Host.Command("click StampGainView(Clone)/BtnOK");

        LoginJobTests.Until(() => Singleton<FriendModel>.Instance.GetEach().Count == 1);
        Host.Command("click StampView(Clone)/StampItem(Clone)/StampIconBg");
        Host.Command("click StampView(Clone)/StampItem(Clone)/StampDescBg/BtnGive");
        LoginJobTests.Shows("StampGiftView(Clone)/LblStampName  [UILabel Red apple(*2)]");
        Host.Command("click StampGiftView(Clone)/StampGiftList/StampGiftItem(Clone)");
        Host.Command("type StampGiftView(Clone)/Input Thanks");
        Host.Command("click StampGiftView(Clone)/BtnOK");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Stamp given]");
        LoginJobTests.Shows("StampView(Clone)/StampItem(Clone)/StampName  [UILabel Red appleX1]");
    }

    /// Before the final (the script's clock), the contest (3400) lists Rival with 30 flowers; the
    /// player signs up (3401, then 3400 signed up) and sends him one of 5 flowers (3404: 31 now).
    [Fact]
    public void ThePlayerSignsUpForTheBeautyContestAndSendsAFlower() => LoginJobTests.Run(typeof(LobbyShopTests), nameof(Beauty), Sample("beauty.txt"));

    public static void Beauty()
    {
        const string rival = "BeautyView(Clone)/Vote/BeautyVoteItem(Clone)/GoInfo/";
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnBeauty");
        LoginJobTests.Shows(rival + "LblRose  [UILabel 30]");
        LoginJobTests.Shows("BeautyView(Clone)/btnSignUp/Label  [UILabel Sign up]");
        Host.Command("click BeautyView(Clone)/btnSignUp");
        LoginJobTests.Shows("BeautySignView(Clone)/LblPersonName  [UILabel Tester]");
        Host.Command("click BeautySignView(Clone)/BtnCommit");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Shows("BeautyView(Clone)/btnSignUp/Label  [UILabel My sign-up]");

        Host.Command("click " + rival + "btnGift2");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Flowers sent]");
        LoginJobTests.Shows(rival + "LblRose  [UILabel 31]");
        LoginJobTests.Shows("BeautyView(Clone)/BtnFlower2/Flower2Num  [UILabel 4]");
    }
}
