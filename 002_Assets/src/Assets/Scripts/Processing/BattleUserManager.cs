/*
 * Builds battle stat bonuses from equipped items and keeps one result for the player side and one
 * for the enemy side. InstallItemBuffer walks the item list and looks up each static id through
 * ItemManager. It adds stats and option effects through OperateItemBuffer and checks set bonuses
 * through AddItemSetOptionEffect, then stores the finished BattleUserInfo by side. Callers read
 * the results through the two getters and reset both with ClearBattleUserInfo. The singleton
 * survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class BattleUserManager : MonoBehaviour
{
	//==================================================================================================================
	// Attribute
	//==================================================================================================================
	public class BattleUserInfo
	{
	  	/// <summary>
	  	/// Stat totals summed over every equipped item; they start at zero in a new instance.
	  	/// </summary>
	  	public float fAttack;
		public float fSpell;
		public float fDefense;		
		public float fFirstStrike;
		public float fMagicRes;
		
		public float fAttackCrit;
		public float fAccuracy; 
		public float fHP; 
		public float fAvoid; 
		public float fElasticity;
		
		/// <summary>
		/// Item options are added with set index 0 and set bonuses with their set type, which is
		/// how AddItemSetOptionEffect finds a set that is already applied.
		/// </summary>
		public System.Collections.Generic.List <ArmyBufferManager.OptionEffectInfo> listOptionEffect = new System.Collections.Generic.List<ArmyBufferManager.OptionEffectInfo>();  
		public System.Collections.Generic.List <ItemManager.ItemDto> listEquipItem = new System.Collections.Generic.List<ItemManager.ItemDto>();
	};
			
	/// <summary>
	/// Null until InstallItemBuffer or ClearBattleUserInfo assigns them.
	/// </summary>
	private BattleUserInfo m_stItemBufferMeInfo;
	private BattleUserInfo m_stItemBufferEnemyInfo;
	
	
	//==================================================================================================================	
	// Singletone
	//==================================================================================================================
	private static BattleUserManager s_Instance = null;
	public static BattleUserManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleUserManager)) as BattleUserManager;
				
				if (s_Instance == null)
				{
					GameObject go = new GameObject("BattleUserManager");
					s_Instance = go.AddComponent(typeof(BattleUserManager)) as BattleUserManager;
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
		// Keeps the singleton and its stored side info across scene changes.
		DontDestroyOnLoad(this);
	}
	
	//==================================================================================================================
	// Item	
	//==================================================================================================================
	public void OperateItemBuffer(BattleUserInfo stBattleUserInfo, ItemManager.DropItemTable stItemTableInfo, float fItemMastery)
	{
		// The five primary stats scale with mastery at 10% per point: iAttack 20 with mastery 3
		// adds 20 × 1.3 = 26. The stats below are added flat and ignore mastery.
		stBattleUserInfo.fAttack += stItemTableInfo.iAttack * (1.0f + 0.1f * fItemMastery);
		stBattleUserInfo.fSpell += stItemTableInfo.iSpell * (1.0f + 0.1f * fItemMastery);
		stBattleUserInfo.fDefense += stItemTableInfo.iDefense * (1.0f + 0.1f * fItemMastery);
		stBattleUserInfo.fFirstStrike += stItemTableInfo.iFirstStrike * (1.0f + 0.1f * fItemMastery);
		stBattleUserInfo.fMagicRes += stItemTableInfo.iMagicRes * (1.0f + 0.1f * fItemMastery);
  		
		stBattleUserInfo.fAttackCrit += stItemTableInfo.iCritical;
		stBattleUserInfo.fAccuracy += stItemTableInfo.iAccuracy;
		stBattleUserInfo.fHP += stItemTableInfo.iHP;
		stBattleUserInfo.fAvoid += stItemTableInfo.iAvoid;
		stBattleUserInfo.fElasticity += stItemTableInfo.iElasticity;		
		
		// Both option slots are appended as they are, even with a zero type. Each gets set index
		// 0, so it is never taken for a set bonus.
		AddOptionEffect(stBattleUserInfo, stItemTableInfo.iOptionFirst, stItemTableInfo.iFirstParam01, stItemTableInfo.iFirstParam02, 0);
		AddOptionEffect(stBattleUserInfo, stItemTableInfo.iOptionSecond, stItemTableInfo.iSecondParam01, stItemTableInfo.iSecondParam02, 0);
	}
	
	private void AddItemSetOptionEffect(BattleUserInfo stBattleUserInfo, int iItemSetType, List<ItemManager.ItemDto> listItemInfo)
	{
		// Set types of zero or below add nothing, which also keeps them from matching the zero
		// index carried by plain item options.
		if(iItemSetType <= 0) return;
		
		foreach(ArmyBufferManager.OptionEffectInfo effect in stBattleUserInfo.listOptionEffect)
		{
			// InstallItemBuffer calls this once per item, so this check stops a set from being
			// granted again for each of its pieces.
			if(effect.iSetOptionIndex == iItemSetType) return;
		}

		int iSetItemCount = 0; 
		
		SetOptionTable stSetOptionTable = TableManager.instance.GetSetOptionTableStaticID(iItemSetType);  
		// Counts pieces of this set across the whole equipped list, skipping ids of 0 or below.
		// Three pieces against an iSetNeedNum of 3 grants the bonus.
		foreach(ItemManager.ItemDto itemInfo in listItemInfo)
		{
			if(itemInfo.iStaticItemId > 0)
			{
				ItemManager.DropItemTable stItemTable =  ItemManager.instance.FindDropItemCacheInfo(itemInfo.iStaticItemId);
  				if(stItemTable.iSetType == iItemSetType) iSetItemCount += 1; 
			}
		}
  
		if(iSetItemCount >= stSetOptionTable.iSetNeedNum)
		{
			AddOptionEffect(stBattleUserInfo, stSetOptionTable.iSetOption, stSetOptionTable.iSetParam01, stSetOptionTable.iSetParam02, iItemSetType);
  		}		
	}
	
	
	private void AddOptionEffect(BattleUserInfo stBattleUserInfo, int iOptionType, int iParam01, int iParam02, int iSetOptionIndex)
	{
		ArmyBufferManager.OptionEffectInfo optionEffectInfo;
		optionEffectInfo.eOptionType = (ArmyBufferManager.OPTION_EFFECT_TYPE)iOptionType;
		optionEffectInfo.iParam01 = iParam01;
		optionEffectInfo.iParam02 = iParam02;
		optionEffectInfo.iSetOptionIndex = iSetOptionIndex;
		optionEffectInfo.eApplyType = ArmyBufferManager.OPTION_APPLY_TYPE.ALL;
		
		stBattleUserInfo.listOptionEffect.Add(optionEffectInfo);	
	}

	public void InstallItemBuffer(BattleManager.FORCE_STATE eState, List<ItemManager.ItemDto> listItemInfo)
	{
		BattleUserInfo stBattleUserInfo = new BattleUserInfo();
		
		// An empty list returns before anything is stored, so the side keeps whatever info it held
		// before.
		if(listItemInfo.Count <= 0)	return;

 		// Stores the caller's list itself, not a copy.
 		stBattleUserInfo.listEquipItem = listItemInfo;
		
 		foreach(ItemManager.ItemDto itemInfo in listItemInfo)
		{	
			if(itemInfo.iStaticItemId == 0)
			{
				continue;
			}
		
			ItemManager.DropItemTable stItemTable =  ItemManager.instance.FindDropItemCacheInfo(itemInfo.iStaticItemId);
			
  			OperateItemBuffer(stBattleUserInfo, stItemTable, itemInfo.iItemMastery);
  			AddItemSetOptionEffect(stBattleUserInfo, stItemTable.iSetType, listItemInfo);
		}
		  
		switch(eState)
		{
		case BattleManager.FORCE_STATE.ME:
		// ME and any unlisted state share the default branch, so only ENEMY writes the enemy slot.
		default: m_stItemBufferMeInfo = stBattleUserInfo; break;
		case BattleManager.FORCE_STATE.ENEMY: m_stItemBufferEnemyInfo = stBattleUserInfo; break;
		}
	}		
	
	public BattleUserInfo GetItemBufferMeInfo() 	  { return m_stItemBufferMeInfo; }
	public BattleUserInfo GetItemBufferEnemyInfo()    { return m_stItemBufferEnemyInfo; }
	
	public void ClearBattleUserInfo()
	{
		// Fresh empty instances rather than null, so the getters return zero totals after a clear.
		m_stItemBufferMeInfo = new BattleUserInfo();
		m_stItemBufferEnemyInfo = new BattleUserInfo();
	}
	
}
