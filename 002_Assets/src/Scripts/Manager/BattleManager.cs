/*
 * Keeps one persistent battle context that survives scene loads and is reached through a lazily
 * found or created singleton. Before a fight, callers store the battle type, the enemy waves
 * received from the server and stage display info, then build each side's magic setup from a skill
 * inventory. That setup fixes the equipped spell list and passive values, which the anger counters
 * and skill getters later read. After a fight, SetBattleResult turns the card objects into a win
 * flag, a count of dead enemies and per-slot damage units for surviving own cards. Setters must
 * run before the getters that read the objects they create.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;


public class BattleManager : MonoBehaviour
{
	public enum DAMAGE_ANIMATION_TYPE
	{
		NORMAL = 0,
		CRITICAL,
		MAGIC,
		BUF,
		AVOID,
		RETREAT,
		ACTIVE_SKILL,
	}

	public enum MAGICSKILL_TYPE
	{
		NONE = 0,

		UPSPELL = 1014,
		ENLIGHTENMENT = 1015,
		MEDITATION = 1016,
		PERMANENCE = 1017,

		LIGHTNINGBOLT = 1001,
		RAINROCK = 1002,
		ICEBLADE = 1003,
		SHOWEROFGALAXY = 1004,
		METEOR = 1005,

		HEALING = 1006,
		GREATHEALING = 1007,
		HOLYWATERFALL = 1008,
		REVIVAL = 1009,

		SHOUTOFFORCE = 1010,
		SHOUTOFPATIENCE = 1011,
		RUSHOFFORCE = 1012,
		DARKCUFFS = 1013,

		ADRENALIN = 1101,
		SAFERETURN = 1208
	}

	public enum MAGIC_TYPE
	{
		NONE = 0,
		ATTACK,
		BUFF,
		SUMMON,
		CURSE,
		HEALING,
		COPY = 7,
		SWAYED,
		ISOLATE,
		BIND,
		UNDEAD,
		LOWHP,
	}

	public enum HP_VALUE_TYPE
	{
		ATTACK = 0,
		HEALING,
	}

	public enum EFFECT_ID
	{
		WHITECARD = 0,
		GROUND_BEHIT,
		RANGE_BEHIT,
		AIR_BEHIT,
		CRITIACL_BEHIT,
		EFFECT_MOTIONBLUR,
		EFFECT_SCREENFOCUS,
	}

	public enum EFFECT_CHAR_ID
	{
		CRITICAL = 0,
		MISS,
		BUFF_ATTACK,
		BUFF_FIRSTSTRIKE,
		BUFF_DEFENSE,
		BUFF_HP,
		BUFF_MAGICRES,
		BUFF_AVOID,
		BUFF_ATTACKCRIT,
		BUFF_MAGICCRIT,
		DEBUFF_ATTACK,
		DEBUFF_FIRSTSTRIKE,
		DEBUFF_DEFENSE,
		DEBUFF_HP,
		DEBUFF_MAGICRES,
		DEBUFF_AVOID,
		DEBUFF_ATTACKCRIT,
		DEBUFF_MAGICCRIT,
	}

	public enum EFFECT_SKILL_ID
	{
		HP_UP = 0,
		ATTACK_UP,
		LIGHTBOLT,
		LIONHEART,
		RAINROCK,
		HEALING,
		CUSRE,
		SUMMON
	}

	public enum ATTACKER_TYPE
	{
		NONE = 0,
		UNIT,
		UNIT_MAGIC,
		MAGIC,
		DEAD,
	}

	public enum FORCE_STATE
	{
		ME = 0,
		ENEMY
	}

	public enum HERO_TYPE
	{
		UNIT = 0,
		HERO
	}

	public enum BATTLE_TAB
	{
		PVP_BATTLE = 0,
		ARNEA_BATTLE,
	}

	public enum BATTLE_TYPE
	{
		/// <summary>
		/// NONE is -1 so that every real battle type, starting with PVP at 0, stays non-negative.
		/// </summary>
		BATTLE_TYPE_NONE = -1,
		BATTLE_TYPE_PVP = 0,
		BATTLE_TYPE_ARENA,
		BATTLE_TYPE_STAGE,
		BATTLE_TYPE_FRIEND,
		BATTLE_TYPE_STAGE_EVENT,
		BATTLE_TYPE_HERO_BATTLE,
		BATTLE_TYPE_TUTORIAL
	}

	public enum PVE_TYPE
	{
		FIRST_PLAY = 0,
		RESTART_PLAY,
	}

	public struct StageStoryInfo
	{
		public int iStageIndex;
		public int iStartScene;
		public int iLoseScene;
		public int iWinScene;
		public string szVSname;
		public string szProfileImageName;
		public string szBattleBGName;
	}

	/// <summary>
	/// One enemy wave as received in the battle start packet; listEnemyWave is indexed by wave,
	/// starting at 0.
	/// </summary>
	public class WaveDto {		
		public List<ArmyManager.EnemyUnitDto> enemyUnit_list = new List<ArmyManager.EnemyUnitDto>();
		public SkillTreeUserManager.SkillInventoryDto enemySkillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public List<EnemyItemDto> enemyItem_list = new List<EnemyItemDto>();
	}

	/// <summary>
	/// Each BattleUnitInfo creates its own instance, so these runtime values are never shared
	/// between units.
	/// </summary>
	public class RunTimeOpEffectInfo
	{
		public int iPysicalAttackVampireMultiHP = 0;
		public int iMagicAttackVampireMultiHP = 0;
		public int iPysicalAttackMirrorMultiDamage = 0;
		public int iMagicAtackMirrorMultiDamage = 0;
	}

	public class BattleUnitInfo
	{
		public int iID;
		public string szFileName;
		public string szName;
		public int iLevel;
		public int iCategory;
		public int iSpeciesType;
		public string szSpeciesType;
		public float fAttHero;
		public int iAttack;
		public int iSpell;
		public float fDefense;
		public int iFirstStrike;
		public float fMagicRes;
		public int iAttackCrit;
		public int iAccuracy;
		public float fHP;
		public int iAvoid;
		public int iElasticity;
		public int iPower;
		public int iHero;
		public int iPercent;
		public int iActiveSkill;
		public RunTimeOpEffectInfo stRunTimeOpEffect = new RunTimeOpEffectInfo();
	}

	public class AttackInfo
	{
		public int iDamage;
		public bool bCritical;
	}

	public class PostBufferInfo
	{
		public int iDeltaHp;
		public ArmyBufferManager.OPTION_EFFECT_TYPE eOptionType;
	}

	public class DamageInfo
	{
		public int iDamage;
		public DAMAGE_ANIMATION_TYPE eDamageAnimationType;
	}

	public class HitInfo
	{
		/// <summary>
		/// Defaults to -1 until a target card is assigned.
		/// </summary>
		public int iHitCard = -1;
		public int iAttackDmg;
		public int iHealPower;
		public DAMAGE_ANIMATION_TYPE eDamageAnimationType;
		public UserSkillTable MagicTableInfo;
		public MagicBuffInfo stMagicBuffInfo;
	}

	public class BattleEnemyInfo
	{
		public ArmyManager.EnemyDto stEnemyUserInfo = null;
		public int iTotalWave = 0;
		public List<WaveDto> listEnemyWave = new List<WaveDto>();
		/// <summary>
		/// Holds one reward list per wave. It stays empty unless SetBattleEnemyInfo runs for a
		/// stage, stage event or hero battle.
		/// </summary>
		public List<List<TreasureManager.RewardDto>> DoublelistDropReward = new List<List<TreasureManager.RewardDto>>();		
	}


	public class EnemyMagic
	{
		public int iStaticMagicId;
		public int iMagicMastery;
	}

	public class EnemyItemDto
	{
		public int iStaticItemId;
		public int iItemMastery;
	}

	public class DamageUnitInfo
	{
		public long iStaticUnitId;
		public float fUnitDamage;
	}

	public class ResultDamageInfo
	{
		public int iSlotIdx;
		public int iUnitDamage;
	}

	public class MagicBuffInfo
	{
		public int iAttack;
		public int iFirstStrike;
		public int iDefense;
		public int iDeltaHPValue;
		public int iMagicRes;
		public int iAvoid;
		public int iAttackCrit;
		public int iSlotID;
		public int iSkillPercent;
		public int iSetMaxHP;
	}

	/// <summary>
	/// One instance per side. SetMeMagicOnBattle and SetEnemyMagicOnBattle replace it with a new
	/// object, which resets anger and every passive value to zero.
	/// </summary>
	public class BattleMagicInfo
	{
		public int iAngerValue;
		public int iAddAngerEffect;
		public int iMagicInstallNum;
		public int iRotationCount;
		public List<SkillTreeUserManager.SkillDto> ListMagicInfo = new List<SkillTreeUserManager.SkillDto>();
		public List<SkillTreeUserManager.SkillDto> ListSpecialMagicInfo = new List<SkillTreeUserManager.SkillDto>();
		public int iUpSpellValue;
		public int iAdrenalinDamage;
		public int iSafeRateValue;
	}

	public class PveBattleInfo
	{
		public PVE_TYPE ePveType;
		public int iStageId = 1;
		public Dictionary<int, ArmyManager.AlliesUnitDto> listUnitInfo = new Dictionary<int, ArmyManager.AlliesUnitDto>();
	}

	public class ReStartBattleInfo
	{
		/// <summary>
		/// Defaults to a stage battle with stage id 0 until SetReStartBattleInfo is called.
		/// </summary>
		public BATTLE_TYPE m_BattleType = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
		public int iStaticStageId = 0;
	}

	PveBattleInfo m_stPveBattleInfo = new PveBattleInfo();

	static BattleManager s_Instance = null;
	/// <summary>
	/// Returns the BattleManager already in the scene if there is one; otherwise it creates a
	/// GameObject and attaches a new component to it. The result is cached in s_Instance until the
	/// application quits.
	/// </summary>
	public static BattleManager instance {
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleManager)) as BattleManager;
				if (s_Instance == null) 
				{
					GameObject obj = new GameObject("BattleManager");		
					s_Instance = obj.AddComponent(typeof(BattleManager)) as BattleManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		// Clearing the cache here keeps a stale reference from lasting past the destroyed object.
		s_Instance = null;
	}

	void Awake()
	{
		// Keeps the manager, with all its battle state, alive across scene changes.
		DontDestroyOnLoad(this);
		m_bEndBattle = false;
		m_BirthstoneCount = 0;
		m_eBattleType = BATTLE_TYPE.BATTLE_TYPE_PVP;
	}

	BattleEnemyInfo				m_stBattleEnemyInfo;
	List<ArmyManager.AdventurerDto>	m_AdventurerUserInfo = new List<ArmyManager.AdventurerDto>();
	int							m_Alliance_Count = 0;
	BattleMagicInfo				m_MeBattleMagicInfo;
	BattleMagicInfo				m_EnemyBattleMagicInfo;
	bool						m_bEndBattle;
	bool						m_bBattleResult;
	int							m_iTabMagicSlot;
	List<ResultDamageInfo>		m_listResultDamage = new List<ResultDamageInfo>();
	StageStoryInfo				m_stStageStoryInfo = new StageStoryInfo();
	int							m_iArenaId = 0;
	int							m_BirthstoneCount = 0;
	ReStartBattleInfo			m_stReStartBattleInfo = new ReStartBattleInfo();
	AudioClip					m_audioEventStage = null;
	BATTLE_TYPE					m_eBattleType = BATTLE_TYPE.BATTLE_TYPE_PVP;
	BATTLE_TAB					m_eBattleTab = BATTLE_TAB.PVP_BATTLE;
	int							m_iMeLeaderSpell = 0;
	int							m_iEnemyLeaderSpell = 0;
	public void SetEventStageAudioClip(AudioClip audioEventStage)
	{
		m_audioEventStage = audioEventStage;
	}

	public AudioClip GetEventStageAudioClip()
	{
		return m_audioEventStage;
	}

	/// <summary>
	/// Copies the display fields from the story table row for this stage into the stored
	/// StageStoryInfo. The stored value is a struct, so the getters hand out copies, and changing a
	/// returned copy leaves the stored value as it was.
	/// </summary>
	public void CheckStoryOnBattle(int iStageIndex)
	{
		StoryStageTable storyTable = TableManager.instance.GetStoryStageTableOnStaticId(iStageIndex);
		m_stStageStoryInfo.iStageIndex = iStageIndex;
		m_stStageStoryInfo.szVSname = storyTable.szVSname;
		m_stStageStoryInfo.iStartScene = storyTable.iStartScene;
		m_stStageStoryInfo.iLoseScene = storyTable.iLoseScene;
		m_stStageStoryInfo.iWinScene = storyTable.iWinScene;
		m_stStageStoryInfo.szProfileImageName = storyTable.szStageImage;
		m_stStageStoryInfo.szBattleBGName = storyTable.szBgImage;
	}

	/// <summary>
	/// Event stages take their title and images from StoryManager and have no story scenes, so all
	/// three scene ids are set to 0.
	/// </summary>
	public void CheckEventStageOnBattle(int iStageIndex)
	{
		StoryManager.StageEventDto storyTable = StoryManager.instance.GetStageEventOnStaticId(iStageIndex);
		m_stStageStoryInfo.iStageIndex = iStageIndex;
		m_stStageStoryInfo.szVSname = storyTable.szTitle;
		m_stStageStoryInfo.iStartScene = 0;
		m_stStageStoryInfo.iLoseScene = 0;
		m_stStageStoryInfo.iWinScene = 0;
		m_stStageStoryInfo.szProfileImageName = storyTable.szStageImage;
		m_stStageStoryInfo.szBattleBGName = storyTable.szBgImage;
	}

	public StageStoryInfo GetStoryStageTable()
	{
		return m_stStageStoryInfo;
	}

	public bool GetEndBattleFlag()
	{
		return m_bEndBattle;
	}
	public void SetEndBattleFlag(bool bFlag)
	{
		m_bEndBattle = bFlag;
	}

	public PveBattleInfo PveBattleInfoValue
	{
		get { return m_stPveBattleInfo; }
		set { m_stPveBattleInfo = value; }
	}

	public StageStoryInfo GetStageStoryInfo()
	{
		return m_stStageStoryInfo;
	}

	public BATTLE_TYPE BattleTypeValue
	{
		get { return m_eBattleType; }
		set { m_eBattleType = value; }
	}


	public int ArenaIdValue
	{
		get { return m_iArenaId; }
		set { m_iArenaId = value; }
	}

	public int TabMagicSlotValue
	{
		get { return m_iTabMagicSlot; }
		set { m_iTabMagicSlot = value; }
	}


	public void SetReStartBattleInfo(BATTLE_TYPE m_BattleType, int StaticID)
	{
		m_stReStartBattleInfo.m_BattleType = m_BattleType;
		m_stReStartBattleInfo.iStaticStageId = StaticID;
	}
	public ReStartBattleInfo GetReStartBattleInfo()
	{
		
		return m_stReStartBattleInfo;
	}
	/// <summary>
	/// Creates a fresh magic setup for the player's side before AddSpecialBattleMagic writes
	/// passive values into it. Doing it in the other order would write into the object from the
	/// previous battle, or into null.
	/// </summary>
	public void SetMeMagicOnBattle()
	{
		m_MeBattleMagicInfo = new BattleMagicInfo();
		m_MeBattleMagicInfo.iMagicInstallNum = 
			SetBattleMagic(m_MeBattleMagicInfo.ListMagicInfo, SkillTreeUserManager.instance.GetSkillInventoryInfo());
		AddSpecialBattleMagic(
			SkillTreeUserManager.instance.GetSkillInventoryInfo(), FORCE_STATE.ME);
	}

	/// <summary>
	/// SetBattleEnemyInfo must run first. iWaveCount is a 0-based index into the stored waves, so a
	/// value of iTotalWave or more is out of range.
	/// </summary>
	public void SetEnemyMagicOnBattle(int iWaveCount)
	{
		m_EnemyBattleMagicInfo = new BattleMagicInfo();
		m_EnemyBattleMagicInfo.iMagicInstallNum = SetBattleMagic(
			m_EnemyBattleMagicInfo.ListMagicInfo, m_stBattleEnemyInfo.listEnemyWave[iWaveCount].enemySkillInventory);
		AddSpecialBattleMagic(
			m_stBattleEnemyInfo.listEnemyWave[iWaveCount].enemySkillInventory, FORCE_STATE.ENEMY);
	}

	/// <summary>
	/// Fills the list in equipped-slot order. Slots holding -1 are empty and are skipped. Each slot
	/// adds every owned skill with a matching id, so a skill owned twice is added twice. The count
	/// returned becomes iMagicInstallNum.
	/// </summary>
	int SetBattleMagic(List<SkillTreeUserManager.SkillDto> listMagicInfo, SkillTreeUserManager.SkillInventoryDto stSkillInventoryInfo)
	{
		listMagicInfo.Clear();
		foreach (var equipSkillSlot in stSkillInventoryInfo.equipSkillSlot_list) {
			if (equipSkillSlot.iStaticSkillId == -1)
				continue;

			foreach (var skillInfo in stSkillInventoryInfo.skill_list) {
				if (skillInfo.iStaticSkillId != equipSkillSlot.iStaticSkillId)
					continue;

				listMagicInfo.Add(skillInfo);
			}
		}

		return listMagicInfo.Count;
	}

	/// <summary>
	/// Scans every owned skill, equipped or not, and looks up its table row. Rows whose option type
	/// is one of these five passives write into the given side's BattleMagicInfo, and every other
	/// type is ignored. If two skills share an option type, the later one in skill_list overwrites
	/// the earlier value.
	/// </summary>
	void AddSpecialBattleMagic(SkillTreeUserManager.SkillInventoryDto stSkillInventoryInfo, FORCE_STATE eForceState)
	{
		foreach (var skillTreeInfo in stSkillInventoryInfo.skill_list)
		{
			UserSkillTable userSkillTableInfo = TableManager.instance.GetUserSkillTableOnStaticId(skillTreeInfo.iStaticSkillId);

			switch((MAGICSKILL_TYPE)userSkillTableInfo.iSkillTypeOptionlist)
			{
				case MAGICSKILL_TYPE.UPSPELL: SetSkillTreeMagicUpSpell(skillTreeInfo, userSkillTableInfo, eForceState); break;
				case MAGICSKILL_TYPE.MEDITATION: SetSkillTreeMagicMeditation(skillTreeInfo, userSkillTableInfo, eForceState); break;
				case MAGICSKILL_TYPE.PERMANENCE: SetSkillTreeMagicPermanence(skillTreeInfo, userSkillTableInfo, eForceState); break;
				case MAGICSKILL_TYPE.ADRENALIN: SetSkillTreeMagicAdrenalin(skillTreeInfo, userSkillTableInfo, eForceState); break;
				case MAGICSKILL_TYPE.SAFERETURN: SetSkillTreeMagicSafeReturn(skillTreeInfo, userSkillTableInfo, eForceState); break;
			}
		}
	}

	void SetSkillTreeMagicAdrenalin(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iAdrenalinDamageValue = GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		if (eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iAdrenalinDamage = iAdrenalinDamageValue;
		}
		else
		{
			m_EnemyBattleMagicInfo.iAdrenalinDamage = iAdrenalinDamageValue;
		}	
	}

	void SetSkillTreeMagicUpSpell(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iUpSpellValue = GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		if (eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iUpSpellValue = iUpSpellValue;
		}
		else
		{
			m_EnemyBattleMagicInfo.iUpSpellValue = iUpSpellValue;
		}
	}

	void SetSkillTreeMagicPermanence(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		// Unlike the other passives, the rotation count uses only the base table value and does
		// not add iAddSkillEffect.
		int iSkillValue = GetUserSkillParam(stSkillInfo.iSkillPoint, userSkillInfo);
		if (eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iRotationCount = iSkillValue;
		}
		else
		{
			m_EnemyBattleMagicInfo.iRotationCount = iSkillValue;
		}
	}

	void SetSkillTreeMagicMeditation(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iSkillValue = GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		if (eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iAddAngerEffect = iSkillValue;
		}
		else
		{
			m_EnemyBattleMagicInfo.iAddAngerEffect = iSkillValue;
		}
	}

	void SetSkillTreeMagicSafeReturn(SkillTreeUserManager.SkillDto stSkillInfo, UserSkillTable userSkillInfo, FORCE_STATE eForceState)
	{
		int iSkillValue = GetUserSkillTotalParam(stSkillInfo, userSkillInfo);
		if (eForceState == FORCE_STATE.ME)
		{
			m_MeBattleMagicInfo.iSafeRateValue = iSkillValue;
		}
		else
		{
			m_EnemyBattleMagicInfo.iSafeRateValue = iSkillValue;
		}
	}

	/// <summary>
	/// Only a skill point of exactly 1 yields iParam1. Any other point, including 0 or higher
	/// values, gives 0.
	/// </summary>
	public int GetUserSkillParam(int iSkillPoint, UserSkillTable stUserSkillTableInfo)
	{
		int iRetValue = 0;
		switch (iSkillPoint)
		{
			case 1: iRetValue = stUserSkillTableInfo.iParam1; break;
			default: iRetValue = 0; break;
		}
		return iRetValue;
	}

	/// <summary>
	/// Base value as in GetUserSkillParam plus the skill's iAddSkillEffect. For example, point 1
	/// with iParam1 10 and bonus 5 gives 15, and point 0 with bonus 5 gives 5.
	/// </summary>
	public int GetUserSkillTotalParam(SkillTreeUserManager.SkillDto stSkillinfo, UserSkillTable stUserSkillTableInfo)
	{
		int iRetValue = 0;
		switch (stSkillinfo.iSkillPoint)
		{
			case 1: iRetValue = stUserSkillTableInfo.iParam1; break;
			default: iRetValue = 0; break;
		}
		iRetValue += stSkillinfo.iAddSkillEffect;

		return iRetValue;
	}

	/// <summary>
	/// These getters read the BattleMagicInfo objects directly, so they require the matching
	/// Set...MagicOnBattle call to have run first.
	/// </summary>
	public List<SkillTreeUserManager.SkillDto> GetListMeMagicInfo
	{
		get { return m_MeBattleMagicInfo.ListMagicInfo; }
	}

	public List<SkillTreeUserManager.SkillDto> GetListEnemyMagicInfo
	{
		get { return m_EnemyBattleMagicInfo.ListMagicInfo; }
	}

	public int GetMeMagicInstallNum
	{
		get { return m_MeBattleMagicInfo.iMagicInstallNum; }
	}

	public int GetEnemyMagicInstallNum
	{
		get { return m_EnemyBattleMagicInfo.iMagicInstallNum; }
	}

	public int GetMeMagicRotateCount
	{
		get { return m_MeBattleMagicInfo.iRotationCount; }
	}

	public int GetEnemyMagicRotateCount
	{
		get { return m_EnemyBattleMagicInfo.iRotationCount; }
	}

	public int GetMeMagicUpSpellValue
	{
		get { return m_MeBattleMagicInfo.iUpSpellValue; }
	}

	public int GetEnemyMagicUpSpellValue
	{
		get { return m_EnemyBattleMagicInfo.iUpSpellValue; }
	}

	public int GetMeAdrenalinDamageValue
	{
		get { return m_MeBattleMagicInfo.iAdrenalinDamage; }
	}

	public int GetEnemyAdrenalinDamageValue
	{
		get { return m_EnemyBattleMagicInfo.iAdrenalinDamage; }
	}

	public void SetMeLeaderSpell(int iSpell)
	{
		m_iMeLeaderSpell = iSpell;
	}

	public void SetEnemyLeaderSpell(int iSpell)
	{
		m_iEnemyLeaderSpell = iSpell;
	}

	public int GetMeLeaderSpell()
	{
		return m_iMeLeaderSpell;
	}

	public int GetEnemyLeaderSpell()
	{
		return m_iEnemyLeaderSpell;
	}


	/// <summary>
	/// The cap of 100 is applied only when the value is read, and the capped value is written back.
	/// AddAngerMe can push the stored value above 100 until the next read, and negative values are
	/// never raised.
	/// </summary>
	public int AngerValueMe
	{
		get 
		{
			if (m_MeBattleMagicInfo.iAngerValue > 100)
				m_MeBattleMagicInfo.iAngerValue = 100;

			return m_MeBattleMagicInfo.iAngerValue; 
		}
		set { m_MeBattleMagicInfo.iAngerValue = value; }
	}

	public void AddAngerMe(int iAnger)
	{
		// Each gain also adds the Meditation bonus. For example, a gain of 10 with iAddAngerEffect
		// 5 raises anger by 15.
		m_MeBattleMagicInfo.iAngerValue += iAnger + m_MeBattleMagicInfo.iAddAngerEffect;
	}


	public int AngerValueEnemy
	{
		get 
		{
			if (m_EnemyBattleMagicInfo.iAngerValue > 100)
				m_EnemyBattleMagicInfo.iAngerValue = 100;

			return m_EnemyBattleMagicInfo.iAngerValue; 
		}
		set { m_EnemyBattleMagicInfo.iAngerValue = value; }
	}
	public void AddAngerEnemy(int iAnger)
	{
		m_EnemyBattleMagicInfo.iAngerValue += iAnger + m_EnemyBattleMagicInfo.iAddAngerEffect;
	}

	public bool GetBattleResult()
	{
		return m_bBattleResult;
	}

	/// <summary>
	/// Needs m_stBattleEnemyInfo to exist already, and only SetBattleEnemyInfo creates it.
	/// </summary>
	public void SetBattleEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
	{
		m_stBattleEnemyInfo.stEnemyUserInfo = stEnemyUserInfo;
	}

	/// <summary>
	/// Reads BattleTypeValue, so the battle type must be set before this is called. The wave list
	/// from the packet is stored as is, and iTotalWave is taken from its count.
	/// </summary>
	public void SetBattleEnemyInfo(BattleStartPacket.ReceivePacket stEnemyInfo)
	{
		m_stBattleEnemyInfo = new BattleEnemyInfo();
		m_stBattleEnemyInfo.stEnemyUserInfo = stEnemyInfo.enemy;
		m_stBattleEnemyInfo.iTotalWave = stEnemyInfo.wave_list.Count;
		m_stBattleEnemyInfo.listEnemyWave = stEnemyInfo.wave_list;
		if( instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_STAGE){
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleScenario.rewardListForEachWave;
		}
		if( instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT){
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleStageEvent.rewardListForEachWave;
		}
		if( instance.BattleTypeValue == BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE){
			m_stBattleEnemyInfo.DoublelistDropReward = stEnemyInfo.resBattleStageEvent.rewardListForEachWave;
		}
	}

	public BattleEnemyInfo GetBattleEnemyInfo()
	{
		return m_stBattleEnemyInfo;
	}

	/// <summary>
	/// Returns the same flag as GetBattleResult.
	/// </summary>
	public bool GetBattleWin()
	{
		return m_bBattleResult;
	}

	public List<ResultDamageInfo> GetResultDamageList()
	{
		return m_listResultDamage;
	}

	public int GetBirthstoneCount()
	{
		return m_BirthstoneCount;
	}
	//HP Calc Result
	public void SetBattleResult(List<GameObject> listCardObject, BattleCreateManager.RESULT eResult)
	{
		// Every call rebuilds the results from scratch, so nothing carries over from an earlier
		// battle.
		m_listResultDamage.Clear();

		m_BirthstoneCount = 0;

		if( eResult == BattleCreateManager.RESULT.WIN ){
			m_bBattleResult = true;
		}
		else{
			m_bBattleResult = false;
		}

		foreach(GameObject cardObject in listCardObject)
		{
			CardAniObject cardAniObj = cardObject.GetComponent<CardAniObject>();
			// Each dead enemy card adds one to the birthstone count. Living enemy cards contribute
			// nothing.
			if( cardAniObj.GetCardForce() == FORCE_STATE.ENEMY){
				if(cardAniObj.GetDead())
				{
					m_BirthstoneCount++;
				}
			}
			else{
				// Mercenary cards on the player's side never get a damage entry.
				if(cardAniObj.GetMercenaryFlag()) continue;
				// Safe Return gives each own card a percentage chance to get no damage entry.
				// Random.Range with ints excludes the upper bound, so the roll is 0 to 9999. With
				// iSafeRateValue 25, the threshold is 2500 and rolls 0 to 2499 skip the card, a
				// 25% chance. This reads m_MeBattleMagicInfo, so SetMeMagicOnBattle must have run.
				if(m_MeBattleMagicInfo.iSafeRateValue>0){
					int iPrivValue = UnityEngine.Random.Range(0,10000);
					if(m_MeBattleMagicInfo.iSafeRateValue*100 > iPrivValue){
						continue;
					}
				}
				//HP Calc
				float damage = Mathf.Clamp(cardAniObj.GetTotalDamage(), 0, cardAniObj.GetMaxHPValue);
				float unitDamage = damage/(float)cardAniObj.GetBaseUnitHP();
				if(unitDamage <0.0f){
					unitDamage = 0.0f;
				}
				ResultDamageInfo resultDamage = new ResultDamageInfo();
				resultDamage.iSlotIdx = cardAniObj.GetCardStaticSlotID();
				resultDamage.iUnitDamage = (int)unitDamage;
				m_listResultDamage.Add(resultDamage);
			}
		}
	}

	/// <summary>
	/// Applies a heal and returns the amount actually applied. Current HP is capped at max HP, and
	/// the capped amount is taken off the card's total damage.
	/// </summary>
	public int AddRevisionTotalHP(int iAddHp, CardAniObject objTargetCard)
	{
		objTargetCard.NowHPValue += iAddHp;
		// Anything beyond max HP is taken off the heal. For example, HP 80, max 100 and a heal of
		// 30 reach 110, so the overflow of 10 leaves an effective heal of 20 and HP is set to 100.
		if(objTargetCard.NowHPValue>=objTargetCard.GetMaxHPValue){	
			int iRevisionValue = objTargetCard.NowHPValue-objTargetCard.GetMaxHPValue;
			iAddHp -= iRevisionValue;
			objTargetCard.NowHPValue = objTargetCard.GetMaxHPValue;
		}
		
		int iDamage = objTargetCard.GetTotalDamage();
		// Total damage goes down by the effective heal but never below 0. Because iDamage is also
		// the upper bound, a negative iAddHp cannot raise the damage.
		iDamage = Mathf.Clamp(iDamage-iAddHp, 0, iDamage);
		objTargetCard.SetTotlaDamge(iDamage);

		return iAddHp;
	}

	public int MultiAddRevisionTotalHP(int iMultiAddHP, CardAniObject objTargetCard)
	{
		return 0;
	}

	// Tab
	public void SetBattleTab( BATTLE_TAB tab ){
		m_eBattleTab = tab;
	}

	public BATTLE_TAB GetBattleTab(){
		return m_eBattleTab;
	}
	

	// Alliance Count
	public void SetAdventureList( List<ArmyManager.AdventurerDto> adventure_list, int AllianceCount = 0){
		m_AdventurerUserInfo = adventure_list;
		m_Alliance_Count = AllianceCount;
	}

	public List<ArmyManager.AdventurerDto> GetAdventureList(){
		return m_AdventurerUserInfo ;
	}

	public int GetAllianceCount(){
		return m_Alliance_Count;
	}
}
