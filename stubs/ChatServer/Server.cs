// Replacement for the chat service that src/DORVOZA talks to, on 127.0.0.1 only:
// - the MQTT broker (MQTTnet.Server, MQTT 3.1.1, anonymous, client id = the player's uuid);
// - the service beside it: the requests published on /sys/{uuid}/w (Login2S, Reconnect2S,
//   CreateChannel2S, SignOutChannel2S, ShieldChannel2S) answered on /sys/{uuid}/r, and channel chat
//   published on /chat/channel/{id} relayed to the other members' /chat/user/{uuid} and acknowledged;
// - the chat HTTP API (HttpApi.cs).
// Frames are JSON [{"code":N,"data":{...}}] both ways; only server-to-client codes are ever sent.
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Server;

namespace ChatServer
{
    public partial class Server : IDisposable
    {
        private const int Login2S = 100000, Login2C = 100001, Reconnect2S = 100002;
        private const int ChannelChat2SandC = 104000, CreateChannel2S = 104001, JoinChannel2C = 104004;
        private const int SignOutChannel2S = 104009, SignOutChannel2C = 104010;
        private const int ShieldChannel2S = 104013, ShieldChannel2C = 104014, IsChannelChatSuccess2C = 104050;
        private const int StateShield = 1;

        private class Channel
        {
            public string name;
            public int type;
            public long limit;
            public HashSet<string> members = new HashSet<string>();
            public HashSet<string> shielded = new HashSet<string>();
        }

        private readonly MqttServerFactory factory = new MqttServerFactory();
        private readonly int mqttPort;
        private MqttServer broker;
        private readonly object state = new object();
        private readonly Dictionary<string, string> loginTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> reconnectTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
        private readonly HashSet<string> online = new HashSet<string>();
        private readonly List<string> log = new List<string>();

        public int MqttPort { get; private set; }

        /// <summary>Every line written so far: each request, each answer and relay, each HTTP request.</summary>
        public List<string> Log
        {
            get { lock (log) return new List<string>(log); }
        }

        /// <summary>
        /// fronts: HTTP ports, each optionally "=host:port" of an upstream HTTP server that gets
        /// every request that is not the chat API (the front then serves as the HTTP proxy).
        /// </summary>
        public Server(int mqttPort, params string[] fronts)
        {
            this.mqttPort = mqttPort;
            foreach (string front in fronts)
            {
                string[] parts = front.Split('=');
                http.Add(new TcpListener(IPAddress.Loopback, int.Parse(parts[0])));
                upstreams.Add(parts.Length > 1 ? parts[1] : null);
            }
        }

