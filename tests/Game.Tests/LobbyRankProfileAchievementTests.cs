using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from the lobby's own buttons against the game server stand-in: rankings, the
/// player's profile, achievements.
[Collection(LoginJobTests.Proxy)]
public class LobbyRankProfileAchievementTests
{
    /// The area board (type 100 = area 20 + 80): two rivals and the player at rank 3.
    [Fact]
    public void RankViewRequestsTheBoardAndShowsItsRows() => Lobby(nameof(Ranks), "on 1300\n  send 1300 u16:100 u16:1 u16:15 u32:1 u64:1001 u8:3 str:Tester u8:1 str:Home i32:7 i8:0 i16:0 i8:0 i16:3"
        + " u64:2002 u8:1 str:Rival u8:1 str:Lakeside i32:120 i8:0 i16:0 i8:0 u64:3003 u8:2 str:Third u8:2 str:Hilltop i32:60 i8:0 i16:0 i8:0"
        + " u64:1001 u8:3 str:Tester u8:1 str:Home i32:7 i8:0 i16:0 i8:0\n");

    public static void Ranks()
    {
        OpenFromLobby("btnRank");
        // The rows are kept in screen order, so the sequence checks below also check the order of
        // the board.
        string[] rows = Host.Screen().Where(l => l.Contains("RankList/RankItem(Clone)/")).ToArray();
        // The player appears among the rows as well as in MyItem, so three names are expected for
        // the two rivals plus the player.
        Assert.Equal(new[] { "Rival", "Third", "Tester" }, rows.Where(l => l.Contains("/LblName ")).Select(l => l.Split("[UILabel ")[1].TrimEnd(']')));
        // The grades are compared row by row in the same order as the names above.
        Assert.Equal(new[] { "Gold", "Gold", "Silver" }, rows.Where(l => l.Contains("/LblGrade ")).Select(l => l.Split("[UILabel ")[1].TrimEnd(']')));
        // Counting both locations together requires each rival's row to show its own location
        // exactly once.
        Assert.Equal(2, rows.Count(l => l.Contains("/LblLocation  [UILabel Lakeside]") || l.Contains("/LblLocation  [UILabel Hilltop]")));
        // MyItem is the player's own row, kept apart from the list, and its sprite must match the
        // player's rank of 3.
        LoginJobTests.Shows("RankView(Clone)/MyItem/ImgRank  [UISprite NO3]");
    }

    /// The player's own profile (push flag 0: the view opens).
    internal const string OwnProfile = "on 1316\n  send 1316 u64:1001 str: u32:0 str:Tester str:\"Hi there\" u32:42 u32:7 u8:0 u32:30 u8:1 u8:1"
        + " str:Home u8:3 u8:5 u8:0 u8:0 u64:3600 u64:0 u32:0 u64:0 str: i16:0 u64:0 u32:0 u32:0 u32:0 u32:0 u32:0 u32:0\n";

    /// The profile and the answers to a new name, gender, signature and star sign (Cancer); the grade
    /// view.
    [Fact]
    public void ProfileShowsThePlayerAndSendsTheEdits() => Lobby(nameof(Profile), OwnProfile + "on 1306\n  send 1306 u8:0\non 1314\n  send 1314 u8:1 u8:0\n"
        + "on 1307\n  send 1307 u8:0\non 1315\n  send 1315 u8:1 u8:4\n");

