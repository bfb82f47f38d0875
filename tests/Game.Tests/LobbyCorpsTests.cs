using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The corps (J24) from LoginView's button against the game server stand-in, with the reply script
/// stubs/GameServer/sample/corps.txt.
[Collection(LoginJobTests.Proxy)]
public class LobbyCorpsTests
{
    /// Sign-up is open (the 2410 push after the log-in shows the button); the recommended corps (2409)
    /// list Vipers, whose password is asked; joining with it (2401) is answered after the server's 2410
    /// push of the corps, so the player's corps page (2406) opens with its members.
    [Fact]
    public void JoiningACorpsWithItsPasswordOpensItsPage() => LoginJobTests.Run(typeof(LobbyCorpsTests), nameof(Join), LoginJobTests.SampleScript("corps.txt"));

    public static void Join()
    {
        const string item = "CorpsListView(Clone)/CorpsList/CorpsItem(Clone)/";
        OpenCorps();
        LoginJobTests.Shows(item + "LblCName  [UILabel Vipers]");
        LoginJobTests.Shows(item + "LblMembers  [UILabel 3/10]");

        Host.Command("click " + item + "BtnJoin");
        Host.Command("type CorpsJoinPwView(Clone)/inputPassword snake");
        Host.Command("click CorpsJoinPwView(Clone)/BtnSure");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Joined the corps]");
        LoginJobTests.Shows("CorpsMemberView(Clone)/LbCorpsName  [UILabel Vipers]");
        LoginJobTests.Shows("CorpsMemberView(Clone)/LbLeader  [UILabel Leader: Rival]");
        LoginJobTests.Shows("MemberRoot/MemberItem(Clone)/LblName  [UILabel Tester]");
        Assert.Equal(601UL, Singleton<CorpsModel>.Instance.MyTeamId);
        Assert.False(Singleton<CorpsListView>.Instance.isOpened);
    }

    /// With 30 gold leaves (1502) the corps is paid in leaves; creating Adders (2400) is answered after
    /// the server's 2410 push of the new corps, so the player's own page (2406) opens with the leader's
    /// buttons.
    [Fact]
    public void CreatingACorpsOpensTheLeadersPage() => LoginJobTests.Run(typeof(LobbyCorpsTests), nameof(Create), LoginJobTests.SampleScript("corps.txt"));

    public static void Create()
    {
        OpenCorps();
        Host.Command("click CorpsListView(Clone)/BtnCreate");
        LoginJobTests.Shows("CorpsCreateView(Clone)/BtnCCandy/LblCCandy  [UILabel 20]");
        Host.Command("type CorpsCreateView(Clone)/inputName Adders");
        Host.Command("type CorpsCreateView(Clone)/inputPassword fang");
        Host.Command("click CorpsCreateView(Clone)/BtnCreateDo");
        Host.Command("click CorpsCreateView(Clone)/GoConfirm/BtnSure");
        LoginJobTests.Shows("CorpsMemberView(Clone)/LbCorpsName  [UILabel Adders]");
        LoginJobTests.Shows("CorpsMemberView(Clone)/BtnDismiss/Label  [UILabel Dismiss corps]");
        Assert.Equal(603UL, Singleton<CorpsModel>.Instance.MyTeamId);
        Assert.False(Singleton<CorpsCreateView>.Instance.isOpened);
    }

    /// The lobby's corps button, shown by the 2410 push after the log-in, with the 2419 tip closed.
    private static void OpenCorps()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => Host.Screen().Any(l => l.EndsWith("LoginView(Clone)/btnCorps")));
        Host.Command("click LoginView(Clone)/btnCorps");
        LoginJobTests.Until(() => Host.Screen().Any(l => l.Contains("ConfirmView(Clone)/TextContainer/LblText  [UILabel Next match: 2027-01-0")));
        Host.Command("click ConfirmView(Clone)/BtnOk");
    }
}
