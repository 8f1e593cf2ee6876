/*
 * Plays the list-click sound, then asks the module manager to show the user agreement.
 */
using UnityEngine;

public class Terms_Conditions_Button : MonoBehaviour {

	void OnClick (){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
				
		ModuleManager.instance.callCSActiveUserShowUserAgree();
	}
}
