/*
 * On click, plays the OK sound, hides m_Popup_Frame and shows m_Login_Frame, each with all of its
 * children.
 */
using UnityEngine;

public class Main_Popup_OK : MonoBehaviour 
{
	public  GameObject	m_Popup_Frame;
	public  GameObject	m_Login_Frame;
	
	void OnClick() 
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
		m_Popup_Frame.gameObject.SetActiveRecursively(false);
		m_Login_Frame.gameObject.SetActiveRecursively(true);
	}
}
