// Replacement for the chat service's HTTP API (the chat kit's BaseURL host, reached through
// HTTP_PROXY): /v2/getips, /v2/location/getWorldList, /v2/location/getNearbyHash, /v2/user/home_page,
// /v2/user/operate, /v2/user/modify_info, each answered {"code":1,"msg":"ok","data":...} or
// {"code":0,"msg":<why>}; /v2/drop, the replacement's own, ends a client's MQTT link. Any other
// request goes to the front's upstream HTTP server unchanged. The sign parameter (md5 of the ids,
// ts and the client's key) is not checked: the key in the client is a placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace ChatServer
{
    public partial class Server
    {
        /// <summary>The world channels: id and name; the default is the fullest of them.</summary>
        private static readonly string[,] WorldChannels = { { "world-1", "World 1" }, { "world-2", "World 2" } };
        /// <summary>A nearby channel covers a cell of this many degrees of latitude and longitude.</summary>
        private const double NearbyCell = 0.1;

        private class Profile
        {
            public JsonObject info = new JsonObject
            {
                ["nickname"] = "", ["head_img_url"] = "", ["sex"] = 0, ["level"] = "", ["address"] = "", ["desc"] = ""
            };
            public HashSet<string> follows = new HashSet<string>();
        }

        private readonly List<TcpListener> http = new List<TcpListener>();
        private readonly List<string> upstreams = new List<string>();
        private readonly Dictionary<string, Profile> profiles = new Dictionary<string, Profile>();

        public List<int> HttpPorts { get; } = new List<int>();

        private void StartHttp()
        {
            for (int i = 0; i < http.Count; i++)
            {
                TcpListener listener = http[i];
                string upstream = upstreams[i];
                listener.Start();
                HttpPorts.Add(((IPEndPoint)listener.LocalEndpoint).Port);
                new Thread(() => Accept(listener, upstream)) { IsBackground = true }.Start();
            }
        }

        private void StopHttp()
        {
            foreach (TcpListener listener in http)
                listener.Stop();
        }

        /// <summary>Login2S's uinfo, under the names home_page answers with.</summary>
        private void KeepProfile(string uuid, JsonObject uinfo)
        {
            lock (state)
            {
                JsonObject info = ProfileOf(uuid).info;
                info["nickname"] = Str(uinfo["name"]);
                info["head_img_url"] = Str(uinfo["headimg"]);
                info["sex"] = Num(uinfo["sex"]);
                info["level"] = Str(uinfo["level"]);
                info["address"] = Str(uinfo["addr"]);
                info["desc"] = Str(uinfo["desc"]);
            }
        }

        private Profile ProfileOf(string uuid)
        {
            if (!profiles.TryGetValue(uuid, out Profile p))
                profiles[uuid] = p = new Profile();
            return p;
        }

        /// <summary>One thread per front; Stop ends it by stopping the listener.</summary>
        private void Accept(TcpListener listener, string upstream)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    using (client)
                    {
                        try
                        {
                            RunHttp(client.GetStream(), upstream);
                        }
                        catch (Exception e) when (e is IOException || e is SocketException)
                        {
                            Write("http: " + e.Message);
                        }
                    }
                });
            }
        }

        private void RunHttp(NetworkStream stream, string upstream)
        {
            // the head byte by byte, so that the body stays in the stream for a forward
            List<byte> head = new List<byte>();
            while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 1] != '\n' || head[head.Count - 2] != '\r')
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return;
                head.Add((byte)b);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            string[] request = lines[0].Split(' ');
            int bodyLength = 0;
            foreach (string header in lines)
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    bodyLength = int.Parse(header.Substring(15).Trim());
            byte[] body = new byte[bodyLength];
            stream.ReadExactly(body);

            Uri uri = new Uri(new Uri("http://localhost"), request[1]);
            if (!uri.AbsolutePath.StartsWith("/v2/"))
            {
                Forward(stream, upstream, head.ToArray(), body);
                Write("http " + request[0] + " " + request[1] + " forwarded");
                return;
            }
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                query[eq < 0 ? pair : pair.Substring(0, eq)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            JsonObject answer;
            lock (state)
                answer = Api(uri.AbsolutePath, query);
            byte[] json = Encoding.UTF8.GetBytes(answer.ToJsonString());
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                + json.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(reply);
            stream.Write(json);
            Write("http " + request[1] + " -> " + answer["code"] + " " + answer["msg"]);
        }

        private static void Forward(NetworkStream stream, string upstream, byte[] head, byte[] body)
        {
            if (upstream == null)
            {
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                return;
            }
            string[] hostPort = upstream.Split(':');
            using (TcpClient next = new TcpClient(hostPort[0], int.Parse(hostPort[1])))
            {
                NetworkStream nextStream = next.GetStream();
                nextStream.Write(head);
                nextStream.Write(body);
                nextStream.CopyTo(stream);
            }
        }

        private JsonObject Api(string path, Dictionary<string, string> q)
        {
            switch (path)
            {
                case "/v2/getips":
                    string token = NewToken();
                    loginTokens[q["uuid"]] = token;
                    return Ok(new JsonObject { ["host"] = "127.0.0.1", ["port"] = MqttPort, ["token"] = token });
                case "/v2/location/getWorldList":
                    JsonArray list = new JsonArray();
                    string topic = null;
                    int most = -1;
                    for (int i = 0; i < WorldChannels.GetLength(0); i++)
                    {
                        int num = channels.TryGetValue(WorldChannels[i, 0], out Channel c) ? c.members.Count : 0;
                        if (c == null || num < c.limit)
                        {
                            if (num > most)
                                topic = WorldChannels[i, 0];
                            most = Math.Max(most, num);
                        }
                        list.Add(new JsonObject { ["id"] = WorldChannels[i, 0], ["name"] = WorldChannels[i, 1], ["tips"] = num + " online", ["num"] = num });
                    }
                    return topic == null ? Fail("all world channels are full") : Ok(new JsonObject { ["topic"] = topic, ["list"] = list });
                case "/v2/location/getNearbyHash":
                    if (!double.TryParse(q.GetValueOrDefault("latitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                        || !double.TryParse(q.GetValueOrDefault("longitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out double lng))
                        return Fail("no location");
                    return Ok(new JsonObject { ["topic"] = "near-" + Math.Floor(lat / NearbyCell) + "-" + Math.Floor(lng / NearbyCell) });
                case "/v2/user/home_page":
                    string friend = q["friend_uid"];
                    if (!profiles.TryGetValue(friend, out Profile p))
                        return Fail("no such user");
                    JsonObject data = (JsonObject)p.info.DeepClone();
                    int fans = 0;
                    foreach (Profile other in profiles.Values)
                        fans += other.follows.Contains(friend) ? 1 : 0;
                    data["uid"] = friend;
                    data["fans_num"] = fans;
                    data["follow_num"] = p.follows.Count;
                    data["black_num"] = 0;
                    data["enemy_num"] = 0;
                    data["is_online"] = online.Contains(friend) ? 1 : 0;
                    data["followed"] = profiles.TryGetValue(q["uid"], out Profile viewer) && viewer.follows.Contains(friend) ? 1 : 0;
                    data["blacked"] = 0;
                    data["upped"] = 0;
                    data["is_enemy"] = 0;
                    data["up_num"] = 0;
                    data["distance"] = "";
                    return Ok(data);
                case "/v2/user/operate":
                    string to = q["to_uid"];
                    if (!profiles.ContainsKey(to))
                        return Fail("no such user");
                    if (q["act"] == "follow")
                        ProfileOf(q["uid"]).follows.Add(to);
                    else if (q["act"] == "unfollow")
                        ProfileOf(q["uid"]).follows.Remove(to);
                    else
                        return Fail("act not served: " + q["act"]);
                    return Ok(new JsonObject());
                case "/v2/user/modify_info":
                    JsonObject info = ProfileOf(q["uid"]).info;
                    foreach (KeyValuePair<string, JsonNode> field in JsonNode.Parse(q["data"]).AsObject())
                        if (field.Key is "head_img_url" or "nickname" or "sex" or "address" or "desc")
                            info[field.Key] = field.Value.DeepClone();
                    return Ok(new JsonObject());
                case "/v2/drop":
                    // the replacement's own: uuid's link ends as in a network loss, its tokens,
                    // profile and channels stay; not waited for, as its close takes the lock held here
                    _ = broker.DisconnectClientAsync(q["uuid"], factory.CreateMqttServerClientDisconnectOptionsBuilder().Build());
                    return Ok(new JsonObject());
                default:
                    return Fail("unknown api");
            }
        }

        private static JsonObject Ok(JsonObject data)
        {
            return new JsonObject { ["code"] = 1, ["msg"] = "ok", ["data"] = data };
        }

        private static JsonObject Fail(string why)
        {
            return new JsonObject { ["code"] = 0, ["msg"] = why };
        }
    }
}
