/*
 * Looks up a user by nickname on the server and shows the result. SearchUserPacketSendMessage
 * queues the request on NetProcManager, as JSON or in post form. ReceiveMessage parses the reply.
 * A found user who is not yet a friend goes to FriendManager for display and storage. An existing
 * friend or a missing match gives a notice popup, and a nonzero error code goes to the generic
 * error view.
 */
using UnityEngine;
using JsonFx.Json;


public class SearchUserPacket : MonoBehaviour 
{
	private bool m_bReceiveSuccessFlag = false;

	private static SearchUserPacket	s_Instance	=	null;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		public string			szNickname					= null;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode					= 0;
		public string			szErrorMsg					= string.Empty;
		/// <summary>
		/// Starts as an empty instance, so a reply that lacks this field does not take the
		/// not-found branch below.
		/// </summary>
		public FriendManager.SearchUserDto searchUser	    = new FriendManager.SearchUserDto();
	}
	
	public static SearchUserPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SearchUserPacket)) as SearchUserPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("SearchUserPacket");
					s_Instance = container.AddComponent(typeof(SearchUserPacket)) as SearchUserPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	// Use this for initialization
	void Awake() 
	{
		DontDestroyOnLoad(this);
		
		m_bReceiveSuccessFlag		= false;
	}

	public void SearchUserPacketSendMessage(string strNickName)
	{
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		reqPacket.szNickname		= strNickName;
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_USER, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_USER, reqPacket );
		}
		
		m_bReceiveSuccessFlag   	= false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			if( receivePacket.searchUser != null )
			{
				// A user already on the friend list is not shown. Only non-friends reach
				// FriendManager, which first sets up the view and then stores the info.
				if( receivePacket.searchUser.bFriend == true )
				{
					Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FRIEND_HAVE_FRIEND, 0 ); 
				}
				else
				{
					FriendManager.instance.Set_Search_Friend_Info_View( receivePacket.searchUser );
					FriendManager.instance.SetSearchFriendInfo( receivePacket.searchUser );
				}
			}
			else
			{
				Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FRIEND_NOT_FIND, 0 ); 
			}
			// Set for every zero-code reply, including the not-found and already-friend cases.
			m_bReceiveSuccessFlag	= true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			m_bReceiveSuccessFlag	= false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
