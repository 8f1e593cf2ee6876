// Stands in for the game's server process. A plain stand-in written for this project from the client's
// calls (not from any real server): `GameServer <port>` serves http://127.0.0.1:<port>/ until killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer <port>");
                return 2;
            }
            Server server = new Server();
            server.Start(port);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
