using UnityEngine;

public class HUB_LogOut_Controller : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			if(!DRATADEXHub2Manager.instance.IsGuest()){
				DRATADEXHub2Manager.instance.HubLogOut();
			}
		}else{
			MainTitle_Controller.instance.LoginSelect();
		}
	}
}
