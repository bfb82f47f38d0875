// Stand-in for the game's servers, on 127.0.0.1 only:
// - TCP (main, fight and watch sockets all on one port): frames [u16 len][i16 cmd][body], little-endian,
//   len = 2 + body length. 1004 is answered with the clock in ms (u64); all else from the ReplyScript.
// - HTTP: the files of a folder by URL path, for any host (requests come through HTTP_PROXY in absolute
//   form); the path of a host's root is index.json. A file named path + "?" + query is used when it
//   exists, else the path alone. In .json and .xml files $tcp is replaced by the TCP port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server : IDisposable
    {
        private readonly ReplyScript script;
        private readonly string httpRoot;
        private readonly TcpListener tcp;
        private readonly TcpListener http;
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly List<string> log = new List<string>();
        private int connections;

        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }

        /// <summary>Every line written so far: each request, each frame sent, each HTTP request.</summary>
        public List<string> Log
        {
            get { lock (log) return new List<string>(log); }
        }

        public Server(string scriptText, string httpFolder, int tcpPort, int httpPort)
        {
            script = new ReplyScript(scriptText);
            httpRoot = Path.GetFullPath(httpFolder);
            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            http = new TcpListener(IPAddress.Loopback, httpPort);
        }

        public void Start()
        {
            tcp.Start();
            http.Start();
            TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
            Write("listening: tcp 127.0.0.1:" + TcpPort + ", http 127.0.0.1:" + HttpPort);
            Task.Run(() => Accept(tcp, RunGame));
            Task.Run(() => Accept(http, RunHttp));
        }

        public void Stop()
        {
            if (stop.IsCancellationRequested)
                return;
            stop.Cancel();
            tcp.Stop();
            http.Stop();
            lock (clients)
                foreach (TcpClient c in clients)
                    c.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        public static ulong NowMs()
        {
            return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        private void Write(string line)
        {
            lock (log)
                log.Add(line);
            Console.WriteLine(line);
        }

        private async Task Accept(TcpListener listener, Action<TcpClient> run)
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                _ = Task.Run(() =>
                {
                    try
                    {
                        run(client);
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                    {
                    }
                    finally
                    {
                        client.Close();
                        lock (clients)
                            clients.Remove(client);
                    }
                });
            }
        }

        private void RunGame(TcpClient client)
        {
            int id = Interlocked.Increment(ref connections);
            // each frame goes out at once (no Nagle wait for the last one's ack), as a game server sends
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            Write("#" + id + " connect");
            Fire(id, stream, ReplyScript.Connect);
            byte[] head = new byte[2];
            while (ReadAll(stream, head))
            {
                int len = BitConverter.ToUInt16(head, 0);
                if (len < 2)
                    break;
                byte[] frame = new byte[len];
                if (!ReadAll(stream, frame))
                    break;
                short cmd = BitConverter.ToInt16(frame, 0);
                Write("#" + id + " recv " + cmd + " body=" + (len - 2));
                if (cmd == 1004)
                    Send(id, stream, 1004, BitConverter.GetBytes(NowMs()));
                Fire(id, stream, cmd, frame[2..]);
            }
            Write("#" + id + " closed");
        }

        private void Fire(int id, NetworkStream stream, int trigger, byte[] body = null)
        {
            foreach (ReplyScript.Action a in body == null ? script.For(trigger) : script.For(trigger, body))
            {
                if (a.after <= 0)
                {
                    Do(id, stream, a);
                    continue;
                }
                Task.Delay(TimeSpan.FromSeconds(a.after), stop.Token).ContinueWith(t =>
                {
                    try
                    {
                        Do(id, stream, a);
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        private void Do(int id, NetworkStream stream, ReplyScript.Action a)
        {
            if (a.verb == "send")
            {
                Send(id, stream, a.code, ReplyScript.Body(a, TcpPort, NowMs()));
                return;
            }
            Write("#" + id + " " + a.verb);
            if (a.verb == "close")
                stream.Close();
            else
                Stop();
        }

        private void Send(int id, NetworkStream stream, short code, byte[] body)
        {
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes((ushort)(2 + body.Length)).CopyTo(frame, 0);
            BitConverter.GetBytes(code).CopyTo(frame, 2);
            body.CopyTo(frame, 4);
            lock (stream)
                stream.Write(frame, 0, frame.Length);
            Write("#" + id + " send " + code + " body=" + body.Length);
        }

        private static bool ReadAll(Stream stream, byte[] buffer)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }

        private void RunHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            if (request.Length < 2)
                return;
            int bodyLength = 0;
            string header;
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    bodyLength = int.Parse(header.Substring(15).Trim());
            reader.ReadBlock(new char[bodyLength], 0, bodyLength);

            Uri uri = new Uri(new Uri("http://localhost"), request[1]);
            string path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
            if (path.Length == 0)
                path = "index.json";
            string file = Path.GetFullPath(Path.Combine(httpRoot, path));
            if (uri.Query.Length > 0 && File.Exists(file + uri.Query))
                file += uri.Query;
            byte[] body;
            string status = "200 OK";
            if (!file.StartsWith(httpRoot) || !File.Exists(file))
            {
                status = "404 Not Found";
                body = new byte[0];
            }
            else if (file.EndsWith(".json") || file.EndsWith(".xml"))
                body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("$tcp", TcpPort.ToString()));
            else
                body = File.ReadAllBytes(file);
            string type = file.EndsWith(".json") ? "application/json; charset=utf-8"
                : file.EndsWith(".xml") ? "text/xml; charset=utf-8" : "application/octet-stream";
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
            Write("http " + request[0] + " " + request[1] + " " + status.Substring(0, 3));
        }
    }
}
