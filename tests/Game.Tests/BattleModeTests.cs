using System.IO;
using System.Linq;
using Com.Game.Behavior.Model;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The battle modes and the jobs in battle against the game server stand-in, each played from its
/// sample script in stubs/GameServer/sample (census core.md 2.5, modules.md J13, J15, J31).
[Collection(LoginJobTests.Proxy)]
public class BattleModeTests
{
    private static void Play(string session, string sample) => LoginJobTests.Run(typeof(BattleModeTests), session,
        LoginJobTests.SampleScript(sample));

    /// Leaves the battle from the HUD's settings, as a player does.
    internal static void Leave()
    {
        Host.Command("click MainView(Clone)/TopRight/BtnSetting");
        Host.Command("click SettingView(Clone)/BtnBack");
        Host.Command("click ConfirmView(Clone)/BtnSure");
    }

    /// Free mode (btnStart, 1100 type 0): today's best on the HUD, a death, relive, and leaving to the lobby.
    [Fact]
    public void FreeModeShowsTodaysBestRelivesAndLeaves() => Play(nameof(Free), "free.txt");

    public static void Free()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        Assert.Equal(FightMode.Free, Singleton<FightModel>.Instance.mode);
        LoginJobTests.Shows("MainView(Clone)/TopLeft/TodayBest/lblBest  [UILabel Today's best: Rival (30)]");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("MainView(Clone)/TopLeft/Time"));

        LoginJobTests.Until(() => World.myself.isDead && Singleton<EndView>.Instance.isOpened);
        Host.Command("click EndView(Clone)/BtnCancel");
        LoginJobTests.Until(() => !World.myself.isDead);
        Leave();
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Assert.False(World.isInBattle);
        Assert.Empty(errors);
    }

    /// Time-limited mode (btnPvp while the kill mode is closed, 1100 type 1): the room's end time
    /// counts down on the HUD; at its end the room times out, the final ranks and result follow.
    [Fact]
    public void LimitModeCountsDownAndEndsWithTheFinalRanks() => Play(nameof(Limit), "limit.txt");

    public static void Limit()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("LoginView(Clone)/Login/btnPvp2"));
        Host.Command("click LoginView(Clone)/Login/btnPvp");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        Assert.Equal(FightMode.Limit, Singleton<FightModel>.Instance.mode);
        LoginJobTests.Shows("MainView(Clone)/TopLeft/TodayBest/lblBest  [UILabel Best ever: Third (20)]");
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains("MainView(Clone)/TopLeft/Time/lblTime  [UILabel [FF5045]00:0")));

        LoginJobTests.Shows("MainView(Clone)/TopLeft/Time/lblTime  [UILabel 00:00]");
        Assert.True(World.isRoomTimeout);
        LoginJobTests.Until(() => Singleton<FightRankView>.Instance.isOpened);
        LoginJobTests.Shows("FightRankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Rival]");
        Host.Command("click FightRankView(Clone)/BtnClose");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Assert.False(World.isInBattle);
        Assert.Empty(errors);
    }

    /// Team mode (btnSurvival, 1100 type 2): the player leads team Red; the team ranks on the HUD
    /// (1422) and at the end (1423) in the final ranks, each name after its team.
    [Fact]
    public void TeamModeShowsTheTeamRanks() => Play(nameof(Team), "team.txt");

    public static void Team()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnSurvival");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        Assert.Equal(FightMode.Team, Singleton<FightModel>.Instance.mode);
        Assert.Equal(1, World.myself.camp);
        Assert.True(World.myself.isFamilyWarTeamLeader);
        LoginJobTests.Shows("my/lblMyName  [UILabel Red队（1）]");
        LoginJobTests.Shows("other/lblName  [UILabel Blue队（1）]");

        LoginJobTests.Until(() => Singleton<FightRankView>.Instance.isOpened);
        LoginJobTests.Shows("RankItem(Clone)/LblName  [UILabel [Blue][Rival]]");
        LoginJobTests.Shows("RankItem(Clone)/LblName  [UILabel [Red][Tester]]");
        Host.Command("click FightRankView(Clone)/BtnClose");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Assert.Empty(errors);
    }

    /// Reporting from the final ranks (J31): Rival reported with a reason of report.xml (1115, its
    /// row then says Reported), the robot Botty reported locally.
    [Fact]
    public void ReportFromTheFinalRanksMarksTheRows() => Play(nameof(Report), "report.txt");

    public static void Report()
    {
        const string row = "FightRankView(Clone)/RankList/RankItem(Clone)/GoReport/";
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnPvp");
        LoginJobTests.Shows("FightRankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Botty]");
        Host.Command("click FightRankView(Clone)/Title/BtnTitleReport");
        LoginJobTests.Until(() => Host.Screen().Count(l => l.EndsWith(row + "BtnReport")) == 2);

        Host.Command("click " + row + "BtnReport");
        LoginJobTests.Shows("ReportView(Clone)/LblReportName  [UILabel Rival]");
        Host.Command("click ReportView(Clone)/BtnDefault");
        LoginJobTests.Shows("ActionList/ActionItem(Clone)/LblAct  [UILabel Rude name]");
        Host.Command("click ReportView(Clone)/GoAction/ActionList/ActionItem(Clone)");
        LoginJobTests.Shows("ReportView(Clone)/BtnDefault/Label  [UILabel Cheating]");
        Host.Command("click ReportView(Clone)/BtnSure");
        LoginJobTests.Until(() => Singleton<ReportModel>.Instance.IsPlayerBeReport(2002));
        Assert.False(Singleton<ReportView>.Instance.isOpened);

        Host.Command("click " + row + "BtnReport");
        LoginJobTests.Shows("ReportView(Clone)/LblReportName  [UILabel Botty]");
        Host.Command("click ReportView(Clone)/BtnSure");
        Assert.True(Singleton<ReportModel>.Instance.IsPlayerBeReport(3003));
        LoginJobTests.Until(() => Host.Screen().Count(l => l.EndsWith(row + "LblReported  [UILabel Reported]")) == 2);
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith(row + "BtnReport"));

        // Rival's honesty (1316 repute 80) from Rival's profile, reached from the friend list
        Host.Command("click FightRankView(Clone)/BtnClose");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened);
        Host.Command("click LoginView(Clone)/btnFriend");
        LoginJobTests.Shows("FriendItem(Clone)/LbName  [UILabel Rival]");
        Host.Command("click FriendView(Clone)/FriendList/FriendItem(Clone)/BtnPersonCenter");
        LoginJobTests.Shows("OtherCenterView(Clone)/GoPCView/LblPersonName  [UILabel Rival]");
        Host.Command("click OtherCenterView(Clone)/GoPCView/GoHonesty");
        LoginJobTests.Shows("HonestyView(Clone)/LblHonesty  [UILabel 80]");
        LoginJobTests.Shows("HonestyView(Clone)/LblTips  [UILabel A fair player]");
        Assert.Empty(errors);
    }

    /// A stamp picked up in battle (J13): the server's stamp (2505) on the map, the own snake runs
    /// into it (2508); it is shown in the battle (2509), owned (2501), and the lobby tips it (2502).
    [Fact]
    public void StampOnTheMapIsPickedUpAndTippedInTheLobby() => Play(nameof(Pickup), "pickup.txt");

    public static void Pickup()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => SceneManager.Instance.EntityList.ContainsKey(3));
        LoginJobTests.Shows("MainView(Clone)/TopRight/NewStamp/LblStampName  [UILabel Yellow banana]");
        LoginJobTests.Until(() => !SceneManager.Instance.EntityList.ContainsKey(3));
        Assert.Equal(1u, Singleton<StampModel>.Instance.stamps[3].count);

        Leave();
        LoginJobTests.Shows("LoginView(Clone)/NewStampTips/btnStampGain/lblStampGain  [UILabel 1 new stamps]");
        Assert.Empty(errors);
    }

    /// An achievement earned in battle (J15): the 3502 push waits while the battle goes on and
    /// AchieveGotView shows it when the lobby opens again.
    [Fact]
    public void AchievementGotInBattleShowsInTheLobby() => Play(nameof(AchieveGot), "achievegot.txt");

    public static void AchieveGot()
    {
        LoginJobTests.BootToLobby();
        var errors = LoginJobTests.Errors();
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => Singleton<AchievementModel>.Instance.fightAchieveGot.Count == 1);
        Assert.False(Singleton<AchieveGotView>.Instance.isOpened);

        Leave();
        LoginJobTests.Shows("AchievementGotView(Clone)/LblName  [UILabel First win]");
        LoginJobTests.Shows("AchievementGotView(Clone)/LblDescTip  [UILabel Win 1 battle]");
        LoginJobTests.Shows("AchievementGotView(Clone)/LblAddScore  [UILabel  +5]");
        Assert.Empty(Singleton<AchievementModel>.Instance.fightAchieveGot);
        Host.Command("click AchievementGotView(Clone)/BtnClose");
        LoginJobTests.Until(() => !Singleton<AchieveGotView>.Instance.isOpened);
        Assert.Empty(errors);
    }
}