        public void Start()
        {
            if (mqttPort == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                MqttPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            else
                MqttPort = mqttPort;
            broker = factory.CreateMqttServer(factory.CreateServerOptionsBuilder().WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(MqttPort).Build());
            broker.InterceptingPublishAsync += OnPublish;
            // MQTTnet drops a new link when the close of the old link of its client id comes just
            // after it (a reconnect at once after a disconnect): the new one waits for that close,
            // at most 1 s, after which the old one is taken over
            broker.ValidatingConnectionAsync += async e =>
            {
                for (int i = 0; i < 20; i++)
                {
                    lock (state)
                        if (!online.Contains(e.ClientId))
                            return;
                    await Task.Delay(50);
                }
            };
            broker.ClientConnectedAsync += e =>
            {
                lock (state)
                    online.Add(e.ClientId);
                return Task.CompletedTask;
            };
            broker.ClientDisconnectedAsync += e =>
            {
                lock (state)
                    online.Remove(e.ClientId);
                return Task.CompletedTask;
            };
            broker.StartAsync().GetAwaiter().GetResult();
            StartHttp();
            Write("listening: mqtt 127.0.0.1:" + MqttPort + ", http 127.0.0.1:" + string.Join(",", HttpPorts));
        }

        public void Stop()
        {
            if (broker == null)
                return;
            StopHttp();
            broker.StopAsync(factory.CreateMqttServerStopOptionsBuilder().Build()).GetAwaiter().GetResult();
            broker.Dispose();
            broker = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Write(string line)
        {
            lock (log)
                log.Add(line);
            Console.WriteLine(line);
        }

        private Task OnPublish(InterceptingPublishEventArgs e)
        {
            string[] topic = e.ApplicationMessage.Topic.Split('/');
            if (topic.Length != 4 || !(topic[1] == "sys" && topic[3] == "w" || topic[1] == "chat" && topic[2] == "channel"))
                return Task.CompletedTask;
            JsonNode payload;
            try
            {
                payload = JsonNode.Parse(Encoding.UTF8.GetString(e.ApplicationMessage.Payload.ToArray()));
            }
            catch (Exception ex)
            {
                Write("bad frame on " + e.ApplicationMessage.Topic + ": " + ex.Message);
                return Task.CompletedTask;
            }
            try
            {
                foreach (JsonNode frame in payload is JsonArray array ? array : new JsonArray(payload.DeepClone()))
                {
                    int code = (int)Num(frame["code"]);
                    JsonObject data = frame["data"].AsObject();
                    if (topic[1] == "sys")
                        Request(topic[2], code, data);
                    else if (code == ChannelChat2SandC)
                        Relay(e.ClientId, topic[3], data);
                }
            }
            catch (Exception ex)
            {
                Write("bad frame on " + e.ApplicationMessage.Topic + ": " + ex);
            }
            return Task.CompletedTask;
        }

        private void Request(string uuid, int code, JsonObject data)
        {
            Write(uuid + " request " + code);
            switch (code)
            {
                case Login2S:
                    string token = Str(data["token"]);
                    bool known;
                    lock (state)
                        known = loginTokens.TryGetValue(uuid, out string issued) && issued == token;
                    if (known)
                        KeepProfile(uuid, data["uinfo"].AsObject());
                    AnswerLogin(uuid, known, 1);
                    break;
                case Reconnect2S:
                    lock (state)
                        known = reconnectTokens.TryGetValue(uuid, out string given) && given == Str(data["token"]);
                    AnswerLogin(uuid, known, -1);
                    break;
                case CreateChannel2S:
                    Join(uuid, data);
                    break;
                case SignOutChannel2S:
                    string id = Str(data["channelid"]);
                    int type = 0, ret = -1;
                    lock (state)
                    {
                        if (channels.TryGetValue(id, out Channel c) && c.members.Remove(uuid))
                        {
                            c.shielded.Remove(uuid);
                            type = c.type;
                            ret = 0;
                        }
                    }
                    Send(uuid, SignOutChannel2C, new JsonObject { ["ret"] = ret, ["msg"] = ret == 0 ? "" : "not in channel", ["channelid"] = id, ["channeltype"] = type, ["uid"] = uuid });
                    break;
                case ShieldChannel2S:
                    id = Str(data["channelid"]);
                    int shield = (int)Num(data["state"]);
                    lock (state)
                    {
                        if (channels.TryGetValue(id, out Channel c) && c.members.Contains(uuid))
                        {
                            if (shield == StateShield)
                                c.shielded.Add(uuid);
                            else
                                c.shielded.Remove(uuid);
                        }
                    }
                    Send(uuid, ShieldChannel2C, new JsonObject { ["channelid"] = id, ["state"] = shield });
                    break;
            }
        }

        /// <summary>Login2C: ret 0 with a new reconnect token and the server's clock, else failRet.</summary>
        private void AnswerLogin(string uuid, bool ok, int failRet)
        {
            JsonObject answer = new JsonObject { ["ret"] = ok ? 0 : failRet, ["msg"] = ok ? "ok" : "bad token" };
            if (ok)
            {
                string token = NewToken();
                lock (state)
                    reconnectTokens[uuid] = token;
                answer["token"] = token;
                answer["servertime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            Send(uuid, Login2C, answer);
        }

        /// <summary>CreateChannel2S: the first join creates the channel with its join limit.</summary>
        private void Join(string uuid, JsonObject data)
        {
            string id = Str(data["channelid"]);
            int ret;
            lock (state)
            {
                if (!channels.TryGetValue(id, out Channel c))
                {
                    c = new Channel { name = Str(data["channelname"]), type = (int)Num(data["channeltype"]), limit = Num(data["joinlimit"]) };
                    channels[id] = c;
                }
                ret = c.members.Contains(uuid) || c.members.Count < c.limit ? 0 : 4;
                if (ret == 0)
                    c.members.Add(uuid);
            }
            Write(uuid + (ret == 0 ? " joined " : " refused (full) ") + id);
            Send(uuid, JoinChannel2C, new JsonObject
            {
                ["ret"] = ret, ["msg"] = ret == 0 ? "" : "full", ["channelid"] = id, ["channelname"] = Str(data["channelname"]),
                ["channeltype"] = Num(data["channeltype"]), ["savetype"] = Num(data["savetype"]), ["fromuid"] = uuid
            });
        }

        /// <summary>
        /// ChannelChat2SandC from a member goes on unchanged to every other member that has not
        /// shielded the channel; the sender gets IsChannelChatSuccess2C (-1: not in the channel).
        /// </summary>
        private void Relay(string from, string id, JsonObject data)
        {
            List<string> targets = new List<string>();
            bool member;
            lock (state)
            {
                member = channels.TryGetValue(id, out Channel c) && c.members.Contains(from);
                if (member)
                    foreach (string uuid in c.members)
                        if (uuid != from && !c.shielded.Contains(uuid))
                            targets.Add(uuid);
            }
            byte[] frame = Frame(ChannelChat2SandC, data);
            foreach (string uuid in targets)
                Publish("/chat/user/" + uuid, frame);
            Write(from + " chat on " + id + (member ? " relayed to " + targets.Count : " refused: not a member"));
            Send(from, IsChannelChatSuccess2C, new JsonObject
            {
                ["ret"] = member ? 0 : -1, ["msg"] = member ? "" : "not in channel", ["channelid"] = id, ["msgid"] = Str(data["msgid"]), ["bantime"] = 0
            });
        }

        private void Send(string uuid, int code, JsonObject data)
        {
            Publish("/sys/" + uuid + "/r", Frame(code, data));
        }

        private static byte[] Frame(int code, JsonObject data)
        {
            return Encoding.UTF8.GetBytes("[{\"code\":" + code + ",\"data\":" + data.ToJsonString() + "}]");
        }

        private void Publish(string topic, byte[] payload)
        {
            MqttApplicationMessage msg = new MqttApplicationMessageBuilder().WithTopic(topic).WithPayload(payload).Build();
            broker.InjectApplicationMessage(new InjectedMqttApplicationMessage(msg) { SenderClientId = "chatserver" }).GetAwaiter().GetResult();
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>Ints may come as numbers or numeric strings, strings as any value.</summary>
        private static long Num(JsonNode node)
        {
            return node is JsonValue v && v.TryGetValue(out long n) ? n : long.Parse(Str(node));
        }

        private static string Str(JsonNode node)
        {
            return node == null ? "" : node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString();
        }
    }
}
