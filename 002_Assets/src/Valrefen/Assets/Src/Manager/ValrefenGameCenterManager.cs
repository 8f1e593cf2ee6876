/*
 * Reports achievement progress for player level, hero grade and ownership of units in three unit
 * groups through a C2SGameCenter object. CallC2SGameCenterInit creates that object, and only when
 * ModuleManager reports support. Until then every other public method does nothing. Each
 * achievement is selected by an ACHIEVEMENTINDEX value that indexes achievementsID, and progress
 * is sent only while that achievement is not yet reported complete. Progress for a unit group is
 * the share, out of eight, of that group's unit ids found in the army list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValrefenGameCenterManager : MonoBehaviour
{
	/// <summary>
	/// The order must match the achievementsID entries, because each value is used as an index into
	/// that array; MAX sets the array's length.
	/// </summary>
	public enum ACHIEVEMENTINDEX
	{
		LV5COMPLETE = 0,
		LV25COMPLETE,
		LV50COMPLETE,
		LV75COMPLETE,
		LV99COMPLETE,
		HUMANMASTER,
		ELEMENTALMASTER,
		BEASTMASTER,
		HEROGRADE2,
		HEROGRADE3,
		HEROGRADE4,
		HEROGRADE5,
		HEROGRADE6,
		MAX,
	}
	/// <summary>
	/// The values are the player levels themselves and are compared directly with iUserLevel.
	/// </summary>
	public enum ACHIEVEMENTLV
	{
		ACHIVEMENTLV5 = 5,
		ACHIVEMENTLV25 = 25,
		ACHIVEMENTLV50 = 50,
		ACHIVEMENTLV75 = 75,
		ACHIVEMENTLV99 = 99,
	}
	public enum ACHIEVEMENTGRADE
	{
		ACHIVEMENTGRADE02 = 2,
		ACHIVEMENTGRADE03 = 3,
		ACHIVEMENTGRADE04 = 4,
		ACHIVEMENTGRADE05 = 5,
		ACHIVEMENTGRADE06 = 6,	
	}
	public enum MASTERIDX
	{
		HUMAN = 0,
		ELF,
		BEAST,
	}
	/// <summary>
	/// Eight ids, 101 to 108. MAX is 109 and ends the id scan in CallC2SSoilderMasterAchievement.
	/// </summary>
	public enum HUMANMASTERIDX
	{
		GRIMBANDIT = 101,
		ALLEYWAY,
		LEOTARD,
		BRAVE,
		CHARMING,
		RAVENPIRATE,
		RAVENFINBACK,
		BROOKPARK,
		MAX,
	}
	public enum ELFMASTERIDX
	{
		ELFARCHER = 201,
		HIGHLANDER,
		BLODDMAGE,
		FINALJUROR,
		LEGENDARY,
		ROCKY,
		ICEGOLEM,
		FIREGOLEM,
		MAX,
	}
	
	public enum BEASTMASTERIDX
	{
		MOUSE = 301,
		FALCON,
		ALLIGATOR,
		GIANTLUPUS,
		ANGRYMINO,
		HOMERUN,
		BATROID,
		HYENA,
		MAX,
	}
	
	/// <summary>
	/// Each member is the divisor for one group's percentage and equals the eight ids in that
	/// group; all three share the value 8.
	/// </summary>
	public enum ACHIEVEMEUNITOPEN
	{
		HUMANMASTER_OPENSOLIDER		= 8,
		ELEMENTALMASTER_OPENSOLIDER	= 8,
		BEASTMASTER_OPENSOLIDER		= 8,
	}
	
	/// <summary>
	/// Tallies for a single call, reset to zero at the end of CallC2SSoilderMasterAchievement.
	/// </summary>
	private int m_iHumanCheck;
	private int m_iElfCheck;
	private int m_iBeastCheck;
	/// <summary>
	/// Stays null until CallC2SGameCenterInit succeeds; every caller checks it before use.
	/// </summary>
	private C2SGameCenter m_GameCenter;
	
	private string[] achievmentsMaster = new string[(int)MASTERIDX.BEAST+1]{
		"HUMANMASTER",
		"ELFMASTER",
		"BEASTMASTER",
	};
	
	private string[] achievementsID= new string[(int)ACHIEVEMENTINDEX.MAX]{
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.lv5",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.lv25",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.lv50",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.lv75",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.lv99",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.human",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.elemental",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.beast",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.hero2",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.hero3",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.hero4",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.hero5",
		"com.galrarex.valrefen.normal.freefull.apple.global.ios.universal.hero6",
	};

	private static ValrefenGameCenterManager s_Instance = null;
	public static ValrefenGameCenterManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ValrefenGameCenterManager)) as ValrefenGameCenterManager;
				if (s_Instance == null)
				{
					GameObject go = new GameObject("ValrefenGameCenterManager");
					s_Instance = go.AddComponent(typeof(ValrefenGameCenterManager)) as ValrefenGameCenterManager;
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
        // Make the game object to be persisted between level loads
       	DontDestroyOnLoad(this);  
	}
	
	public void CallC2SGameCenterInit()
	{
		if(ModuleManager.instance.GetPossibleGameCenter() == true)
		{
			m_GameCenter = new C2SGameCenter();
		}
	}
	
	public void CallC2SShowAchievementUI()
	{
		if(m_GameCenter != null)
		{
			m_GameCenter.ShowAchievementUI();
		}
	}
	
	private void CallC2SCompleteAchievement(ACHIEVEMENTINDEX index, float _Percent = 100.0f)
	{
		if(m_GameCenter != null)
		{
			// An achievement already reported complete is skipped, so repeating a call sends
			// nothing new.
			if(m_GameCenter.IsAchievementComplete(achievementsID[(int)index]) == false)
			{
				m_GameCenter.AddAchievementProgress(achievementsID[(int)index], _Percent);
			}
		}
	}
	
	public void CallC2SCompleteLVAchievement(int level)
	{
		// Reports only at exactly level 5, 25, 50, 75 or 99; any other level does nothing.
		switch(level)
		{
		case (int)ACHIEVEMENTLV.ACHIVEMENTLV5:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV5COMPLETE, 100.0f);
			break;
		case (int)ACHIEVEMENTLV.ACHIVEMENTLV25:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV25COMPLETE, 100.0f);
			break;
		case (int)ACHIEVEMENTLV.ACHIVEMENTLV50:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV50COMPLETE, 100.0f);
			break;
		case (int)ACHIEVEMENTLV.ACHIVEMENTLV75:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV75COMPLETE, 100.0f);
			break;
		case (int)ACHIEVEMENTLV.ACHIVEMENTLV99:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV99COMPLETE, 100.0f);
			break;
		}
	}
	
	public void CheckCompleteLVAchivement()
	{	
		int level = 0;
		
		level = UserManager.instance.UserInfoValue.iUserLevel;
		
		// Unlike the switch in CallC2SCompleteLVAchievement, these checks are separate thresholds,
		// so every milestone at or below the current level is sent. For example, level 60 sends
		// LV5, LV25 and LV50.
		if(level >= (int)ACHIEVEMENTLV.ACHIVEMENTLV5)
		{
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV5COMPLETE, 100.0f);
		}
		if(level >= (int)ACHIEVEMENTLV.ACHIVEMENTLV25)
		{
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV25COMPLETE, 100.0f);
		}
		if(level >= (int)ACHIEVEMENTLV.ACHIVEMENTLV50)
		{
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV50COMPLETE, 100.0f);
		}
		if(level >= (int)ACHIEVEMENTLV.ACHIVEMENTLV75)
		{
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV75COMPLETE, 100.0f);
		}
		if(level >= (int)ACHIEVEMENTLV.ACHIVEMENTLV99)
		{
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.LV99COMPLETE, 100.0f);
		}
	}
	
	public void CallC2SCompleteGrowthAchievement(int Growth)
	{
		// Grades 2 to 6 each map to one achievement; any other grade does nothing.
		switch(Growth)
		{
		case (int)ACHIEVEMENTGRADE.ACHIVEMENTGRADE02:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HEROGRADE2, 100.0f);
			break;
		case (int)ACHIEVEMENTGRADE.ACHIVEMENTGRADE03:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HEROGRADE3, 100.0f);
			break;
		case (int)ACHIEVEMENTGRADE.ACHIVEMENTGRADE04:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HEROGRADE4, 100.0f);
			break;
		case (int)ACHIEVEMENTGRADE.ACHIVEMENTGRADE05:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HEROGRADE5, 100.0f);
			break;
		case (int)ACHIEVEMENTGRADE.ACHIVEMENTGRADE06:
			CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HEROGRADE6, 100.0f);
			break;
		
		}
	}
	
	public void CallC2ResetAchivement()
	{
	}
	
	public void CallC2SSoilderMasterAchievement()
	{		
		if(m_GameCenter != null)
		{
			List<ArmyManager.UnitDto> ArmyUnits = ArmyManager.instance.GetArmyUnitList();
			HashSet<int> countedUnitIds = new HashSet<int>();
			
			for(int i = 0; i < ArmyUnits.Count; i++)
			{
				// HashSet.Add returns false for an id already seen, so several copies of one unit
				// count only once toward a group.
				if(countedUnitIds.Add(ArmyUnits[i].iStaticUnitId) == false)
				{
					continue;
				}
				// A group whose achievement is already complete is not counted, so its tally stays
				// 0 and no progress is sent for it.
				if(m_GameCenter.IsAchievementComplete(achievementsID[(int)ACHIEVEMENTINDEX.HUMANMASTER]) == false)
				{
					// The tally rises only when the unit's id lies within this group's range, here
					// 101 to 108.
					for(int j = (int)HUMANMASTERIDX.GRIMBANDIT; j < (int)HUMANMASTERIDX.MAX; j++)
					{
						if(ArmyUnits[i].iStaticUnitId == j)
						{
							m_iHumanCheck++;
						}
					}
				}
				if(m_GameCenter.IsAchievementComplete(achievementsID[(int)ACHIEVEMENTINDEX.ELEMENTALMASTER]) == false)
				{
					for(int j = (int)ELFMASTERIDX.ELFARCHER; j < (int)ELFMASTERIDX.MAX; j++)
					{	
						if(ArmyUnits[i].iStaticUnitId == j)
						{
							m_iElfCheck++;
						}
					}
				}
				if(m_GameCenter.IsAchievementComplete(achievementsID[(int)ACHIEVEMENTINDEX.BEASTMASTER]) == false)
				{
					for(int j = (int)BEASTMASTERIDX.MOUSE; j < (int)BEASTMASTERIDX.MAX; j++)
					{
						if(ArmyUnits[i].iStaticUnitId == j)
						{
							m_iBeastCheck++;
						}
					}
				}
			}
			if(m_iHumanCheck > 0)
			{
				// Example: three distinct human units give 3 / 8 * 100 = 37.5 percent, and all
				// eight give 100.
				float tempPercent = (((float)m_iHumanCheck / (float)ACHIEVEMEUNITOPEN.HUMANMASTER_OPENSOLIDER)*100);
				CallC2SCompleteAchievement(ACHIEVEMENTINDEX.HUMANMASTER, tempPercent);
			}
			if(m_iElfCheck > 0)
			{
				float tempPercent = (((float)m_iElfCheck / (float)ACHIEVEMEUNITOPEN.ELEMENTALMASTER_OPENSOLIDER)*100);
				CallC2SCompleteAchievement(ACHIEVEMENTINDEX.ELEMENTALMASTER, tempPercent);
			}
			if(m_iBeastCheck > 0)
			{
				float tempPercent = (((float)m_iBeastCheck / (float)ACHIEVEMEUNITOPEN.BEASTMASTER_OPENSOLIDER)*100);
				CallC2SCompleteAchievement(ACHIEVEMENTINDEX.BEASTMASTER, tempPercent);
			}
		
			// Reset so that the next call counts from zero instead of adding to this result.
			m_iHumanCheck = 0;
			m_iElfCheck = 0;
			m_iBeastCheck = 0;
		}
	}
}
