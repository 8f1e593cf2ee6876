/*
 * Buttons for hero evolution: one starts the growth check for the equipped hero, and the other
 * holds a candidate unit and sends it to UnitUpgradeManager when clicked.
 */
using UnityEngine;

public class UpGrade_Evolve_Button : MonoBehaviour {
    void OnClick()
    {
        // Ignored unless the equipped hero info has a positive static id.
        if (UnitUpgradeManager.instance.Get_Equip_Hero_Info().iStaticUnitId > 0)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            UnitUpgradeManager.instance.Check_HeroGrowth();
        }
    }
}

public class UpGrade_Evolve_Select_Button : MonoBehaviour
{
    private ArmyManager.UnitDto m_UnitDto = new ArmyManager.UnitDto();


    void OnClick()
    {
        if (m_UnitDto != null && m_UnitDto.iUnitId > 0)
        {
            UnitUpgradeManager.instance.Select_Evolve_Unit(gameObject, m_UnitDto);
        }
    }

    public void Setting_Unit_Info(ArmyManager.UnitDto UnitInfo)
    {
        m_UnitDto = UnitInfo;
    }
    public int Get_Static_Number()
    {
        return m_UnitDto.iStaticUnitId;
    }
}
