/*
 * Hands the unit of the slot to Total_Scroll_Manager.Set_Setting_Hero when clicked, unless the
 * equip flag is set. Owners fill it with Setting_UnitInfo and Setting_Equip_Flag and can read the
 * unit back with Get_UnitInfo.
 */
using UnityEngine;

public class Hero_Inven_Equip_Controller : MonoBehaviour {
	
	private ArmyManager.UnitDto 		m_UnitInfo = new ArmyManager.UnitDto();
	bool bSoldier_Equip;
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// The sound plays on every click, but only unflagged slots forward the unit.
		// bSoldier_Equip is false until Setting_Equip_Flag changes it.
		if(!bSoldier_Equip)
		{
			Total_Scroll_Manager.instance.Set_Setting_Hero(m_UnitInfo);
		}
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	
	public ArmyManager.UnitDto Get_UnitInfo()
	{
		return m_UnitInfo;
	}
	
	public void Setting_Equip_Flag(bool flag)
	{
		bSoldier_Equip = flag;
	}
}
