/*
 * Requests a list of recommended users and shows them in the friend-find popup.
 * RecomFriendPacketSendMessage sends only the command time over the transport chosen by GetPostUse
 * and clears the success flag. ReceiveMessage parses the JSON reply; on error code 0 it hands the
 * user list to FriendManager and then opens the popup, otherwise it shows the error and leaves the
 * previous list in place.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class RecomFriendPacket : MonoBehaviour 
{
	//------------------------RecomFriend_SendPacket
	private class SendPacket
	{
		public long iCommandTime;
	}	
	//------------------------RecomFriend_SendPacket
	
	//-----------------------RecomFriend_ReceivePacket

	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;

		/// <summary>
		/// Recommended users from the server; replaces FriendManager's recommendation list on
		/// success.
		/// </summary>
		public List<FriendManager.SearchUserDto> searchUser_list = new List<FriendManager.SearchUserDto>();
	}
	//-----------------------RecomFriend_ReceivePacket

	private static RecomFriendPacket s_Instance = null;
	/// <summary>
	/// Looks up a RecomFriendPacket in the scene, creating one on a new GameObject if none exists,
	/// and caches it.
	/// </summary>
	public static RecomFriendPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(RecomFriendPacket)) as RecomFriendPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("RecomFriendPacket"); s_Instance = go.AddComponent(typeof(RecomFriendPacket)) as RecomFriendPacket;}
				}
			return s_Instance;
		}
	}
	void OnApplicationQuit () {s_Instance = null;}

	bool m_bReceiveSuccessFlag;

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	//-----------------------RecomFriend_함수
	
	public void RecomFriendPacketSendMessage()
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();

		// Same transport split as the other packets: JSON string when GetPostUse is false, the
		// object when true.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.RECOMMEND_SEARCH_USER, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.RECOMMEND_SEARCH_USER, SendMessage );
		}

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;

			foreach(var searchUser in  ReceiveMessage.searchUser_list)
			{
			}

			//친구 추천 리스트 갱신
			FriendManager.instance.SetRecomFriendList(ReceiveMessage.searchUser_list);
			//추천 친구 팝업 뷰
			FriendManager.instance.Set_Friend_Find_Popup();
		}
		else
		{
			// Failure leaves the recommendation list as it was and opens no popup.
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------RecomFriend_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
