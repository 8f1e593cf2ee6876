/*
 * Cancel button of the battle gem shop: it ends the in-app flow, closes the shop through
 * Open_Gem_Shop(false) and sets the Android back state to BATTLELOSE.
 */
using UnityEngine;

public class Battle_Cash_Cancel_Button : MonoBehaviour
{
    public void OnClick()
    {
        ModuleManager.instance.CallC2SInAppEnd();
        WinLose_Controller.instance.Open_Gem_Shop(false);

        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLELOSE);
    }
}
