/*
 * With the hub OFF, calls Guest_Login on the main title controller with a fixed string argument.
 * With the hub ON, it only shows the delay frame.
 */
using UnityEngine;

public class HUB_Guest_Login_Controller : MonoBehaviour {

	void OnClick (){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.OFF){
			MainTitle_Controller.instance.Guest_Login("Talvirix");
		}else{
			SysComManager.instance.ViewDelayFrame("HUB_Guest_Login_Controller.OnClick");			
		}
	}
}
