/*
 * Plays the list-click sound. Only when the hub setting is ON does it ask the hub manager to show
 * its base hub web page.
 */
using UnityEngine;

public class GALRAREX_HUB_Button : MonoBehaviour {
	void OnClick (){	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			C2SHub2Manager.instance.ShowBaseHubWeb();
		}
	}
}
