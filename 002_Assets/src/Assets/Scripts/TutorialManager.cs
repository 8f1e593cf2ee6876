/*
 * Shows tutorial pointer arrows on buttons, list cards, popup OK buttons and world buildings,
 * picked from the current main quest and a local step counter. RefreshTutorialMode reads the quest
 * list from QuestManager, finds the main-quest entry and resets the step counter when the quest id
 * rises. It then branches on quest id and step to create arrows, after first destroying all
 * earlier ones through Delete_Arrow, so only the current step's arrows exist. Other scripts move
 * the step with SetStateNumber or SetPlusStateNumber and then call RefreshTutorialMode.
 * Create_Arrow and Create_Arrow_World record every instance in m_Arrow_Array so they can be
 * destroyed together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {

	/// <summary>
	/// Most recent pointer instance made by Create_Arrow or Create_Arrow_World; each call
	/// overwrites it, so only m_Arrow_Array holds every live arrow.
	/// </summary>
	private GameObject m_QuestArrow;
	private GameObject m_QuestArrow_Block;
	/// <summary>
	/// Most recent case wrapper made by Create_Arrow_World; the pointer arrow is nested inside it.
	/// </summary>
	private GameObject m_QuestArrow_Temp;

	/// <summary>
	/// Highest main-quest id RefreshTutorialMode has seen. Starting at 0 means the first refresh
	/// with any positive quest id resets m_State_Number to 0.
	/// </summary>
	private int m_Quest_Number;
	/// <summary>
	/// Step within the current quest; each RefreshTutorialMode branch matches one value of it. It
	/// is changed from outside through the setters and from inside when a branch jumps ahead.
	/// </summary>
	private int m_State_Number;

	/// <summary>
	/// m_Bottom_Menu_1_Button is the first target in many quests and always gets a local z offset
	/// of -1000, unlike most other targets, which use 0.
	/// </summary>
	public GameObject m_Bottom_Menu_1_Button;
	public GameObject m_Bottom_Menu_2_Button;
	public GameObject m_Bottom_Menu_3_Button;
	public GameObject m_Bottom_Menu_4_Button;

	/////////////////////////////////////////////
	public GameObject m_Bottom_Sub_1_Button;
	/// <summary>
	/// Sub_2 is pointed at in step 2 of quest 8, Sub_3 in step 2 of quest 9 and Sub_4 in step 1 of
	/// quest 1; Sub_1 is step 2 of quests 2, 4, 6, 12, 13 and 15.
	/// </summary>
	public GameObject m_Bottom_Sub_2_Button;
	public GameObject m_Bottom_Sub_3_Button;
	public GameObject m_Bottom_Sub_4_Button;
	public GameObject m_Bottom_Sub_5_Button;

	public GameObject m_Bottom_L_Menu_1_Button;			//전략실
	/// <summary>
	/// Pointed at only in step 1 of quest 10, with the same -1000 z offset as the bottom menu
	/// button.
	/// </summary>
	public GameObject m_Bottom_L_Menu_2_Button;			//전투
	public GameObject m_Bottom_L_Menu_3_Button;			//주막

	//팝업
	public GameObject m_Popup_Move_Frame;

	//메인
	public GameObject m_UI_MAIN;
	public GameObject m_MoveButton;
	/// <summary>
	/// Gets an arrow in quest 1, step 3, only while the game state is MODIFY.
	/// </summary>
	public GameObject m_MoveFinishButton;
	/// <summary>
	/// Target of step 0 of most quests (until the quest reports step 1) and of the final step of
	/// most quests.
	/// </summary>
	public GameObject m_MainQuestButton;
	/// <summary>
	/// Searched by instantiated clone name for building, item, inventory soldier, story stage and
	/// map cards; the cards must already be spawned under it when the refresh runs.
	/// </summary>
	public GameObject m_InGrid;
	/// <summary>
	/// Searched by clone name for corp, soldier, magic castle and alliance cards.
	/// </summary>
	public GameObject m_OutGrid;
	public GameObject m_GaChaGrid;

	public GameObject m_RightMenuButton;
	public GameObject m_MenuButton;
	public GameObject m_StoryButton;
	public GameObject m_MainBattleButton;
	public GameObject m_MainItemButton;

	//건물
	public GameObject m_Building_Tab_Busniss;
	/// <summary>
	/// Step 3 targets: this tab in quest 6, the tab above in quest 4, the magic tab in quests 12
	/// and 13, the map tab in quest 15.
	/// </summary>
	public GameObject m_Building_Tab_Unit;
	public GameObject m_Building_Tab_Magic;
	public GameObject m_Building_Tab_Map;
	
	//인벤
	public GameObject m_Inven_Unit_Tab;

	//전투
	public GameObject m_Story_Battle_Start_Button;

	//가챠
	public GameObject m_GaCha_Button;

	//버튼
	public GameObject m_In_Frame_BackButton;
	/// <summary>
	/// Pointed at only in step 4 of quest 14.
	/// </summary>
	public GameObject m_Out_Frame_StrategyLaboratory_Back_Button;

	//중요
	private GameObject m_Popup_Ok_Button;

	//판매 빌딩아이디
	private long m_iPrevClientID;
	/////////////////////////////////////////////

	ArrayList m_Arrow_Array = new ArrayList();

	//////////////////////////////////////////////////////////////////////////
	//	초기화
	//////////////////////////////////////////////////////////////////////////
	private static TutorialManager s_Instance = null;
	/// <summary>
	/// Lazy singleton: returns the cached component, else the first TutorialManager found in the
	/// scene, else a new GameObject carrying a fresh one. A freshly added component has every
	/// public GameObject field unset, so arrow targets would be null until assigned.
	/// </summary>
	public static TutorialManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				// The scene search runs only while the cache is null, so after the first access
				// lookups are just a field read.
				s_Instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
				if(s_Instance == null)
				{
					// The new object is named TutorialManager so it can be recognised in the
					// hierarchy.
					GameObject container = new GameObject("TutorialManager");
					s_Instance = container.AddComponent(typeof(TutorialManager)) as TutorialManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		// Clearing the static cache on quit stops the property from handing out the component that
		// is being torn down.
		s_Instance = null;
	}

	//////////////////////////////////////////////////////////////////////////
	public void TutorialStart()
	{
		// Entry point. Quest 1 still at step 0 opens its story popup instead of arrows; any other
		// main quest goes straight to the arrow logic.
		List<QuestManager.QuestDto> Type_Array = QuestManager.instance.GetQuestInfo();

		// Every entry with category 0 is handled, so with several main-quest entries the popup or
		// the refresh can run more than once.
		for(int i=0; i<Type_Array.Count; i++)
		{

			if(Type_Array[i].iQuestCategory == 0)		//메인퀘스트
			{
				// Brand-new quest 1: start battle BGM, show the story frame for quest 1 and switch
				// the game state to QUEST_POPUP; no arrow is created here.
				if(Type_Array[i].iStaticQuestId == 1 && Type_Array[i].iQuestStep == 0)		//처음시작인 튜토리얼1번
				{
					Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
					Popup_UI_Controller.instance.SetViewStoryFrame( Type_Array[i].iStaticQuestId );
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.QUEST_POPUP );
				}
				else
				{
					// Quest 1 already past step 0 still gets the battle BGM before its arrows are
					// restored.
					if(Type_Array[i].iStaticQuestId == 1)		//처음시작인 튜토리얼1번
					{
						Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
					}
					
					// State 0 lets any current step show, since every branch needs m_State_Number
					// >= State.
					RefreshTutorialMode(0);
				}
			}
		}
	}

	/// <summary>
	/// Stores a client building id; quest 1, step 2 skips the building with this id when pointing
	/// at broken buildings.
	/// </summary>
	public void SetSellBuildingID(long BuildingID)
	{
		//판매에 관련된 부분
		m_iPrevClientID = BuildingID;
	}

	/// <summary>
	/// Jumps the tutorial to a given step; callers follow with RefreshTutorialMode to show it.
	/// </summary>
	public void SetStateNumber(int Number)
	{
		m_State_Number = Number;
	}

	/// <summary>
	/// Advances one step; nothing is redrawn until RefreshTutorialMode is called.
	/// </summary>
	public void SetPlusStateNumber()
	{
		m_State_Number++;
	}

	/// <summary>
	/// Lets other scripts decide what the player's current action completes.
	/// </summary>
	public int GetStateNumber()
	{
		return m_State_Number;
	}
	
	/// <summary>
	/// Rebuilds the arrows for the current main quest and step. State is a lower bound: a branch
	/// fires only when m_State_Number equals its step and that step is at least State. Example:
	/// m_State_Number 2 with State 3 matches nothing, so the call only removes arrows.
	/// </summary>
	public void RefreshTutorialMode(int State)
	{
		// Clearing first means recursive jumps below never leave arrows from an earlier step
		// behind.
		Delete_Arrow();

		List<QuestManager.QuestDto> Type_Array = QuestManager.instance.GetQuestInfo();
				
		// a_Type ends at the index of the last category-0 entry. With no such entry it stays -1
		// and the indexing below throws.
		int a_Type = -1;
		for(int i=0; i<Type_Array.Count; i++)
		{
			if(Type_Array[i].iQuestCategory == 0)		//메인퀘스트
			{
				a_Type = i;
			}
		}
		
		// Num is the quest id, Count its progress counter; the branches below key on Num.
		int Num = Type_Array[a_Type].iStaticQuestId;
		int Count = Type_Array[a_Type].iCount;
		int Sec = (int)Type_Array[a_Type].iQuestStep;
		
		// Example: m_Quest_Number 3 and the quest list now reports quest 4, so the counter becomes
		// 4 and the step restarts at 0. The same or a lower id keeps the current step.
		if(m_Quest_Number < Num)
		{
			m_Quest_Number = Num;
			m_State_Number = 0;
		}

		// The table row is only read for its iCount in quest 1.
		QuestMainTable m_QuestMainTable = TableManager.instance.GetQuestMainTableOnStaticID( Num );

		// Quest ids outside 1 to 15 match no branch below, so for them the call only clears
		// arrows.
		if(Num == 1)
		{
			// MaxCount1 is the target count from the table; the player's Count is compared against
			// it.
			int MaxCount1 = m_QuestMainTable.iCount;
			
			//공용 해당 건물 짓기
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				// Still short of the target: point at the build menu. Once Count equals it, skip
				// to step 3. Above it, nothing is shown.
				if(Count < MaxCount1)
				{
					Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
					Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
					Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
					Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
				}
				else if(Count == MaxCount1)
				{
					// Setting the field before recursing is needed: the recursive call checks
					// m_State_Number == 3 and State 3 together.
					m_State_Number = 3;
					RefreshTutorialMode(3);
				}
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				// Step 1 points at sub button 4.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_4_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				// Step 2 only shows arrows in MODIFY state; in any other state the step shows
				// nothing.
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MODIFY)
				{
					if(Count < MaxCount1)
					{
						// Counts broken buildings that still need an arrow. Example: two broken
						// buildings, one with the id from SetSellBuildingID, gives one arrow and a
						// count of 1, so the step stays at 2.
						int a_iCount = 0;
						GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;
						// GetComponentsInChildren includes the root's own Transform, so the name
						// test below also filters that out.
						Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
						foreach(Transform child in allChildren)
						{
							// Matching relies on the name Unity gives instantiated prefabs;
							// renaming the building prefab or its clones would silently find
							// nothing.
							if (child.name == "BaseBuild(Clone)")
							{
								// The building set through SetSellBuildingID is left without an
								// arrow and is not counted.
								if(m_iPrevClientID == child.GetComponent<BaseBuildObject>().GetClientBuildId())continue;
								if( child.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BREAK )
								{
									// balloon false, Multi true; each broken building gets its own
									// case and arrow.
									Create_Arrow_World(child.gameObject, false, true);
									a_iCount = a_iCount + 1;
								}
							}
						}
						
						// No eligible broken building left, so the step jumps to 3 and shows the
						// move-finish arrow.
						if(a_iCount == 0)
						{
							m_State_Number = 3;
							RefreshTutorialMode(3);
						}
					}
				}
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				// Like step 2, nothing is shown unless the game is in MODIFY state.
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MODIFY)
				{
					Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
					Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
					Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
					Create_Arrow(m_MoveFinishButton, m_Pos, m_Quaternion, m_Scale);
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				// Step 4 sends the player back to the main quest button.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		else if(Num == 2)
		{
			// Pattern shared by quests 2 to 15: step 0 points at the main quest button unless the
			// quest already reports step 1.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				// Only quest 2 restarts the battle BGM at step 0.
				Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );
				
				// Quest step 1 means the main-quest stage is done, so the counter advances to 1
				// and the method recurses with State 1. The return stops this call from also
				// adding the main-quest arrow after the recursion.
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				// Same local pose as most targets: no offset, no rotation, 1.57 in x and y.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				// Step 1 points at the bottom menu with the -1000 z offset.
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				// Step 3 scans every building card in the inner grid and marks only those whose
				// static building number is 17.
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]44_Building(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);

						// Build_Controller must be on each card with this clone name, or
						// GetComponent returns null and the call throws.
						int iStaticBuilding = child.GetComponent<Build_Controller>().Get_Static_Building_Number();
						if(iStaticBuilding == 17)
						{
							// flag true also renames the card to Arrow_Card0, so a later scan no
							// longer finds it under its clone name.
							Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						}
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				// Step 4 puts an arrow on every child named bt_OK in the move popup; there is no
				// break, so duplicates each get one.
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//5단계
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				// Step 5 closes quest 2 with the main quest button arrow.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		else if(Num == 3)
		{
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				// Same early jump to step 1 as quest 2, but without changing the BGM.
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{			
				// Step 1 marks each world building whose table building type is 4, with the case
				// at the prefab's own height.
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						// The enum is cast to int, so the comparison depends on the enum's numeric
						// values, not its names.
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 4)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{	
				// If the quest already reports step 2, this step is skipped and the OK-button step
				// 3 is shown instead.
				if(Type_Array[a_Type].iQuestStep == 2)
				{
					m_State_Number = 3;
					RefreshTutorialMode(3);
					return;
				}
				
				// Only the first corp card found gets an arrow because of the break below.
				Transform[] allChildren = m_OutGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]32_Corp(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						break;
					}
				}
			}		
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				// Step 3 marks the move popup's OK button.
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				// Step 4 returns to the main quest button.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//사관학교 식당
		else if(Num == 4)
		{
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				// The same early jump as in quests 2 and 3.
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				// Quest 4 walks menu, sub button 1, business tab, building card, OK button, world
				// building, main quest.
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 3 marks the business tab of the building screen.
				Create_Arrow(m_Building_Tab_Busniss, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				// Step 4 marks building cards with static number 6.
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]44_Building(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);

						int iStaticBuilding = child.GetComponent<Build_Controller>().Get_Static_Building_Number();
						if(iStaticBuilding == 6)
						{
							Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						}
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//6단계
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				// Step 6 marks world buildings of type 3 with balloon true, which lifts the case
				// one unit higher.
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 3)
						{
							Create_Arrow_World(child.gameObject, true);
						}
					}
				}
			}
			else if(m_State_Number == 7 && m_State_Number >= State)
			{
				// Step 7 ends quest 4 at the main quest button.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//병력혼련
		else if(Num == 5)
		{
			// Quest 5 has only three steps: main quest, world buildings of type 3, main quest
			// again.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				// Here type 3 buildings get the case at the prefab height, unlike quest 4, step 6.
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 3)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				// Tutorial_Finish_Check maps quest 5 to this step 2.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//마법사 수련
		else if(Num == 6)
		{
			// Quest 6 follows quest 4's sequence with the unit tab, static building 30 and world
			// type 6.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 3 uses the unit tab.
				Create_Arrow(m_Building_Tab_Unit, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				// Step 4 marks building cards with static number 30.
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]44_Building(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);

						int iStaticBuilding = child.GetComponent<Build_Controller>().Get_Static_Building_Number();
						if(iStaticBuilding == 30)
						{
							Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						}
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//6단계
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				// Step 6 marks type 6 world buildings, lifted one unit by balloon true.
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 6)
						{
							Create_Arrow_World(child.gameObject, true);
						}
					}
				}
			}
			else if(m_State_Number == 7 && m_State_Number >= State)
			{
				// Step 7 is the main quest button.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//강신계
		else if(Num == 7)
		{
			// Quest 7 chains plain if statements, but none of these branches change
			// m_State_Number, so at most one still matches per call; step 0 returns before the
			// others when it jumps.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			// Step 1 marks type 6 world buildings without the lift.
			if(m_State_Number == 1 && m_State_Number >= State)
			{
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 6)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			// Step 2 marks only the first soldier card in the outer grid.
			if(m_State_Number == 2 && m_State_Number >= State)
			{
				Transform[] allChildren = m_OutGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]31_Soldier(Clone)")
					{
						// A z offset of 0.0001 is used here instead of 0.
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0.0001f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						break;
					}
				}
			}		
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			// Step 4 marks type 6 world buildings again, as in step 1.
			if(m_State_Number == 4 && m_State_Number >= State)
			{
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 6)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				// Step 5 is the main quest button.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//편의성 주사위
		else if(Num == 8)
		{
			// Quest 8 walks menu, sub button 2, item card, OK, back button, main quest.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}

				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 2 uses sub button 2.
				Create_Arrow(m_Bottom_Sub_2_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					// Returning here means only the first item card gets an arrow.
					if (child.name == "[Card]42_Item(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						return;
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 5 points at the inner frame's back button.
				Create_Arrow(m_In_Frame_BackButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 6 finishes at the main quest button.
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//가챠
		else if(Num == 9)
		{
			// Quest 9 walks menu, sub button 3, inventory unit tab, soldier card, OK, back button,
			// main quest.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}

				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 2 uses sub button 3.
				Create_Arrow(m_Bottom_Sub_3_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{			
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 3 switches the inventory to its unit tab.
				Create_Arrow(m_Inven_Unit_Tab, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					// Only the first inventory soldier card gets an arrow because of the return.
					if (child.name == "[Card]43_Inven_Soldier(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						return;
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				// Tutorial_Finish_Check maps quest 9 to this back-button step 6 rather than the
				// main-quest step 7.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_In_Frame_BackButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 7 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}	
		//스토리
		else if(Num == 10)
		{
			// Quest 10 walks the left battle menu, story balloon, stage card, OK, alliance card,
			// OK, battle start, main quest.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 1 points at the left battle menu with the -1000 z offset.
				Create_Arrow(m_Bottom_L_Menu_2_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{							
				// The balloon object comes from StoryMapManager and must exist when step 2 is
				// refreshed.
				GameObject objCard = StoryMapManager.instance.GetMainBalloonObj();
				GameObject objButton = null;
				
				Transform[] allChildren = objCard.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					// The last child named bt_Box wins; with none, objButton stays null and
					// Create_Arrow fails on it.
					if (child.name == "bt_Box")
					{
						objButton = child.gameObject;
					}
				}
				
				// This arrow is raised 45 units in local y above the balloon button.
				Vector3 m_Pos 			= new Vector3(0f, 45f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(objButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				// Step 3 marks only the first story stage card.
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]65_Story_Stage(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0.0001f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						return;
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//5단계
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				// Step 5 marks only the first alliance setting card in the outer grid.
				Transform[] allChildren = m_OutGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]53_Soldier_Setting_alliance(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0.0001f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						return;
					}
				}
			}
			//6단계
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				// Step 6 marks the move popup's OK button again.
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//7단계
			else if(m_State_Number == 7 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 7 points at the story battle start button.
				Create_Arrow(m_Story_Battle_Start_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 8 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}		
		//검술수련장
		else if(Num == 11)
		{
			// Quest 11 mixes plain if and else-if like quest 7; with the counter unchanged inside
			// the branches, only one step still shows.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			// Step 1 marks type 1 world buildings.
			if(m_State_Number == 1 && m_State_Number >= State)
			{			
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 1)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			// Step 2 marks the first magic castle card in the outer grid.
			if(m_State_Number == 2 && m_State_Number >= State)
			{
				Transform[] allChildren = m_OutGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]33_Magic_Castle(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						break;
					}
				}
			}		
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{				
				// Step 4 marks the type 1 world buildings again.
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 1)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			//5단계
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//마법수련장
		else if(Num == 12)
		{
			// Quest 12 follows quest 6's sequence with the magic tab and static building 35, and
			// no world-building step.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 3 uses the magic tab.
				Create_Arrow(m_Building_Tab_Magic, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]44_Building(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);

						int iStaticBuilding = child.GetComponent<Build_Controller>().Get_Static_Building_Number();
						// Step 4 marks building cards with static number 35.
						if(iStaticBuilding == 35)
						{
							Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						}
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//마법수련장(강화석)
		else if(Num == 13)
		{
			// Quest 13 repeats quest 12's path with static building 36, then a raised case on type
			// 9 world buildings.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Building_Tab_Magic, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]44_Building(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);

						int iStaticBuilding = child.GetComponent<Build_Controller>().Get_Static_Building_Number();
						// Step 4 marks building cards with static number 36.
						if(iStaticBuilding == 36)
						{
							Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						}
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			//6단계
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 9)
						{
							// balloon true lifts the case one unit above the prefab's default
							// height.
							Create_Arrow_World(child.gameObject, true);
						}
					}
				}
			}
			else if(m_State_Number == 7 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//마법수련장(봉인석)
		else if(Num == 14)
		{
			// Quest 14 walks type 9 world buildings, magic castle card, OK, strategy lab back
			// button, main quest.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				GameObject m_objBuild = BuildResourceManager.instance.m_objWorldBuild;	
				Transform[] allChildren = m_objBuild.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "BaseBuild(Clone)")
					{
						// Step 1 marks type 9 world buildings without the lift.
						if((int)(child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType) == 9)
						{
							Create_Arrow_World(child.gameObject);
						}
					}
				}
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				int a_iCount = 0;
					
				Transform[] allChildren = m_OutGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]33_Magic_Castle(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						// Returning after the first match leaves any other magic castle cards
						// unmarked.
						return;
					}
				}
			}		
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 4 points at the strategy laboratory back button.
				Create_Arrow(m_Out_Frame_StrategyLaboratory_Back_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
		//지도연구소
		else if(Num == 15)
		{
			// Quest 15 walks menu, sub button 1, map tab, map card, OK, main quest.
			if(m_State_Number == 0 && m_State_Number >= State)
			{
				if(Type_Array[a_Type].iQuestStep == 1)
				{
					m_State_Number = m_State_Number + 1;
					RefreshTutorialMode(1);
					return;
				}
				else
				{
					Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
					Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
					Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
					Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
				}
			}
			else if(m_State_Number == 1 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, -1000f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Menu_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 2 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_Bottom_Sub_1_Button, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 3 && m_State_Number >= State)
			{
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				// Step 3 uses the map tab.
				Create_Arrow(m_Building_Tab_Map, m_Pos, m_Quaternion, m_Scale);
			}
			else if(m_State_Number == 4 && m_State_Number >= State)
			{
				Transform[] allChildren = m_InGrid.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "[Card]45_Map(Clone)")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale, true);
						// Only the first map card gets an arrow.
						return;
					}
				}
			}
			else if(m_State_Number == 5 && m_State_Number >= State)
			{
				Transform[] allChildren = m_Popup_Move_Frame.GetComponentsInChildren<Transform>();	
				foreach(Transform child in allChildren)
				{
					if (child.name == "bt_OK")
					{
						Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
						Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
						Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
						Create_Arrow(child.gameObject, m_Pos, m_Quaternion, m_Scale);
					}
				}
			}
			else if(m_State_Number == 6 && m_State_Number >= State)
			{
				// Tutorial_Finish_Check maps quest 15 to this step 6.
				Vector3 m_Pos 			= new Vector3(0f, 0f, 0f);
				Quaternion m_Quaternion = Quaternion.Euler(0f, 0f, 0f);
				Vector3 m_Scale 		= new Vector3(1.57f, 1.57f, 1.0f);
				Create_Arrow(m_MainQuestButton, m_Pos, m_Quaternion, m_Scale);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////////
	//	위치값.
	//////////////////////////////////////////////////////////////////////////	
	public void Create_Arrow(GameObject objectFrame, Vector3 Pos, Quaternion Rotation, Vector3 Scale, bool flag = false, int Count = 0)
	{
		// Loads the pointer prefab from Resources on each call, instantiates it under the target
		// and applies the given local pose. flag true renames the target to Arrow_Card plus Count.
		// Every instance goes into m_Arrow_Array for Delete_Arrow.
		GameObject objPrefabRes = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
		// The spawn position and rotation are overwritten by the local values set after parenting,
		// so they do not affect placement.
		m_QuestArrow = Instantiate(objPrefabRes, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;	
		// Parenting first makes Pos, Rotation and Scale relative to the target, so the arrow
		// follows it.
		m_QuestArrow.transform.parent 			= objectFrame.transform;
		m_QuestArrow.transform.localPosition 	= Pos;
		m_QuestArrow.transform.localRotation 	= Rotation;
		m_QuestArrow.transform.localScale 		= Scale;
		
		if(flag == true)
		{
			// With the default Count this always yields Arrow_Card0; the clone name the scans
			// match on is lost.
			m_QuestArrow.transform.parent.name = "Arrow_Card" + Count;
		}

		// If the target is inactive, the arrow itself is switched off, so activating the target
		// later does not reveal it.
		if(objectFrame.active == false)
		{
			m_QuestArrow.SetActiveRecursively(false);
		}
		// Tracked even when inactive, so the next Delete_Arrow still destroys it.
		m_Arrow_Array.Add(m_QuestArrow);
	}	

	//////////////////////////////////////////////////////////////////////////
	//	월드.
	//////////////////////////////////////////////////////////////////////////	
	public void Create_Arrow_World(GameObject objectFrame, bool balloon = false, bool Multi = false)
	{
		// Builds a case under a world object and nests a pointer arrow inside its child named
		// scale. Each gets its prefab's own local pose, except the case's y, which rises one unit
		// when balloon is true.
		GameObject objPrefabRes1 = Resources.Load("Prefab/UI/tutorial_point_case") as GameObject;
		m_QuestArrow_Temp = Instantiate(objPrefabRes1, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;	
		// Parent is set before the local values below, so they are relative to the building.
		m_QuestArrow_Temp.transform.parent 			= objectFrame.transform;
		
		if(balloon == true)
		{
			// Example: if the case prefab's local y is 2, the placed case sits at local y 3 under
			// the building.
			m_QuestArrow_Temp.transform.localPosition 		= new Vector3(objPrefabRes1.transform.localPosition.x, objPrefabRes1.transform.localPosition.y+1f, objPrefabRes1.transform.localPosition.z);
		}
		else
		{
			m_QuestArrow_Temp.transform.localPosition 		= objPrefabRes1.transform.localPosition;
		}
		m_QuestArrow_Temp.transform.localRotation 		= objPrefabRes1.transform.localRotation;
		m_QuestArrow_Temp.transform.localScale 			= objPrefabRes1.transform.localScale;
		
		// A second prefab is the arrow itself; it is instantiated before it has a parent.
		GameObject objPrefabRes2 = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
		m_QuestArrow = Instantiate(objPrefabRes2, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		
		// GetComponentsInChildren also returns inactive-free children only by default, so a
		// disabled scale child would not be found.
		Transform[] allChildren = m_QuestArrow_Temp.GetComponentsInChildren<Transform>();	
		foreach(Transform child in allChildren)
		{
			// If several children are named scale, the arrow ends under the last one; if none is,
			// it stays unparented in the scene.
			if (child.name == "scale")
			{
				m_QuestArrow.transform.parent 			= child.transform;
				m_QuestArrow.transform.localPosition 	= objPrefabRes2.transform.localPosition;
				m_QuestArrow.transform.localRotation 	= objPrefabRes2.transform.localRotation;
				m_QuestArrow.transform.localScale 		= objPrefabRes2.transform.localScale;
			}
		}
		
		// The arrow is listed before its case, so Delete_Arrow destroys the child before the
		// parent that would otherwise take it down with it.
		m_Arrow_Array.Add(m_QuestArrow);
		m_Arrow_Array.Add(m_QuestArrow_Temp);
	}		
	
	public void Delete_Arrow()
	{
		// DestroyImmediate removes every tracked arrow at once rather than at the end of the
		// frame, so the new arrows created right after never coexist with the old ones.
		foreach(GameObject arrow in m_Arrow_Array)
		{
			DestroyImmediate(arrow.gameObject);
		}
		// Clearing keeps the list from holding destroyed objects for the next pass.
		m_Arrow_Array.Clear();
	}
	
	//튜토리얼 될인지 체크.
	public bool Tutorial_Quest_Check(int Questid)
	{
		// True only in tutorial mode and only when some main-quest entry has the given static id;
		// otherwise false.
		if(Tutorial.instance.Tutorial_Mode_Flag() == true)
		{
			List<QuestManager.QuestDto> Type_Array = QuestManager.instance.GetQuestInfo();

			for(int i=0; i<Type_Array.Count; i++)
			{
				// Non-main entries are ignored, so a side quest with the same id never counts.
				if(Type_Array[i].iQuestCategory == 0)		//메인퀘스트
				{
					if(Type_Array[i].iStaticQuestId == Questid)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	//각 건물별 건설 마지막에 보이는 부분
	public bool TutorialBuildingClick(int Questid)
	{
		// In tutorial mode, the first main-quest entry decides: a different id gives true, the
		// same id at step 0 gives true. Example: main quest 3 at step 1 with Questid 3 skips that
		// entry and returns false unless another main entry follows.
		if(Tutorial.instance.Tutorial_Mode_Flag() == true)
		{
			List<QuestManager.QuestDto> Type_Array = QuestManager.instance.GetQuestInfo();

			for(int i=0; i<Type_Array.Count; i++)
			{
				if(Type_Array[i].iQuestCategory == 0)		//메인퀘스트
				{
					if(Type_Array[i].iStaticQuestId == Questid)
					{
						// Matching id at a later step falls through to the next entry instead of
						// returning.
						if(Type_Array[i].iQuestStep == 0)
						{
							return true;
						}
					}
					else
					{
						// Any other main quest id counts as allowed.
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	//튜토리얼 끝내기 확인.
	public void Tutorial_Finish_Check()
	{
		// The list is read before the mode check, and entry 0 is indexed directly, so an empty
		// list throws in tutorial mode.
		List<QuestManager.QuestDto> Type_Array = QuestManager.instance.GetQuestInfo();

		if(Tutorial.instance.Tutorial_Mode_Flag() == true)
		{
			// Entry 0 as a main quest at step 0, and quest 1 not current, restarts arrows at step
			// 0.
			if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 0)
			{
				// Quest 1 at step 0 is left out here; TutorialStart shows its popup instead of
				// arrows.
				if(Tutorial_Quest_Check(1) == false)
				{
					// SetStateNumber then RefreshTutorialMode with the same value forces that
					// step's branch to match, unless the refresh first resets the counter because
					// the quest id rose, in which case nothing shows.
					SetStateNumber(0);
					RefreshTutorialMode(0);
				}
			}
			else if(Tutorial_Quest_Check(1) == true)
			{
				// For the first matching quest id, entry 0 reporting step 2 jumps to a fixed step
				// per quest; for most quests that is the step pointing at the main quest button.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					// Example: quest 1 at step 2 sets step 4, whose branch points at the main
					// quest button.
					SetStateNumber(4);
					RefreshTutorialMode(4);
				}
			}
			else if(Tutorial_Quest_Check(2) == true)
			{
				// Quest 2 maps to step 5, the main quest button.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(5);
					RefreshTutorialMode(5);
				}
			}
			else if(Tutorial_Quest_Check(3) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{						
					SetStateNumber(4);
					RefreshTutorialMode(4);
				}
			}
			else if(Tutorial_Quest_Check(4) == true)
			{
				// Quest 4 maps to step 7, the main quest button.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(7);
					RefreshTutorialMode(7);
				}
			}
			else if(Tutorial_Quest_Check(5) == true)
			{
				// Quest 5 has only three steps, so its final step is 2.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(2);
					RefreshTutorialMode(2);
				}
			}
			else if(Tutorial_Quest_Check(6) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(7);
					RefreshTutorialMode(7);
				}
			}
			else if(Tutorial_Quest_Check(7) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(5);
					RefreshTutorialMode(5);
				}
			}
			else if(Tutorial_Quest_Check(8) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(6);
					RefreshTutorialMode(6);
				}
			}
			else if(Tutorial_Quest_Check(9) == true)
			{
				// Quest 9 maps to step 6, which points at the back button rather than the main
				// quest.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(6);
					RefreshTutorialMode(6);
				}
			}
			else if(Tutorial_Quest_Check(10) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(8);
					RefreshTutorialMode(8);
				}
			}
			else if(Tutorial_Quest_Check(11) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(5);
					RefreshTutorialMode(5);
				}
			}
			else if(Tutorial_Quest_Check(12) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(6);
					RefreshTutorialMode(6);
				}
			}
			else if(Tutorial_Quest_Check(13) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(7);
					RefreshTutorialMode(7);
				}
			}
			else if(Tutorial_Quest_Check(14) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(5);
					RefreshTutorialMode(5);
				}
			}
			else if(Tutorial_Quest_Check(15) == true)
			{
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(6);
					RefreshTutorialMode(6);
				}
			}
			else if(Tutorial_Quest_Check(16) == true)
			{
				// Quest 16 has no branch in RefreshTutorialMode, so this only clears the arrows.
				if(Type_Array[0].iQuestCategory == 0 && Type_Array[0].iQuestStep == 2)
				{
					SetStateNumber(5);
					RefreshTutorialMode(5);
				}
			}
		}
	}
}
