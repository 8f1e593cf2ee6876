// Stands in for C2SMopubPlugin, the MoPub banner-ad plug-in behind ModuleManager's CallC2SMopub* calls.
// A plain stand-in written for this project from the game's calls: there is no banner here, so
// showing, hiding and placing it do nothing.
public class C2SMopubPlugin
{
    public void showSize() { }
    public void hiddenSize() { }
    public void setPosition(float screenWidth, float screenHeight, float uiScale, float uiHeight) { }
}
