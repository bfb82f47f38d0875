using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The competition job (J25) from LoginView's btnCompetition on a competition line, against the game
/// server stand-in playing stubs/GameServer/sample/competition.txt.
[Collection(LoginJobTests.Proxy)]
public class LobbyCompetitionTests
{
    /// The line-up of 1106 (state 1: the view opens): Rival is picked (1107) and Third comes online
    /// (1111), Rival is put back (1108); entering the match (1109) starts its countdown (1100).
    [Fact]
    public void TheLineUpTakesAFighterAndPutsHimBack() => LoginJobTests.Run(typeof(LobbyCompetitionTests), nameof(LineUp), LoginJobTests.SampleScript("competition.txt"));

    public static void LineUp()
    {
        const string view = "CompetitionView(Clone)/";
        LoginJobTests.BootToLobby();
        // the power team's fight state (2410) shows the view's start button
        LoginJobTests.Until(() => Singleton<CorpsModel>.Instance.State == CorpsState.Fight);
        Host.Command("click LoginView(Clone)/Login/btnCompetition");
        LoginJobTests.Shows(view + "LbRound  [UILabel Round 3 is next]");
        LoginJobTests.Shows(view + "MemberList/item0/LbName  [UILabel Rival]");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith(view + "MemberList/item1/SpOnline  [UISprite ]"));
        Host.Command("click " + view + "MemberList/item0/BtnChange");
        LoginJobTests.Shows(view + "FighterList/item1/LbName  [UILabel Rival]");
        LoginJobTests.Shows(view + "MemberList/item0/SpOnline  [UISprite ]");
        Host.Command("click " + view + "FighterList/item1/BtnChange");
        LoginJobTests.Shows(view + "MemberList/item1/LbName  [UILabel Rival]");
        Assert.Equal(new[] { "Tester" }, Singleton<CompetitionModel>.Instance.FighterList.Select(f => f.name));
        Host.Command("click " + view + "BtnStart");
        LoginJobTests.Shows("LoginView(Clone)/Match/LblMatch  [UILabel Matching... 3]");
    }
}
