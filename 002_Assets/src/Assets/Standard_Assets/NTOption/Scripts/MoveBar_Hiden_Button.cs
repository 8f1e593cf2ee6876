using UnityEngine;

// The move bar's hide button (Game_Ui_Controller.m_N_MoveBar_Hiden_Button): leaves the redesign mode that the
// level-up shortcut entered (MoveManager.EnterMoveMode, MODIFY): the building being moved is put down, the bars come back.
public class MoveBar_Hiden_Button : MonoBehaviour
{
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		MoveManager.instance.ExitMoveMode();

		Game_Ui_Controller.instance.m_Main_Move_Bar.SetActive(true);
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();

		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}
}
