/*
 * Computes battle stats for both sides from option effects. Before battle, SetAllOptionEffectMe
 * and SetAllOptionEffectEnemy copy the given item and set options into a per-side list and add the
 * leader hero's skill; the _MyArmy and _EnemyArmy getters then read that list. Each stat sums the
 * options of one type, filtered by whether the unit is a hero or a regular unit. Multiplier stats
 * scale base + growth + item by (1 + sum%). Defense and resist become ratios, while critical,
 * elastic, avoid and accuracy stay in 1/100 % units.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyBufferManager : MonoBehaviour
{
	//==================================================================================================================
	// Attribute
	//==================================================================================================================
	// 옵션 효과 타입 : tb_optionlist 의 iID (아이템 iOptionFirst/iOptionSecond, 세트 iSetOption, 영웅 iHeroSkill 이 이 값을 가진다)
	// MULTI : iParam01 % 만큼 곱해서 증가,  ADD : iParam01 만큼 더함 (확률/비율 수치는 1/100 % 단위, 10000 = 100%)
	public enum OPTION_EFFECT_TYPE
	{
		NONE = 0,
		ATTACK_MULTI = 1,					// 공격력 %
		SPELL_MULTI = 2,					// 마력 %
		FIRSTSTRIKE_MULTI = 3,				// 민첩 %
		HP_MULTI = 4,						// 생명 %
		DEFENSE_ADD = 5,					// 방어 (1/100 %)
		MAGIC_RESIST_ADD = 6,				// 마법 저항 (1/100 %)
		CRITICAL_ADD = 7,					// 치명타 확률 (1/100 %)
		ACCURACY_ADD = 8,					// 명중 (1/100 %)
		AVOID_ADD = 9,						// 회피 (1/100 %)
		ELASTIC_ADD = 10,					// 탄성 (1/100 %)
		CRITICAL_DAMAGE_MULTI = 11,			// 치명타 피해 %
		SKILL_RUN_RATE_ADD = 12,			// 영웅 스킬 발동 확률 %
		ATTACK_VAMPIRE_MULTI_HP = 13,		// 물리 공격 피해의 % 만큼 HP 흡수
		ATTACK_MIRROR_MULTI_HP = 14,		// 받은 물리 피해의 % 만큼 반사
		MAGIC_ATTACK_VAMPIRE_MULTI_HP = 15,	// 스킬 공격 피해의 % 만큼 HP 흡수
		MAGIC_ATTACK_MIRROR_MULTI_HP = 16,	// 받은 스킬 피해의 % 만큼 반사
	}

	// 옵션 적용 대상 : tb_unit 의 iObjectType 과 같은 값 (영웅 스킬 대상 타입)
	public enum OPTION_APPLY_TYPE
	{
		ALL = 0,
		HERO = 1,
		ARMY = 2,
	}

	/// <summary>
	/// One option entry; the stat getters use iParam01 as its value.
	/// </summary>
	public struct OptionEffectInfo
	{
		public int iSetOptionIndex;				// 세트 옵션이면 세트 번호, 아니면 0
		public OPTION_EFFECT_TYPE eOptionType;
		public int iParam01;
		public int iParam02;
		/// <summary>
		/// ALL applies to every unit, while HERO and ARMY limit the entry in GetOptionEffectValue.
		/// </summary>
		public OPTION_APPLY_TYPE eApplyType;
	}

	// 치명타 기본 피해 배율
	private float m_fCriticalBaseRate = 1.5f;

	/// <summary>
	/// Per-side effect lists rebuilt by SetAllOptionEffect. Until that runs they are empty, so
	/// every multiplier is 1 and every added value is 0.
	/// </summary>
	private List<OptionEffectInfo> m_listOptionEffectMe = new List<OptionEffectInfo>();
	private List<OptionEffectInfo> m_listOptionEffectEnemy = new List<OptionEffectInfo>();


	//==================================================================================================================
	// Singletone
	//==================================================================================================================
	private static ArmyBufferManager s_Instance = null;
	/// <summary>
	/// Lazy singleton: it finds an existing component in the scene or creates a GameObject that
	/// carries one.
	/// </summary>
	public static ArmyBufferManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ArmyBufferManager)) as ArmyBufferManager;

				if (s_Instance == null)
				{
					GameObject container = new GameObject("ArmyBufferManager");
					s_Instance = container.AddComponent(typeof(ArmyBufferManager)) as ArmyBufferManager;
				}
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	//==================================================================================================================
	// Option Effect Setting
	//==================================================================================================================
	// 아군 : 장착 아이템, 세트 옵션 + 리더 영웅 스킬
	public void SetAllOptionEffectMe(List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listBattleUnitInfo)
	{
		SetAllOptionEffect(m_listOptionEffectMe, listOptionEffect, listBattleUnitInfo);
	}

	// 적군 : 웨이브마다 그 웨이브의 아이템, 세트 옵션 + 리더 영웅 스킬
	public void SetAllOptionEffectEnemy(List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listBattleUnitInfo, int iWaveCount)
	{
		SetAllOptionEffect(m_listOptionEffectEnemy, listOptionEffect, listBattleUnitInfo);
	}

	private void SetAllOptionEffect(List<OptionEffectInfo> listArmyEffect, List<OptionEffectInfo> listOptionEffect, List<ArmyManager.SendBattleUnitInfo> listBattleUnitInfo)
	{
		// Clear followed by AddRange copies the caller's entries. A later call replaces the list
		// instead of adding to it, and later changes to the caller's list do not carry over.
		listArmyEffect.Clear();
		listArmyEffect.AddRange(listOptionEffect);

		// 첫번째 슬롯(리더) 영웅의 리더 스킬
		if(listBattleUnitInfo.Count > 0)
		{
			UnitTable stLeaderTable = TableManager.instance.GetUnitTableOnStaticId(listBattleUnitInfo[0].unitInfo.iStaticUnitId);

			// Non-hero leaders and heroes with iHeroSkill 0 add nothing. The skill number is cast
			// straight to OPTION_EFFECT_TYPE and iObjectType to OPTION_APPLY_TYPE, so the table
			// values must match those enums.
			if(stLeaderTable.bHero == (int)BattleManager.HERO_TYPE.HERO && stLeaderTable.iHeroSkill > 0)
			{
				OptionEffectInfo optionEffectInfo;
				optionEffectInfo.eOptionType = (OPTION_EFFECT_TYPE)stLeaderTable.iHeroSkill;
				optionEffectInfo.iParam01 = stLeaderTable.iHeroSkillParam1;
				optionEffectInfo.iParam02 = stLeaderTable.iHeroSkillParam2;
				optionEffectInfo.iSetOptionIndex = 0;
				optionEffectInfo.eApplyType = (OPTION_APPLY_TYPE)stLeaderTable.iObjectType;

				listArmyEffect.Add(optionEffectInfo);
			}
		}
	}

	// 해당 타입 옵션 수치 합 (대상이 맞는 것만)
	private float GetOptionEffectValue(List<OptionEffectInfo> listArmyEffect, OPTION_EFFECT_TYPE eOptionType, int iHero)
	{
		float fValue = 0.0f;

		foreach(OptionEffectInfo effect in listArmyEffect)
		{
			if(effect.eOptionType != eOptionType) continue;

			// HERO entries count only for heroes and ARMY entries only for regular units. For
			// example, ATTACK_MULTI entries of 10 (ALL), 20 (HERO) and 5 (ARMY) sum to 30 for a
			// hero and 15 for a unit.
			if(effect.eApplyType == OPTION_APPLY_TYPE.HERO && iHero != (int)BattleManager.HERO_TYPE.HERO) continue;
			if(effect.eApplyType == OPTION_APPLY_TYPE.ARMY && iHero != (int)BattleManager.HERO_TYPE.UNIT) continue;

			fValue += effect.iParam01;
		}

		return fValue;
	}

	private float GetMultiValue(List<OptionEffectInfo> listArmyEffect, OPTION_EFFECT_TYPE eOptionType, int iHero)
	{
		// Turns a percent sum into a factor: 30 gives 1.3 and 0 gives 1.0.
		return 1.0f + GetOptionEffectValue(listArmyEffect, eOptionType, iHero) * 0.01f;
	}

	//==================================================================================================================
	// Unit Status
	//==================================================================================================================
	// (유닛 기본 + 성장 + 아이템) * 옵션 %
	private float GetAttack(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(stArmyUnitOnServer.unitInfo.iStaticUnitId);
		// Example: table iAttack 100, growth 20, item 30 and 30% ATTACK_MULTI give (100+20+30)*1.3
		// = 195. The percent applies to the item bonus too, not only the base.
		float fAttack = stUnitTable.iAttack + stArmyUnitOnServer.unitInfo.iUnitAddAtt + stItemBufferInfo.fAttack;

		return fAttack * GetMultiValue(listArmyEffect, OPTION_EFFECT_TYPE.ATTACK_MULTI, stUnitTable.bHero);
	}

	private float GetSpell(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(stArmyUnitOnServer.unitInfo.iStaticUnitId);
		float fSpell = stUnitTable.iSpell + stArmyUnitOnServer.unitInfo.iUnitAddSpell + stItemBufferInfo.fSpell;

		return fSpell * GetMultiValue(listArmyEffect, OPTION_EFFECT_TYPE.SPELL_MULTI, stUnitTable.bHero);
	}

	private float GetFirstStrike(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(stArmyUnitOnServer.unitInfo.iStaticUnitId);
		float fFirstStrike = stUnitTable.iFirstStrike + stArmyUnitOnServer.unitInfo.iUnitAddSpd + stItemBufferInfo.fFirstStrike;

		return fFirstStrike * GetMultiValue(listArmyEffect, OPTION_EFFECT_TYPE.FIRSTSTRIKE_MULTI, stUnitTable.bHero);
	}

	// 유닛 1기의 HP
	private float GetTotalHP(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(stArmyUnitOnServer.unitInfo.iStaticUnitId);
		float fHP = stUnitTable.iHP + stArmyUnitOnServer.unitInfo.iUnitAddHp + stItemBufferInfo.fHP;

		return fHP * GetMultiValue(listArmyEffect, OPTION_EFFECT_TYPE.HP_MULTI, stUnitTable.bHero);
	}

	// 방어, 마법 저항은 1/100 % 단위를 비율(1.0 = 100%)로 바꾼다.
	private float GetDefense(List<OptionEffectInfo> listArmyEffect, float fDefense, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		// Example: base 1500, item 500 and option 1000 add to 3000, which times 0.0001 gives 0.3,
		// or 30%.
		return (fDefense + stItemBufferInfo.fDefense + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.DEFENSE_ADD, iHero)) * 0.0001f;
	}

	private float GetMagicResist(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		// Unlike defense, no base value is passed in; only items and options count.
		return (stItemBufferInfo.fMagicRes + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.MAGIC_RESIST_ADD, iHero)) * 0.0001f;
	}

	// 치명타, 탄성, 회피, 명중은 1/100 % 단위 그대로 (10000 = 100%)
	private float GetCritical(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		// Returned unscaled, where 10000 means 100%, so callers must compare in the same unit.
		return stItemBufferInfo.fAttackCrit + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.CRITICAL_ADD, iHero);
	}

	private float GetElastic(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return stItemBufferInfo.fElasticity + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.ELASTIC_ADD, iHero);
	}

	private float GetAvoid(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return stItemBufferInfo.fAvoid + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.AVOID_ADD, iHero);
	}

	private float GetAccuracy(List<OptionEffectInfo> listArmyEffect, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return stItemBufferInfo.fAccuracy + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.ACCURACY_ADD, iHero);
	}

	// 영웅 스킬 발동 확률 (%)
	private float GetTotalSkillRunRate(List<OptionEffectInfo> listArmyEffect, int iPercent, int iHero)
	{
		// Adds percent points directly: a base of 20 and an option of 5 give 25.
		return iPercent + GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.SKILL_RUN_RATE_ADD, iHero);
	}

	// 흡혈, 반사 (%) : 전투 중 BattleCreateManager, ActiveSkillManager 가 사용한다.
	private BattleManager.RunTimeOpEffectInfo GetTotalRunTimeEffect(List<OptionEffectInfo> listArmyEffect, int iHero)
	{
		BattleManager.RunTimeOpEffectInfo stRunTimeOpEffect = new BattleManager.RunTimeOpEffectInfo();

		// Summed percents are truncated to int; for example, options of 12 and 8 give 20.
		stRunTimeOpEffect.iPysicalAttackVampireMultiHP = (int)GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP, iHero);
		stRunTimeOpEffect.iMagicAttackVampireMultiHP = (int)GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.MAGIC_ATTACK_VAMPIRE_MULTI_HP, iHero);
		stRunTimeOpEffect.iPysicalAttackMirrorMultiDamage = (int)GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP, iHero);
		stRunTimeOpEffect.iMagicAtackMirrorMultiDamage = (int)GetOptionEffectValue(listArmyEffect, OPTION_EFFECT_TYPE.MAGIC_ATTACK_MIRROR_MULTI_HP, iHero);

		return stRunTimeOpEffect;
	}

	//==================================================================================================================
	// My Army
	//==================================================================================================================
	public float GetAttack_MyArmy(ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		// Attack fetches the item buffer from BattleUserManager itself, while the other getters
		// take it from the caller.
		return GetAttack(m_listOptionEffectMe, BattleUserManager.instance.GetItemBufferMeInfo(), stArmyUnitOnServer);
	}

	public float GetDefense_MyArmy(float fDefense, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetDefense(m_listOptionEffectMe, fDefense, stItemBufferInfo, iHero);
	}

	public float GetSpell_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetSpell(m_listOptionEffectMe, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetMagicResist_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetMagicResist(m_listOptionEffectMe, stItemBufferInfo, iHero);
	}

	public float GetCritical_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetCritical(m_listOptionEffectMe, stItemBufferInfo, iHero);
	}

	public float GetElastic_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetElastic(m_listOptionEffectMe, stItemBufferInfo, iHero);
	}

	public float GetAvoid_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetAvoid(m_listOptionEffectMe, stItemBufferInfo, iHero);
	}

	public float GetAccuracy_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetAccuracy(m_listOptionEffectMe, stItemBufferInfo, iHero);
	}

	public float GetFirstStrike_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetFirstStrike(m_listOptionEffectMe, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetTotalHP_MyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetTotalHP(m_listOptionEffectMe, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetTotalSkillRunRate_MeArmy(int iPercent, int iHero)
	{
		return GetTotalSkillRunRate(m_listOptionEffectMe, iPercent, iHero);
	}

	public BattleManager.RunTimeOpEffectInfo GetTotalRunTimeEffect_MyArmy(int iHero)
	{
		return GetTotalRunTimeEffect(m_listOptionEffectMe, iHero);
	}

	//==================================================================================================================
	// Enemy Army
	//==================================================================================================================
	public float GetAttack_EnemyArmy(ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		// The enemy getters mirror the _MyArmy ones but read the enemy option list, and here the
		// enemy item buffer.
		return GetAttack(m_listOptionEffectEnemy, BattleUserManager.instance.GetItemBufferEnemyInfo(), stArmyUnitOnServer);
	}

	public float GetDefense_EnemyArmy(float fDefense, BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetDefense(m_listOptionEffectEnemy, fDefense, stItemBufferInfo, iHero);
	}

	public float GetSpell_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetSpell(m_listOptionEffectEnemy, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetMagicResist_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetMagicResist(m_listOptionEffectEnemy, stItemBufferInfo, iHero);
	}

	public float GetCritical_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetCritical(m_listOptionEffectEnemy, stItemBufferInfo, iHero);
	}

	public float GetElastic_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetElastic(m_listOptionEffectEnemy, stItemBufferInfo, iHero);
	}

	public float GetAvoid_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetAvoid(m_listOptionEffectEnemy, stItemBufferInfo, iHero);
	}

	public float GetAccuracy_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, int iHero)
	{
		return GetAccuracy(m_listOptionEffectEnemy, stItemBufferInfo, iHero);
	}

	public float GetFirstStrike_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetFirstStrike(m_listOptionEffectEnemy, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetTotalHP_EnemyArmy(BattleUserManager.BattleUserInfo stItemBufferInfo, ArmyManager.SendBattleUnitInfo stArmyUnitOnServer)
	{
		return GetTotalHP(m_listOptionEffectEnemy, stItemBufferInfo, stArmyUnitOnServer);
	}

	public float GetTotalSkillRunRate_EnemyArmy(int iPercent, int iHero)
	{
		return GetTotalSkillRunRate(m_listOptionEffectEnemy, iPercent, iHero);
	}

	public BattleManager.RunTimeOpEffectInfo GetTotalRunTimeEffect_EnemyArmy(int iHero)
	{
		return GetTotalRunTimeEffect(m_listOptionEffectEnemy, iHero);
	}

	//==================================================================================================================
	// Battle
	//==================================================================================================================
	// 기본 데미지 : 공격력 * 남은 유닛 수
	public float OnBattleAttack(GameObject objAttacker, CardAniObject scDefender)
	{
		CardAniObject scAttacker = objAttacker.GetComponent<CardAniObject>();

		// Per-unit attack from the card's unit info times the units still alive; for example, 50
		// attack with 8 units left gives 400.
		return scAttacker.GetUnitInfo().iAttack * scAttacker.GetNowUnitNumber();
	}

	// 치명타 피해 배율 : 기본 배율 + 옵션 %
	public float GetCriticalRate(BattleManager.FORCE_STATE eForceState)
	{
		// Any force state other than ME reads the enemy list.
		List<OptionEffectInfo> listArmyEffect = (eForceState == BattleManager.FORCE_STATE.ME) ? m_listOptionEffectMe : m_listOptionEffectEnemy;

		float fRate = m_fCriticalBaseRate;

		foreach(OptionEffectInfo effect in listArmyEffect)
		{
			// Counts every CRITICAL_DAMAGE_MULTI entry regardless of eApplyType, unlike
			// GetOptionEffectValue. For example, options of 20 and 30 give 1.5 + 0.5 = 2.0.
			if(effect.eOptionType == OPTION_EFFECT_TYPE.CRITICAL_DAMAGE_MULTI)
			{
				fRate += effect.iParam01 * 0.01f;
			}
		}

		return fRate;
	}
}
