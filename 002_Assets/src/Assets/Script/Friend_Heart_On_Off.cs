/*
 * Flips the owner's heart setting on click: the Friend_Card two levels up and the friend manager
 * both get the opposite of this button's mode.
 */
using UnityEngine;

public class Friend_Heart_On_Off : MonoBehaviour
{
	public HEART_ON_OFF m_Heart_Mode;
	public enum HEART_ON_OFF
	{
		HEART_ON = 1,
		HEART_OFF = 2
	}
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
		if(m_Heart_Mode == HEART_ON_OFF.HEART_ON)
		{
			// Needs a Friend_Card on the grandparent object, or GetComponent returns null and this
			// call throws.
			transform.parent.parent.GetComponent<Friend_Card>().SetOwnerSetting(false);
			FriendManager.instance.SetMyPresentSetting(false);
		}
		else if(m_Heart_Mode == HEART_ON_OFF.HEART_OFF)
		{
			transform.parent.parent.GetComponent<Friend_Card>().SetOwnerSetting(true);
			FriendManager.instance.SetMyPresentSetting(true);
		}
	}
}
