/*
 * Handles a click on one corp slot in the produce-selection list by checking the player's level
 * and coin against the slot's needs. If both pass it opens the make-corp popup; otherwise it plays
 * a warning and puts the selection state back. The owning list must call Set_Corp_Static_Number
 * and Set_Corp_Level before clicks arrive, because both checks read those fields.
 */
using UnityEngine;

public class Corp_Controller : MonoBehaviour {
	/// <summary>
	/// Static id used to read iInvestCoin from the grain table row, and also passed on to the
	/// scroll state and the popup.
	/// </summary>
	private int m_Corp_Static_Number;
	private int m_Corp_Level;
	
	void OnClick() {
		// Clicks are ignored unless the produce-selection view is showing; PUSH_MODE is set before
		// any check runs.
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT) {
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			int Enable_level = Game_Ui_Controller.instance.GetLevel();
			int Enable_coin = Game_Ui_Controller.instance.GetCoin();
			int Need_coin = TableManager.instance.GetGrainTableOnStaticId(m_Corp_Static_Number).iInvestCoin;
			// Records the grandparent panel's local position and its scroll x with the game UI
			// controller, before the outcome is known.
			Game_Ui_Controller.instance.Set_Scroll_Pos(transform.parent.parent.localPosition,transform.parent.parent.GetComponent<UIPanel>().Get_Scroll_Pos_X());
			Game_Ui_Controller.instance.Set_Scroll_Static_ID(m_Corp_Static_Number,1);
		
			// Level is checked before coin, e.g. player level 5 against m_Corp_Level 6 warns
			// without the coin-shortage popup, whatever the coin count.
			if(Enable_level>=m_Corp_Level) {
				if(Enable_coin>=Need_coin) {	// 동전갯수
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					Popup_UI_Controller.instance.Set_New_Popup(gameObject,Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP,m_Corp_Static_Number);
					// Shrinks the slot to near-zero x and y scale instead of deactivating it, so
					// it stays in the hierarchy while the popup is open.
					transform.localScale = new Vector3(0.0001f,0.0001f,1.0f);
				}
				else {	// 팝업  코인 부족구매화면으로.
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					// Both failure paths restore VIEW_FARM_PRODUCE_SELECT, so the next click
					// passes the state check again.
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE);
				}
			}else {
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT);
			}
		}	
	}
	public void Set_Corp_Static_Number(int Number) {
		this.m_Corp_Static_Number = Number;
	}
	
	public int Get_Corp_Static_Number() {
		return m_Corp_Static_Number;
	}
	
	public void Set_Corp_Level(int level) {
		this.m_Corp_Level = level;
	}
	
}
