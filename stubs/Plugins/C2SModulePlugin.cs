// Stands in for C2SModulePlugin, the game's native module behind ModuleManager (app package id,
// provisioning type, the game's index on the platform, game-center availability, the terms page and
// the module logger). A plain stand-in written for this project from the game's calls: fixed answers
// for this stand-in device (it has the game-center plug-in, C2SGameCenter), the terms page is not shown (a
// line goes to the log), and the logger writes each line to the log (standard output).
public class C2SModulePlugin
{
    public string getAppID() { return "com.standin.game"; }
    public string getProvisioningType() { return "development"; }
    public int getGameIndex() { return 1; }
    public bool getPossibleGameCenter() { return true; }
    public void showUserAgree() { System.Console.WriteLine("[Module] the terms and conditions page"); }

    public void logger(string tag, string message, string extra)
    {
        System.Console.WriteLine("[Logger] " + tag + " : " + message + (string.IsNullOrEmpty(extra) ? "" : " " + extra));
    }
}
