/*
 * Plays the OK sound and advances the reset flow to the second reset popup, passing no option
 * frame.
 */
using UnityEngine;

public class Reset_Next_Button : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
		Popup_UI_Controller.instance.ResetPopup(ResetInfo.RESETTYPE.SECECONDRESET, null);
	}
}
