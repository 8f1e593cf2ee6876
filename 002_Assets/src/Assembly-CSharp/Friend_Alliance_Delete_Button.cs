/*
 * Starts removing a friend from the alliance: it closes the card, gives the user id and the delete
 * style to the popup controller, and passes false to the friend manager's add/delete setter.
 */
using UnityEngine;

public class Friend_Alliance_Delete_Button : MonoBehaviour {
	private FriendManager.Friend_Detail_Info m_UserInfo;
	#region UNITY CALLBACKS


	void OnClick() {
		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.SetlongStaticNumber(m_UserInfo.iUserId);
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_DELETE);
		FriendManager.instance.Set_Friend_Alliance_Add_Delete(m_UserInfo,false);
	}


	#endregion
	
	public void SetFriendUserID(FriendManager.Friend_Detail_Info UserInfo) {
		m_UserInfo = UserInfo;
	}
}
