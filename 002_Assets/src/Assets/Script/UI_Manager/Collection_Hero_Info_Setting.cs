/*
 * Fills the hero info frame for one hero StaticID from the unit table: portrait, localized name,
 * grade stars and tooltip text. The portrait is greyed out when ArmyManager's collection check
 * says the player does not own the hero.
 */
using UnityEngine;

public class Collection_Hero_Info_Setting : MonoBehaviour
{
    public GameObject m_Hero_Img;           // 영웅 이미지 (UITexture)
    public GameObject m_Hero_Name;          // 영웅 이름 TEXT OBJECT
    public GameObject m_Hero_Grade;         // 등급 별 (grade_star_1 ~ grade_star_10)
    public GameObject m_Hero_Info;          // 영웅 정보 TEXT OBJECT

    // 영웅 정보창 셋팅
    public void HeroInfoSetting(int StaticID)
    {
        UnitTable table_info = TableManager.instance.GetUnitTableOnStaticId(StaticID, null);

        // Only iStaticUnitId is set, and the tooltip at the end is built from this partial DTO.
        ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();
        UnitInfo.iStaticUnitId = StaticID;

        // 보유하지 않은 영웅은 회색
        bool HaveFlag = ArmyManager.instance.GetCollectionUnitHaveCheck(StaticID);
        ArmyManager.instance.Collection_HeroFace_Setting(table_info, m_Hero_Img, !HaveFlag);

        m_Hero_Name.GetComponent<UILabel>().text = table_info.szName;
        LocalizeManager.instance.SetLaocalizeFont(m_Hero_Name.gameObject);

        // Stars are matched by child name, inactive ones included, so stars hidden by an earlier
        // call can be turned back on. Star n shows when iHeroGrade >= n: grade 3 shows
        // grade_star_1..3 and hides 4..10, and a grade above 10 shows all ten.
        Transform[] allChildren = m_Hero_Grade.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in allChildren)
        {
            for (int i = 0; i < 10; i++)
            {
                if (child.name == "grade_star_" + (i + 1).ToString())
                {
                    if (table_info.iHeroGrade >= (i + 1))
                    {
                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
        }

        m_Hero_Info.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Hero_Tooltip(UnitInfo);
        LocalizeManager.instance.SetLaocalizeFont(m_Hero_Info.gameObject);
    }
}
