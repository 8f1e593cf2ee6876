/*
 * Sends analytics custom events and revenue through a C2SKontagentPlugin created in Awake. It runs
 * on a singleton that is found or created on first access and kept across scene loads. Every event
 * call funnels into SendEvent, which turns n, st1, st2 and st3 into strings, with null becoming
 * empty, and passes the value and level through. The overloads and Analize helpers choose what
 * fills those slots: enums, literal strings, IDs or table names. Most of them use UserManager's
 * current user level.
 */
using System.Collections.Generic;
using UnityEngine;

// 콘타젠트 통계 : st1 (무엇이) / st2 (어디서) / st3 (정확히 어디) / n (이름) / v (값) / l (유저 레벨)
public class KontagentManager : MonoBehaviour
{
	public enum ST1INDEX
	{
		Gem_Sink = 0,
		Gem_Source,
		Gold_Sink,
		Gold_Source,
		Mana_Sink,
		Mana_Source,
		EXP_Source,
		Unit_Source,
		Hero_Use,
		Hero_Sink,
		Trophy_Sink,
		Trophy_Source,
		FP_Sink,
		FP_Source,
		FrieventInvite,
		Levle_Up,
	}
	
	public enum ST2INDEX
	{
		Building = 0,
		TOWN,
		HUB_FRIEND,
		FACEBOOK_FRIEND,
		Complete_Quest,
		Battle,
		Strengthen_Hero,
		Evolve_Hero,
		Selling,
		TrohpyShop,
		Slot_Expand,
		Disassemble,
		Lv_Up,
		Expansion_Field,
		Create_Account,
		Accelerate_Produce,
		Hidden_Enemy_Info,
		Scenario_Battle_Continue,
		End_Produce,
		Crystal,
		Skill,
		SocialAction,
	}
	
	public enum ST3INDEX
	{
		Structure_Building = 0,
		Deco,
		Begin_Unit,
		Begin_Grain,
		Sell_Item,
		Sell_Unit,
		Sell_Building,
		MainQuest,
		SubQuest,
		LevelQuest,
		Hero_Slot,
		Item_Slot,
		Accelerate_Unit,
		Accelerate_Grain,
		Accelerate_Business,
		Business,
		End_Business,
		End_Grain,
		Grain,
		Building,
		Add_SkillEffect,
		Reset_SkillPoint,
	}
	
	public enum N_INDEX
	{
		FreeCoupon = 0,
		Mana,
		Reset_SkillPoint,
		FriendRequest,
	}
	
	/// <summary>
	/// Created in Awake; every event and revenue call goes through it.
	/// </summary>
	private C2SKontagentPlugin m_KontagentPlugin;
	
