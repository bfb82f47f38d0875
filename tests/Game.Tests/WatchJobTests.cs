using System.IO;
using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The spectating jobs against the game server stand-in, played from stubs/GameServer/sample/watch.txt
/// (census core.md 2.6, modules.md J29, J30, chat.md job 25).
[Collection(LoginJobTests.Proxy)]
public class WatchJobTests
{
    private static string Sample() => LoginJobTests.SampleScript("watch.txt");

    /// From the lobby's btnWatch to the watch view's rooms and into Rival's room.
    private static void Watch()
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnWatch");
        LoginJobTests.Shows("WatchView(Clone)/Items/WatchItem0/LblName  [UILabel Rival]");
        Host.Command("click WatchView(Clone)/Items/WatchItem0/btnWatch");
    }

    /// Watching a room (1801, 1802, the watch socket's 1811, 1825, 1101 watch = 1) up to the watched
    /// snake's move, the watcher list (1814), switching to Third (1813) and leaving (1812, 1104).
    [Fact]
    public void WatchingARoomFollowsItsSnakeSwitchesAndLeaves() => LoginJobTests.Run(typeof(WatchJobTests), nameof(WatchRoom), Sample());

    public static void WatchRoom()
    {
        Watch();
        var errors = LoginJobTests.Errors();
        LoginJobTests.Until(() => Singleton<WatchUIView>.Instance.isOpened && World.myself.name == "Rival");
        Assert.True(Singleton<WatchManager>.Instance.IsWatching && World.watchSocket.IsConnected());
        Assert.Equal(7UL, Singleton<WatchManager>.Instance.Gift);
        LoginJobTests.Until(() => World.myself.pos.x > 16f);
        Assert.Equal(new[] { "Rival", "Third" }, Singleton<WatchManager>.Instance.Watchers.Select(w => w.name));

        Host.Command("type WatchUIView(Clone)/TopRight/WatchList Third");
        LoginJobTests.Shows("WatchUIView(Clone)/TopRight/WatchList/lblWatchName  [UILabel Third]");
        Assert.Equal(3003UL, Singleton<WatchManager>.Instance.Pid);

        Host.Command("click WatchUIView(Clone)/BottomRight/WatchUI/BtnWatchQuit");
        LoginJobTests.Until(() => Singleton<LoginView>.Instance.isOpened && !World.isInBattle);
        Assert.False(Singleton<WatchManager>.Instance.IsWatching || World.watchSocket.IsConnected());
        Assert.Empty(errors);
    }

    /// A barrage line: an empty one is refused; a typed one goes out (1816) and the room's barrage
    /// (1817) shows in the rows, which it leaves within seconds, and the history, where its sender is muted.
    [Fact]
    public void ABarrageLineShowsInTheRowsAndTheHistory() => LoginJobTests.Run(typeof(WatchJobTests), nameof(BarrageLine), Sample());

    public static void BarrageLine()
    {
        Watch();
        var errors = LoginJobTests.Errors();
        const string chat = "WatchUIView(Clone)/BottomRight/WatchUI/WatchChatUI/";
        LoginJobTests.Shows(chat + "ChatInput/Label  [UILabel Say something...]");
        LoginJobTests.Shows(chat + "GoWatchLike/BtnWatchLike/background  [UISprite button-zandianji]");
        Host.Command("click " + chat + "GoWatchLike/BtnWatchLike");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel You liked this already]");
        Assert.Equal("click " + chat + "BtnSendMsg", Host.Command("click " + chat + "BtnSendMsg"));
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Type a message first]");
        Host.Command("type " + chat + "ChatInput Go Rival");
        Host.Command("click " + chat + "BtnSendMsg");
        LoginJobTests.Shows("TopRight/Barrage/LbBarrage(Clone)  [UILabel Go Rival[-]]");
        LoginJobTests.Shows("TopRight/Barrage/LbBarrage(Clone)  [UILabel Watch out![-]]");

        Host.Command("click " + chat + "BtnMsg");
        Assert.Contains(Host.Screen(), l => l.EndsWith("ChatHisList/ChatHisItem(Clone)/LbMsg  [UILabel Tester: Go Rival]"));
        Assert.Contains(Host.Screen(), l => l.EndsWith("ChatHisList/ChatHisItem(Clone)/LbMsg  [UILabel Fan: Watch out!]"));
        Host.Command("click " + chat + "ChatHistory/ChatHisList/ChatHisItem(Clone)#2/BtnMore");
        Host.Command("click " + chat + "ChatHistory/GoMore/BtnForbidden");
        Assert.True(Singleton<WatchManager>.Instance.IsForbidden(4004));
        LoginJobTests.Until(() => !Host.Screen().Any(l => l.Contains("LbBarrage(Clone)  [UILabel Go Rival")));
        Assert.Empty(errors);
    }

    /// With the history full (30 lines), the More panel opened on the oldest line closes when a new
    /// line takes that line's place, so mute and report never act on a line that is gone.
    [Fact]
    public void TheMorePanelOfTheOldestHistoryLineClosesWhenANewLineTakesItsPlace() => LoginJobTests.Run(typeof(WatchJobTests), nameof(FullHistory), Sample());

    public static void FullHistory()
    {
        Watch();
        const string chat = "WatchUIView(Clone)/BottomRight/WatchUI/WatchChatUI/";
        const string more = chat + "ChatHistory/GoMore";
        LoginJobTests.Shows(chat + "ChatInput/Label  [UILabel Say something...]");
        // each line sent brings two (1817): the player's and Fan's a second later
        for (int i = 0; i < 15; i++)
        {
            Host.Command("type " + chat + "ChatInput Go");
            Host.Command("click " + chat + "BtnSendMsg");
        }
        Host.Wait(2f);
        Host.Command("click " + chat + "BtnMsg");
        Host.Command("click " + chat + "ChatHistory/ChatHisList/ChatHisItem(Clone)/BtnMore");
        Assert.Equal("click " + more, Host.Command("click " + more));
        Host.Command("type " + chat + "ChatInput Go");
        Host.Command("click " + chat + "BtnSendMsg");
        LoginJobTests.Until(() => Host.Command("click " + more).StartsWith("no active object"));
    }

    /// A gift bought (3000) shows beside the HUD and then in the barrage; the gift total (3001) and
    /// its rank (GiftRankView, 1323) show the server's numbers.
    [Fact]
    public void AGiftBoughtShowsWithTheTotalAndTheRank() => LoginJobTests.Run(typeof(WatchJobTests), nameof(Gift), Sample());

    public static void Gift()
    {
        Watch();
        var errors = LoginJobTests.Errors();
        const string ui = "WatchUIView(Clone)/BottomRight/WatchUI/";
        LoginJobTests.Shows(ui + "BtnTotalGift/lblNum  [UILabel 12]");
        Host.Command("click " + ui + "WatchChatUI/BtnGift");
        Host.Command("click " + ui + "WatchChatUI/GoGift/BtnGiftItem(Clone)");
        LoginJobTests.Shows(ui + "GoGift/GoItem0/spGift  [UISprite gift_flower]");
        LoginJobTests.Shows("TopRight/Barrage/LbBarrage(Clone)  [UILabel Tester sent Flower[-]]");

        Host.Command("click " + ui + "BtnTotalGift");
        LoginJobTests.Shows("GiftRankView(Clone)/GoRank/RankList/RankRoot/RankItem(Clone)/LblName  [UILabel Fan]");
        Assert.Contains(Host.Screen(), l => l.EndsWith("GiftRankView(Clone)/MyItem/LblGiftNum  [UILabel 2]"));
        Assert.Empty(errors);
    }

    /// A red packet pushed to the room (1826) counts down on the HUD and opens (1827) with the
    /// server's candies; the red packet sent (1828) shows in RedPacketView.
    [Fact]
    public void ARedPacketOpensWithItsCandies() => LoginJobTests.Run(typeof(WatchJobTests), nameof(RedPacket), Sample());

    public static void RedPacket()
    {
        Watch();
        var errors = LoginJobTests.Errors();
        LoginJobTests.Shows("WatchUIView(Clone)/TopRight/GoRedPacket/LbRedPacketTime  [UILabel 00:02]");
        LoginJobTests.Shows("WatchUIView(Clone)/TopRight/GoRedPacket/BtnRedPacket");
        Host.Command("click WatchUIView(Clone)/TopRight/GoRedPacket/BtnRedPacket");
        LoginJobTests.Shows("RedPacketMainView(Clone)/GoStart/LbName  [UILabel Fan]");
        Host.Command("click RedPacketMainView(Clone)/GoStart/BtnOpen");
        LoginJobTests.Shows("RedPacketMainView(Clone)/GoOpen/LbNum  [UILabel X 30]");
        LoginJobTests.Shows("RedPacketView(Clone)/Top/GoShow/LblText1  [UILabel Fan sent a red packet to Rival]");
        Assert.Empty(errors);
    }

    /// A full room (1802 result 2) shows the code's message and keeps the watch view.
    [Fact]
    public void AFullRoomIsRefusedWithItsMessage() => LoginJobTests.Run(typeof(WatchJobTests), nameof(FullRoom),
        Sample().Replace("send 1802 str:127.0.0.1 u32:$tcp i8:1", "send 1802 str: u32:0 i8:2"));

    public static void FullRoom()
    {
        Watch();
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel The room is full]");
        Assert.True(Singleton<WatchView>.Instance.isOpened);
        Assert.False(Singleton<WatchManager>.Instance.IsWatching || World.watchSocket.IsConnected());
    }
}
