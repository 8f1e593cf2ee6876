/*
 * Leaves the options screen and returns the main UI to its normal state. OnClick reloads tables if
 * needed and stores the four push check-box states. It unregisters local pushes for each unchecked
 * category, closes the popup, restores the bars and hides the alpha frame. It then sets the state
 * to NORMAL and sends the options only when they changed or a reset flag is set. ResetOptionOut
 * performs only the sound, popup close and back-button reset.
 */
using UnityEngine;

/// <summary>
/// Option out button.
/// </summary>
public class Option_Out_Button : MonoBehaviour {
	
	public GameObject OptionFrame;
			
	public void ResetOptionOut(){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
		Ui_Link.instance.Destroy_Popup_Card();				
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}
	
	public void OnClick(){	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// As in Exit_Button, a language change or a set reset-cancel flag forces the game tables
		// to reload.
		if(OptionFrame.GetComponent<OptionManager>().GetLanguageChangeCheck() || ValrefenPushManager.instance.GetResetCheckCancel()){			
			TableManager.instance.ReLoadGameTable();
		}
		
		ValrefenPushManager.instance.CallDRATADEXPushOptionSetting(
				OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
		
		// Each unchecked category has all its local pushes unregistered. Checked categories keep
		// what the setting call above stored.
		if(!OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox()){
			ValrefenPushManager.instance.CallDRATADEXAllUnRegisterLocalPush(ValrefenPushManager.PUSHOPTIONIDX.PRESENT);
		}
		
		if(!OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox()){
			ValrefenPushManager.instance.CallDRATADEXAllUnRegisterLocalPush(ValrefenPushManager.PUSHOPTIONIDX.BATTLE);
		}
		
		if(!OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox()){
			ValrefenPushManager.instance.CallDRATADEXAllUnRegisterLocalPush(ValrefenPushManager.PUSHOPTIONIDX.FRIEND);
		}
		
		if(!OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox()){
			ValrefenPushManager.instance.CallDRATADEXAllUnRegisterLocalPush(ValrefenPushManager.PUSHOPTIONIDX.ETC);
		}
			
		Ui_Link.instance.Destroy_Popup_Card();
		AndroidBackBtnManager.instance.SetBtnIdxInit();
				
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		GameObject Alpha_Frame = Ui_Link.instance.m_Alpha_Frame;
		
		Alpha_Frame.gameObject.SetActive(false);
		
		Game_Ui_Controller.instance.SetPushMenuBar(false);
		
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		
		// The flag is read here before it is cleared, so a pending reset still forces one send.
		// This path passes false as the final argument, where Exit_Button passes true.
		if(OptionFrame.GetComponent<OptionManager>().GetPushChangeCheck() || ValrefenPushManager.instance.GetResetCheckCancel()){
			ValrefenPushManager.instance.SetResetCheckCancel(false);
			OptionPacket.instance.OptionSendMessage(
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox(),
					false);
		}
		// Clears the flag on every exit, whether or not a packet was sent.
		ValrefenPushManager.instance.SetResetCheckCancel(false);
	}
	
	public void SetOptionFrame(GameObject obj){
		OptionFrame = obj;
	}
}
