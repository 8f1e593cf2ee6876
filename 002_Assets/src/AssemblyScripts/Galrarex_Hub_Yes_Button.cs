/*
 * Plays the OK sound, then passes the confirmation to the main title controller's
 * Galrarex_Hub_Yes.
 */
using UnityEngine;

public class Galrarex_Hub_Yes_Button : MonoBehaviour {

	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		MainTitle_Controller.instance.Galrarex_Hub_Yes();
	}
}
