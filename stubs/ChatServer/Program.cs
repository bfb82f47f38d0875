// Replacement for the chat service: the command line. See README.md.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ChatServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ChatServer <mqtt port> <http port>[=<upstream host:port>] ...   (port 0 = any free port)");
                return 2;
            }
            List<string> fronts = new List<string>(args);
            fronts.RemoveAt(0);
            Server server = new Server(int.Parse(args[0]), fronts.ToArray());
            server.Start();
            // Ctrl+C stops the server, then the process ends as usual
            Console.CancelKeyPress += (s, e) => server.Stop();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
