/*
 * Starts the game from the title screen and hides the start frame. With the hub ON it sends a
 * guest or regular hub login packet. With the hub OFF it loads scene index 4 directly.
 */
using UnityEngine;

public class Game_Start_Controller : MonoBehaviour {

	/// <summary>
	/// Blocks repeated clicks. It is cleared again only when the hub is on but not logged in, so
	/// the user can press again after CheckRegistDevice runs.
	/// </summary>
	private bool m_bPressedButton;

	void Awake(){
		m_bPressedButton = false;
	}

	void OnClick (){
		if(m_bPressedButton){
			return;
		}
		
		SysComManager.instance.ViewDelayFrame("Game_Start_Controller.OnClick");
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		MainTitle_Controller.instance.m_Start_Frame.gameObject.SetActive(false);
		
		m_bPressedButton = true;
		
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){
			if(C2SHub2Manager.instance.GetHubLoggedIn()){
				if(C2SHub2Manager.instance.IsGuest()){
					Hub2GuestLoginPacket.instance.Hub2GuestLoginPacketSendMessage();
				}else{
					Hub2LoginPacket.instance.Hub2LoginPacketSendMessage(false);
				}
			}else{
				m_bPressedButton = false;
				C2SHub2Manager.instance.CheckRegistDevice();
			}		
		}else{
			Application.LoadLevel(4);			
		}		
	}
}
