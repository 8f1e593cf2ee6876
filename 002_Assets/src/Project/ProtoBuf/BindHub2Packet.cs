/*
 * Asks the server to bind the account to the C2SHub2 identifiers and reports success through a
 * flag. The request carries the command time and the guest UID, DID and candidate UID read from
 * C2SHub2Manager. It also carries the caller's choice of whether the guest UID is appointed, and
 * whether the hub production server is in use. The reply holds only an error code: 0 sets the
 * flag, and anything else clears it and goes to ViewErrorCheck.
 */
using UnityEngine;
using JsonFx.Json;
public class BindHub2Packet : MonoBehaviour {
	
	
	// Static singleton property
	private static BindHub2Packet s_Instance = null;
	public static BindHub2Packet instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (BindHub2Packet)) as BindHub2Packet;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("BindHub2Packet");
				    s_Instance = obj.AddComponent(typeof (BindHub2Packet)) as BindHub2Packet;
				}
			}
			
	        return s_Instance;
	    }
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	
	private void    Awake()
	{
		DontDestroyOnLoad(this);		
		m_bReceiveSuccessFlag = false;
		
	}

	public void		BindHub2PacketSendMessage( bool bSelectBindGuestUID )
	{
		SendPacket sendPacket = new SendPacket();
		// 패킷 보낼때 데이터 설정
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		// The three hub IDs are longs copied from C2SHub2Manager at this moment, so later changes
		// there do not alter the queued packet.
		sendPacket.hub_guestuid = C2SHub2Manager.instance.GetGuestUID();
		sendPacket.hub_did = C2SHub2Manager.instance.GetDID();
		sendPacket.hub_candidateuid = C2SHub2Manager.instance.GetCandidateUid ();
		// The caller's argument decides this, so the field's default of true in SendPacket is
		// always overwritten.
		sendPacket.bAppointGuestUid = bSelectBindGuestUID;
		// The production flag is always the inverse of USE_TEST_SERVER: true there sends false
		// here, and false there sends true.
		if( C2SHub2Plugin.C2SHub.USE_TEST_SERVER)
		{
			sendPacket.bConnectToHubProductionServer = false;
		}
		else
		{
			sendPacket.bConnectToHubProductionServer = true;
		}
			
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.BIND_HUB2 , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.BIND_HUB2 , sendPacket );
		}
		
		// Reads false from here until a reply with error code 0 arrives.
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck( receivePacket.iErrorCode );
		}		
	}
	   
	public bool		GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	
	public void		SetReceiveSuccessFlag( bool bFlag )
	{
		m_bReceiveSuccessFlag = bFlag;
	}
	
	//====================================================================================
	// Private Component 
	// DRATADEX Magnage -> SendPacket -> ReceivePacket
	//====================================================================================		
	class SendPacket
	{
		public long 	iCommandTime;
		public long		hub_guestuid;
		public long		hub_did;
		public long		hub_candidateuid;
		public bool 	bAppointGuestUid = true;
		public bool 	bConnectToHubProductionServer = true;
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public string 	szErrorMsg = string.Empty;
		
	}
	//====================================================================================
	
	bool m_bReceiveSuccessFlag;
	
	
}
