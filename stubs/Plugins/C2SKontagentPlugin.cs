// Stands in for C2SKontagentPlugin, the Kontagent analytics plug-in behind KontagentManager. A plain
// stand-in written for this project from the game's calls: each event and each revenue report is
// written to the log (standard output), one line each; nothing is sent anywhere.
public class C2SKontagentPlugin
{
    public void customEvent(string n, string st1, string st2, string st3, int v, int l)
    {
        System.Console.WriteLine("[Kontagent] evt n=" + n + " st1=" + st1 + " st2=" + st2 + " st3=" + st3 + " v=" + v + " l=" + l);
    }

    public void revenueTracking(int cents)
    {
        System.Console.WriteLine("[Kontagent] mtu v=" + cents);
    }
}
