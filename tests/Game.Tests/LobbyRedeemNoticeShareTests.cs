using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs without a Control: the redeem code over HTTP (J32), the notice and activity board
/// (J34); and the share page with its balloons and friend-invite reward (J20).
[Collection(LoginJobTests.Proxy)]
public class LobbyRedeemNoticeShareTests
{
    /// The own profile holds the exchange button; the code goes to the exchange URL, and the
    /// stand-in's http/api/exchange.json answers it as used.
    [Fact]
    public void RedeemCodeIsSentAndItsAnswerShown() => LoginJobTests.Run(typeof(LobbyRedeemNoticeShareTests), nameof(Redeem), LoginJobTests.LoginScript + LobbyRankProfileAchievementTests.OwnProfile);

    public static void Redeem()
    {
        LobbyRankProfileAchievementTests.OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/BtnExchange");
        Host.Command("type RedeemCodeView(Clone)/InputDesc SNAKE2024");
        Host.Command("click RedeemCodeView(Clone)/BtnExchange");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel That code has been used already]");
    }

    /// Two banners of notice_view.xml; the shown one (the second) opens the wardrobe.
    [Fact]
    public void NoticeBoardShowsTheBannersAndOpensTheActivity() => LoginJobTests.Run(typeof(LobbyRedeemNoticeShareTests), nameof(Notice), LoginJobTests.LoginScript);

    public static void Notice()
    {
        LobbyRankProfileAchievementTests.OpenFromLobby("goLeftTweenBtns/btnNotice");
        LoginJobTests.Shows("NoticeView(Clone)/BtnActivity/Label  [UILabel Activities (2)]");
        Assert.Equal(3, Host.Screen().Count(l => l.EndsWith("NoticeView(Clone)/Activity/ActPicList/ActPic(Clone)")));
        Host.Command("click NoticeView(Clone)/Activity/BtnOpenView");
        LoginJobTests.Until(() => Singleton<ChestView>.Instance.isOpened && !Singleton<NoticeView>.Instance.isOpened);
    }

    /// Two balloons today and nine this month; three friends invited fill level 1, whose box is claimed.
    [Fact]
    public void ShareShowsTheBalloonsAndTheInviteBoxIsClaimed() => LoginJobTests.Run(typeof(LobbyRedeemNoticeShareTests), nameof(Share), LoginJobTests.LoginScript
        + "on 1514\n  send 1514 u32:2 u32:9\non 1507\n  send 1507 u8:1 u32:3 u8:1\non 1508\n  send 1508 u8:1 u8:0\n  send 1507 u8:2 u32:3 u8:0\n");

    public static void Share()
    {
        const string view = "ShareView(Clone)/";
        LobbyRankProfileAchievementTests.OpenFromLobby("btnShare");
        LoginJobTests.Shows(view + "GoFriend/GoFLSlider/LblProgress  [UILabel 3/3]");
        LoginJobTests.Shows(view + "GoGet/LblBallToday  [UILabel Balloons today: 2/5]");
        LoginJobTests.Shows(view + "GoGet/LblBallAll  [UILabel Balloons this month: 9/50]");

        Host.Command("click " + view + "GoFriend/BtnBox");
        LoginJobTests.Shows(view + "GoRewardTip/LblTipDesc  [UILabel Reward claimed]");
        LoginJobTests.Shows(view + "GoRewardTip/LblBallNum  [UILabel 20]");
        LoginJobTests.Shows(view + "GoFriend/GoFLSlider/LblProgress  [UILabel 3/10]");
    }
}
