/*
 * Unequips the skill in this slot on click.
 */
using UnityEngine;

public class Skill_UnEquip_Button : MonoBehaviour
{
    public int m_Skill_Pos = 0;

	void OnClick ()
    {
        // m_Skill_Pos counts from 1: slot 2 reads list index 1, and the click is ignored when
        // fewer skills than that are equipped.
        if (SkillTreeManager.instance.Get_Equip_Skill_List().Count > m_Skill_Pos - 1)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            SkillTreeManager.instance.Equip_Skill(this.gameObject, SkillTreeManager.instance.Get_Equip_Skill_List()[m_Skill_Pos - 1].iStaticSkillId );
        }
	}
}
