using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The family war (J23) from the lobby's button against the game server stand-in, with the reply
/// script stubs/GameServer/sample/family-war.txt.
[Collection(LoginJobTests.Proxy)]
public class LobbyFamilyWarTests
{
    /// The head of Snakepit opens the war (2300, 2301): Rival's team of 2 of 5 offers Join; applying
    /// (2306) is sent, and once Rival takes the player in the war info names him the team leader.
    [Fact]
    public void AWarTeamIsAppliedToAndThePlayerIsInIt() => LoginJobTests.Run(typeof(LobbyFamilyWarTests), nameof(Apply), LoginJobTests.SampleScript("family-war.txt"));

    public static void Apply()
    {
        const string team = "FamilyWarView(Clone)/GoMyFamily/MyTeamList/MyTeamRoot/MyTeamItem(Clone)/";
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/btnFamilyWar");
        Host.Command("click LoginView(Clone)/btnFamilyWar");
        LoginJobTests.Shows("FamilyWarView(Clone)/GoMyFamily/GoMyFamilyInfo/MyFamilyName  [UILabel Snakepit]");
        LoginJobTests.Shows(team + "LblLeaderName  [UILabel Rival]");
        LoginJobTests.Shows(team + "BtnMembers/Label  [UILabel 2/5]");
        LoginJobTests.Shows(team + "BtnHandle/Label  [UILabel Join]");

        Host.Command("click " + team + "BtnHandle");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Application sent]");
        LoginJobTests.Shows("FamilyWarView(Clone)/LblMyStatus  [UILabel Your team leader: Rival]");
        LoginJobTests.Shows(team + "BtnHandle/Label  [UILabel Leave team]");
        Assert.Equal(31UL, Singleton<FamilyWarModel>.Instance.familyWarData.myTeamId);
    }
}
