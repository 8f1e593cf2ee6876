/*
 * Plays the result sequence after a hero upgrade or hero growth. A coroutine hides both result
 * frames, waits three seconds while a delayed sound plays, and then fills one of two panels: the
 * upgrade panel with before and after stats, or the evolution panel with before and after max
 * level, skill and chance. Stat values come from the unit table looked up by each UnitDto's static
 * id, plus the unit's added stats. At the end it hands the after state back to UnitUpgradeManager
 * and to the calling frame's UpGrade_Frame component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UpGrade_Effect : MonoBehaviour
{
    /// <summary>
    /// The two result panels; after the first wait the coroutine shows at most one of them.
    /// </summary>
    public GameObject m_UpGrade_Frame;
    public GameObject m_Evolution_Frame;

    /// <summary>
    /// Upgrade panel widgets: the in-progress and success indicators, the next-level and
    /// final-level notices, and the info line, each switched on or off according to the result.
    /// </summary>
    public GameObject m_Up_Upgradeing;
    public GameObject m_Up_Upgradeing_Text;
    public GameObject m_Up_Success_Info;
    public GameObject m_Up_Final_Level;
    public GameObject m_Up_Final_Level_Text;
    public GameObject m_Up_Next_Level;
    public GameObject m_Up_Next_Level_Text;
    public GameObject m_Up_Info;
    public GameObject m_Up_Info_Text;
    public GameObject m_Up_Info_State;

    public GameObject m_Up_Image;
    /// <summary>
    /// Bonus badge, shown only for results other than plain SUCCESS, together with its multiplier
    /// label.
    /// </summary>
    public GameObject m_Up_Image_Bouns;
    public GameObject m_Up_Image_Bouns_Text;



    /// <summary>
    /// Each stat row has a name label, a current value label and a gain label prefixed with a plus
    /// sign.
    /// </summary>
    public GameObject m_Up_Lv_Text;
    public GameObject m_Up_Lv_Now_Text;
    public GameObject m_Up_Lv_UP_Text;

    public GameObject m_Up_ATT_Text;
    public GameObject m_Up_ATT_Now_Text;
    public GameObject m_Up_ATT_UP_Text;

    public GameObject m_Up_SPL_Text;
    public GameObject m_Up_SPL_Now_Text;
    public GameObject m_Up_SPL_UP_Text;

    public GameObject m_Up_HP_Text;
    public GameObject m_Up_HP_Now_Text;
    public GameObject m_Up_HP_UP_Text;

    public GameObject m_Up_SPD_Text;
    public GameObject m_Up_SPD_Now_Text;
    public GameObject m_Up_SPD_UP_Text;

    /// <summary>
    /// Evolution panel labels, filled with before and after values from the two unit tables.
    /// </summary>
    public GameObject m_Ev_Level_Up_Text;
    public GameObject m_Ev_Max_Level_Up_Text;
    public GameObject m_Ev_Before_Max_Level_Text;
    public GameObject m_Ev_After_Max_Level_Text;
    public GameObject m_Ev_Before_Skill_Up;
    public GameObject m_Ev_After_Skill_Up;
    public GameObject m_Ev_Before_Chance;
    public GameObject m_Ev_After_Chance;

    /// <summary>
    /// Must run as a coroutine, and the caller's frame must carry an UpGrade_Frame component, which
    /// is fetched again on each use. UC_Type picks the branch: HERO_UPGRADE gives the stat sequence
    /// and any other value gives the growth sequence. Type is used only by the upgrade branch.
    /// </summary>
    public IEnumerator Set_Upgrade_Effect(GameObject UpgradeCenter_Frame, UnitUpgradeManager.UPGRADE_TYPE UC_Type,
                                                               UnitUpgradeManager.STRENGTH_TYPE Type , ArmyManager.UnitDto BeforeHeroInfo, ArmyManager.UnitDto AfterHeroInfo)
    {
        UnitTable BeforefindUnitTable = TableManager.instance.GetUnitTableOnStaticId(BeforeHeroInfo.iStaticUnitId);
        UnitTable AfterfindUnitTable = TableManager.instance.GetUnitTableOnStaticId(AfterHeroInfo.iStaticUnitId);

        // Check Upgrade Type HERO_UPGRADE or HERO_GROWTH
        if (UC_Type == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE)
        {
            // HERO_UPGRADE

            // 버튼 티아만다
            m_UpGrade_Frame.gameObject.SetActive(false);
            m_Evolution_Frame.gameObject.SetActive(false);

            // The sound is scheduled with a 1.8 second delay, so it fires during the three second
            // wait below, while both frames are hidden.
            Sound_Effect_Manager_fix.instance.SoundDelay(1.8f , Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANT_LIGHT , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);

            yield return new WaitForSeconds(3f);

            // Materials are refreshed and the effect is marked finished on the frame before the
            // upgrade panel is shown again.
            UpgradeCenter_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
            UpgradeCenter_Frame.GetComponent<UpGrade_Frame>().Set_Effect_Finish(true);

            // 강화 UI를 온
            m_UpGrade_Frame.gameObject.SetActive(true);
            m_Evolution_Frame.gameObject.SetActive(false);



            // 강화된 값을 이펙트 단위로 올려줌
            if( Type == UnitUpgradeManager.STRENGTH_TYPE.SUCCESS)
            {
                m_Up_Image_Bouns.gameObject.SetActive(false);
            }
            else
            {
                // Any non-SUCCESS result shows the badge; a value matching none of the three
                // checks below keeps whatever text the label already had.
                m_Up_Image_Bouns.gameObject.SetActive(true);
                if (Type == UnitUpgradeManager.STRENGTH_TYPE.BIG_SUCCESS )
                    m_Up_Image_Bouns_Text.GetComponent<UILabel>().text = "*1.2";

                if (Type == UnitUpgradeManager.STRENGTH_TYPE.GREATE_SUCCESS )
                    m_Up_Image_Bouns_Text.GetComponent<UILabel>().text = "*1.5";

                if (Type == UnitUpgradeManager.STRENGTH_TYPE.EXCELLENT_SUCCESS )
                    m_Up_Image_Bouns_Text.GetComponent<UILabel>().text = "*2";
            }


            // 셋팅전 초기화

            // Upgrade // 업그레이드 중 아니면 성공 인지
            LocalizeManager.instance.SetLocalTextKey(m_Up_Upgradeing_Text, String_Define.T_String.TB_UC_UPGRADE_ING_TEXT);

            // 업데이트값
            m_Up_Lv_Text.GetComponent<UILabel>().text = "LV";
            // Each current value is the before level, or the table base plus the before added
            // stat, and each gain is the after added stat minus the before one. For example, base
            // 100 with added 20 then 35 shows 120 and +15.
            m_Up_Lv_Now_Text.GetComponent<UILabel>().text = BeforeHeroInfo.iUnitMastery.ToString();
            m_Up_Lv_UP_Text.GetComponent<UILabel>().text = "+" + ( AfterHeroInfo.iUnitMastery- BeforeHeroInfo.iUnitMastery).ToString();

            m_Up_ATT_Text.GetComponent<UILabel>().text = "ATT";
            m_Up_ATT_Now_Text.GetComponent<UILabel>().text = (BeforefindUnitTable.iAttack + BeforeHeroInfo.iUnitAddAtt).ToString();
            m_Up_ATT_UP_Text.GetComponent<UILabel>().text = "+" + (AfterHeroInfo.iUnitAddAtt - BeforeHeroInfo.iUnitAddAtt).ToString();

            m_Up_SPL_Text.GetComponent<UILabel>().text = "SPL";
            m_Up_SPL_Now_Text.GetComponent<UILabel>().text =( BeforefindUnitTable.iSpell + BeforeHeroInfo.iUnitAddSpell).ToString();
            m_Up_SPL_UP_Text.GetComponent<UILabel>().text = "+" + (AfterHeroInfo.iUnitAddSpell - BeforeHeroInfo.iUnitAddSpell);

            m_Up_HP_Text.GetComponent<UILabel>().text = "HP";
            m_Up_HP_Now_Text.GetComponent<UILabel>().text = (BeforefindUnitTable.iHP + BeforeHeroInfo.iUnitAddHp).ToString();
            m_Up_HP_UP_Text.GetComponent<UILabel>().text = "+" + (AfterHeroInfo.iUnitAddHp - BeforeHeroInfo.iUnitAddHp);

            m_Up_SPD_Text.GetComponent<UILabel>().text = "SPD";
            m_Up_SPD_Now_Text.GetComponent<UILabel>().text = (BeforefindUnitTable.iFirstStrike + BeforeHeroInfo.iUnitAddSpd).ToString();
            m_Up_SPD_UP_Text.GetComponent<UILabel>().text = "+" + (AfterHeroInfo.iUnitAddSpd - BeforeHeroInfo.iUnitAddSpd);


            // 화살표 보여줌
            m_Up_Upgradeing.gameObject.SetActive(true);
            m_Up_Success_Info.gameObject.SetActive(false);

            // The same level before and after means the upgrade only added experience, so the
            // experience message replaces the level-up state marker.
            if (BeforeHeroInfo.iUnitMastery == AfterHeroInfo.iUnitMastery)
            {
                // 경험치 추가
                m_Up_Info.gameObject.SetActive(true);
                m_Up_Info_State.gameObject.SetActive(false);
                LocalizeManager.instance.SetLocalTextKey(m_Up_Info_Text, String_Define.T_String.TB_UC_UPGRADE_GET_EXP_SUCCESS);                
            }
            else
            {
                // 레벨 업은 끝났음
                m_Up_Info.gameObject.SetActive(false);
                m_Up_Info_State.gameObject.SetActive(true);
            }

            // An iHeroGrowth of 1 selects the next-evolution notice and any other value selects
            // the final-level notice; both count the levels left from the after level to the
            // table's max level.
            if (BeforefindUnitTable.iHeroGrowth == 1)
            {
                // 다음 단계로 가는 LV까지 남았습니다.
                m_Up_Next_Level.gameObject.SetActive(true);
                m_Up_Final_Level.gameObject.SetActive(false);

                // For example, a max level of 30 and an after level of 27 shows 3 levels
                // remaining, while 0 shows the max-level text instead.
                int ReMainLevel = BeforefindUnitTable.iMaxLv - AfterHeroInfo.iUnitMastery ;
                if (ReMainLevel == 0) {
                    LocalizeManager.instance.SetLocalTextKey(m_Up_Next_Level_Text, String_Define.T_String.TB_UC_UPGRADE_MAX_LEVEL_EVOLVE_SUCCESS);
                }
                else {
                    LocalizeManager.instance.SetLocalTextKey(m_Up_Next_Level_Text, String_Define.T_String.TB_UC_UPGRADE_NEXT_EVOLVE_REMAIN,ReMainLevel.ToString());
                }
            }
            else
            {
                // 최대치 입니다
                m_Up_Next_Level.gameObject.SetActive(false);
                m_Up_Final_Level.gameObject.SetActive(true);
                int ReMainLevel = BeforefindUnitTable.iMaxLv - AfterHeroInfo.iUnitMastery;

                if (ReMainLevel == 0) {
                    LocalizeManager.instance.SetLocalTextKey(m_Up_Final_Level_Text, String_Define.T_String.TB_UC_UPGRADE_MAX_LEVEL_EVOLVE_FAIL);
                }
                else {
                    LocalizeManager.instance.SetLocalTextKey(m_Up_Final_Level_Text, String_Define.T_String.TB_UC_UPGRADE_MAX_LEVEL_REMAIN,ReMainLevel.ToString());
                }
            }
			// Two events for the same hero: the before level tagged -1 and the after level tagged
			// 1.
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Hero_Use, KontagentManager.ST2INDEX.Strengthen_Hero, KontagentManager.instance.GetHeroGrade(BeforefindUnitTable), KontagentManager.instance.GetHeroName(BeforefindUnitTable), BeforeHeroInfo.iUnitMastery, -1);
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Hero_Use, KontagentManager.ST2INDEX.Strengthen_Hero, KontagentManager.instance.GetHeroGrade(BeforefindUnitTable), KontagentManager.instance.GetHeroName(BeforefindUnitTable), AfterHeroInfo.iUnitMastery, 1);

            // Waits half a second per gained level, and 0.5 s when no level was gained; for
            // example, 3 levels waits 1.5 s.
            int DiffLevel = AfterHeroInfo.iUnitMastery - BeforeHeroInfo.iUnitMastery;
            float DelayTime = DiffLevel * 0.5f;
            if (DelayTime == 0f)
                DelayTime = 0.5f;

            yield return new WaitForSeconds(DelayTime);

            // Upgrade Finish
            m_Up_Upgradeing.gameObject.SetActive(false);
            m_Up_Success_Info.gameObject.SetActive(true);
            UnitUpgradeManager.instance.Select_Upgrade_Unit_Info(AfterHeroInfo, UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
            UpgradeCenter_Frame.GetComponent<UpGrade_Frame>().Setting_Button(AfterHeroInfo);
        }
        else
        {
            // HERO_GROWTH

            // 버튼 티아만다
            m_UpGrade_Frame.gameObject.SetActive(false);
            m_Evolution_Frame.gameObject.SetActive(false);

            Sound_Effect_Manager_fix.instance.SoundDelay(1.8f , Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANT_LIGHT , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);

            yield return new WaitForSeconds(3f);

            // 진화 UI를 온
            m_UpGrade_Frame.gameObject.SetActive(false);
            // Unlike the upgrade branch, no materials are refreshed here and the evolution panel
            // is shown straight after the wait.
            m_Evolution_Frame.gameObject.SetActive(true);

            LocalizeManager.instance.SetLocalTextKey(m_Ev_Level_Up_Text, String_Define.T_String.TB_UC_UPGRADE_HERO_SKILL_LEVEL_UP);
            LocalizeManager.instance.SetLocalTextKey(m_Ev_Max_Level_Up_Text, String_Define.T_String.TB_UC_UPGRADE_MAX_LEVLE_UP);

            var BeforeUnitTable = TableManager.instance.GetUnitTableOnStaticId(BeforeHeroInfo.iStaticUnitId);
            var AfterUnitTable = TableManager.instance.GetUnitTableOnStaticId(AfterHeroInfo.iStaticUnitId);


            // Max level is read from the table of each static id, so the before and after labels
            // differ only if the static id changes.
            m_Ev_Before_Max_Level_Text.GetComponent<UILabel>().text = BeforeUnitTable.iMaxLv.ToString();
            m_Ev_After_Max_Level_Text.GetComponent<UILabel>().text = AfterUnitTable.iMaxLv.ToString();

            m_Ev_Before_Skill_Up.GetComponent<UILabel>().text = GetHeroSkillPercent(BeforeUnitTable.iHeroSkill, BeforeUnitTable.iHeroSkillParam1);
            m_Ev_After_Skill_Up.GetComponent<UILabel>().text = GetHeroSkillPercent(AfterfindUnitTable.iHeroSkill, AfterfindUnitTable.iHeroSkillParam1);

            m_Ev_Before_Chance.GetComponent<UILabel>().text = BeforefindUnitTable.iPercent.ToString() + "%";
            m_Ev_After_Chance.GetComponent<UILabel>().text = AfterfindUnitTable.iPercent.ToString() + "%";


            // Both the push call and the achievement call take the grade from the after table.
            ValrefenPushManager.instance.CallDRATADEXServerPushHeroGrowth( AfterUnitTable.iHeroGrade );

            // 게임센터 Growth
            ValrefenGameCenterManager.instance.CallC2SCompleteGrowthAchievement( AfterUnitTable.iHeroGrade );

			// Evolution events report max levels, with the before table tagged -1 and the after
			// table tagged 1.
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Hero_Use, KontagentManager.ST2INDEX.Evolve_Hero, KontagentManager.instance.GetHeroGrade(BeforeUnitTable), KontagentManager.instance.GetHeroName(BeforeUnitTable), BeforeUnitTable.iMaxLv, -1);
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Hero_Use, KontagentManager.ST2INDEX.Evolve_Hero, KontagentManager.instance.GetHeroGrade(AfterUnitTable), KontagentManager.instance.GetHeroName(AfterUnitTable), AfterUnitTable.iMaxLv, 1);
            // The same HERO_UPGRADE type is passed here as in the upgrade branch.
            UnitUpgradeManager.instance.Select_Upgrade_Unit_Info(AfterHeroInfo , UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
            UpgradeCenter_Frame.GetComponent<UpGrade_Frame>().Set_Effect_Finish(true);
            UpgradeCenter_Frame.GetComponent<UpGrade_Frame>().Setting_Button(AfterHeroInfo);
        }
    }


    /// <summary>
    /// Formats a skill value as a percent label. When the option effect row has iOptionNum 2, the
    /// value is divided by 100 using integer division, so 250 gives 2%; otherwise 250 gives 250%.
    /// </summary>
    public string GetHeroSkillPercent(int iOptionId, int HeroSkill)
    {
        var OptionEffectTable = TableManager.instance.GetOptionEffectTableStaticID(iOptionId);

        if (OptionEffectTable.iOptionNum == 2)
            return (HeroSkill / 100).ToString() + "%";
        else
            return HeroSkill.ToString() + "%";
    }

}
