/*
 * Saves the chosen skill upgrades on click, or warns when nothing is selected.
 */
using UnityEngine;

public class Skill_Save_Button : MonoBehaviour {
	

    void OnClick()
    {
        // An empty selection list never reaches Skill_Save_Button; it gets a notice popup and the
        // warning sound.
        if (SkillTreeManager.instance.Get_Select_Upgrade_Skill_List().Count > 0)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            SkillTreeManager.instance.Skill_Save_Button();
		}
		else
		{
			Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE_NO_SELECT );
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
    }
}
