/*
 * Pre-computes a whole battle for one wave without animating it, and returns the recorded sequence
 * of actions as a RoundInfo that the caller can replay later. CreateBattleStory repeats rounds. At
 * the start of each round, the living cards are sorted by first strike. Each card then either
 * records that it is dead, runs its active skill, or makes a normal attack on a random living
 * enemy. After each action the anger gauges are checked, and the side that has reached 100 casts
 * its next magic. Every action mutates the cards' HP and stats right away through their "OnCreate"
 * methods, so later steps see the changed state. The loop ends when one side is wiped out or the
 * round cap is hit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A scene singleton that holds per-simulation counters. Because those counters live on the
/// instance, CreateBattleStory resets them at its start and is not meant to be run twice at the
/// same time.
/// </summary>
public class BattleCreateManager : MonoBehaviour
{
	/// <summary>
	/// Round cap for one simulation. Start overwrites whatever the inspector holds with 30. When
	/// the cap is reached without a WIN or NEXT_WAVE, the result becomes LOSE.
	/// </summary>
	public int m_iMaxRound;
	
	/// <summary>
	/// Number of times each side's magic list has been restarted from its first entry.
	/// UseMagicProcess compares it against the rotate count from BattleManager.
	/// </summary>
	private int m_iMeMagicRotateCount;
	private int m_iEnemyMagicRotateCount;
	/// <summary>
	/// Index of the next magic in each side's magic list. It also counts how many casts have been
	/// made in the current pass through the list.
	/// </summary>
	private int m_iMeMagicUseCount;
	private int m_iEnemyMagicUseCount;
	
	/// <summary>
	/// Set by every result check and by the round cap. The round loop and the per-card loop both
	/// stop as soon as it turns true.
	/// </summary>
	private bool m_bEndGame;
	private RESULT m_eGameResult;
	
	/// <summary>
	/// Story under construction. CreateBattleStory replaces it each call, so a previously returned
	/// RoundInfo is not reused.
	/// </summary>
	private RoundInfo m_stRoundStory;
	
	
	/// <summary>
	/// Outcome of a result check. CONTINUE is the only value that lets the simulation keep going
	/// (see DecideResult).
	/// </summary>
	public enum RESULT
	{
		CONTINUE,
		WIN,
		LOSE,
		DRAW,
		NEXT_WAVE
	}
	
	/// <summary>
	/// Slot and final damage for one target of an attack magic, as returned by MagicAttack.
	/// </summary>
	public struct MagicAttackInfo
	{
		public int iSlotID;
		public int iDamage;
	}
	
	/// <summary>
	/// Slot and HP actually added to one target of a healing magic, as returned by MagicHealing.
	/// </summary>
	public struct MagicHPInfo
	{
		public int iSlotID;
		public int iAddMagicHP;
	}
	
	/// <summary>
	/// One target's share of a magic cast. Only the fields that match the magic type are set;
	/// iCardSlotId stays -1 for types the switch in MagicProcessList does not handle.
	/// </summary>
	public struct MagicProcessInfo
	{
		public BattleManager.DAMAGE_ANIMATION_TYPE eDamageAnimationType;
		public UserSkillTable MagicTableInfo;
		public BattleManager.MagicBuffInfo stMagicBuffInfo;
		public int iCardSlotId;
		public int iAttackDmg;
		public int iHealPower;
	}
	
	/// <summary>
	/// Result of UseMagicProcess. storyCardInfo is meaningful only when bAddMagicEffect is true.
	/// </summary>
	public struct UseMagicProcessInfo
	{
		public bool bAddMagicEffect;
		public StoryInfo storyCardInfo;
	}
	
	
	#region SingleTon
	/// <summary>
	/// Cached instance. The getter looks for one in the scene first, and only if none exists does
	/// it create a new GameObject carrying the component.
	/// </summary>
	private static BattleCreateManager s_Instance = null;
	
	public static BattleCreateManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleCreateManager)) as BattleCreateManager;
				if (s_Instance == null)
				{
					GameObject battleProcessManager = new GameObject("BattleCreateManager");
					s_Instance = battleProcessManager.AddComponent(typeof(BattleCreateManager)) as BattleCreateManager;
				}
			}
			return s_Instance;
		}
	}
	
	
	void OnApplicationQuit()
	{ 
		// Clearing the cache on quit means the getter won't hand back a component whose object is
		// being torn down.
		s_Instance = null;
	}
	#endregion SingleTon
	
	
	// Use this for initialization
	void Start ()
	{
		m_iMaxRound = 30;
	}
	
	/// <summary>
	/// Comparison for List.Sort: a higher iFirstStrike comes first. On a tie, a ME card comes
	/// before an enemy card. Two cards of the same force with equal first strike compare equal, and
	/// since List.Sort is not stable their order may vary. Example: ME 10, ENEMY 10, ENEMY 12 sorts
	/// as ENEMY 12, ME 10, ENEMY 10.
	/// </summary>
	private int SortFirstStrike(CardInfo unitA, CardInfo unitB)
	{
		if (unitA.m_tableCardInfo.iFirstStrike > unitB.m_tableCardInfo.iFirstStrike)
		{
			return -1;
		}
		
		if (unitA.m_tableCardInfo.iFirstStrike < unitB.m_tableCardInfo.iFirstStrike)
		{
			return 1;
		}
		
		if (unitA.eAttackerForce == unitB.eAttackerForce)
		{
			return 0;
		}
		
		if (unitA.eAttackerForce == BattleManager.FORCE_STATE.ME)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}
	
	/// <summary>
	/// Builds a fresh CardInfo for each living card and sorts them into this round's acting order.
	/// Dead cards are left out, so an empty result means nobody is alive. The m_bCheckAttackFlag
	/// set here is later reused by NormalAttackProcess to mark slots already tried as targets.
	/// </summary>
	private List<CardInfo> SortCardAtFirstStrike(ArrayList CardArray)
	{
		List<CardInfo> listAliveCardInfo = new List<CardInfo>();
			
		foreach(GameObject card in CardArray)
		{
			CardInfo stUnitInfo = new CardInfo();
			
			if (card.GetComponent<CardAniObject>().GetDead() == false)
			{
				stUnitInfo.m_iSlotIndex = card.GetComponent<CardAniObject>().GetCardStaticSlotID(); 
				stUnitInfo.m_bCheckAttackFlag = false;
				stUnitInfo.m_tableCardInfo = card.GetComponent<CardAniObject>().GetUnitInfo();
				stUnitInfo.eAttackerForce = card.GetComponent<CardAniObject>().GetCardForce();
					
				listAliveCardInfo.Add(stUnitInfo);
			}
		}
		
		listAliveCardInfo.Sort(SortFirstStrike);
		
		return listAliveCardInfo;
	}
	
	/// <summary>
	/// Counts living cards per side; any force other than ME counts as enemy. Both sides alive
	/// gives CONTINUE. Only ME alive gives NEXT_WAVE while more waves remain, otherwise WIN. No ME
	/// card alive gives LOSE, including the case where both sides are wiped out.
	/// </summary>
	private RESULT CheckGameResult(ArrayList CardArray, int iNowWaveCount)
	{
		int iMyCardAliveCheck = 0;
		int iEnemyCardAliveCheck = 0;
		
		foreach(GameObject Card in CardArray)
		{
			if (Card.GetComponent<CardAniObject>().GetDead() == false)
			{
				if (Card.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ME)
				{
					iMyCardAliveCheck++;
				}
				else
				{
					iEnemyCardAliveCheck++;
				}
			}
		}
		
		if (iEnemyCardAliveCheck > 0)
		{
			if (iMyCardAliveCheck > 0)
			{
				return RESULT.CONTINUE;
			}
			else
			{
				return RESULT.LOSE;
			}
		}
		else
		{
			if (iMyCardAliveCheck > 0)
			{
				// iNowWaveCount is zero-based. With iTotalWave 3, waves 0 and 1 return NEXT_WAVE
				// and wave 2 returns WIN.
				if (iNowWaveCount < (BattleManager.instance.GetBattleEnemyInfo().iTotalWave- 1))
				{
					return RESULT.NEXT_WAVE;
				}
				else
				{
					return RESULT.WIN;
				}
			}
			else
			{
				return RESULT.LOSE;
			}
		}
	}
	
	/// <summary>
	/// Maps a result to "simulation over": every value except CONTINUE ends it.
	/// </summary>
	private bool DecideResult(RESULT eGameResult)
	{
		bool bResult = false;
		
		switch (eGameResult)
		{
		case RESULT.WIN:
		case RESULT.LOSE:
		case RESULT.DRAW:
		case RESULT.NEXT_WAVE:
			bResult = true;
			break;
			
		case RESULT.CONTINUE:
		default:
			bResult = false;
			break;
		}
		
		return bResult;
	}
	
	/// <summary>
	/// True only when every entry is flagged. An empty list counts as all flagged.
	/// </summary>
	private bool CheckAllCardAttack(List<CardInfo> listCardInfo)
	{
		foreach (CardInfo card in listCardInfo)
		{
			if (card.m_bCheckAttackFlag == false)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Flags the first entry with the given slot. A slot not in the list is silently ignored.
	/// </summary>
	private void MarkUsedCard(List<CardInfo> listCardInfo, int iSlotIndex)
	{
		foreach (CardInfo card in listCardInfo)
		{
			if (card.m_iSlotIndex == iSlotIndex)
			{
				card.m_bCheckAttackFlag = true;
				return;
			}
		}
	}
	
	/// <summary>
	/// Reports whether a slot has already been tried. A slot missing from the list (a card that was
	/// dead when the round began) reports true, so it is treated as unusable.
	/// </summary>
	private bool FindUseCardInfo(List<CardInfo> listCardInfo, int iSlotIndex)
	{
		foreach (CardInfo card in listCardInfo)
		{
			if (card.m_iSlotIndex == iSlotIndex)
			{
				return card.m_bCheckAttackFlag;
			}
		}
		
		return true;
	}
	
	private void ResetMarkCard(List<CardInfo> listCardInfo)
	{
		foreach (CardInfo card in listCardInfo)
		{
			card.m_bCheckAttackFlag = false;
		}
	}
	
	/// <summary>
	/// True only for heal-type active skills, and only when every living card on the attacker's
	/// side, including the attacker, is at max HP. Any other skill type returns false, so it never
	/// blocks a non-heal skill.
	/// </summary>
	private bool CheckMyArmyFullHP(ArrayList CardArray, GameObject objAttackCard)
	{
		CardAniObject AttackCardInfo = objAttackCard.GetComponent<CardAniObject>();
		HeroSkillTable stActiveSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(AttackCardInfo.GetUnitInfo().iActiveSkill);
		
		if (stActiveSkillInfo.iSkillType == (int)ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL ||
		    stActiveSkillInfo.iSkillType == (int)ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL_CHOICE ||
		    stActiveSkillInfo.iSkillType == (int)ActiveSkillManager.ACTIVE_SKILL_TYPE.PER_HEAL)
		{
			foreach(GameObject Card in CardArray)
			{
				if (Card.GetComponent<CardAniObject>().GetDead() == false)
				{
					if (AttackCardInfo.GetCardForce() == Card.GetComponent<CardAniObject>().GetCardForce())
					{
						int nowHpValue = Card.GetComponent<CardAniObject>().NowHPValue;
						int maxHpValue = Card.GetComponent<CardAniObject>().GetMaxHPValue;
						
						if (nowHpValue < maxHpValue)
						{
							return false;
						}
					}
				}
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Decides whether the attacker uses its active skill this turn. The skill must be enabled, and
	/// a heal is skipped when no ally needs it. The test switch then forces the skill on. Otherwise
	/// it is a percent roll: Random.Range(0, 100) yields 0..99, so an iPercent of 35 succeeds on 35
	/// of the 100 values, 100 or more always succeeds, and 0 or less never does.
	/// </summary>
	private bool CheckHeroActiveSkillRun(ArrayList CardArray, GameObject objAttackCard)
	{
		bool bResult = false;
		
		CardAniObject AttackCardInfo = objAttackCard.GetComponent<CardAniObject>();
		
		if (AttackCardInfo.GetActiveSkillEnable())
		{
			if (CheckMyArmyFullHP(CardArray, objAttackCard))
			{
				return false;
			}
			
			if (SettingManager.instance.m_eActiveSkillTest == SettingManager.SWITCH.ON)
			{
				return true;
			}
			
			int random = UnityEngine.Random.Range(0, 100);
			if (random < objAttackCard.GetComponent<CardAniObject>().GetUnitInfo().iPercent)
			{	
				bResult = true;
			}
		}
		
		return bResult;
	}
	
	/// <summary>
	/// Must run before each simulation. It restores both anger gauges to the configured base and
	/// restarts both magic lists at their first entry with no rotations used.
	/// </summary>
	private void InitMagicProcess()
	{
		BattleManager.instance.AngerValueMe = SettingManager.instance.m_iGetAngryBase;
		BattleManager.instance.AngerValueEnemy = SettingManager.instance.m_iGetAngryBase;
			
		m_iMeMagicUseCount = 0;
		m_iEnemyMagicUseCount = 0;
			
		m_iMeMagicRotateCount = 0;
		m_iEnemyMagicRotateCount = 0;
	}
	
	/// <summary>
	/// Entry point. The ArrayList of card objects is indexed by each card's static slot ID
	/// throughout, so the list order is expected to match those IDs.
	/// </summary>
	public RoundInfo CreateBattleStory(List<GameObject> listCardObject, int iNowWave)
	{
		ArrayList CardArray = new ArrayList();
		
		// list을 arraylist로 변경~
		foreach(GameObject card in listCardObject)
		{
			CardArray.Add(card);
		}
		
		// Completed rounds, compared against m_iMaxRound after each round.
		int iCardTruCount = 0;
		
		m_stRoundStory = new RoundInfo();
		m_eGameResult = RESULT.CONTINUE;
		
		m_bEndGame = false;
		
		InitMagicProcess();
		
		while (m_bEndGame == false)
		{
			// Sequence number of each story entry within the round. It advances for unit actions
			// and for magic casts alike and is stored on the entries.
			int iBattlePhaseCount = 0;
			
			TurnInfo stTurnInfo = new TurnInfo();
			
			// 선공 스킬에 따라 유닛을 정렬한다.
			List<CardInfo> listFirstStrike = SortCardAtFirstStrike(CardArray);
			
			List<int> FirstAttackIndexList = new List<int>();
			
			foreach (CardInfo stFirstStrikeCardInfo in listFirstStrike)
			{
				FirstAttackIndexList.Add(stFirstStrikeCardInfo.m_iSlotIndex);
			}
			
			// No living card at all ends the simulation with whatever result is current.
			if (listFirstStrike.Count <= 0)
			{
				m_bEndGame = true;
			}
			else
			{
				stTurnInfo.FirstAttackIndexList = FirstAttackIndexList;
				
				foreach (CardInfo stFirstStrikeCardInfo in listFirstStrike)
				{
					StoryInfo stBattleStory = new StoryInfo();
					
					int iAttackCardIdex = stFirstStrikeCardInfo.m_iSlotIndex;
					
					// The acting order was fixed at the start of the round, so a card listed here
					// may have been killed earlier in the same round. That is why its dead state
					// is checked again before it acts.
					GameObject AttackCard = (GameObject)CardArray[iAttackCardIdex];
					
					// 유닛의 일련번호를 이용하여 저장한다.
					if (AttackCard.GetComponent<CardAniObject>().GetDead() == true)
					{
						stBattleStory.iAttackCard = AttackCard.GetComponent<CardAniObject>().GetCardStaticSlotID();
						stBattleStory.eAttackerType = BattleManager.ATTACKER_TYPE.DEAD;
					}
					// 공격주인공의 직업에 따라 액티브스킬 or 노멀스킬 여부를 체크
					else if (CheckHeroActiveSkillRun(CardArray, AttackCard))
					{
						stBattleStory = ActiveSkillProcess(CardArray, AttackCard, iBattlePhaseCount, iNowWave);
					}
					else
					{
						stBattleStory = NormalAttackProcess(CardArray, listFirstStrike, AttackCard, iBattlePhaseCount, iNowWave);
					}
					
					// 스토리를 저장한다.
					stTurnInfo.TurnInfoList.Add(stBattleStory);
					iBattlePhaseCount++;
					
					// Stopping here keeps magic from being cast after the blow that decided the
					// battle.
					if (m_bEndGame)
					{
						break;
					}
					
					// Magic is checked after every action, not once per round, so a gauge reaching
					// 100 is used before the next card acts.
					UseMagicProcessInfo stUseMagicProcessInfo = UseMagicProcess(CardArray, iBattlePhaseCount);
					
					if (stUseMagicProcessInfo.bAddMagicEffect == true)
					{
						// A magic cast can itself kill the last card of a side, so the result is
						// checked again here.
						m_eGameResult = CheckGameResult(CardArray, iNowWave);
						m_bEndGame = DecideResult(m_eGameResult);
						
						stTurnInfo.TurnInfoList.Add(stUseMagicProcessInfo.storyCardInfo);
						iBattlePhaseCount++;
						
						if (m_bEndGame)
						{
							break;
						}
					}
				}
				
				iCardTruCount++;
				
				m_stRoundStory.RoundInfoList.Add(stTurnInfo);
				
				// The cap applies only to rounds that end undecided or already lost. Example: with
				// a cap of 30, if round 30 finishes with CONTINUE, the result becomes LOSE.
				if (m_eGameResult != RESULT.WIN && 
					m_eGameResult != RESULT.NEXT_WAVE && 
					iCardTruCount >= m_iMaxRound)
				{
					m_eGameResult = RESULT.LOSE;
					m_bEndGame = true;
				}
			}
		}
		
		// 마직막 결과 확인
		m_stRoundStory.eResult = m_eGameResult;
		
		// The magic lists are attached so the replay can show what each side had installed.
		m_stRoundStory.meMagicList = BattleManager.instance.GetListMeMagicInfo;
		m_stRoundStory.enemyMagicList = BattleManager.instance.GetListEnemyMagicInfo;
		
		return m_stRoundStory;
	}
	
	/// <summary>
	/// Selects targets from the skill table's target type and lets ActiveSkillManager apply the
	/// skill and build the story entry. It then rechecks the battle result, since the skill may
	/// have finished a side.
	/// </summary>
	private StoryInfo ActiveSkillProcess
	(
		ArrayList CardArray, 
		GameObject objAttackCard, 
		int iCardTrunCount, 
		int iNowWave
	)
	{
		StoryInfo stBattleStory = new StoryInfo();
		
		CardAniObject AttackCardInfo = objAttackCard.GetComponent<CardAniObject>();
		HeroSkillTable stActiveSkillInfo = TableManager.instance.GetHeroSkillTableStaticID(AttackCardInfo.GetUnitInfo().iActiveSkill);

		List<CardAniObject> listSelectedCard = CardSortManager.instance.SelectCardOnMagic(AttackCardInfo.GetCardForce(), 
																							CardArray,
																							(CardSortManager.MAGIC_TARGET_TYPE)stActiveSkillInfo.iTargetType,
																							0,
																							false);
		
		stBattleStory = ActiveSkillManager.instance.SetActiveSkill(
																	stActiveSkillInfo, 
																	AttackCardInfo, 
																	listSelectedCard, 
																	iCardTrunCount
																  );


		m_eGameResult = CheckGameResult(CardArray, iNowWave);
		m_bEndGame = DecideResult(m_eGameResult);
		
		return stBattleStory;
	}
	
	/// <summary>
	/// Picks a random target by rejection sampling. Each rejected draw (the attacker itself, an
	/// ally, a dead card, or a slot already tried) is flagged in the shared acting-order list. When
	/// every entry is flagged, the story is disabled and no attack happens. A valid draw applies
	/// the damage, rechecks the result and fills the story entry.
	/// </summary>
	private StoryInfo NormalAttackProcess(
											ArrayList CardArray, 
											List<CardInfo> DamamgedCardList, 
											GameObject objAttackCard, 
											int iCardTrunCount, 
											int iNowWave
										 )
	{
		StoryInfo stBattleStory = new StoryInfo();
		BattleManager.DamageInfo damageValue = new BattleManager.DamageInfo();
		
		bool bDecide = false;
		
		int iHitCardSlotIndex = -1;
		
		// The flags are cleared first, because the same list is reused for every attacker in the
		// round.
		ResetMarkCard(DamamgedCardList);
		
		while (bDecide == false)
		{
			// array 수만큼 생성
			iHitCardSlotIndex = UnityEngine.Random.Range(0 , CardArray.Count);
			
			GameObject HitCard = (GameObject)CardArray[iHitCardSlotIndex];
			
			// 자신은 피격x, 같은 팀은 피격x
			if ((iHitCardSlotIndex == objAttackCard.GetComponent<CardAniObject>().GetCardStaticSlotID())
				||  HitCard.GetComponent<CardAniObject>().GetCardForce() == objAttackCard.GetComponent<CardAniObject>().GetCardForce()	
				|| HitCard.GetComponent<CardAniObject>().GetDead() == true
				||FindUseCardInfo(DamamgedCardList, iHitCardSlotIndex))
			{
				MarkUsedCard(DamamgedCardList, iHitCardSlotIndex);
				if (CheckAllCardAttack(DamamgedCardList))
				{
					bDecide = true;
					stBattleStory.bEnableStory = false;
				}
			}
			// 다음으로 진행
			else
			{
				bDecide = true;
				
				// Hit info
				damageValue = AttackEnemyProcess(objAttackCard, HitCard);
				m_eGameResult = CheckGameResult(CardArray, iNowWave);
				m_bEndGame = DecideResult(m_eGameResult);
				
				BattleManager.HitInfo stHitInfoList = new BattleManager.HitInfo();
				stHitInfoList.iHitCard = iHitCardSlotIndex;
				stHitInfoList.iAttackDmg = damageValue.iDamage;
				stHitInfoList.eDamageAnimationType = damageValue.eDamageAnimationType;
				stBattleStory.HitCardList.Add(stHitInfoList);
				
				// attack info
				stBattleStory.bEnableStory = true;
				stBattleStory.iAttackCard = objAttackCard.GetComponent<CardAniObject>().GetCardStaticSlotID();
				stBattleStory.eAttackerForce = objAttackCard.GetComponent<CardAniObject>().GetCardForce();
				stBattleStory.eAttackerType = BattleManager.ATTACKER_TYPE.UNIT;
				stBattleStory.iBattleTurnCount = iCardTrunCount;
				stBattleStory.iMeAngerGage = BattleManager.instance.AngerValueMe;
				stBattleStory.iEnemyAngerGage = BattleManager.instance.AngerValueEnemy;
				
				// 옵션 추가
				PysicalVampireMultiOptionProcess(stBattleStory.listPostOptionBuffer, objAttackCard, damageValue.iDamage);
				PysicalMirrorMultiOptionProcess(stBattleStory.listPostOptionBuffer, objAttackCard, stBattleStory.HitCardList, CardArray);
			}
		}
		
		return stBattleStory;
	}
	
	/// <summary>
	/// The attacker's total attack against this defender is computed, then applied to the defender
	/// right away. The returned DamageInfo carries the final damage and the animation to show.
	/// </summary>
	private BattleManager.DamageInfo AttackEnemyProcess(
												GameObject objAttacker, 
												GameObject objDefender
											   )
	{
		CardAniObject AttackCard = objAttacker.GetComponent<CardAniObject>();
		CardAniObject DefenderCard = objDefender.GetComponent<CardAniObject>();
		
		BattleManager.AttackInfo attackValue = AttackCard.GetTotalAttack(DefenderCard);
		// 드라이 배틀인 경우 스킬 등을 모두 차지하되 위치 변경 등이 발생하지 않는다.
		BattleManager.DamageInfo damageValue = DefenderCard.SetDamageOnCreate(attackValue, AttackCard);
		
		return damageValue;
	}
	
	/// <summary>
	/// Heals the attacker by a percentage of the damage dealt, truncated toward zero. Example: 57
	/// damage at 30 gives (int)17.1 = 17 requested HP. The entry is kept only if AddRevisionTotalHP
	/// reports a positive HP change. A hit with no damage skips everything.
	/// </summary>
	private void PysicalVampireMultiOptionProcess(List<BattleManager.PostBufferInfo> listPostBufferInfo, GameObject objAttackCard, int iDamage)
	{
		if (iDamage <= 0)
		{
			return;
		}
		
		BattleManager.RunTimeOpEffectInfo stRunTimeOpEffect = objAttackCard.GetComponent<CardAniObject>().GetUnitInfo().stRunTimeOpEffect;

		// 흡혈 체크
		if (stRunTimeOpEffect.iPysicalAttackVampireMultiHP > 0)
		{
			BattleManager.PostBufferInfo stVampireHP = new BattleManager.PostBufferInfo();

			int iHP = (int)(iDamage * (stRunTimeOpEffect.iPysicalAttackVampireMultiHP * 0.01f));

			// 종족에 따른 hp 증가 확인
			stVampireHP.iDeltaHp = BattleManager.instance.AddRevisionTotalHP(iHP, objAttackCard.GetComponent<CardAniObject>());
			stVampireHP.eOptionType = ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP;

			if (stVampireHP.iDeltaHp > 0)
			{
				listPostBufferInfo.Add(stVampireHP);
			}
		}
	}
	
	/// <summary>
	/// For each hit target with a positive damage value and a mirror option, a percentage of that
	/// damage is applied back to the attacker. Example: 40 damage at 25 gives 10.
	/// </summary>
	private void PysicalMirrorMultiOptionProcess
	(
		List<BattleManager.PostBufferInfo> listPostBufferInfo, 
		GameObject objAttackCard, 
		List<BattleManager.HitInfo> listHitCard, 
		ArrayList CardArray
	)
	{
		foreach (BattleManager.HitInfo MirrorInfo in listHitCard)
		{
			if (MirrorInfo.iAttackDmg <= 0)
			{
				continue;
			}
			
			GameObject TempCardInfo = (GameObject)CardArray[MirrorInfo.iHitCard];
			BattleManager.RunTimeOpEffectInfo stMirrorOpEffect = TempCardInfo.GetComponent<CardAniObject>().GetUnitInfo().stRunTimeOpEffect;

			// 미러 체크
			if (stMirrorOpEffect.iPysicalAttackMirrorMultiDamage > 0)
			{
				BattleManager.PostBufferInfo stMirrorDamage = new BattleManager.PostBufferInfo();
			
				stMirrorDamage.iDeltaHp = (int)(MirrorInfo.iAttackDmg * (stMirrorOpEffect.iPysicalAttackMirrorMultiDamage * 0.01f));
				stMirrorDamage.eOptionType = ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP;
				
				// 나중에 구동시 감소 되는 부분을 계산 하여야 한다.!!!!! 실제 hp로의 접근은 블럭 구동 시기이기 때문에
				// 관리 계산 후 blck에서 hp 접근시 계산 된 값으로 처리 되어야 한다!!
				objAttackCard.GetComponent<CardAniObject>().SetMirroDamageOnCreate(stMirrorDamage.iDeltaHp);
				
				if (stMirrorDamage.iDeltaHp > 0)
				{
					listPostBufferInfo.Add(stMirrorDamage);
				}
			}
		}
	}
	
	/// <summary>
	/// Casts at most one magic per call. ME is checked first, so when both gauges are at 100 or
	/// more, the enemy waits for a later call. A full gauge is reset to 0 even when the side has no
	/// magic left. Anger accumulation itself happens elsewhere through BattleManager.
	/// </summary>
	private UseMagicProcessInfo UseMagicProcess(ArrayList CardArray, int iCardTrunCount)
	{
		UseMagicProcessInfo stMagicResult;
		stMagicResult.bAddMagicEffect = false;
		stMagicResult.storyCardInfo = new StoryInfo();
		
		if (BattleManager.instance.AngerValueMe >= 100)
		{
			BattleManager.instance.AngerValueMe = 0;
			
			// MagicProcessList reads the magic at the current use count, so it must run before the
			// count is incremented below.
			if (m_iMeMagicUseCount < BattleManager.instance.GetMeMagicInstallNum)
			{
				stMagicResult.storyCardInfo = AddMagicInfo(MagicProcessList(BattleManager.FORCE_STATE.ME, CardArray), iCardTrunCount);
				stMagicResult.storyCardInfo.eAttackerForce = BattleManager.FORCE_STATE.ME;
				stMagicResult.bAddMagicEffect = true;
				
				m_iMeMagicUseCount += 1;
				
				// Once the list is used up, it restarts from the first entry while rotations
				// remain. Example: with 3 installed and a rotate count of 1, the casts go 0,1,2,
				// then restart and go 0,1,2 again, after which the count stays at 3 and no further
				// magic is cast.
				if (m_iMeMagicUseCount >= BattleManager.instance.GetMeMagicInstallNum 
					&& BattleManager.instance.GetMeMagicRotateCount > 0
					&& BattleManager.instance.GetMeMagicRotateCount > m_iMeMagicRotateCount)
				{
					m_iMeMagicUseCount = 0;
					m_iMeMagicRotateCount += 1;
				}
			}
		}
		else if (BattleManager.instance.AngerValueEnemy >= 100)
		{
			BattleManager.instance.AngerValueEnemy = 0;
			
			if (m_iEnemyMagicUseCount < BattleManager.instance.GetEnemyMagicInstallNum)
			{
				stMagicResult.storyCardInfo = AddMagicInfo(MagicProcessList(BattleManager.FORCE_STATE.ENEMY, CardArray), iCardTrunCount);
				stMagicResult.storyCardInfo.eAttackerForce = BattleManager.FORCE_STATE.ENEMY;
				stMagicResult.bAddMagicEffect = true;
				
				m_iEnemyMagicUseCount += 1;
				
				if (m_iEnemyMagicUseCount >= BattleManager.instance.GetEnemyMagicInstallNum
					&& BattleManager.instance.GetEnemyMagicRotateCount > 0
					&& BattleManager.instance.GetEnemyMagicRotateCount > m_iEnemyMagicRotateCount)
				{
					m_iEnemyMagicUseCount = 0;
					m_iEnemyMagicRotateCount += 1;
				}
			}
		}
		
		return stMagicResult;
	}
	
	/// <summary>
	/// Wraps one cast into a story entry with one hit per target. An iAttackCard of -1 marks that
	/// no card is the attacker. The gauges recorded here already include the reset to 0 made just
	/// before the cast.
	/// </summary>
	private StoryInfo AddMagicInfo(List<MagicProcessInfo> stMagicProcessInfoList, int iCardTurnCount)
	{
		StoryInfo stBattleStory = new StoryInfo();
		
		foreach (MagicProcessInfo stMagicProcessInfo in stMagicProcessInfoList)
		{
			BattleManager.HitInfo stHitInfoList = new BattleManager.HitInfo();
			
			stHitInfoList.iHitCard = stMagicProcessInfo.iCardSlotId;
			stHitInfoList.iAttackDmg = stMagicProcessInfo.iAttackDmg;
			stHitInfoList.iHealPower = stMagicProcessInfo.iHealPower;
			stHitInfoList.eDamageAnimationType = stMagicProcessInfo.eDamageAnimationType;
			stHitInfoList.MagicTableInfo = stMagicProcessInfo.MagicTableInfo;
			stHitInfoList.stMagicBuffInfo = stMagicProcessInfo.stMagicBuffInfo;
			
			stBattleStory.HitCardList.Add(stHitInfoList);
		}
		
		stBattleStory.bEnableStory = true;
		stBattleStory.iAttackCard = -1;
		
		stBattleStory.iMeAngerGage = BattleManager.instance.AngerValueMe;
		stBattleStory.iEnemyAngerGage = BattleManager.instance.AngerValueEnemy;
		
		stBattleStory.eAttackerType = BattleManager.ATTACKER_TYPE.MAGIC;
		stBattleStory.iBattleTurnCount = iCardTurnCount;	
		
		return stBattleStory;
	}
	
	/// <summary>
	/// Skill option 1009 picks one to four random cards on the caster's side, based on the skill
	/// parameter. Any parameter other than 2–4 falls back to one card. Every other magic uses the
	/// target and object types from the table.
	/// </summary>
	private List<CardAniObject> SelectedTargetCard(UserSkillTable stMagicTableInfo, 
														SkillTreeUserManager.SkillDto stSkillInfo,
														BattleManager.FORCE_STATE eForceSide, 
														ArrayList CardArray)
	{
		List<CardAniObject> listSelectedCard = new List<CardAniObject>();

		if (stMagicTableInfo.iSkillTypeOptionlist == 1009)
		{
			int iSkillParam = BattleManager.instance.GetUserSkillParam(stSkillInfo.iSkillPoint, stMagicTableInfo);
			
			CardSortManager.MAGIC_TARGET_TYPE eTargetType = CardSortManager.MAGIC_TARGET_TYPE.NONE;
			
			switch (iSkillParam)
			{
			default:
			case 1:
				eTargetType = CardSortManager.MAGIC_TARGET_TYPE.ME_RANDOM_ONE;
				break;

			case 2:
				eTargetType = CardSortManager.MAGIC_TARGET_TYPE.ME_RANDOM_TWO;
				break;

			case 3:
				eTargetType = CardSortManager.MAGIC_TARGET_TYPE.ME_RANDOM_THREE;
				break;

			case 4:
				eTargetType = CardSortManager.MAGIC_TARGET_TYPE.ME_RANDOM_FORTH;
				break;
			}
			
			listSelectedCard = CardSortManager.instance.SelectCardOnMagic(
																			eForceSide, 
																			CardArray,
																			eTargetType,
																			0,
																			true
		                                                			        );
		}
		else
		{
			listSelectedCard = CardSortManager.instance.SelectCardOnMagic(
																			eForceSide, 
																			CardArray,
																			(CardSortManager.MAGIC_TARGET_TYPE)stMagicTableInfo.iTargetType,
																			stMagicTableInfo.iObjectType,
																			false
		                                                			        );
		}
		
		return listSelectedCard;
	}
	
	/// <summary>
	/// Looks up the caster's current magic, selects its targets, and applies the effect to each
	/// target right away. The effect is chosen by the table's skill type. Types the switch does not
	/// list produce an entry with slot -1 and no effect.
	/// </summary>
	private List<MagicProcessInfo> MagicProcessList(BattleManager.FORCE_STATE eForceSide, ArrayList CardArray)
	{
		List<MagicProcessInfo> stMagicProcessInfoList = new List<MagicProcessInfo>();
		
		// 대상 유닛 조건에 맞춰 재픽한다.
		List<CardAniObject> listSelectedCard = new List<CardAniObject>();
		
		SkillTreeUserManager.SkillDto stStrengthInfo;
		if (eForceSide == BattleManager.FORCE_STATE.ME)
		{
			stStrengthInfo = BattleManager.instance.GetListMeMagicInfo[m_iMeMagicUseCount];
		}
		else
		{
			stStrengthInfo = BattleManager.instance.GetListEnemyMagicInfo[m_iEnemyMagicUseCount];
		}
			
		BattleManager.MagicBuffInfo stBuffInfo;
		
		UserSkillTable stMagicTableInfo = TableManager.instance.GetUserSkillTableOnStaticId(stStrengthInfo.iStaticSkillId);
		
		listSelectedCard = SelectedTargetCard(stMagicTableInfo, stStrengthInfo, eForceSide, CardArray);
		
		foreach (CardAniObject objCard in listSelectedCard)
		{
			MagicProcessInfo stMagicProcess;
			stMagicProcess = new MagicProcessInfo();
			stMagicProcess.MagicTableInfo = stMagicTableInfo;
			stMagicProcess.iCardSlotId = -1;
			stMagicProcess.iAttackDmg = 0;
			stMagicProcess.iHealPower = 0;
			
			switch ((BattleManager.MAGICSKILL_TYPE)stMagicTableInfo.iSkillTypeOptionlist)
			{
			default:
				stMagicProcess.iCardSlotId = -1;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC;
				break;

			case BattleManager.MAGICSKILL_TYPE.LIGHTNINGBOLT:
			case BattleManager.MAGICSKILL_TYPE.RAINROCK:
			case BattleManager.MAGICSKILL_TYPE.ICEBLADE:
			case BattleManager.MAGICSKILL_TYPE.SHOWEROFGALAXY:
			case BattleManager.MAGICSKILL_TYPE.METEOR:
				MagicAttackInfo stAttackInfo = MagicAttack(objCard, stMagicTableInfo, stStrengthInfo, eForceSide);
				stMagicProcess.iCardSlotId = stAttackInfo.iSlotID;
				stMagicProcess.iAttackDmg = stAttackInfo.iDamage;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC;
				break;

			case BattleManager.MAGICSKILL_TYPE.HEALING:
			case BattleManager.MAGICSKILL_TYPE.GREATHEALING:
			case BattleManager.MAGICSKILL_TYPE.HOLYWATERFALL:
				MagicHPInfo stHealInfo = MagicHealing(objCard, stMagicTableInfo, stStrengthInfo, eForceSide);
				stMagicProcess.iCardSlotId = stHealInfo.iSlotID;
				stMagicProcess.iHealPower = stHealInfo.iAddMagicHP;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;

			case BattleManager.MAGICSKILL_TYPE.REVIVAL:
				stBuffInfo = MagicRevivalUnit(objCard, stMagicTableInfo, stStrengthInfo);
				stMagicProcess.iCardSlotId = stBuffInfo.iSlotID;
				stMagicProcess.stMagicBuffInfo = stBuffInfo;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;

			case BattleManager.MAGICSKILL_TYPE.SHOUTOFFORCE:
				stBuffInfo = MagicAttackUp(objCard, stMagicTableInfo, stStrengthInfo);
				stMagicProcess.iCardSlotId = stBuffInfo.iSlotID;
				stMagicProcess.stMagicBuffInfo = stBuffInfo;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;

			case BattleManager.MAGICSKILL_TYPE.SHOUTOFPATIENCE:
				stBuffInfo = ShoutMagicHealthUp(objCard, stMagicTableInfo, stStrengthInfo);
				stMagicProcess.iCardSlotId = stBuffInfo.iSlotID;
				stMagicProcess.stMagicBuffInfo = stBuffInfo;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;

			case BattleManager.MAGICSKILL_TYPE.RUSHOFFORCE:
				stBuffInfo = MagicSpeedUp(objCard, stMagicTableInfo, stStrengthInfo);
				stMagicProcess.iCardSlotId = stBuffInfo.iSlotID;
				stMagicProcess.stMagicBuffInfo = stBuffInfo;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;

			case BattleManager.MAGICSKILL_TYPE.DARKCUFFS:
				stBuffInfo = MagicHeroSkillRateDown(objCard, stMagicTableInfo, stStrengthInfo);
				stMagicProcess.iCardSlotId = stBuffInfo.iSlotID;
				stMagicProcess.stMagicBuffInfo = stBuffInfo;
				stMagicProcess.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.BUF;
				break;
			}
			
			stMagicProcessInfoList.Add(stMagicProcess);
		}
		
		return stMagicProcessInfoList;
	}
	
	/// <summary>
	/// Damage power is (upgrade spell + leader spell) × total parameter / 100. Example: (20 + 30) ×
	/// 150 × 0.01 = 75, truncated to an int before SetMagicDamageOnCreate applies it to the target
	/// and returns the resulting damage.
	/// </summary>
	private MagicAttackInfo MagicAttack(CardAniObject objTargetCard, 
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicStrengthInfo,
		BattleManager.FORCE_STATE eAttackerForceSide)
	{
		MagicAttackInfo stMagicAttackInfo;
		
		// 공격 주체에 따른 스펠 값을 구한다.
		int iItemBufferSpell = 0;
		int iUseMagicUpSpell = 0;
		int iLeaderSpell = 0;
		
		if (eAttackerForceSide == BattleManager.FORCE_STATE.ME)
		{
			iItemBufferSpell = (int)BattleUserManager.instance.GetItemBufferMeInfo().fSpell;
			iUseMagicUpSpell = BattleManager.instance.GetMeMagicUpSpellValue;
			iLeaderSpell = BattleManager.instance.GetMeLeaderSpell();
		}
		else
		{
			iItemBufferSpell = (int)BattleUserManager.instance.GetItemBufferEnemyInfo().fSpell;
			iUseMagicUpSpell = BattleManager.instance.GetEnemyMagicUpSpellValue;
			iLeaderSpell = BattleManager.instance.GetEnemyLeaderSpell();
		}
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stMagicStrengthInfo, stMagicTableInfo);
		
		// 틈마법, 지휘관 마법 체크
		float battlePower = (iUseMagicUpSpell + iLeaderSpell) * (fTotalMagicParam * 0.01f);
		int iTotalDamage = objTargetCard.SetMagicDamageOnCreate((int)battlePower);
		
		stMagicAttackInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		stMagicAttackInfo.iDamage = iTotalDamage;
		
		return stMagicAttackInfo;
	}
	
	/// <summary>
	/// Raises the target's attack by a percentage of its current attack. The change is written into
	/// the unit info, so it affects every later attack in this simulation. Example: 80 attack at 25
	/// gives +20.
	/// </summary>
	private BattleManager.MagicBuffInfo MagicAttackUp(
		CardAniObject objTargetCard,
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicInfo
		)
	{
		BattleManager.MagicBuffInfo stMagicBuffInfo = new BattleManager.MagicBuffInfo();
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stMagicInfo, stMagicTableInfo);
		
		stMagicBuffInfo.iAttack = (int)(objTargetCard.GetUnitInfo().iAttack * (fTotalMagicParam * 0.01f));
		stMagicBuffInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		
		objTargetCard.GetUnitInfo().iAttack += stMagicBuffInfo.iAttack;
		
		return stMagicBuffInfo;
	}
	
	/// <summary>
	/// Scales max HP by (1 + parameter / 100). It then asks for the same share of the current HP to
	/// be added. Example: max 200 and current 120 at 25 give a new max of 250 and +30 requested HP.
	/// The stored delta is what AddRevisionTotalHP reports as actually applied.
	/// </summary>
	private BattleManager.MagicBuffInfo ShoutMagicHealthUp(
		CardAniObject objTargetCard,
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicInfo
		)
	{
		BattleManager.MagicBuffInfo stMagicBuffInfo = new BattleManager.MagicBuffInfo();
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stMagicInfo, stMagicTableInfo) * 0.01f;
		
		// 최대 체력 증가
		int iSetHP = (int)(objTargetCard.GetMaxHPValue * (fTotalMagicParam + 1));
		objTargetCard.SetMaxHP(iSetHP);
		stMagicBuffInfo.iSetMaxHP = iSetHP;
		
		// 버프가 된 최대 체력값의 현재 증감값 증가
		stMagicBuffInfo.iDeltaHPValue = BattleManager.instance.AddRevisionTotalHP((int)(objTargetCard.NowHPValue * fTotalMagicParam), objTargetCard);
		
		stMagicBuffInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		
		return stMagicBuffInfo;
	}
	
	/// <summary>
	/// Raises first strike by a percentage of its current value. Because the acting order is sorted
	/// only at the start of a round, the change takes effect from the next round.
	/// </summary>
	private BattleManager.MagicBuffInfo MagicSpeedUp(
		CardAniObject objTargetCard,
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicInfo
		)
	{
		BattleManager.MagicBuffInfo stMagicBuffInfo = new BattleManager.MagicBuffInfo();
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stMagicInfo, stMagicTableInfo);
		
		stMagicBuffInfo.iFirstStrike = (int)(objTargetCard.GetUnitInfo().iFirstStrike * (fTotalMagicParam * 0.01f));
		stMagicBuffInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		
		objTargetCard.GetUnitInfo().iFirstStrike += stMagicBuffInfo.iFirstStrike;
		
		return stMagicBuffInfo;
	}
	
	/// <summary>
	/// Lowers a hero's active-skill chance by a percentage of its current iPercent, which directly
	/// reduces the roll in CheckHeroActiveSkillRun. Example: 40 at 50 gives -20. Non-hero targets
	/// get back default-valued info and are left unchanged.
	/// </summary>
	private BattleManager.MagicBuffInfo MagicHeroSkillRateDown(
		CardAniObject objTargetCard,
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicInfo
		)
	{
		BattleManager.MagicBuffInfo stMagicBuffInfo = new BattleManager.MagicBuffInfo();
		
		// 히어로가 아니면 리턴한다.
		if (objTargetCard.GetUnitInfo().iHero != (int)BattleManager.HERO_TYPE.HERO)
		{
			return stMagicBuffInfo;
		}
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stMagicInfo, stMagicTableInfo);
		
		stMagicBuffInfo.iSkillPercent = (int)(objTargetCard.GetUnitInfo().iPercent * (fTotalMagicParam * 0.01f));
		stMagicBuffInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		
		objTargetCard.GetUnitInfo().iPercent -= stMagicBuffInfo.iSkillPercent;
		
		return stMagicBuffInfo;
	}
	
	/// <summary>
	/// Brings the target back through RevivalBattleHP. Only the slot is recorded, with no stat
	/// deltas.
	/// </summary>
	private BattleManager.MagicBuffInfo MagicRevivalUnit(
		CardAniObject objTargetCard,
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stMagicInfo
		)
	{
		BattleManager.MagicBuffInfo stMagicBuffInfo = new BattleManager.MagicBuffInfo();
		
		stMagicBuffInfo.iSlotID = objTargetCard.GetCardStaticSlotID();
		
		objTargetCard.RevivalBattleHP();
		
		return stMagicBuffInfo;
	}
	
	/// <summary>
	/// Heal power is (upgrade spell + item spell + leader spell) × total parameter / 100. Example:
	/// (10 + 20 + 30) × 200 × 0.01 = 120. The HP stored is what AddRevisionTotalHP reports as
	/// actually added to the target.
	/// </summary>
	private MagicHPInfo MagicHealing(CardAniObject objTargetCard, 
		UserSkillTable stMagicTableInfo,
		SkillTreeUserManager.SkillDto stSkillInfo,
		BattleManager.FORCE_STATE eAttackerForceSide
		)
	{
		// 공격 주체에 따른 스펠 값을 구한다.
		int iItemBufferSpell = 0;
		int iUseMagicUpSpell = 0;
		int iLeaderSpell = 0;
		
		if (eAttackerForceSide == BattleManager.FORCE_STATE.ME)
		{
			iItemBufferSpell = (int)BattleUserManager.instance.GetItemBufferMeInfo().fSpell;
			iUseMagicUpSpell = BattleManager.instance.GetMeMagicUpSpellValue;
			iLeaderSpell = BattleManager.instance.GetMeLeaderSpell();
		}
		else
		{
			iItemBufferSpell = (int)BattleUserManager.instance.GetItemBufferEnemyInfo().fSpell;
			iUseMagicUpSpell = BattleManager.instance.GetEnemyMagicUpSpellValue;
			iLeaderSpell = BattleManager.instance.GetEnemyLeaderSpell();
		}
		
		float fTotalMagicParam = BattleManager.instance.GetUserSkillTotalParam(stSkillInfo, stMagicTableInfo);
		
		// item, 틈마법, 지휘관 마법 체크
		float battlePower = (iUseMagicUpSpell + iItemBufferSpell + iLeaderSpell) * (fTotalMagicParam * 0.01f);
		
		
		MagicHPInfo stMagicHP;
		stMagicHP.iSlotID = objTargetCard.GetCardStaticSlotID();
		stMagicHP.iAddMagicHP = BattleManager.instance.AddRevisionTotalHP((int)battlePower, objTargetCard);
		
		return stMagicHP;
	}
}
