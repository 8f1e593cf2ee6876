/*
 * Fills one unit card in the UI from a unit record, in one of three modes: making units at a
 * building, inventory, or story setup. Each public Set*UnitInfo entry point sets the mode and
 * toggles which frame, script and info panels are visible. It then caches the unit's table row
 * plus the player's level and coin, and calls Unit_Card_Setting, which writes labels, picks
 * species and battle-type icons and hands the unit to the child controllers. Building cost, time,
 * count and lock display happen only when a positive building id reaches Unit_Card_Setting.
 * SetCardFrame has to run before a Set*UnitInfo call, because the stored frame is forwarded to the
 * info controllers during setup.
 */
using UnityEngine;

public class Unit_Card : MonoBehaviour 
{
    public GameObject m_Unit_Name;
	public GameObject m_Unit_Img;
	public GameObject m_Unit_Equip;
	public GameObject m_Unit_Count;
	public GameObject m_Unit_Build_Frame;
	public GameObject m_Unit_Build_Populition;
	public GameObject m_Unit_Build_Time;
	public GameObject m_Unit_Build_Time_Text;
	public GameObject m_Unit_Build_Level;
	public GameObject m_Unit_Build_Level_Text;
	public GameObject m_Unit_Build_Price;
	public GameObject m_Unit_Build_Coin;
	public GameObject m_Unit_Inven_Frame;
	public GameObject m_Unit_Inven_Attribute;
	public GameObject m_Unit_Inven_Sell_Button;
	public GameObject m_Unit_Attack;
	public GameObject m_Unit_Hp;
	public GameObject m_Script_Setting_Unit;
	public GameObject m_Script_Inven_Unit;
	public GameObject m_Script_Make_Unit;
	public GameObject m_Info_Setting_Unit;
	public GameObject m_Info_Inven_Unit;
	public GameObject m_Info_Make_Unit;
	public GameObject m_Unit_Lock;
	public GameObject m_Unit_Lock_Story_Pos;

	/// <summary>
	/// Nine make-view battle-type icons, one per CreatureData.BattleType value in the order
	/// LongRange, ShortRange, Assist, Fierce, Defend, Special, Flying, Diving, Generic; at most one
	/// is shown, and only on an unlocked card that has a building id.
	/// </summary>
	public GameObject m_Unit_Make_Type1;
	public GameObject m_Unit_Make_Type2;
	public GameObject m_Unit_Make_Type3;
	public GameObject m_Unit_Make_Type4;
	public GameObject m_Unit_Make_Type5;
	public GameObject m_Unit_Make_Type6;
    public GameObject m_Unit_Make_Type7;
    public GameObject m_Unit_Make_Type8;
    public GameObject m_Unit_Make_Type9;

	/// <summary>
	/// Nine general battle-type icons in the same order as the make icons; Unit_Card_Setting shows
	/// at most one of them in every mode.
	/// </summary>
	public GameObject m_Unit_Battle_Type1;
	public GameObject m_Unit_Battle_Type2;
	public GameObject m_Unit_Battle_Type3;
	public GameObject m_Unit_Battle_Type4;
	public GameObject m_Unit_Battle_Type5;
	public GameObject m_Unit_Battle_Type6;
    public GameObject m_Unit_Battle_Type7;
    public GameObject m_Unit_Battle_Type8;
    public GameObject m_Unit_Battle_Type9;
	
	/// <summary>
	/// Table row looked up by the unit's static id in each Set*UnitInfo call; every display value
	/// in Unit_Card_Setting reads from it, so it must be set before that method runs.
	/// </summary>
	private UnitTable m_findUnitInfo;
	private bool m_Unit_Equip_Flag = false;
	private int My_Level;
	/// <summary>
	/// Coin snapshot taken at setup; the build price is compared against it, so a coin change after
	/// setup does not recolor the price until the card is set up again.
	/// </summary>
	private int My_Coin;
	/// <summary>
	/// Frame handed to the info controllers; it stays null unless SetCardFrame was called first.
	/// </summary>
	private GameObject m_Card_Frame;
	
	/// <summary>
	/// SetSettingUnitInfo uses STORY_UNIT. SetSettingUnitEquipSetting checks for INVEN_UNIT to
	/// decide whether the sell button may appear.
	/// </summary>
	public enum UNIT_MODE
	{
		MAKE_UNIT = 0,
		INVEN_UNIT = 1,
		STORY_UNIT = 2,
	}
	
	private UNIT_MODE m_Unit_Mode;
	
