/*
 * Grid entry for one unit in the hero upgrade or hero evolve list. Clicking a unit with a positive
 * iUnitId plays a sound and passes the unit and this entry's mode to UnitUpgradeManager. It then
 * calls Select_Cencel on the matching grid component, and after that turns on this entry's select
 * mark.
 */
using UnityEngine;

public class UpGrade_Unit_Info : MonoBehaviour {
	public GameObject m_Select_Mark_Object;
	
	ArmyManager.UnitDto	m_UnitDto 		= new ArmyManager.UnitDto();
	
	public UnitUpgradeManager.UPGRADE_TYPE bEvolveFlag = UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE;
	
	private void OnClick()
	{
		if(m_UnitDto != null)
		{
			if(m_UnitDto.iUnitId > 0)
			{
				// 사운드 이펙트
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
																	  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);			
				
				UnitUpgradeManager.instance.Select_Upgrade_Unit_Info(m_UnitDto, bEvolveFlag);
				
				switch(bEvolveFlag)
				{
				case UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE:
					// The grid component must be on this object's grandparent. If it is missing,
					// GetComponent returns null and the call throws.
					transform.parent.parent.gameObject.GetComponent<Upgrade_Hero_Scroll_Grid>().Select_Cencel();
					break;
				case UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE:
					transform.parent.parent.gameObject.GetComponent<Upgrade_Hero_Evolve_Scroll_Grid>().Select_Cencel();
					break;
				}
				
				m_Select_Mark_Object.gameObject.SetActive(true);				
			}
		}
	}
	
	public void Setting_Unit_Info(ArmyManager.UnitDto UnitInfo)		{	m_UnitDto = UnitInfo;		}
	public int Get_Unit_Static_Number()								{	return m_UnitDto.iStaticUnitId;}
	public void Set_Evolve_Flag(UnitUpgradeManager.UPGRADE_TYPE bFlag)
	{
		bEvolveFlag = bFlag;
	}
}
