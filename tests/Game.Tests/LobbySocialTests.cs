using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Social lobby jobs against the game server stand-in, each with its own reply script of
/// stubs/GameServer/sample: friends, profiles, the message board, live data, private chat, plants,
/// the WeChat page, rankings.
[Collection(LoginJobTests.Proxy)]
public class LobbySocialTests
{
    /// 2 new fans in the lobby, whose tip opens the fans (Viper); the friend view's counts come with
    /// Rival's log-in notice; searching 2002 finds Rival and follows him; the blacklist holds Pest,
    /// and unblocking her is answered.
    [Fact]
    public void FriendsSearchFollowsAPlayerAndTheBlacklistUnblocksOne() => Sample(nameof(Friends), "social-friends.txt");

    public static void Friends()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/NewFansTips/btnNewFansTips/lblNewFanseTips  [UILabel 2 new fans]");

        const string found = "SearchFriendView(Clone)/FriendList/FriendItem(Clone)/";
        Host.Command("click LoginView(Clone)/NewFansTips/btnNewFansTips");
        LoginJobTests.Shows("FriendOnlineTipView(Clone)/MsgBox/LblMsg  [UILabel Your close friend Rival is online]");
        LoginJobTests.Shows("FriendView(Clone)/FriendList/FriendItem(Clone)/LbName  [UILabel Viper]");
        Host.Command("click FriendView(Clone)/BtnSearch");
        Host.Command("type SearchFriendView(Clone)/Input 2002");
        Host.Command("click SearchFriendView(Clone)/BtnSearch");
        LoginJobTests.Shows(found + "LbName  [UILabel Rival]");
        LoginJobTests.Shows(found + "LbLocation  [UILabel Lakeside]");
        Host.Command("click " + found + "BtnAddFollow");
        LoginJobTests.Shows(found + "BtnAddFollow/background  [UISprite button-yiguanzhu]");
        Assert.True(Singleton<FriendModel>.Instance.IsFollowInCache(2002));

