/*
 * Only plays the object click sound when clicked; nothing else happens.
 */
using UnityEngine;

public class CheckBoxClick : MonoBehaviour
{
    void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
