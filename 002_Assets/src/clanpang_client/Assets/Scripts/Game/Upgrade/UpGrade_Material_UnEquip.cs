/*
 * Material slot button for hero upgrades, filled by Setting_Type and the two setting methods. Each
 * click plays a sound. If pushing is enabled and the mode is HERO_UPGRADE, the click either asks
 * to open a locked slot or hands the stored item or unit back to UnitUpgradeManager, according to
 * the slot's type.
 */
using UnityEngine;

public class UpGrade_Material_UnEquip : MonoBehaviour {	
	/// <summary>
	/// Position of this slot, compared with the user's count of unlocked material slots.
	/// </summary>
	public int SlotNumber;
	
	UnitUpgradeManager.MATERIAL_TYPE m_Type;	
	
	bool 	m_bPush_Flag = true;
	
	ArmyManager.UnitDto m_Material_Unit_Info = new ArmyManager.UnitDto();
	ItemManager.ItemDto m_Material_Item_Info = new ItemManager.ItemDto();
	
	private void OnClick()
	{
		// 사운드 이펙트
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
															  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		if(m_bPush_Flag)
		{
			if(UnitUpgradeManager.instance.Get_Upgrade_Type() == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE)
			{
				int		iLevel			= Game_Ui_Controller.instance.GetLevel();
				int 	iSlotNumber 	= UserManager.instance.UserInfoValue.iMaterialSlotNumber;
				
				// A slot past the unlocked count opens the slot-open popup for the next slot. For
				// example, with 3 slots unlocked, clicking slot 5 offers slot 4.
				if(iSlotNumber < SlotNumber)
				{
					UpgradeCenterSlotTable Values = TableManager.instance.GetUpgradeCenterSlotTableStaticID(SlotNumber -1);
					Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN, iSlotNumber + 1, 0);		
				}
				else
				{
					if(m_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM)
					{
						// Only a stored record with a positive static id is passed on.
						if(m_Material_Item_Info.iStaticItemId > 0)
						{
							UnitUpgradeManager.instance.Select_Material_Item_Setting(gameObject, m_Material_Item_Info);
						}
					}
					else if(m_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT)
					{
						if(m_Material_Unit_Info.iStaticUnitId > 0)
						{
							UnitUpgradeManager.instance.Select_Material_Unit_Setting(gameObject, m_Material_Unit_Info);
						}
					}			
				}
			}
		}	
	}
	
	public void Setting_Material_Item(ItemManager.ItemDto ItemInfo)
	{
		 m_Material_Item_Info = ItemInfo;
	}
	
	public void Setting_Material_Unit(ArmyManager.UnitDto UnitInfo)
	{
		m_Material_Unit_Info = UnitInfo;
	}
	
	public void Setting_Type(UnitUpgradeManager.MATERIAL_TYPE MaterialType)
	{
		m_Type = MaterialType;
	}
	
	public void Set_Push_Flag(bool flag)
	{
		m_bPush_Flag = flag;
	}

}
