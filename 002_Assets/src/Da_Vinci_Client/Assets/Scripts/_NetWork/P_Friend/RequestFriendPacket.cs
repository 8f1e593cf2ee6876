/*
 * Sends a friend request for one user id to the server and applies the server's answer to the UI.
 * RequestFriendPacketSendMessage remembers the target id and queues the request on NetProcManager.
 * ReceiveMessage later parses the JSON reply. Depending on the error code and on whether a battle
 * is running, it sends the result to the battle result screen, a notice popup or the generic error
 * view. The singleton is found in the scene or created on first access and kept across scene
 * loads, and GetReceiveSuccessFlag reports the outcome of the last reply.
 */
using UnityEngine;
using JsonFx.Json;


public class RequestFriendPacket : MonoBehaviour 
{
	private bool m_bReceiveSuccessFlag = false;

	private static RequestFriendPacket	s_Instance	=	null;
	
	/// <summary>
	/// Target of the pending request. The reply carries only an error code and message, so
	/// ReceiveMessage reads the id from here. A second send before the reply overwrites it.
	/// </summary>
	long m_lRequestFriendUserId;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		public long				iRequestFriendUserId		= 0;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode					= 0;
		public string			szErrorMsg					= string.Empty;
	}
	
	/// <summary>
	/// Returns the component already in the scene if there is one, otherwise creates a GameObject
	/// with a new one. Awake then keeps it across scene loads.
	/// </summary>
	public static RequestFriendPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (RequestFriendPacket)) as RequestFriendPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("RequestFriendPacket");
					s_Instance = container.AddComponent(typeof(RequestFriendPacket)) as RequestFriendPacket;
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

	public void RequestFriendPacketSendMessage(long lRequestFriendUserId)
	{
		m_lRequestFriendUserId	= lRequestFriendUserId;
		
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		reqPacket.iRequestFriendUserId = lRequestFriendUserId;
		
		// With post mode off the request is serialized to a JSON string first; otherwise the
		// request object itself is handed to NetProcManager.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REQUEST_FRIEND, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REQUEST_FRIEND, reqPacket );
		}
		
		// Cleared after queueing, so GetReceiveSuccessFlag reports false until a successful reply
		// arrives.
		m_bReceiveSuccessFlag   	= false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag	= true;
			// Inside a battle the result goes to WinLose_Controller, except in arena battles,
			// where nothing is shown on success.
			if( GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME_BATTLE )
			{
				if( BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
				{
					WinLose_Controller.instance.Set_Join_Success( 0, string.Empty );
				}
			}
			else
			{
				Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD, m_lRequestFriendUserId );
				// Only on the find-friend tab of the friend view is the requested user removed
				// from the recommendations and the card list rebuilt from the friend find frame.
				if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND &&
					FriendManager.instance.GetFriendTab() == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND )
				{
					FriendManager.instance.DeleteRecomFriend( m_lRequestFriendUserId );
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Create_Recom_Friend_Scroll_Frame( FriendManager.instance.GetFriendFindFrame() );
				}
			}
			
			//HUB에 친구신청 전송
			if( SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON )
			{
				C2SHub2Manager.instance.RequestHubFriend( m_lRequestFriendUserId );
			}
		}
		else
		{
			// Codes 12800 and 12801 get their own popups outside battle and reach
			// WinLose_Controller in any battle type, arena included. Other codes skip arena
			// battles and use ViewErrorCheck outside battle.
			if( receivePacket.iErrorCode == 12800 )
			{
				if(GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME_BATTLE)
				{
					WinLose_Controller.instance.Set_Join_Success( receivePacket.iErrorCode, receivePacket.szErrorMsg );
				}
				else
				{
					Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD_USER_OVER, 0 ); 
				}
			}
			else if( receivePacket.iErrorCode == 12801 )
			{
				if(GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME_BATTLE)
				{
					WinLose_Controller.instance.Set_Join_Success( receivePacket.iErrorCode, receivePacket.szErrorMsg );
				}
				else
				{
					Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD_OTHER_OVER, 0 ); 
				}
			}
			else if( GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME_BATTLE )
			{
				if( BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
				{
					WinLose_Controller.instance.Set_Join_Success( receivePacket.iErrorCode, receivePacket.szErrorMsg );
				}
			}
			else
			{
				SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			}
			
			m_bReceiveSuccessFlag	= false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
