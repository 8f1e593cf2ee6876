/*
 * Asks the server for the latest app version and keeps the answer for other code to read.
 * CheckVerPacketSendMessage builds a request with the QA version and a market code, queues it as a
 * CHECK_VER message and clears the success flag. Later, ReceiveMessage parses the JSON reply. On
 * error code 0 it stores the latest version, CDN URL and force-update flag and sets the flag.
 * Callers poll GetReceiveSuccessFlag before reading the getters. One instance lives across scene
 * loads, found or created on the first read of instance.
 */
using UnityEngine;
using JsonFx.Json;
public class CheckVerPacket : MonoBehaviour {
	
	
	// Static singleton property
	private static CheckVerPacket s_Instance = null;
	/// <summary>
	/// Returns the component already in the scene if one is found. Otherwise it creates a new
	/// GameObject carrying one, so the first read may add an object to the scene.
	/// </summary>
	public static CheckVerPacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (CheckVerPacket)) as CheckVerPacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("CheckVerPacket");
				    s_Instance = obj.AddComponent(typeof (CheckVerPacket)) as CheckVerPacket;
				}
			}
			
	        return s_Instance;
	    }
	}
	
	void OnApplicationQuit()
	{
		// Clears the cached reference, so a later read of instance searches the scene or creates
		// anew.
		s_Instance = null;
	}
	
	
	private void    Awake()
	{
		// Keeps this object across scene loads so the stored version data survives. The defaults
		// set below are what the getters return before any successful reply.
		DontDestroyOnLoad(this);		
		m_bReceiveSuccessFlag = false;
		m_strAppVersion = "0.0.0";
		m_strCdnURL = "http://m.gamepublisher.example/game";
		
	}

	public void		CheckVerPacketSendMessage()
	{
		SendPacket sendPacket = new SendPacket();
		// 패킷 보낼때 데이터 설정
		sendPacket.iCommandTime = 0L;
		sendPacket.appVer = SettingManager.instance.m_szQAVersion;
		// m_iMarketIndex is 3, so this picks "AP" from m_szMarketName, the entry at the same
		// position as APPLE in MARKETNAME.
		sendPacket.market = m_szMarketName[m_iMarketIndex];
		
		// Stored so NoticePacket can send the same market code through GetMaket. Until this line
		// first runs, GetMaket returns null.
		m_strMarket = sendPacket.market;
		// With post use off, the request goes out as a JSON string. Otherwise the packet object
		// itself is handed to the post queue, with the same message type either way.
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.CHECK_VER , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.CHECK_VER , sendPacket );
		}
		
		// From here the flag reads false until ReceiveMessage gets a reply with error code 0.
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		// Only error code 0 updates the stored version, URL and update flag. Any other code keeps
		// the previous values and passes the code to ViewErrorCheck.
		if( receivePacket.iErrorCode == 0 )
		{
			m_strAppVersion = receivePacket.latestVer;			//ex : "0.0.0"
			m_strCdnURL = receivePacket.cdnUrl;

			m_bNeedUpdate = receivePacket.bForceAppUpdate;
			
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
	
	public string	GetNowAppVersion()
	{
		return m_strAppVersion;
	}
	
	public string	GetNewAppDownURL()
	{
		return m_strCdnURL;
	}
	
	public bool		GetNeedUpdateFlag()
	{
		return m_bNeedUpdate;
	}
	
	public string	GetMaket()
	{
		return m_strMarket;
	}
	
	//====================================================================================
	// Private Component 
	// DRATADEX Magnage -> SendPacket -> ReceivePacket
	//====================================================================================		
	class SendPacket
	{
		public long 	iCommandTime;
		public string 	appVer = string.Empty;
		public string 	market = string.Empty;
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public bool		bForceAppUpdate;
		public string 	szErrorMsg = string.Empty;
		
		public string	market = string.Empty;		//in app 을 위해서 추가 됨
		public string	latestVer = string.Empty;
		public string	cdnUrl = string.Empty;
		public string	latestResVer = string.Empty;
		
	}
	//====================================================================================
	
	bool 	m_bReceiveSuccessFlag;
	string	m_strAppVersion;			//업데이트 버전 정보 "0.0.0"
	
	string	m_strCdnURL;
	
	bool	m_bNeedUpdate;				//업데이트 필요 여부
	
	string	m_strMarket;				// in app 확인을 위해서 일단 존재
	
	/// <summary>
	/// Index into m_szMarketName. The array's order follows MARKETNAME, so index 0 to 6 gives the
	/// two-letter code for the enum value with that number.
	/// </summary>
	int		m_iMarketIndex = 3;
	
	
	public enum 	MARKETNAME
	{
		TSTORE = 0,		//T스토어
		OLLEHMARKET,	//올레 마켓
		OZSTORE,		//오즈 스토어 (와이브로)
		APPLE,			//APPLE
		GOOGLE,			//구글
		SAMSUNG,		//Samsung (갤럭시탭)
		ETC,			//같은 구글이라도 다른 것을 구분지을 필요가 있을 때 (원할때만)
	}
	
	/// <summary>
	/// Codes sent as the market field, one per MARKETNAME value, in enum order.
	/// </summary>
	string[]	m_szMarketName = new string[]
	{
		"TS",
		"OL",
		"OZ",
		"AP",
		"GO",
		"SA",
		"ET",
	};
	
	
}
