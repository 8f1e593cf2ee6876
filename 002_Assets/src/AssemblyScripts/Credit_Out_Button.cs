/*
 * Closes the credit popup and returns to the options view. It plays the cancel sound, sets the
 * game state back to VIEW_OPTION, makes the option frame the Android back-button parent,
 * reactivates that frame and destroys the credit object.
 */
using UnityEngine;

public class Credit_Out_Button : MonoBehaviour {	
	public GameObject m_objCredit;
	
	public GameObject m_ojbOptionFrame;
	
	public void OnClick(){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
				
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);
		AndroidBackBtnManager.instance.SetParentObj(m_ojbOptionFrame);
		m_ojbOptionFrame.SetActive(true);
		Destroy(m_objCredit);
	}
	
	public void SetObjCredit(GameObject Credit, GameObject Option){
		m_objCredit = Credit;
		m_ojbOptionFrame = Option;
	}
}
