/*
 * Leaves the friend screen for normal play. It resets the back-button index, destroys the card
 * views and restores the main bars. It then clears the friend, checked-friend and mail data, sets
 * the NORMAL state and sends an info pack request.
 */
using UnityEngine;

public class Friend_Back_Button : MonoBehaviour {

	public Friend_Back_Button() {

	}
	
	public void OnClick () {
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		bool Normal_Mode = false;
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		// Normal_Mode is false here, so the background and the push menu bar both receive false.
		Game_Ui_Controller.instance.Alpha_BackGround_Button(Normal_Mode);
		Game_Ui_Controller.instance.SetPushMenuBar(Normal_Mode);
		FriendManager.instance.SetFriendListClear();
		FriendManager.instance.ClearCheckFriendList();
		MailManager.instance.MailClear();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

		InfoPackPacket.instance.InfoPackPacketSendMessage(7);
	}

}
