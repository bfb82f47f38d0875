using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The guess job (J27) from LoginView's guess button, against the game server stand-in playing
/// stubs/GameServer/sample/guess.txt.
[Collection(LoginJobTests.Proxy)]
public class LobbyGuessTests
{
    /// The lobby's pool (2605) and list (2600); the record's first page of the All tab (2601 answers
    /// only type 0 from 1 by 50) and its won guess claimed (2604); watching Rival from the list, the
    /// battle's guess button opens the odds (2602) and a bet of 50 balloons (row 2 of guess_funds.xml)
    /// is placed (2603).
    [Fact]
    public void TheRecordPageIsClaimedAndABetPlacedWhileWatching() => LoginJobTests.Run(typeof(LobbyGuessTests), nameof(BetAndRecord), LoginJobTests.SampleScript("guess.txt"));

    public static void BetAndRecord()
    {
        const string record = "GuessRecordView(Clone)/GuessList/GuessItem(Clone)";
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("todayBest/BtnGuess/lable  [UILabel Guess pool: 500]");
        Host.Command("click LoginView(Clone)/todayBest/BtnGuess");
        LoginJobTests.Shows("GuessListView(Clone)/GuessList/GuessItem(Clone)/LbName  [UILabel Rival]");
        Host.Command("click GuessListView(Clone)/BtnRecord");
        LoginJobTests.Shows(record + "/LbGift  [UILabel 150]");
        LoginJobTests.Shows(record + "/LbGift  [UILabel Not drawn yet]");
        Host.Command("click " + record + "/BtnGift");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Winnings claimed]");
        Assert.Equal(150, Singleton<GuessModel>.Instance.GiftNum);
        Host.Command("click GuessRecordView(Clone)/BtnClose");

        Host.Command("click GuessListView(Clone)/GuessList/GuessItem(Clone)/BtnWatch");
        LoginJobTests.Shows("WatchUIView(Clone)/BottomRight/WatchUI/BtnGuess");
        Host.Command("click WatchUIView(Clone)/BottomRight/WatchUI/BtnGuess");
        LoginJobTests.Shows("GuessView(Clone)/lblOdds  [UILabel Odds 1.5]");
        LoginJobTests.Shows("GuessView(Clone)/lblBallon  [UILabel You have 300]");
        Host.Command("click GuessView(Clone)/btnDefaultBet");
        Host.Command("click GuessView(Clone)/BetList/btnBetClone(Clone)#2");
        LoginJobTests.Shows("GuessView(Clone)/lblBonus  [UILabel Win 75]");
        Host.Command("click GuessView(Clone)/BtnBet");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Guess placed]");
    }
}
