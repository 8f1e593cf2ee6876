/*
 * Leaves the options screen. It reloads the game tables when needed and stores the four push
 * check-box states (preset, battle, friend, etc.) in the push manager. It then either sends those
 * states to the server or restarts the game by loading scene index 3.
 */
using UnityEngine;

public class Exit_Button : MonoBehaviour {

	public GameObject OptionFrame;
	
	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
				
		// A set reset-cancel flag forces a table reload even when the language is unchanged.
		if(OptionFrame.GetComponent<OptionManager>().GetLanguageChangeCheck() || ValrefenPushManager.instance.GetResetCheckCancel()){			
			TableManager.instance.ReLoadGameTable();
		}
		
		ValrefenPushManager.instance.CallDRATADEXPushOptionSetting(
				OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
				OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());

		// A push change or a set reset-cancel flag sends the options with a final argument of
		// true. Otherwise the game loop is reset to GAME_START_WAIT and the scene is reloaded.
		if(OptionFrame.GetComponent<OptionManager>().GetPushChangeCheck() || ValrefenPushManager.instance.GetResetCheckCancel()){
			OptionPacket.instance.OptionSendMessage(
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
					OptionFrame.GetComponent<OptionManager>().m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox(),
					true);
			ValrefenPushManager.instance.SetResetCheckCancel(true);
		}else{			
			// Both branches leave the reset-cancel flag set to true.
			ValrefenPushManager.instance.SetResetCheckCancel(true);
			GameLoopManager.instance.SetGameLoadedFlag(false);
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
			// The scene is loaded before NetProcManager is reinitialized, the same order that ends
			// ResetAccountSchedule in Reset_OK_Button.
			Application.LoadLevel(3);
			NetProcManager.instance.setInit();
		}
	}
	
	public void SetOptionFrame(GameObject obj){
		OptionFrame = obj;
	}
}
