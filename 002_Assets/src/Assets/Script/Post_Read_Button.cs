/*
 * Runs one mail function on one mail. Callers set the mail and the function type first; a click
 * then plays the sound and sends a request with a single entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_Read_Button : MonoBehaviour
{
	private MailFucPacket.MAIL_FUNC_TYPE m_Mail_Func_Type;
	private MailManager.MailDto m_MailInfo;
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
	                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		List<MailManager.MailFunction> Mail_Func_List = new List<MailManager.MailFunction>();
		MailManager.MailFunction Mail_Func = new MailManager.MailFunction();
		// The enum value is also the entry's numeric function type, so the entry and the request
		// carry the same type; the third argument is false here, while both present buttons pass
		// true.
		Mail_Func.iMailFunctionType = (int)m_Mail_Func_Type;
		Mail_Func.iMailId = m_MailInfo.iMailId;
		Mail_Func_List.Add(Mail_Func);
		MailFucPacket.instance.MailFucPacketSendMessage(Mail_Func_List, m_Mail_Func_Type, false , 0);
	}
	
	public void MailInfoSetting(MailManager.MailDto Mail_info)
	{
		m_MailInfo = Mail_info;
	}
	
	public void Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE mail_type)
	{
		m_Mail_Func_Type = mail_type;
	}
}
