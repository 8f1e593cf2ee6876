/*
 * Cancels the reset. It closes the popup, sets the reset-cancel flag that later makes the option
 * exit buttons reload tables and resend options, and syncs option info.
 */
using UnityEngine;

public class Reset_Out_Button : MonoBehaviour {
	
	public void OnClick(){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
		Ui_Link.instance.Destroy_Popup_Card();	
		
		ValrefenPushManager.instance.SetResetCheckCancel(true);
		OptionInfoSync.instance.OptionInfoSendMessage(true, true);
	}
}
