/*
 * Picks battle cards as targets for a magic effect, based on a target-type enum. SelectCardOnMagic
 * is the public entry point. It first narrows the supplied GameObject list to heroes, units or
 * both. It then picks the side to search: the caster's own side, or the opposite side through
 * CheckEnemyForceState. It keeps only cards on that side whose dead flag matches, and finally
 * sorts by one stat, takes the whole set, or randomly thins it. Stat-based types return at most
 * one card, the ALL types return every matching card, and the random types return up to one to
 * four cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour so that it can be found in the scene or added to one; the only state it keeps is
/// the shared static instance.
/// </summary>
public class CardSortManager : MonoBehaviour
{
	/// <summary>
	/// The explicit numbers leave gaps: ME stats run 1 to 16, ENEMY stats 21 to 36, ALL is 40 and
	/// 41, ME random is 50 to 53 and ENEMY random is 60 to 63. Any cast value outside these falls
	/// into the default branch of SelectCardOnMagic and yields an empty list.
	/// </summary>
	public enum MAGIC_TARGET_TYPE
	{
		// None
		NONE = 0, 
		
		/// <summary>
		/// The eight stats appear in the same order in every INCREASE and DECREASE block, so
		/// ME_POWER_INCREASE is 8, ME_ATTACK_DECREASE is 9 and ME_POWER_DECREASE is 16.
		/// </summary>
		ME_ATTACK_INCREASE = 1, 
		ME_FIRSTATTACK_INCREASE, 
		ME_DEFENSE_INCREASE, 
		ME_HP_INCREASE, 
		ME_MAGICRES_INCREASE, 
		ME_AVOID_INCREASE, 
		ME_CRITICAL_INCREASE, 
		ME_POWER_INCREASE, 
		
		ME_ATTACK_DECREASE, 
		ME_FIRSTATTACK_DECREASE, 
		ME_DEFENSE_DECREASE, 
		ME_HP_DECREASE, 
		ME_MAGICRES_DECREASE, 
		ME_AVOID_DECREASE, 
		ME_CRITICAL_DECREASE, 
		ME_POWER_DECREASE, 
		
		/// <summary>
		/// Restarts at 21 so the enemy block mirrors the ME block with an offset of 20; for example
		/// ENEMY_HP_DECREASE is 32 against ME_HP_DECREASE at 12.
		/// </summary>
		ENEMY_ATTACK_INCREASE = 21, 
		ENEMY_FIRSTATTACK_INCREASE, 
		ENEMY_DEFENSE_INCREASE, 
		ENEMY_HP_INCREASE, 
		ENEMY_MAGICRES_INCREASE,
		ENEMY_AVOID_INCREASE, 
		ENEMY_CRITICAL_INCREASE, 
		ENEMY_POWER_INCREASE, 
		
		ENEMY_ATTACK_DECREASE, 
		ENEMY_FIRSTATTACK_DECREASE, 
		ENEMY_DEFENSE_DECREASE, 
		ENEMY_HP_DECREASE, 
		ENEMY_MAGICRES_DECREASE,
		ENEMY_AVOID_DECREASE, 
		ENEMY_CRITICAL_DECREASE, 
		ENEMY_POWER_DECREASE, 
		
		/// <summary>
		/// These two select every live card on one side, unsorted.
		/// </summary>
		ME_ALL = 40,
		ENEMY_ALL,
		
		/// <summary>
		/// The ordinal in each random name is the count passed to RandomUnitCardInfoMagic, from 1
		/// to 4.
		/// </summary>
		ME_RANDOM_ONE = 50, 
		ME_RANDOM_TWO, 
		ME_RANDOM_THREE, 
		ME_RANDOM_FORTH, 
		
		ENEMY_RANDOM_ONE = 60, 
		ENEMY_RANDOM_TWO, 
		ENEMY_RANDOM_THREE, 
		ENEMY_RANDOM_FORTH, 
	}
	
	/// <summary>
	/// Clears the cached reference at quit so the getter does not keep returning a component from
	/// the closing scene.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Cached shared instance; it is null until the first read of instance and again after
	/// application quit.
	/// </summary>
	private static CardSortManager s_Instance = null;
	
	public static CardSortManager instance
	{
		get
		{
			// Reuses a component already present in the scene before creating anything; only when
			// none is found does it build a new GameObject named CardSortManager that carries this
			// component.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CardSortManager)) as CardSortManager;
				
				if (s_Instance == null)
				{
					GameObject goCardSortObj = new GameObject("CardSortManager");
					s_Instance = goCardSortObj.AddComponent(typeof(CardSortManager)) as CardSortManager;
				}
			}
			return s_Instance;
		}
	}
	
	//-- Card Ordering -----------------------------
	private int SortAttack(CardAniObject unitA, CardAniObject unitB)
	{
		// Comparison for List.Sort that orders iAttack from highest to lowest. Returning -1 when
		// unitA is larger puts unitA first, so attacks 3, 9, 5 sort to 9, 5, 3. Ties return 0, and
		// List.Sort is not stable, so equal cards may end up in any order. The other Sort methods
		// follow the same descending pattern on their own value.
		if (unitA.GetUnitInfo().iAttack > unitB.GetUnitInfo().iAttack)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().iAttack < unitB.GetUnitInfo().iAttack)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Descending by iFirstStrike, read again from the unit info on every comparison.
	/// </summary>
	private int SortFirstStrike(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().iFirstStrike > unitB.GetUnitInfo().iFirstStrike)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().iFirstStrike < unitB.GetUnitInfo().iFirstStrike)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Descending by the float fDefense; equal floats compare as a tie.
	/// </summary>
	private int SortDefense(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().fDefense > unitB.GetUnitInfo().fDefense)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().fDefense < unitB.GetUnitInfo().fDefense)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Unlike the others, this reads NowHPValue on the card itself instead of a unit-info field, so
	/// it ranks by HP at the moment of sorting.
	/// </summary>
	private int SortNowHP(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.NowHPValue > unitB.NowHPValue)
		{
			return -1;
		}
		else if (unitA.NowHPValue < unitB.NowHPValue)
		{
			return 1;
		}
		return 0;
	}
	
	private int SortMagicResist(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().fMagicRes > unitB.GetUnitInfo().fMagicRes)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().fMagicRes < unitB.GetUnitInfo().fMagicRes)
		{
			return 1;
		}
		return 0;
	}
	
	private int SortAvoid(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().iAvoid > unitB.GetUnitInfo().iAvoid)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().iAvoid < unitB.GetUnitInfo().iAvoid)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Ranks by iAttackCrit; used by the CRITICAL target types.
	/// </summary>
	private int SortCritical(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().iAttackCrit > unitB.GetUnitInfo().iAttackCrit)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().iAttackCrit < unitB.GetUnitInfo().iAttackCrit)
		{
			return 1;
		}
		return 0;
	}
	
	private int SortPower(CardAniObject unitA, CardAniObject unitB)
	{
		if (unitA.GetUnitInfo().iPower > unitB.GetUnitInfo().iPower)
		{
			return -1;
		}
		else if (unitA.GetUnitInfo().iPower < unitB.GetUnitInfo().iPower)
		{
			return 1;
		}
		return 0;
	}
	
	
	
	
	//-- SelectTarget_OnMagic -----------------------------
	private ArrayList CheckUnitType(ArrayList CardArray, int iObjectType)
	{
		// Case 0 and any unrecognised iObjectType return the caller's own ArrayList rather than a
		// filtered copy. The later steps only read it.
		ArrayList tmpCard = new ArrayList();
		switch(iObjectType)
		{
		case 0:  //Both
		default:
			tmpCard = CardArray;
			break;
			
		// Keeps cards whose unit info has iHero exactly 1. Every element must be a GameObject with
		// a CardAniObject component, or the foreach cast or the component lookup throws.
		case 1:  //Hero
			foreach(GameObject go in CardArray)
			{
				if(go.GetComponent<CardAniObject>().GetUnitInfo().iHero == 1)
				{
					tmpCard.Add(go);	
				}
			}
			break;
			
		// Keeps iHero exactly 0, so a card with any other iHero value is dropped by both filters
		// and passes only with type 0.
		case 2:  //Unit
			foreach(GameObject go in CardArray)
			{
				if(go.GetComponent<CardAniObject>().GetUnitInfo().iHero == 0)
				{
					tmpCard.Add(go);	
				}
			}
			break;
		}
		
		return tmpCard;
	}
	
	
	/// <summary>
	/// eForceSide is the caster's side: ME types search that side and ENEMY types search the
	/// opposite side. bDead is forwarded only for the ME_RANDOM types. Every other case, including
	/// ENEMY_RANDOM, considers only cards whose dead flag is false. The result is always a list,
	/// empty when nothing qualifies.
	/// </summary>
	public List<CardAniObject> SelectCardOnMagic(BattleManager.FORCE_STATE eForceSide, ArrayList CardArray, MAGIC_TARGET_TYPE eMagicTargetType, int iObjectType, bool bDead = false)
	{
		ArrayList tmpCard = CheckUnitType(CardArray, iObjectType);
		List<CardAniObject> selectedCardArray = new List<CardAniObject>();
		
		switch(eMagicTargetType)
		{
			case MAGIC_TARGET_TYPE.NONE:
			default:
				// NONE and unknown types give an empty list.
				selectedCardArray.Clear();
				break;
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ME_ATTACK_INCREASE:
			{
				// Sorting is highest-first, so index 0 is the own-side live card with the greatest
				// attack. The guard below leaves the result empty when no such card exists.
				List<CardAniObject> tmpSelectObjects = AttackIncreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_FIRSTATTACK_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = FirstAttackIncreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_DEFENSE_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = DefenseIncreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_HP_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = NowHPIncreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_MAGICRES_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = MagicResistIncreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_AVOID_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = AvoidIncreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_CRITICAL_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = CriticalIncreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_POWER_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = PowerIncreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ME_ATTACK_DECREASE:
			{
				// DECREASE helpers reverse the highest-first order, so index 0 is the card with
				// the lowest value of the stat.
				List<CardAniObject> tmpSelectObjects = AttackDecreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_FIRSTATTACK_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = FirstAttackDecreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_DEFENSE_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = DefenseDecreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_HP_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = NowHPDecreaseSortCardInfoOnMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ME_MAGICRES_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = MagicResistDecreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_AVOID_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = AvoidDecreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_CRITICAL_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = CriticalDecreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ME_POWER_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = PowerDecreaseSortCardInfoMagic(tmpCard, eForceSide);
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ENEMY_ATTACK_INCREASE:
			{
				// Uses the same helper as the ME case, but run on the side opposite eForceSide, so
				// the enemy card with the highest attack is chosen.
				List<CardAniObject> tmpSelectObjects = AttackIncreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_FIRSTATTACK_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = FirstAttackIncreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_DEFENSE_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = DefenseIncreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_HP_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = NowHPIncreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_MAGICRES_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = MagicResistIncreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_AVOID_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = AvoidIncreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_CRITICAL_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = CriticalIncreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_POWER_INCREASE:
			{
				List<CardAniObject> tmpSelectObjects = PowerIncreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ENEMY_ATTACK_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = AttackDecreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_FIRSTATTACK_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = FirstAttackDecreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_DEFENSE_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = DefenseDecreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_HP_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = NowHPDecreaseSortCardInfoOnMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_MAGICRES_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = MagicResistDecreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_AVOID_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = AvoidDecreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_CRITICAL_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = CriticalDecreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			} 
			case MAGIC_TARGET_TYPE.ENEMY_POWER_DECREASE:
			{
				List<CardAniObject> tmpSelectObjects = PowerDecreaseSortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				
				if(tmpSelectObjects.Count > 0)
				{
					selectedCardArray.Add(tmpSelectObjects[0]);
				}
				break;
			}
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ME_ALL:
			{
				// Takes every live card of the caster's side, in input order.
				selectedCardArray = SameAllMeArmySortCardInfoMagic(tmpCard, eForceSide);
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_ALL:
			{
				// Same helper with the side flipped, so despite its name it returns the opposite
				// side's live cards here.
				selectedCardArray = SameAllMeArmySortCardInfoMagic(tmpCard, CheckEnemyForceState(eForceSide));
				break;
			}
			
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ME_RANDOM_ONE:
			{
				// Only the own-side random picks pass bDead, so passing true draws from dead
				// own-side cards instead of live ones.
				selectedCardArray = RandomUnitCardInfoMagic(1, tmpCard, eForceSide, bDead);
				break;
			}
			case MAGIC_TARGET_TYPE.ME_RANDOM_TWO:
			{
				selectedCardArray = RandomUnitCardInfoMagic(2, tmpCard, eForceSide, bDead);
				break;
			}
			case MAGIC_TARGET_TYPE.ME_RANDOM_THREE:
			{
				selectedCardArray = RandomUnitCardInfoMagic(3, tmpCard, eForceSide, bDead);
				break;
			}
			case MAGIC_TARGET_TYPE.ME_RANDOM_FORTH:
			{
				selectedCardArray = RandomUnitCardInfoMagic(4, tmpCard, eForceSide, bDead);
				break;
			}
	
			//-------------------------------------------------------------
			case MAGIC_TARGET_TYPE.ENEMY_RANDOM_ONE:
			{
				// bDead is not passed, so enemy random picks draw only from live cards.
				selectedCardArray = RandomUnitCardInfoMagic(1, tmpCard, CheckEnemyForceState(eForceSide));
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_RANDOM_TWO:
			{
				selectedCardArray = RandomUnitCardInfoMagic(2, tmpCard, CheckEnemyForceState(eForceSide));
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_RANDOM_THREE:
			{
				selectedCardArray = RandomUnitCardInfoMagic(3, tmpCard, CheckEnemyForceState(eForceSide));
				break;
			}
			case MAGIC_TARGET_TYPE.ENEMY_RANDOM_FORTH:
			{
				selectedCardArray = RandomUnitCardInfoMagic(4, tmpCard, CheckEnemyForceState(eForceSide));
				break;
			}
		}
		
		return selectedCardArray;
	}

	/// <summary>
	/// Filters to live cards of the side, then sorts them highest-first. The full sorted list is
	/// returned, though SelectCardOnMagic uses only its first entry.
	/// </summary>
	private List<CardAniObject> AttackIncreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AttackCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AttackCheckedMagicArray.Sort(SortAttack);
		
		return AttackCheckedMagicArray;
	}
	
	private List<CardAniObject> AttackDecreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AttackCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AttackCheckedMagicArray.Sort(SortAttack);
		// Reversing the descending list gives lowest-first; for example attacks 9, 5, 3 become 3,
		// 5, 9 and the caller picks 3. Among tied lowest values, which card comes first depends on
		// the unstable sort.
		AttackCheckedMagicArray.Reverse();
		
		return AttackCheckedMagicArray;	 
	}
	
	private List<CardAniObject> FirstAttackIncreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AttackCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AttackCheckedMagicArray.Sort(SortFirstStrike);
		
		return AttackCheckedMagicArray;
	}
	
	private List<CardAniObject> FirstAttackDecreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AttackCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AttackCheckedMagicArray.Sort(SortFirstStrike);
		AttackCheckedMagicArray.Reverse();
		
		return AttackCheckedMagicArray;	 
	}

	private List<CardAniObject> DefenseIncreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> DefenseCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		DefenseCheckedMagicArray.Sort(SortDefense);
		
		return DefenseCheckedMagicArray;	 
	}
	
	private List<CardAniObject> DefenseDecreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> DefenseCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		DefenseCheckedMagicArray.Sort(SortDefense);
		DefenseCheckedMagicArray.Reverse();
		
		return DefenseCheckedMagicArray;	 
	}

	private List<CardAniObject> NowHPIncreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> NowHPCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		NowHPCheckedMagicArray.Sort(SortNowHP);
		
		return NowHPCheckedMagicArray;	 
	}
	
	private List<CardAniObject> NowHPDecreaseSortCardInfoOnMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> NowHPCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		// Orders by current HP, so after the reverse the caller gets the card with the least HP
		// left.
		NowHPCheckedMagicArray.Sort(SortNowHP);
		NowHPCheckedMagicArray.Reverse();
		
		return NowHPCheckedMagicArray;	 
	}
	
	private List<CardAniObject> MagicResistIncreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> MagicResistCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		MagicResistCheckedMagicArray.Sort(SortMagicResist);
		
		return MagicResistCheckedMagicArray;	 
	}
	
	private List<CardAniObject> MagicResistDecreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> MagicResistCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		MagicResistCheckedMagicArray.Sort(SortMagicResist);
		MagicResistCheckedMagicArray.Reverse();
		
		return MagicResistCheckedMagicArray;	 
	}
	
	private List<CardAniObject> AvoidIncreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AvoidCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AvoidCheckedMagicArray.Sort(SortAvoid);
		
		return AvoidCheckedMagicArray;	 
	}
	
	private List<CardAniObject> AvoidDecreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> AvoidCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		AvoidCheckedMagicArray.Sort(SortAvoid);
		AvoidCheckedMagicArray.Reverse();
		
		return AvoidCheckedMagicArray;	 
	}
	
	private List<CardAniObject> CriticalIncreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> CriticalCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		CriticalCheckedMagicArray.Sort(SortCritical);
		
		return CriticalCheckedMagicArray;	 
	}
	
	private List<CardAniObject> CriticalDecreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> CriticalCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		CriticalCheckedMagicArray.Sort(SortCritical);
		CriticalCheckedMagicArray.Reverse();
		
		return CriticalCheckedMagicArray;	 
	}
	
	private List<CardAniObject> PowerIncreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> PowerCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		PowerCheckedMagicArray.Sort(SortPower);
		
		return PowerCheckedMagicArray;	 
	}
	
	private List<CardAniObject> PowerDecreaseSortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> PowerCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		PowerCheckedMagicArray.Sort(SortPower);
		PowerCheckedMagicArray.Reverse();
		
		return PowerCheckedMagicArray;	 
	}
	
	/// <summary>
	/// No ordering is applied, so the result keeps the order of the input list.
	/// </summary>
	private List<CardAniObject> SameAllMeArmySortCardInfoMagic(ArrayList CardArray, BattleManager.FORCE_STATE eForceSide)
	{
		List<CardAniObject> SameAllCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide);
		
		return SameAllCheckedMagicArray;	
	}
	
	/// <summary>
	/// Thins the candidate list by deleting random entries until no more than iNumSelectUnit
	/// remain. The survivors keep their original relative order.
	/// </summary>
	private List<CardAniObject> RandomUnitCardInfoMagic(int iNumSelectUnit, ArrayList CardArray, BattleManager.FORCE_STATE eForceSide, bool bDead = false)
	{
		bool bContinue = false;
		
		List<CardAniObject> RandomUnitCheckedMagicArray = CheckCardOnBattle(CardArray, eForceSide, bDead);
		// When there are no more candidates than requested, all of them are returned; this
		// includes an empty list.
		if(RandomUnitCheckedMagicArray.Count <= iNumSelectUnit)
		{
			return RandomUnitCheckedMagicArray;
		}
		
		// Example: with 5 candidates and iNumSelectUnit 2, the loop runs three times. Each pass
		// removes one entry, so the count always reaches the target and the loop ends.
		while(bContinue == false)
		{
			// Random.Range with int arguments excludes the upper bound, so j is always a valid
			// index from 0 to Count - 1 of the shrinking list.
			int j = Random.Range(0, RandomUnitCheckedMagicArray.Count);
			RandomUnitCheckedMagicArray.RemoveAt(j);
			
			if(RandomUnitCheckedMagicArray.Count <= iNumSelectUnit)
			{
				bContinue = true;
			}
		}
		
		return RandomUnitCheckedMagicArray;
	}
	
	/// <summary>
	/// Builds a new list of the CardAniObject components whose dead flag equals bDead and whose
	/// force equals eSelectedForceSide, in input order. The default bDead of false means live cards
	/// only.
	/// </summary>
	private List<CardAniObject> CheckCardOnBattle(ArrayList CardArray, BattleManager.FORCE_STATE eSelectedForceSide, bool bDead = false)
	{
		List<CardAniObject> NewCheckedMagicArray = new List<CardAniObject>() ;
		
		foreach(GameObject obj in CardArray)
		{
			// GetComponent is looked up again for each check, so every element must carry a
			// CardAniObject or the call on its result throws.
			if(obj.GetComponent<CardAniObject>().GetDead() == bDead)
			{
				if(obj.GetComponent<CardAniObject>().GetCardForce() == eSelectedForceSide)
				{
					NewCheckedMagicArray.Add(obj.GetComponent<CardAniObject>());
				}
			}
		}
		
		return NewCheckedMagicArray;
	}
	
	/// <summary>
	/// Maps ME to ENEMY and every other FORCE_STATE value to ME, giving the side opposite the
	/// caster.
	/// </summary>
	private BattleManager.FORCE_STATE CheckEnemyForceState(BattleManager.FORCE_STATE eSkillRunState)
	{
		BattleManager.FORCE_STATE eSelectedForceSide;
		
		if(eSkillRunState == BattleManager.FORCE_STATE.ME)
		{
			eSelectedForceSide = BattleManager.FORCE_STATE.ENEMY;
		}
		else
		{
			eSelectedForceSide = BattleManager.FORCE_STATE.ME;
		}
		
		return eSelectedForceSide;
	}
}
