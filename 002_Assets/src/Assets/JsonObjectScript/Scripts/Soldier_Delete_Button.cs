/*
 * Click handler for a unit card's delete control: plays a menu sound, switches to PUSH_MODE, and
 * opens a UNIT_DELETE popup for the unit set through Set_Unit_Delete_Info.
 */
using UnityEngine;

public class Soldier_Delete_Button : MonoBehaviour 
{
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	private void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_Unit_Popup(transform.parent.parent.gameObject,
				Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE, m_UnitInfo, 0);
		// The card two levels up is the object passed to the popup, and it is shrunk rather than
		// disabled.
		transform.parent.parent.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
	}
	
	public void Set_Unit_Delete_Info(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
}
