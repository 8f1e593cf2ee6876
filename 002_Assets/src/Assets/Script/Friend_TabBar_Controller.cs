/*
 * On click, plays the category sound and clears the friend manager's loading flag.
 */
using UnityEngine;

public class Friend_TabBar_Controller : MonoBehaviour
{
	public FriendManager.Friend_Tab m_Friend_Tab;
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		FriendManager.instance.m_bLoading = false;
	}
}
