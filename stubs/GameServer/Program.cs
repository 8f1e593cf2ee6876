// Stands in for the game's server process. A plain stand-in written for this project from the client's
// calls (not from any real server): `GameServer <port> [--latest <version>]` serves http://127.0.0.1:<port>/
// until killed; --latest sets the latest app version (check_ver then asks older clients to update).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if ((args.Length != 1 && (args.Length != 3 || args[1] != "--latest")) || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer <port> [--latest <version>]");
                return 2;
            }
            Server server = new Server { LatestVersion = args.Length == 3 ? args[2] : null };
            server.Start(port);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
