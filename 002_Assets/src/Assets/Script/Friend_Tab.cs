/*
 * Switches the friend screen to this button's tab. The invite tab has a guard: when the hub switch
 * is on and the user is still a guest, the click closes the cards, clears friend and mail data,
 * shows the hub login popup and sets the hub-popup state.
 */
using UnityEngine;

public class Friend_Tab : MonoBehaviour
{
	public FriendManager.FRIEND_TAB_NEW m_Friend_Tab;
	
	void OnClick()
	{
		if(m_Friend_Tab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
		{
			//hub 사용 유무
			if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
			{
				//hubid 초기화가 안됐으면
				if(C2SHub2Manager.instance.IsGuest())
				{
					//창 내리기
					Ui_Link.instance.Destroy_Card();
					//스크롤 내리기
					Total_Scroll_Manager.instance.Destroy_Card();
					
					FriendManager.instance.SetFriendListClear();
					FriendManager.instance.ClearCheckFriendList();
					
					MailManager.instance.MailClear();
				
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_FRIEND_MODE);
					
					// Returning here skips the sound and the scroll build, so the guest never
					// reaches the invite list.
					return;
				}
			}
		}
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// The loading flag is cleared before the tab's scroll is shown.
		FriendManager.instance.m_bLoading = false;
		FriendManager.instance.ViewFriend_Scroll(m_Friend_Tab);
	}
}
