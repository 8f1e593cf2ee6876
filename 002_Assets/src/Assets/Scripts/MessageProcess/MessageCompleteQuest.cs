/*
 * Reports a finished quest to the server and applies the rewards in its reply. The send step saves
 * the quest's id and category in fields because ReceivePacket does not contain them, and
 * ReceiveMessage needs them to show the reward. On error code 0 the reply updates the village unit
 * limits, the unit lists, the items if any are returned, and the reward display. It then replaces
 * the quest list and refreshes the quest UI and tutorial. Any other code only shows the error.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class CompleteQuestPacket : MonoBehaviour
{
	/// <summary>
	/// These hold the quest from the most recent send. Only one is kept, so each reply is paired
	/// with whatever quest was sent last.
	/// </summary>
	int Complete_Quest_ID;
	int Complete_Quest_Category;

	private static CompleteQuestPacket	s_Instance = null;
	public static CompleteQuestPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CompleteQuestPacket)) as CompleteQuestPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("CompleteQuestPacket");
					s_Instance = obj.AddComponent(typeof(CompleteQuestPacket)) as CompleteQuestPacket;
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
	public void	CompleteQuestSendMessage(QuestManager.QuestDto stQuestInfo)
	{
		// Saved before the packet is queued so the values are already in place when the reply is
		// processed.
		Complete_Quest_ID			= stQuestInfo.iStaticQuestId;
		Complete_Quest_Category		= stQuestInfo.iQuestCategory;

		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		send_packet.iQuestCategory	= stQuestInfo.iQuestCategory;
		send_packet.iStaticQuestId	= stQuestInfo.iStaticQuestId;

		// The post setting decides between queuing a JSON string and queuing the packet object;
		// both go out as a COMPLETE_QUEST interrupt.
		if (SettingManager.instance.GetPostUse() == false)
		{
			string sendPacketMsg	= JsonWriter.Serialize(send_packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COMPLETE_QUEST, sendPacketMsg);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COMPLETE_QUEST, send_packet);
		}
	}
	//==============================================================================
	public void	ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			List<QuestManager.QuestDto> quest_info_list = receive_packet.quest_list;

			// 마을 인구수 최대값 갱신
			UserManager.instance.UserInfoValue.iMaxUnitsNumber		= receive_packet.user.iMaxUnitsNumber;
			// The total unit count is copied from the reply next to the maximum, replacing the
			// client's own count.
			UserManager.instance.UserInfoValue.iTotalUnitsNumber	= receive_packet.user.iTotalUnitsNumber;

			//병사정보 갱신
			ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receive_packet.unitInventory.unit_list);
			// The unit list and the equipped slot list come from the same unitInventory block and
			// are applied one after the other.
			ArmyManager.instance.SetUnitInfoReceiveOnServer(receive_packet.unitInventory.equipUnitSlot_list);

			// Items are applied only when the reply contains a non-null inventory with at least
			// one entry. An empty item list leaves the client's items as they are.
			if (receive_packet.itemInventory != null && receive_packet.itemInventory.item_list.Count > 0)
			{
				ItemManager.instance.SetItemInfoReceiveOnServer(receive_packet.itemInventory);
			}
			// The reward display runs with the stored id and category before the quest list is
			// replaced with the reply's list.
			Game_Ui_Controller.instance.QuestReward(Complete_Quest_ID, Complete_Quest_Category);
			QuestManager.instance.Setting_AllQuest(quest_info_list);
			Game_Ui_Controller.instance.RefreshQuest();
			// The tutorial is refreshed on every successful completion. Unlike the start quest
			// handler, this does not check whether tutorial mode is on.
			Tutorial.instance.RefreshTutorialMode();
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// iQuestCategory and iStaticQuestId are copied straight from the QuestDto passed to the
		/// send method.
		/// </summary>
		public long		iCommandTime			= 0;
		public int		iQuestCategory			= 0;
		public int		iStaticQuestId			= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		/// <summary>
		/// Field names must match the reply's JSON keys; user, unitInventory and itemInventory are
		/// read only when iErrorCode is 0.
		/// </summary>
		public int							iErrorCode			= 0;
		public string						szErrorMsg			= string.Empty;
		public List<QuestManager.QuestDto>	quest_list			= new List<QuestManager.QuestDto>();
		public UserManager.UserDto			user				= new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto	unitInventory		= new ArmyManager.UnitInventoryDto();
		public ItemManager.ItemInventoryDto	itemInventory		= new ItemManager.ItemInventoryDto();
	}
	//==============================================================================
}
