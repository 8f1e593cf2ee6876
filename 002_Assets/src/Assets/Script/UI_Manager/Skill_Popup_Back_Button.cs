/*
 * Closes the skill popup on click only while the effect-playing flag is true, resetting
 * back-button state, refreshing the top area for the selected tab and destroying the popup card.
 */
using UnityEngine;

public class Skill_Popup_Back_Button : MonoBehaviour 
{

    public void OnClick()
    {
        if (SkillTreeManager.instance.GetEffect_Playing_Flag() == true)
        {
            AndroidBackBtnManager.instance.AndroidBackBtnInit();
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            SkillTreeManager.instance.Skill_Top_Setting(SkillTreeManager.instance.GetSelectTabType());
            Ui_Link.instance.Destroy_Popup_Card();
        }
    }
}
