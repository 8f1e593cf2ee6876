/*
 * Each click plays the popup-open sound and flips the all-push setting on the OptionManager of the
 * assigned option frame.
 */
using UnityEngine;

public class AllPushOnOff_Button : MonoBehaviour {
	
	public GameObject m_ObjOptionFrame;
	
	void OnClick(){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// Reads the current state and calls the opposite setter, so each click toggles it.
		if(m_ObjOptionFrame.GetComponent<OptionManager>().GetActiveAllPush()){
			m_ObjOptionFrame.GetComponent<OptionManager>().notAactiveAllPush();			
		}else{
			m_ObjOptionFrame.GetComponent<OptionManager>().ActiveAllPush();
		}
	}
	
	public void SetObjOptionFrame(GameObject obj){
		m_ObjOptionFrame = obj;
	}
}
