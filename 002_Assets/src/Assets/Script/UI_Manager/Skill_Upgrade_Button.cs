/*
 * Opens the upgrade view for the stored skill number on click, first playing a sound and setting
 * the back-button manager to the skill popup state.
 */
using UnityEngine;

public class Skill_Upgrade_Button : MonoBehaviour
{
	private int m_Skill_Static_Number;

	void OnClick ()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.SKILLPOPUP);
        SkillTreeManager.instance.Create_Skill_Upgrade_Setting(m_Skill_Static_Number);
	}

    public void Set_Skill_Static_Number(int Static_ID)
    {
        m_Skill_Static_Number = Static_ID;
    }

}
