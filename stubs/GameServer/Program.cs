// Stand-in for the game's servers: the command line. See README.md.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: GameServer <reply script> <http folder> <tcp port> <http port>   (port 0 = any free port)");
                return 2;
            }
            Server server = new Server(File.ReadAllText(args[0]), args[1], int.Parse(args[2]), int.Parse(args[3]));
            server.Start();
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
