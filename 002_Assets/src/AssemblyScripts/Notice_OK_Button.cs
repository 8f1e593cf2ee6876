/*
 * Closes the notice and continues login. It resets the Android back-button index and notifies the
 * title controller. It then checks device registration when the hub is ON, or reports login
 * success with the test UDID when it is OFF.
 */
using UnityEngine;


public class Notice_OK_Button : MonoBehaviour {

	public void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		MainTitle_Controller.instance.Notice_OK_Button();	
		//DRATADEXHub 사용 유무
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			C2SHub2Manager.instance.CheckRegistDevice();
		//DRATADEXHub 사용 여부
		}else{
			MainTitle_Controller.instance.Login_Success(SettingManager.instance.m_strTestUDID);			
		}		
	}
}
