/*
 * With the hub ON, logs out of the hub unless the user is a guest, in which case nothing happens.
 * With the hub OFF, it returns to the title's login selection.
 */
using UnityEngine;

public class HUB_LogOut_Controller : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			if(!C2SHub2Manager.instance.IsGuest()){
				C2SHub2Manager.instance.HubLogOut();
			}
		}else{
			MainTitle_Controller.instance.LoginSelect();
		}
	}
}
