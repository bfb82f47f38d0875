using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The voice, location, head photo and share jobs through the phone platform, on its stand-in: the
/// example started as the phone player; the other player of the chat jobs is a chat peer.
[Collection(LoginJobTests.Proxy)]
public class PhoneVoiceShareTests
{
    private const string Input = "ChatSystem(Clone)/ChatRoot/BottomInputPanel/BottomInput/";

    private static readonly string Player1 = File.ReadAllText(Path.Combine(LoginJobTests.SampleDir(), "stubs/ChatServer/sample/player1.txt"));

    /// A voice message recorded in the chat panel reaches the other player with its voice code, whose
    /// clip the voice service keeps; the other player's voice message is downloaded and played.
    [Fact]
    public void VoiceMessageGoesOutOnTheChannelAndTheOthersIsPlayed() => ChatJobTests.Run(typeof(PhoneVoiceShareTests), nameof(VoiceMessage), Player1);

    public static void VoiceMessage(ChatServer.Server chat)
    {
        List<string> errors = LoginJobTests.Errors();
        LoginJobTests.BootToLobby(Player);
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined world-1"));
        ChatJobTests.Peer other = new ChatJobTests.Peer(chat, "2002");
        Assert.Equal(0, other.Join("world-1", 1115, uint.MaxValue));

        Host.Command("click LoginView(Clone)/GoChatMsg");
        Host.Wait(1.5f);
        Host.Command("click " + Input + "VoiceBtn");
        Host.Command("press " + Input + "VoiceInputBtn");
        Host.Wait(1.5f);
        Host.Command("release " + Input + "VoiceInputBtn");
        // the speech service stays unanswered: the voice goes out without text after its wait
        JsonObject voice = JsonNode.Parse((string)other.Next(104000)["msgdata"]).AsObject();
        Assert.Equal(3, (int)voice["msgtype"]);
        string vcode = (string)voice["attach"]["url"];
        Assert.StartsWith("1001-", vcode);
        Assert.True(new FileInfo(Path.Combine(Phone.Store, vcode)).Length >= 8000);

        // the other player's voice message, its clip uploaded to the same store
        File.Copy(Path.Combine(Phone.Store, vcode), Path.Combine(Phone.Store, "2002-" + vcode));
        other.Say("world-1", 1115, "[语音]", attach: new JsonObject { ["duration"] = 2, ["islisten"] = false, ["text"] = "", ["url"] = "2002-" + vcode, ["size"] = 0, ["md5"] = "" });
        LoginJobTests.Shows("MsgTable/00000001/WordBg/Label  [UILabel 2]");
        Host.Command("click ChatSystem(Clone)/ChatRoot/ChatTopView/MsgScrollView/MsgTable/00000001/WordBg");
        LoginJobTests.Until(() => Singleton<ChatManager>.Instance.isPlaying);
        Assert.True(File.Exists(Application.persistentDataPath + "/audio/2002-" + vcode + ".amr"));
        LoginJobTests.Until(() => !Singleton<ChatManager>.Instance.isPlaying);
        Assert.Empty(errors);
    }

    /// A voice line in private chat goes out (3602) with its voice code; Second's voice message is
    /// downloaded, played and marked played (3606).
    [Fact]
    public void VoiceLineInPrivateChatGoesOutAndTheOthersIsPlayed() => LoginJobTests.Run(typeof(PhoneVoiceShareTests), nameof(PrivateVoice),
        LoginJobTests.SampleScript("voice.txt"));

