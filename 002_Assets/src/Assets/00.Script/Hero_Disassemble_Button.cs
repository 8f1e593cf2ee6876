/*
 * Opens the hero disassemble popup: a click plays the menu sound, switches the game state to
 * PUSH_MODE and passes the unit given to Set_Unit_Disassemble_Info, or an empty UnitDto if none
 * was set.
 */
using UnityEngine;

public class Hero_Disassemble_Button : MonoBehaviour {
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
	
	void OnClick () {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_Hero_Disassemble_Popup(Popup_UI_Controller.Popup_Mode_Style.HERO_DISASSEMBLE, m_UnitInfo);		
	}
	public void Set_Unit_Disassemble_Info(ArmyManager.UnitDto UnitInfo){
		m_UnitInfo = UnitInfo;	
	}
}
