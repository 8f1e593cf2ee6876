/*
 * Asks the server for the player's mail count and stores the answer in UserManager. The singleton
 * getter finds or creates the component, MailCountPacketSendMessage queues a request that holds
 * only the command time on the transport chosen by GetPostUse, and ReceiveMessage parses the JSON
 * reply. On error code 0 the count is saved and the success flag set; otherwise the error is shown
 * and the flag stays false.
 */
using UnityEngine;
using JsonFx.Json;

public class MailCountPacket : MonoBehaviour 
{
	//------------------------MailCount_SendPacket
	private class SendPacket
	{
		public long iCommandTime;
	}	
	//------------------------MailCount_SendPacket
	
	//-----------------------MailCount_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;
		
		/// <summary>
		/// Count reported by the server; used only when iErrorCode is 0.
		/// </summary>
		public int		iMailCount;
	}
	//-----------------------MailCount_ReceivePacket

	private static MailCountPacket s_Instance = null;
	/// <summary>
	/// Finds an existing MailCountPacket in the scene or creates one on a new GameObject, then
	/// caches it.
	/// </summary>
	public static MailCountPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(MailCountPacket)) as MailCountPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("MailCountPacket"); s_Instance = go.AddComponent(typeof(MailCountPacket)) as MailCountPacket;}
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

	//-----------------------MailCount_함수
	
	public void MailCountPacketSendMessage()
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		
		// GetPostUse false serializes to a JSON string here; true passes the object to the post
		// path.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.MAIL_COUNT, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.MAIL_COUNT, SendMessage );
		}
		
		// Reset so callers polling GetReceiveSuccessFlag wait for this request's reply.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			// The count is stored before the flag is raised, so a caller that sees true can read
			// the new value.
			UserManager.instance.SetUserMailCount(ReceiveMessage.iMailCount);
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------MailCount_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
