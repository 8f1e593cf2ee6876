/*
 * Declares the tab, shop and menu enums that the UI passes around as ints, and holds the
 * controller logic for quest icons, battle restarts and building checks. RefreshQuest destroys
 * every icon tracked in m_Quest_Image and reloads the quest list from QuestManager. It then
 * instantiates one icon prefab per active quest, plus a quest_new badge for quests at STEP_START,
 * under the main, level and three sub slots. In NORMAL game state it calls CheckFinishQuest to add
 * completion badges to the same list, and the final list size sets NetProcManager's
 * QuestRunStateValue. SetReBattleSetting routes a restarted battle to the story menus or the arena
 * state and then clears GameLoopManager's three view flags, while BuildingLevelMaxCheck combines a
 * level gate with a check for each building type.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Game_Ui_Controller : MonoBehaviour 
{
	/// <summary>
	/// Values run from 0 to 7 with no gaps.
	/// </summary>
	public enum UNIT_TAB
	{
		NONE_0_TAB = 0,
		HUMAN_1_TAB = 1,
		ELF_2_TAB = 2,
		BEAST_3_TAB = 3,
		DARK_4_TAB = 4,
		ANGLE_5_TAB = 5,
		HERO_6_TAB = 6,
		UNIT_7_TAB = 7,
	};

	/// <summary>
	/// Values start at 1, so default(SKILL_TAB) is 0, which is not a named member.
	/// </summary>
	public enum SKILL_TAB
	{
		SKILL_TAB_MAGIC = 1,
		SKILL_TAB_HERO = 2,
		SKILL_TAB_UNIT_TEAM = 3,
		SKILL_TAB_ECONOMY = 4,
		SKILL_POPUP = 5,
	}

	/// <summary>
	/// The five equipment members share the values 31 to 35 with the ITEM_TAB members of the same
	/// slot name, so a cast through int maps one enum onto the other.
	/// </summary>
	public enum TROPHY_TAB
	{
		TROPHY_TAB = 61,
		TROPHY_RANK_TAB = 62,
		TROPHY_TAB_WEAPON = 31,
		TROPHY_TAB_HEAD = 32,
		TROPHY_TAB_ARMOR = 33,
		TROPHY_TAB_FOOTWEAR = 34,
		TROPHY_TAB_RING = 35,
	};

	public enum ITEM_TAB
	{
		ITEM_TAB_ALL = 0,
		ITEM_TAB_WEAPON = 31,
		ITEM_TAB_HEAD = 32,
		ITEM_TAB_ARMOR = 33,
		ITEM_TAB_FOOTWEAR = 34,
		ITEM_TAB_RING = 35,
		ITEM_TAB_USEITEM = 36,
		/// <summary>
		/// Has no explicit value, so it takes 37, one past ITEM_TAB_USEITEM.
		/// </summary>
		TAB_HAVE_ITEM,
	};

	public enum CASH_ITEM_TAPTYPE
	{
		ITEM_TAPJOY = 1,
		ITEM_GEM_PACK = 41,
		ITEM_COIN_PACK = 42,
		ITEM_ENERGY_PACK = 43,
		ITEM_BOOST_PACK = 44,
	};

	public enum BUILD_TAB
	{
		HOUSE_FARM_BUILDING = 11,
		BUSINESS_BUILDING = 12,
		ARMY_BUILDING = 13,
		MAGIC_BUILDING = 14,
		DECORATION_BUILDING = 15,
		MAP_EXPANSION_BUILDING = 16,
	};

	/// <summary>
	/// These values reach Set_Open_In_Menu_Bar as plain ints, as SetReBattleSetting shows. Values
	/// 13, 15, 16 and 19 have no member.
	/// </summary>
	public enum SCROLL_TYPE
	{
		MENU_NORMAL = 0,
		MENU_EXIT = 1,
		MENU_QUEST = 2,
		MENU_STORY = 3,
		MENU_BATTLE = 4,
		MENU_COIN = 5,
		MENU_ITEM = 6,
		MENU_SOILDER = 7,
		MENU_BUILD = 8,
		MENU_COPR = 9,
		MENU_MAKESOLDIER = 10,
		MENU_SKILL = 11,
		MENU_BATTLE_USER_INFO = 12,
		MENU_SOLDIER_SETTING = 14,
		MENU_STORY_STAGE = 17,
		MENU_STORY_SOLDIER_SETTING = 18,
		MENU_CASH_PRESENT = 20,
		MENU_ARENA = 21,
		MENU_ARENA_SOLDIER_SETTING = 22,
		MENU_HONOR_SHOP = 23,
		MENU_STORY_END_VIEW = 24,
		MENU_OPTION = 25,
		MENU_RANKING = 26,
		MENU_STORY_END_REBATTLE = 27,
		MENU_CASH_SHOP = 28,
		MENU_POWER_UP_BUILD = 29,
		MENU_MESSEGE_EXERCISE = 30,
		MENU_BUILDDING_DETAIL = 31,
		/// <summary>
		/// Has no explicit value, so it takes 32, one past MENU_BUILDDING_DETAIL.
		/// </summary>
		MAIN_MENU,
	}
	
	/// <summary>
	/// Rebuilds every quest icon from scratch on each call. The slot each quest uses depends on
	/// SubState, which records whether a main quest is active, and on l_count, the number of level
	/// and sub quests already placed.
	/// </summary>
	public void RefreshQuest()
	{
		// Counts only level and sub quests that received an icon, and picks the slot for the next
		// sub quest. Main quests never increment it.
		int l_count = 0;
		// 기존 이미지 지우기
		foreach (GameObject obj in m_Quest_Image)
		{
			Destroy(obj);
		}
		// The list is the only reference to the icons created here and in CheckFinishQuest, so
		// every tracked icon is destroyed before the list is emptied.
		m_Quest_Image.Clear();

		// 퀘스트 갯수만큼 갱신시키기

		List<QuestManager.QuestDto> l_io_list;
		l_io_list = QuestManager.instance.GetQuestInfo();

		bool SubState = false;

		// The first pass only decides the layout: SubState becomes true if any main quest has a
		// static id above -1. Entries with a lower id are skipped in every pass.
		for (int l_i = 0; l_i < l_io_list.Count; l_i++)
		{
			if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
			{
				if (l_io_list[l_i].iStaticQuestId > -1)
				{
					SubState = true;
				}
			}
		}

		// Quests are placed in the order GetQuestInfo returns them, so the list order decides
		// which sub slot each quest gets.
		for (int l_i = 0; l_i < l_io_list.Count; l_i++)
		{
			if (SubState == true)
			{
				if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
				{
					if (l_io_list[l_i].iStaticQuestId > -1)
					{
						// 퀘스트 종료시키기
						if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_COMPLATE)
						{
							// A completed main quest is removed through QuestManager and gets no
							// icon. SubState stays true, so the remaining quests still use the
							// main-quest layout.
							QuestManager.instance.DeleteMainQuest();
						}
						else
						{
							QuestMainTable l_t_QuestMainTable;
							l_t_QuestMainTable = TableManager.instance.GetQuestMainTableOnStaticID(l_io_list[l_i].iStaticQuestId);

							string l_s_msg;
							l_s_msg = "Prefab/UI/Quest/" + l_t_QuestMainTable.szQuestIcon;

							GameObject l_o_Prefab;
							l_o_Prefab = Resources.Load(l_s_msg) as GameObject;

							GameObject l_o_Popup;
							// Instantiate places the icon in world space. Because assigning
							// transform.parent keeps the world position, the next lines copy the
							// prefab's local position and scale so the icon sits where the prefab
							// was authored relative to its slot.
							l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

							l_o_Popup.transform.parent = m_Quest_Main.transform;
							l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
							l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup);

							// The badge is tracked in m_Quest_Image as well, so the next refresh
							// destroys it along with the icon.
							if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_START)
							{
								GameObject l_o_Prefab_New;
								l_o_Prefab_New = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;
								
								GameObject l_o_Popup_New;
								l_o_Popup_New = Instantiate (l_o_Prefab_New, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
								
								l_o_Popup_New.transform.parent = m_Quest_Main.transform;
								l_o_Popup_New.transform.localPosition = l_o_Prefab_New.transform.localPosition;
								l_o_Popup_New.transform.localScale = l_o_Prefab_New.transform.localScale;
								
								m_Quest_Image.Add(l_o_Popup_New);
							}
						}
					}
				}
				// With a main quest active, a level quest always goes to m_Quest_Level and counts
				// toward l_count. A completed one is deleted instead and is not counted.
				if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_LEVEL)
				{
					if (l_io_list[l_i].iStaticQuestId > -1)
					{
						// 퀘스트 종료시키기
						if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_COMPLATE)
						{
							QuestManager.instance.DeleteLevelQuest();
						}
						else
						{
							QuestLevelTable l_t_LevelTable;
							l_t_LevelTable = TableManager.instance.GetQuestLevelTableOnStaticID(l_io_list[l_i].iStaticQuestId);

							string l_s_msg;
							l_s_msg = "Prefab/UI/Quest/" + l_t_LevelTable.szQuestIcon;

							GameObject l_o_Prefab;
							l_o_Prefab = Resources.Load(l_s_msg) as GameObject;

							GameObject l_o_Popup;
							l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
							
							m_Quest_Level.gameObject.SetActive(true);
							
							l_o_Popup.transform.parent = m_Quest_Level.transform;
							l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
							l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup);

							if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_START)
							{
								GameObject l_o_Prefab_New;
								l_o_Prefab_New = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;
								
								GameObject l_o_Popup_New;
								l_o_Popup_New = Instantiate (l_o_Prefab_New, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
								
								l_o_Popup_New.transform.parent = m_Quest_Level.transform;
								l_o_Popup_New.transform.localPosition = l_o_Prefab_New.transform.localPosition;
								l_o_Popup_New.transform.localScale = l_o_Prefab_New.transform.localScale;
								
								m_Quest_Image.Add(l_o_Popup_New);
							}

							l_count++;
						}
					}
				}
				// Sub 퀘스트 출력하기
				else if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_SUB)
				{
					if (l_io_list[l_i].iStaticQuestId > -1)
					{
						QuestSubTable l_i_Quset;
						l_i_Quset = QuestManager.instance.FindQuestSubCacheInfo(l_io_list[l_i].iStaticQuestId);

						string l_s_msg;
						l_s_msg = "Prefab/UI/Quest/" + l_i_Quset.szQuestIcon;

						GameObject l_o_Prefab;
						l_o_Prefab = Resources.Load(l_s_msg) as GameObject;

						GameObject l_o_Popup;
						l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

						// Slot mapping in the main-quest layout: l_count 0 goes to m_Quest_Level,
						// 1 to Sub_01, 2 to Sub_02 and 3 to Sub_03. For example, two sub quests
						// with no level quest go to m_Quest_Level and Sub_01. Above 3 no branch
						// matches and the icon keeps no parent.
						if (l_count == 0)
						{
							m_Quest_Level.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Level.transform;
						}
						else if (l_count == 1)
						{
							m_Quest_Sub_01.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_01.transform;
						}
						else if (l_count == 2)
						{
							m_Quest_Sub_02.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_02.transform;
						}
						else if(l_count == 3)
						{
							m_Quest_Sub_03.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_03.transform;
						}

						l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
						l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
						
						m_Quest_Image.Add(l_o_Popup);

						if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_START)
						{
							GameObject l_o_Prefab_New;
							l_o_Prefab_New = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;
							
							GameObject l_o_Popup_New;
							l_o_Popup_New = Instantiate (l_o_Prefab_New, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

							// l_count is not incremented until after the badge is placed, so the
							// badge lands in the same slot as its icon.
							if (l_count == 0)
							{
								l_o_Popup_New.transform.parent = m_Quest_Level.transform;
							}
							else if (l_count == 1)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_01.transform;
							}
							else if (l_count == 2)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_02.transform;
							}
							else if(l_count == 3)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_03.transform;
							}

							l_o_Popup_New.transform.localPosition = l_o_Prefab_New.transform.localPosition;
							l_o_Popup_New.transform.localScale = l_o_Prefab_New.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup_New);
						}
						
						l_count++;
					}
				}
			}
			else 
			{
				// Without an active main quest, the STEP_COMPLATE check is absent, so level and
				// sub quests get icons whatever their step.
				if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_LEVEL)
				{
					if (l_io_list[l_i].iStaticQuestId > -1)
					{
						QuestLevelTable l_t_LevelTable;
						l_t_LevelTable = TableManager.instance.GetQuestLevelTableOnStaticID(l_io_list[l_i].iStaticQuestId);
						
						string l_s_msg;
						l_s_msg = "Prefab/UI/Quest/" + l_t_LevelTable.szQuestIcon;
						
						GameObject l_o_Prefab;
						l_o_Prefab = Resources.Load(l_s_msg) as GameObject;
						
						GameObject l_o_Popup;
						l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
						
						m_Quest_Level.gameObject.SetActive(true);
						
						l_o_Popup.transform.parent = m_Quest_Level.transform;
						l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
						l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
						
						m_Quest_Image.Add(l_o_Popup);

						if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_START)
						{
							GameObject l_o_Prefab_New;
							l_o_Prefab_New = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;
							
							GameObject l_o_Popup_New;
							l_o_Popup_New = Instantiate (l_o_Prefab_New, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
							
							l_o_Popup_New.transform.parent = m_Quest_Level.transform;
							l_o_Popup_New.transform.localPosition = l_o_Prefab_New.transform.localPosition;
							l_o_Popup_New.transform.localScale = l_o_Prefab_New.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup_New);
						}

						l_count++;
					}
				}
				
				// Sub 퀘스트 출력하기
				else if (l_io_list[l_i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_SUB)
				{
					if (l_io_list[l_i].iStaticQuestId > -1)
					{
						QuestSubTable l_i_Quset;
						l_i_Quset = QuestManager.instance.FindQuestSubCacheInfo(l_io_list[l_i].iStaticQuestId);

						string l_s_msg;
						l_s_msg = "Prefab/UI/Quest/" + l_i_Quset.szQuestIcon;

						GameObject l_o_Prefab;
						l_o_Prefab = Resources.Load(l_s_msg) as GameObject;

						GameObject l_o_Popup;
						l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

						// Here the first sub quest takes m_Quest_Main instead of m_Quest_Level.
						// For example, one level quest followed by two sub quests fills
						// m_Quest_Level, then Sub_01 and Sub_02.
						if (l_count == 0)
						{
							m_Quest_Main.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Main.transform;
						}
						else if (l_count == 1)
						{
							m_Quest_Sub_01.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_01.transform;
						}
						else if (l_count == 2)
						{
							m_Quest_Sub_02.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_02.transform;
						}
						else if(l_count == 3)
						{
							m_Quest_Sub_03.gameObject.SetActive(true);

							l_o_Popup.transform.parent = m_Quest_Sub_03.transform;
						}

						l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
						l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
						
						m_Quest_Image.Add(l_o_Popup);

						if (l_io_list[l_i].iQuestStep == (int)QuestManager.QUEST_STEP.STEP_START)
						{
							GameObject l_o_Prefab_New;
							l_o_Prefab_New = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_new") as GameObject;
							
							GameObject l_o_Popup_New;
							l_o_Popup_New = Instantiate (l_o_Prefab_New, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

							if (l_count == 0)
							{
								l_o_Popup_New.transform.parent = m_Quest_Main.transform;
							}
							else if (l_count == 1)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_01.transform;
							}
							else if (l_count == 2)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_02.transform;
							}
							else if(l_count == 3)
							{
								l_o_Popup_New.transform.parent = m_Quest_Sub_03.transform;
							}

							l_o_Popup_New.transform.localPosition = l_o_Prefab_New.transform.localPosition;
							l_o_Popup_New.transform.localScale = l_o_Prefab_New.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup_New);
						}

						l_count++;
					}
				}
			}
		}

		// With a main quest active, slots beyond the count are hidden: 0 hides all four slots, 1
		// shows only m_Quest_Level, and 2 adds Sub_01. When l_count is 3 or more, the slots keep
		// the state set during placement.
		if (SubState == true)
		{
			if (l_count < 3)
			{
				if (l_count == 0)
				{
					m_Quest_Level.gameObject.SetActive(false);
					m_Quest_Sub_01.gameObject.SetActive(false);
					m_Quest_Sub_02.gameObject.SetActive(false);
					m_Quest_Sub_03.gameObject.SetActive(false);
				}
				else if(l_count == 1)
				{
					m_Quest_Level.gameObject.SetActive(true);
					m_Quest_Sub_01.gameObject.SetActive(false);
					m_Quest_Sub_02.gameObject.SetActive(false);
					m_Quest_Sub_03.gameObject.SetActive(false);
				}
				else if (l_count == 2)
				{
					m_Quest_Level.gameObject.SetActive(true);
					m_Quest_Sub_01.gameObject.SetActive(true);
					m_Quest_Sub_02.gameObject.SetActive(false);
					m_Quest_Sub_03.gameObject.SetActive(false);
				}
				else if(l_count == 3)
				{
					m_Quest_Level.gameObject.SetActive(true);
					m_Quest_Sub_01.gameObject.SetActive(true);
					m_Quest_Sub_02.gameObject.SetActive(true);
					m_Quest_Sub_03.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			// Without a main quest, only the slot at index l_count is switched on (Main, Sub_01 or
			// Sub_02), and nothing is switched off.
			if (l_count < 3)
			{
				if (l_count == 0)
				{
					m_Quest_Main.gameObject.SetActive(true);
				}
				else if(l_count == 1)
				{
					m_Quest_Sub_01.gameObject.SetActive(true);
				}
				else if (l_count == 2)
				{
					m_Quest_Sub_02.gameObject.SetActive(true);
				}
			}
		}

		// Completion badges are added only in NORMAL game state. They go into the same list, so
		// they also count toward QuestRunStateValue below.
		if (GameStateManager.instance.GetGameState( ) == GameStateManager.GAME_STATE.NORMAL)
		{
			CheckFinishQuest();
		}

		if (m_Quest_Image.Count > 0)
		{
			NetProcManager.instance.QuestRunStateValue = true;
		}
		else
		{
			NetProcManager.instance.QuestRunStateValue = false;
		}
	}

	/// <summary>
	/// For each quest whose iCount has reached the count its table requires and whose step is
	/// STEP_COMPLATE or STEP_FINISH, adds a quest_Complete badge over its slot. This method does
	/// not clear m_Quest_Image, so calling it outside RefreshQuest adds a further set of badges.
	/// </summary>
	public void CheckFinishQuest()
	{

		// Numbers sub quests from 1, with 1 meaning Sub_01, 2 Sub_02 and 3 Sub_03. Level quests do
		// not affect it, unlike l_count in RefreshQuest.
		int l_n_Sub_Check = 1;

		List<QuestManager.QuestDto> l_io_list;
		l_io_list = QuestManager.instance.GetQuestInfo();
		
		foreach (QuestManager.QuestDto quest_dto in l_io_list)
		{
			int l_i_Count = quest_dto.iCount;

			if (quest_dto.iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
			{
				if (quest_dto.iStaticQuestId > -1)
				{
					int l_i_QuestNeedCount;
					// The comparison below uses >=, so a quest with iCount 5 against a required 5
					// qualifies.
					l_i_QuestNeedCount = TableManager.instance.GetQuestMainTableOnStaticID(quest_dto.iStaticQuestId).iCount;
					if (l_i_Count >= l_i_QuestNeedCount)
					{
						if (quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_COMPLATE || quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_FINISH)
						{
							GameObject l_o_Prefab;
							l_o_Prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
							
							GameObject l_o_Popup;
							l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
							
							l_o_Popup.transform.parent = m_Quest_Main.transform;
							l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
							l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup);
						}

					}
				}
			}
			else if (quest_dto.iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_SUB)
			{
				if (quest_dto.iStaticQuestId > -1)
				{
					int l_i_QuestNeedCount;
					// The required count for a sub quest comes from QuestManager's sub cache, not
					// from TableManager.
					l_i_QuestNeedCount = QuestManager.instance.FindQuestSubCacheInfo(quest_dto.iStaticQuestId).iCount;

					if (l_i_Count >= l_i_QuestNeedCount)
					{
						if (quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_COMPLATE || quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_FINISH)
						{
							GameObject l_o_Prefab;
							l_o_Prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
							
							GameObject l_o_Popup;
							l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
							
							if (l_n_Sub_Check == 1)
							{
								l_o_Popup.transform.parent = m_Quest_Sub_01.transform;
							}
							else if (l_n_Sub_Check == 2)
							{
								l_o_Popup.transform.parent = m_Quest_Sub_02.transform;
							}
							else if (l_n_Sub_Check == 3)
							{
								l_o_Popup.transform.parent = m_Quest_Sub_03.transform;
							}
							
							l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
							l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup);
						}
					}

					// Increments for every sub quest with a valid id, finished or not. For
					// example, if the first sub quest is unfinished and the second is finished,
					// the badge goes on Sub_02.
					l_n_Sub_Check++;
				}
			}
			else
			{
				if (quest_dto.iStaticQuestId > -1)
				{
					int l_i_QuestNeedCount;
					l_i_QuestNeedCount = TableManager.instance.GetQuestLevelTableOnStaticID(quest_dto.iStaticQuestId).iCount;
					
					if (l_i_Count >= l_i_QuestNeedCount)
					{
						if (quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_COMPLATE || quest_dto.iQuestStep == (int)QuestManager.QUEST_STEP.STEP_FINISH)
						{
							GameObject l_o_Prefab;
							l_o_Prefab = Resources.Load("Prefab/UI_Prefrb/02_Quest/quest_Complete") as GameObject;
							
							GameObject l_o_Popup;
							l_o_Popup = Instantiate (l_o_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
							
							l_o_Popup.transform.parent = m_Quest_Level.transform;
							l_o_Popup.transform.localPosition = l_o_Prefab.transform.localPosition;
							l_o_Popup.transform.localScale = l_o_Prefab.transform.localScale;
							
							m_Quest_Image.Add(l_o_Popup);
						}
					}
				}
			}
		}
	}
	
	public void SetMainBarHide()
	{
		TopBar_Up_Button();
		LMainBar_Hide();
		MainBar_Down_Button();
	}

	/// <summary>
	/// Shares TopBar_Up_Button and LMainBar_Hide with SetMainBarHide. It also lowers both sub bars
	/// and calls Main_Move_Bar_Down_Button where SetMainBarHide calls MainBar_Down_Button.
	/// </summary>
	public void SetSubBarHide()
	{
		SubBar_Down_Button();
		SubBar_Right_Down_Button();
		TopBar_Up_Button();
		LMainBar_Hide();
		Main_Move_Bar_Down_Button();
	}

	/// <summary>
	/// Reopens the right menu after a battle, using the battle type and stage id held in
	/// BattleManager's restart info.
	/// </summary>
	public void SetReBattleSetting()
	{
		BattleManager.ReStartBattleInfo m_ReStartBattleInfo = BattleManager.instance.GetReStartBattleInfo( );
		
		BattleManager.BATTLE_TYPE m_BattleType = m_ReStartBattleInfo.m_BattleType;
		int iStageId = m_ReStartBattleInfo.iStaticStageId;
		if( m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
		   m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
		   m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
		{
			// BattleTypeValue is set only for the three story-side battle types.
			BattleManager.instance.BattleTypeValue = m_BattleType;
			
			// The two view flags are tested independently, so when both are set, END_VIEW and then
			// END_REBATTLE are both passed to Set_Open_In_Menu_Bar.
			if( GameLoopManager.instance.GetViewStoryWorld( ) == true )
			{
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar( (int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_END_VIEW );
			}
			
			if ( GameLoopManager.instance.GetViewStoryReBattle( ) == true )
			{
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar( (int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_END_REBATTLE );
				if( m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE )
				{
					StoryMapManager.instance.EnterScenarioScrollSelected(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE, iStageId);
				}
				else if ( m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
				{
					// An event stage selects the stage number and event mode before switching to
					// VIEW_STORY_STAGE, then requests the friend list.
					StoryManager.instance.SelectStageNumber(iStageId);
					StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE); 
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
					FriendListPacket.instance.FriendListPacketSendMessage(true);
				}
				else if ( m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
				{
					// The popup's static numbers are set before the state moves to
					// VIEW_SECOND_HERO_ARENA_SETTING.
					Popup_UI_Controller.instance.SetStaticNumber((int)Popup_UI_Controller.MENU_TYPE.MENU_STORY_SOLDIER_SETTING);
					Popup_UI_Controller.instance.SetSecondStaticNumber((int)Popup_UI_Controller.POPUP_TYPE.POPUP_TYPE_STORY_SOLDIER_SETTING);
					
					StoryManager.instance.SelectStageNumber(iStageId);
					
					StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE); 
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING);
					FriendListPacket.instance.FriendListPacketSendMessage(true);
				}
			}
		}
		else if( m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
		{
			if( BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
			{
				// An arena restart plays the title BGM, enters the arena state, sends the come-in
				// packet with the stored stage id, and hides the no-have text and the in-PVP menu.
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE,
				                                                                Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
				ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(iStageId, true);
				
				m_N_No_Have_Text.gameObject.SetActive(false);
				m_N_In_PVP_Menu.gameObject.SetActive(false);
			}
		}
		
		// These flags are cleared for every battle type, including types that neither branch
		// handles, so each set of flags triggers this routing at most once.
		GameLoopManager.instance.SetViewStoryWorld(false);
		GameLoopManager.instance.SetViewPVP(false);
		GameLoopManager.instance.SetViewStoryReBattle(false);
	}

	/// <summary>
	/// Returns true only if the player's level reaches iBuildLevel and the check for the building's
	/// type passes. A level below the requirement returns false for every type.
	/// </summary>
	public bool BuildingLevelMaxCheck(int BuildingID)
	{

		BuildTable m_BuildTable;
		m_BuildTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		
		int HaveLevel = instance.GetLevel( );
		int HaveCoin = instance.GetCoin( );
		int HaveGem = instance.GetGem( );

		int NeedGem = m_BuildTable.iBuildGem;
		int NeedCoin = m_BuildTable.iBuildCoin;
		int NeedBuildType = m_BuildTable.iBuildingType;
		int NeedLevel = m_BuildTable.iBuildLevel;

		bool returnValue;

		returnValue = false;

		if (NeedLevel <= HaveLevel)
		{
			// Types 4, 7, 3 and 2 depend only on the instance's own checks. Types 7, 3 and 2 also
			// pass BuildingID with false to a check for that particular building.
			if (NeedBuildType == 4)
			{
				bool farm = instance.GetFarmCheck();
				if(farm == true )
				{
					returnValue = true;
				}
				else
				{
					returnValue = false;
				}
			}
			else if(NeedBuildType == 7)
			{
				bool circle = instance.GetCircleCheck();
				if(circle == true )
				{		
					if (instance.GetCircleTypeCheck(BuildingID, false) == true)
					{
						returnValue = true;
					}
					else
					{
						returnValue = false;
					}
				}
				else
				{
					returnValue = false;
				}
			}
			else if(NeedBuildType == 3)
			{
				bool Business = instance.GetBusinessCheck();
				if(Business == true )
				{
					if (instance.GetBusinessTypeCheck(BuildingID, false) == true)
					{
						returnValue = true;
					}
					else
					{
						returnValue = false;
					}
				}
				else
				{
					returnValue = false;
				}
			}
			else if(NeedBuildType == 2)
			{
				bool populer = instance.GetPopulCheck();
				if(populer == true )
				{
					if (instance.GetPopulTypeCheck(BuildingID, false) == true)
					{
						returnValue = true;
					}
					else
					{
						returnValue = false;
					}
				}
				else
				{
					returnValue = false;
				}
			}
			else
			{
				// Every other type is capped by how many have been placed. With iBuildMaxCount 3,
				// a count of 2 returns true and a count of 3 returns false, and a max of 0 returns
				// false whenever Count is 0 or more.
				int MaxCount = m_BuildTable.iBuildMaxCount;
				int Count = Total_Scroll_Manager.instance.Max_Table_Build_Count(BuildingID);
				if (Count >= MaxCount)
				{
					returnValue = false;
				}
				else
				{
					returnValue = true;
				}
			}
		}
		else
		{
			returnValue = false;
		}

		return returnValue;
	}
}
