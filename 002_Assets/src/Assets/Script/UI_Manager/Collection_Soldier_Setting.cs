/*
 * Manages the hero card in one collection slot. SetHeroInfo replaces any previous card with one
 * built by ArmyManager and toggles the NEW mark, and NoHero empties the slot.
 */
using UnityEngine;

public class Collection_Soldier_Setting : MonoBehaviour
{
    public GameObject m_New;                // NEW 표시

    private GameObject m_Hero_Case;         // 슬롯에 올린 영웅 카드

    // 슬롯에 영웅 카드 셋팅 (보유하지 않은 영웅은 회색)
    public void SetHeroInfo(int HeroStaticID)
    {
        // The old card is destroyed first so repeated calls do not stack cards in the slot; the
        // field is then overwritten.
        if (m_Hero_Case != null)
        {
            Destroy(m_Hero_Case);
        }

        ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();
        UnitInfo.iStaticUnitId = HeroStaticID;

        m_Hero_Case = ArmyManager.instance.Set_Unit_Equip_Case_Setting(gameObject, UnitInfo, false, true, true);

        bool NewFlag = ArmyManager.instance.GetCollectionUnitNewCheck(HeroStaticID);
        m_New.gameObject.SetActive(NewFlag);
    }

    // 영웅이 없는 슬롯
    public void NoHero()
    {
        if (m_Hero_Case != null)
        {
            Destroy(m_Hero_Case);
            m_Hero_Case = null;
        }

        m_New.gameObject.SetActive(false);
    }
}
