/*
 * Claims every present mail at once: it builds one READ entry with type 0 for each mail in the
 * present list and sends them all in a single request; an empty list sends nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_All_Read_Button : MonoBehaviour
{
	void OnClick()
	{
		List<MailManager.MailFunction> Mail_Func_List = new List<MailManager.MailFunction>();
		
		List<MailManager.MailDto> Mail_ = MailManager.instance.GetPresentMailList();
		if( Mail_.Count > 0 )
		{
			for(int i = 0; i < Mail_.Count; i ++)
			{
				MailManager.MailFunction Mail_Func = new MailManager.MailFunction();
				Mail_Func.iMailFunctionType = 0;
				Mail_Func.iMailId = Mail_[i].iMailId;
				Mail_Func_List.Add(Mail_Func);
			}
			MailFucPacket.instance.MailFucPacketSendMessage(Mail_Func_List, MailFucPacket.MAIL_FUNC_TYPE.READ, true , 0);
		}
	}
}
