// Stands in for C2SInAppPlugin, the store billing (in-app purchase) plug-in behind ModuleManager's
// CallC2SInApp* and market calls. A plain stand-in written for this project from the game's calls.
// There is no store here: one fixed market (market id 1, not the Lebi market 8 the game tests for),
// currency "USD", and no localized prices (getPriceInfo answers null, so the game shows its own).
// buyItem answers during the call, as the device side does, by GameObject.SendMessage(callback, json)
// to the object and method the game passes:
//   not paid (every purchase):  {"iResult":1,"szReceipt":null,"szSignature":null}
//   paid (only when a test has set C2SInAppPlugin.testAnswerPaid = true; no game or Player code sets it):
//                               {"iResult":0,"szReceipt":"standin-receipt-<pid>-<n>","szSignature":"standin-signature-<n>"}
// The other calls (start, finish, dataClear, end, showLebiMarket) have nothing to do here.
using UnityEngine;

public class C2SInAppPlugin
{
    public const int RESULT_PAID = 0;
    public const int RESULT_NOT_PAID = 1;

    // For tests only: when true, buyItem answers "paid". Nothing in the game or the Player sets it.
    public static bool testAnswerPaid = false;

    private static int purchaseCount = 0;

    public int getMarketID() { return 1; }
    public string getMarketCurrency() { return "USD"; }
    public string getPriceInfo(string pid) { return null; }

    public void start() { }
    public void finish() { }
    public void dataClear() { }
    public void end() { }
    public void showLebiMarket(int cashTab, int callIndex, int productId) { }

    public void buyItem(string pid, GameObject target, string callback)
    {
        purchaseCount++;
        string reply;
        if (testAnswerPaid)
            reply = "{\"iResult\":" + RESULT_PAID + ",\"szReceipt\":\"standin-receipt-" + pid + "-" + purchaseCount
                  + "\",\"szSignature\":\"standin-signature-" + purchaseCount + "\"}";
        else
            reply = "{\"iResult\":" + RESULT_NOT_PAID + ",\"szReceipt\":null,\"szSignature\":null}";
        System.Console.WriteLine("[InApp] buyItem " + pid + " -> " + reply);
        target.SendMessage(callback, reply);
    }
}
