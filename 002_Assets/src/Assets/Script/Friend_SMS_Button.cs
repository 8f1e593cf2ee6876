/*
 * Plays the menu sound and shows the system error CLIENT_TEMP_DEV; a click does nothing else.
 */
using UnityEngine;

public class Friend_SMS_Button : MonoBehaviour
{
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_TEMP_DEV);
	}
}
