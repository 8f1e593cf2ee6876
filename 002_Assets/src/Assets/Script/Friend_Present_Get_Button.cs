/*
 * Claims one present mail: on click it wraps the stored mail's ID in a one-entry list with
 * function type 0 and sends a READ request with the true flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_Present_Get_Button : MonoBehaviour
{
	private MailManager.MailDto m_MailInfo;
	
	void OnClick()
	{
		List<MailManager.MailFunction> Mail_Func_List = new List<MailManager.MailFunction>();
		MailManager.MailFunction Mail_Func = new MailManager.MailFunction();
		Mail_Func.iMailFunctionType = 0;
		Mail_Func.iMailId = m_MailInfo.iMailId;
		Mail_Func_List.Add(Mail_Func);
		MailFucPacket.instance.MailFucPacketSendMessage(Mail_Func_List, MailFucPacket.MAIL_FUNC_TYPE.READ, true , 0);
		
	}
	
	public void SetMailInfo(MailManager.MailDto Mail_info)
	{
		m_MailInfo = Mail_info;
	}

}
