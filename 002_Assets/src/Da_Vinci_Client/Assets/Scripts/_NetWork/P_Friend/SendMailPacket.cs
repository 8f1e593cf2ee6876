/*
 * Sends a message to another user and handles the server's answer. SendMailPacketSendMessage
 * remembers the recipient and queues the request. On a zero error code, ReceiveMessage shows a
 * success popup and updates the returned friend's present timing in FriendManager. It refreshes
 * the friend grid when the friend view is open, then asks ServerPushPacket to push to the
 * recipient. Any other code goes to the generic error view.
 */
using UnityEngine;
using JsonFx.Json;


public class SendMailPacket : MonoBehaviour 
{
	private bool m_bReceiveSuccessFlag = false;
	
	 public enum PRESENT_TYPE
    {
        PRESENT_GEM = 0,
        PRESENT_ENERGY,
        PRESENT_OWN_GEM_1,
        PRESENT_OWN_GEM_10,
    }

	private static SendMailPacket	s_Instance	=	null;
	/// <summary>
	/// Recipient of the last send. It is kept because the reply does not echo it and the push after
	/// success needs it.
	/// </summary>
	private long m_SendUserID;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		public long				iToUserId					= 0;
		public string			szMessage					= null;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode						= 0;
		/// <summary>
		/// Friend record returned with the reply; it feeds both FriendManager and the on-screen
		/// grid.
		/// </summary>
		public FriendManager.FriendDto friend					= new FriendManager.FriendDto();
		public string			szErrorMsg						= string.Empty;
	}
	
	public static SendMailPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SendMailPacket)) as SendMailPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("SendMailPacket");
					s_Instance = container.AddComponent(typeof(SendMailPacket)) as SendMailPacket;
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

	public void SendMailPacketSendMessage(long iToUserId, string szMessage)
	{
		m_SendUserID = iToUserId;
		
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		reqPacket.iToUserId		= iToUserId;
		reqPacket.szMessage		= szMessage;
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEND_MAIL, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEND_MAIL, reqPacket );
		}
		
		m_bReceiveSuccessFlag   	= false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag	= true;
			
			Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.FIREND_PRESENT_SEND_SUCCESS, 0 );
			
			FriendManager.instance.SetPresentTimeSetting( receivePacket.friend );
			if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND )
			{
				// The grid is only touched while the friend view is shown; in other states
				// FriendManager alone holds the updated timing.
				Ui_Link.instance.m_Game_Friend_Scroll_Grid.GetComponent<Friend_Scroll_Grid>().SetFriendPersent( receivePacket.friend );
			}
			
			// Runs only after a successful reply, using the recipient stored at send time.
			ServerPushPacket.instance.ServerPushSendPacket(20000, m_SendUserID);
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
