/*
 * Starts the account reset flow when the user's level reaches the reset threshold from the
 * settings. Otherwise it shows a reset notice popup instead.
 */
using UnityEngine;

public class Reset_Button : MonoBehaviour {

	public GameObject OptionFrame;
		
	void OnClick (){
		// The check is inclusive: with a threshold of 10, level 10 may reset and level 9 gets the
		// notice. On success, the first reset popup opens and the current push check-box states
		// are stored.
		if(UserManager.instance.UserInfoValue.iUserLevel >= SettingManager.instance.m_iResetOpen){
			Sound_Effect_Manager_fix.instance.SetEffectandPlay (
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
			Popup_UI_Controller.instance.ResetPopup(ResetInfo.RESETTYPE.FIRSTRESET, OptionFrame);
			ValrefenPushManager.instance.CallDRATADEXPushOptionSetting(
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
		}		
		else{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RESET_NOTICE_INFO, 0);
		}
	}
	
	public void SetOptionFrame(GameObject obj){
		OptionFrame = obj;
	}
}
