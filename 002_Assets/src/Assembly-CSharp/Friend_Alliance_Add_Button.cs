/*
 * Accepts a pending friend request on click: it closes the popup card, resets the popup style and
 * sends a mail function packet. The packet accepts the mail whose id was stored through
 * SetFriendUserID.
 */
using UnityEngine;
using System.Collections.Generic;
public class Friend_Alliance_Add_Button : MonoBehaviour {
	private FriendManager.Friend_Detail_Info m_UserInfo;
	#region UNITY CALLBACKS
	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);

		// The packet takes a list; here it holds only this one mail.
		List<MailManager.MailFunction> Mail_Func = new List<MailManager.MailFunction>();
		MailManager.MailFunction Mail_Func_Data = new MailManager.MailFunction();

		Mail_Func_Data.iMailFunctionType = 1;	// 1이면 수락
		Mail_Func_Data.iMailId = m_UserInfo.lMailID;

		Mail_Func.Add(Mail_Func_Data);
		MailFucPacket.instance.MailFucPacketSendMessage(Mail_Func,MailFucPacket.MAIL_FUNC_TYPE.FRIEND_ACCEPT,false,0);
	}
	#endregion
	public void SetFriendUserID(FriendManager.Friend_Detail_Info UserInfo) {
		m_UserInfo = UserInfo;
	}
}
