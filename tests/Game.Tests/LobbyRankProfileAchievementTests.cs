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
    private const string RankReplies = "on 1300\n  send 1300 u16:100 u16:1 u16:15 u32:1 u64:1001 u8:3 str:Tester u8:1 str:Home i32:7 i8:0 i16:0 i8:0 i16:3"
        + " u64:2002 u8:1 str:Rival u8:1 str:Lakeside i32:120 i8:0 i16:0 i8:0 u64:3003 u8:2 str:Third u8:2 str:Hilltop i32:60 i8:0 i16:0 i8:0"
        + " u64:1001 u8:3 str:Tester u8:1 str:Home i32:7 i8:0 i16:0 i8:0\n";

    [Fact]
    public void RankViewRequestsTheBoardAndShowsItsRows() => LoginJobTests.Run(typeof(LobbyRankProfileAchievementTests), nameof(Ranks), LoginJobTests.LoginScript + RankReplies);

    public static void Ranks()
    {
        LoginJobTests.Boot();
        Host.Wait(3f);
        Host.Command("click LoginView(Clone)/btnRank");
        Host.Wait(1f);
        string[] rows = Host.Screen().Where(l => l.Contains("RankList/RankItem(Clone)/")).ToArray();
        Assert.Equal(new[] { "Rival", "Third", "Tester" }, rows.Where(l => l.Contains("/LblName ")).Select(l => l.Split("[UILabel ")[1].TrimEnd(']')));
        Assert.Equal(new[] { "Gold", "Gold", "Silver" }, rows.Where(l => l.Contains("/LblGrade ")).Select(l => l.Split("[UILabel ")[1].TrimEnd(']')));
        Assert.Equal(2, rows.Count(l => l.Contains("/LblLocation  [UILabel Lakeside]") || l.Contains("/LblLocation  [UILabel Hilltop]")));
        Assert.Contains(Host.Screen(), l => l.EndsWith("RankView(Clone)/MyItem/ImgRank  [UISprite NO3]"));
    }
}