    public static void PrivateVoice()
    {
        List<string> errors = LoginJobTests.Errors();
        UploadedBy2002();
        LoginJobTests.BootToLobby(Player);
        Host.Command("click LoginView(Clone)/goLeftTweenBtns/btnChatPm");
        LoginJobTests.Until(() => Singleton<ChatPmView>.Instance.isOpened && Singleton<ChatModel>.Instance.chatMsgDic.ContainsKey(2002));
        Host.Command("click " + PmInput + "VoiceBtn");
        Host.Command("press " + PmInput + "VoiceInputBtn");
        Host.Wait(1.5f);
        Host.Command("release " + PmInput + "VoiceInputBtn");
        List<ChatMessageData> messages = Singleton<ChatModel>.Instance.chatMsgDic[2002];
        LoginJobTests.Until(() => messages.Count == 2);
        string vcode = messages[1].jsonData["ext"].ToString();
        Assert.StartsWith("1001-", vcode);
        Assert.True(File.Exists(Path.Combine(Phone.Store, vcode)));

        Host.Command("click ChatPmView(Clone)/Content/ContentTable/00000000/WordBg");
        LoginJobTests.Until(() => Singleton<ChatModel>.Instance.isChatPlaying);
        Assert.True(messages[0].isListen);
        LoginJobTests.Until(() => !Singleton<ChatModel>.Instance.isChatPlaying);
        Assert.True(File.Exists(Application.persistentDataPath + "/audio/2002-sample.amr"));
        Assert.Empty(errors);
    }

    private const string PmInput = "ChatPmView(Clone)/BottomInput/";

    /// In a free-mode battle the voice button, at its cost (free_void_cost) in candies, records five
    /// seconds, the voice goes out (1008) at once with its code; Rival's answer (1008) is downloaded
    /// and played in SpeechPlayView. The answer spends the candies (1502): after the cooldown the
    /// button says there are not enough.
    [Fact]
    public void VoiceInBattleGoesOutAndTheRivalsIsPlayed() => LoginJobTests.Run(typeof(PhoneVoiceShareTests), nameof(BattleVoice),
        LoginJobTests.SampleScript("free.txt"));

