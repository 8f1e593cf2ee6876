/*
 * Opens the skill-point reset popup on click when the player's skill inventory lists at least one
 * skill; with an empty list it shows the no-skill notice instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill_Point_Reset_Button : MonoBehaviour
{
	void OnClick ()
    {
        int gemValue = Game_Ui_Controller.instance.GetGem();
        int resetCost = SettingManager.instance.m_iSkillPointResetCost;
        List<SkillTreeUserManager.SkillDto> skillList = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;

        if(skillList.Count > 0)
        {
            Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET, 0, 0);
        }
        else
        {
            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET_NO_SKILL, 0);
		}
		
	}
	
}