	/// <summary>
	/// Prepares the card for producing units: build frame and make panels on, inventory and setting
	/// panels off, sell button hidden. With BuildIngID 0 the cost, count and lock section of
	/// Unit_Card_Setting is skipped and the image is drawn unlocked.
	/// </summary>
	public void SetMakeUnitInfo( ArmyManager.UnitDto UnitInfo, int BuildIngID = 0 )
	{
		m_Unit_Mode = UNIT_MODE.MAKE_UNIT;

		m_Unit_Inven_Frame.gameObject.SetActive(false);
		m_Unit_Build_Frame.gameObject.SetActive(true);
		m_Script_Setting_Unit.gameObject.SetActive(false);
		m_Script_Inven_Unit.gameObject.SetActive(false);
		m_Script_Make_Unit.gameObject.SetActive(true);
		m_Info_Setting_Unit.gameObject.SetActive(false);	
		m_Info_Inven_Unit.gameObject.SetActive(false);		
		m_Info_Make_Unit.gameObject.SetActive(true);	
		m_Unit_Inven_Sell_Button.gameObject.SetActive(false);	

		m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		My_Level = Game_Ui_Controller.instance.GetLevel();
		My_Coin = Game_Ui_Controller.instance.GetCoin();

		Unit_Card_Setting(UnitInfo, false, BuildIngID);
	}
	