    public static void Profile()
    {
        const string pc = "PersonCenterView(Clone)/GoPCView/";
        OpenFromLobby("GoPersonInfo");
        LoginJobTests.Shows(pc + "LblPersonName  [UILabel Tester]");
        LoginJobTests.Shows(pc + "inputDesc  [UIInput Hi there]");
        LoginJobTests.Shows(pc + "GoLocation/LblLocation  [UILabel Home]");
        // Gemini is the sign before any edit; choosing BtnStar0 below must turn it into Cancer.
        LoginJobTests.Shows(pc + "GoMyStar/LblMyStar  [UILabel Gemini]");
        LoginJobTests.Shows(pc + "GoSex/ImgSexIcon  [UISprite icon_boy]");

        // The name edit runs in three steps: open the editor, type the new name, then confirm.
        Host.Command("click " + pc + "BtnEditName");
        Host.Command("type PersonCenterView(Clone)/GoEditName/inputName Newname");
        Host.Command("click PersonCenterView(Clone)/GoEditName/BtnEditNameDo");
        Host.Command("click " + pc + "GoSex");
        Host.Command("click PersonCenterView(Clone)/GoSexSelect/BtnGirl");
        // A single wait covers the answers to both the name and the gender edits before either is
        // checked.
        Host.Wait(1f);
        LoginJobTests.Shows(pc + "LblPersonName  [UILabel Newname]");
        // The model is checked as well as the label, so the name must be stored after the server's
        // answer, not only shown.
        Assert.Equal("Newname", Singleton<PersonCenterModule>.Instance.myPcData.name);
        LoginJobTests.Shows(pc + "GoSex/ImgSexIcon  [UISprite icon_girl]");

        Host.Command("type " + pc + "inputDesc Snakes rule");
        // Typing alone sends nothing; the signature is sent when the input is submitted.
        Host.Command("submit " + pc + "inputDesc");
        Host.Command("click " + pc + "GoMyStar");
        Host.Command("click PersonCenterView(Clone)/GoStarSelect/BtnStar0");
        LoginJobTests.Shows(pc + "GoMyStar/LblMyStar  [UILabel Cancer]");
        // The signature is checked only after the star-sign step, which gives its answer time to
        // arrive.
        Assert.Equal("Snakes rule", Singleton<PersonCenterModule>.Instance.myPcData.signature);

        // the grades of grade.xml, the player's (7 stars: Silver) marked
        Host.Command("click " + pc + "BtnGradeDetail");
        LoginJobTests.Shows("GradeItem(Clone)/LblDownRank  [UILabel Below 5 go down]");
        // Only the player's grade row carries the Now label.
        Assert.Contains(Host.Screen(), l => l.EndsWith("GradeItem(Clone)/LblGradeNow  [UILabel Now]"));
    }

    /// The Games and Honors tabs of the own profile of profile.txt: its figures, grade (Silver, 2 of its
    /// stars lit) and seasons.
    [Fact]
    public void ProfileTabsShowTheFiguresAndSeasons() => LoginJobTests.Run(typeof(LobbyRankProfileAchievementTests), nameof(Tabs),
        LoginJobTests.SampleScript("profile.txt"));

    public static void Tabs()
    {
        OpenFromLobby("GoPersonInfo");
        // The error list is taken before the tab clicks and must still be empty at the end, so
        // switching tabs must log no error.
        var errors = LoginJobTests.Errors();
        Host.Command("click PersonCenterView(Clone)/MypcTab/BtnGame");
        LoginJobTests.Shows("PersonGameView(Clone)/LblAllKill  [UILabel 25]");
        // The snapshot is taken once the kill count shows, so all the game-tab checks below read
        // the same screen.
        string[] game = Host.Screen().Where(l => l.Contains("PersonGameView(Clone)/")).ToArray();
        foreach (string shown in new[] { "LblAllTime  [UILabel 1.5 hours]", "LblAllFirst  [UILabel 4]", "LblMaxKill  [UILabel 6]",
            "LblMvp  [UILabel 8]", "LblSendGift  [UILabel 11]", "LblGrade  [UILabel Silver]" })
            Assert.Contains(game, l => l.EndsWith(shown));
        // Each lit star is its own StarFg line, so two lines mean two lit stars.
        Assert.Equal(2, game.Count(l => l.Contains("GoStarImg/StarFg")));

        Host.Command("click PersonCenterView(Clone)/MypcTab/BtnHonor");
        const string item = "PersonHonorView(Clone)/HonorList/HonorListRoot/HonorItem(Clone)";
        LoginJobTests.Shows(item + "/GradeRank  [UILabel Rank 5]");
        LoginJobTests.Shows(item + "/GradeRank  [UILabel Not ranked]");
        LoginJobTests.Shows(item + "/GradeDate  [UILabel Season 2]");
        // Opening the Honors tab must close the Games view.
        Assert.False(Singleton<PersonGameView>.Instance.isOpened);
        Assert.Empty(errors);
    }

