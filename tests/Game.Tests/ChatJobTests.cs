using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using DORVOZA.CCHalf;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using MQTTnet;
using UnityEngine;
using Xunit;

/// <summary>
/// The chat jobs through ChatManager, from the lobby after log-in, against the chat service
/// replacement in-process; the other chat user is a plain MQTT client.
/// </summary>
[Collection(LoginJobTests.Proxy)]
public class ChatJobTests
{
    /// Each session runs from the start: log-in, the lobby, chat log-in and the world channel.
    [Theory]
    [InlineData(nameof(WorldChat))]
    [InlineData(nameof(NotAMember))]
    [InlineData(nameof(Horn))]
    [InlineData(nameof(Cooldown))]
    [InlineData(nameof(Shield))]
    [InlineData(nameof(Follow))]
    [InlineData(nameof(Card))]
    [InlineData(nameof(Reconnect))]
    [InlineData(nameof(VoiceWithoutText))]
    public void ChatJob(string session)
    {
        Run(session);
    }

    public static void WorldChat(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);

        Say("hello [face_02]");
        JsonObject relayed = other.Next(104000);
        Assert.Equal("1001", (string)relayed["fromuid"]);
        Assert.Equal("hello [face_02]", (string)JsonNode.Parse((string)relayed["msgdata"])["content"]);
        LoginJobTests.Until(() => Sent().state == CSMessageState.Success);
        // the own message box draws the face as a sprite of the face atlas
        LoginJobTests.Shows("/00000000/CSWord/Sprite  [UISprite face_02]");

