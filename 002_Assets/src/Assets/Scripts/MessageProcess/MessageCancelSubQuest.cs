/*
 * Sends a request to cancel a sub quest and records whether the server accepted it.
 * m_bReceiveSuccessFlag is cleared when a request is queued. ReceiveMessage sets it to true on
 * error code 0 and false otherwise, so GetReceiveSuccessFlag reports the outcome of the latest
 * reply. On success the returned quest list replaces all quests, and the quest UI refreshes when
 * the game is in the normal state.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class CancelQuestPacket : MonoBehaviour
{
	/// <summary>
	/// Starts false by default because Awake does not set it, and remains false until a successful
	/// reply arrives.
	/// </summary>
	private bool	m_bReceiveSuccessFlag;

	private static CancelQuestPacket	s_Instance = null;
	public static CancelQuestPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CancelQuestPacket)) as CancelQuestPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("CancelQuestPacket");
					s_Instance = obj.AddComponent(typeof(CancelQuestPacket)) as CancelQuestPacket;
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
	public void	CancelQuestSendMessage(int iStaticQuestId)
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		send_packet.iStaticQuestId	= iStaticQuestId;

		// The post setting decides between queuing a JSON string and queuing the packet object;
		// both go out as a CANCEL_SUB_QUEST interrupt.
		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg	= JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CANCEL_SUB_QUEST, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CANCEL_SUB_QUEST, send_packet);
		}

		// The flag is cleared after queuing, so reading it before the reply arrives gives false
		// rather than the result of an earlier cancel.
		m_bReceiveSuccessFlag = false;
	}
	//==============================================================================
	public void	ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			// The flag is set before the quest list is applied, so it reflects only the server's
			// error code.
			m_bReceiveSuccessFlag = true;

			List<QuestManager.QuestDto> quest_info_list = receive_packet.quest_list;
			QuestManager.instance.Setting_AllQuest(quest_info_list);

			if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
			{
				Game_Ui_Controller.instance.RefreshQuest();
			}
		}
		else
		{
			// The error is shown first, then the flag is set to false; quests stay as they were.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// Field names are serialized as JSON keys, so they must match what the server expects.
		/// </summary>
		public long		iCommandTime	= 0;
		public int		iStaticQuestId	= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int			iErrorCode			= 0;
		public string		szErrorMsg			= string.Empty;
		public List<QuestManager.QuestDto> quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================
}