    /// The list: 1 "First win" earned (3 wins, level 1), 2 "Big eater" not yet.
    private const string AchievementList = "on 3500\n  send 3500 u64:1001 u16:15 u8:4 u32:0 i16:2 u32:1 u8:1 u32:3 i16:1 u32:$now-86400 u32:2 u8:0 u32:20 i16:0\n";

    /// The list; wearing 1 is accepted.
    [Fact]
    public void AchievementsShowAndWearingOneIsSentAndShown() => Lobby(nameof(Achievements), OwnProfile + AchievementList
        + "on 3501\n  send 3501 u32:1 i8:0\n");

    public static void Achievements()
    {
        OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/GoAchievement");
        // The wait lets the achievement list reply arrive before the score and rows are read.
        Host.Wait(1f);
        const string cell = "AchievementView(Clone)/ACMList/ACMItem(Clone)/";
        LoginJobTests.Shows("AchievementView(Clone)/LblScore  [UILabel Score: 15]");
        // The names must be in this order, the order of the list reply.
        Assert.Equal(new[] { "First win", "Big eater" }, Host.Screen().Where(l => l.Contains(cell + "LblName ")).Select(l => l.Split("[UILabel ")[1].TrimEnd(']')));
        LoginJobTests.Shows(cell + "LblTime  [UILabel Not earned yet]");
        // Exactly one row offers Wear, since only the earned achievement can be worn.
        Assert.Single(Host.Screen(), l => l.EndsWith(cell + "BtnWear/Label  [UILabel Wear]"));

        Host.Command("click " + cell + "BtnWear");
        Host.Wait(1f);
        LoginJobTests.Shows(cell + "BtnWear/Label  [UILabel Worn]");
        // After the 3501 answer, the model must record both the worn achievement and its level.
        Assert.Equal(1, Singleton<AchievementModel>.Instance.curAchieve);
        Assert.Equal(1, Singleton<AchievementModel>.Instance.curAchieveLevel);
    }

    /// "First win"'s details (AchievementDetailView): its three stages of achievement.xml, the first
    /// earned, the others with the list's count against their goals.
    [Fact]
    public void AnAchievementsDetailsShowItsStages() => Lobby(nameof(AchievementDetails), OwnProfile + AchievementList);

    public static void AchievementDetails()
    {
        const string stage = "AchievementDetailView(Clone)/ACMItem(Clone)/";
        OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/GoAchievement");
        LoginJobTests.Shows("AchievementView(Clone)/LblScore  [UILabel Score: 15]");
        // BtnBg of the first row opens that achievement's details.
        Host.Command("click AchievementView(Clone)/ACMList/ACMItem(Clone)/BtnBg");
        LoginJobTests.Shows("AchievementDetailView(Clone)/LblTitle  [UILabel First win]");
        LoginJobTests.Shows(stage + "LblDesc  [UILabel Win 50 battles]");
        // The progress label shows the count from the list against the goal of a stage that is not
        // yet earned.
        LoginJobTests.Shows(stage + "LblTime  [UILabel Progress 3/10]");
        // At least one stage's time label must end in "earned".
        Assert.Contains(Host.Screen(), l => l.Contains(stage + "LblTime  [UILabel ") && l.EndsWith(" earned]"));
    }

    /// Runs a session against the log-in replies plus the job's own.
    private static void Lobby(string session, string replies)
    {
        // Same composition as Run in the mail and sign-in tests: the log-in script first, then the
        // job's replies.
        LoginJobTests.Run(typeof(LobbyRankProfileAchievementTests), session, LoginJobTests.LoginScript + replies);
    }

    /// Boots to the lobby and clicks one of its buttons.
    internal static void OpenFromLobby(string button)
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/" + button);
        // The wait gives the view and the replies it asks for a second to arrive before the
        // session's first check.
        Host.Wait(1f);
    }
}
