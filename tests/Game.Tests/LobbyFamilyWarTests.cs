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
        foreach (string shown in new[] { "LblLeaderName  [UILabel Rival]", "BtnMembers/Label  [UILabel 2/5]", "BtnHandle/Label  [UILabel Join]" })
            LoginJobTests.Shows(team + shown);

        Host.Command("click " + team + "BtnHandle");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Application sent]");
        LoginJobTests.Shows("FamilyWarView(Clone)/LblMyStatus  [UILabel Your team leader: Rival]");
        LoginJobTests.Shows(team + "BtnHandle/Label  [UILabel Leave team]");
        Assert.Equal(31UL, Singleton<FamilyWarModel>.Instance.familyWarData.myTeamId);
    }

    /// The war's rounds and end of family-war-end.txt: the ready view's count-down (2300 state 4) ends
    /// in Enter, which re-enters the war room (2311); the room's result (1427) shows the families' 30
    /// to 10 and the player as MVP; once the war is over (state 3) the war opens on its rank view, whose
    /// Next asks for the rewards (2313): 30 points, 2 wins, 20 candies, 50 balloons.
    [Fact]
    public void TheReadyViewEntersTheWarRoomWhoseResultAndTheWarsRewardsShow() => LoginJobTests.Run(typeof(LobbyFamilyWarTests), nameof(End), LoginJobTests.SampleScript("family-war-end.txt"));

    public static void End()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("FamilyWarReadyView(Clone)/BtnEnter/Label  [UILabel Enter]");
        Host.Command("click FamilyWarReadyView(Clone)/BtnEnter");
        LoginJobTests.Shows("FamilyWarResultView(Clone)/GoFamilyScore/LblOtherFamilyScore  [UILabel 10]");
        LoginJobTests.Shows("MyRankItem(Clone)/GoMvp/LblScoreMvp  [UILabel 20]");
        Host.Command("click FamilyWarResultView(Clone)/BtnClose");
        LoginJobTests.Until(() => Singleton<FamilyWarModel>.Instance.isWarOpen == 3);
        Host.Command("click LoginView(Clone)/btnFamilyWar");
        LoginJobTests.Shows("FamilyWarView(Clone)/LblWarStatus  [UILabel Round over]");
        LoginJobTests.Shows("FamilyWarRankView(Clone)/BtnNext");
        Host.Command("click FamilyWarRankView(Clone)/BtnNext");
        foreach (string shown in new[] { "GoFighted/lblScore  [UILabel 30]", "GoFighted/lblWinCount  [UILabel 2]", "GoReward/lblCandy  [UILabel 20]", "GoReward/lblBall  [UILabel 50]" })
            LoginJobTests.Shows("FamilyWarRewardView(Clone)/" + shown);
    }
}
