/*
 * Loads the game's CSV data tables into in-memory maps and lists and answers lookups over them
 * from one persistent Unity singleton. Start reads only the error-message table, straight from
 * Resources. The rest load when other code calls LoadGameTable, which then raises the flag that
 * GetGameTableLoadComplete reports. Each loader fetches text through TextAssetLoader, splits it
 * with CSVManager into a grid indexed [column, row], and converts fixed column positions into one
 * row object per line. ReLoadGameTable clears and refills a subset of the tables, and hero
 * experience tables load lazily per type on their first lookup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TableManager : MonoBehaviour
{
	/// <summary>
	/// Cached singleton instance; filled lazily by the instance getter and set back to null in
	/// OnApplicationQuit.
	/// </summary>
	private static TableManager s_Instance = null;
	
	public static TableManager instance
	{
		get
		{
			// On first access, or after OnApplicationQuit cleared the cache, it first reuses any
			// TableManager already in the scene. Only when none exists does it create a GameObject
			// named TableManager. Adding the component runs Awake on it, which marks the object
			// DontDestroyOnLoad.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (TableManager)) as TableManager;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("TableManager");
					s_Instance = obj.AddComponent(typeof (TableManager)) as TableManager;
				}
			}
			return s_Instance;
		}
	}
	

	/// <summary>
	/// Set false in Awake and true only at the end of LoadGameTable. An exception thrown by any
	/// loader leaves it false, and ReLoadGameTable never changes it.
	/// </summary>
	private bool 															m_bGameTableLoadComplete;
		
	/// <summary>
	/// Keyed by building ID and holds every parsed row, released or not; m_BuildTable below holds a
	/// filtered subset of the same row objects.
	/// </summary>
	private Dictionary<int, BuildTable>										m_BuildTableMap 		= new Dictionary<int, BuildTable>();
	private Dictionary<int, GrainTable>										m_GrainTableMap			= new Dictionary<int, GrainTable>();
	private Dictionary<int, UnitTable>										m_UnitTableMap			= new Dictionary<int, UnitTable>();
	private Dictionary<int, MagicTable>										m_MagicTableMap			= new Dictionary<int, MagicTable>();							//not use.
	private Dictionary<int, MagicUpTable>									m_MagicUpTableMap		= new Dictionary<int, MagicUpTable>();
	private Dictionary<int, QuestMainTable>									m_QuestMainTableMap		= new Dictionary<int, QuestMainTable>();
	private Dictionary<int, QuestLevelTable>								m_QuestLevelTableMap	= new Dictionary<int, QuestLevelTable>();					
	private Dictionary<int, StoryNodeTable>									m_StoryNodeTableMap		= new Dictionary<int, StoryNodeTable>();
	private Dictionary<int, StoryStageTable>								m_StoryStageTableMap	= new Dictionary<int, StoryStageTable>();
	private Dictionary<int, EventTable>										m_EventTableMap			= new Dictionary<int, EventTable>();
	/// <summary>
	/// Filled from Start through LoadSystemTable, so it is ready before LoadGameTable runs;
	/// ReLoadGameTable never clears it.
	/// </summary>
	private Dictionary<int, ErrorMsgTable>									m_ErrorMsgMap			= new Dictionary<int, ErrorMsgTable>();
	private Dictionary<int, ArenaTable>										m_ArenaTableMap			= new Dictionary<int, ArenaTable>();
	private Dictionary<int, OptionEffectTable>								m_OptionEffectMap		= new Dictionary<int, OptionEffectTable>();
	private Dictionary<int, SetOptionTable>									m_SetOptionMap			= new Dictionary<int, SetOptionTable>();
	/// <summary>
	/// The three drop-list maps are keyed by CSV row index, not by the row's iID, so repeated IDs
	/// in those files are all kept rather than rejected.
	/// </summary>
	private Dictionary<int, DropListTable>									m_DropListMap			= new Dictionary<int, DropListTable>();
	private Dictionary<int, DropListEventTable>								m_DropListEventMap		= new Dictionary<int, DropListEventTable>();
	private Dictionary<int, DropListGaChaTable>								m_DropListGaChaMap		= new Dictionary<int, DropListGaChaTable>();
	private Dictionary<int, HeroSkillTable>									m_HeroSkillTableMap		= new Dictionary<int, HeroSkillTable>();
	private Dictionary<int, UseItemTable>									m_UseItemTableMap		= new Dictionary<int, UseItemTable>();
	private Dictionary<int, UpgradeCenterSlotTable>							m_UpgradeCenterSlotTableMap = new Dictionary<int, UpgradeCenterSlotTable>();
	private Dictionary<int, UserSkillTable>									m_UserSkillTableMap		= new Dictionary<int, UserSkillTable>();
	private Dictionary<int, LogStringTable>									m_LogStringTableMap		= new Dictionary<int, LogStringTable>();
	private Dictionary<int, GameTipTable>									m_GameTipTableMap		= new Dictionary<int, GameTipTable>();
	private Dictionary<int, CollectionTable>								m_CollectionTableMap	= new Dictionary<int, CollectionTable>();
	/// <summary>
	/// Two-level cache from hero experience type to level to row; each type is filled all at once
	/// the first time FindHeroExpCSVTable asks for it.
	/// </summary>
	private Dictionary<int, Dictionary<int, HeroExpTable>>					m_HeroExpTableMap		= new Dictionary<int, Dictionary<int, HeroExpTable>>();

	/// <summary>
	/// The list fields keep rows in file order and allow repeated IDs; lookups over them are linear
	/// scans.
	/// </summary>
	private List<HeroGrowthTable>											m_HeroGrowthTableList	= new List<HeroGrowthTable>();
	private List<UserLevelTable>											m_UserLevelTableList	= new List<UserLevelTable>();
	private List<MapCostTable>												m_MapCostTableList		= new List<MapCostTable>();	
	private List<BirthStoneTable>											m_BirthStoneList		= new List<BirthStoneTable>();
	private List<TutorialTable>												m_TutorialList			= new List<TutorialTable>();
    private List<UserSkillAddTable>											m_UserSkillAddList		= new List<UserSkillAddTable>();
	/// <summary>
	/// Holds only buildings with tap type 15 and release flag 1, in file order; see
	/// LoadBuildCSVTable.
	/// </summary>
	private List<BuildTable>												m_BuildTable			= new List<BuildTable>();
	private List<ClassTable>												m_ClassTable			= new List<ClassTable>();
	private List<SocialPostTable>											m_SocialPostTableList	= new List<SocialPostTable>();
    

    /// <summary>
    /// Starts as an empty ManageTable, so GetManageTable returns a non-null object before loading.
    /// LoadManageCSVTable replaces this object rather than filling it in.
    /// </summary>
    private ManageTable 													m_ManageTable			= new ManageTable();

    #region Awake & Destroy...
    
	/// <summary>
	/// Once the cache is cleared, a later access to instance searches the scene again and may
	/// create a fresh TableManager.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null; // release reference on exit
	}
	
	private void Awake()
	{
		// Passing the component keeps its whole GameObject, and with it every loaded table, alive
		// across scene loads.
		DontDestroyOnLoad(this);
		m_bGameTableLoadComplete = false;
	}

	private void Start()
	{
		// Only the system tables load here. Game tables wait for an explicit LoadGameTable call,
		// and callers can poll GetGameTableLoadComplete to learn when those are in.
		LoadSystemTable();
	}

	/// <summary>
	/// Reports only the LoadGameTable pass; the error messages loaded from Start are not covered by
	/// this flag.
	/// </summary>
	public bool GetGameTableLoadComplete()
	{
		return m_bGameTableLoadComplete;
	}
	
    #endregion
    
	#region load Table methods.

	/// <summary>
	/// Loads the tables needed before game data; here that is only the error messages, which bypass
	/// TextAssetLoader and so depend on neither the CDN switch nor AssetManager.
	/// </summary>
	void LoadSystemTable()
	{
		LoadErrorMsgCSVTable();
		
	}

	/// <summary>
	/// Runs each game-table loader once, in this order. A loader that finds its file missing calls
	/// Application.Quit and returns, and this method still moves on to the next loader and sets the
	/// flag. Loaders without that check throw on a missing asset instead, stopping here before the
	/// flag is set. A second call throws on the first repeated dictionary key, because nothing is
	/// cleared first.
	/// </summary>
	public void LoadGameTable()
	{
		LoadManageCSVTable();
		LoadDropListCSVTable();
		LoadDropListEventCSVTable();
		LoadDropGaChaListCSVTable();
		LoadSetOptionCSVTable();
		LoadOptionEffectTable();
		LoadArenaTable();

		LoadBuildCSVTable();		
		LoadUnitCSVTable();		
		LoadGrainCSVTable();		
		LoadLevelUpCSVTable();	
		
		LoadMapCostCSVTable();

		LoadQuestMainCSVTable();
		LoadQuestLevelCSVTable();

		LoadStoryStageCSVTable();
		LoadStoryNodeCSVTable();
		LoadEventCSVTable();

		LoadHeroSkillCSVTable();
		LoadBirthStoneSCVTable();
		LoadTutorialSCVTable();
		LoadHeroGrowthSCVTable();
		LoadUseItemSCVTable();
		LoadUpgradeCenterSlotSCVTable();
		LoadUserSkillSCVTable();
        LoadUserSkillAddSCVTable();
		LoadLogStringSCVTable();
		LoadClassSCVTable();
		LoadGameTipSCVTable();
		LoadSocialPosSCVTable();
		LoadCollectionCSVTable();

		// Reached only if no loader threw; a loader that quit the application because its file was
		// missing still lets execution arrive here.
		m_bGameTableLoadComplete = true;
	}
	
	/// <summary>
	/// Refreshes a subset of tables in place. Each map or list is cleared right before its loader
	/// runs, because the loaders Add into existing collections. Without the Clear, dictionaries
	/// would throw ArgumentException on the first repeated key and lists would hold every row
	/// twice. These tables keep their first-loaded contents: error messages, manage settings, the
	/// three drop lists, map costs, birth stones, tutorial, hero growth, upgrade slots, classes,
	/// skill-add rows and cached hero experience.
	/// </summary>
	public void ReLoadGameTable()
	{
		// Clearing instead of replacing keeps the same collection objects, so maps and lists
		// already handed out by the getters see the reloaded rows. The building list is cleared as
		// well, because LoadBuildCSVTable appends to it on every run.
		m_BuildTableMap.Clear();
		m_BuildTable.Clear();
		LoadBuildCSVTable();		
		m_GrainTableMap.Clear();
		LoadGrainCSVTable();				
		m_HeroSkillTableMap.Clear();
		LoadHeroSkillCSVTable();
		m_LogStringTableMap.Clear();
		LoadLogStringSCVTable();		
		m_StoryNodeTableMap.Clear();
		// Reloading nodes can set SettingManager.MaxNodeIndexValue again; if no row has release
		// flag 0, the earlier value stays.
		LoadStoryNodeCSVTable();		
		m_EventTableMap.Clear();
		LoadEventCSVTable();		
		m_OptionEffectMap.Clear();
		LoadOptionEffectTable();		
		m_UnitTableMap.Clear();
		LoadUnitCSVTable();		
		m_QuestMainTableMap.Clear();
		LoadQuestMainCSVTable();		
		m_QuestLevelTableMap.Clear();
		LoadQuestLevelCSVTable();
		m_UseItemTableMap.Clear();
		LoadUseItemSCVTable();
		m_UserSkillTableMap.Clear();
        LoadUserSkillSCVTable();
		m_SetOptionMap.Clear();       
		LoadSetOptionCSVTable();
		m_StoryStageTableMap.Clear();	
		LoadStoryStageCSVTable();
		m_GameTipTableMap.Clear();
		LoadGameTipSCVTable();
		m_ArenaTableMap.Clear();
		LoadArenaTable();		
		m_SocialPostTableList.Clear();
		LoadSocialPosSCVTable();
		m_UserLevelTableList.Clear();
		LoadLevelUpCSVTable();
		m_CollectionTableMap.Clear();
		LoadCollectionCSVTable();
		// Runs only after every table above has been refilled.
		ItemManager.instance.ClearDropItemTable();
	}

	/// <summary>
	/// Returns the named CSV as a TextAsset, or null when the asset is absent or is not text, since
	/// both loads are cast with as. With the CDN switch OFF it reads
	/// Resources/AssetBundle/script/&lt;name&gt;; otherwise it loads the asset by name from the
	/// bundle that AssetManager returns for script.
	/// </summary>
	public TextAsset TextAssetLoader(string strCSVName)
	{
        TextAsset textResult;

        if (SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
        {
			textResult = Resources.Load("AssetBundle/script/" + strCSVName) as TextAsset;
        }
        else
        {
			textResult = AssetManager.instance.GetAssetBundle("script").Load(strCSVName, typeof(TextAsset)) as TextAsset;
        }

		return textResult;
	}

	/// <summary>
	/// Every loader below follows this shape. It builds the file name, here with the language
	/// suffix from CallC2SGetLanguage, loads it, splits it into grid[column, row], and reads fixed
	/// column positions for each row. The loop stops below GetUpperBound(1)-1: with 12 rows
	/// (indices 0 to 11) the bound is 11, so rows 0 to 9 are read and the last two are left
	/// unparsed. There is no null check here, so a missing file throws NullReferenceException at
	/// ta.text.
	/// </summary>
	void LoadSocialPosSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_socialpost_csv_"+ ValrefenModuleManager.instance.CallC2SGetLanguage());

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);

		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			SocialPostTable SPTable = new SocialPostTable();					
					
			// Convert.ToInt32 throws FormatException on text that is not an integer, so one
			// malformed numeric cell aborts the whole load; a null cell converts to 0.
			SPTable.iID                 =       Convert.ToInt32(grid[ 0, i]);
			SPTable.iShareType			=		Convert.ToInt32(grid[ 1, i]);
			SPTable.iShareStage			=		Convert.ToInt32(grid[ 2, i]);
			SPTable.uLinkiOS			=		grid[ 3, i];
			SPTable.uLinkAndroid		=		grid[ 4, i];
			SPTable.uLinkTstore			=		grid[ 5, i];
			SPTable.uLinkOlleh			=		grid[ 6, i];
			SPTable.uLinkUplus			=		grid[ 7, i];
			SPTable.uLinkPicture		=		grid[ 8, i];
			SPTable.szDescription		= 		grid[ 9, i];
			SPTable.szCaption			= 		grid[ 10, i];
			SPTable.iRelease			=		Convert.ToInt32(grid[ 11, i]);
			
			// Stored in a list, so rows keep file order and repeated IDs are all kept.
			m_SocialPostTableList.Add(SPTable);
		}
		grid = null;
	}
	/// <summary>
	/// Localized tips keyed by tip ID; GetGameTipString picks one of these keys at random.
	/// </summary>
	void LoadGameTipSCVTable()
	{
		string TBString = "tb_gametip_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			GameTipTable gameTipTable = new GameTipTable();
						
			gameTipTable.iID                 =       Convert.ToInt32(grid[ 0, i]);
			gameTipTable.szTip				 =		 grid[ 1, i];
			
			// A repeated tip ID throws ArgumentException here and stops the load.
			m_GameTipTableMap.Add(gameTipTable.iID, gameTipTable);			
		}

		grid = null;
	}
	/// <summary>
	/// Unlike the loaders above, this one quits the application when the file is missing and then
	/// returns, so LoadGameTable goes on. The file name carries no language suffix.
	/// </summary>
	void LoadClassSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_class_csv");
		
		// Application.Quit does not halt the running code, so the return is what skips the
		// parsing; in the Unity editor Quit is ignored altogether.
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			ClassTable ClassTable = new ClassTable();
						
			ClassTable.iID                 =       Convert.ToInt32(grid[ 0, i]);
			ClassTable.szFilname		   =       grid[ 1, i];
			ClassTable.szClassName		   =       grid[ 2, i];
			ClassTable.iCalssNum			=       Convert.ToInt32(grid[ 3, i]);
			// Convert.ToSingle parses with the current culture, so the decimal separator in the
			// file must match the device's culture.
			ClassTable.fClassRate			=       Convert.ToSingle(grid[ 4, i]);			

			// Appended in file order; GetClassFileNameStaticId and GetClassTable read this list.
			m_ClassTable.Add(ClassTable);			
		}

		grid = null;
	}
	/// <summary>
	/// Localized user-skill rows keyed by skill ID across 19 columns; a repeated ID throws
	/// ArgumentException and stops the load.
	/// </summary>
	void LoadUserSkillSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_userskill_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage());
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UserSkillTable userSkillTable = new UserSkillTable();
						
			userSkillTable.iID					=		Convert.ToInt32(grid[ 0, i]);
			userSkillTable.szFilename			=		grid[ 1, i];
			userSkillTable.szEffectname			=		grid[ 2, i];
			userSkillTable.iNamekor				=		grid[ 3, i];
			userSkillTable.iUICategory			=		Convert.ToInt32(grid[ 4, i]);
			userSkillTable.iSkillType			=		Convert.ToInt32(grid[ 5, i]);
			userSkillTable.iSkillTypeOptionlist	=		Convert.ToInt32(grid[ 6, i]);			
			userSkillTable.iObjectType			=		Convert.ToInt32(grid[ 7, i]);
			userSkillTable.iBaseSpell			=		Convert.ToInt32(grid[ 8, i]);
			userSkillTable.iParam1				=		Convert.ToInt32(grid[ 9, i]);
			userSkillTable.iTargetType			=		Convert.ToInt32(grid[ 10, i]);
			userSkillTable.iOpenConditionPoint	=		Convert.ToInt32(grid[ 11, i]);
			userSkillTable.iOpenConditionSkillID=		Convert.ToInt32(grid[ 12, i]);
			userSkillTable.iAddType				=		Convert.ToInt32(grid[ 13, i]);
			userSkillTable.iCostFP				=		Convert.ToInt32(grid[ 14, i]);
			userSkillTable.iCostGem				=		Convert.ToInt32(grid[ 15, i]);
			userSkillTable.iAddIntType			=		Convert.ToInt32(grid[ 16, i]);
			userSkillTable.iAddMax				=		Convert.ToInt32(grid[ 17, i]);
			userSkillTable.bRelease				=		Convert.ToInt32(grid[ 18, i]);
			
			m_UserSkillTableMap.Add(userSkillTable.iID, userSkillTable);
		}

		grid = null;
	}
	/// <summary>
	/// Slot rows keyed by slot ID; columns 2 and 3 are parsed as floats, the rest as integers.
	/// </summary>
	void LoadUpgradeCenterSlotSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_upgradecenterslot_csv");
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UpgradeCenterSlotTable ugcTable = new UpgradeCenterSlotTable();
						
			ugcTable.iSlotID				=		Convert.ToInt32(grid[ 0, i]);
			ugcTable.iOpenSlotLv			=		Convert.ToInt32(grid[ 1, i]);
			ugcTable.iSlotExp				=		Convert.ToSingle(grid[ 2, i]);
			ugcTable.iSlotExpSum			=		Convert.ToSingle(grid[ 3, i]);
			ugcTable.iOpenSlotGem			=		Convert.ToInt32(grid[ 4, i]);
			ugcTable.iSlotNum				=		Convert.ToInt32(grid[ 5, i]);
			
			m_UpgradeCenterSlotTableMap.Add(ugcTable.iSlotID, ugcTable);
		}
		grid = null;
	}
	
	
	/// <summary>
	/// Localized item rows keyed by item ID. The type name, parameter, icon, cash ID and content
	/// columns stay raw strings.
	/// </summary>
	void LoadUseItemSCVTable()
	{
		string TBString = "tb_useitem_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UseItemTable UseItemTable = new UseItemTable();
						
			UseItemTable.iID                 =       Convert.ToInt32(grid[ 0, i]);
			UseItemTable.szName				 =       grid[ 1, i];
			UseItemTable.iItemRank			 =       Convert.ToInt32(grid[ 2, i]);
			UseItemTable.iLevel			     =       Convert.ToInt32(grid[ 3, i]);
			UseItemTable.iEventLevel		 =       Convert.ToInt32(grid[ 4, i]);
			UseItemTable.iCategory			 =       Convert.ToInt32(grid[ 5, i]);
			UseItemTable.szType				 =       grid[ 6, i];
			UseItemTable.iType				 =       Convert.ToInt32(grid[ 7, i]);
			UseItemTable.szParam			 =       grid[ 8, i];
			UseItemTable.iStack				 =       Convert.ToInt32(grid[ 9, i]);
			UseItemTable.bSellable			 =       Convert.ToInt32(grid[ 10, i]);
			UseItemTable.iSellCoin			 =       Convert.ToInt32(grid[ 11, i]);
			UseItemTable.szItemIcon			 =       grid[ 12, i];
			UseItemTable.iRelease			 =		 Convert.ToInt32(grid[ 13, i]);
			UseItemTable.szCashID			 =		 grid[ 14, i];
			UseItemTable.szContent			 =		 grid[ 15, i];
			
			m_UseItemTableMap.Add(UseItemTable.iID, UseItemTable);
		}

		grid = null;
	} 

	/// <summary>
	/// Keyed by the loop index i, not by iID, so keys run 0, 1, 2 and so on in file order. Column 2
	/// stays an unparsed string.
	/// </summary>
	void LoadDropListCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_droplist_csv");
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			DropListTable droplistTable = new DropListTable();
						
			droplistTable.iID                =       Convert.ToInt32(grid[ 0, i]);
			droplistTable.iMaxRate			 =		 Convert.ToInt32(grid[ 1, i]);
			droplistTable.iDropID		 	 =       grid[ 2, i];
			m_DropListMap.Add(i, droplistTable);
		}

		grid = null;
	} 
	
	/// <summary>
	/// Same three-column layout and row-index keys as LoadDropListCSVTable, read from the event
	/// drop-list file.
	/// </summary>
	void LoadDropListEventCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_droplist_event_csv");
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			DropListEventTable droplistEventTable = new DropListEventTable();
						
			droplistEventTable.iID                =       Convert.ToInt32(grid[ 0, i]);
			droplistEventTable.iMaxRate			 =		 Convert.ToInt32(grid[ 1, i]);
			droplistEventTable.iDropID		 	 =       grid[ 2, i];	
			
			m_DropListEventMap.Add(i, droplistEventTable);
		}
		grid = null;
	} 
	
   /// <summary>
   /// Four columns, with level and gacha type before the rate. Rows are keyed by row index, so
   /// several rows may share a level and gacha type.
   /// </summary>
   void LoadDropGaChaListCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_droplist_gacha_csv");
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			DropListGaChaTable DropListGaChaTable = new DropListGaChaTable();
						
			DropListGaChaTable.iLV                  			 =       Convert.ToInt32(grid[ 0, i]);
			DropListGaChaTable.iGachaType            		 =       Convert.ToInt32(grid[ 1, i]);
			DropListGaChaTable.iMaxRate			 				 =		 Convert.ToInt32(grid[ 2, i]);
			DropListGaChaTable.iDropID		 	 					 =       grid[ 3, i];	
			
			m_DropListGaChaMap.Add(i, DropListGaChaTable);
		}
		grid = null;
	} 
	
	
	/// <summary>
	/// Localized set rows keyed by set ID; every column except the set name must parse as an
	/// integer.
	/// </summary>
	void LoadSetOptionCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_setoption_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage());
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			SetOptionTable setOptionTable = new SetOptionTable();
						
			setOptionTable.iID				  =       Convert.ToInt32(grid[ 0, i]);
			setOptionTable.szSetName		  =       grid[ 1, i];
			setOptionTable.iSetNeedNum		  =       Convert.ToInt32(grid[ 2, i]);
			setOptionTable.iSetOption	  	  =       Convert.ToInt32(grid[ 3, i]);
			setOptionTable.iSetParam01		  =       Convert.ToInt32(grid[ 4, i]);
			setOptionTable.iSetParam02		  =       Convert.ToInt32(grid[ 5, i]);
			
			m_SetOptionMap.Add(setOptionTable.iID, setOptionTable);
		}

		grid = null;
	} 
		
	/// <summary>
	/// Localized option rows keyed by option ID; GetOptionEffectTableStaticID returns null for IDs
	/// that are not present.
	/// </summary>
	void LoadOptionEffectTable()
	{
		string TBString = "tb_optionlist_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			OptionEffectTable optionEffectTable = new OptionEffectTable();
						
			optionEffectTable.iID                 			=       Convert.ToInt32(grid[ 0, i]);
			optionEffectTable.szOtionkind		 			=       grid[ 1, i];
			optionEffectTable.szOptionString		    	=       grid[ 2, i];
			optionEffectTable.iOptionNum			 		=       Convert.ToInt32(grid[ 3, i]);
			
			m_OptionEffectMap.Add(optionEffectTable.iID, optionEffectTable);
		}

		grid = null;

	}

	/// <summary>
	/// Localized arena rows keyed by arena ID across 23 columns. GetArenaTableOnStaticID falls back
	/// to the entry with key 0, so unknown IDs resolve only if the file has a row with ID 0.
	/// </summary>
	void LoadArenaTable()
	{
		string TBString = "tb_arena_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		if (ta == null)
		{
	       	Application.Quit();				
			return;
		}
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			ArenaTable arenaTable = new ArenaTable();
						
			arenaTable.iID                 	  		=       Convert.ToInt32(grid[ 0, i]);
			arenaTable.szArenaName		 			=       grid[ 1, i];
			arenaTable.iLv					    	=       Convert.ToInt32(grid[ 2, i]);
			arenaTable.szWarType					=       grid[ 3, i];
			arenaTable.iWarType			 			=       Convert.ToInt32(grid[ 4, i]);
			arenaTable.iManaCost				 	=       Convert.ToInt32(grid[ 5, i]);
			arenaTable.szArenaImageMain				=       grid[ 6, i];
			arenaTable.szArenaImageSub				=       grid[ 7, i];
			arenaTable.szArenaBgImage				=       grid[ 8, i];

			arenaTable.iTrophyWin					=       Convert.ToInt32(grid[ 9, i]);
			arenaTable.iTrophyLose					=       Convert.ToInt32(grid[ 10, i]);
			arenaTable.iTrophyStreak				=       Convert.ToInt32(grid[ 11, i]);

			arenaTable.iDownMatchPoint_Win			=       Convert.ToInt32(grid[ 12, i]);
			arenaTable.iTopMatchPoint_Win			=       Convert.ToInt32(grid[ 13, i]);

			arenaTable.iDownMatchPoint_Lose			=       Convert.ToInt32(grid[ 14, i]);
			arenaTable.iTopMatchPoint_Lose			=       Convert.ToInt32(grid[ 15, i]);
			arenaTable.iMatchPointStreak			=       Convert.ToInt32(grid[ 16, i]);

			arenaTable.iDownRankPointWin			=       Convert.ToInt32(grid[ 17, i]);
			arenaTable.iTopRankPointWin				=       Convert.ToInt32(grid[ 18, i]);

			arenaTable.iDownRankPointLose			=       Convert.ToInt32(grid[ 19, i]);
			arenaTable.iTopRankPointLose			=       Convert.ToInt32(grid[ 20, i]);
			arenaTable.iRankPointStreak				=       Convert.ToInt32(grid[ 21, i]);

			arenaTable.bRelease						=       Convert.ToInt32(grid[ 22, i]);
			
			
			
			m_ArenaTableMap.Add(arenaTable.iID, arenaTable);
		}

		grid = null;

	}

	/// <summary>
	/// Reads from Resources/SysTable directly instead of through TextAssetLoader, so it depends on
	/// neither the CDN switch nor AssetManager. There is no null check on the asset.
	/// </summary>
	void LoadErrorMsgCSVTable()
	{

		TextAsset ta
		= Resources.Load("SysTable/tb_errormsg_csv") as TextAsset;
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		// Only this loop stops at GetUpperBound(1) rather than one less, so it reads one more row
		// than the other loaders: with 12 rows it parses rows 0 to 10.
		for (int i=0; i<grid.GetUpperBound(1); ++i)
		{
			ErrorMsgTable errorMsgTable = new ErrorMsgTable();
						
			errorMsgTable.iID                =       Convert.ToInt32(grid[ 0, i]);
			errorMsgTable.strMsg			 =	     grid[ 1, i];
			
			m_ErrorMsgMap.Add(errorMsgTable.iID, errorMsgTable);
		}

		grid = null;
	} 

	/// <summary>
	/// Localized stage rows keyed by stage ID; the drop-list ID and count columns stay strings.
	/// GetStoryStageNodeValue counts these rows per node.
	/// </summary>
	void LoadStoryStageCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_stage_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage());

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);

		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			StoryStageTable storyStageTable = new StoryStageTable();
					
					
			storyStageTable.iID						=       Convert.ToInt32(grid[ 0, i]);
			storyStageTable.iNextID					=       Convert.ToInt32(grid[ 1, i]);
			storyStageTable.iZone					=       Convert.ToInt32(grid[ 2, i]);
			storyStageTable.szTitle					=       grid[ 3, i];
			storyStageTable.iNode					=       Convert.ToInt32(grid[ 4, i]);
			storyStageTable.iStartScene				=       Convert.ToInt32(grid[ 5, i]);
			storyStageTable.iLoseScene				=       Convert.ToInt32(grid[ 6, i]);
			storyStageTable.iWinScene				=       Convert.ToInt32(grid[ 7, i]);
			storyStageTable.iEnemyTip				=       grid[ 8, i];
			
			storyStageTable.szVSname				=       grid[ 9, i];
			storyStageTable.iWaveNum				=       Convert.ToInt32(grid[ 10, i]);
			storyStageTable.iDroplistID				=       grid[ 11, i];
			storyStageTable.iDroplistNum			=       grid[ 12, i];
			storyStageTable.szStageImage			=		grid[ 13, i];
			storyStageTable.szBgImage				=       grid[ 14, i];
			storyStageTable.iRewardExp				=       Convert.ToInt32(grid[ 15, i]);
			storyStageTable.iManaCost				=       Convert.ToInt32(grid[ 16, i]);
			storyStageTable.bRelease				=       Convert.ToInt32(grid[ 17, i]);
			
			m_StoryStageTableMap.Add(storyStageTable.iID, storyStageTable);
		}


		grid = null;

	} 

	/// <summary>
	/// Event stage rows keyed by ID; month and date columns are integers, while start and end times
	/// stay strings.
	/// </summary>
	void LoadEventCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_stage_event_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage());
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			EventTable eventTable = new EventTable();
						
			eventTable.iID						=       Convert.ToInt32(grid[ 0, i]);
			eventTable.szTitle					=       grid[ 1, i];
			eventTable.iCategory				=       Convert.ToInt32(grid[ 2, i]);
			eventTable.iEventType				=       Convert.ToInt32(grid[ 3, i]);
			eventTable.iDay						=       Convert.ToInt32(grid[ 4, i]);
			
			eventTable.iStartMonth				=       Convert.ToInt32(grid[ 5, i]);
			eventTable.iStartDate				=       Convert.ToInt32(grid[ 6, i]);
			eventTable.iStartTime				=       grid[ 7, i];
			
			eventTable.iEndMonth				=       Convert.ToInt32(grid[ 8, i]);
			eventTable.iEndDate					=       Convert.ToInt32(grid[ 9, i]);
			eventTable.iEndTime					=       grid[ 10, i];
			
			eventTable.iStartScene				=       Convert.ToInt32(grid[ 11, i]);
			eventTable.iWinScene				=       Convert.ToInt32(grid[ 12, i]);
			eventTable.iEnemyTip				=       grid[ 13, i];
			eventTable.szVSname					=		grid[ 14, i];
			
			eventTable.iWaveNum					=       Convert.ToInt32(grid[ 15, i]);
			eventTable.iDroplistID				=       grid[ 16, i];
			eventTable.iDroplistNum				=       grid[ 17, i];
			
			eventTable.szStageImage				=		grid[ 18, i];
			eventTable.szBgImage				=       grid[ 19, i];
			
			eventTable.iRewardExp				=       Convert.ToInt32(grid[ 20, i]);
			eventTable.iManaCost				=       Convert.ToInt32(grid[ 21, i]);
			eventTable.iStageLevel				=       Convert.ToInt32(grid[ 22, i]);
			eventTable.bRelease					=       Convert.ToInt32(grid[ 23, i]);
						
			
			m_EventTableMap.Add(eventTable.iID, eventTable);
		}


		grid = null;

	} 

	/// <summary>
	/// Main quest rows keyed by ID. Column 11 (open magic tower) exists only in this file, so stage
	/// ID and every later shared field sit one column to the right of their positions in
	/// LoadQuestLevelCSVTable.
	/// </summary>
	void LoadQuestMainCSVTable()
	{
		string TBString = "tb_questmain_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			QuestMainTable questTable = new QuestMainTable();
						
			questTable.iID			 		=       Convert.ToInt32(grid[ 0, i]);
			questTable.szTitle		 		=       grid[ 1, i];
			questTable.iLevel				=       Convert.ToInt32(grid[ 2, i]);
			questTable.iNextQuest 	 		=       Convert.ToInt32(grid[ 3, i]);
			questTable.iType 		 		=       Convert.ToInt32(grid[ 4, i]);
			questTable.szType		 		=       grid[ 5, i];
			questTable.iCount		 		=       Convert.ToInt32(grid[ 6, i]);
			questTable.iBuilding	 		=       Convert.ToInt32(grid[ 7, i]);
			questTable.iGrain		 		=       Convert.ToInt32(grid[ 8, i]);
			questTable.iUnit		 		=       Convert.ToInt32(grid[ 9, i]);
			questTable.iMagic		 		=       Convert.ToInt32(grid[ 10, i]);
			questTable.iOpenMagicTower		=       Convert.ToInt32(grid[ 11, i]);
			questTable.iStageID		 		=       Convert.ToInt32(grid[ 12, i]);
			questTable.iReward		 		=       grid[ 13, i];
			questTable.szQuestIcon			=       grid[ 14, i];
			questTable.iNpc					=       Convert.ToInt32(grid[ 15, i]);
			questTable.szNpcSay		 		=       grid[ 16, i];
			questTable.szQuestContent		=       grid[ 17, i];
			questTable.iNextScene	 		=       Convert.ToInt32(grid[ 18, i]);
			questTable.bRelease		 		=       Convert.ToInt32(grid[ 19, i]);
			
			m_QuestMainTableMap.Add(questTable.iID, questTable);
		}
		
		
		grid = null;
	} 


	/// <summary>
	/// Same fields as the main quest table minus the magic-tower and next-scene columns, so stage
	/// ID is read from column 11 here.
	/// </summary>
	void LoadQuestLevelCSVTable()
	{
		string TBString = "tb_questlevel_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			QuestLevelTable questTable = new QuestLevelTable();
			
			questTable.iID			 		=       Convert.ToInt32(grid[ 0, i]);
			questTable.szTitle		 		=       grid[ 1, i];
			questTable.iLevel				=       Convert.ToInt32(grid[ 2, i]);
			questTable.iNextQuest 	 		=       Convert.ToInt32(grid[ 3, i]);
			questTable.iType 		 		=       Convert.ToInt32(grid[ 4, i]);
			questTable.szType		 		=       grid[ 5, i];
			questTable.iCount		 		=       Convert.ToInt32(grid[ 6, i]);
			questTable.iBuilding	 		=       Convert.ToInt32(grid[ 7, i]);
			questTable.iGrain		 		=       Convert.ToInt32(grid[ 8, i]);
			questTable.iUnit		 		=       Convert.ToInt32(grid[ 9, i]);
			questTable.iMagic		 		=       Convert.ToInt32(grid[ 10, i]);
			questTable.iStageID		 		=       Convert.ToInt32(grid[ 11, i]);
			questTable.iReward		 		=       grid[ 12, i];
			questTable.szQuestIcon			=       grid[ 13, i];
			questTable.iNpc					=       Convert.ToInt32(grid[ 14, i]);
			questTable.szNpcSay		 		=       grid[ 15, i];
			questTable.szQuestContent		=       grid[ 16, i];
			questTable.bRelease		 		=       Convert.ToInt32(grid[ 17, i]);
			
			m_QuestLevelTableMap.Add(questTable.iID, questTable);
		}
		
		
		grid = null;
	}
	
	/// <summary>
	/// Keyed by log type from column 0, so the file can hold only one row per log type; a repeat
	/// throws ArgumentException.
	/// </summary>
	void LoadLogStringSCVTable()
	{
		string TBString = "tb_Logstring_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			LogStringTable LogTable = new LogStringTable();
						
			LogTable.iLogType		 		=       Convert.ToInt32(grid[ 0, i]);
			LogTable.iMsgType				=       Convert.ToInt32(grid[ 1, i]);
			LogTable.iRewardTitle 	 		=       grid[ 2, i];
			LogTable.iLogText 		 		=       grid[ 3, i];
			LogTable.iRelease		 		=       Convert.ToInt32(grid[ 4, i]);

				m_LogStringTableMap.Add(LogTable.iLogType, LogTable);
		}
		
		
		grid = null;
	} 

	/// <summary>
	/// Kept as a list in file order; GetMapTableOnStaticID returns the first row whose ID matches.
	/// </summary>
	void LoadMapCostCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_mapcost_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			MapCostTable mapcostTable = new MapCostTable();
						
			mapcostTable.iID                 =       Convert.ToInt32(grid[ 0, i]);
			mapcostTable.iExpansion		 	 =       Convert.ToInt32(grid[ 1, i]);
			mapcostTable.iMinimumUserLevel	 =       Convert.ToInt32(grid[ 2, i]);
			mapcostTable.iCoinCost		 	 =       Convert.ToInt32(grid[ 3, i]);
			mapcostTable.iGemCost		 	 =       Convert.ToInt32(grid[ 4, i]);
			mapcostTable.iSize			 	 =       Convert.ToInt32(grid[ 5, i]);
			mapcostTable.szImageFile		 =       grid[ 6, i];
			
			m_MapCostTableList.Add(mapcostTable);
		}

		grid = null;
	} 

	/// <summary>
	/// Kept as a list in file order; the slot and count columns stay strings.
	/// GetHeroGrowthTableStaticID scans this list by unit ID.
	/// </summary>
	void LoadHeroGrowthSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_herogrowth_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			HeroGrowthTable heroGrowthTable = new HeroGrowthTable();
						
			heroGrowthTable.iUnitID         	=       Convert.ToInt32(grid[ 0, i]);
			heroGrowthTable.szUnitName		 	=       grid[ 1, i];
			heroGrowthTable.iSlot			 	=       grid[ 2, i];
			heroGrowthTable.iNum		     	=       grid[ 3, i];
			heroGrowthTable.iGrowthUnitID   	=       Convert.ToInt32(grid[ 4, i]);
			heroGrowthTable.iCost		 		=       Convert.ToInt32(grid[ 5, i]);
			
			m_HeroGrowthTableList.Add(heroGrowthTable);
		}

		grid = null;
	} 

	/// <summary>
	/// Each row overwrites m_ManageTable with a new object, so after the loop it holds the last
	/// parsed row. If the grid yields no rows, the previous object stays.
	/// </summary>
	void LoadManageCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_manage_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			ManageTable manageTable = new ManageTable();
						
			manageTable.iFriendshipPoint         	                =       Convert.ToInt32(grid[ 0, i]);
			manageTable.iGiveHonorPointAlliance   		            =       Convert.ToInt32(grid[ 1, i]);
			manageTable.iFriendshipGachaCost								=       Convert.ToInt32(grid[ 2, i]); 
			manageTable.iGemGachaCost 						            =       Convert.ToInt32(grid[ 3, i]);
			manageTable.iStraightGachaCost 						        =       Convert.ToInt32(grid[ 4, i]); 
			manageTable.iCombineMultiple 						        =       grid[ 5, i];
			manageTable.iFriendGift 						            =       grid[ 6, i];
			manageTable.FriendHirePt                                    =       Convert.ToInt32(grid[ 7, i]);
			manageTable.RandomHirePt                                    =       Convert.ToInt32(grid[ 8, i]);
			
			m_ManageTable = manageTable;

		}

		grid = null;
		// Runs once, after the loop, with m_ManageTable already replaced.
		SettingManager.instance.ModifyManageSetting();

	}
	
	/// <summary>
	/// Fills m_MagicUpTableMap keyed by ID from the non-localized magic-up file; a repeated ID
	/// throws ArgumentException.
	/// </summary>
	void LoadMagicUpCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_magicup_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			MagicUpTable magicUpTable = new MagicUpTable();
						
			magicUpTable.iID			                 =       Convert.ToInt32(grid[ 0, i]);
			magicUpTable.iMasteryType			         =		 Convert.ToInt32(grid[ 1, i]);
			magicUpTable.iMagicMastery					=       Convert.ToInt32(grid[ 2, i]);
			magicUpTable.iCost			                 =       Convert.ToInt32(grid[ 3, i]);
			magicUpTable.iGem			                 =       Convert.ToInt32(grid[ 4, i]);
			magicUpTable.iTime			                 =       Convert.ToInt32(grid[ 5, i]);

			m_MagicUpTableMap.Add(magicUpTable.iID, magicUpTable);

		}

		grid = null;

	}
	/// <summary>
	/// Only rows whose release column is 1 enter the map; unit ID and reward columns stay strings.
	/// GetCollectionMaxSlot derives its row count from the rows kept here.
	/// </summary>
	void LoadCollectionCSVTable()
	{
		string TBString = "tb_collection_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			CollectionTable CollectionTable = new CollectionTable();
						
			CollectionTable.iID        = Convert.ToInt32(grid[ 0, i]);	
			CollectionTable.szName     =       grid[ 1, i];
			CollectionTable.iMenu      = Convert.ToInt32(grid[ 2, i]);	
			CollectionTable.szType 	   =       grid[ 3, i];
			CollectionTable.iUnitID    =       grid[ 4, i];
			CollectionTable.iUnitCountMax  = Convert.ToInt32(grid[ 5, i]);	
			CollectionTable.iReward    =       grid[ 6, i];
			CollectionTable.iComplete  = Convert.ToInt32(grid[ 7, i]);
			CollectionTable.iRelease   = Convert.ToInt32(grid[ 8, i]);
			
			if ( CollectionTable.iRelease  == 1)
				 m_CollectionTableMap.Add(CollectionTable.iID, CollectionTable);
		}
		
		
		grid = null;
	} 
	/// <summary>
	/// Reads the 31-column magic file (columns 0 to 30) into m_MagicTableMap keyed by ID; column 10
	/// is the only float.
	/// </summary>
	void LoadMagicCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_magic_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			MagicTable magicTable = new MagicTable();
					
			magicTable.iID							=       Convert.ToInt32(grid[ 0, i]);
			magicTable.szFileName					=       grid[ 1, i];
			magicTable.szName						=       grid[ 2, i];
			magicTable.szMagicCategory				=       grid[ 3, i];
			magicTable.iMagicCategory				=       Convert.ToInt32(grid[ 4, i]);
			magicTable.iType						=       Convert.ToInt32(grid[ 5, i]);
			magicTable.iTypeParam					=       Convert.ToInt32(grid[ 6, i]);
			magicTable.iLevel						=       Convert.ToInt32(grid[ 7, i]);
			magicTable.iAffectRange					=       Convert.ToInt32(grid[ 8, i]);
			magicTable.iAttackDmg					=       Convert.ToInt32(grid[ 9, i]);
			magicTable.fHealPower					=		Convert.ToSingle(grid[ 10, i]);
			magicTable.szSummonName					=       grid[ 11, i];
			magicTable.iSummonID					=       Convert.ToInt32(grid[ 12, i]);
			magicTable.iSummonNum					=       Convert.ToInt32(grid[ 13, i]);
			
			magicTable.iAttr_Attack					=       Convert.ToInt32(grid[ 14, i]);
			magicTable.iAttr_FirstStrike			=       Convert.ToInt32(grid[ 15, i]);
			magicTable.iAttr_Defense				=       Convert.ToInt32(grid[ 16, i]);
			magicTable.iAttr_HP						=       Convert.ToInt32(grid[ 17, i]);
			magicTable.iAttr_MagicRes				=       Convert.ToInt32(grid[ 18, i]);
			magicTable.iAttr_Avoid					=       Convert.ToInt32(grid[ 19, i]);
			magicTable.iAttr_AttackCrit				=       Convert.ToInt32(grid[ 20, i]);
			magicTable.iUseCirclePower				=       Convert.ToInt32(grid[ 21, i]);
			magicTable.iResearchCoin				=       Convert.ToInt32(grid[ 22, i]);

			magicTable.iResearchTime				=       Convert.ToInt32(grid[ 23, i]);
			magicTable.iMagicTargetType				=       Convert.ToInt32(grid[ 24, i]);
			magicTable.iMagicTrainID				=       Convert.ToInt32(grid[ 25, i]);
			magicTable.iMagicEffectID				=       Convert.ToInt32(grid[ 26, i]);

			magicTable.iEffectCharID				=       Convert.ToInt32(grid[ 27, i]);
			magicTable.szContent					=       grid[ 28, i];
			magicTable.szTooltip					=       grid[ 29, i];
			magicTable.bRelease						=       Convert.ToInt32(grid[ 30, i]);
			
			m_MagicTableMap.Add(magicTable.iID, magicTable);
		}

		grid = null;

	}

	/// <summary>
	/// Localized unit rows keyed by unit ID across 41 columns (0 to 40), with column 13 the only
	/// float. GetUnitTableOnStaticId returns a placeholder rather than null for IDs not loaded
	/// here.
	/// </summary>
	void LoadUnitCSVTable()
	{
		string TBString = "tb_unit_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UnitTable unitTable = new UnitTable();
						
			unitTable.iID			                 =       Convert.ToInt32(grid[ 0, i]);
			unitTable.szFileName			         =       grid[ 1, i];
			unitTable.szName				         =       grid[ 2, i];
			unitTable.iLevel				         =       Convert.ToInt32(grid[ 3, i]);
			unitTable.iMaxLv				         =       Convert.ToInt32(grid[ 4, i]);
			
			unitTable.iHeroGrade			         =       Convert.ToInt32(grid[ 5, i]);
			unitTable.iHeroGradeMax		         =       Convert.ToInt32(grid[ 6, i]);
			unitTable.iHeroGrowth			         =       Convert.ToInt32(grid[ 7, i]);
			unitTable.iHeroExpType		             =       Convert.ToInt32(grid[ 8, i]);
			
			unitTable.iCategory			             =       Convert.ToInt32(grid[ 9, i]);
			unitTable.iSpeciesType			         =       Convert.ToInt32(grid[ 10, i]);
			unitTable.szSpeciesType                  =       grid[ 11, i];
			unitTable.iBattleType			         =       Convert.ToInt32(grid[ 12, i]);

			unitTable.fAttHero			             =       Convert.ToSingle(grid[ 13, i]);
			unitTable.iAttack				         =       Convert.ToInt32(grid[ 14, i]);
			unitTable.iSpell				         =       Convert.ToInt32(grid[ 15, i]);
			unitTable.iDefense			             =       Convert.ToInt32(grid[ 16, i]);
			unitTable.iFirstStrike			         =       Convert.ToInt32(grid[ 17, i]);
			unitTable.iMagicRes			             =       Convert.ToInt32(grid[ 18, i]);
			unitTable.iAttackCrit			         =       Convert.ToInt32(grid[ 19, i]);
			unitTable.iAccuracy			             =       Convert.ToInt32(grid[ 20, i]);
			unitTable.iHP				             =       Convert.ToInt32(grid[ 21, i]);
			unitTable.iAvoid				         =       Convert.ToInt32(grid[ 22, i]);
			unitTable.iElasticity			         =       Convert.ToInt32(grid[ 23, i]);
			unitTable.iPower				         =       Convert.ToInt32(grid[ 24, i]);
			unitTable.iPowerMaxCount		         =       Convert.ToInt32(grid[ 25, i]);
			unitTable.iProduceCoin			         =       Convert.ToInt32(grid[ 26, i]);
			unitTable.iProduceTime		             =       Convert.ToInt32(grid[ 27, i]);
			unitTable.iSellCoin			             =       Convert.ToInt32(grid[ 28, i]);
			unitTable.iUnitExp			             =       Convert.ToInt32(grid[ 29, i]);
			unitTable.bHero				             =       Convert.ToInt32(grid[ 30, i]);
			unitTable.iPercent			             =       Convert.ToInt32(grid[ 31, i]);
			unitTable.iActiveSkill		             =       Convert.ToInt32(grid[ 32, i]);
			unitTable.iHeroSkill			         =       Convert.ToInt32(grid[ 33, i]);
			unitTable.iObjectType			         =       Convert.ToInt32(grid[ 34, i]);

			unitTable.iHeroSkillParam1		         =       Convert.ToInt32(grid[ 35, i]);
			unitTable.iHeroSkillParam2		         =       Convert.ToInt32(grid[ 36, i]);
			unitTable.iFrameColor			         =       Convert.ToInt32(grid[ 37, i]);
			unitTable.szUnitMap			             =       Convert.ToInt32(grid[ 38, i]);
			unitTable.szTooltip			             =       grid[ 39, i];
			unitTable.bRelease				         =       Convert.ToInt32(grid[ 40, i]);

			m_UnitTableMap.Add(unitTable.iID, unitTable);
			
		}
		grid = null;
	} 
	
	/// <summary>
	/// Every row enters m_BuildTableMap keyed by ID. Column 25 is parsed by SetBuildGenUnitList
	/// into the row's unit-generation list, and a malformed cell there aborts the load.
	/// </summary>
	void LoadBuildCSVTable()
	{
		string TBString = "tb_building_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			BuildTable buildTable = new BuildTable();
			
			buildTable.iID                   =       Convert.ToInt32(grid[ 0, i]);			
			buildTable.szFileName 			 =       grid[ 1, i];
			buildTable.szName				 =       grid[ 2, i];
			
			buildTable.bMovable				 =       Convert.ToInt32(grid[ 3, i]);
			buildTable.iSize				 =       Convert.ToInt32(grid[ 4, i]);
			
			buildTable.iTapType				 =       Convert.ToInt32(grid[ 5, i]);				
			
			buildTable.iBuildingType		 =       Convert.ToInt32(grid[ 6, i]);
			buildTable.szBuildingTypeName	 =       grid[ 7, i];
			
			buildTable.iBuildLevel			 =       Convert.ToInt32(grid[ 8, i]);
			buildTable.iBuildMaxCount		 =       Convert.ToInt32(grid[ 9, i]);
			buildTable.iBuildCompleteStep	 =		 Convert.ToInt32(grid[ 10, i]);
			
			buildTable.iBuildCoin			 =       Convert.ToInt32(grid[ 11, i]);
			buildTable.iBuildGem			 =		 Convert.ToInt32(grid[ 12, i]);

			buildTable.iUpgradeLevel		 =       Convert.ToInt32(grid[ 13, i]);
			buildTable.iUpgradeBuildingID	 =       Convert.ToInt32(grid[ 14, i]);
			buildTable.iUpgradeCost			 =       Convert.ToInt32(grid[ 15, i]);
			buildTable.iUpgradeSecond		 =       Convert.ToInt32(grid[ 16, i]);
			buildTable.iUpgradeGem			 =       Convert.ToInt32(grid[ 17, i]);
			
			buildTable.bSellable			 =		 Convert.ToInt32(grid[ 18, i]);			
			buildTable.iSellCost			 =		 Convert.ToInt32(grid[ 19, i]);
			
			buildTable.iGetCoin				 =       Convert.ToInt32(grid[ 20, i]);
			buildTable.iGetMana				 =       Convert.ToInt32(grid[ 21, i]);
			buildTable.iProduceTime			 =       Convert.ToInt32(grid[ 22, i]);
			buildTable.iCoolTime			 =       Convert.ToInt32(grid[ 23, i]);
			buildTable.iCoolCleanGem		 =       Convert.ToInt32(grid[ 24, i]);

			buildTable.listGenUnitInfo		 = SetBuildGenUnitList(grid[25,i]);

			buildTable.iPH_Popul			 =       Convert.ToInt32(grid[ 26, i]);
			buildTable.iTC_UnitMinlevel		 =       Convert.ToInt32(grid[ 27, i]);
			buildTable.iTC_UnitMaxlevel		 =       Convert.ToInt32(grid[ 28, i]);
			buildTable.iDecoBonusExp		 =		 Convert.ToInt32(grid[ 29, i]);
			buildTable.iOpenUnitID			 =       Convert.ToInt32(grid[ 30, i]);
			buildTable.iEvent				 =       Convert.ToInt32(grid[ 31, i]);
			buildTable.iSaleCost			 =		 Convert.ToInt32(grid[ 32, i]);
			buildTable.bRelease				 =		 Convert.ToInt32(grid[ 33, i]);
			buildTable.szContent			 =       grid[ 34, i];	
					
			// Nested conditions: a row joins m_BuildTable only when its tap type is 15 and its
			// release flag is 1. It goes into the map either way.
			if (buildTable.iTapType == 15)
					if (buildTable.bRelease == 1)
						m_BuildTable.Add(buildTable);

			m_BuildTableMap.Add(buildTable.iID, buildTable);
		}
		
		grid = null;
	} 
	
	/// <summary>
	/// Parses the generation cell into a map from unit ID to count. The literal None gives an empty
	/// list. Otherwise pairs are separated by '/' and each pair is key;value, so "101;3/102;5"
	/// yields {101: 3, 102: 5}. SortedList keeps keys ascending, which the GenUnitFrom and
	/// GenUnitTo getters depend on. A repeated key throws ArgumentException, and a pair without ';'
	/// throws IndexOutOfRangeException.
	/// </summary>
	SortedList<int,int> SetBuildGenUnitList(string strParser)
	{
		SortedList<int, int> result = new SortedList<int, int>();
		
		if (strParser == "None")
					return result;
		
		string[] paresResult = strParser.Split('/');		
		
		foreach (string _element in paresResult)
		{
			string[] _paresResult = _element.Split(';');
			
			result.Add(Convert.ToInt32(_paresResult[0]), Convert.ToInt32(_paresResult[1]));
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the count stored for the unit in the building's generation list, or 0 when the
	/// building ID is unknown. With {101: 3, 102: 5}, unit 102 gives 5. A known building whose list
	/// lacks the unit ID throws KeyNotFoundException.
	/// </summary>
	public int GetBuildTableOnStaticId_AllowUnitNum(int iStaticBuildId, int iStaticUnitId)
	{
		if (m_BuildTableMap.ContainsKey(iStaticBuildId))
			return m_BuildTableMap[iStaticBuildId].listGenUnitInfo[iStaticUnitId];
		
		return 0;	
	}
	
	/// <summary>
	/// Returns the smallest unit ID in the building's generation list (101 for {101: 3, 102: 5}),
	/// or 0 for an unknown building. For a building whose cell was None the list is empty, and
	/// Keys[0] throws ArgumentOutOfRangeException.
	/// </summary>
	public int GetBuildTableOnStaticId_GenUnitFrom(int iStaticId)
	{		
		if (m_BuildTableMap.ContainsKey(iStaticId))
			return m_BuildTableMap[iStaticId].listGenUnitInfo.Keys[0];
		
		return 0;		
	}
	
	/// <summary>
	/// Returns the largest unit ID, read from the last sorted key (102 for the same list). An empty
	/// list makes the index -1 and throws ArgumentOutOfRangeException.
	/// </summary>
	public int GetBuildTableOnStaticId_GenUnitTo(int iStaticId)
	{		
		if (m_BuildTableMap.ContainsKey(iStaticId))
		{			
			BuildTable _buildTable = m_BuildTableMap[iStaticId];
			
			return _buildTable.listGenUnitInfo.Keys[_buildTable.listGenUnitInfo.Count-1];
		}
		
		return 0;		
	}
	

	/// <summary>
	/// Localized crop rows keyed by ID over 12 columns; a repeated ID throws ArgumentException.
	/// </summary>
	void LoadGrainCSVTable()
	{
		string TBString = "tb_grain_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			GrainTable grainTable = new GrainTable();
						
			grainTable.iID			            =       Convert.ToInt32(grid[ 0, i]);
			grainTable.ImageIndex                =       Convert.ToInt32(grid[ 1, i]);
			grainTable.szFileName			    =       grid[ 2, i];
			grainTable.szName				    =       grid[ 3, i];
			grainTable.iLevel				    =       Convert.ToInt32(grid[ 4, i]);
			grainTable.iProduceTime			    =       Convert.ToInt32(grid[ 5, i]);
			grainTable.iInvestCoin			    =       Convert.ToInt32(grid[ 6, i]);
			grainTable.iGetCoin				    =       Convert.ToInt32(grid[ 7, i]);
			grainTable.iNetIncome			    =       Convert.ToInt32(grid[ 8, i]);
			grainTable.ImageFile				=       grid[ 9, i];
			grainTable.szContent				=       grid[ 10, i];		
			grainTable.iRelease					=		Convert.ToInt32(grid[ 11, i]);
			m_GrainTableMap.Add(grainTable.iID, grainTable);
		}

		grid = null;
		
	}

	/// <summary>
	/// User level rows appended in file order, with no keying by level; GetUserLevelTableList hands
	/// out this same list.
	/// </summary>
	void LoadLevelUpCSVTable()
	{
		TextAsset ta = TextAssetLoader("tb_levelup_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage());

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);

		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UserLevelTable userLevelTable = new UserLevelTable();
						
			userLevelTable.iLevel                    =       Convert.ToInt32(grid[ 0, i]);
			userLevelTable.iNeedExp			      =       Convert.ToInt32(grid[ 1, i]);
			userLevelTable.iGiftGemNum			  =       Convert.ToInt32(grid[ 2, i]);
			userLevelTable.iMaxEnergy			  =       Convert.ToInt32(grid[ 3, i]);
			userLevelTable.iComBDMax			  =       Convert.ToInt32(grid[ 4, i]);
			
			userLevelTable.iFarmMax				  =       Convert.ToInt32(grid[ 5, i]);
			userLevelTable.iManaCrystalMax		  =       Convert.ToInt32(grid[ 6, i]);
			userLevelTable.iUserskillPoint		  =       Convert.ToInt32(grid[ 7, i]);
			userLevelTable.iPopupMax			  =       Convert.ToInt32(grid[ 8, i]);
			
			userLevelTable.iShortCutType		  =       Convert.ToInt32(grid[ 9, i]);
			userLevelTable.szNoticeIconFile		  =       grid[ 10, i];
			userLevelTable.szTip				  =		  grid[ 11, i];
			userLevelTable.iRelease				  =		  Convert.ToInt32(grid[ 12, i]);
			
			m_UserLevelTableList.Add(userLevelTable);
		}

		grid = null;

	} 

	/// <summary>
	/// Besides filling the map, it records in SettingManager.MaxNodeIndexValue the row index, not
	/// the ID, of the first row whose release flag is 0. With flags 1, 1, 0, 1 it stores 2. If
	/// every row is released, the value is left as it was.
	/// </summary>
	void LoadStoryNodeCSVTable()
	{
		string TBString = "tb_node_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		// A local flag, so each call, including one from ReLoadGameTable, searches afresh for the
		// first unreleased row.
		bool bReleaseCheck = false;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			StoryNodeTable storyNodeTable = new StoryNodeTable();
						
			storyNodeTable.iID						=       Convert.ToInt32(grid[ 0, i]);
			storyNodeTable.szNodeName				=       grid[ 1, i];
			storyNodeTable.iStartScene				=       Convert.ToInt32(grid[ 2, i]);
			
			storyNodeTable.iNodeImage				=       Convert.ToInt32(grid[ 3, i]);
			storyNodeTable.iStageNumber				=       Convert.ToInt32(grid[ 4, i]);
			storyNodeTable.bRelease					=       Convert.ToInt32(grid[ 5, i]);

			if (storyNodeTable.bRelease == 0 && bReleaseCheck == false)
			{
				SettingManager.instance.MaxNodeIndexValue = i;
				
				bReleaseCheck = true;
			}
			
			m_StoryNodeTableMap.Add(storyNodeTable.iID, storyNodeTable);
		}


		grid = null;

	} 

	/// <summary>
	/// Only rows with release flag 1 are stored, so GetHeroSkillTableStaticID returns null for
	/// unreleased skill IDs as well as unknown ones.
	/// </summary>
	void LoadHeroSkillCSVTable()
	{
		string TBString = "tb_heroskill_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		TextAsset ta = TextAssetLoader(TBString);

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			HeroSkillTable heroSkillTable = new HeroSkillTable();
						
			heroSkillTable.iID					=       Convert.ToInt32(grid[ 0, i]);
			heroSkillTable.szFileName			=       grid[ 1, i];
			heroSkillTable.szName				=       grid[ 2, i];
			
			heroSkillTable.iSkillType			=		Convert.ToInt32(grid[ 3, i]);
			
			heroSkillTable.fParamFirst			=       Convert.ToSingle(grid[ 4, i]);
			heroSkillTable.fParamSecond			=       Convert.ToSingle(grid[ 5, i]);
			
			heroSkillTable.iTargetType			=		Convert.ToInt32(grid[ 6, i]);

			heroSkillTable.szReadyEffect		=       grid[ 7, i];
			heroSkillTable.szOffenseMotion		=       grid[ 8, i];
			heroSkillTable.szDefenseMotion		=       grid[ 9, i];
			heroSkillTable.szDefenseEffect		=       grid[ 10, i];
			
			heroSkillTable.szTooltip			=       grid[ 11, i];
			heroSkillTable.bRelease				=       Convert.ToInt32(grid[ 12, i]);

			if (heroSkillTable.bRelease == 1)
			{
			
				m_HeroSkillTableMap.Add(heroSkillTable.iID, heroSkillTable);
			}

		}

		grid = null;

	} 
	
	/// <summary>
	/// Birth stones are appended in file order to a list with no key; the month is only a column.
	/// </summary>
	void LoadBirthStoneSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_birthstone_csv");
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			BirthStoneTable stoneTable = new BirthStoneTable();
					
			stoneTable.iMonth				=       Convert.ToInt32(grid[ 0, i]);
			stoneTable.szFileName			=       grid[ 1, i];
			stoneTable.szName				=       grid[ 2, i];
			stoneTable.iGetNum				=       Convert.ToInt32(grid[ 3, i]);
			stoneTable.iRewardType			=       Convert.ToInt32(grid[ 4, i]);
			
			stoneTable.iRewardParam			=       Convert.ToInt32(grid[ 5, i]);
			stoneTable.iRelease				=       Convert.ToInt32(grid[ 6, i]);

			m_BirthStoneList.Add(stoneTable);
			
			
		}
		
	} 
			
	/// <summary>
	/// Tutorial steps are appended in file order to the list that GetTutorialTableMap returns as
	/// is.
	/// </summary>
	void LoadTutorialSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_tutorial_csv");
		
		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;
		
		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			TutorialTable tutorialTable = new TutorialTable();
					
			tutorialTable.iID				=       Convert.ToInt32(grid[ 0, i]);
			tutorialTable.szButtonName		=       grid[ 1, i];
			tutorialTable.iQuestStep		=       Convert.ToInt32(grid[ 2, i]);
			
			tutorialTable.iState			=       Convert.ToInt32(grid[ 3, i]);
			tutorialTable.iBuildingID		=       Convert.ToInt32(grid[ 4, i]);
			tutorialTable.iBuildingType		=       Convert.ToInt32(grid[ 5, i]);
			
			m_TutorialList.Add(tutorialTable);
			
		}
		
	} 
		
	/// <summary>
	/// Rows go into a list, so one ID may appear on several rows; GetUserSkillAddTableResultList
	/// gathers their result column by ID.
	/// </summary>
	void LoadUserSkillAddSCVTable()
	{
		TextAsset ta = TextAssetLoader("tb_userskilladd_csv");

		string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);
		
		ta = null;

		for (int i=0; i<grid.GetUpperBound(1)-1; ++i)
		{
			UserSkillAddTable userSkillAddTable = new UserSkillAddTable();
					
			userSkillAddTable.iID				=       Convert.ToInt32(grid[ 0, i]);
			userSkillAddTable.iMinRate			=       Convert.ToInt32(grid[ 1, i]);
			userSkillAddTable.iMaxRate			=       Convert.ToInt32(grid[ 2, i]);
			userSkillAddTable.iResult			=       Convert.ToInt32(grid[ 3, i]);		
            
                        m_UserSkillAddList.Add(userSkillAddTable);
	
		}
	
	}
    
	/// <summary>
	/// Draws a key with the int overload of Random.Range, whose upper bound is exclusive, so with 5
	/// tips loaded the key is 1 to 4. The map is indexed directly, so a drawn key that is not a tip
	/// ID throws KeyNotFoundException.
	/// </summary>
	public string GetGameTipString()
	{
		int iRand = UnityEngine.Random.Range(1, m_GameTipTableMap.Count);

		return m_GameTipTableMap[iRand].szTip;
		
	}

	/// <summary>
	/// Returns the event title, or an empty string for an unknown ID; GetEventVsNameString below
	/// does the same for the opponent name.
	/// </summary>
	public string GetEventNameString(int iStaticId)
	{
		if (m_EventTableMap.ContainsKey(iStaticId))
		{
			return m_EventTableMap[iStaticId].szTitle;
		}

		return string.Empty;
	}

	public string GetEventVsNameString(int iStaticId)
	{
		if (m_EventTableMap.ContainsKey(iStaticId))
		{
			return m_EventTableMap[iStaticId].szVSname;
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns null for unknown node IDs. The other ...OnStaticId and ...StaticID getters use the
	/// same ContainsKey-then-index pattern and return null on a miss, except the unit,
	/// error-message and arena lookups.
	/// </summary>
	public StoryNodeTable GetStoryNodeTableOnStaticId(int iStaticId)
	{
		if (m_StoryNodeTableMap.ContainsKey(iStaticId))
			return m_StoryNodeTableMap[iStaticId];

		return null;
		
	}
	
    public UserSkillTable GetUserSkillTableOnStaticId(int iStaticId)
    {
        if (m_UserSkillTableMap.ContainsKey(iStaticId))
        {
            return m_UserSkillTableMap[iStaticId];
        }

        return null;
    }

    /// <summary>
    /// Builds a new list on each call, keeping the user-skill rows whose UI category matches. Order
    /// follows the dictionary's enumeration, and an unmatched category gives an empty list.
    /// </summary>
    public List<UserSkillTable> GetUserSkillTableOnCategoryList(int iCategory)
    {
        List<UserSkillTable> list = new List<UserSkillTable>();

        foreach (UserSkillTable table in m_UserSkillTableMap.Values)
            {
                if (table.iUICategory == iCategory)
                    list.Add(table);
            }
        
        return list;
    }
    
	public StoryStageTable GetStoryStageTableOnStaticId(int iStaticId)
	{
		if (m_StoryStageTableMap.ContainsKey(iStaticId))
		{
			return m_StoryStageTableMap[iStaticId];
		}

		return null;
	}

	/// <summary>
	/// Counts the stages whose node column equals iNode by scanning every stage. Stages in nodes 1,
	/// 1, 2 give 2 for node 1, and an absent node gives 0.
	/// </summary>
	public int GetStoryStageNodeValue(int iNode)
	{		
		int index = 0;		

		foreach( KeyValuePair<int, StoryStageTable> pair in m_StoryStageTableMap)
		{
			if (pair.Value.iNode == iNode)
					index++;
				
		}

		return index;		
	}

	public LogStringTable GetLogStringTableOnStaticId(int iStaticId)
	{
		if (m_LogStringTableMap.ContainsKey(iStaticId))
		{
			return m_LogStringTableMap[iStaticId];
		}
		
		return null;
	}	
	
	
    public UseItemTable GetUseItemTableOnStaticId(int iStaticId)
    {
		if (m_UseItemTableMap.ContainsKey(iStaticId))
		{
			return m_UseItemTableMap[iStaticId];
		}

		return null;
	}

	public BuildTable GetBuildTableOnStaticId(int iStaticId)
	{
		if (m_BuildTableMap.ContainsKey(iStaticId))
		{
			return m_BuildTableMap[iStaticId];
		}
		
		return null;
	}

	public GrainTable GetGrainTableOnStaticId(int iStaticId)
	{
		if (m_GrainTableMap.ContainsKey(iStaticId))
		{
			return m_GrainTableMap[iStaticId];
		}

		return null;
	}
	
	/// <summary>
	/// On a miss it returns a fresh placeholder with iID -1 and a fixed name instead of null.
	/// Callers can read its fields without a null check but must test iID. The placeholder is not
	/// stored in the map.
	/// </summary>
	public UnitTable GetUnitTableOnStaticId(int iStaticId, string strCallFunc=null)
	{
		if (m_UnitTableMap.ContainsKey(iStaticId))
		{
			return m_UnitTableMap[iStaticId];
		}
		return new UnitTable {iID = -1, szName = "Not Regist ID"};
	}

	public QuestMainTable GetQuestMainTableOnStaticID(int iStaticId)
	{
		if (m_QuestMainTableMap.ContainsKey(iStaticId))
		{
			return m_QuestMainTableMap[iStaticId];
		}

		return null;
	}

	/// <summary>
	/// Linear scan in which the first row with the ID wins; null means no match.
	/// </summary>
	public MapCostTable GetMapTableOnStaticID(int iStaticId)
	{
		foreach (MapCostTable mapCostTable in m_MapCostTableList)
		{
			if (mapCostTable.iID == iStaticId)
			{
				return mapCostTable;
			}
		}
		
		return null;
	}

  
	/// <summary>
	/// Turns each two-character backslash-n sequence stored in the CSV text into a newline followed
	/// by a carriage return. Unknown IDs get a fixed English message, never null.
	/// </summary>
	public string GetErrorMsgTableOnStaticID(int iStaticId)
	{
		if (m_ErrorMsgMap.ContainsKey(iStaticId))
		{
			string strMsg = m_ErrorMsgMap[iStaticId].strMsg;

			return strMsg.Replace("\\n", "\n\r");
		}

		return "Not Found Error Text.";
	}

	
	/// <summary>
	/// Unknown IDs fall back to the arena with key 0; if the map has no key 0, that fallback throws
	/// KeyNotFoundException.
	/// </summary>
	public ArenaTable GetArenaTableOnStaticID(int iStaticId)
	{
		if (m_ArenaTableMap.ContainsKey(iStaticId))
		{
			return m_ArenaTableMap[iStaticId];
		}

		return m_ArenaTableMap[0];
	}
	
	public QuestLevelTable GetQuestLevelTableOnStaticID(int iStaticId)
	{
		if (m_QuestLevelTableMap.ContainsKey(iStaticId))
		{
			return m_QuestLevelTableMap[iStaticId];
		}
		
		return null;
	}

	
	public UpgradeCenterSlotTable GetUpgradeCenterSlotTableStaticID(int iStaticId)
	{
		if (m_UpgradeCenterSlotTableMap.ContainsKey(iStaticId))
		{
			return m_UpgradeCenterSlotTableMap[iStaticId];
		}

		return null;
	}

	public OptionEffectTable GetOptionEffectTableStaticID(int iStaticId)
	{
		if (m_OptionEffectMap.ContainsKey(iStaticId))
		{
			return m_OptionEffectMap[iStaticId];
		}

		return null;
	}

	public SetOptionTable GetSetOptionTableStaticID(int iStaticId)
	{
		if (m_SetOptionMap.ContainsKey(iStaticId))
		{
			return m_SetOptionMap[iStaticId];
		}

		return null;
	}
   
    public HeroSkillTable GetHeroSkillTableStaticID(int iStaticId)
    {
        if (m_HeroSkillTableMap.ContainsKey(iStaticId))
        {
            return m_HeroSkillTableMap[iStaticId];
        }

        return null;
    }


	/// <summary>
	/// Returns the stored list itself, so edits made by one caller are seen by every other caller.
	/// </summary>
	public List<ClassTable> GetClassTable()
    {
        return m_ClassTable;
    }
	
	/// <summary>
	/// Linear search by class ID that returns the first match, or null.
	/// </summary>
	public ClassTable GetClassFileNameStaticId(int ClassId)
    {
		for (int i = 0; i < m_ClassTable.Count; i++)
		{        
	        if (m_ClassTable[i].iID == ClassId)
	        {
	            return m_ClassTable[i];
	        }
		}
		return null;
    }	

    /// <summary>
    /// Scans the whole list and keeps the index of the last row whose unit ID matches. With no
    /// match the index stays 0 and the first row is returned rather than null. An empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public HeroGrowthTable GetHeroGrowthTableStaticID(int StaticID)
    {
		int ResultNumber = 0;
		
		for (int i = 0; i < m_HeroGrowthTableList.Count; i++)
		{        
	        if (m_HeroGrowthTableList[i].iUnitID == StaticID)
	        {
				ResultNumber = i;
	        }
		}
        return m_HeroGrowthTableList[ResultNumber];
    }

	/// <summary>
	/// The collection getters from here on return the stored objects themselves. Callers see
	/// refills made by ReLoadGameTable for the tables it covers, and any edits they make affect
	/// every other reader.
	/// </summary>
	public Dictionary<int, DropListTable> GetDropListTableMap()
	{
		return m_DropListMap;
	}
	
	public Dictionary<int, DropListEventTable> GetDropListEventTableMap()
	{
		return m_DropListEventMap;
	}
	
	public Dictionary<int, DropListGaChaTable> GetDropListGaChaTableMap()
	{
		return m_DropListGaChaMap;
	}
	
	
	public Dictionary<int, ArenaTable> GetArenaTableMap()
	{
		return m_ArenaTableMap;
	}
	/// <summary>
	/// Returns the object LoadManageCSVTable last assigned, or the empty default from the field
	/// initializer if nothing has loaded yet.
	/// </summary>
	public ManageTable GetManageTable()
	{
		return m_ManageTable;
	}

    public Dictionary<int, UserSkillTable> GetUserSkillTableMap()
    {
        return m_UserSkillTableMap;
    }

	public Dictionary<int, BuildTable> GetBuildTableMap()
	{
		return m_BuildTableMap;
	}
	
	public Dictionary<int, StoryNodeTable> GetStoryNodeTableMap()
	{
		return m_StoryNodeTableMap;
	}

	public Dictionary<int, StoryStageTable> GetStroyStageTableMap()
	{
		return m_StoryStageTableMap;
	}

	public List<UserLevelTable> GetUserLevelTableList()
	{
		return m_UserLevelTableList;
	}

	public Dictionary<int, GrainTable> GetGrainTableMap()
	{
		return m_GrainTableMap;
	}
	public Dictionary<int, CollectionTable> GetCollectionTableMap()
	{		
		return m_CollectionTableMap;
	}
	/// <summary>
	/// Computes the number of rows in the collection grid at seven slots per row, from the largest
	/// iUnitCountMax among released collections. It uses integer division plus one: a maximum of 13
	/// gives 2, a maximum of 14 gives 3, and an empty map gives 1.
	/// </summary>
	public int GetCollectionMaxSlot()
	{
		 int MaxUnitCount = 0; 
		 foreach ( CollectionTable collectionTable in m_CollectionTableMap.Values )
		{ 	
			 if( MaxUnitCount < collectionTable.iUnitCountMax )
				 MaxUnitCount = collectionTable.iUnitCountMax;
		}
		    int MaxRow = MaxUnitCount / 7 +1;
	    return MaxRow;
	}
	public Dictionary<int, UnitTable> GetUnitTableMap()
	{		
		return m_UnitTableMap;
	}

	public List<MapCostTable> GetMapCostTableList()
	{
        return m_MapCostTableList;
	}

    public List<BirthStoneTable> GetBirthStoneTableMap()
    {
        return m_BirthStoneList;
    }
    
	public List<TutorialTable> GetTutorialTableMap()
	{
        return m_TutorialList;
	}

    /// <summary>
    /// Collects iResult from every skill-add row with the given ID, in file order, as boxed ints in
    /// an ArrayList; an unknown ID gives an empty list.
    /// </summary>
    public ArrayList GetUserSkillAddTableResultList(int ID)
    {
        ArrayList list = new ArrayList();

        for (int i = 0; i < m_UserSkillAddList.Count; i++ )
        {
            if (m_UserSkillAddList[i].iID == ID)
            {
                list.Add(m_UserSkillAddList[i].iResult);
            }
        }

        return list;
    }

	public Dictionary<int, UseItemTable> GetUseItemTableMap()
	{		
		return m_UseItemTableMap;
	}
	/// <summary>
	/// Returns only the released tap-type-15 buildings filtered in LoadBuildCSVTable, in file
	/// order.
	/// </summary>
	public List<BuildTable> GetBuildListTable()
    {
        return m_BuildTable;
    }
	public List<SocialPostTable> GetSocialPostTable()
    {
        return m_SocialPostTableList;
    }

	
    /// <summary>
    /// Looks the row up in the lazy cache. A cached type is indexed directly, so a level missing
    /// from that file throws KeyNotFoundException. An uncached type loads its whole file first,
    /// then returns a blank HeroExpTable if the level is absent. The cache is never cleared, so
    /// each type stays as first loaded, even across ReLoadGameTable.
    /// </summary>
    public HeroExpTable FindHeroExpCSVTable(int iHeroExpType, int iHeroLevel)
    {
        HeroExpTable result = new HeroExpTable();
        if (m_HeroExpTableMap.ContainsKey(iHeroExpType))
        {            
            result = m_HeroExpTableMap[iHeroExpType][iHeroLevel];            
        }
        else
        {
            result = LoadHeroExpTable(iHeroExpType, iHeroLevel);
        }
        
        return result;
    }

    /// <summary>
    /// Reads tb_heroexp_csv_ followed by the type number, with no language suffix. It builds a
    /// level-to-row map from every parsed row and picks out the row for the requested level. It is
    /// reached only for types not yet cached, so the cache Add cannot hit a repeated key. A
    /// repeated level inside the file throws ArgumentException.
    /// </summary>
    private HeroExpTable LoadHeroExpTable(int iHeroExpType, int iHeroLevel)
    {
        string heroExp = "tb_heroexp_csv_" + iHeroExpType;

        TextAsset ta = instance.TextAssetLoader(heroExp);

        string[,] grid = CSVManager.instance.SplitCsvGrid(ta.text);

        ta = null;
        
        Dictionary<int, HeroExpTable> LevelMap = new Dictionary<int, HeroExpTable>();
        HeroExpTable result = new HeroExpTable(); 
        for (int i = 0; i < grid.GetUpperBound(1) - 1; ++i)
        {
            HeroExpTable csv = new HeroExpTable();
            
            csv.iType = Convert.ToInt32(grid[0, i]);
            csv.iLV = Convert.ToInt32(grid[1, i]);
            csv.iLVupEXP = Convert.ToInt32(grid[2, i]);
            csv.iLVupEXPSum = Convert.ToInt32(grid[3, i]);
            csv.iCost = Convert.ToInt32(grid[4, i]);
            csv.iAddATT = Convert.ToInt32(grid[5, i]);
            csv.iAddSpell = Convert.ToInt32(grid[6, i]);
            csv.iAddHP = Convert.ToInt32(grid[7, i]);
            csv.iAddSPD = Convert.ToInt32(grid[8, i]);
            
            LevelMap.Add(csv.iLV, csv);
            if(csv.iLV == iHeroLevel)
                result = csv;
        }

        // Caching happens after the loop, so a parse failure leaves the type uncached and a later
        // call tries the file again.
        m_HeroExpTableMap.Add(iHeroExpType, LevelMap);

        grid = null;
        return result;

    }
	#endregion
	
}