	/// <summary>
	/// Inventory mode: the sell button appears only for units that are not equipped, and the equip
	/// marker follows EquipFlag.
	/// </summary>
	public void SetInvenUnitInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag  )
	{
		m_Unit_Mode = UNIT_MODE.INVEN_UNIT;

		m_Unit_Inven_Frame.gameObject.SetActive(true);
		m_Unit_Build_Frame.gameObject.SetActive(false);
		m_Script_Setting_Unit.gameObject.SetActive(false);
		m_Script_Inven_Unit.gameObject.SetActive(true);
		m_Script_Make_Unit.gameObject.SetActive(false);
		m_Info_Setting_Unit.gameObject.SetActive(false);
		m_Info_Inven_Unit.gameObject.SetActive(true);
		m_Info_Make_Unit.gameObject.SetActive(false);
		
		if(EquipFlag)
		{
			m_Unit_Inven_Sell_Button.gameObject.SetActive(false);
		}
		else
		{
			m_Unit_Inven_Sell_Button.gameObject.SetActive(true);
		}
		
		
		m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		My_Level = Game_Ui_Controller.instance.GetLevel();
		My_Coin = Game_Ui_Controller.instance.GetCoin();
		
		Unit_Card_Setting(UnitInfo, EquipFlag);
	}
	
	/// <summary>
	/// Story setup mode. The BuildIngID argument is not forwarded because 0 is passed, so the build
	/// section never runs here, and the sell button stays hidden.
	/// </summary>
	public void SetSettingUnitInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag, int BuildIngID = 0 )
	{
		m_Unit_Mode = UNIT_MODE.STORY_UNIT;

		m_Unit_Inven_Frame.gameObject.SetActive(true);
		m_Unit_Build_Frame.gameObject.SetActive(false);
		m_Script_Setting_Unit.gameObject.SetActive(true);
		m_Script_Inven_Unit.gameObject.SetActive(false);
		m_Script_Make_Unit.gameObject.SetActive(false);
		m_Info_Setting_Unit.gameObject.SetActive(true);	
		m_Info_Inven_Unit.gameObject.SetActive(false);
		m_Info_Make_Unit.gameObject.SetActive(false);
		m_Unit_Inven_Sell_Button.gameObject.SetActive(false);
		
		
		m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		My_Level = Game_Ui_Controller.instance.GetLevel();
		My_Coin = Game_Ui_Controller.instance.GetCoin();
		
		Unit_Card_Setting(UnitInfo, EquipFlag, 0);
	}
	
	/// <summary>
	/// Toggles the equip marker and the sell button as opposites regardless of mode: equipped hides
	/// selling, unequipped offers it.
	/// </summary>
	public void SetInvenUnitEquipSetting( bool flag )
	{
		if(!flag)
		{
			m_Unit_Equip.gameObject.SetActive(false);
			m_Unit_Inven_Sell_Button.gameObject.SetActive(true);
		}
		else
		{
			m_Unit_Equip.gameObject.SetActive(true);
			m_Unit_Inven_Sell_Button.gameObject.SetActive(false);
		}
		
		m_Unit_Equip_Flag = flag;
	}
	
	/// <summary>
	/// Same toggle as SetInvenUnitEquipSetting but mode-aware: outside INVEN_UNIT the sell button
	/// is always hidden. For example, flag false in STORY_UNIT shows neither the marker nor the
	/// button.
	/// </summary>
	public void SetSettingUnitEquipSetting( bool flag )
	{
		m_Unit_Equip.gameObject.SetActive(flag);
		if(m_Unit_Mode == UNIT_MODE.INVEN_UNIT)
		{
			m_Unit_Inven_Sell_Button.gameObject.SetActive(!flag);
		}
		else
		{
			m_Unit_Inven_Sell_Button.gameObject.SetActive(false);
		}		
		
		m_Unit_Equip_Flag = flag;
	}
	
	public void SetCardFrame( GameObject obj )
	{
		m_Card_Frame = obj;
	}
	
	/// <summary>
	/// Shared rendering step that relies on m_findUnitInfo and My_Coin being set by the caller.
	/// Order matters where a label is written twice: the count label first shows the unit number
	/// and is overwritten in build mode.
	/// </summary>
	private void Unit_Card_Setting( ArmyManager.UnitDto UnitInfo, bool EquipFlag = false, int BuildIngID = 0 )
	{
		m_Unit_Name.GetComponent<UILabel>().text = m_findUnitInfo.szName;
		LocalizeManager.instance.SetLaocalizeFont(m_Unit_Name.gameObject);
		
		// The search includes inactive children and the root. Each child named icon_attribute0 to
		// icon_attribute4 is shown or hidden so that only the species icon stays on: Intelligence
		// 0, Machine 1, Animal 2, Plant 3, Emptiness 4. A species matching none of these leaves
		// the icons as they were.
		Transform[] t = m_Unit_Inven_Attribute.GetComponentsInChildren<Transform>(true);
		foreach(Transform tran in t)
		{
			if(m_findUnitInfo.iSpeciesType == (int)CreatureData.CreatureSpecies.Intelligence)
			{
				if(tran.name == "icon_attribute0")
				{
					tran.gameObject.SetActive(true);
				}
				
				if(tran.name == "icon_attribute1")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute2")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute3")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute4")
				{
					tran.gameObject.SetActive(false);
				}
			}
			else if(m_findUnitInfo.iSpeciesType == (int)CreatureData.CreatureSpecies.Machine)
			{
				if(tran.name == "icon_attribute0")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute1")
				{
					tran.gameObject.SetActive(true);
				}
				
				if(tran.name == "icon_attribute2")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute3")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute4")
				{
					tran.gameObject.SetActive(false);
				}
			}
			else if(m_findUnitInfo.iSpeciesType == (int)CreatureData.CreatureSpecies.Animal)
			{
				if(tran.name == "icon_attribute0")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute1")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute2")
				{
					tran.gameObject.SetActive(true);
				}
				
				if(tran.name == "icon_attribute3")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute4")
				{
					tran.gameObject.SetActive(false);
				}
			}
			else if(m_findUnitInfo.iSpeciesType == (int)CreatureData.CreatureSpecies.Plant)
			{
				if(tran.name == "icon_attribute0")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute1")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute2")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute3")
				{
					tran.gameObject.SetActive(true);
				}
				
				if(tran.name == "icon_attribute4")
				{
					tran.gameObject.SetActive(false);
				}
			}
			else if(m_findUnitInfo.iSpeciesType == (int)CreatureData.CreatureSpecies.Emptiness)
			{
				if(tran.name == "icon_attribute0")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute1")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute2")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute3")
				{
					tran.gameObject.SetActive(false);
				}
				
				if(tran.name == "icon_attribute4")
				{
					tran.gameObject.SetActive(true);
				}
			}	
		}
		
		int iCost = 0;
		if(m_findUnitInfo.iPowerMaxCount == 0)
		{
			iCost = 0;
		}
		else
		{
			iCost = m_findUnitInfo.iPowerMaxCount / m_findUnitInfo.iPower;
		}
		
		// Shows the unit count, so 5 units give "*5"; this text is replaced below when a building
		// id is given.
		m_Unit_Count.GetComponent<UILabel>().text = "*"+UnitInfo.iUnitNumber.ToString();
		
		// Totals scale with how many units the building makes per order. With iProduceCoin 50 and
		// iMakeCount 3 the price is 150; if the cached coin is 100, the text gets the NGUI color
		// prefix [FF0000] so it shows in red. Population and time are multiplied the same way.
		if(BuildIngID > 0)
		{
			int iMakeCount = TableManager.instance.GetBuildTableOnStaticId_AllowUnitNum(BuildIngID, UnitInfo.iStaticUnitId);
			int iCoin = m_findUnitInfo.iProduceCoin * iMakeCount;
			
			if(My_Coin >= iCoin)
			{
				m_Unit_Build_Coin.GetComponent<UILabel>().text = iCoin.ToString();
			}
			else
			{
				m_Unit_Build_Coin.GetComponent<UILabel>().text = "[FF0000]" +iCoin.ToString();
			}
			
			m_Unit_Build_Populition.GetComponent<UILabel>().text = (m_findUnitInfo.iPower * iMakeCount).ToString();
			m_Unit_Build_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.SetTime_String_Setting(m_findUnitInfo.iProduceTime * iMakeCount);
			
			// The make controller receives the unit, batch count and building id, the same values
			// used for the price, population and time shown on the card.
			m_Script_Make_Unit.GetComponent<MakeSoldier_Controller>().Set_MakeUnit_Info(UnitInfo);
			m_Script_Make_Unit.GetComponent<MakeSoldier_Controller>().Set_MakeCount_Setting(iMakeCount);
			m_Script_Make_Unit.GetComponent<MakeSoldier_Controller>().Set_MakeUnit_BuildID(BuildIngID);
		}
		
		if(EquipFlag)
		{
			m_Unit_Equip.gameObject.SetActive(true);
			
		}
		else
		{
			m_Unit_Equip.gameObject.SetActive(false);
		}
			// The sell button's delete handler is given the unit in every mode, even when the
			// button is hidden.
			m_Unit_Inven_Sell_Button.GetComponent<Soldier_Delete_Button>().Set_Unit_Delete_Info(UnitInfo);
		
		// All three info controllers receive the frame and the unit whichever mode is active.
		// Set_Card_Frame is called before Setting_UnitInfo on each.
		m_Info_Setting_Unit.GetComponent<Setting_Unit_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Unit.GetComponent<Setting_Unit_Info_Controller>().Setting_UnitInfo(UnitInfo);
		m_Info_Inven_Unit.GetComponent<Unit_Inven_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Inven_Unit.GetComponent<Unit_Inven_Info_Controller>().Setting_UnitInfo(UnitInfo);
		m_Info_Make_Unit.GetComponent<Unit_Make_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Make_Unit.GetComponent<Unit_Make_Info_Controller>().Setting_UnitInfo(UnitInfo);

		m_Unit_Build_Level_Text.GetComponent<UILabel>().text = "LEVEL "+m_findUnitInfo.iLevel.ToString();
		
		// Attack and HP are per-unit table values times the unit count, so iAttack 12 with 5 units
		// shows 60.
		m_Unit_Attack.GetComponent<UILabel>().text = (m_findUnitInfo.iAttack * UnitInfo.iUnitNumber).ToString();
		m_Unit_Hp.GetComponent<UILabel>().text = (m_findUnitInfo.iHP * UnitInfo.iUnitNumber).ToString();
		
		// All make-type icons are reset first so a reused card never shows two. One is turned back
		// on only for an unlocked card in build mode.
		m_Unit_Make_Type1.gameObject.SetActive(false);
		m_Unit_Make_Type2.gameObject.SetActive(false);
		m_Unit_Make_Type3.gameObject.SetActive(false);
		m_Unit_Make_Type4.gameObject.SetActive(false);
		m_Unit_Make_Type5.gameObject.SetActive(false);
		m_Unit_Make_Type6.gameObject.SetActive(false);
        m_Unit_Make_Type7.gameObject.SetActive(false);
        m_Unit_Make_Type8.gameObject.SetActive(false);
        m_Unit_Make_Type9.gameObject.SetActive(false);

		if(BuildIngID > 0)
		{
			int iMakeCount = TableManager.instance.GetBuildTableOnStaticId_AllowUnitNum(BuildIngID, UnitInfo.iStaticUnitId);

			// A batch of one shows no count; larger batches show "*" and the count, overriding the
			// unit-number text.
			if(iMakeCount > 1)
			{
				m_Unit_Count.GetComponent<UILabel>().text = "*" +iMakeCount.ToString();
			}
			else
			{
				m_Unit_Count.GetComponent<UILabel>().text = string.Empty;
			}

			// A unit counts as open if the player already has it or it is the unit this building
			// unlocks.
			bool UnitOpenCheck = ArmyManager.instance.GetUnitHaveCheck(UnitInfo.iStaticUnitId);
			if(TableManager.instance.GetBuildTableOnStaticId(BuildIngID).iOpenUnitID == UnitInfo.iStaticUnitId)
			{
				UnitOpenCheck = true;
			}

			if( UnitOpenCheck )
			{
				// Unlocked: the image is drawn with false for the last flag, time and price are
				// shown, level and lock are hidden, and the battle type selects one make icon.
				ArmyManager.instance.SetUnitImage(m_Unit_Img.transform, m_findUnitInfo.iID, false);
				m_Unit_Build_Time.gameObject.SetActive(true);
				m_Unit_Build_Level.gameObject.SetActive(false);
				m_Unit_Build_Price.gameObject.SetActive(true);
				m_Unit_Lock.gameObject.SetActive(false);

				if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.LongRange)
				{
					m_Unit_Make_Type1.gameObject.SetActive(true);
				}
				else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.ShortRange)
				{
					m_Unit_Make_Type2.gameObject.SetActive(true);
				}
				else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Assist)
				{
					m_Unit_Make_Type3.gameObject.SetActive(true);
				}
				else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Fierce)
				{
					m_Unit_Make_Type4.gameObject.SetActive(true);
				}
				else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Defend)
				{
					m_Unit_Make_Type5.gameObject.SetActive(true);
				}
				else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Special)
				{
					m_Unit_Make_Type6.gameObject.SetActive(true);
				}
                else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Flying)
                {
                    m_Unit_Make_Type7.gameObject.SetActive(true);
                }
                else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Diving)
                {
                    m_Unit_Make_Type8.gameObject.SetActive(true);
                }
                else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Generic)
                {
                    m_Unit_Make_Type9.gameObject.SetActive(true);
                }
			}
			else
			{
				// Locked: the image is drawn with the flag true, the lock is shown, and time and
				// price are hidden.
				ArmyManager.instance.SetUnitImage(m_Unit_Img.transform, m_findUnitInfo.iID, true);
				m_Unit_Lock.gameObject.SetActive(true);
				// szUnitMap packs world and stage as world*100+stage: 305 gives 305/100 = 3 and
				// 305%100 = 5, shown as "WORLD 3 - 5".
				int worldNumber = m_findUnitInfo.szUnitMap;
				int chapterNumber = (int)(worldNumber/100);
				int chapterNumber2 = worldNumber%100;

				m_Unit_Lock_Story_Pos.GetComponent<UILabel>().text = "WORLD " + chapterNumber.ToString() + " - " +chapterNumber2.ToString();
				m_Unit_Build_Time.gameObject.SetActive(false);
				m_Unit_Build_Price.gameObject.SetActive(false);
			}
		}
		else
		{
			// Without a building id the image is always drawn unlocked.
			ArmyManager.instance.SetUnitImage(m_Unit_Img.transform, m_findUnitInfo.iID, false);
		}
		
		// Both the setting and inventory equip controllers get the inverse of EquipFlag plus the
		// unit, regardless of mode.
		m_Script_Setting_Unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_Equip_Flag(!EquipFlag);
		m_Script_Setting_Unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		m_Script_Inven_Unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_Equip_Flag(!EquipFlag);
		m_Script_Inven_Unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		
		
		// Battle-type icons are reset, then at most one is re-enabled in every mode. A battle type
		// outside the nine listed leaves all of them hidden.
		m_Unit_Battle_Type1.gameObject.SetActive(false);
		m_Unit_Battle_Type2.gameObject.SetActive(false);
		m_Unit_Battle_Type3.gameObject.SetActive(false);
		m_Unit_Battle_Type4.gameObject.SetActive(false);
		m_Unit_Battle_Type5.gameObject.SetActive(false);
		m_Unit_Battle_Type6.gameObject.SetActive(false);
      m_Unit_Battle_Type7.gameObject.SetActive(false);
      m_Unit_Battle_Type8.gameObject.SetActive(false);
      m_Unit_Battle_Type9.gameObject.SetActive(false);
		
		if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.LongRange)
		{
			m_Unit_Battle_Type1.gameObject.SetActive(true);
		}
		else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.ShortRange)
		{
			m_Unit_Battle_Type2.gameObject.SetActive(true);
		}
		else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Assist)
		{
			m_Unit_Battle_Type3.gameObject.SetActive(true);
		}
		else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Fierce)
		{
			m_Unit_Battle_Type4.gameObject.SetActive(true);
		}
		else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Defend)
		{
			m_Unit_Battle_Type5.gameObject.SetActive(true);
		}
		else if(m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Special)
		{
			m_Unit_Battle_Type6.gameObject.SetActive(true);
		}
		else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Flying)
		{
			m_Unit_Battle_Type7.gameObject.SetActive(true);
		}
		else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Diving)
		{
			m_Unit_Battle_Type8.gameObject.SetActive(true);
		}
		else if (m_findUnitInfo.iBattleType == (int)CreatureData.BattleType.Generic)
		{
			m_Unit_Battle_Type9.gameObject.SetActive(true);
		}
	}
}
