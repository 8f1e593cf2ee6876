/*
 * With the hub OFF, starts guest login through the main title controller. With the hub ON, it
 * deactivates the guest login frame and its children and shows the delay frame.
 */
using UnityEngine;

public class Guest_Login_Yes_Button : MonoBehaviour {

	void OnClick (){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
				
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.OFF){
			MainTitle_Controller.instance.Guest_Login_Start();
		}else{
			MainTitle_Controller.instance.m_Guest_Login_Frame.gameObject.SetActiveRecursively(false);
			SysComManager.instance.ViewDelayFrame("Guest_Login_Yes_Button.OnClick");
		}
	}
}
