/*
 * Fetches the full mailbox from the server and opens the post box on the present tab.
 * MailListPacketSendMessage queues a request with only the command time on the transport chosen by
 * GetPostUse and clears the success flag. On error code 0 ReceiveMessage stores the mail count and
 * list, sets flags, switches to the post frame, selects the present tab and builds the present
 * scroll; otherwise it shows the error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class MailListPacket : MonoBehaviour 
{
	//------------------------MailList_SendPacket
	private class SendPacket
	{
		public long iCommandTime;
	}	
	//------------------------MailList_SendPacket
	
	//-----------------------MailList_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;

		/// <summary>
		/// Every mail the server returned; its length also becomes the user's mail count.
		/// </summary>
		public List<MailManager.MailDto> mail_list = new List<MailManager.MailDto>();
	}
	//-----------------------MailList_ReceivePacket

	private static MailListPacket s_Instance = null;
	/// <summary>
	/// Reuses a MailListPacket already in the scene or creates one on a new GameObject, and caches
	/// it.
	/// </summary>
	public static MailListPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(MailListPacket)) as MailListPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("MailListPacket"); s_Instance = go.AddComponent(typeof(MailListPacket)) as MailListPacket;}
				}
			return s_Instance;
		}
	}
	void OnApplicationQuit () {s_Instance = null;}

	bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Set false on a successful reply.
	/// </summary>
	bool m_bReadingFriendListFlag;

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	//-----------------------MailList_함수
	
	public void MailListPacketSendMessage()
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		
		// JSON string when GetPostUse is false, packet object on the post path when true.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.MAIL_LIST, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.MAIL_LIST, SendMessage );
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			// The count is taken from the list length, so the stored count and MailManager's list
			// agree after each successful fetch.
			UserManager.instance.SetUserMailCount(ReceiveMessage.mail_list.Count);
			MailManager.instance.SetMailList(ReceiveMessage.mail_list);
			m_bReceiveSuccessFlag = true;
			m_bReadingFriendListFlag = false;
			FriendManager.instance.m_bLoading = true;

			//우편함 화면 전환
			MailManager.instance.SetPostFrame();
			MailManager.instance.SetPostTab(MailManager.POST_TAB.POST_PRESENT);
			Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
		}
		else
		{
			// On error no mail data or screen changes; only the error is shown and the flag stays
			// false.
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------MailList_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
