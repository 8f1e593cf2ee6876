/*
 * Closes the level-up screen. It restores the main bars, hides the level-up frame with all its
 * children and sets the game state to NORMAL, then decides which follow-up popup, if any, comes
 * next.
 */
using UnityEngine;

public class Level_Up_Back_Button : MonoBehaviour 
{
	public GameObject m_LevelUp_Back_Frame = null; 
	
	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		Game_Ui_Controller.instance.LMainBar_View();
		Game_Ui_Controller.instance.MainBar_Up_Button();
		m_LevelUp_Back_Frame.gameObject.SetActiveRecursively( false );
		
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
		ShortCut_Controller.instance.InitShorCutType();
		// If the guest hub login check passes for the user's level, the top, post, main and left
		// bars are put away and the hub login notice opens. The event popup and review popup are
		// then not tried.
		if( ModuleManager.instance.CallC2SGuestHubLoginPopup( UserManager.instance.UserInfoValue.iUserLevel ) == true )
		{
            //TopBar 판넬 닫기
            Game_Ui_Controller.instance.TopBar_Up_Button();

            //MainBar, LMainBar 판넬 닫기(guest hub 가입 및 로그인버튼 활성화를 위해) 
            Game_Ui_Controller.instance.LMainBar_Hide();
            Game_Ui_Controller.instance.SetPostBarView(false);
            Game_Ui_Controller.instance.SetBarView(false);
            Game_Ui_Controller.instance.MainBar_Down_Button();

			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0 );
		}
        else if( ModuleManager.instance.CallC2SEventPopUpCall( UserManager.instance.UserInfoValue.iUserLevel ) == false )
		{
            // Reached only when the hub login check fails and the event popup call returns false.
            ModuleManager.instance.CallC2SReviewPopup();
		}
	}
}
