/*
 * Sends the player's choice on whether presents may be received. PresentOptionPacketSendMessage
 * stamps the command time, adds the flag and queues the request on the transport chosen by
 * GetPostUse. The reply carries only an error code: code 0 sets the success flag and nothing else,
 * any other code is shown through SysComManager. No local copy of the option is kept here, so
 * callers read GetReceiveSuccessFlag to know whether the server accepted it.
 */
using UnityEngine;
using JsonFx.Json;

public class PresentOptionPacket : MonoBehaviour 
{
	//------------------------PresentOption_SendPacket
	private class SendPacket
	{
		public long iCommandTime;

		public bool bAbleToReceivePresent;			//선물  수신 가능 여부
	}	
	//------------------------PresentOption_SendPacket
	
	//-----------------------PresentOption_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;
	}
	//-----------------------PresentOption_ReceivePacket

	private static PresentOptionPacket s_Instance = null;
	/// <summary>
	/// Finds or creates the PresentOptionPacket component and caches it.
	/// </summary>
	public static PresentOptionPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(PresentOptionPacket)) as PresentOptionPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("PresentOptionPacket"); s_Instance = go.AddComponent(typeof(PresentOptionPacket)) as PresentOptionPacket;}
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

	//-----------------------PresentOption_함수
	
	public void PresentOptionPacketSendMessage(bool bAbleToReceivePresent)
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		// The value is sent as given; this class does not remember it.
		SendMessage.bAbleToReceivePresent = bAbleToReceivePresent;
		
		// GetPostUse false serializes to JSON here; true hands the object to the post path.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.CHANGE_PRESENT_OPTION, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.CHANGE_PRESENT_OPTION, SendMessage );
		}
		
		// Cleared so an earlier success is not mistaken for the result of this request.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			// Success changes only the flag; any local display of the option must be updated by
			// the caller.
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------PresentOption_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
