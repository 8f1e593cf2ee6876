// Stands in for C2SValrefenPugin, the device-information plug-in (ValrefenModuleManager). A plain
// stand-in written for this project from the game's calls: fixed device answers, and a language code
// that is stored here (languageCode, a device setting; 1 = English in the game's USELANGUAGE order,
// 0 = Korean). The progress bar is not drawn.
public class C2SValrefenPugin
{
    public static int languageCode = 1;

    public int getLanguageCode() { return languageCode; }
    public string getDeviceModel() { return "StandIn Device"; }
    public string getOSVersion() { return "4.4.2"; }
    public string getVersion() { return "1.0.0"; }
    public string getMacAddress() { return "02:00:00:00:00:00"; }
    public void ShowProgressBar() { }
    public void HideProgressBar() { }
}
