/*
 * Click handler that opens a UNIT_INVEN_INFO popup for a unit card. From the inventory or friend
 * unit setting state it saves the state and enters PUSH_MODE; a nonzero unit in the inventory view
 * opens the popup and shrinks the card frame, while any other case restores the saved state.
 */
using UnityEngine;

public class Unit_Inven_Info_Controller : MonoBehaviour
{
	/// <summary>
	/// Set by Set_Card_Frame; used as the popup's owner and as the object shrunk after it opens.
	/// </summary>
	private GameObject m_Card_Frame;
	
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	private void OnClick()
	{
        // This sound plays on every click, before the state check.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY
            || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING)
        {
			GameStateManager.GAME_STATE parent_state = GameStateManager.instance.GetGameState();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

            if (m_UnitInfo.iStaticUnitId != 0 && parent_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                        Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                if(parent_state == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY){
					Popup_UI_Controller.instance.Set_Unit_Popup(m_Card_Frame,
						Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO, m_UnitInfo, 0);
				}
                m_Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
            }
            else
            {
                GameStateManager.instance.SetGameState(parent_state);
            }
        }
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	
	public void Set_Card_Frame(GameObject obj)
	{
		m_Card_Frame = obj;
	}
}
