/*
 * Drives lobby views through Host commands against scripted server replies and checks both the
 * screen and the game's models. Each fact hands a session method name and its reply script to Run,
 * which prefixes the log-in script and starts a fresh game. Each session opens its view with
 * OpenFromLobby, which must come first because it boots to the lobby, and then uses Click, which
 * waits a second after each click so that replies, including delayed pushes, arrive before the
 * asserts read Host.Screen, a Singleton model or PlayerPrefs.
 */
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

    /// <summary>
    /// The session is passed by nameof, so renaming the Mail method keeps the fact pointing at it.
    /// </summary>
    [Fact]
    public void MailListShowsTheMailAndClaimingRemovesIt() => Run(nameof(Mail), MailReplies);

    public static void Mail()
    {
        OpenFromLobby("goLeftTweenBtns/btnMail");
        LoginJobTests.Shows("MailItem(Clone)/MailTitle  [UILabel Reward]");
        LoginJobTests.Shows("MailItem(Clone)/MailTitle  [UILabel Notice]");
        // Opening the first mail is what brings in the 2101 reply, whose Thanks text and x100
        // reward the next two lines expect.
        Click("MailView(Clone)/MailList/MailItem(Clone)");
        LoginJobTests.Shows("ContentPanel/MailContent  [UILabel Thanks]");
        LoginJobTests.Shows("RewardItem(Clone)/RewardNum  [UILabel x100]");
        Click("MailView(Clone)/GoContent/BtnRead");
        // Assert.Equal compares the whole sequence, so mail 12 must be the only mail left in the
        // model after the claim.
        Assert.Equal(new ulong[] { 12 }, Singleton<MailModel>.Instance.mails.Select(m => m.mailID));
        // Both checks are needed: the model losing the mail does not show that the list on screen
        // was redrawn.
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("[UILabel Reward]"));
    }

    /// The 10th of May, days 1 to 8 signed (box 1 open); signing today answers with the month again.
    private const string SignReplies = "on 2000\n  send 2000 str:2024.5.10 u32:8 i16:8 u8:1 u8:2 u8:3 u8:4 u8:5 u8:6 u8:7 u8:8 i16:0\n"
        + "on 2001\n  send 2001 u8:1 u8:10 u8:0 i16:1 u8:1 u32:5\n"
        + "  send 2000 str:2024.5.10 u32:9 i16:9 u8:1 u8:2 u8:3 u8:4 u8:5 u8:6 u8:7 u8:8 u8:10 i16:0\n"
        + "on 2002\n  send 2002 u8:1 u8:0 i16:1 u8:1 u32:20\n";

    [Fact]
    public void SigningTodayMarksTheDayAndTheOpenBoxIsTaken() => Run(nameof(Sign), SignReplies);

    public static void Sign()
    {
        OpenFromLobby("goLeftTweenBtns/btnMonthSign");
        MonthSignModel model = Singleton<MonthSignModel>.Instance;
        // Day 10 is signable only because the first 2000 reply dates the month on the 10th and
        // leaves day 10 out of the signed days.
        Assert.Equal(DaySignStatus.CanSign, model.GetDaySignStatus(10));
        LoginJobTests.Shows("GoMonthSign/LblMonthCount  [UILabel Month 5: 8 days signed]");
        Click("MonthSignView(Clone)/GoMonthSign/BtnSignIn");
        // The status can change only after the second 2000 reply, the one sent after the 2001
        // reply, adds day 10 to the signed days.
        Assert.Equal(DaySignStatus.Signed, model.GetDaySignStatus(10));
        LoginJobTests.Shows("GoReward0/RewardText0  [UILabel x5]");
        LoginJobTests.Shows("GoMonthSign/BtnSignIn/background  [UISprite panel-tongyongdi]");
        // Opening reward box 0 and confirming its tip is what sends the 2002 claim, answered with
        // the claimed notice.
        Click("MonthSignView(Clone)/GoMonthSign/GoRewardItem0");
        Click("MonthSignView(Clone)/GoRewardTip/BtnKnow");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Reward claimed]");
    }

    /// The server clock in the event week (2020-01-01 12:00), day 1 claimed and day 2 open; the claim, then day 2 claimed.
    private const string SevenDayReplies = "on 1004\n  send 1004 u64:1577880000000\n"
        + "on 2003\n  send 2003 u8:1 u8:0 u8:2 u8:1\n"
        + "on 2004\n  send 2004 u8:1 i8:0\n  after 0.5 send 2003 u8:2 u8:1 u8:2 u8:1\n";

    [Fact]
    public void SevenDayRewardIsClaimedForToday() => Run(nameof(SevenDay), SevenDayReplies);

    public static void SevenDay()
    {
        OpenFromLobby("btnSevenDay");
        LoginJobTests.Shows("DayItem(Clone)/LblReward  [UILabel Balloonsx10]");
        LoginJobTests.Shows("DayItem(Clone)/BtnGet/Label  [UILabel Claim]");
        // Host.Command("screen") returns the screen as one string, so this is a substring check;
        // the #2 suffix picks the second DayItem clone.
        Assert.Contains("DayItem(Clone)#2/BtnGet/Label  [UILabel Claim]", Host.Command("screen"));
        Click("DayLoginView(Clone)/DayList/DayListRoot/DayItem(Clone)#2/BtnGet");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Reward claimed]");
        // The 2004 answer is followed by a 2003 push after 0.5 s, which Click's one-second wait
        // covers.
        Assert.Equal(DayLoginStatus.Signed, Singleton<MonthSignModel>.Instance.curDayStatus);
        // After the claim no day may still offer Claim, and the lobby button's mark must be gone
        // too.
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("DayItem(Clone)/BtnGet/Label  [UILabel Claim]"));
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("btnSevenDay/sevenDayMark"));
    }

    [Fact]
    public void SettingsSwitchAndThemeAreSaved() => Run(nameof(Settings), "");

    public static void Settings()
    {
        OpenFromLobby("btnSetting");
        LoginJobTests.Shows("SettingView(Clone)/LblMyId  [UILabel My ID: 1001]");
        // The music switch flips, so BtnMusicOn is replaced by BtnMusicOff, which is checked
        // below.
        Click("SettingView(Clone)/ScrollView/BtnMusicOn");
        Click("SettingView(Clone)/Theme/BtnYouth");
        LoginJobTests.Shows("SettingView(Clone)/ScrollView/BtnMusicOff");
        LoginJobTests.Shows("Theme/BtnYouth/imgYouthSelect  [UISprite ]");
        Click("SettingView(Clone)/BtnSure");
        // BtnSure closes the view; the PlayerPrefs checks below rely on the settings being stored
        // by then.
        Assert.False(Singleton<SettingView>.Instance.isOpened);
        // The keys are prefixed with Application.dataPath; music is stored as the bool's string
        // and the theme as the enum's integer value.
        Assert.Equal("False", PlayerPrefs.GetString(Application.dataPath + ":Music"));
        Assert.Equal(((int)ThemeType.Youth).ToString(), PlayerPrefs.GetString(Application.dataPath + ":Theme"));
    }

    /// The session in a fresh game against the log-in replies and these.
    private static void Run(string session, string replies)
    {
        // The replies are appended after the log-in script, so an empty string runs the log-in
        // script alone.
        LoginJobTests.Run(typeof(LobbyMailSignSettingsTests), session, LoginJobTests.LoginScript + replies);
    }

    /// Logs in and clicks its button at `path` under LoginView.
    private static void OpenFromLobby(string path)
    {
        LoginJobTests.BootToLobby();
        Click("LoginView(Clone)/" + path);
    }

    /// A click, then a second for the server's answer.
    private static void Click(string path)
    {
        // The host echoes the command it carried out, so any other answer fails the test at the
        // click rather than at a later check.
        Assert.Equal("click " + path, Host.Command("click " + path));
        Host.Wait(1f);
    }

}
