/*
 * Sends a request to buy a sub quest by its static id and applies the quest state the server
 * returns. The packet carries the user's command time and always goes out as an interrupt message,
 * as JSON text or as an object depending on the post setting. On success the full quest list is
 * replaced. If no sub quests remain while the quest-buy screen is open, a new search is requested
 * and the scroll cards are rebuilt. In the normal game state the quest UI is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class BuySubQuestPacket : MonoBehaviour
{
	private static BuySubQuestPacket	s_Instance = null;
	public static BuySubQuestPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BuySubQuestPacket)) as BuySubQuestPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("BuySubQuestPacket");
					s_Instance = obj.AddComponent(typeof(BuySubQuestPacket)) as BuySubQuestPacket;
				}
			}
			return s_Instance;
		}
	}
	//==============================================================================

	//==============================================================================
	void			OnApplicationQuit()
	{
		s_Instance = null;
	}
	//==============================================================================
	void			Awake()
	{
		DontDestroyOnLoad(this);
	}
	//==============================================================================
	public void		BuySubQuestSendMessage(int iStaticQuestId)
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		send_packet.iStaticQuestId	= iStaticQuestId;

		// With the post setting off, the packet is serialized to JSON here; with it on, the packet
		// object is passed unchanged to the post queue.
		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg	= JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_SUB_QUEST, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_SUB_QUEST, send_packet);
		}
	}
	//==============================================================================
	public void		ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			List<QuestManager.QuestDto>	quest_info_list = receive_packet.quest_list;
			// The full quest list is replaced before the sub quest info is read below.
			QuestManager.instance.Setting_AllQuest(quest_info_list);

			List<QuestManager.QuestProductDto> subQuestInfo;
			subQuestInfo = QuestManager.instance.GetSubQuestInfo();

			// When the sub quest list is empty on the quest-buy screen, a search is sent with
			// bRefresh false. The cards are then destroyed and the scroll frame recreated at once,
			// without waiting for the search reply.
			if (subQuestInfo.Count == 0)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
				{
					SearchQuestPacket.instance.SearchQuestSendMessage(false);

					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
				}
			}

			// The game state is checked again independently of the branch above, so a purchase in
			// the normal state refreshes only the quest UI.
			if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
			{
				Game_Ui_Controller.instance.RefreshQuest();
			}
		}
		else
		{
			// A nonzero error code only shows the error; quests and UI are left untouched.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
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
		public List<QuestManager.QuestDto>	quest_list = new List<QuestManager.QuestDto>();
	}
	//==============================================================================
}
