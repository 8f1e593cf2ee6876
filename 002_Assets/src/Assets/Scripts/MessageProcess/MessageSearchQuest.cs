/*
 * Requests the list of sub quest offers and stores it. The bRefresh argument goes to the server
 * inside the packet. The separate m_bRefresh field is set only through RefreshMode and decides
 * whether a successful reply rebuilds the quest scroll cards on the quest-buy screen. A send
 * clears the success flag; the reply sets it from the error code and passes the offers to
 * Sub_Quest_Setting.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class SearchQuestPacket : MonoBehaviour
{
	private bool	m_bReceiveSuccessFlag;
	/// <summary>
	/// Defaults to false and is changed only by RefreshMode; SearchQuestSendMessage never touches
	/// it.
	/// </summary>
	private bool	m_bRefresh;

	private static SearchQuestPacket	s_Instance = null;
	public static SearchQuestPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SearchQuestPacket)) as SearchQuestPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("SearchQuestPacket");
					s_Instance = obj.AddComponent(typeof(SearchQuestPacket)) as SearchQuestPacket;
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
		m_bReceiveSuccessFlag = false;
	}
	//==============================================================================
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	//==============================================================================
	public void		SearchQuestSendMessage(bool bRefresh)
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		// This value only travels to the server; it does not affect the local refresh decision in
		// ReceiveMessage.
		send_packet.bRefresh		= bRefresh;

		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg = JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_SUB_QUEST_PRODUCT, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_SUB_QUEST_PRODUCT, send_packet);
		}

		// The flag is cleared after queuing, so reading it before the reply gives false.
		m_bReceiveSuccessFlag = false;
	}
	//==============================================================================
	public void		ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			List<QuestManager.QuestProductDto> quest_info_list	= receive_packet.questProduct_list;
			// The offers go to Sub_Quest_Setting, not Setting_AllQuest, so the regular quest list
			// is unchanged.
			QuestManager.instance.Sub_Quest_Setting(quest_info_list);

			// The rebuild depends on m_bRefresh, not on the argument sent. For example, a search
			// sent with false still rebuilds the cards here if RefreshMode(true) was called
			// earlier and the quest-buy screen is open.
			if (m_bRefresh == true)
			{
				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
				}
			}
		}
		else
		{
			// On failure the flag is set to false before the error is shown, and the stored offers
			// are unchanged.
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	public void RefreshMode(bool flag)
	{
		// The value stays in effect for every later reply until it is changed again.
		m_bRefresh = flag;
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// Field names are serialized as JSON keys, so they must match what the server expects.
		/// </summary>
		public long			iCommandTime			= 0;
		public bool			bRefresh				= false;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int				iErrorCode			= 0;
		public string			szErrorMsg			= string.Empty;
		public List<QuestManager.QuestProductDto>	questProduct_list	= new List<QuestManager.QuestProductDto>();
	}
	//==============================================================================
}
