using UnityEngine;

/// <summary>
/// Skill icon that selects its skill when clicked.
/// </summary>
public class Skill_Select_Controller : MonoBehaviour
{
    private int Skill_Static_Number = 0;

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // 0 means no skill index has been set, so the click only plays the sound.
        if (Skill_Static_Number > 0)
        {
            SkillTreeManager.instance.Select_Skill(Skill_Static_Number, true);
        }
    }

    /// <summary>
    /// 받아온 1월할 스킬의 인덱스 넘버를 리턴 해줍니다
    /// </summary>
    public int Get_Skill_Static_Number()
    {
        return Skill_Static_Number;
    }

    /// <summary>
    /// 1월할 스킬의 인덱스 넘버를 셋팅해줍니다
    /// </summary>
    public void Setting_Skill_Static_Number( int Skill_Index )
    {
        Skill_Static_Number = Skill_Index;
    }
}
