/*
 * Requests the current notice for this language, app version and market, and shows it on the title
 * screen. The market code comes from CheckVerPacket.GetMaket, which returns null until the version
 * check send has run. On error code 0, a present notice is stored in SettingManager and
 * MainTitle_Controller.Notice is called. The Android back button state is set to NOTICEOPEN in
 * either case. Nonzero codes clear the flag and go to ViewErrorCheck.
 */
using UnityEngine;
using JsonFx.Json;
public class NoticePacket : MonoBehaviour {
	
	
	// Static singleton property
	private static NoticePacket s_Instance = null;
	public static NoticePacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (NoticePacket)) as NoticePacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("NoticePacket");
				    s_Instance = obj.AddComponent(typeof (NoticePacket)) as NoticePacket;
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

	public void		NoticePacketSendMessage( string strCountry )
	{
		SendPacket sendPacket = new SendPacket();
		// 패킷 보낼때 데이터 설정
		sendPacket.iCommandTime = 0L;
		sendPacket.language = ValrefenModuleManager.instance.CallC2SGetLanguage();
		sendPacket.appVer = SettingManager.instance.m_szQAVersion;
		// Reuses the market code chosen during the version check, so both requests report the same
		// market.
		sendPacket.market = CheckVerPacket.instance.GetMaket();
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    // Chosen by GetPostUse like the other requests: a JSON string here, the packet object
		    // in the post branch.
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.NOTICE , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.NOTICE , sendPacket );
		}
		
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;

			// The null check skips storing and showing when the reply has no notice. The flag and
			// back button state are still set.
			if( receivePacket.notice != null )
			{
				// The three strings are passed in date, title, message order, then the title
				// screen is told to show the notice.
				SettingManager.instance.Set_Notice( receivePacket.notice.szDate , receivePacket.notice.szTitle , receivePacket.notice.szMessage );
				MainTitle_Controller.instance.Notice();
			}
			
			// Set on every successful reply, even when no notice was shown.
			AndroidBackBtnManager.instance.SetAndroidBackState( AndroidBackBtnManager.ANDROIDBACKINDEX.NOTICEOPEN );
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
		public string	language = string.Empty;
		public string	appVer = string.Empty;
		public string	market = string.Empty;
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public string 	szErrorMsg = string.Empty;
		public NoticeDto notice = new NoticeDto();				//공지 정보가 없을 수 있음
	}
	
	//====================================================================================
	
	public class NoticeDto
	{
		public string szDate = string.Empty;
		
		public string szTitle = string.Empty;
		
		public string szMessage = string.Empty;
	}

	
	
	bool m_bReceiveSuccessFlag;
	
	
}