        other.Say("world-1", 1115, "hi there");
        LoginJobTests.Shows("[UILabel [00f5bc]Other：[-]hi there]");
    }

    public static void NotAMember(ChatServer.Server chat)
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined world-1"));
        // the family channel holds one member: the player's join is refused
        Peer other = new Peer(chat, "2002");
        Assert.Equal(0, other.Join("77", 1116, 1));
        Singleton<ChatManager>.Instance.ChangeFamily(77, "Clan");
        LoginJobTests.Until(() => chat.Log.Contains("1001 refused (full) 77"));

        Say("", "click ChatSystem(Clone)/ChatRoot/ChatTopView/GangBtn");
        Say("anyone?");
        LoginJobTests.Until(() => Sent().state == CSMessageState.Fail);
        Assert.Contains(Host.Screen(), l => l.EndsWith("TipBg/TipText  [UILabel 您不在频道中]"));
        Assert.Contains("1001 chat on 77 refused: not a member", chat.Log);
    }

    public static void Horn(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);

        // the count (3) comes from the player script's 1520
        Say(null, "click " + Input + "HornBtn");
        Host.Command("type ChatSystem(Clone)/ChatRoot/HornSendPanel/EditZone/Input big news");
        Host.Command("click ChatSystem(Clone)/ChatRoot/HornSendPanel/EditZone/SendBtn");
        JsonObject horn = JsonNode.Parse((string)other.Next(104000)["msgdata"]).AsObject();
        Assert.True((bool)horn["isHorn"] && (string)horn["content"] == "big news");

        other.Say("world-1", 1115, "hear me", true);
        LoginJobTests.Shows("GoChatLaba/lblChatText3  [UILabel [00f5bc]Other：[-]hear me]");
    }

    public static void Cooldown(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);

        Say("a badword");
        Assert.DoesNotContain("badword", (string)JsonNode.Parse((string)other.Next(104000)["msgdata"])["content"]);
        Say("too soon");
        Assert.Contains(Host.Screen(), l => l.EndsWith("秒后才能发言!]"));
        Host.Wait(4f);
        Say("now");
        Assert.Equal("now", (string)JsonNode.Parse((string)other.Next(104000)["msgdata"])["content"]);
        Assert.Equal(2, chat.Log.Count(l => l == "1001 chat on world-1 relayed to 1"));
    }

    public static void Shield(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);

        // the world and family channels, no location
        Singleton<ChatManager>.Instance.OpenOrCloseMsg(false);
        LoginJobTests.Until(() => chat.Log.Count(l => l == "1001 request 104013") == 2);
        other.Say("world-1", 1115, "muted");
        Singleton<ChatManager>.Instance.OpenOrCloseMsg(true);
        LoginJobTests.Until(() => chat.Log.Count(l => l == "1001 request 104013") == 4);
        other.Say("world-1", 1115, "back");
        LoginJobTests.Shows("[UILabel [00f5bc]Other：[-]back]");
        Assert.Contains("2002 chat on world-1 relayed to 0", chat.Log);
        Assert.DoesNotContain(Host.Screen(), l => l.Contains("muted"));
    }

    public static void Follow(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);
        Say(null);
        other.Say("world-1", 1115, "follow me");
        // the other player's message box, then the follow button on the person card its head opens
        string card = "ChatSystem(Clone)/ChatRoot/ChatTopView/PersonInfoBox/Bg/AttentionBtn";
        LoginJobTests.Shows("/00000000/CSWord/Word  [UILabel follow me]");
        Host.Command("click ChatSystem(Clone)/ChatRoot/ChatTopView/MsgScrollView/MsgTable/00000000/HeadBg/sHeadIcon");
        Host.Command("click " + card);
        LoginJobTests.Shows(card + "/Label  [UILabel 已关注]");
        Host.Command("click " + card);
        LoginJobTests.Shows(card + "/Label  [UILabel +关注]");
        Assert.Equal(2, chat.Log.Count(l => l.Contains("/v2/user/operate?")));
    }

    public static void Card(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);

        // the lobby's beauty button, the view's 3400 (signed up, 12 flowers received), the share
        Host.Command("click LoginView(Clone)/btnBeauty");
        LoginJobTests.Shows("BeautyView(Clone)/btnChatShare");
        Host.Command("click BeautyView(Clone)/btnChatShare");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        JsonNode card = JsonNode.Parse((string)other.Next(104000)["msgdata"])["attach"];
        Assert.True((string)card["id"] == "1001" && (string)card["signature"] == "12");
        LoginJobTests.Shows("/00000000/Card/Id  [UILabel ID:1001]");
    }

    /// The link dropped while the service keeps its state: one Reconnect2S, back in the channels.
    public static void Reconnect(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined 601"));
        new HttpClient().GetStringAsync("http://api.chat.example/v2/drop?uuid=1001").GetAwaiter().GetResult();
        LoginJobTests.Until(() => chat.Log.Count(l => l == "1001 joined world-1" || l == "1001 joined 601") == 4);
        Assert.Equal(new[] { "1001 request 100000", "1001 request 100002" }, chat.Log.Where(l => l.StartsWith("1001 request 10000")));

        Say("back");
        Assert.Equal("back", (string)JsonNode.Parse((string)other.Next(104000)["msgdata"])["content"]);
    }

    /// The other player's voice message whose text is JSON null still shows, with its length.
    public static void VoiceWithoutText(ChatServer.Server chat)
    {
        Peer other = InWorld(chat);
        Say(null);
        other.Say("world-1", 1115, "[语音]", attach: new JsonObject { ["duration"] = 2, ["islisten"] = false, ["text"] = null, ["url"] = "2002-1", ["size"] = 0, ["md5"] = "" });
        LoginJobTests.Shows("MsgTable/00000000/WordBg/Label  [UILabel 2]");
    }

    /// Boots to the lobby and waits for the player in the world channel, which the other player joins too.
    private static Peer InWorld(ChatServer.Server chat)
    {
        LoginJobTests.BootToLobby();
        LoginJobTests.Until(() => chat.Log.Contains("1001 joined world-1"));
        Peer other = new Peer(chat, "2002");
        Assert.Equal(0, other.Join("world-1", 1115, uint.MaxValue));
        return other;
    }

    private static void Run(string session)
    {
        Run(typeof(ChatJobTests), session, File.ReadAllText(Path.Combine(LoginJobTests.SampleDir(), "stubs/ChatServer/sample/player1.txt")));
    }

    /// Runs tests.session against the game server stand-in with script and the chat service replacement.
    internal static void Run(Type tests, string session, string script)
    {
        // the session gets the chat server, which starts once the game server's HTTP port is known
        object[] chat = new object[1];
        LoginJobTests.Run(tests, session, script, gameHttp =>
        {
            ChatServer.Server server = new ChatServer.Server(0, "0=127.0.0.1:" + gameHttp);
            server.Start();
            chat[0] = server;
            return server.HttpPorts[0];
        }, chat);
    }

    private const string Input = "ChatSystem(Clone)/ChatRoot/BottomInputPanel/BottomInput/";

    /// Opens the chat panel, clicks first, then types the line and sends it (unless null).
    private static void Say(string text, string first = null)
    {
        Host.Command("click LoginView(Clone)/GoChatMsg");
        Host.Wait(1.5f);
        if (first != null)
            Host.Command(first);
        if (text == null)
            return;
        Host.Command("type " + Input + "ChatInput " + text);
        Host.Command("click " + Input + "SendBtn");
    }

    /// The last message of the current channel.
    private static CSMessage Sent()
    {
        return CSSingleton<CSMessageController>.Instance.PullMessage(CSChatManager.Instance.CurrentChannel).Last.Value;
    }

    /// A chat user without the game: getips over HTTP, then the chat protocol over a plain MQTT client.
    internal class Peer
    {
        private readonly string uuid;
        private readonly IMqttClient client = new MqttClientFactory().CreateMqttClient();
        private readonly BlockingCollection<JsonObject> frames = new BlockingCollection<JsonObject>();

        public Peer(ChatServer.Server chat, string uuid)
        {
            this.uuid = uuid;
            string ips = new HttpClient().GetStringAsync("http://api.chat.example/v2/getips?uuid=" + uuid).GetAwaiter().GetResult();
            client.ApplicationMessageReceivedAsync += e =>
            {
                foreach (JsonNode frame in JsonNode.Parse(Encoding.UTF8.GetString(e.ApplicationMessage.Payload)).AsArray())
                    frames.Add(frame.AsObject());
                return System.Threading.Tasks.Task.CompletedTask;
            };
            client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", chat.MqttPort).WithClientId(uuid).Build()).GetAwaiter().GetResult();
            client.SubscribeAsync("/sys/" + uuid + "/r").GetAwaiter().GetResult();
            client.SubscribeAsync("/chat/user/" + uuid).GetAwaiter().GetResult();
            Publish("/sys/" + uuid + "/w", 100000, new JsonObject
            {
                ["uuid"] = uuid, ["token"] = (string)JsonNode.Parse(ips)["data"]["token"],
                ["uinfo"] = new JsonObject { ["name"] = "Other", ["headimg"] = "", ["sex"] = 1, ["level"] = "1", ["addr"] = "", ["desc"] = "" }
            });
            Assert.Equal(0, (int)Next(100001)["ret"]);
        }

        public int Join(string channel, int type, long limit)
        {
            Publish("/sys/" + uuid + "/w", 104001, new JsonObject
            {
                ["channelid"] = channel, ["channelname"] = channel, ["savetype"] = 0, ["joinlimit"] = limit, ["channeltype"] = type
            });
            return (int)Next(104004)["ret"];
        }

        /// A text line, or with attach a voice message (text "[语音]", attach its clip's url, duration ...).
        public void Say(string channel, int type, string text, bool horn = false, JsonObject attach = null)
        {
            int msgType = attach == null ? 1 : 3;
            string msgId = Guid.NewGuid().ToString("N");
            JsonObject msgData = new JsonObject
            {
                ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["msgid"] = msgId, ["stime"] = 0, ["status"] = 1, ["dir"] = 1,
                ["msgtype"] = msgType, ["fromname"] = "Other", ["fromid"] = uuid, ["toname"] = channel, ["toid"] = channel,
                ["content"] = text, ["subtype"] = type, ["isHorn"] = horn, ["chattype"] = 3, ["attach"] = attach
            };
            Publish("/chat/channel/" + channel, 104000, new JsonObject
            {
                ["channelid"] = channel, ["channelname"] = channel, ["channeltype"] = type, ["fromuid"] = uuid, ["fromname"] = "Other",
                ["msgtype"] = msgType, ["msgdata"] = msgData.ToJsonString(), ["msgid"] = msgId
            });
            Assert.Equal(0, (int)Next(104050)["ret"]);
        }

        /// The data of the next frame with this code, while the game runs frames.
        public JsonObject Next(int code)
        {
            for (int i = 0; i < 200; i++)
            {
                while (frames.TryTake(out JsonObject frame))
                    if ((int)frame["code"] == code)
                        return frame["data"].AsObject();
                Host.Wait(0.05f);
            }
            throw new TimeoutException("no frame " + code);
        }

        private void Publish(string topic, int code, JsonObject data)
        {
            JsonArray frame = new JsonArray(new JsonObject { ["code"] = code, ["data"] = data });
            client.PublishStringAsync(topic, frame.ToJsonString()).GetAwaiter().GetResult();
        }
    }
}
