/*
 * Sends a request to start a quest of a given category and applies the quest list the server
 * returns. The QUESTTYPE value is sent as its integer category next to the quest's static id and
 * the user's command time. It always goes out as a START_QUEST interrupt, as JSON text or as an
 * object depending on the post setting. On error code 0 the quest list is replaced, the tutorial
 * refreshes if tutorial mode is on, and the quest UI refreshes in the normal state.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class StartQuest : MonoBehaviour
{
	private static StartQuest	s_Instance = null;
	public static StartQuest	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(StartQuest)) as StartQuest;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("StartQuest");
					s_Instance = obj.AddComponent(typeof(StartQuest)) as StartQuest;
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
	public void StartQuestSendMessage(QUESTTYPE eQuestType, int iStaticQuestId)
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		// The enum is cast to its integer value, for example QUEST_TYPE_LEVEL is sent as 2.
		send_packet.iQuestCategory	= (int)eQuestType;
		send_packet.iStaticQuestId	= iStaticQuestId;

		// The post setting decides whether a serialized string or the packet object goes to the
		// interrupt queue.
		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg = JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.START_QUEST, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.START_QUEST, send_packet);
		}
	}
	//==============================================================================
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			List<QuestManager.QuestDto> quest_info_list = receive_packet.quest_list;
			// The quest list is replaced before the tutorial and UI refreshes, so both read the
			// new state.
			QuestManager.instance.Setting_AllQuest(quest_info_list);

			if(Tutorial.instance.Tutorial_Mode_Flag() == true)
			{
				Tutorial.instance.RefreshTutorialMode();
			}

			if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
			{
				Game_Ui_Controller.instance.RefreshQuest();
			}
		}
		else
		{
			// On failure only the error is shown; quests and UI are left untouched.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// Field names are serialized as JSON keys, so they must match what the server expects.
		/// </summary>
		public long		iCommandTime			= 0;
		public int		iQuestCategory			= 0;
		public int		iStaticQuestId			= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int				iErrorCode			= 0;
		public string			szErrorMsg			= string.Empty;
		public List<QuestManager.QuestDto>	quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================
	public enum QUESTTYPE
	{
		/// <summary>
		/// Later members count up from 0, so SUB is 1 and LEVEL is 2. Reordering or inserting
		/// members changes the category numbers sent to the server.
		/// </summary>
		QUEST_TYPE_MAIN = 0,
		QUEST_TYPE_SUB,
		QUEST_TYPE_LEVEL
	};
	//==============================================================================
}
