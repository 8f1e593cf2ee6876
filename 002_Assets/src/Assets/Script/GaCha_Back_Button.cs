/*
 * Closes the gacha screen and returns to the main view. It resets the back-button index, plays the
 * cancel sound and sends an info-pack request with argument 15. It hides the gacha frame, destroys
 * open cards, restores the main, top and side bars and sets the normal state.
 */
using UnityEngine;

public class GaCha_Back_Button : MonoBehaviour 
{
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		InfoPackPacket.instance.InfoPackPacketSendMessage(15);
		
		Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		//메인바 올리기
		Game_Ui_Controller.instance.MainBar_Up_Button();
		//상단바 내리기
		Game_Ui_Controller.instance.TopBar_Down_Button();
		//좌측 메뉴바 보여주기
		Game_Ui_Controller.instance.LMainBar_View();
		
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}	
}
