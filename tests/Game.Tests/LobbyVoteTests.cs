using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs against the game server stand-in: the vote (J14) and the month sign-in's comeback tab (J18).
[Collection(LoginJobTests.Proxy)]
public class LobbyVoteTests
{
    static string Sample(string name) => LoginJobTests.SampleScript(name);

    /// The vote opened by the 2510 push marks the lobby's button; the second choice of vote_information
    /// is voted (2512, then 2511); once the vote has ended (2511 state 2) the view gives each choice its share.
    [Fact]
    public void AVoteIsCountedAndTheEndedVoteShowsEachChoicesShare() => LoginJobTests.Run(typeof(LobbyVoteTests), nameof(Vote), Sample("vote.txt"));

    public static void Vote()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("goLeftTweenBtns/btnVote/voteMark");
        // the push follows each of the start's two log-ins
        Host.Wait(1f);
        Host.Command("click LoginView(Clone)/goLeftTweenBtns/btnVote");
        LoginJobTests.Shows("VoteView(Clone)/LblTitle  [UILabel Which map next?]");
        Assert.Contains("VoteItem(Clone)#2/LblChoice  [UILabel Desert]", Host.Command("screen"));
        Host.Command("click VoteView(Clone)/ItemList/VoteItem(Clone)#2/BtnChoice");
        Host.Command("click VoteView(Clone)/BtnConfirm");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Voted! You got 5 balloons]");
        Assert.Equal(2, Singleton<VoteModel>.Instance.playerChoice);
        LoginJobTests.Until(() => Singleton<VoteModel>.Instance.voteFlag && Singleton<VoteModel>.Instance.state == 2);
        Host.Command("click LoginView(Clone)/goLeftTweenBtns/btnVote");
        LoginJobTests.Shows("VoteView(Clone)/LblNumber  [UILabel 20 players voted]");
        string screen = Host.Command("screen");
        Assert.Contains("VoteItem(Clone)/LblPercent  [UILabel 60%]", screen);
        Assert.Contains("VoteItem(Clone)#2/LblPercent  [UILabel 30%]", screen);
    }

    /// The 3104 push shows the comeback tab, marked (1929); its rewards are return_reward.xml's rows by the
    /// states of 3100, and the first, claimed (3101), shows its reward and then Claimed, the mark gone.
    [Fact]
    public void AComebackRewardIsClaimed() => LoginJobTests.Run(typeof(LobbyVoteTests), nameof(ComeBack), Sample("comeback.txt"));

    public static void ComeBack()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => Singleton<MonthSignModel>.Instance.isShowBackView);
        Host.Command("click LoginView(Clone)/goLeftTweenBtns/btnMonthSign");
        LoginJobTests.Shows("MonthSignView(Clone)/GoTabs/BtnBackTab");
        Host.Command("click MonthSignView(Clone)/GoTabs/BtnBackTab");
        LoginJobTests.Shows("BackRewardItem0/LblDesc  [UILabel Log in on your first day back]");
        LoginJobTests.Shows("BackRewardItem0/LblReward  [UILabel x50]");
        LoginJobTests.Shows("GoTabs/BtnBackTab/ImgBackTabMark");
        Host.Command("click MonthSignView(Clone)/GoBackReward/BackRewardItem0/BtnGet");
        LoginJobTests.Shows("TextContainer/LblText  [UILabel You got 50 Balloons]");
        LoginJobTests.Shows("BackRewardItem0/GoAleadyGet/LblAlreadyGet  [UILabel Claimed]");
        LoginJobTests.Until(() => !Singleton<MonthSignModel>.Instance.isShowBackMark);
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("GoTabs/BtnBackTab/ImgBackTabMark"));
    }
}
