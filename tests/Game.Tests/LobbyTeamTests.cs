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

    /// The lobby's Elo button shows the player's Elo score (2814); his Elo team (2801, 2800) shows
    /// each member's score, Rival's after he joins (2804, 2810); the team's match (1116) ends in the
    /// Elo result (1436), his score and its change.
    [Fact]
    public void EloTeamShowsTheScoresAndItsResult() => Sample(nameof(EloTeam), "lobby-team-elo.txt");

    public static void EloTeam()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/Login/btnTeamElo");
        LoginJobTests.Shows("TeamEloView(Clone)/LbScore  [UILabel 1250]");
        LoginJobTests.Shows("TeamEloView(Clone)/LbRank  [UILabel Better than 62% of players]");
        Host.Command("click TeamEloView(Clone)/BtnTeam");
        LoginJobTests.Shows("InfoBg/LblGrade  [UILabel 1250]");
        Host.Command("click TeamView(Clone)/Members/MemberDetail(Clone)#2/HeadBtn");
        LoginJobTests.Shows("PlayerItem(Clone)/LblName  [UILabel Rival]");
        Host.Command("click InviteMainView(Clone)/PlayerList/PlayerListRoot/PlayerItem(Clone)/BtnInvite");
        LoginJobTests.Shows("InfoBg/LblGrade  [UILabel 1180]");

        Host.Command("click InviteMainView(Clone)/BtnClose");
        Host.Command("click TeamView(Clone)/BtnStart");
        LoginJobTests.Shows("MyRankList/MyRankItem(Clone)/GoScore/LblScore  [UILabel Score 1262 (+12)]");
        LoginJobTests.Shows("TeamEloResultView(Clone)/GoTeamReward/LblRewardNum  [UILabel +20]");
    }

    private static void Sample(string session, string script) => LoginJobTests.Run(typeof(LobbyTeamTests), session,
        LoginJobTests.SampleScript(script));
}
