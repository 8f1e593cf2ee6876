/*
 * Asks the server to remove a friend and, on success, removes that friend locally and refreshes
 * the open view. RemoveFriendPacketSendMessage sends the friend's UID with the command time and
 * also stores the UID, since the reply carries only an error code. ReceiveMessage uses the stored
 * UID: it deletes the friend from FriendManager, then rebuilds the alliance scroll or updates the
 * friend list depending on the current game state.
 */
using UnityEngine;
using JsonFx.Json;

public class RemoveFriendPacket : MonoBehaviour 
{
	//------------------------RemoveFriend_SendPacket
	private class SendPacket
	{
		public long iCommandTime;

		/// <summary>
		/// UID of the friend to remove; the same value is kept in Remove_Friend_User_ID for the
		/// reply.
		/// </summary>
		public long iFriendUserId;							//친구 UID
	}	
	//------------------------RemoveFriend_SendPacket
	
	//-----------------------RemoveFriend_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;
	}
	//-----------------------RemoveFriend_ReceivePacket

	private static RemoveFriendPacket s_Instance = null;
	/// <summary>
	/// Finds or creates the RemoveFriendPacket component and caches it in s_Instance.
	/// </summary>
	public static RemoveFriendPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(RemoveFriendPacket)) as RemoveFriendPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("RemoveFriendPacket"); s_Instance = go.AddComponent(typeof(RemoveFriendPacket)) as RemoveFriendPacket;}
				}
			return s_Instance;
		}
	}
	void OnApplicationQuit () {s_Instance = null;}

	bool m_bReceiveSuccessFlag;
	/// <summary>
	/// UID from the last send; a second send before the reply overwrites it, and the reply then
	/// acts on the newer UID.
	/// </summary>
	long Remove_Friend_User_ID;

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	//-----------------------RemoveFriend_함수
	
	public void RemoveFriendPacketSendMessage(long iFriendUserId)
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		SendMessage.iFriendUserId = iFriendUserId;
		Remove_Friend_User_ID = iFriendUserId;

		// GetPostUse false serializes to JSON here; true passes the packet object to the post
		// path.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.REMOVE_FRIEND, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.REMOVE_FRIEND, SendMessage );
		}
		
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;

			// Data is removed first, so the view refresh below reads the updated friend list.
			FriendManager.instance.RemoveFriend(Remove_Friend_User_ID);
			
			//동맹창이면 동맹리스트 스크롤 다시 만들기
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ALLIANCE)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Friend_Alliance_Scroll_Frame();
			}
			//친구창이면 친구 리스트 다시 뷰
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND)
			{
				Ui_Link.instance.m_Game_Friend_Scroll_Grid.GetComponent<Friend_Scroll_Grid>().ReView(Remove_Friend_User_ID);
				FriendManager.instance.ViewFriend_Count();
			}
		}
		else
		{
			// On error the friend stays in FriendManager and no view is touched.
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------RemoveFriend_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
