/*
 * With the hub ON, starts the hub user login. With the hub OFF, it reports a successful login at
 * once, using the test UDID from the settings.
 */
using UnityEngine;

public class HUB_Login_Controller : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			//여기에 휴스 로그인 창 UI띄워주기.		
			C2SHub2Manager.instance.HubUserLogin();
		}else{
			MainTitle_Controller.instance.Login_Success(SettingManager.instance.m_strTestUDID);			
		}
	}
}
