/*
 * Sends a BIND_FACEBOOK request carrying only the command time and records the outcome in a
 * success flag. ReceiveMessage treats error codes 0 and 1003 alike as success. Any other code
 * clears the flag and is reported through ViewErrorCheck. The instance persists across scene loads
 * and is created on first access if none is in the scene.
 */
using UnityEngine;
using JsonFx.Json;
public class BindFBPacket : MonoBehaviour {
	
	
	// Static singleton property
	private static BindFBPacket s_Instance = null;
	public static BindFBPacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (BindFBPacket)) as BindFBPacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("BindFBPacket");
				    s_Instance = obj.AddComponent(typeof (BindFBPacket)) as BindFBPacket;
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

	public void		BindFBPacketSendMessage()
	{
		SendPacket sendPacket = new SendPacket();
		// 패킷 보낼때 데이터 설정
		sendPacket.iCommandTime = 0L;
		
		// Sent as a JSON string or as the post object depending on GetPostUse, with the same
		// message type either way.
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.BIND_FACEBOOK , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.BIND_FACEBOOK , sendPacket );
		}
		
		// The flag stays false from here until a reply with code 0 or 1003 arrives.
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
		}
		else if( receivePacket.iErrorCode == 1003 )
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
