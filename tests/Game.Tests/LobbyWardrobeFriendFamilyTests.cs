using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from the lobby's own buttons against the game server stand-in: the wardrobe (chest),
/// friends, the family.
[Collection(LoginJobTests.Proxy)]
public class LobbyWardrobeFriendFamilyTests
{
    /// 50 balloons, 20 candies, 5 leaves, skin 140001 owned, the Lucky draw (model 1) in use, lights 1
    /// and 2, light 1 in use, no shines or wings; no sales limits; using 140001 is accepted; a tapped
    /// skin opens its detail.
    [Fact]
    public void WardrobeShowsTheOwnedSkinsAndUsingOneIsSentAndShown() => Lobby(nameof(Wardrobe),
        "on 1500\n  send 1500 u32:50 u32:20 u32:5 i16:1 u32:140001 i16:2 u8:1 u8:2 i16:0 u8:1 u32:0 i16:0 u32:0\n"
        + "on 1504\n  send 1504 i16:0\non 1505\n  send 1505 u32:140001 u8:1\n");

    public static void Wardrobe()
    {
        const string cell = "ChestView(Clone)/ChestDetail/GoChestList/ChestList/ChestListRoot/SnakeItem(Clone)/";
        OpenFromLobby("btnChest");
        LoginJobTests.Shows("ChestView(Clone)/GoTopView/BallNum  [UILabel 50]");
        LoginJobTests.Shows(cell + "LblName  [UILabel Blue snake]");
        Assert.Single(Host.Screen(), l => l.EndsWith(cell + "BtnUse"));
        Assert.Single(Host.Screen(), l => l.EndsWith(cell + "GoStatus/LblUseStatus  [UILabel In use]"));

        Host.Command("click " + cell + "BtnUse");
        LoginJobTests.Until(() => Singleton<LoginModel>.Instance.snakeModel == 140001);
        // the name label of each cell, then its status when in use: only the Blue snake is in use now
        string[] shown = Host.Screen().Where(l => l.Contains(cell + "LblName ") || l.EndsWith(cell + "GoStatus/LblUseStatus  [UILabel In use]")).ToArray();
        Assert.Single(shown, l => l.EndsWith("[UILabel In use]"));
        Assert.EndsWith("[UILabel Blue snake]", shown[System.Array.FindIndex(shown, l => l.EndsWith("[UILabel In use]")) - 1]);

        Host.Command("click " + cell.TrimEnd('/'));
        LoginJobTests.Shows("SnakeDetailView(Clone)/BtnUse/Label  [UILabel Use]");
        Host.Command("click SnakeDetailView(Clone)/ImgMask");
        Host.Command("click ChestView(Clone)/ChestDetail/ChestSecondTab/BtnStab3");
        LoginJobTests.Shows("FxLightItem(Clone)/LblName  [UILabel Red light]");
        LoginJobTests.Shows("FxLightItem(Clone)/GoStatus/LblUseStatus  [UILabel In use]");
    }

    /// Rival (2002), the one player followed.
    private const string Rival = "u64:2002 str:Rival u8:1 u8:1 u32:120 str:Lakeside str: u8:1 u8:0 u8:0";

    /// The counts (1600), the follow list (1614), then unfollowing (1608) and following again (1603).
    [Fact]
    public void FriendsShowTheFollowsAndUnfollowAndFollowAreSentAndShown() => Lobby(nameof(Friends),
        "on 1600\n  send 1600 u64:1001 u32:1 u32:0 u32:0\non 1614\n  send 1614 u64:1001 u32:0 u32:1 u8:1 u32:1 i16:1 " + Rival + "\n"
        + "on 1608\n  send 1608 u8:0\non 1603\n  send 1603 u8:0 " + Rival + "\n");

    public static void Friends()
    {
        const string item = "FriendView(Clone)/FriendList/FriendItem(Clone)/";
        OpenFromLobby("btnFriend");
        LoginJobTests.Shows(item + "LbName  [UILabel Rival]");
        LoginJobTests.Shows(item + "LbLocation  [UILabel Lakeside]");
        LoginJobTests.Shows("FriendView(Clone)/BtnFollow/LbFollow  [UILabel Following 1]");
        LoginJobTests.Shows(item + "BtnRight/BtnAddFollow/background  [UISprite button-yiguanzhu]");

        Host.Command("click " + item + "BtnRight/BtnAddFollow");
        LoginJobTests.Until(() => Singleton<FriendModel>.Instance.GetFollowCount() == 0);
        LoginJobTests.Shows(item + "BtnRight/BtnAddFollow/background  [UISprite button-guanzhu]");

        Host.Command("click " + item + "BtnRight/BtnAddFollow");
        LoginJobTests.Until(() => Singleton<FriendModel>.Instance.GetFollowCount() == 1);
        LoginJobTests.Shows(item + "BtnRight/BtnAddFollow/background  [UISprite button-yiguanzhu]");
    }

    /// No family yet: the nearby families (1927) show "Snakepit" (fid 501, level 1, 12 members,
    /// 800 m away, head Rival); applying to join it (1901) is accepted.
    [Fact]
    public void FamilyNearbyShowsAFamilyAndJoiningIsSentAndAnswered() => Lobby(nameof(Family),
        "on 1927\n  send 1927 i16:1 u64:501 u8:1 str:Snakepit u16:12 u8:1 u32:800 u64:2002 u8:1 str:Rival\non 1901\n  send 1901 u8:0\n");

    public static void Family()
    {
        const string item = "FamilyNearView(Clone)/GoNear/NearList/NearRoot/NearItem(Clone)/";
        OpenFromLobby("btnFamily");
        foreach (string shown in new[] { "LblName  [UILabel Snakepit]", "LblMember  [UILabel 12/30]", "GoPatriarch/LblPName  [UILabel Rival]" })
            LoginJobTests.Shows(item + shown);

        Host.Command("click " + item + "BtnJoin");
        LoginJobTests.Shows("[UILabel Application sent]");
    }

    /// Runs a session against the log-in replies plus the job's own.
    private static void Lobby(string session, string replies) => LoginJobTests.Run(typeof(LobbyWardrobeFriendFamilyTests), session, LoginJobTests.LoginScript + replies);

    private static void OpenFromLobby(string button) => LobbyRankProfileAchievementTests.OpenFromLobby(button);
}
