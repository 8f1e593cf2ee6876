/*
 * Holds a skill's static id for a skill-tree equip button. A click with an id above zero plays the
 * list-click sound and asks SkillTreeManager to equip that skill, passing this button's GameObject
 * along.
 */
using UnityEngine;

/// <summary>
/// 스킬트리 Skill 장착버튼 
/// </summary>
public class Skill_Equip_Button : MonoBehaviour {

    //스킬 Static Id
    private int m_Skill_Static_Number = 0;
    //장착여부 플래그
    private bool m_Equip_Flag = false;

    /// <summary>
    /// 버튼 클릭시
    /// </summary>
    private void OnClick()
    {
        // Zero is the initial id, so a button whose id was never set ignores clicks and stays
        // silent.
        if (m_Skill_Static_Number > 0)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL); 
            SkillTreeManager.instance.Equip_Skill(gameObject, m_Skill_Static_Number);
        }
    }

    public void Setting_SKill_Number(int Static_ID)
    {
        m_Skill_Static_Number = Static_ID;
    }

    public void Setting_Equip_Flag(bool flag)
    {
        m_Equip_Flag = flag;
    }

}
