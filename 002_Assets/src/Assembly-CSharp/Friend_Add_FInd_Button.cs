/*
 * Sends a user search for the typed name unless the friend list is full, then resets the input
 * label text.
 */
using UnityEngine;

public class Friend_Add_FInd_Button : MonoBehaviour {

	public UILabel m_User_Name;
	#region UNITY CALLBACKS


	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		if(FriendManager.instance.GetFriendList().Count-1 >= SettingManager.instance.m_iMaxFriendCnt) {
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_FULL,0);
		}else {
			SearchUserPacket.instance.SearchUserPacketSendMessage(m_User_Name.text);
		}
		// The reset runs on both branches, so the typed name is lost even when the search is
		// refused.
		m_User_Name.text = "HUB_ID";
	}


	#endregion
}
