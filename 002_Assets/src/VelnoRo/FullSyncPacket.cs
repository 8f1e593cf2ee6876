/*
 * Sends a full-synchronize request and spreads the reply across the client's managers.
 * FullSyncPacketSendMessage queues the request on NetProcManager and clears the success flag.
 * ReceiveMessage turns the JSON reply into ReceivePacket and, when the error code is 0, hands each
 * part to its owner: user, items, units, skills, quests, scenario, mail count, collection state
 * and review. The building list is the only part kept here, for GetAllBuildigInfoList. One
 * instance lives across scene loads, and callers read GetReceiveSuccessFlag to learn whether the
 * last reply succeeded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class FullSyncPacket : MonoBehaviour
{
	/// <summary>
	/// False from each send until a reply with error code 0 arrives, and false again after a failed
	/// reply.
	/// </summary>
	private bool m_bReceiveSuccessFlag = false;
	/// <summary>
	/// Replaced by the list from each successful reply rather than merged with it, and
	/// GetAllBuildigInfoList returns this same list object.
	/// </summary>
	private List<BuildingManager.BuildingDto> m_ListBuildingInfo = new List<BuildingManager.BuildingDto>();

	
	private class SendPacket
	{
		public long iCommandTime;
		public bool bFirst = true;
	}
	
	/// <summary>
	/// Field names must match the reply's JSON keys for JsonReader to fill them.
	/// </summary>
	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;

		public UserManager.UserDto user = new UserManager.UserDto();
		public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
		public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public List<BuildingManager.BuildingDto> building_list = new List<BuildingManager.BuildingDto>();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
		public List<QuestManager.QuestProductDto> questProduct_list = new List<QuestManager.QuestProductDto>();
		public StoryManager.ScenarioDto	scenario = new StoryManager.ScenarioDto();
		public int iMailCount = 0;
		public bool bReview = false;

		public bool bCompleteCollection = false;
		public bool bNewCollectionUnit = false;
	}
	
	private static FullSyncPacket s_Instance = null;
	/// <summary>
	/// Looks for a FullSyncPacket already in the scene first and creates a new GameObject for one
	/// only if none exists; the result is cached in s_Instance.
	/// </summary>
	public static FullSyncPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(FullSyncPacket)) as FullSyncPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("FullSyncPacket");
					s_Instance = container.AddComponent(typeof(FullSyncPacket)) as FullSyncPacket;
				}
			}
			
			return s_Instance;
		}
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	void OnApplicationQuit()
	{
		// Clearing the cache makes a later access search again instead of reusing this component.
		s_Instance = null;
	}
	
	void Awake()
	{
		// Keeps this component, with its flag and building list, alive across scene changes.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// The request carries UserManager's command time and bFirstCall. SettingManager's post setting
	/// decides the form: queued as a serialized JSON string when it is off, or as the packet object
	/// when it is on.
	/// </summary>
	public void FullSyncPacketSendMessage(bool bFirstCall = true)
	{
		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();
		kPacket.bFirst = bFirstCall;

		if(!SettingManager.instance.GetPostUse())
		{
			string szMessage = JsonWriter.Serialize(kPacket);
			
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.FULL_SYNCHRONIZE, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.FULL_SYNCHRONIZE, kPacket);
		}
		// Cleared after queuing, so a caller polling the flag sees false until a successful reply
		// sets it.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			
			// Each part goes to its manager in this order. A part a manager rejects does not stop
			// the calls after it, and the bool results are not checked.
			InsertUserInfo(newPacket.user);
			InsertItemInventoryListInfo(newPacket.itemInventory);
			InsertUnitInventoryInfo(newPacket.unitInventory);
			InsertSkillInventoryInfo(newPacket.skillInventory);
			InsertBuildingListInfo(newPacket.building_list);
			InsertQuestListInfo(newPacket.quest_list, newPacket.questProduct_list);
			InsertScenarioInfo(newPacket.scenario);
			InsertMailCountInfo(newPacket.iMailCount);
			InsertCollectionInfo(newPacket.bCompleteCollection, newPacket.bNewCollectionUnit);
			ModuleManager.instance.CallC2SReivew(newPacket.bReview);
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);
		}
	}
	
	public List<BuildingManager.BuildingDto> GetAllBuildigInfoList()
	{
		return m_ListBuildingInfo;
	}
	
	private bool InsertUserInfo(UserManager.UserDto stUserInfo)
	{
		// The stored user is replaced only when the reply has a nickname; otherwise the previous
		// user info stays.
		if (stUserInfo.szNickname != null)
		{
			UserManager.instance.UserInfoValue = stUserInfo;

			return true;
		}
		
		return false;
	}
	
	private bool InsertItemInventoryListInfo(ItemManager.ItemInventoryDto listItemInventory)
	{
		ItemManager.instance.SetItemInfoReceiveOnServer(listItemInventory);
		return true;
	}
	
	private bool InsertUnitInventoryInfo(ArmyManager.UnitInventoryDto stUnitInventory)
	{
        // The active slot number is set before the unit list and the equipped slot list are
        // loaded.
        ArmyManager.instance.SetNowUnitSlot(stUnitInventory.iUnitSlotNumber);
		ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(stUnitInventory.unit_list);
		ArmyManager.instance.SetUnitInfoReceiveOnServer(stUnitInventory.equipUnitSlot_list);

		return true;
	}

	private bool InsertSkillInventoryInfo(SkillTreeUserManager.SkillInventoryDto stSkillInventory)
	{
		SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(stSkillInventory);

		return true;
	}

	private bool InsertBuildingListInfo(List<BuildingManager.BuildingDto> listBuildingInfo)
	{
		m_ListBuildingInfo = listBuildingInfo;
		return true;
	}
	
	private bool InsertQuestListInfo(List<QuestManager.QuestDto> listQuestInfo, List<QuestManager.QuestProductDto> listQuestProductInfo)
	{
		QuestManager.instance.Setting_AllQuest(listQuestInfo);
		QuestManager.instance.Sub_Quest_Setting(listQuestProductInfo);

		return true;
	}

	private bool InsertMailCountInfo(int MailCount)
	{
		UserManager.instance.SetUserMailCount(MailCount);

		return true;
	}
	private bool InsertCollectionInfo(bool bCollectionNew, bool bNewCollectionUnit)
	{
		UserManager.instance.SetCollectionComplete(bCollectionNew, bNewCollectionUnit);
		
		return true;
	}
	
	private bool InsertScenarioInfo(StoryManager.ScenarioDto stScenarioInfo)
	{
		UserManager.instance.SetScenarioInfoOnServer(stScenarioInfo);
		return true;
	}

	/// <summary>
	/// Builds two groups of MailType values. The first holds every value from 0 up to ALL,
	/// excluding ALL itself and ADVERTISE; the second holds only ADVERTISE. If ALL were 4 and
	/// ADVERTISE 2, the result would be [[0,1,3],[2]].
	/// </summary>
	public System.Collections.ArrayList Get_Mail_Count()
	{
		System.Collections.ArrayList TotalList = new System.Collections.ArrayList ();
		System.Collections.ArrayList temp1 = new System.Collections.ArrayList ();
		for(int i=0; i<(int)MailType.ALL; i++)
		{
			if(i != (int)MailType.ADVERTISE)
			{
				temp1.Add(i);
			}

		}
		
		System.Collections.ArrayList temp2 = new System.Collections.ArrayList ();
		temp2.Add((int)MailType.ADVERTISE);
		TotalList.Add(temp1);
		TotalList.Add(temp2);
		
		return TotalList;
	}
}
