/*
 * Saves the player's invested and equipped skills to the server and applies the returned skill
 * state to the skill UI. SetSkillPacketSendMessage queues the request and remembers whether the
 * save came from equipping. ReceiveMessage replaces the stored skill inventory, redraws the open
 * skill tab and may show a save notice. When the quest state runs, it also refreshes quests. It
 * then updates the tutorial and the mage tower's new-skill marker.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class SetSkillPacket : MonoBehaviour
{
	private bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Set on send and read on receive. A second send before the first reply overwrites it, so the
	/// notice choice follows the latest call.
	/// </summary>
	private bool m_bEquipSkill_Save;


	private class SendPacket
	{
		public long iCommandTime;
		public List<int> investStaticSkillId_list = new List<int>();
		public List<SkillTreeUserManager.EquipSkillSlotDto> equipSkillSlot_list = new List<SkillTreeUserManager.EquipSkillSlotDto>();
	}

	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
	}

	private static SetSkillPacket s_Instance = null;
	public static SetSkillPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SetSkillPacket)) as SetSkillPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("SetSkillPacket");
					s_Instance = container.AddComponent(typeof(SetSkillPacket)) as SetSkillPacket;
				}
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// Both lists go into the packet as given, with the command time from UserManager. The post
	/// setting picks between a JSON string and the packet object.
	/// </summary>
	public void SetSkillPacketSendMessage(List<int> investStaticSkillId_list, List<SkillTreeUserManager.EquipSkillSlotDto> equipSkillSlot_list, bool EquipSkill = false)
	{
		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();
		kPacket.investStaticSkillId_list = investStaticSkillId_list;
		kPacket.equipSkillSlot_list = equipSkillSlot_list;
		m_bEquipSkill_Save = EquipSkill;
		if(!SettingManager.instance.GetPostUse())
		{
			string szMessage = JsonWriter.Serialize(kPacket);

			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SET_SKILL, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SET_SKILL, kPacket);
		}
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			foreach (SkillTreeUserManager.SkillDto list in newPacket.skillInventory.skill_list)
			{
				
			}
			
			foreach( SkillTreeUserManager.EquipSkillSlotDto list in newPacket.skillInventory.equipSkillSlot_list)
			{
				
			}

			// The frame closes and the new inventory is stored before the slots are redrawn, so
			// the refresh of the current tab reads the server's data.
			SkillTreeManager.instance.Close_Skill_Frame();
			SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(newPacket.skillInventory);
			SkillTreeManager.instance.Refresh_Skill_Slot(SkillTreeManager.instance.GetSelectTabType());
			// The save notice appears only for saves that did not come from equipping.
			if(m_bEquipSkill_Save == false)
			{
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE);
			}

			// Quests are replaced only while NetProcManager reports the quest state as running,
			// and the quest UI is refreshed only in the NORMAL game state.
			if(NetProcManager.instance.QuestRunStateValue == true)
			{
				List<QuestManager.QuestDto> quest_list = newPacket.quest_list;
				QuestManager.instance.Setting_AllQuest(quest_list);
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}

			if(Tutorial.instance.Tutorial_Mode_Flag())
			{
				Tutorial.instance.RefreshTutorialMode();
			}

			GameObject MageTower = NormalGameManager.instance.GetMageTower();
			
			// The marker is on when SkillPointCheck returns more than 0. For example, 2 turns it
			// on and 0 turns it off.
			int SkillPoint = MageTower.GetComponent<MageTowerObject>().SkillPointCheck();
			if(SkillPoint > 0)
			{
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
			}
			else
			{
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);
		}
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
