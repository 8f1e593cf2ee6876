/*
 * Resolves one hero's active skill into a StoryInfo record for the battle sequence. SetActiveSkill
 * casts the table's numeric skill type to ACTIVE_SKILL_TYPE and hands off to one process method
 * per type. Each process method builds its own StoryInfo and walks the target list. For every
 * target it gets a value back from the card's damage methods or from
 * BattleManager.AddRevisionTotalHP and stores it as an ActiveSkillInfo. Damage skills also queue
 * mirror entries per target and one vampire entry in listPostOptionBuffer. SetActiveSkill then
 * stamps the attacker, turn and anger-gauge fields, which none of the process methods set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveSkillManager : MonoBehaviour
{
	#region Property
	/// <summary>
	/// Cached scene instance behind the instance property; the only state this class shares between
	/// calls.
	/// </summary>
	private static ActiveSkillManager s_Instance = null;
	/// <summary>
	/// Lazy accessor: uses the cached instance, otherwise searches the scene for one, and only if
	/// none exists creates a new GameObject carrying this component.
	/// </summary>
	public static ActiveSkillManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ActiveSkillManager)) as ActiveSkillManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("ActiveSkillManager");
					s_Instance = obj.AddComponent(typeof(ActiveSkillManager)) as ActiveSkillManager;
				}
			}
			return s_Instance;
		}
	}
	#endregion
	#region Function
	/// <summary>
	/// Drops the cached reference on quit, so any later access goes back through the scene search
	/// instead of holding a destroyed object.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Members are numbered by position from NONE = 0, so ADD_PHYSICAL_ATTACK is 1 and FIXED_HEAL
	/// is 16. HeroSkillTable.iSkillType is matched against these numbers, so inserting or
	/// reordering members changes which skill a table row triggers.
	/// </summary>
	public enum ACTIVE_SKILL_TYPE
	{
		NONE = 0,
		ADD_PHYSICAL_ATTACK,
		ADD_SPELL_ATTACK,
		PHYSICAL_DAMAGE,
		SPELL_DAMAGE,
		HEAL,
		ADD_CRITICAL,
		ADD_DEFENSE,
		ADD_AVOID,
		ADD_HP,
		SPELL_DAMAGE_ADD_HP,
		SPELL_DAMAGE_CHOICE,
		HEAL_CHOICE,
		FIXED_PER_DAMAGE,
		PER_HEAL,
		MELEE_LEECH_ATTACK,
		FIXED_HEAL

	}
	
	/// <summary>
	/// Entry point. scAttackCard is the caster and ListDamageCard the targets, which may be allies
	/// for heal types. The caster must be non-null even for PER_HEAL and FIXED_HEAL, which ignore
	/// it, because its slot and force are read after the switch.
	/// </summary>
	public StoryInfo SetActiveSkill(HeroSkillTable stActiveSkillInfo, CardAniObject scAttackCard, List<CardAniObject> ListDamageCard, int iCardTrunCount)
	{
		// NONE and any number outside the enum match no case and return this empty record, still
		// stamped and enabled below.
		StoryInfo stStoryInfo = new StoryInfo();
		
		// An out-of-range iSkillType is not rejected by the cast; it simply falls through every
		// case.
		switch((ACTIVE_SKILL_TYPE)stActiveSkillInfo.iSkillType)
		{
		case ACTIVE_SKILL_TYPE.ADD_PHYSICAL_ATTACK:
			{
				stStoryInfo = AddPhysicalAttackProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
		case ACTIVE_SKILL_TYPE.ADD_SPELL_ATTACK:
			{
				stStoryInfo = AddSpellAttackProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.PHYSICAL_DAMAGE:
			{
				stStoryInfo = PhysicalDamageProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.SPELL_DAMAGE:
			{
				stStoryInfo = SpellDamageProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.HEAL:
			{
				stStoryInfo = HealProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.ADD_CRITICAL:
			{
				stStoryInfo = AddCriticalProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.ADD_DEFENSE:
			{
				
			}
			break;
			
		case ACTIVE_SKILL_TYPE.ADD_AVOID:
			{
				
			}
			break;
			
		case ACTIVE_SKILL_TYPE.ADD_HP:
			{
				stStoryInfo = AddHpProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:
			{
				stStoryInfo = SpellDamageAddHpProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE:
			{
				stStoryInfo = SpellDamageChoiceProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.HEAL_CHOICE:
			{
				stStoryInfo = HealChoiceProcess(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE:
			{
				stStoryInfo = FixedPercentDamage(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.PER_HEAL:
			{
				stStoryInfo = PercentHeal(stActiveSkillInfo, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:
			{
				stStoryInfo = MeleeLeechAttck(stActiveSkillInfo, scAttackCard, ListDamageCard);
			}
			break;
			
		case ACTIVE_SKILL_TYPE.FIXED_HEAL:
			{
				stStoryInfo = FixedHeal(stActiveSkillInfo, ListDamageCard);
			}
			break;

		}//switch
		
		// These fields are filled here once instead of in each process method, so every skill
		// type, including those with no case, leaves with the same header data.
		stStoryInfo.bEnableStory = true;
		stStoryInfo.iAttackCard = scAttackCard.GetCardStaticSlotID();
		stStoryInfo.eAttackerForce = scAttackCard.GetCardForce();
		// Active skills are always reported as UNIT_MAGIC attacks, whether their damage is
		// physical or spell-based.
		stStoryInfo.eAttackerType = BattleManager.ATTACKER_TYPE.UNIT_MAGIC;
		stStoryInfo.iBattleTurnCount = iCardTrunCount;
		// The anger gauges are snapshots of BattleManager at this moment, taken after the process
		// method has run.
		stStoryInfo.iMeAngerGage = BattleManager.instance.AngerValueMe;
		stStoryInfo.iEnemyAngerGage = BattleManager.instance.AngerValueEnemy;
		stStoryInfo.iActiveSkillId = stActiveSkillInfo.iID;
		return stStoryInfo;
		
		
	}//StoryInfo
	
	/// <summary>
	/// Species multiplier for spell damage. HUMAN, BEAST and GHOST form a cycle: HUMAN beats BEAST,
	/// BEAST beats GHOST and GHOST beats HUMAN, each at 1.5, with 0.5 the other way round. For
	/// example, HUMAN against BEAST gives 1.5 and BEAST against HUMAN gives 0.5. LIGHT and DARK get
	/// 2.0 against each other, with no reduction in either direction. Every other pairing,
	/// including same species, stays at 1.0.
	/// </summary>
	private float AddSpeciesSpellBonus(ArmyManager.UNIT_SPECIES eOpenseCardSpecies, ArmyManager.UNIT_SPECIES eDefenseCardSpecies)
	{
		float fAddBonus = 1.0f;
		switch(eOpenseCardSpecies)
		{
		case ArmyManager.UNIT_SPECIES.HUMAN:
			{
				if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.BEAST)
				{
					fAddBonus = 1.5f;
				}
				else if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.GHOST)
				{
					fAddBonus = 0.5f;
				}//if else
			}
			break;
			
		case ArmyManager.UNIT_SPECIES.GHOST:
			{
				if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.HUMAN)
				{
					fAddBonus = 1.5f;
				}
				else if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.BEAST)
				{
					fAddBonus = 0.5f;
				}//if else
			}
			break;
			
		case ArmyManager.UNIT_SPECIES.BEAST:
			{
				if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.GHOST)
				{
					fAddBonus = 1.5f;
				}
				else if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.HUMAN)
				{
					fAddBonus = 0.5f;
				}//if else
			}
			break;
			
		case ArmyManager.UNIT_SPECIES.LIGHT:
			{
				if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.DARK)
				{
					fAddBonus = 2.0f;
				}//if
			}
			break;
			
		case ArmyManager.UNIT_SPECIES.DARK:
			{
				if(eDefenseCardSpecies == ArmyManager.UNIT_SPECIES.LIGHT)
				{
					fAddBonus = 2.0f;
				}//if
			}
			break;
		}//switch
		
		return fAddBonus;
	}//AddSpeciesSpellBonus
	
	/// <summary>
	/// Mean damage per target, for example a total of 250 over 3 targets gives 83.33, which callers
	/// truncate to 83.
	/// </summary>
	private float AveDamage(int iTotalDamage, int iCount)
	{
		float fAveDamage = 0.0f;
		// An empty target list sums to 0, so this branch returns before the division and the count
		// of 0 is never used as a divisor.
		if(iTotalDamage == 0)
		{
			fAveDamage = 0.0f;
		}
		else
		{
			fAveDamage = (float)iTotalDamage / (float)iCount;
		}
		return fAveDamage;
	}//AveDamage
	
	/// <summary>
	/// Caster-side heal: if the caster's runtime option iMagicAttackVampireMultiHP is a percentage
	/// above 0, it heals by that share of the average damage. Called once per skill, after all
	/// targets have been hit.
	/// </summary>
	private void MagicVampireMultiOptionProcess(List<BattleManager.PostBufferInfo> listPostBufferInfo, int iAveDamage, CardAniObject scOpenseCard)
	{
		if(iAveDamage <= 0)
		return;
		
		BattleManager.RunTimeOpEffectInfo stOpenseOpEffectInfo = scOpenseCard.GetUnitInfo().stRunTimeOpEffect;
		if(stOpenseOpEffectInfo.iMagicAttackVampireMultiHP > 0)
		{
			BattleManager.PostBufferInfo stPostBufferInfo = new BattleManager.PostBufferInfo();
			// For example, an average of 83 with a 20 percent option gives (int)(83 * 0.2) = 16 HP
			// before BattleManager adjusts it.
			int iTotalHeal = (int)(iAveDamage * (stOpenseOpEffectInfo.iMagicAttackVampireMultiHP * 0.01f));
			stPostBufferInfo.iDeltaHp = BattleManager.instance.AddRevisionTotalHP(iTotalHeal, scOpenseCard);
			stPostBufferInfo.eOptionType = ArmyBufferManager.OPTION_EFFECT_TYPE.MAGIC_ATTACK_VAMPIRE_MULTI_HP;
			// The entry records the HP that AddRevisionTotalHP returned, not the requested 16, and
			// is queued only when that value is positive.
			if(stPostBufferInfo.iDeltaHp > 0)
			{
				listPostBufferInfo.Add(stPostBufferInfo);
			}//if
			
		}//if
		
	}//MagicVampireMultiOptionProcess
	
	/// <summary>
	/// Defender-side reflection: if the target's runtime option iMagicAtackMirrorMultiDamage is
	/// above 0, that percentage of the damage it took goes back to the caster. Called once per
	/// target inside each damage loop.
	/// </summary>
	private void MagicMirrorMultiOptionProcess(List<BattleManager.PostBufferInfo> listPostBufferInfo,int iDamage, CardAniObject scOpenseCard, CardAniObject scDefenseCard)
	{
		if(iDamage <= 0)
		return;
		
		BattleManager.RunTimeOpEffectInfo stRunTimeDefenseEffectInfo = scDefenseCard.GetUnitInfo().stRunTimeOpEffect;
		if(stRunTimeDefenseEffectInfo.iMagicAtackMirrorMultiDamage > 0)
		{
			BattleManager.PostBufferInfo stPostBufferInfo = new BattleManager.PostBufferInfo();
			// For example, 120 damage with a 50 percent option reflects (int)(120 * 0.5) = 60.
			stPostBufferInfo.iDeltaHp = (int)(iDamage * (stRunTimeDefenseEffectInfo.iMagicAtackMirrorMultiDamage * 0.01f));
			stPostBufferInfo.eOptionType = ArmyBufferManager.OPTION_EFFECT_TYPE.MAGIC_ATTACK_MIRROR_MULTI_HP;
			// The caster is told about the reflected amount before the positive check, so a value
			// of 0 still reaches it, but only positive values are queued.
			scOpenseCard.SetMirroDamageOnCreate(stPostBufferInfo.iDeltaHp);
			if(stPostBufferInfo.iDeltaHp > 0)
			{
				listPostBufferInfo.Add(stPostBufferInfo);
			}//if
		}//if
	}//MagicMirrorMultiOptionProcess
	
	
	/// <summary>
	/// Physical hit on every target with the caster's full attack, damage scaled by fParamFirst.
	/// For example, an attack of 200 with fParamFirst 1.5 becomes 300 before the card method is
	/// called with a multiplier of 1.0.
	/// </summary>
	private StoryInfo AddPhysicalAttackProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			// GetTotalAttack is rolled separately for each target, so critical flags can differ
			// between targets.
			BattleManager.AttackInfo attackInfo = scOpenseCard.GetTotalAttack(scDefenseCard);
			attackInfo.iDamage = (int)((float)attackInfo.iDamage * stActiveSkillTableInfo.fParamFirst);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillDamageOnCreate(attackInfo, 1.0f);
			stActiveSkillInfo.bCritical = attackInfo.bCritical;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			// Mirror is resolved per target from the value actually received. The vampire heal
			// waits for the sum below.
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer,stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage+=stActiveSkillInfo.iReceiveValue;
			
			
		}//foreach
		
		// The sum covers every target, including ones that took 0, so zeros lower the average the
		// vampire heal is based on.
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
	}//AddPhysicalAttackProcess
	
	/// <summary>
	/// Spell hit on every target. Unlike SPELL_DAMAGE, fParamFirst scales the caster's spell once
	/// before the loop, and the card method then gets a multiplier of 1.0.
	/// </summary>
	private StoryInfo AddSpellAttackProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		int iSpell = (int)(scOpenseCard.GetUnitInfo().iSpell * stActiveSkillTableInfo.fParamFirst);
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			// Truncated twice: a spell of 100 with fParamFirst 1.25 gives 125, and against a 1.5
			// species bonus it gives (int)187.5 = 187.
			int iAddSpeciesSpell = (int)(iSpell * AddSpeciesSpellBonus((ArmyManager.UNIT_SPECIES)scOpenseCard.GetUnitInfo().iSpeciesType, (ArmyManager.UNIT_SPECIES)scDefenseCard.GetUnitInfo().iSpeciesType));
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillSpellDamageOnCreate(iAddSpeciesSpell, 1.0f);
			// Spell damage is never reported as critical.
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer, stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage += stActiveSkillInfo.iReceiveValue;
			
		}//foreach
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}//AddSpellAttackProcess
	
	/// <summary>
	/// Same flow as ADD_PHYSICAL_ATTACK, except the damage in AttackInfo stays unscaled and
	/// fParamFirst is passed to the card method as its multiplier.
	/// </summary>
	private StoryInfo PhysicalDamageProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			BattleManager.AttackInfo stAttackInfo = scOpenseCard.GetTotalAttack(scDefenseCard);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillDamageOnCreate(stAttackInfo, stActiveSkillTableInfo.fParamFirst);
			stActiveSkillInfo.bCritical = stAttackInfo.bCritical;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer, stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage += stActiveSkillInfo.iReceiveValue;

		}//foreach
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}
	
	/// <summary>
	/// Spell hit on every target with species bonus. fParamFirst is passed to the card method as
	/// the multiplier, unlike ADD_SPELL_ATTACK, which applies it to the spell beforehand.
	/// </summary>
	private StoryInfo SpellDamageProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			// Recomputed per target because the species bonus depends on each defender.
			int iSpell = (int)(scOpenseCard.GetUnitInfo().iSpell * AddSpeciesSpellBonus((ArmyManager.UNIT_SPECIES)scOpenseCard.GetUnitInfo().iSpeciesType, (ArmyManager.UNIT_SPECIES)scDefenseCard.GetUnitInfo().iSpeciesType));
			
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillSpellDamageOnCreate(iSpell, stActiveSkillTableInfo.fParamFirst);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer, stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage += stActiveSkillInfo.iReceiveValue;

		}//foreach
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}

	/// <summary>
	/// Flat heal for every card in the list: one amount, the caster's spell times fParamFirst,
	/// applied to each target. Queues no mirror or vampire entries.
	/// </summary>
	private StoryInfo HealProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		
		int iHeal = (int)(scOpenseCard.GetUnitInfo().iSpell * stActiveSkillTableInfo.fParamFirst);
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			// Records what AddRevisionTotalHP returns, which can differ from iHeal.
			stActiveSkillInfo.iReceiveValue = BattleManager.instance.AddRevisionTotalHP(iHeal, scDefenseCard);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			
		}//foreach
		
		return stStoryInfo;
		
	}
	
	/// <summary>
	/// Damage with forced or boosted critical, where both table parameters go to
	/// GetMaxCriticalTotalAttack. This path queues no mirror or vampire entries, unlike the other
	/// physical skills.
	/// </summary>
	private StoryInfo AddCriticalProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			BattleManager.AttackInfo attackInfo = scOpenseCard.GetMaxCriticalTotalAttack(scDefenseCard, stActiveSkillTableInfo.fParamFirst, stActiveSkillTableInfo.fParamSecond);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillDamageOnCreate(attackInfo, 1.0f);
			stActiveSkillInfo.bCritical = attackInfo.bCritical;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			
		}//foreach
		return stStoryInfo;
		
	}
	
	private StoryInfo AddDefenseProcess()
	{
		StoryInfo stStoryInfo = new StoryInfo();
		
		return stStoryInfo;
		
	}
	
	private StoryInfo AddAvoidProcess()
	{
		StoryInfo stStoryInfo = new StoryInfo();
		
		return stStoryInfo;
		
	}
	
	/// <summary>
	/// Caster gain: raises its max HP and current HP by the factor fParamSecond, then heals each
	/// target by the caster's spell times fParamFirst.
	/// </summary>
	private StoryInfo AddHpProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		
		// With max 1000, current 600 and fParamSecond 1.2, the new max is 1200, the scaled current
		// HP is 720 and the amount to add is 720 - 600 = 120.
		int iOpenseMaxHp = (int)(scOpenseCard.GetMaxHPValue * stActiveSkillTableInfo.fParamSecond);
		int NowHp = (int)(scOpenseCard.NowHPValue * stActiveSkillTableInfo.fParamSecond);
		int iOpenseNowHp = NowHp - scOpenseCard.NowHPValue;
		// The new maximum is set before the HP gain is applied.
		scOpenseCard.SetMaxHP(iOpenseMaxHp);
		iOpenseNowHp = BattleManager.instance.AddRevisionTotalHP(iOpenseNowHp, scOpenseCard);
		// iOpenseFirstValue holds the new maximum and iOpenseSecondValue the HP gain that
		// AddRevisionTotalHP actually returned.
		stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue = iOpenseMaxHp;
		stStoryInfo.stActiveSkillOpenseInfo.iOpenseSecondValue = iOpenseNowHp;
		
		
		// The target heal is computed once from the caster's spell and is unrelated to the HP
		// scaling above.
		int iDefeseHp = (int)(scOpenseCard.GetUnitInfo().iSpell * stActiveSkillTableInfo.fParamFirst);
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = BattleManager.instance.AddRevisionTotalHP(iDefeseHp, scDefenseCard);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);

			
		}//foreach	
		
		return stStoryInfo;	

		
	}

	/// <summary>
	/// Spell damage like ADD_SPELL_ATTACK, plus a caster heal worth fParamSecond of the average
	/// damage dealt.
	/// </summary>
	private StoryInfo SpellDamageAddHpProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iSpell = (int)(scOpenseCard.GetUnitInfo().iSpell * stActiveSkillTableInfo.fParamFirst);
		int iAveDamage = 0;
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			int iAddSpeciesSpell = (int)(iSpell * AddSpeciesSpellBonus((ArmyManager.UNIT_SPECIES)scOpenseCard.GetUnitInfo().iSpeciesType, (ArmyManager.UNIT_SPECIES)scDefenseCard.GetUnitInfo().iSpeciesType));
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillSpellDamageOnCreate(iAddSpeciesSpell, 1.0f);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer, stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage += stActiveSkillInfo.iReceiveValue;
			
		}//foreach
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		// For example, targets taking 200 and 100 average 150, and with fParamSecond 0.5 the
		// caster heals 75. The value AddRevisionTotalHP returns is stored in iOpenseFirstValue.
		int iOpenseHp = (int)(fAveDamage * stActiveSkillTableInfo.fParamSecond);
		stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue = BattleManager.instance.AddRevisionTotalHP(iOpenseHp, scOpenseCard);
		// The vampire option stacks on top of the skill's own heal, and both use the same average.
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}//SpellDamageAddHpProcess
	
	/// <summary>
	/// Spell damage where the caller's list order matters. Index 0 is the chosen target and gets
	/// fParamFirst; every later card gets fParamSecond.
	/// </summary>
	private StoryInfo SpellDamageChoiceProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		// An index loop rather than foreach because the multiplier depends on position.
		for(int i = 0; i < ListDefenseCard.Count; i++)
		{
			int iSpell = (int)(scOpenseCard.GetUnitInfo().iSpell * AddSpeciesSpellBonus((ArmyManager.UNIT_SPECIES)scOpenseCard.GetUnitInfo().iSpeciesType, (ArmyManager.UNIT_SPECIES)ListDefenseCard[i].GetUnitInfo().iSpeciesType));
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = ListDefenseCard[i].GetCardStaticSlotID();
			if(i > 0)
			{
				stActiveSkillInfo.iReceiveValue = ListDefenseCard[i].SetActiveSkillSpellDamageOnCreate(iSpell, stActiveSkillTableInfo.fParamSecond);
			}
			else
			{
				stActiveSkillInfo.iReceiveValue = ListDefenseCard[i].SetActiveSkillSpellDamageOnCreate(iSpell, stActiveSkillTableInfo.fParamFirst);
			}//if else
			
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer,stActiveSkillInfo.iReceiveValue, scOpenseCard, ListDefenseCard[i]);
			iAveDamage+=stActiveSkillInfo.iReceiveValue;

		}//for
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}//SpellDamageChoiceProcess
	
	/// <summary>
	/// Heal on every target, doubled for targets whose HP ratio falls below fParamSecond.
	/// </summary>
	private StoryInfo HealChoiceProcess(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iHeal = (int)(scOpenseCard.GetUnitInfo().iSpell * stActiveSkillTableInfo.fParamFirst);
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			int iRealHeal = iHeal;
			// Compares NowHPValue divided by GetMaxHPValue, exactly as those properties evaluate,
			// against the table threshold.
			if(scDefenseCard.NowHPValue/scDefenseCard.GetMaxHPValue < stActiveSkillTableInfo.fParamSecond)
			{
				iRealHeal = iHeal * 2; //2배회복..
			}
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = BattleManager.instance.AddRevisionTotalHP(iRealHeal, scDefenseCard);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			
		}//foreach
		return stStoryInfo;
		
	}//HealChoiceProcess
	
	/// <summary>
	/// Damage equal to a share of each target's current HP, ignoring the caster's attack, spell and
	/// species. For example, 800 HP with fParamFirst 0.1 gives 80, passed to the card's
	/// fixed-damage method.
	/// </summary>
	private StoryInfo FixedPercentDamage(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		int iAveDamage = 0;
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			int iDamage = (int)(scDefenseCard.NowHPValue * stActiveSkillTableInfo.fParamFirst);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillFixedDamageOnCreate(iDamage);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer, stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage+=stActiveSkillInfo.iReceiveValue;

		}//foreach	
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
			
	}//FixedPercentDamage
	
	/// <summary>
	/// Heal each target by a share of its own max HP. For example, max 1000 with fParamFirst 0.3
	/// requests 300. The caster is not involved.
	/// </summary>
	private StoryInfo PercentHeal(HeroSkillTable stActiveSkillTableInfo, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			int iHp = (int)(scDefenseCard.GetMaxHPValue * stActiveSkillTableInfo.fParamFirst);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = BattleManager.instance.AddRevisionTotalHP(iHp, scDefenseCard);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);

		}//foreach	
		
		return stStoryInfo;
		
	}
	
	/// <summary>
	/// Physical hit like ADD_PHYSICAL_ATTACK, after which the caster heals fParamSecond of the
	/// average damage. The result is stored in iOpenseFirstValue, and the vampire option may add a
	/// further heal.
	/// </summary>
	private StoryInfo MeleeLeechAttck(HeroSkillTable stActiveSkillTableInfo, CardAniObject scOpenseCard, List<CardAniObject> ListDefenseCard)
	{
		int iAveDamage = 0;
		StoryInfo stStoryInfo = new StoryInfo();
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			BattleManager.AttackInfo stAttackInfo = scOpenseCard.GetTotalAttack(scDefenseCard);
			stAttackInfo.iDamage = (int)(stAttackInfo.iDamage * stActiveSkillTableInfo.fParamFirst);
			
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = scDefenseCard.SetActiveSkillDamageOnCreate(stAttackInfo, 1.0f);
			stActiveSkillInfo.bCritical = stAttackInfo.bCritical;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);
			MagicMirrorMultiOptionProcess(stStoryInfo.listPostOptionBuffer,stActiveSkillInfo.iReceiveValue, scOpenseCard, scDefenseCard);
			iAveDamage += stActiveSkillInfo.iReceiveValue;

		}//foreach
		
		float fAveDamage = AveDamage(iAveDamage, ListDefenseCard.Count);
		int iHp = (int)(fAveDamage * stActiveSkillTableInfo.fParamSecond);
		stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue = BattleManager.instance.AddRevisionTotalHP(iHp, scOpenseCard);
		MagicVampireMultiOptionProcess(stStoryInfo.listPostOptionBuffer, (int)fAveDamage, scOpenseCard);
		return stStoryInfo;
		
	}//MeleeLeechAttck
	
	/// <summary>
	/// Heal each target by fParamFirst read as a flat amount, with the fraction dropped, for
	/// example 150.7 gives 150.
	/// </summary>
	private StoryInfo FixedHeal(HeroSkillTable stActiveSkillTableInfo, List<CardAniObject> ListDefenseCard)
	{
		StoryInfo stStoryInfo = new StoryInfo();
		foreach(CardAniObject scDefenseCard in ListDefenseCard)
		{
			ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo = new ActiveSkillManager.ActiveSkillInfo();
			stActiveSkillInfo.iReceiveEffectCardIndex = scDefenseCard.GetCardStaticSlotID();
			stActiveSkillInfo.iReceiveValue = BattleManager.instance.AddRevisionTotalHP((int)stActiveSkillTableInfo.fParamFirst, scDefenseCard);
			stActiveSkillInfo.bCritical = false;
			stStoryInfo.listActiveSkillInfo.Add(stActiveSkillInfo);

		}//foreach	
		
		return stStoryInfo;
	}//FixedHeal
	
	
	/// <summary>
	/// Per-target result in StoryInfo.listActiveSkillInfo. iReceiveValue is the damage or HP change
	/// returned for that card, whatever the requested amount was.
	/// </summary>
	public class ActiveSkillInfo
	{	
		public int iReceiveValue = 0;
		public bool bCritical = false;
		public int iReceiveEffectCardIndex = -1; // 스킬 적용대상 카드 영역 인덱스.
	
	}//ActiveSkillInfo
	
	/// <summary>
	/// Caster-side results. ADD_HP fills both values. SPELL_DAMAGE_ADD_HP and MELEE_LEECH_ATTACK
	/// fill only the first with the caster's heal. Every other skill leaves both at 0.
	/// </summary>
	public class ActiveSkillOpenseInfo
	{
		public int iOpenseFirstValue = 0;
		public int iOpenseSecondValue = 0;
		
	}
	#endregion
}
