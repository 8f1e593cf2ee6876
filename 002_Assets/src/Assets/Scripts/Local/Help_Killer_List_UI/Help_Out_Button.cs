/*
 * Closes a help page and shows again the scroll panel the player came from. OnClick resets the
 * Android back-button index, plays the cancel sound and destroys the temporary card through
 * Total_Scroll_Manager. It then reactivates a panel chosen by the current game state, which is
 * read after the card is destroyed.
 */
using UnityEngine;

public class Help_Out_Button : MonoBehaviour {
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Total_Scroll_Manager.instance.Destroy_Temp_Card();
		
		// These are separate ifs, each matching one distinct state, so at most one panel is shown;
		// in any other state none is.
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
		{
			Ui_Link.instance.m_Item_Scroll_Panel.gameObject.SetActive(true);
		}
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
		{
			Ui_Link.instance.m_Arena_Scroll_Panel.gameObject.SetActive(true);
		}
		// In the army inventory the panel also depends on the active tab. HERO_6_TAB brings back
		// the hero panel, UNIT_7_TAB the unit panel, and any other tab none.
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
		{
			if(Game_Ui_Controller.instance.Get_Unit_Hero_Tab() == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
			{
				Ui_Link.instance.m_Hero_Scroll_Panel.gameObject.SetActive(true);
			}
			if(Game_Ui_Controller.instance.Get_Unit_Hero_Tab() == Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB)
			{
				Ui_Link.instance.m_Unit_Scroll_Panel.gameObject.SetActive(true);
			}
		}
	}
}
