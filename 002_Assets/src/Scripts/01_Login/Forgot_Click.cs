/*
 * Plays the list-click sound on click. The hub switch is then checked, but neither result leads to
 * any further action.
 */
using UnityEngine;

public class Forgot_Click : MonoBehaviour 
{
    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
        }
    }
}
