using UnityEngine;


/// <summary>
/// 스킬트리 Skill 포인트 증가버튼
/// </summary>
public class Skill_PointPlus_Button : MonoBehaviour {

    //스킬 Static Id
    private int m_Select_Skill_Number = 0;

    /// <summary>
    /// 스킬포인트 증가 버튼 클릭 
    /// </summary>
    private void OnClick()
    {
        // Unlike the equip and master buttons, this does not check for id 0: the sound always
        // plays and whatever id was set, even 0, is passed on.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL); 
        SkillTreeManager.instance.PointUp_Select_Skill_Number(m_Select_Skill_Number);
    }
    /// <summary>
    /// 스킬 Static ID 세팅
    /// </summary>
    /// <param name="StaticID"></param>
    public void Set_Skill_Number(int StaticID)
    {
        m_Select_Skill_Number = StaticID;
    }
}
