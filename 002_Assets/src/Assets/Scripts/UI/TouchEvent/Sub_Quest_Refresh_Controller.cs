/*
 * Handles the sub-quest refresh button. It acts only in the QUEST_BUY state and compares the
 * player's gems with the configured refresh cost.
 */
using UnityEngine;

public class Sub_Quest_Refresh_Controller : MonoBehaviour
{

	private void OnClick()
	{
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
		{
			// The state is PUSH_MODE while the popup opens and is set back to QUEST_BUY at the
			// end, so the buy screen stays active.
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
			int Gem = Game_Ui_Controller.instance.GetGem();

			// An equal gem count is enough.
			if(Gem >= SettingManager.instance.m_iSubQuestRefreshGem)
			{
				Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_REFRESH, 0, 0L);
				Game_Ui_Controller.instance.Out_ScrollReset(true);
			}
			else
			{
				//잼 부족 처리 팝업
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
			}
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_BUY);
		}
	}
}
