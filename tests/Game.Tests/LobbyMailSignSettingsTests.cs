using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from LoginView: mail (J1), month sign-in and seven-day reward (J16, J17), settings (J33).
[Collection(LoginJobTests.Proxy)]
public class LobbyMailSignSettingsTests
{
    /// Two mails, the newer with 100 gold leaves; its detail; the claim accepted.
    private const string MailReplies = "on 2100\n  send 2100 u64:1001 i16:2 u64:11 u32:$now-60 str:Reward u8:0 u8:1 u64:12 u32:$now-7200 str:Notice u8:1 u8:0\n"
        + "on 2101\n  send 2101 u64:1001 u64:11 u64:11 u32:$now-60 str:Reward str:Thanks i16:0 u8:1 i16:1 u32:1 u32:100\n"
        + "on 2102\n  send 2102 u64:1001 u64:11 u8:0\n";

    [Fact]
    public void MailListShowsTheMailAndClaimingRemovesIt()
    {
        LoginJobTests.Run(typeof(LobbyMailSignSettingsTests), nameof(Mail), LoginJobTests.LoginScript + MailReplies);
    }

    public static void Mail()
    {
        OpenFromLobby("goLeftTweenBtns/btnMail");
        Assert.Contains(Host.Screen(), l => l.EndsWith("MailItem(Clone)/MailTitle  [UILabel Reward]"));
        Assert.Contains(Host.Screen(), l => l.EndsWith("MailItem(Clone)/MailTitle  [UILabel Notice]"));
        Host.Command("click MailView(Clone)/MailList/MailItem(Clone)");
        Host.Wait(0.5f);
        Assert.Contains(Host.Screen(), l => l.EndsWith("ContentPanel/MailContent  [UILabel Thanks]"));
        Assert.Contains(Host.Screen(), l => l.EndsWith("RewardItem(Clone)/RewardNum  [UILabel x100]"));
        Host.Command("click MailView(Clone)/GoContent/BtnRead");
        Host.Wait(0.5f);
        Assert.Equal(new ulong[] { 12 }, Singleton<MailModel>.Instance.mails.Select(m => m.mailID));
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("[UILabel Reward]"));
    }

    /// The 10th of May, days 1 to 8 signed (box 1 open); signing today answers with the month again.
    private const string SignReplies = "on 2000\n  send 2000 str:2024.5.10 u32:8 i16:8 u8:1 u8:2 u8:3 u8:4 u8:5 u8:6 u8:7 u8:8 i16:0\n"
        + "on 2001\n  send 2001 u8:1 u8:10 u8:0 i16:1 u8:1 u32:5\n"
        + "  send 2000 str:2024.5.10 u32:9 i16:9 u8:1 u8:2 u8:3 u8:4 u8:5 u8:6 u8:7 u8:8 u8:10 i16:0\n"
        + "on 2002\n  send 2002 u8:1 u8:0 i16:1 u8:1 u32:20\n";

    [Fact]
    public void SigningTodayMarksTheDayAndTheOpenBoxIsTaken()
    {
        LoginJobTests.Run(typeof(LobbyMailSignSettingsTests), nameof(Sign), LoginJobTests.LoginScript + SignReplies);
    }

    public static void Sign()
    {
        OpenFromLobby("goLeftTweenBtns/btnMonthSign");
        MonthSignModel model = Singleton<MonthSignModel>.Instance;
        Assert.Equal(DaySignStatus.CanSign, model.GetDaySignStatus(10));
        Assert.Contains(Host.Screen(), l => l.EndsWith("GoMonthSign/LblMonthCount  [UILabel Month 5: 8 days signed]"));
        Host.Command("click MonthSignView(Clone)/GoMonthSign/BtnSignIn");
        Host.Wait(0.5f);
        Assert.Equal(DaySignStatus.Signed, model.GetDaySignStatus(10));
        Assert.Contains(Host.Screen(), l => l.EndsWith("GoReward0/RewardText0  [UILabel x5]"));
        Assert.Contains(Host.Screen(), l => l.EndsWith("GoMonthSign/BtnSignIn/background  [UISprite panel-tongyongdi]"));
        Host.Command("click MonthSignView(Clone)/GoMonthSign/GoRewardItem0");
        Host.Command("click MonthSignView(Clone)/GoRewardTip/BtnKnow");
        Host.Wait(0.5f);
        Assert.Contains(Host.Screen(), l => l.EndsWith("Middle/LblMiddleText  [UILabel Reward claimed]"));
    }

    /// Logs in and clicks the lobby button at `path` under LoginView.
    private static void OpenFromLobby(string path)
    {
        LoginJobTests.Boot();
        Host.Wait(3f);
        Host.Command("click LoginView(Clone)/" + path);
        Host.Wait(0.5f);
    }
}