        const string blocked = "FriendView(Clone)/FriendList/FriendItem(Clone)/";
        Host.Command("click SearchFriendView(Clone)/BtnClose");
        Host.Wait(0.5f);
        Host.Command("click FriendView(Clone)/BtnClose");
        Host.Command("click LoginView(Clone)/GoPersonInfo");
        Host.Wait(1f);
        Host.Command("click PersonCenterView(Clone)/GoPCView/GoDeFriend");
        LoginJobTests.Shows(blocked + "LbName  [UILabel Pest]");
        Host.Command("click " + blocked + "BtnRight/BtnDefriend");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Unblocked]");
    }

    /// Cobra, followed, is chosen as a close friend; saving (1621) marks her as the server's list says.
    [Fact]
    public void CloseFriendIsSavedAndMarked() => Sample(nameof(CloseFriend), "social-friends.txt");

    public static void CloseFriend()
    {
        const string cobra = "FriendView(Clone)/FriendList/FriendItem(Clone)/";
        LobbyRankProfileAchievementTests.OpenFromLobby("btnFriend");
        LoginJobTests.Shows(cobra + "LbName  [UILabel Cobra]");
        // the close-friend box shows only while they are set
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith(cobra + "BtnAddGay"));
        Host.Command("click FriendView(Clone)/BtnSetGay");
        Host.Command("click " + cobra + "BtnAddGay");
        Host.Command("click FriendView(Clone)/BtnSaveGay");
        LoginJobTests.Shows(cobra + "ImgIsGay  [UISprite ]");
        LoginJobTests.Shows("FriendView(Clone)/BtnSetGay/Label  [UILabel Close friends 1/5]");
    }

    /// Rival's rank row opens his profile (1316) with his counts (1601); blacklisting him (1619) is
    /// confirmed and answered.
    [Fact]
    public void AnotherPlayersProfileOpensFromTheRankListAndBlocksHim() => Sample(nameof(OtherProfile), "social-profile.txt");

    public static void OtherProfile()
    {
        const string pc = "OtherCenterView(Clone)/GoPCView/";
        LobbyRankProfileAchievementTests.OpenFromLobby("btnRank");
        Host.Command("click RankView(Clone)/RankList/RankItem(Clone)/BtnPersonCenter");
        LoginJobTests.Shows(pc + "LblPersonName  [UILabel Rival]");
        LoginJobTests.Shows(pc + "LblPersonDesc  [UILabel Catch me]");
        LoginJobTests.Shows(pc + "GoMyStar/LblMyStar  [UILabel Leo]");
        LoginJobTests.Shows(pc + "GoFans/LblFansCount  [UILabel 9]");
        LoginJobTests.Shows(pc + "GoMessage/LblMessage  [UILabel 2]");
        LoginJobTests.Shows(pc + "BtnAddFollow/Label  [UILabel Follow]");

        Host.Command("click OtherCenterView(Clone)/GoPCView/BtnDefriend");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Blocked]");
    }

    /// 3 new messages in the lobby (2204); Rival's board (2200) holds the player's and Third's
    /// messages; writing one (2201) and deleting the player's (2202) are answered, then liking Rival
    /// (2207) and his likes (2206), whose liker's card (1324) opens.
    [Fact]
    public void MessageBoardWritesAndDeletesAMessageAndALikeIsShown() => Sample(nameof(MessageBoard), "social-message.txt");

    public static void MessageBoard()
    {
        const string board = "PCMessageView(Clone)/MessageList/MessageRoot/Messagetem(Clone)";
        LobbyRankProfileAchievementTests.OpenFromLobby("btnRank");
        LoginJobTests.Shows("LoginView(Clone)/NewMessageTips/btnNewMessageTips/lblNewMessageTips  [UILabel 3 new messages]");
        Host.Command("click RankView(Clone)/RankList/RankItem(Clone)/BtnPersonCenter");
        Host.Wait(1f);
        Host.Command("click OtherCenterView(Clone)/GoPCView/GoMessage");
        LoginJobTests.Shows(board + "/LblContent  [UILabel Good game]");
        LoginJobTests.Shows(board + "/LblContent  [UILabel Nice run]");

        Host.Command("type PCMessageView(Clone)/inputMessage Hello");
        Host.Command("submit PCMessageView(Clone)/inputMessage");
        LoginJobTests.Shows("PCMessageView(Clone)/inputMessage/Label  [UILabel Leave a message]");
        Host.Command("click " + board + "/BtnHandle");
        LoginJobTests.Shows("PCMessageView(Clone)/GoBtnsView/BtnDeleteAll/Label  [UILabel Delete all my messages]");
        Host.Command("click PCMessageView(Clone)/GoBtnsView/BtnDelete");
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.EndsWith("PCMessageView(Clone)/GoBtnsView")));
        Host.Command("click PCMessageView(Clone)/BtnClose");

        Host.Command("click OtherCenterView(Clone)/GoPCView/BtnLike");
        LoginJobTests.Shows("OtherCenterView(Clone)/GoPCView/BtnLike/background  [UISprite button-zandianji]");
        LoginJobTests.Shows("OtherCenterView(Clone)/GoPCView/BtnLikeView/LblLike  [UILabel 7]");
        Host.Command("click OtherCenterView(Clone)/GoPCView/BtnLikeView");
        LoginJobTests.Shows("PCLikeView(Clone)/LikeList/LikeListRoot/LikeItem(Clone)/LblName  [UILabel Third]");
        Host.Command("click PCLikeView(Clone)/LikeList/LikeListRoot/LikeItem(Clone)");
        LoginJobTests.Shows("PersonInfoView(Clone)/LblPersonDesc  [UILabel Slow and steady]");
    }

    /// A member (1516 pushed after the log-in) opens the own profile's name colours (name_color.xml),
    /// gold ticked as the server's 1326 says; choosing red is answered (1325) and colours the name.
    [Fact]
    public void NameColourIsChosenByAMember() => Sample(nameof(NameColour), "social-namecolor.txt");

    public static void NameColour()
    {
        const string colors = "PersonCenterView(Clone)/GoEditNameColor/";
        LobbyRankProfileAchievementTests.OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/BtnEditNameColor");
        LoginJobTests.Until(() => Host.Screen(true).Any(l => l.EndsWith(colors + "ColorItem(Clone)/ColorItemSelect  [UISprite ]")));
        Host.Command("click " + colors + "ColorItem(Clone)#2");
        Host.Command("click " + colors + "BtnEditNameColorSure");
        LoginJobTests.Shows("NotifyView(Clone)/Middle/LblMiddleText  [UILabel Name color changed]");
        Assert.Equal(new Color32(0xFF, 0x40, 0x40, 0xFF), (Color32)Host.FindPath("PersonCenterView(Clone)/GoPCView/LblPersonName").GetComponent<UILabel>().color);
    }

    /// The log-in's new-gift push (2204 type 3) shows the lobby's tip; tapping it shows the player's
    /// live data (1322): 50 gifts, level 2 of anchor_level.xml; this week's gift rank (1323).
    [Fact]
    public void LiveDataShowsTheAnchorLevelAndTheWeeksGiftRank() => Sample(nameof(LiveData), "social-live.txt");

    public static void LiveData()
    {
        const string anchor = "LiveMainView(Clone)/GoAnchorLevel/";
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/NewGiftTips/btnNewGiftTips/lblNewGiftTips  [UILabel New gift]");
        Host.Command("click LoginView(Clone)/NewGiftTips/btnNewGiftTips");
        LoginJobTests.Shows(anchor + "LblAnchorLevel  [UILabel Anchor level 2]");
        LoginJobTests.Shows(anchor + "GoLevelSlider/Label  [UILabel 50/100]");
        LoginJobTests.Shows(anchor + "LblAllWatch  [UILabel 450]");

        Host.Command("click LiveMainView(Clone)/GoTabs/BtnWeek");
        LoginJobTests.Shows("LiveMainView(Clone)/GoRank/RankList/RankRoot/RankItem(Clone)/LblName  [UILabel Rival]");
        LoginJobTests.Shows("RankItem(Clone)/LblGiftNum  [UILabel 900]");
    }

    /// The lobby's private chat lists Rival (3600) with his message (3601); a message sent (3602) shows
    /// in the player's box, Rival's answer (3603, then 3601) in his, a face as its sprite; deleting the
    /// conversation (3604) empties the list.
    [Fact]
    public void PrivateChatSendsAndReceivesAMessageAndDeletesTheConversation() => Sample(nameof(PrivateChat), "social-chatpm.txt");

    public static void PrivateChat()
    {
        const string table = "ChatPmView(Clone)/Content/ContentTable/";
        LobbyRankProfileAchievementTests.OpenFromLobby("goLeftTweenBtns/btnChatPm");
        LoginJobTests.Shows("ChatPmView(Clone)/TalkToList/TTListRoot/TalkToItem(Clone)/LblName  [UILabel Rival]");
        LoginJobTests.Shows(table + "00000000/CSWord/Word  [UILabel Hi Tester]");

        Host.Command("type ChatPmView(Clone)/BottomInput/ChatInput Hello");
        Host.Command("click ChatPmView(Clone)/BottomInput/SendBtn");
        LoginJobTests.Shows(table + "00000001/CSWord/Word  [UILabel Hello]");
        LoginJobTests.Shows(table + "00000002/CSWord/Word  [UILabel Hi Tester]");
        // a face is drawn as its sprite (ChatText.AddFace)
        Host.Command("click ChatPmView(Clone)/BottomInput/FaceBtn");
        Host.Command("click ChatPmView(Clone)/FaceSelect/FaceScrollView/FaceCenterOnChild/FaceGridContainer(Clone)/FaceGrid/Sprite#2");
        LoginJobTests.Shows("/CSWord/Sprite  [UISprite face_02]");

        Host.Command("click ChatPmView(Clone)/TalkToList/TTListRoot/TalkToItem(Clone)/BtnHandle");
        Host.Command("click ChatPmView(Clone)/GoBtnsView/BtnDelete");
        LoginJobTests.Shows("ChatPmView(Clone)/GoTtListEmpty/LblTalkEmpty  [UILabel No chats yet]");
    }

    /// The WeChat page's version the server keeps (1506: 1) is below redpoint_wechat (2): the lobby
    /// marks the button; the page hides the mark, opens the redeem code, and closing it keeps version 2.
    [Fact]
    public void WeChatPageClearsItsMarkAndOpensTheRedeemCode() => Sample(nameof(WeChat), "social-wechat.txt");

    public static void WeChat()
    {
        const string mark = "LoginView(Clone)/goLeftTweenBtns/btnWechat/wechatMark";
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => Host.Screen().Any(l => l.EndsWith(mark)));
        // the versions the server keeps (1506) come a second after each log-in's 1002
        Host.Wait(1.5f);
        Host.Command("click LoginView(Clone)/goLeftTweenBtns/btnWechat");
        LoginJobTests.Shows("WeChatView(Clone)/GoWechat/WechatViewTitle  [UILabel Follow us]");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith(mark));

        Host.Command("click WeChatView(Clone)/GoWechat/BtnExchange");
        LoginJobTests.Shows("RedeemCodeView(Clone)/LblText  [UILabel Redeem]");
        Host.Command("click RedeemCodeView(Clone)/BtnClose");
        Host.Command("click WeChatView(Clone)/BtnClose");
        Assert.Equal(2, Singleton<LoginModel>.Instance.wechatVer);
    }

    /// The own profile's plant (2701): a level 2 flower of flower.xml in pot 1 that needs water;
    /// watering it (2702) shows the watered flower and hides the can; a garland worn (2704).
    [Fact]
    public void PlantShowsTheFlowerWatersItAndWearsAGarland() => Sample(nameof(Plant), "social-plant.txt");

    public static void Plant()
    {
        const string flower = "PlantView(Clone)/Room/Plant/pot_1(Clone)/Dummy@huapeng/Flower01_02(Clone)/";
        LobbyRankProfileAchievementTests.OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/BtnPlant");
        LoginJobTests.Shows("PlantView(Clone)/Room/FlowerView/LblLevel  [UILabel Lv:2]");
        LoginJobTests.Shows(flower + "flower");
        LoginJobTests.Shows("PlantView(Clone)/Room/FlowerView/BtnWater");

        Host.Command("click PlantView(Clone)/Room/FlowerView/BtnWater");
        LoginJobTests.Shows(flower + "flower_water");
        Assert.DoesNotContain(Host.Screen(), l => l.EndsWith("PlantView(Clone)/Room/FlowerView/BtnWater"));
        Assert.False(Singleton<PlantModel>.Instance.flower.isNeedWater);

        // garlands 2 and 3 won (2703); wearing the third of the list (2704): it takes off, 1 stays locked
        const string garland = "PlantView(Clone)/Garland/GarlandList/GarlandItem(Clone)";
        Host.Command("click PlantView(Clone)/Tabs/BtnGarland");
        LoginJobTests.Until(() => Host.Screen(true).Any(l => l.EndsWith(garland + "#3/BtnWear/Label  [UILabel 穿戴]")));
        Host.Command("click " + garland + "#3/BtnWear");
        LoginJobTests.Until(() => Host.Screen(true).Any(l => l.EndsWith(garland + "#3/BtnWear/Label  [UILabel 卸下]")));
        Assert.Contains(Host.Screen(true), l => l.EndsWith(garland + "/Lock/LblLock  [UILabel 等级1解锁]"));
        Assert.DoesNotContain(Host.Screen(true), l => l.EndsWith(garland + "/BtnWear"));
    }

    /// The own plant with no flower yet (2701): its garland tab lists none (2703); its start view
    /// opens the picker (pot, then flower), where pot 2 and flower type 2 are picked; creating the
    /// flower (2700) shows it, level 1 of flower.xml, and the garland tab the garlands of type 2.
    [Fact]
    public void PlantWithNoFlowerCreatesOne() => Sample(nameof(NewPlant), "social-plant-new.txt");

    public static void NewPlant()
    {
        const string garlands = "PlantView(Clone)/Garland/GarlandList/GarlandItem(Clone)";
        LobbyRankProfileAchievementTests.OpenFromLobby("GoPersonInfo");
        Host.Command("click PersonCenterView(Clone)/GoPCView/BtnPlant");
        LoginJobTests.Shows("PlantView(Clone)/Room/StartView/BtnNext");
        LoginJobTests.Until(() => Singleton<PlantModel>.Instance.pid != 0);
        Host.Command("click PlantView(Clone)/Tabs/BtnGarland");
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.Contains(garlands)));
        Host.Command("click PlantView(Clone)/Tabs/BtnRoom");
        Host.Command("click PlantView(Clone)/Room/StartView/BtnNext");
        LoginJobTests.Shows("PlantSelectView(Clone)/Pot/pot_1(Clone)");
        Host.Command("click PlantSelectView(Clone)/StartView/BtnRight");
        LoginJobTests.Shows("PlantSelectView(Clone)/Pot/pot_2(Clone)");
        Host.Command("click PlantSelectView(Clone)/StartView/BtnNext");
        Host.Command("click PlantSelectView(Clone)/StartView/BtnRight");
        LoginJobTests.Shows("PlantSelectView(Clone)/Flower/Flower02_06(Clone)");
        Host.Command("click PlantSelectView(Clone)/StartView/BtnOK");
        LoginJobTests.Shows("PlantView(Clone)/Room/FlowerView/LblLevel  [UILabel Lv:1]");
        LoginJobTests.Shows("PlantView(Clone)/Room/Plant/pot_2(Clone)/Dummy@huapeng/Flower02_01(Clone)/flower");
        Host.Command("click PlantView(Clone)/Tabs/BtnGarland");
        LoginJobTests.Shows(garlands + "/Lock/LblLock  [UILabel 等级1解锁]");
    }

    /// Today's best (1304) in the lobby; the area board's first page (1300, ranks 1-15); dragging the list past it asks for the second
    /// (from rank 16), whose rows follow the first page's and show, brought up by the drag; choosing Lakeside (area 2 of area_rank.xml)
    /// asks its board (type 82) instead, whose next page says it changed (version 2), so it is asked
    /// again from rank 1.
    [Fact]
    public void RankListDraggedPastTheFirstPageAddsTheSecond() => Sample(nameof(RankPages), "social-rank.txt");

    public static void RankPages()
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Shows("LoginView(Clone)/todayBest/lblBest  [UILabel Today's best: Rival (520) Best ever: Third (300)]");
        Host.Command("click LoginView(Clone)/btnRank");
        LoginJobTests.Shows("RankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Rival]");
        Assert.Equal(15, Singleton<RankModel>.Instance.listRankVo[0].Count);

        Host.Command("drag RankView(Clone)/RankList 600");
        LoginJobTests.Shows("RankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Copperhead]");
        Assert.Equal(new[] { "Copperhead", "Rattler", "Tester" }, Singleton<RankModel>.Instance.listRankVo[0].Skip(15).Select(r => r.name));

        Host.Command("click RankView(Clone)/BtnArea");
        Host.Command("click RankAreaView(Clone)/AreaList/AreaItem(Clone)#2");
        LoginJobTests.Shows("RankView(Clone)/RankList/RankItem(Clone)/LblName  [UILabel Tester]");
        Assert.Equal(new[] { "Rival", "Tester" }, Singleton<RankModel>.Instance.listRankVo[0].Select(r => r.name));

        // its next page answers version 2: the board is cleared and asked again as a whole
        Host.Command("drag RankView(Clone)/RankList 100");
        LoginJobTests.Until(() => Singleton<RankModel>.Instance.listRankVo[0].Count == 3);
        Assert.Equal(new[] { "Rival", "Third", "Tester" }, Singleton<RankModel>.Instance.listRankVo[0].Select(r => r.name));
    }

    /// Runs a session against a reply script of stubs/GameServer/sample.
    private static void Sample(string session, string script) => LoginJobTests.Run(typeof(LobbySocialTests), session,
        LoginJobTests.SampleScript(script));
}
