/*
 * Plays the object sound, then calls the main title controller's Guest_Login_Open.
 */
using UnityEngine;

public class Guest_Login_Open_Button : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		MainTitle_Controller.instance.Guest_Login_Open();
	}
}
