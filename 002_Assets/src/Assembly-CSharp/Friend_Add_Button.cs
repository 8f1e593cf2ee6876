/*
 * Sends a friend request for one searched user on click, unless the friend list is already at the
 * configured maximum, which shows a full notice instead.
 */
using UnityEngine;

public class Friend_Add_Button : MonoBehaviour {
	private FriendManager.SearchUserDto FriendInfo;
	#region UNITY CALLBACKS


	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// One list entry is left out of the count, e.g. max 50 with 51 entries shows the notice.
		if(FriendManager.instance.GetFriendList().Count-1 >= SettingManager.instance.m_iMaxFriendCnt) {
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_FULL,0);
		}else {
			RequestFriendPacket.instance.RequestFriendPacketSendMessage(FriendInfo.iUserId);
		}
	}


	#endregion
	
	public void SetFriendInfo(FriendManager.SearchUserDto info) {
		FriendInfo = info;
	}
}
