/*
 * Requests the full quest list from the server and stores it. Sending stamps the user's command
 * time, queues a QUESTS_INFO interrupt as JSON text or as an object depending on the post setting,
 * and clears the success flag. ReceiveMessage sets the flag to true and passes the list to
 * Setting_AllQuest on error code 0. Otherwise it shows the error and sets the flag to false. No UI
 * is refreshed here.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class QuestsInfoPacket : MonoBehaviour
{
	/// <summary>
	/// Not set in Awake, so it is false by default until a send or reply changes it.
	/// </summary>
	private bool	m_bReceiveSuccessFlag;

	private static QuestsInfoPacket	s_Instance = null;
	public static QuestsInfoPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(QuestsInfoPacket)) as QuestsInfoPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("QuestsInfoPacket");
					s_Instance = obj.AddComponent(typeof(QuestsInfoPacket)) as QuestsInfoPacket;
				}
			}
			return s_Instance;
		}
	}
	//==============================================================================

	//==============================================================================
	void	OnApplicationQuit()
	{
		s_Instance = null;
	}
	//==============================================================================
	void	Awake()
	{
		DontDestroyOnLoad(this);
	}
	//==============================================================================
	public bool	GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	//==============================================================================
	public void	QuestsInfoSendMessage()
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();

		// The post setting decides whether a serialized string or the packet object goes to the
		// interrupt queue.
		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg	= JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.QUESTS_INFO, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.QUESTS_INFO, send_packet);
		}

		// The flag is cleared after queuing, so polling it before the reply gives false rather
		// than an earlier result.
		m_bReceiveSuccessFlag = false;
	}
	//==============================================================================
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			// The flag is set before the quest list is applied.
			m_bReceiveSuccessFlag = true;

			List<QuestManager.QuestDto> quest_info_list	= receive_packet.quest_list;
			QuestManager.instance.Setting_AllQuest(quest_info_list);
		 }
		else
		{
			// On failure the stored quests are left as they were, and only the error display and
			// the flag change.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// The only payload is the command time.
		/// </summary>
		public long			iCommandTime		= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int			iErrorCode			= 0;
		public string		szErrorMsg			= string.Empty;
		public List<QuestManager.QuestDto>	quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================

}
