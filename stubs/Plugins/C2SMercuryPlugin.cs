// Stands in for C2SMercuryPlugin, the promotion plug-in (Mercury: notice and event banners, story-point
// promotions, the guest-to-hub login prompt) behind ModuleManager's Mercury calls. A plain stand-in
// written for this project from the game's calls: it has no promotion scheduled, so it shows nothing
// and never asks for the guest hub-login prompt.
public class C2SMercuryPlugin
{
    public void init() { }
    public void setUID(string userId) { }
    public void showForNotice() { }
    public void forcedShowForEvent() { }
    public void scenarioInfo(int nodeIndex) { }
    public void scenario() { }
    public bool checkGuestHubLoginPopup(int userLevel) { return false; }
}
