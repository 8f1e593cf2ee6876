// Stands in for the game's server process. A plain stand-in written for this project from the client's
// calls (not from any real server): `GameServer <port> [--latest <version>] [--week <seconds>]` serves
// http://127.0.0.1:<port>/ until killed; --latest sets the latest app version (check_ver then asks older
// clients to update), --week the length of the arena's ranking weeks (a week unless given).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            long week = 0;
            bool ok = args.Length % 2 == 1 && int.TryParse(args[0], out port) && port > 0 && port <= 65535;
            Server server = new Server();
            for (int i = 1; ok && i < args.Length; i += 2)
            {
                if (args[i] == "--latest") server.LatestVersion = args[i + 1];
                else if (args[i] == "--week" && long.TryParse(args[i + 1], out week) && week > 0) server.RankingWeek = week;
                else ok = false;
            }
            if (!ok)
            {
                Console.Error.WriteLine("usage: GameServer <port> [--latest <version>] [--week <seconds>]");
                return 2;
            }
            server.Start(port);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
