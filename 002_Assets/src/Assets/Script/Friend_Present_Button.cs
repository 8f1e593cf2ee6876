/*
 * On click, sends a present mail to the stored friend, but only after Set_Present_Send_Flag(true);
 * the flag starts false.
 */
using UnityEngine;

public class Friend_Present_Button : MonoBehaviour
{
	private bool m_Present_Send_Flag = false;
	private FriendManager.FriendDto m_Friend_Info;
		
	void OnClick()
	{
		if(m_Present_Send_Flag == true)
		{
			// The mail text is the localized present string in the language active at click time.
			SendMailPacket.instance.SendMailPacketSendMessage(m_Friend_Info.iUserId, LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FRIEND_PRESENT_GET));
		}
	}
	
	public void SetFriendInfo(FriendManager.FriendDto FriendInfo)
	{
		m_Friend_Info = FriendInfo;
	}
	
	public void Set_Present_Send_Flag(bool flag) 
	{
		m_Present_Send_Flag = flag;		
	}
	
	public bool Get_Present_Send_Flag()
	{
		return ( m_Present_Send_Flag);
	}	
}
