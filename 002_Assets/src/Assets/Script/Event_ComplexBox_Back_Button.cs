/*
 * Cancel button for the event box popup. It resets the Android back-button index, plays the cancel
 * sound, ends the in-app flow, destroys the event popup and restores normal popup mode.
 */
using UnityEngine;

public class Event_ComplexBox_Back_Button : MonoBehaviour {

	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		ModuleManager.instance.CallC2SInAppEnd();
		ModuleManager.instance.CallC2SDestroyEventPopUp();
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);		
	}
}