	private static KontagentManager s_Instance = null;
	public static KontagentManager instance
	{
		get
		{
			// Reuses a component already in the scene and creates a "KontagentManager" GameObject
			// only when none exists.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(KontagentManager)) as KontagentManager;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("KontagentManager");
					s_Instance = container.AddComponent(typeof(KontagentManager)) as KontagentManager;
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
		// Keeps the manager and its plugin alive across scene loads.
		DontDestroyOnLoad(this);
		m_KontagentPlugin = new C2SKontagentPlugin();
	}
	
	private void SendEvent(object n, object st1, object st2, object st3, int v, int l)
	{
		// Enums arrive as member names and ints as digits. Example: ST1INDEX.Gold_Source becomes
		// "Gold_Source", and 42 becomes "42".
		m_KontagentPlugin.customEvent(n == null ? string.Empty : n.ToString(),
		                              st1 == null ? string.Empty : st1.ToString(),
		                              st2 == null ? string.Empty : st2.ToString(),
		                              st3 == null ? string.Empty : st3.ToString(),
		                              v, l);
	}
	
	private int GetUserLevel()
	{
		// Read at send time, so each event carries the level UserManager holds at that moment.
		return UserManager.instance.UserInfoValue.iUserLevel;
	}
	
	//--------------------------------------
	// 이벤트
	//--------------------------------------
	public void CallC2SKontagentEvent(ST1INDEX st1, ST2INDEX st2, object st3, object n, int v)
	{
		SendEvent(n, st1, st2, st3, v, GetUserLevel());
	}
	
	/// <summary>
	/// Picked when two ints follow n: the first is the level and the second is the value.
	/// </summary>
	public void CallC2SKontagentEvent(ST1INDEX st1, ST2INDEX st2, object st3, object n, int l, int v)
	{
		SendEvent(n, st1, st2, st3, v, l);
	}
	
	public void CallC2SKontagentEvent(ST1INDEX st1, ST2INDEX st2, object n, int v)
	{
		SendEvent(n, st1, st2, null, v, GetUserLevel());
	}
	
	public void CallC2SKontagentEvent(ST1INDEX st1, int l, object n, int v)
	{
		// Sends only st1, with empty st2 and st3, and uses the caller's level.
		SendEvent(n, st1, null, null, v, l);
	}
	
	public void CallC2SKontagentEventForMail(MailManager.MailDto mail)
	{
		// st1 is the literal "Mail", st2 the mail type's enum name and st3 the sender type, always
		// with value 1.
		SendEvent(mail.szParam, "Mail", (MailManager.MAIL_TYPE)mail.iMailType, mail.iFromType, 1, GetUserLevel());
	}
	
	public void CallC2SKotagentEventForInapp(int iStaticCashProductId)
	{
		// Expects the product to be in CashManager's list; st2 gets the product ID and st3 its
		// item ID.
		CashManager.CashProductDto cashProduct = CashManager.instance.GetCashInfoItemID(iStaticCashProductId);
		SendEvent(cashProduct.szPid, "InApp", iStaticCashProductId, cashProduct.iStaticItemId, 1, GetUserLevel());
	}
	
	// 매출 (센트)
	public void CallC2SKontagentRevenueTracking(int iStaticCashProductId)
	{
		CashManager.CashProductDto cashProduct = CashManager.instance.GetCashInfoItemID(iStaticCashProductId);
		// Multiplies the price by 100 and truncates with the int cast. Example: 1.5 becomes 150.
		m_KontagentPlugin.revenueTracking((int)(cashProduct.fPrice * 100));
	}
	
	//--------------------------------------
	// 이름
	//--------------------------------------
	public string GetHeroGrade(UnitTable unitTable)
	{
		return unitTable.iHeroGrade.ToString();
	}
	
	public string GetHeroName(UnitTable unitTable)
	{
		return unitTable.szFileName;
	}
	
	public string GetItemName(int iStaticItemId)
	{
		// Uses the same cut number split as the item cards, and returns the icon name as the
		// item's name in both branches.
		if(iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
		{
			return ItemManager.instance.FindDropItemCacheInfo(iStaticItemId).szItemIcon;
		}
		return TableManager.instance.GetUseItemTableOnStaticId(iStaticItemId).szItemIcon;
	}
	
	public string GetArenaTitle(int iArenaID)
	{
		return TableManager.instance.GetArenaTableOnStaticID(iArenaID).szArenaName;
	}
	
	public string GetST2(ST2INDEX st2)
	{
		return st2.ToString();
	}
	
	public string GetN(N_INDEX n)
	{
		return n.ToString();
	}
	
	// 전투 종류 + 스테이지 / 아레나 번호
	public string KontagentGetBattleType(BattleManager.BATTLE_TYPE eBattleType, int iStageIndex, int iArenaID)
	{
		// Drops the "BATTLE_TYPE_" prefix from the enum name. A nonzero arena ID wins over the
		// stage index. Example: a member BATTLE_TYPE_X with arena 3 and stage 5 gives "X_3". With
		// both zero, only "X" is returned.
		string szBattleType = eBattleType.ToString().Replace("BATTLE_TYPE_", string.Empty);
		if(iArenaID != 0)
		{
			return szBattleType + "_" + iArenaID;
		}
		if(iStageIndex != 0)
		{
			return szBattleType + "_" + iStageIndex;
		}
		return szBattleType;
	}
	
	//--------------------------------------
	// 분석
	//--------------------------------------
	// 보상 하나를 획득 이벤트로
	private void RewardAnalize(object st2, object st3, TreasureManager.RewardDto reward)
	{
		// Each resource type maps to its Source slot with the reward amount as the value. A unit
		// sends its unit ID with value 1.
		switch((TreasureManager.REWARDTYPE)reward.iRewardType)
		{
		case TreasureManager.REWARDTYPE.REWARD_COIN:
			SendEvent(reward.iRewardType, ST1INDEX.Gold_Source, st2, st3, reward.iCoin, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_GEM:
			SendEvent(reward.iRewardType, ST1INDEX.Gem_Source, st2, st3, reward.iGem, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_MANA:
			SendEvent(reward.iRewardType, ST1INDEX.Mana_Source, st2, st3, reward.iMana, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_EXP:
			SendEvent(reward.iRewardType, ST1INDEX.EXP_Source, st2, st3, reward.iExp, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_FRIENDSHIP_POINT:
			SendEvent(reward.iRewardType, ST1INDEX.FP_Source, st2, st3, reward.iFriendshipPoint, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_TROPHY_POINT:
			SendEvent(reward.iRewardType, ST1INDEX.Trophy_Source, st2, st3, reward.iTrophy, GetUserLevel());
			break;
		case TreasureManager.REWARDTYPE.REWARD_UNIT:
			SendEvent(reward.unit.iStaticUnitId, ST1INDEX.Unit_Source, st2, st3, 1, GetUserLevel());
			break;
		default:
			// Any other type is treated as an item: st1 gets the reward type's enum name and n
			// gets reward.item's ID, so reward.item must be set.
			SendEvent(reward.item.iStaticItemId, (TreasureManager.REWARDTYPE)reward.iRewardType, st2, st3, 1, GetUserLevel());
			break;
		}
	}
	
	public void KontagentBattleUnitAnalize(Dictionary<int, ArmyManager.AlliesUnitDto> unitList, BattleManager.BATTLE_TYPE eBattleType, int iStageIndex, int iArenaID)
	{
		foreach(ArmyManager.AlliesUnitDto unit in unitList.Values)
		{
			// One event per unit in the dictionary, each with value 1 and the battle label in st3.
			SendEvent(unit.iStaticUnitId, "Unit_Use", ST2INDEX.Battle, KontagentGetBattleType(eBattleType, iStageIndex, iArenaID), 1, GetUserLevel());
		}
	}
	
	public void KontagentBattleResultAnalize(BattleManager.BATTLE_TYPE eBattleType, int iStageIndex, int iArenaID, List<TreasureManager.RewardDto> rewardBattleList, List<TreasureManager.RewardDto> rewardResultList)
	{
		string szBattleType = KontagentGetBattleType(eBattleType, iStageIndex, iArenaID);
		// Battle and result rewards are reported the same way, with Battle in st2 and the battle
		// label in st3.
		foreach(TreasureManager.RewardDto reward in rewardBattleList)
		{
			RewardAnalize(ST2INDEX.Battle, szBattleType, reward);
		}
		foreach(TreasureManager.RewardDto reward in rewardResultList)
		{
			RewardAnalize(ST2INDEX.Battle, szBattleType, reward);
		}
	}
	
	public void KontagentGachaRwardAnalize(List<TreasureManager.RewardDto> rewardList, GaChaManager.GACHA_DROP_TYPE eDropType)
	{
		foreach(TreasureManager.RewardDto reward in rewardList)
		{
			RewardAnalize("Gacha", eDropType, reward);
		}
	}
	
	public void GachaPaidAnalize(GaChaManager.GACHA_TYPE eGachaType, GaChaManager.GACHA_DROP_TYPE eDropType, int iPayType, int iHowMuch)
	{
		// The value is negated, so a spend of 300 is recorded as -300. st3 holds the pay type
		// number.
		SendEvent(eDropType, "Gacha_Paid", eGachaType, iPayType, iHowMuch * -1, GetUserLevel());
	}
	
	public void KontagentDisassembleRwardAnalize(TreasureManager.RewardDto reward)
	{
		RewardAnalize(ST2INDEX.Disassemble, null, reward);
	}
	
	// 아이템 장착 / 해제 / 판매
	public void KontagentItemAnalize(int iStaticItemId, int iInstallState)
	{
		// st2 is the ItemInvenFuncPacket install state's enum name, and st3 stays empty.
		SendEvent(GetItemName(iStaticItemId), "Item_Use", (ItemInvenFuncPacket.INSTALL_STATE)iInstallState, null, 1, GetUserLevel());
	}
	
	// 퀘스트 완료 보상 중 아이템, 유닛
	public void KontagentQuestCompletItemUnitAnalize(int iStaticQuestId, TreasureManager.REWARDTYPE eRewardType, int iRewardId, Popup_UI_Controller.QUEST_MODE eQuestMode)
	{
		// Main and sub quests map to ST3INDEX names; any other mode is sent as its own QUEST_MODE
		// name.
		object st3 = eQuestMode;
		if(eQuestMode == Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
		{
			st3 = ST3INDEX.MainQuest;
		}
		else if(eQuestMode == Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
		{
			st3 = ST3INDEX.SubQuest;
		}
		
		// Only unit and item rewards send an event, and the value here is the reward ID, not a
		// count.
		if(eRewardType == TreasureManager.REWARDTYPE.REWARD_UNIT)
		{
			SendEvent(iStaticQuestId, ST1INDEX.Unit_Source, ST2INDEX.Complete_Quest, st3, iRewardId, GetUserLevel());
		}
		else if(eRewardType == TreasureManager.REWARDTYPE.REWARD_ITEM)
		{
			SendEvent(iStaticQuestId, eRewardType, ST2INDEX.Complete_Quest, st3, iRewardId, GetUserLevel());
		}
	}
	
	// 스킬 습득
	public void KontagentSkillAnalize(UserSkillTable userSkillTable)
	{
		SendEvent(userSkillTable.szFilename, "Skill_Learn", ST2INDEX.Skill, userSkillTable.iID, 1, GetUserLevel());
	}
	
	// 스킬 장착 변경 (바뀐 슬롯만)
	public void KontagentSkillEquipAnalize(List<SkillTreeUserManager.EquipSkillSlotDto> beforeList, List<SkillTreeUserManager.EquipSkillSlotDto> afterList)
	{
		for(int i = 0; i < afterList.Count; i++)
		{
			// A slot counts as changed if it lies past the old list or holds a different skill ID.
			// Example: old [5,7] and new [5,9,2] send events for slots 1 and 2. Slots that exist
			// only in the old list send nothing.
			if(i < beforeList.Count && beforeList[i].iStaticSkillId == afterList[i].iStaticSkillId)
			{
				continue;
			}
			SendEvent(afterList[i].iStaticSkillId, "Skill_Equip", ST2INDEX.Skill, afterList[i].iSkillEquipSlotIdx, 1, GetUserLevel());
		}
	}
	
	public void KontagnetUserLevelUpAnalize()
	{
		// n and the level slot both hold the level that UserManager has at call time.
		SendEvent(GetUserLevel(), ST1INDEX.Levle_Up, ST2INDEX.Lv_Up, null, 1, GetUserLevel());
	}
}