    public static void BattleVoice()
    {
        List<string> errors = LoginJobTests.Errors();
        UploadedBy2002();
        List<string> logs = new List<string>();
        Application.logMessageReceived += (message, trace, type) => logs.Add(message);
        LoginJobTests.BootToLobby(Player);
        Host.Command("click LoginView(Clone)/Login/btnStart");
        LoginJobTests.Until(() => World.isInBattle && Singleton<MainView>.Instance.isOpened);
        const string cost = "CenterRight/BtnVoice/lblVoiceCdTime  [UILabel Talk for 2 candies]";
        LoginJobTests.Shows(cost);
        Host.Command("click MainView(Clone)/CenterRight/BtnVoice");
        LoginJobTests.Shows("SpeechPlayView(Clone)/GoVoiceTalk/LblTalkDesc  [UILabel 4s]");
        LoginJobTests.Until(() => Singleton<SpeechModel>.Instance.isPlayingTalk);
        Assert.Contains(logs, l => l.StartsWith("[phone] uploadVoice (1001, "));
        LoginJobTests.Shows("SpeechPlayView(Clone)/GoVoicePlay/LblVoicePlayer  [UILabel Rival]");
        LoginJobTests.Until(() => !Singleton<SpeechModel>.Instance.isPlayingTalk);
        LoginJobTests.Shows(cost);
        Host.Command("click MainView(Clone)/CenterRight/BtnVoice");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Not enough candies to talk]");
        Assert.Empty(errors);
    }

    /// The phone's place (Shanghai, by the stand-in's setting) comes at the start: the chat log-in
    /// joins the nearby channel of its coordinates, where a line reaches a second player nearby.
    [Fact]
    public void NearbyChannelOfThePhonesPlaceCarriesALine() => ChatJobTests.Run(typeof(PhoneVoiceShareTests), nameof(Nearby), Player1);

    public static void Nearby(ChatServer.Server chat)
    {
        List<string> errors = LoginJobTests.Errors();
        LoginJobTests.BootToLobby(Player);
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined near-312-1214"));
        Assert.Equal("Shanghai", World.myInfo.lbsCity);
        ChatJobTests.Peer other = new ChatJobTests.Peer(chat, "2002");
        Assert.Equal(0, other.Join("near-312-1214", 1117, uint.MaxValue));

        Host.Command("click LoginView(Clone)/GoChatMsg");
        Host.Wait(1.5f);
        Host.Command("click ChatSystem(Clone)/ChatRoot/ChatTopView/NeighborBtn");
        Host.Command("type " + Input + "ChatInput hello neighbour");
        Host.Command("click " + Input + "SendBtn");
        JsonObject line = other.Next(104000);
        Assert.Equal("near-312-1214", (string)line["channelid"]);
        Assert.Equal("hello neighbour", (string)JsonNode.Parse((string)line["msgdata"])["content"]);
        Assert.Empty(errors);
    }

    /// The share view gets its link from the platform; the copy button copies it, and a share the
    /// platform reports (ShareSuccess, 1016) is counted by the server: one more balloon today.
    [Fact]
    public void ShareFromTheShareViewIsCountedAndItsLinkCopied() => LoginJobTests.Run(typeof(PhoneVoiceShareTests), nameof(Share),
        LoginJobTests.SampleScript("share.txt"));

    public static void Share()
    {
        List<string> errors = LoginJobTests.Errors();
        LoginJobTests.BootToLobby(Player);
        Host.Command("click LoginView(Clone)/btnShare");
        LoginJobTests.Shows("ShareView(Clone)/GoCard/LblShareLink  [UILabel http://share.example/s/1001]");
        LoginJobTests.Shows("ShareView(Clone)/GoGet/LblBallToday  [UILabel Balloons today: 2/5]");
        Host.Command("click ShareView(Clone)/BtnCopy");
        Assert.Equal("http://share.example/s/1001", GUIUtility.systemCopyBuffer);
        Host.Command("click ShareView(Clone)/BtnShare");
        LoginJobTests.Shows("ShareView(Clone)/GoGet/LblBallToday  [UILabel Balloons today: 3/5]");
        Assert.Empty(errors);
    }

    /// A photo taken on the phone goes to the platform's image service, served over HTTP; the server
    /// takes it (1309) and lists it under review (1318), the photo check passes it (HTTP, 1311), and
    /// set as the head (1317) the profile shows it.
    [Fact]
    public void HeadPhotoTakenOnThePhoneIsShown() => LoginJobTests.Run(typeof(PhoneVoiceShareTests), nameof(HeadPhoto),
        LoginJobTests.SampleScript("photo.txt"));

    public static void HeadPhoto()
    {
        List<string> errors = LoginJobTests.Errors();
        Phone.Photos = Path.Combine(LoginJobTests.SampleDir(), "stubs/GameServer/sample/http");
        LoginJobTests.BootToLobby(Player);
        Host.Command("click LoginView(Clone)/GoPersonInfo");
        LoginJobTests.Until(() => Singleton<PersonCenterView>.Instance.isOpened);
        Host.Command("click PersonCenterView(Clone)/MypcTab/BtnPhoto");
        Host.Command("click PersonPhotoView(Clone)/GoMyHead0");
        Host.Command("click PersonPhotoView(Clone)/GoTakeBtns/BtnTakePhoto");
        LoginJobTests.Shows("Middle/LblMiddleText  [UILabel Photo changed]");
        LoginJobTests.Until(() => Singleton<PersonCenterModule>.Instance.photoStatusDic[1] == 1);
        Host.Command("click PersonPhotoView(Clone)/GoMyHead0");
        Host.Command("click PersonPhotoView(Clone)/GoTakeBtns/BtnSetHead");
        Host.Command("click PersonCenterView(Clone)/MypcTab/BtnPc");
        byte[] photo = File.ReadAllBytes(Path.Combine(Phone.Photos, "photos/5001/myHead.jpg"));
        UITexture head = Host.FindPath("PersonCenterView(Clone)/GoPCView/GoMyHead/MyHeadTex").GetComponent<UITexture>();
        LoginJobTests.Until(() => head.mainTexture is Texture2D tex && tex.EncodeToPNG().SequenceEqual(photo));
        Assert.DoesNotContain(Host.Screen(), l => l.Contains("MyHeadTipLbl"));
        Assert.Empty(errors);
    }

    /// The clip 2002-sample the scripts' voice messages name, as the other player's phone uploaded it.
    private static void UploadedBy2002()
    {
        Directory.CreateDirectory(Phone.Store);
        File.WriteAllBytes(Path.Combine(Phone.Store, "2002-sample"), new byte[8000]);
    }

    /// The phone player of raw platform 1, as the example starts it.
    private static void Player()
    {
        Program.PhonePlayer("1", "tester:5001:t5001");
    }
}
