/*
 * Handles a click on a unit card in the army inventory or friend unit setting view, ignoring every
 * other state. For a nonzero static id it plays a sound and, in inventory, opens an equip or
 * unequip popup chosen by the equip flag; unit data and flag come from the setters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Soldier_Select_Controller : MonoBehaviour 
{
	private bool bSoldier_Equip = false;
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	private void OnClick()
	{
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY
                || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING)
        {
			// Saved before switching to PUSH_MODE so each exit can return to the view the click
			// came from.
			GameStateManager.GAME_STATE parent_state = GameStateManager.instance.GetGameState();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

			List<Total_Scroll_Manager.EquipUnitSlot> _SlotList = Total_Scroll_Manager.instance.GetUnitEquipList();

			bool equipHero = false;
			if (_SlotList.Count > 0 && _SlotList[0].UnitInfo.iStaticUnitId == m_UnitInfo.iStaticUnitId){
				equipHero = true;
			}

            // A static id of 0 marks an empty slot: warning sound and the saved state restored, no
            // popup.
            if(m_UnitInfo.iStaticUnitId != 0)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                        Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                // True picks INVEN_UNIT_EQUIP, false INVEN_UNIT_UNEQUIP; the friend setting view
                // opens neither.
                if (bSoldier_Equip)
                {
					if(parent_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
						Popup_UI_Controller.instance.Set_Unit_Popup(this.gameObject,
						                                            Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP, m_UnitInfo, 0);
					}
                }
                else
                {
					UnitTable _UnitTabel = TableManager.instance.GetUnitTableOnStaticId(m_UnitInfo.iStaticUnitId);
					if(parent_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
						Popup_UI_Controller.instance.Set_Unit_Popup(this.gameObject,
						                                            Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP, m_UnitInfo, 0);
					}
                }

				// Inventory keeps PUSH_MODE while the popup is up and shrinks the card; the friend
				// setting view goes straight back to its state.
				if(parent_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
					transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
				else
					GameStateManager.instance.SetGameState(parent_state);
            }
            else
            {
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, 
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameStateManager.instance.SetGameState(parent_state);
            }
        }
	}

	public int Get_Soldier_Number() {
		return m_UnitInfo.iStaticUnitId;
	}
	
	public void Setting_Equip_Flag(bool flag)
	{
		bSoldier_Equip = flag;
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
}
