/*
 * Destroys the card views, removes one mail by id from the mail manager, and rebuilds the post
 * scroll so the list is drawn again without that mail.
 */
using UnityEngine;

public class Friend_Battle_Delete_Button : MonoBehaviour {
	private MailFucPacket.MAIL_FUNC_TYPE m_Mail_Func_Type;
	/// <summary>
	/// Set through MailInfoSetting; only its iMailId is read on click.
	/// </summary>
	private MailManager.MailDto m_MailInfo;
	public Friend_Battle_Delete_Button() {
	}
	
	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		MailManager.instance.DeleteMailList(m_MailInfo.iMailId);
		Game_Ui_Controller.instance.Reset_Post_Scroll();
		Total_Scroll_Manager.instance.Create_Post_Scroll_Frame();

	}
	public void MailInfoSetting(MailManager.MailDto mail_info) {
		m_MailInfo = mail_info;
	}
	public void Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE mail_type) {
		m_Mail_Func_Type = mail_type;
	}
}
