/*
 * Persistent singleton that picks which social post table row is active for sharing and keeps the
 * last honor shop item name and grade. The Active methods reset the selection, reload rows from
 * TableManager and select the first released row that matches the share type (and the stage, for
 * battle posts). They return whether a row was found, and click handlers then read the selection
 * through GetNowSocialPostTable.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialPostManager : MonoBehaviour
{
	public enum SOCIALSHARETYPE
	{
		HONORSHOP 		= 1,
		BOSSSTAGE		= 2,
		FRIENDINVITE	= 3
	}

	//////////////////////////////////
	///
	/// Hard Coding
	/// 
	//////////////////////////////////
	
	private const int FacebookAndHub = 300;
	/// <summary>
	/// Honor items of this grade or higher are eligible for the honor shop post.
	/// </summary>
	private const int HonorItemGradeLimit = 3;
	
	//////////////////////////////////
	///////// Members Var //////////// 
	//////////////////////////////////

	private SocialPostTable m_NowSocialPostTable;
	
	private List<SocialPostTable> m_SocialPostTableList = new List<SocialPostTable>();
	
	private static SocialPostManager s_Instance = null;
	/// <summary>
	/// On first access, finds an existing instance in the scene or creates a new GameObject
	/// carrying one.
	/// </summary>
	public static SocialPostManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SocialPostManager)) as SocialPostManager;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("SocialPostManager");
					s_Instance = obj.AddComponent(typeof(SocialPostManager)) as SocialPostManager;
				}
			}
			return s_Instance;
		}
	}
	
	private string HonorShopItemName;
	private int	   HonorItemGrade;
	
	//!< SINGLETON PATTERN
	void Awake()
	{
		// Keeps the manager, with its selection and honor item data, across scene loads.
		DontDestroyOnLoad(this);
	}

	public bool	HonorShopAndFriendInvitePostActive(SOCIALSHARETYPE ShareType)
	{
		// Three conditions must all hold: an item grade of at least 3, a language other than the
		// excluded code, and a linked Facebook account. Otherwise the selection is left unchanged
		// and false is returned.
		if(GetHonorItemGrade() >= HonorItemGradeLimit && 
			ValrefenModuleManager.instance.CallC2SGetLanguage().Equals("ZHO") == false &&
			C2SHub2Manager.instance.IsFacebookLinked())
		{
			instance.InitNowSocialPostTable();
			m_SocialPostTableList = TableManager.instance.GetSocialPostTable();
			// The first match wins. If nothing matches, the selection stays null after the reset.
			for(int i = 0; i < m_SocialPostTableList.Count; ++i)
			{
				if(m_SocialPostTableList[i].iRelease == 1 && m_SocialPostTableList[i].iShareType == (int)ShareType)
				{
					m_NowSocialPostTable = m_SocialPostTableList[i];
					return true;
				}
			}
		}
		return false;
	}
	
	public bool BattleStagePostActive(SOCIALSHARETYPE ShareType, int StageID)
	{
		if(C2SHub2Manager.instance.IsFacebookLinked() && 
			ValrefenModuleManager.instance.CallC2SGetLanguage().Equals("ZHO") == false)
		{
			instance.InitNowSocialPostTable();
			m_SocialPostTableList = TableManager.instance.GetSocialPostTable();
			for(int i = 0; i < m_SocialPostTableList.Count; ++i)
			{
				if(m_SocialPostTableList[i].iRelease == 1 && m_SocialPostTableList[i].iShareType == (int)ShareType &&
					m_SocialPostTableList[i].iShareStage == StageID)
				{
					m_NowSocialPostTable = m_SocialPostTableList[i];
					return true;
				}
			}
		}
		return false;
	}
	
	
	public SocialPostTable GetHubAndFacebookSocialPostTable()
	{
		instance.InitNowSocialPostTable();
		m_SocialPostTableList = TableManager.instance.GetSocialPostTable();
		// Scans from the last row backwards, so the last released row with ID 300 wins. The
		// current selection is also cleared.
		if(m_SocialPostTableList.Count - 1 >= 0)
		{
			for(int i = (m_SocialPostTableList.Count - 1); i >= 0; --i)
			{
				if(m_SocialPostTableList[i].iRelease == 1 && m_SocialPostTableList[i].iID == FacebookAndHub)
				{
					return m_SocialPostTableList[i];
				}
			}
		}
		return null;
	}
	
	public SocialPostTable GetNowSocialPostTable()
	{
		return m_NowSocialPostTable;
	}
	
	public void InitNowSocialPostTable()
	{
		m_NowSocialPostTable = null;
	}
	
	//////////////////////////////////
	/// Hared Coding
	//////////////////////////////////
	
	public void SetHonorItemName(string honorItemName, int Grade)
	{
		HonorShopItemName = null;
		HonorShopItemName = honorItemName;
		HonorItemGrade = Grade;
	}
	
	public string GetHonorItemName()
	{
		return HonorShopItemName;
	}
	
	public int GetHonorItemGrade()
	{
		return HonorItemGrade;
	}
	
	
	public string GetMarketLink()
	{
		// Falls back to a fixed store link when no post table is selected.
		if(m_NowSocialPostTable != null)
		{
			return m_NowSocialPostTable.uLinkiOS;
		}
		
		return "http://market.example/r?c=7707";
	}
}
