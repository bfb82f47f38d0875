using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// An online battle driven by the game server stand-in: match, enter, own snake, a move, a death, leave.
[Collection(LoginJobTests.Proxy)]
public class OnlineBattleTests
{
    /// The heartbeat's clock a Saturday noon: the kill mode is open on Saturdays (survivalOpenLimit_w).
    private const string KillModeClock = "on 1004\n  send 1004 u64:1716033600000\n";

    /// The match (1100) puts the player in room map 110004 (1101) with the own snake Tester (1410); the
    /// lines that follow it go on under the same 1100.
    private const string OwnSnakeInRoom = "on 1100\n  send 1100 i8:2\n  after 0.5 send 1101 u32:110004 i32:0 i32:0 u8:3 u8:0 u8:0\n"
        + "  after 1 send 1410 u64:1001 u16:1 str:Tester u32:140003 u32:0 u32:1 u32:0 u32:0 u8:0 u8:0 u8:0 str:Home u32:0"
        + " u16:0 u16:500 u16:10 u16:10 u32:10 i16:0 i16:0 u8:0 u8:0 i16:1 i16:-300 i16:0\n";

    [Fact]
    public void BattleFollowsTheServerUntilDeathAndLeavesToTheLobby()
    {
        LoginJobTests.Run(typeof(OnlineBattleTests), nameof(Battle), LoginJobTests.LoginScript + KillModeClock + OwnSnakeInRoom
            + "  after 2 send 1416 u16:1 i16:300 i16:0 u16:0\n"
            + "  after 3.5 send 1414 u16:1 i16:300 i16:0 u64:2002 str:Rival u32:10 u8:0 u8:0 u8:0 u8:3 u8:0\n"
            + "on 1104\n  send 1104 i32:1\n");
    }

    public static void Battle()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnPvp2");
        LoginJobTests.Shows("Match/LblMatch  [UILabel Matching... 2]");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        Assert.Equal(FightMode.Kill, Singleton<FightModel>.Instance.mode);
        Assert.Equal(1UL, World.myself.sceneId);
        Assert.Empty(errors);

        // the own snake moves only toward the server's target
        LoginJobTests.Until(() => World.myself.pos.x > 1f);

        LoginJobTests.Until(() => World.myself.isDead && Singleton<EndView>.Instance.isOpened);
        Assert.Contains(Host.Screen(), l => l.EndsWith("Other/LbSnake  [UILabel Knocked out by Rival (length 10)]"));
        Host.Command("click EndView(Clone)/BtnBack");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Assert.False(World.isInBattle);
    }

    /// The radar (1420) with six top snakes: places four to six take the three spare markers.
    [Fact]
    public void TheRadarMarksSixTopSnakes()
    {
        LoginJobTests.Run(typeof(OnlineBattleTests), nameof(Radar), LoginJobTests.LoginScript + KillModeClock + OwnSnakeInRoom
            + "  after 2 send 1420 i16:6 i16:100 i16:0 i16:200 i16:0 i16:300 i16:0 i16:400 i16:0 i16:500 i16:0 i16:600 i16:0 i16:0\n");
    }

    public static void Radar()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnPvp2");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        LoginJobTests.Until(() => Host.Screen().Any(l => l.EndsWith("Radar/point_1  [UISprite ]")));
        Assert.Equal(3, Host.Screen().Count(l => l.EndsWith("Radar/point_3(Clone)  [UISprite ]")));
        Assert.Empty(errors);
    }

    /// A server move shorter than the distance the snake covers in the client's delay: the head still
    /// goes toward it.
    [Fact]
    public void TheHeadFollowsAShortServerMove()
    {
        LoginJobTests.Run(typeof(OnlineBattleTests), nameof(ShortMove), LoginJobTests.LoginScript + KillModeClock + OwnSnakeInRoom
            + "  after 2 send 1416 u16:1 i16:20 i16:0 u16:0\n");
    }

    public static void ShortMove()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/Login/btnPvp2");
        LoginJobTests.Until(() => World.isInBattle && World.myself.canStartMove);
        LoginJobTests.Until(() => World.myself.pos.x > 0.05f);
    }

    /// The result of grade.txt (1308) raises the stars from none to 5, Bronze to Silver, with 3 MVPs: the
    /// grade view, then the MVP view, then the final ranks.
    [Fact]
    public void AGradeChangeAndAnMvpShowBeforeTheFinalRanks() => LoginJobTests.Run(typeof(OnlineBattleTests), nameof(GradeAndMvp),
        LoginJobTests.SampleScript("grade.txt"));

    public static void GradeAndMvp()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnPvp");
        LoginJobTests.Shows("FightGradeView(Clone)/FightGradeViewTitle  [UILabel Grade up!]");
        LoginJobTests.Shows("FightGradeView(Clone)/GradeName  [UILabel Silver]");
        Host.Command("click FightGradeView(Clone)/FightGradeViewMask");
        LoginJobTests.Shows("MvpView(Clone)/LblMvpNum  [UILabel 我的第3次MVP]");
        Host.Command("click MvpView(Clone)/ViewMask");
        LoginJobTests.Shows("FightRankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Tester]");
        Assert.Empty(errors);
    }

    [Fact]
    public void RefusedMatchShowsItsMessageAndStaysInTheLobby()
    {
        LoginJobTests.Run(typeof(OnlineBattleTests), nameof(Refused), LoginJobTests.LoginScript + KillModeClock + "on 1100\n  send 1100 i8:-4\n");
    }

    public static void Refused()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/Login/btnPvp2");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel This mode is not open now]");
        Assert.Contains(Host.Screen(), l => l.EndsWith("LoginView(Clone)/Login/btnPvp2"));
        Assert.False(World.isInBattle);
    }
}
