using System.IO;
using UnityHost;

// What the tests through the Player's start share: the typed lines, carried out by Program.Command with
// frames run as fast as they come, and the screen as `look` prints it.
static class Session
{
    // The README's session: close the title notice, start the game, let the town load.
    public static readonly string[] Boot = { "wait 5", "tap Notice_OK_Button", "wait 1", "tap Game_Start_Controller", "wait 5" };

    /// <summary>A fresh engine, the server stand-in in this process (its log to log), and the Player's start
    /// against it; the caller stops the server.</summary>
    public static GameServer.Server Start(TextWriter log = null, bool hub = false)
    {
        Engine.Reset();
        GameServer.Server server = new GameServer.Server { Log = log ?? TextWriter.Null };
        server.Start(0);
        Program.Start("http://127.0.0.1:" + server.Port + "/", hub);
        return server;
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            double wait = Program.Command(line);
            if (wait > 0) Engine.Run((float)wait);
        }
    }

    public static string Screen(string name)
    {
        StringWriter screen = new StringWriter();
        Program.Look(name, screen);
        return screen.ToString();
    }
}
