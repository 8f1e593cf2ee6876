/*
 * Press handler that plays a click sound and starts the hero upgrade on press down; release does
 * nothing.
 */
using UnityEngine;

public class UpGrade_Button : MonoBehaviour
{
	void OnPress(bool isPessed)
	{
		if(true == isPessed)
		{
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			UnitUpgradeManager.instance.Hero_Upgrade_Button();
		}
	}
}
