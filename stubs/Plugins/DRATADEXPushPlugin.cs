// Stands in for DRATADEXPushPlugin and DRATADEXPushCallback, the push-notification plug-in
// (ValrefenPushManager adds the plug-in as a component). A plain stand-in written for this project from
// the game's calls: local-push registrations are kept in memory by id, as the device would keep them
// (each one also goes to the log, standard output);
// there is no GCM here, so the registration id is null (the game then sends the token "token") and
// no push ever arrives through the callback.
using System.Collections.Generic;
using UnityEngine;

public interface DRATADEXPushCallback
{
    void onReceivedGCMPush(int pushID, int remainPushCallback);
    void onReceivedLocalPush(int pushID, int remainPushCallback);
}

public class DRATADEXPushPlugin : MonoBehaviour
{
    private class LocalPush { public string alert, message, sound, icon; public long time; }

    private static readonly Dictionary<int, LocalPush> localPushes = new Dictionary<int, LocalPush>();
    private DRATADEXPushCallback callback;
    private bool localPushOnRunning, gcmPushOnRunning;

    public void createPlugin() { }
    public string getRegistrationId() { return null; }
    public void setOperationLocalPushOnRunning(bool on) { localPushOnRunning = on; }
    public void setOperationGCMPushOnRunning(bool on) { gcmPushOnRunning = on; }
    public void registerUnityCallbackHandler(DRATADEXPushCallback handler) { callback = handler; }
    public void unRegisterUnityCallbackHandler() { callback = null; }

    public void registerLocalpush(int pushId, string alert, string message, long time, string sound, string icon)
    {
        localPushes[pushId] = new LocalPush { alert = alert, message = message, time = time, sound = sound, icon = icon };
        System.Console.WriteLine("[Push] local push " + pushId + " in " + time + " s: " + alert + ": " + message);
    }

    public void unRegisterLocalpush(int pushId) { localPushes.Remove(pushId); }
    public bool CheckLocalPushRegister(int pushId) { return localPushes.ContainsKey(pushId); }
}
