/*
 * Opens the mailbox from the normal state: it enters push mode, plays the list sound, moves the
 * top and main bars, hides the side bar and the alpha background, sets the post-view state and
 * then requests the mail list.
 */
using UnityEngine;

public class Friend_Post_Button : MonoBehaviour
{	
	void OnClick()
	{
		// Clicks in any other state are ignored; once the state is VIEW_POST, a second click sends
		// nothing.
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL )
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			Game_Ui_Controller.instance.TopBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_Hide();
			Game_Ui_Controller.instance.MainBar_Down_Button();
			Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POST);
			
			MailListPacket.instance.MailListPacketSendMessage();
		}
	}
}
