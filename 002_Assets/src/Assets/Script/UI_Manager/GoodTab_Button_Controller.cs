/*
 * Switches the shop to this currency tab on click: flags the in-app purchase screen for back
 * handling, plays the tab sound, rebuilds the scroll cards, resets scrolling and updates tab
 * buttons.
 */
using UnityEngine;

public class GoodTab_Button_Controller : MonoBehaviour {
    public CashManager.CASH_TAB TabNumber;

	void OnClick()
    {
		AndroidBackBtnManager.instance.SetInAppPurchase();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Total_Scroll_Manager.instance.Destroy_Card();
        Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(TabNumber);
        Game_Ui_Controller.instance.In_ScrollReset();
        Game_Ui_Controller.instance.Set_Cash_Button_Setting(TabNumber);
	}
}
