/*
 * Sends a request to sell a building by its client id and credits coins when the server confirms.
 * The request can join a pack batch under "sell_building" or go out alone as a SELLBUILDING
 * interrupt, as JSON text or as an object depending on the post setting. On error code 0 the sell
 * price is looked up in the build table using the static id the server returned and added as
 * coins. The quest list is replaced, and the quest UI refreshed in the normal state, only while
 * quests are running.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class SellBuildingPacket : MonoBehaviour
{
	private static SellBuildingPacket	s_Instance = null;
	public static SellBuildingPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SellBuildingPacket)) as SellBuildingPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("SellBuildingPacket");
					s_Instance = obj.AddComponent(typeof(SellBuildingPacket)) as SellBuildingPacket;
				}
			}
			return s_Instance;
		}
	}
	//==============================================================================

	//==============================================================================
	void				OnApplicationQuit()
	{
		s_Instance = null;
	}
	//==============================================================================
	void				Awake()
	{
		DontDestroyOnLoad(this);
	}
	//==============================================================================
	public void			SellBuildingSendMessage(long lClientBuildingId, bool bPackFlag)
	{
		SendPacket	send_packet		= new SendPacket();
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		send_packet.iClientBuildingId	= lClientBuildingId;

		// The string is built once, before the branches, for the two non-post paths.
		string		sendPacketMsg	= JsonWriter.Serialize(send_packet);
		// With bPackFlag true the sale is batched and its reply comes back through the pack reply
		// handler; with false it goes out alone and is handled by ReceiveMessage below.
		if (bPackFlag == true)
		{
			if (SettingManager.instance.GetPostUse() == false)
			{
				NetProcManager.instance.addPackPacket("sell_building", sendPacketMsg);
			}
			else
			{
				NetProcManager.instance.addPackPostPacket("sell_building", send_packet);
			}
		}
		else
		{
			if (SettingManager.instance.GetPostUse() == false)
			{
				NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SELLBUILDING, sendPacketMsg);
			}
			else
			{
				NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SELLBUILDING, send_packet);
			}
		}
	}
	//==============================================================================
	public void 		ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			// The coin amount comes from the client's build table, looked up by the static
			// building id in the reply; the reply itself carries no price.
			int			iBuildSellCost = TableManager.instance.GetBuildTableOnStaticId(receive_packet.building.iStaticBuildingId).iSellCost;
			Game_Ui_Controller.instance.SetPlusCoin(iBuildSellCost);

			// Both the quest update and the UI refresh sit inside the quest-running check, so a
			// sale made while quests are not running refreshes neither.
			if (NetProcManager.instance.QuestRunStateValue == true)
			{
				List<QuestManager.QuestDto> quest_info_list = receive_packet.quest_list;
				QuestManager.instance.Setting_AllQuest(quest_info_list);

				if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}
		}
		else
		{
			// On failure no coins are added and quests are unchanged.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	class SendPacket
	{
		public long			iCommandTime			= 0;
		/// <summary>
		/// A long here, matching the lClientBuildingId argument.
		/// </summary>
		public long			iClientBuildingId		= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int				iErrorCode			= 0;
		public string			szErrorMsg			= string.Empty;
		/// <summary>
		/// Only iStaticBuildingId is read from building, to find the sell price.
		/// </summary>
		public BuildingManager.BuildingDto	building = new BuildingManager.BuildingDto();
		public List<QuestManager.QuestDto>	quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================
}
