/*
 * On click, plays the popup-open sound and asks the shared popup controller to open the credit
 * popup for the option frame set through SetObjOptionFrame.
 */
using UnityEngine;

public class Credit_Button : MonoBehaviour {
	
	public GameObject m_ObjOptionFrame;
	
	void OnClick(){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
			
		Popup_UI_Controller.instance.CreditPopup(m_ObjOptionFrame);
	}
	
	public void SetObjOptionFrame(GameObject obj){
		m_ObjOptionFrame = obj;
	}
}
