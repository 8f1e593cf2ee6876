/*
 * Sends an ALIVE message and records whether the server answered with error code 0. Unlike the
 * other packets here, it queues through NetProcManager's state check methods rather than the
 * interrupt ones. The send clears the success flag, ReceiveMessage sets it from the reply, and
 * callers read or reset it through the getter and setter. A failed reply shows no error.
 */
using UnityEngine;
using JsonFx.Json;
public class AlivePacket : MonoBehaviour {
	
	// Static singleton property
	private static AlivePacket s_Instance = null;
	public static AlivePacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (AlivePacket)) as AlivePacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("AlivePacket");
				    s_Instance = obj.AddComponent(typeof (AlivePacket)) as AlivePacket;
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

	public void		AlivePacketSendMessage()
	{
		SendPacket sendPacket = new SendPacket();
		// 패킷 보낼때 데이터 설정
		sendPacket.iCommandTime = 0L;
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    // Goes to the state check queue in place of the interrupt queue used by the other
		    // request types.
		    NetProcManager.instance.addStateCheckPacket( NetProcManager.NetMessageType.ALIVE , jsonString );
		}
		else 
		{
			NetProcManager.instance.addStateCheckPostPacket( NetProcManager.NetMessageType.ALIVE , sendPacket );
		}
		
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		// A nonzero code only leaves the flag false. No error view is opened.
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			m_bReceiveSuccessFlag = false;
		}		
	}
	   
	public bool		GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	
	/// <summary>
	/// Lets a caller clear or force the flag, for example to reset it before polling for the next
	/// reply.
	/// </summary>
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
