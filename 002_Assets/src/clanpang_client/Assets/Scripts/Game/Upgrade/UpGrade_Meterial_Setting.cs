/*
 * List entry for a candidate upgrade material, which holds either an item or a unit. SetItemInfo
 * and SetHeroInfo store the record together with its type. Clicks made while the entry is not
 * equipped pass this object and its record to UnitUpgradeManager. Get_Static_Number reports the
 * static id of the stored record.
 */
using UnityEngine;

public class UpGrade_Meterial_Setting : MonoBehaviour {	
	UnitUpgradeManager.MATERIAL_TYPE	m_Material_Type;	
	bool								m_EquipFlag;
 	
	ItemManager.ItemDto m_ItemInfo = new ItemManager.ItemDto();
	ArmyManager.UnitDto	m_UnitInfo = new ArmyManager.UnitDto();
	
	private void OnClick()
	{
		// An entry flagged as equipped through SetEquipFlag ignores clicks.
		if(!m_EquipFlag)
		{
			if(m_Material_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM)
			{
				// 사운드 이펙트
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
																	  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
				
				
				UnitUpgradeManager.instance.Select_Material_Item_Setting(gameObject, m_ItemInfo);
			}
			
			if(m_Material_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT)
			{
				// 사운드 이펙트
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
																	  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
				
				UnitUpgradeManager.instance.Select_Material_Unit_Setting(gameObject, m_UnitInfo);
			}
		}
	}
	
	public void SetItemInfo(ItemManager.ItemDto ItemInfo)
	{
		m_Material_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM;
		m_ItemInfo = ItemInfo;
	}
	
	public void SetHeroInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_Material_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT;
		m_UnitInfo = UnitInfo;
	}
	
	public void SetClearInfo()
	{
		// Only the type is reset. The stored records remain, but clicks and Get_Static_Number
		// ignore them, and Get_Static_Number then returns 0.
		m_Material_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_NONT;
	}
	
	public int Get_Static_Number()
	{
		// Stays 0 for any type other than MAT_ITEM or MAT_UNIT.
		int iStaticNumber = 0;
		
		if(m_Material_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM)
		{
			iStaticNumber = m_ItemInfo.iStaticItemId;
		}
		
		if(m_Material_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT)
		{
			iStaticNumber = m_UnitInfo.iStaticUnitId;
		}
		
		return iStaticNumber;
	}
	
	public void SetEquipFlag(bool EquipFlag)
	{
		m_EquipFlag = EquipFlag;
	}
}
