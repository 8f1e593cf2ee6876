/*
 * When the game center is available, a click shows the achievements UI. Otherwise Awake adds a
 * MoreGame_Button to this object, and clicks are forwarded to that button's OnClick.
 */
using UnityEngine;

public class Trophy_Button : MonoBehaviour {
	
	private MoreGame_Button MoregameBtn;
	
	void Awake(){
		
		if(!ModuleManager.instance.GetPossibleGameCenter()){	
			MoregameBtn = this.gameObject.AddComponent<MoreGame_Button>();
		}
	}
	
	void OnClick (){		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		if(ModuleManager.instance.GetPossibleGameCenter()){
			ValrefenGameCenterManager.instance.CallC2SShowAchievementUI();		
		}else{		
			MoregameBtn.OnClick();
		}
	}	
}
