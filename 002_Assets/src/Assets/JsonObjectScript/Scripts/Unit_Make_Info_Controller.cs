/*
 * Click handler for a unit card in the unit production selection view. It enters PUSH_MODE and,
 * for a nonzero static id, compares the player's level with the unit table's required level:
 * enough level opens UNIT_MAKE_INFO, too low plays a warning and opens NO_HAVE_MAKE_UNIT. Either
 * way the card frame from Set_Card_Frame is shrunk.
 */
using UnityEngine;

public class Unit_Make_Info_Controller : MonoBehaviour 
{
	private GameObject m_Card_Frame;
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	private void OnClick()
	{
        // Both lookups run before the state check, so the unit table is queried even when the
        // click is then ignored.
        int mylevel = Game_Ui_Controller.instance.GetLevel();

        int unitneedlevel = TableManager.instance.GetUnitTableOnStaticId(m_UnitInfo.iStaticUnitId).iLevel;

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT)
        {
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
            // An id of 0 opens nothing and leaves the state at PUSH_MODE.
            if(m_UnitInfo.iStaticUnitId != 0)
            {
                // Example: level 10 against required level 10 passes; level 9 gets the warning.
                if (mylevel >= unitneedlevel)
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    Popup_UI_Controller.instance.Set_Unit_Popup(m_Card_Frame, 
                            Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO, m_UnitInfo, 0);
                    m_Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
                }
                else
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, 
                            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    Popup_UI_Controller.instance.Set_Unit_Popup(m_Card_Frame, 
                            Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT, m_UnitInfo, 0);
                    m_Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
                }
            }
        }
	}
	
	public int Get_MakeSoldier_Static_Number()
	{
		return m_UnitInfo.iStaticUnitId;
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
