/*
 * Keeps the game's quest state in one persistent singleton. The first list has five fixed slots,
 * created in Awake: slot 0 is the main quest, slot 1 the level-up quest and slots 2 to 4 the sub
 * quests. The Add and Delete methods reset or fill those slots by index or category, and
 * Setting_AllQuest replaces them wholesale from loaded data. Sub quest table rows are read from a
 * CSV text asset on first request and cached by static id. CheckFinishQuest compares each active
 * slot's count with its table count and opens the first finish popup that qualifies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
///  /////////////////////////
///    퀘스트 매니저///
/// /////////////////////////
/// </summary>
public class QuestManager : MonoBehaviour {

	//////싱글톤 시작
	private static QuestManager s_Instance  = null ;
	/// <summary>
	/// Returns the cached instance, otherwise the first QuestManager found in the scene, otherwise
	/// a new GameObject carrying a freshly added QuestManager.
	/// </summary>
	public static QuestManager instance  {
		get  {
			if( s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(QuestManager)) as QuestManager;

				if(s_Instance == null)
				{
					GameObject container = new GameObject("QuestManager");
					s_Instance = container.AddComponent(typeof(QuestManager)) as QuestManager;
				}
			}
			return s_Instance;
		}
	}//싱글톤
	/// <summary>
	/// Drops the cached reference when the application quits, so the next getter call searches or
	/// creates again.
	/// </summary>
	void OnApplicationQuit(){
		s_Instance = null;
	}

	//Subquest 데이터
	private List<QuestProductDto> m_SubQuestList = new List<QuestProductDto>();

	//퀘스트 창 데이터
    private List<QuestDto> m_QuestInfoList = new List<QuestDto>();

    //메인 퀘스트, 추가 튜토리얼 퀘스트 , 레벨업 퀘스트 데이터
	private List<QuestDto> m_BeforeQuestInfoList = new List<QuestDto>();

	/// <summary>
	/// No member has the value 1; empty slots use -1, and AddMainQuest and AddSubQuest set step 0,
	/// which equals STEP_START.
	/// </summary>
	public enum QUEST_STEP
	{
		STEP_START = 0,
		STEP_FINISH = 2,
		STEP_COMPLATE = 3,
	}

	/// <summary>
	/// One sub quest offer held in m_SubQuestList, with the special flag and the coin and item
	/// reward that go with it.
	/// </summary>
	public class QuestProductDto
	{
		public int iStaticQuestId;

		public bool bSpecial;	// false 일반 , true 스페셜 
		public int iRewardCoin;		
		public int iRewardStaticItemId;
	}

	/// <summary>
	/// One quest slot; category 0 is main, 2 is level-up and 1 is sub, as Awake and
	/// Setting_AllQuest place them, and an empty slot holds -1 in id, count and step.
	/// </summary>
	public class QuestDto
	{
		public int iQuestCategory;  //Quest  type
		public int iStaticQuestId;
		public int iCount;
		public int iQuestStep;
		public bool bSpecial;
		public int iRewardCoin;
		public int iRewardStaticItemId;
	}
	/// <summary>
	/// Cache of sub quest table rows keyed by static id; this class only ever adds entries to it.
	/// </summary>
	Dictionary<int , QuestSubTable>	m_QuestSubTableMap = new Dictionary<int, QuestSubTable>();

    //활성화 UI 초기화
    void Awake()
    {
        // Keeps the manager and its lists alive across scene loads.
        DontDestroyOnLoad(this);
        // Slot 0 must be the main quest, because AddMainQuest, DeleteMainQuest and
        // GetMainQuestInfoStaticId address it by index.
        QuestDto mainQuest = new QuestDto();
        {
            mainQuest.iQuestCategory = 0;
            mainQuest.iStaticQuestId = -1;
            mainQuest.iCount = -1;
            mainQuest.iQuestStep = -1;
            mainQuest.bSpecial = false;
            mainQuest.iRewardCoin = 0;
            mainQuest.iRewardStaticItemId = 0;
        }
        m_QuestInfoList.Add(mainQuest);

		QuestDto Level = new QuestDto();
		{
			Level.iQuestCategory = 2;
			Level.iStaticQuestId = -1;
			Level.iCount = -1;
			Level.iQuestStep = -1;
			Level.bSpecial = false;
            Level.iRewardCoin = 0;
            Level.iRewardStaticItemId = 0;
		}
		m_QuestInfoList.Add(Level);

        // Three sub quest slots at indices 2 to 4; CheckQuestSub's limit of three matches this
        // count.
        for (int nIndex = 0; nIndex < 3; nIndex ++ )
        {
            QuestDto subQuest = new QuestDto();
            {
                subQuest.iQuestCategory = 1;
                subQuest.iCount = -1;
                subQuest.iQuestStep = -1;
                subQuest.iStaticQuestId = -1;
                subQuest.bSpecial = false;
                subQuest.iRewardCoin = 0;
                subQuest.iRewardStaticItemId = 0;
            }
            m_QuestInfoList.Add(subQuest);
        }
       
    }

    /// <summary>
    /// Resets every slot to the empty markers but keeps iQuestCategory, so the slot layout
    /// survives.
    /// </summary>
    public void Quest_Clear()
    {
		for (int nIndex = 0; nIndex < m_QuestInfoList.Count; nIndex ++ )
        {
            m_QuestInfoList[nIndex].iCount = -1;
            m_QuestInfoList[nIndex].iQuestStep = -1;
            m_QuestInfoList[nIndex].iStaticQuestId = -1;
			m_QuestInfoList[nIndex].bSpecial = false;
			m_QuestInfoList[nIndex].iRewardCoin = 0;
			m_QuestInfoList[nIndex].iRewardStaticItemId = 0;
        }
    }

    /// <summary>
    /// Stores the caller's list reference, not a copy, so SetSaveQuestClear also empties the list
    /// the caller passed in.
    /// </summary>
    public void Setting_Quest_Save(List<QuestDto> quest_info)
    {
        m_BeforeQuestInfoList = quest_info;
    }

    public List<QuestDto> GetSaveQuest()
    {
        return m_BeforeQuestInfoList;
    }

    public void SetSaveQuestClear()
    {
        m_BeforeQuestInfoList.Clear();
    }

    //로딩 퀘스트 파싱
    public void Setting_AllQuest(List<QuestDto> quest_info)
    {
        // Slots are reset first, then filled by category, and later entries of the same category
        // overwrite earlier ones. For example, the input [sub A, main M, sub B] gives slot 0 = M,
        // slot 2 = A and slot 3 = B, while slots 1 and 4 stay empty. The assigned objects are the
        // caller's own, so later Add and Delete calls modify them in place.
        Quest_Clear();

        int subQuestIndex = 2;
        for (int nIndex = 0; nIndex < quest_info.Count; nIndex++)
        {
            if (quest_info[nIndex].iQuestCategory == 0)
            {
                m_QuestInfoList[0] = quest_info[nIndex];
            }

			if (quest_info[nIndex].iQuestCategory == 2)
			{
				m_QuestInfoList[1] = quest_info[nIndex];
			}

            if (quest_info[nIndex].iQuestCategory == 1)
            {
                m_QuestInfoList[subQuestIndex] = quest_info[nIndex];
                subQuestIndex++;
            }
        }
    }

	/// <summary>
	/// /////////////////////////////////////
	/// static Id를 받았을때 테이블 엿보기/
	/// ////////////////////////////////////
	/// </summary>
	/// <returns>The sub quest cache info.</returns>
	/// <param name="iStaticId">I static identifier.</param>
	public QuestSubTable FindQuestSubCacheInfo(int iStaticId)
	{
		// A cache hit skips reloading and parsing the CSV.
		if (m_QuestSubTableMap.ContainsKey(iStaticId) == true)
		{
			return m_QuestSubTableMap[iStaticId];
		}
		
		// On a miss the row is read and cached even when no row matched, so an unknown id caches a
		// default-valued object and is not read again.
		QuestSubTable questSubTable = ReadQuestSubCSVTable("tb_questsub_csv" , iStaticId);
		m_QuestSubTableMap.Add(iStaticId , questSubTable);
		
		return questSubTable;
	}

	private QuestSubTable ReadQuestSubCSVTable(string strFileName , int iStaticId)
	{
		string[,] grid;

		QuestSubTable	questSubTable = new QuestSubTable();

		// The whole CSV is loaded and split each time the cache misses.
		TextAsset textAsset = TableManager.instance.TextAssetLoader(strFileName);

		grid = CSVManager.instance.SplitCsvGrid(textAsset.text);
		textAsset = null;

		// The grid is indexed [column, row], and rows 0 through GetUpperBound(1) - 2 are scanned;
		// an upper bound of 10 scans rows 0 to 8.
		for (int nIndex = 0; nIndex < grid.GetUpperBound(1) - 1; nIndex++)
		{
			if (Convert.ToInt32(grid[0, nIndex]) == iStaticId)
			{
				// Fields are taken by column position 0 to 18, so the CSV column order must match
				// this mapping.
				questSubTable.iID 				= Convert.ToInt32(grid[0, nIndex]);
				questSubTable.szTitle 			= grid[1 , nIndex];
				questSubTable.iLevel			= Convert.ToInt32(grid[2 , nIndex]);
				questSubTable.iNextQuest 		= Convert.ToInt32(grid[3 , nIndex]);
				questSubTable.iQuestPrice	 	= Convert.ToInt32(grid[4 , nIndex]);
				questSubTable.iType				= Convert.ToInt32(grid[5 , nIndex]);
				questSubTable.szType 			= grid[6 , nIndex];
				questSubTable.iCount			= Convert.ToInt32(grid[7 , nIndex]);
				questSubTable.iBuilding			= Convert.ToInt32(grid[8 , nIndex]);
				questSubTable.iGrain			= Convert.ToInt32(grid[9 , nIndex]);
				questSubTable.iUnit				= Convert.ToInt32(grid[10 , nIndex]);
				questSubTable.iMagic			= Convert.ToInt32(grid[11 , nIndex]);
				questSubTable.iItem				= Convert.ToInt32(grid[12,  nIndex]);
				questSubTable.iReward			= grid[13 , nIndex];
				questSubTable.szQuestIcon 		= grid[14 , nIndex];
				questSubTable.iNpc				= Convert.ToInt32(grid[15 , nIndex]);
				questSubTable.szNpcSay			= grid[16 , nIndex];
				questSubTable.szQuestContent 	= grid[17 , nIndex];
				questSubTable.bRelease			= Convert.ToInt32(grid[18 , nIndex]);
				
				grid = null;
				return questSubTable;
			}
		}
		grid = null;
		return questSubTable;
	}
    

	//서브 퀘스트 추가 및 데이터 셋
	public void AddSubQuest(int quest_id , bool special , int RewardCoin , int RewardItemId)
	{
        // Fills the first sub slot whose id is -1, starting count and step at 0. If every sub slot
        // is taken, nothing is stored, so CheckQuestSub should be consulted first.
        for (int nIndex = 0; nIndex < m_QuestInfoList.Count; nIndex ++ )
        {
            if (m_QuestInfoList[nIndex].iQuestCategory == 1 && m_QuestInfoList[nIndex].iStaticQuestId == -1)
            {
                m_QuestInfoList[nIndex].iCount = 0;
                m_QuestInfoList[nIndex].iQuestStep = 0;
                m_QuestInfoList[nIndex].iStaticQuestId = quest_id;
                m_QuestInfoList[nIndex].bSpecial = special;
                m_QuestInfoList[nIndex].iRewardCoin = RewardCoin;
                m_QuestInfoList[nIndex].iRewardStaticItemId = RewardItemId;
                return;
            }
        }
	}

	//서브 퀘스트 삭제
	public void DeleteSubQuest(int quest_id)
	{
        // Resets every slot whose id matches, of any category, and does not stop at the first
        // match; the category is kept.
        for (int nIndex = 0; nIndex < m_QuestInfoList.Count; nIndex ++ )
        {
            if (m_QuestInfoList[nIndex].iStaticQuestId == quest_id)
            {
                m_QuestInfoList[nIndex].iCount = -1;
                m_QuestInfoList[nIndex].iQuestStep = -1;
                m_QuestInfoList[nIndex].iStaticQuestId = -1;
                m_QuestInfoList[nIndex].bSpecial = false;
                m_QuestInfoList[nIndex].iRewardCoin = 0;
                m_QuestInfoList[nIndex].iRewardStaticItemId = 0;
            }
        }	
	}

    /// <summary>
    /// Returns true while fewer than three sub slots hold an id above 0; for example, two active
    /// sub quests return true and three return false.
    /// </summary>
    public bool CheckQuestSub()
    {
        int nActiveCount = 0;
        for (int nIndex = 0; nIndex < m_QuestInfoList.Count; nIndex++)
        {
            if (m_QuestInfoList[nIndex].iQuestCategory == 1 && m_QuestInfoList[nIndex].iStaticQuestId > 0)
            {
                nActiveCount++;
            }

        }

        if (nActiveCount == 3)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

	//메인퀘스트 추가
	public void AddMainQuest(int quest_id)
	{	
        // Only count, step and id are set; the special and reward fields keep whatever values they
        // already had.
        m_QuestInfoList[0].iCount = 0;
        m_QuestInfoList[0].iQuestStep = 0;
        m_QuestInfoList[0].iStaticQuestId = quest_id;	
	}
	//메인퀘스트 삭제
	public void DeleteMainQuest()
	{
        // Unlike DeleteSubQuest, the special and reward fields are left unchanged.
        m_QuestInfoList[0].iCount = -1;
        m_QuestInfoList[0].iQuestStep = -1;
        m_QuestInfoList[0].iStaticQuestId = -1;
	}

	//레벨업 퀘스트 삭제
	public void DeleteLevelQuest()
	{
		m_QuestInfoList[1].iCount = -1;
		m_QuestInfoList[1].iQuestStep = -1;
		m_QuestInfoList[1].iStaticQuestId = -1;
	}

	//레벨업 퀘스트
	public QuestDto GetLevelQusetInfoStaticId(int quest_id)
	{
		// Only slot 1 is compared, and null comes back on a mismatch; passing -1 returns the slot
		// while it is empty.
		if(m_QuestInfoList[1].iStaticQuestId == quest_id)
		{
			return m_QuestInfoList[1];
		}
		
		return null;
	}

	public QuestDto GetMainQuestInfoStaticId(int quest_id)
	{	
        if (m_QuestInfoList[0].iStaticQuestId == quest_id)
        {
            return m_QuestInfoList[0];
        }
        return null;		
	}

	public QuestDto GetSubQuestInfoStaticId(int quest_id)
	{
		// Starts at index 1, so the main slot is skipped but the level-up slot is searched along
		// with the sub slots, and the first match wins.
		for(int nIndex = 1 ; nIndex < m_QuestInfoList.Count ; nIndex ++)
		{	
			if(m_QuestInfoList[nIndex].iStaticQuestId == quest_id)
			{
				return m_QuestInfoList[nIndex];
			}
		}
		return null;
	}

	/// /퀘스트 총데이터
	public List<QuestDto> GetQuestInfo()
	{
		// Returns the live list, so changes made by callers change the manager's state.
		return m_QuestInfoList;
	}

	//메인 퀘스트 데이터 가져오다
	public QuestDto GetMainQuestInfo()
	{   
		// Returns the last category-0 slot found and falls back to index 0.
		int mainQuestIndex = 0;
		for(int nIndex = 0 ; nIndex < m_QuestInfoList.Count ; nIndex ++)
		{
			if(m_QuestInfoList[nIndex].iQuestCategory == 0)
			{
				mainQuestIndex = nIndex;
			}
		}
		return m_QuestInfoList[mainQuestIndex];	
	}

	public void CheckFinishQuest()
	{
		// Slots are checked in order and the method returns after the first popup, so at most one
		// popup opens per call and the main quest comes before sub quests. Category 2 slots are
		// not checked here.
		for(int nIndex = 0 ; nIndex < m_QuestInfoList.Count ; nIndex ++)
		{
			int iStaticQuestId = m_QuestInfoList[nIndex].iStaticQuestId;
			int iCount = m_QuestInfoList[nIndex].iCount;

			if(m_QuestInfoList[nIndex].iQuestCategory == 0)
			{
				if(iStaticQuestId > 0)
				{
					// The main quest's clear count comes from the main table; a sub quest's comes
					// from the cached CSV row.
					int iClearCount = TableManager.instance.GetQuestMainTableOnStaticID(iStaticQuestId).iCount;
					if(iCount >= iClearCount)
					{
						
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH , iStaticQuestId);
                        // The game state switches to QUEST_POPUP, then the main bar is lowered.
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);

                        Game_Ui_Controller.instance.MainBar_Down_Button();
						return;
					}
				}
			} 
			else if(m_QuestInfoList[nIndex].iQuestCategory == 1)
			{
				if(iStaticQuestId > 0)
				{
					int iClearCount = FindQuestSubCacheInfo(iStaticQuestId).iCount;
					if(iCount >= iClearCount)
					{
						// Special sub quests pass their stored coin and item rewards to the popup.
						if(m_QuestInfoList[nIndex].bSpecial == true)
						{
                            Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH , 
                                                                                 iStaticQuestId , 
                                                                                 m_QuestInfoList[nIndex].iRewardCoin , 
                                                                                 m_QuestInfoList[nIndex].iRewardStaticItemId);
							}
						else
						{
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH , iStaticQuestId);
						}
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);

                        Game_Ui_Controller.instance.MainBar_Down_Button();
						return;
					}
				}
			}	
		}
	}

	/// <summary>
	/// /////////서브 퀘스트 데이터 값 표시 시작
	/// </summary>
	/// <param name="Sub_Quest_info">Sub_Quest_info.</param>
	
	/// 서브 퀘스트 데이터 셋팅
	public void Sub_Quest_Setting(List<QuestProductDto> Sub_Quest_info)
	{
		// Replaces the offer list's contents with the given items; the items themselves are shared
		// with the caller, not copied.
		Sub_Quest_Clear();		
		for(int nIndex = 0 ; nIndex < Sub_Quest_info.Count ; nIndex ++)
		{
			m_SubQuestList.Add(Sub_Quest_info[nIndex]);
		}
	}

	/// 서브 퀘스트 클리어
	public void Sub_Quest_Clear()
	{
		// The loop removes entries from the end down to index 1, and Clear then removes whatever
		// remains, so the list ends empty.
		for(int nIndex = m_SubQuestList.Count - 1 ; nIndex > 0 ; nIndex --)
		{
			m_SubQuestList.RemoveAt(nIndex);
		}
		m_SubQuestList.Clear();
	}

	/// ///서브퀘스트 총데이터 받아가기
	public List<QuestProductDto> GetSubQuestInfo()
	{
		return m_SubQuestList;
	}

	/// 팝업 시 클릭한 리스트 아이템 파괴
	public void Delete_Sub_Quest_List(int Quest_Id)
	{
		// Removes the entries whose static id matches from the offer list, without touching the
		// quest slots.
		for(int nIndex = 0 ; nIndex < m_SubQuestList.Count; nIndex ++)
		{
			if(m_SubQuestList[nIndex].iStaticQuestId == Quest_Id)
			{
				m_SubQuestList.RemoveAt(nIndex);
			}
		}
	}
	/// <summary>
	/// /////////서브 퀘스트 데이터 값 표시 끝
	/// </summary>
}
