/*
 * Opens the master popup for a skill-tree skill when its unlock rules hold. On a click, a positive
 * static id is looked up in the user skill table. The count from Get_Skill_Type_Have_Count must
 * reach iOpenConditionPoint, and any prerequisite skill id must resolve to known skill info. When
 * both checks pass, the SKILL_MASTER popup opens and the skill is marked selected.
 */
using UnityEngine;


/// <summary>
/// 스킬트리 Skill 마스터버튼
/// </summary>
public class Skill_Master_Button : MonoBehaviour {

    //스킬 Static Id
    private int Skill_Static_Number = 0;

    /// <summary>
    /// 버튼 클릭시
    /// </summary>
    private void OnClick()
    {
        SkillTreeUserManager.SkillDto temp = SkillTreeManager.instance.GetSkillInfo(Skill_Static_Number);

        if (Skill_Static_Number > 0)
        {
            UserSkillTable temp2 = TableManager.instance.GetUserSkillTableOnStaticId(Skill_Static_Number);

            // 스킬 포인트 추가 조건이 되면서
            if (temp2.iOpenConditionPoint <= SkillTreeManager.instance.Get_Skill_Type_Have_Count(Skill_Static_Number))
            {
                // 개방되기 위한 스킬 포인트가 있는지 체크한다.
                if (temp2.iOpenConditionSkillID > 0)
                {
                    // A prerequisite id above zero passes only if GetSkillInfo returns an entry
                    // with a positive iStaticSkillId for it; otherwise the click does nothing.
                    SkillTreeUserManager.SkillDto temp3 = SkillTreeManager.instance.GetSkillInfo(temp2.iOpenConditionSkillID);

                    if (temp3.iStaticSkillId > 0)
                    {
                        Popup_UI_Controller.instance.Set_Popup_Skill(Popup_UI_Controller.Popup_Mode_Style.SKILL_MASTER, Skill_Static_Number);
                        SkillTreeManager.instance.Select_Skill(Skill_Static_Number, true);
                    }
                }
                else
                {
                    Popup_UI_Controller.instance.Set_Popup_Skill(Popup_UI_Controller.Popup_Mode_Style.SKILL_MASTER, Skill_Static_Number);
                    SkillTreeManager.instance.Select_Skill(Skill_Static_Number, true);
                }

            }

        }
    }

    public void Setting_Skill_Static_Number(int Skill_Index)
    {
        Skill_Static_Number = Skill_Index;
    }
}
