using UnityEngine;
using Xunit;

/// Team up jobs against the game server stand-in, each with its own reply script of
/// stubs/GameServer/sample: the normal team (17xx) and the Elo team (28xx).
[Collection(LoginJobTests.Proxy)]
public class LobbyTeamTests
{
    /// The lobby's team button makes a team (1701, 1700); Rival, invited from the friends' list
    /// (1613, 1704), joins (1710, 1700); the player leaves (1709) and Viper's invite (1706) is
    /// accepted (1707): her team shows.
    [Fact]
    public void NormalTeamInvitesAFriendAndAnInviteIsAccepted() => Sample(nameof(NormalTeam), "lobby-team.txt");

    public static void NormalTeam()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/Login/btnTeam");
        LoginJobTests.Shows("TeamView(Clone)/LblTitle  [UILabel Tester's team]");
        Host.Command("click TeamView(Clone)/Members/MemberDetail(Clone)#2/HeadBtn");
        LoginJobTests.Shows("PlayerItem(Clone)/LblName  [UILabel Rival]");
        Host.Command("click InviteMainView(Clone)/PlayerList/PlayerListRoot/PlayerItem(Clone)/BtnInvite");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Rival joined the team]");
        LoginJobTests.Shows("InfoBg/LblPlayer  [UILabel Rival]");

        Host.Command("click InviteMainView(Clone)/BtnClose");
        Host.Command("click TeamView(Clone)/BtnClose");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Shows("InviteView(Clone)/LblName  [UILabel Viper]");
        Host.Command("click InviteView(Clone)/BtnYes");
        LoginJobTests.Shows("TeamView(Clone)/LblTitle  [UILabel Viper's team]");
        LoginJobTests.Shows("InfoBg/LblPlayer  [UILabel Viper]");
    }

    private static void Sample(string session, string script) => LoginJobTests.Run(typeof(LobbyTeamTests), session,
        LoginJobTests.SampleScript(script));
}
