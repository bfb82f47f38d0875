using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Family jobs (census modules.md J22) from the lobby's family button against the game server
/// stand-in, each with its own reply script of stubs/GameServer/sample.
[Collection(LoginJobTests.Proxy)]
public class LobbyFamilyTests
{
    /// A name with a space is refused by the view; Vipers is created (1900, family 601 with the
    /// player's 1932), and its main page (1920) shows it, its level panel the family.xml row's cups.
    [Fact]
    public void CreatingAFamilyOpensItsMainPage() => Sample(nameof(Create), "family-create.txt");

    public static void Create()
    {
        LobbyRankProfileAchievementTests.OpenFromLobby("btnFamily");
        Host.Command("click FamilyNearView(Clone)/BtnCreate");
        Host.Command("type FamilyCreateView(Clone)/inputName Snake pit");
        Host.Command("click FamilyCreateView(Clone)/BtnCreateDo");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Use only letters and digits in the name]");

        Host.Command("type FamilyCreateView(Clone)/inputName Vipers");
        Host.Command("click FamilyCreateView(Clone)/BtnCreateDo");
        Host.Command("click FamilyCreateView(Clone)/GoConfirm/BtnSure");
        LoginJobTests.Shows("FamilyMainView(Clone)/GoFMView/LblName  [UILabel Vipers]");
        LoginJobTests.Shows("FamilyMainView(Clone)/GoFMView/LblId  [UILabel ID:601]");
        Assert.True(Singleton<FamilyModel>.Instance.IsMyFamily());

        Host.Command("click FamilyMainView(Clone)/GoFMView/GoLevel");
        LoginJobTests.Shows("FamilyMainView(Clone)/GoFamilyLevel/GoFLSlider/Label  [UILabel 40/100]");
    }

    /// The head of Vipers (1932 after the log-in) lists its members (1923); appointing Rival
    /// ambassador is refused, appointing him deputy (1907) changes his row's position.
    [Fact]
    public void AMembersPositionChanges() => Sample(nameof(Members), "family-member.txt");

    public static void Members()
    {
        // the screen's lines do not number same-named rows; a click's path does (#2: the second)
        const string rows = "FamilyMemberView(Clone)/MemberList/MemberItem(Clone)", rival = rows + "#2/";
        LobbyRankProfileAchievementTests.OpenFromLobby("btnFamily");
        Host.Command("click FamilyMainView(Clone)/GoFMTab/BtnMembers");
        LoginJobTests.Shows(rows + "/LblName  [UILabel Rival]");
        LoginJobTests.Shows(rows + "/LblJob  [UILabel Member]");

        Host.Command("click " + rival + "BtnExtend");
        Host.Command("click FamilyMemberView(Clone)/ExtendPanel/BtnTemplate(Clone)#3");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel You cannot change a member of the same rank or higher]");
        Host.Command("click " + rival + "BtnExtend");
        Host.Command("click FamilyMemberView(Clone)/ExtendPanel/BtnTemplate(Clone)#2");
        LoginJobTests.Shows(rows + "/LblJob  [UILabel Deputy]");
    }

    /// The head of Vipers: the main page's cups button shows their rules (CommonDescView), the own
    /// member row's position button each position's rights and the player's (FamilyDescView).
    [Fact]
    public void TheFamilysRulesShow() => Sample(nameof(Rules), "family-member.txt");

    public static void Rules()
    {
        LobbyRankProfileAchievementTests.OpenFromLobby("btnFamily");
        Host.Command("click FamilyMainView(Clone)/GoFMView/GoCup");
        LoginJobTests.Shows("CommonDescView(Clone)/TextList/ContendItem/LblDescText  [UILabel Win family wars to earn cups; cups raise the family level]");
        Host.Command("click CommonDescView(Clone)/BtnClose");
        Host.Command("click FamilyMainView(Clone)/GoFMTab/BtnMembers");
        LoginJobTests.Shows("FamilyMemberView(Clone)/MemberList/MemberItem(Clone)/LblName  [UILabel Tester]");
        Host.Command("click FamilyMemberView(Clone)/MemberList/MemberItem(Clone)/BtnMember");
        LoginJobTests.Shows("FamilyDescView(Clone)/LblMine  [UILabel Your position: Head]");
        LoginJobTests.Shows("FamilyDescView(Clone)/ContentList/DescContent(Clone)/LblContent3  [UILabel Edits the declaration]");
    }

    /// The head of Vipers: the notice tab lists the family's events (1928 type 1), each the
    /// chinese.xml row its answer names, filled with its args.
    [Fact]
    public void TheNoticeTabListsTheFamilysEvents() => Sample(nameof(Notices), "family-apply.txt");

    public static void Notices()
    {
        LobbyRankProfileAchievementTests.OpenFromLobby("btnFamily");
        Host.Command("click FamilyMainView(Clone)/GoFMTab/BtnNotice");
        LoginJobTests.Shows("NoticeItem(Clone)/LblContend  [UILabel Viper joined the family]");
        LoginJobTests.Shows("NoticeItem(Clone)/LblContend  [UILabel Tester made Rival deputy]");
    }

    /// The red-dot push (1929) after the log-in, handled by FamilyControl from the start: the
    /// family's applications, the family and mail marked, sharing and stamps not.
    [Fact]
    public void TheRedDotPushMarksTheLobby() => Sample(nameof(Marks), "family-marks.txt");

    public static void Marks()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/btnFamily/familyMark");
        LoginJobTests.Shows("LoginView(Clone)/goLeftTweenBtns/btnMail/mailMark");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("LoginView(Clone)/btnShare/shareMark") || l.EndsWith("LoginView(Clone)/btnStamp/stampMark"));
        Assert.True(Singleton<FamilyModel>.Instance.ApplyMark);
    }

    private static void Sample(string session, string script) => LoginJobTests.Run(typeof(LobbyFamilyTests), session,
        LoginJobTests.SampleScript(script));
}
