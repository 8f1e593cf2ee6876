/*
 * Button that plays the list click sound and asks UnitUpgradeManager to show the hero material
 * view.
 */
using UnityEngine;

public class UpGrade_Finish_Button : MonoBehaviour {
    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        UnitUpgradeManager.instance.Select_Hero_View_Material();
    }
}
