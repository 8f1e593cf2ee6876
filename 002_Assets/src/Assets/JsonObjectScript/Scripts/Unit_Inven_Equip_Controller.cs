/*
 * Click handler that plays a menu sound and passes the stored unit and equip flag to
 * Total_Scroll_Manager.Set_Setting_Equip_Unit; both must be set through the setters beforehand.
 */
using UnityEngine;

public class Unit_Inven_Equip_Controller : MonoBehaviour
{
	/// <summary>
	/// Forwarded unchanged on each click; defaults to false.
	/// </summary>
	private bool bSoldier_Equip = false;
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	

	private void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(m_UnitInfo,bSoldier_Equip);
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	
	public void Setting_Equip_Flag(bool flag)
	{
		bSoldier_Equip = flag;
	}
	
	public int Get_Soldier_Number()
	{
		return m_UnitInfo.iStaticUnitId;
	}
	
	public ArmyManager.UnitDto Get_UnitInfo()
	{
		return m_UnitInfo;
	}
}
