/*
 * Opens, switches or resumes the out-menu scroll panel of the game UI for a given scroll type and
 * index, driven by one entry method. It first compares the request with the remembered scroll type
 * and index. A repeat request for the corp or make-soldier menu with the continue flag set resumes
 * the scroll and returns early. Otherwise it hides the main bar, resets the sub-bars, sets the
 * title and then configures the bar for that type. Child objects are found by their exact
 * GameObject names, so renaming a child in the prefab silently skips its step.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public partial class Game_Ui_Controller : MonoBehaviour {
	/// <summary>
	/// Returns false only when a repeat request resumes an active corp or make-soldier scroll;
	/// every other path rebuilds the panel and returns true. Index means different things per type:
	/// a building static id (corp, building detail, make soldier), an arena number (arena setting)
	/// or a story stage id (story setting). stEnemyDto is used only by MENU_SOLDIER_SETTING and may
	/// arrive as the default null.
	/// </summary>
	public bool Set_Open_Out_Menu_Bar(int Type, long Index, ArmyManager.EnemyDto stEnemyDto = null)	{

		// The unchecked long-to-int cast keeps the low 32 bits, so callers are expected to pass
		// ids that fit in an int.
		int iIndex = (int)Index;
		//////////////////
		//인덱스가 다를떄랑 같을때 나눠서 작동
		if((int)m_N_Scroll_Type == Type && m_N_Scroll_Index == (int)Index)	//같음
		{
			// Same type and index as last time: the reset gets false here and true on the other
			// branch, so the helper can tell a repeat request from a new one.
			Out_ScrollReset(false);

			// Only these two types can short-circuit. A repeat request for any other type, or for
			// these two with the continue flag cleared, falls through and rebuilds the panel.
			if(Type == (int)SCROLL_TYPE.MENU_COPR)
			{
				if(m_Continue_Flag)
				{
					// Resumes the existing scroll instead of rebuilding it.
					Scroll_Continue((SCROLL_TYPE)Type);
					// Restarts the continue timer from zero, then returns false so the caller
					// knows no new panel was built.
					m_Continue_Time = 0.0f;
					return false;
				}
			}
			else if(Type == (int)SCROLL_TYPE.MENU_MAKESOLDIER)
			{
				if(m_Continue_Flag)
				{
					Scroll_Continue((SCROLL_TYPE)Type);
					m_Continue_Time = 0.0f;
					return false;
				}
			}
		}
		else	//다름
		{
			// Type and index are stored before the reset, so a later call with the same pair takes
			// the repeat branch above.
			m_N_Scroll_Index = iIndex;
			m_N_Scroll_Type = (SCROLL_TYPE)Type;
			Out_ScrollReset(true);
		}
		//////////////////

		if(Type != (int)SCROLL_TYPE.MENU_MESSEGE_EXERCISE)
		{
			// The exercise message type leaves the main bar as it is. Every other type presses the
			// main bar down and hides the left main bar before the out menu appears.
			MainBar_Down_Button();
			LMainBar_Hide();
		}

		// Runs for every type that reaches here, including repeat requests that did not resume.
		SetPushMenuBar(false);

		// Each sub-bar is switched off first and the switch below turns on only the one the type
		// needs, so a bar left open by an earlier type never stays visible. The menu bar and its
		// back bar start on; several cases turn the menu bar off again.
		m_N_Out_Main_Frame.gameObject.SetActive(true);
		m_N_Out_Corp_Bar.gameObject.SetActive(false);
		m_N_Out_Quest_Bar.gameObject.SetActive(false);
		m_N_Out_MakeSoldier_Bar.gameObject.SetActive(false);
		m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(false);
		m_N_Out_Menu_Bar.gameObject.SetActive(true);
		m_N_Out_Menu_Back_Bar.gameObject.SetActive(true);

		// Passing true includes inactive children. Without it the title and the sub-bar children
		// switched off just above could not be found.
		Transform[] alltransforms = m_N_Out_Main_Frame.GetComponentsInChildren<Transform>(true);

		foreach(Transform tm in alltransforms)
		{
			// Every child named "_title" is updated, not just the first one. Types not listed
			// below keep whatever text the title already had.
			if(tm.name == "_title")
			{
				// MENU_BUILDDING_DETAIL has no case in the switch below, so for it only the frame,
				// the bars and this title change.
				if(Type == (int)SCROLL_TYPE.MENU_COPR || Type == (int)SCROLL_TYPE.MENU_BUILDDING_DETAIL || Type == (int)SCROLL_TYPE.MENU_MAKESOLDIER)
				{
                    // For these three types Index is a building static id, and the building table
                    // name becomes the title.
                    tm.GetComponent<UILabel>().text = TableManager.instance.GetBuildTableOnStaticId((int)Index).szName;
                    // Applies the localized font after the text is replaced.
                    LocalizeManager.instance.SetLaocalizeFont(tm.gameObject); ;
				}
				else if(Type == (int)SCROLL_TYPE.MENU_QUEST)
				{
                    // The quest title comes from a localization key rather than a table name.
                    LocalizeManager.instance.SetLocalTextKey(tm.gameObject, String_Define.T_String.TB_MENU_QUEST_BUY);
				}
			}
		}

		// Types with no case here, such as building detail or exercise message, end with only the
		// common setup above.
		switch((SCROLL_TYPE)Type)
		{
		// Corp menu: shows the corp bar, builds its scroll frame and moves the game state to
		// farm-produce selection.
		case SCROLL_TYPE.MENU_COPR:
			{
				m_N_Out_Corp_Bar.gameObject.SetActive(true);
				Total_Scroll_Manager.instance.Create_Corp_Scroll_Frame();

				// The state changes after the scroll frame exists.
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT);
			}break;
		// Make-soldier menu: the make-soldier bar replaces the generic menu bar.
		case SCROLL_TYPE.MENU_MAKESOLDIER:
			{
				m_N_Out_MakeSoldier_Bar.gameObject.SetActive(true);
				m_N_Out_Menu_Bar.gameObject.SetActive(false);

				// The building id in iIndex leads to the id of the unit that building generates,
				// and that id is then looked up in the unit table to get the species.
				int iGenUnitID =  TableManager.instance.GetBuildTableOnStaticId_GenUnitFrom(iIndex);
				UnitTable BuildMakeUnitType = TableManager.instance.GetUnitTableOnStaticId(iGenUnitID);

				//Icon 비활성
				Transform[] SelectItemTransform = m_N_Out_MakeSoldier_Bar.GetComponentsInChildren<Transform>(true);
				// First pass hides all five icon_attributeN / harvest_menu_N pairs. The second
				// pass re-enables only the pair for this species, so icons from a previously shown
				// building never remain.
				foreach(Transform tm in SelectItemTransform)
				{
					if(tm.name == "icon_attribute0")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "icon_attribute1")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "icon_attribute2")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "icon_attribute3")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "icon_attribute4")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "harvest_menu_0")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "harvest_menu_1")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "harvest_menu_2")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "harvest_menu_3")
					{
						tm.gameObject.SetActive(false);
					}
					if(tm.name == "harvest_menu_4")
					{
						tm.gameObject.SetActive(false);
					}
				}

				//생성할 유닛 속성 활성
				Transform[] SelectTransform = m_N_Out_MakeSoldier_Bar.GetComponentsInChildren<Transform>(true);

				// Species picks the index N of the pair to show: VAMPIRE 0, ELF 1, ELEMENTAL 2,
				// NECROMANCER 3, PLANT 4. For example, an ELF unit shows icon_attribute1 and
				// harvest_menu_1. A species outside these five leaves all pairs hidden.
				foreach(Transform tm in SelectTransform)
				{
					// The species test sits inside the per-child loop, so it is checked again for
					// every child transform.
					if(BuildMakeUnitType.iSpeciesType == (int)ArmyManager.SEPCIESU.VAMPIRE)	//뱀파이어
					{
						if(tm.name == "icon_attribute0")
						{
							tm.gameObject.SetActive(true);
						}
						if(tm.name == "harvest_menu_0")
						{
							tm.gameObject.SetActive(true);
						}
					}
					else if(BuildMakeUnitType.iSpeciesType == (int)ArmyManager.SEPCIESU.ELF)	//요정
					{
						if(tm.name == "icon_attribute1")
						{
							tm.gameObject.SetActive(true);
						}
						if(tm.name == "harvest_menu_1")
						{
							tm.gameObject.SetActive(true);
						}
					}
					else if(BuildMakeUnitType.iSpeciesType == (int)ArmyManager.SEPCIESU.ELEMENTAL)	//원소
					{
						if(tm.name == "icon_attribute2")
						{
							tm.gameObject.SetActive(true);
						}
						if(tm.name == "harvest_menu_2")
						{
							tm.gameObject.SetActive(true);
						}
					}
					else if(BuildMakeUnitType.iSpeciesType == (int)ArmyManager.SEPCIESU.NECROMANCER)	//언데드
					{
						if(tm.name == "icon_attribute3")
						{
							tm.gameObject.SetActive(true);
						}
						if(tm.name == "harvest_menu_3")
						{
							tm.gameObject.SetActive(true);
						}
					}
					else if(BuildMakeUnitType.iSpeciesType == (int)ArmyManager.SEPCIESU.PLANT)	//식물
					{
						if(tm.name == "icon_attribute4")
						{
							tm.gameObject.SetActive(true);
						}
						if(tm.name == "harvest_menu_4")
						{
							tm.gameObject.SetActive(true);
						}
					}

					// Here "color" follows the army unit sort flag directly: shown when the flag
					// is true. The soldier-setting cases below invert their friend-sorting flag
					// instead.
					if(tm.name == "color")
					{
						if(ArmyManager.instance.GetUnitSortFlag())
						{
							tm.gameObject.SetActive(true);
						}
						else
						{
							tm.gameObject.SetActive(false);
						}
					}
				}
			}break;
		// Soldier setting for a normal battle: hero and unit tabs on, arena and friend tabs off,
		// and the base "_slot_sub" layout used in place of the 3- and 5-slot arena layouts.
		case SCROLL_TYPE.MENU_SOLDIER_SETTING:
			{
				m_N_Out_Menu_Bar.gameObject.SetActive(false);
				m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);

				Transform[] alltransforms1 = m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);

				foreach(Transform tm in alltransforms1)
				{
					if(tm.name == "bt_battle")
					{
						// The enemy DTO is handed to the battle button so the button knows the
						// opponent. It is passed through unchanged, including when it is null.
						tm.GetComponent<BattleItemClick>().SetEnemyUserInfo(stEnemyDto);
					}

					// Each name check is independent rather than else-if, so a child whose name
					// matches nothing is left untouched.
					if(tm.name == "_slot_sub")					{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "_slot_5_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_sub_A3_3")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_sub_A5_5")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "info_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Friend")					{	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Hero")					{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "Tab_Unit")					{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "Tab_Arena_Hero")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Friend_3")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Friend_5")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend")			{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "Select_Mark_Hero")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Unit")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Arena_Hero")		{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend_3")		{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend_5")		{ 	tm.gameObject.SetActive(false);		}

					// "color" is shown when friend sorting is off and hidden when it is on.
					if(tm.name == "color")
					{
						if(! FriendManager.instance.GetFriendSorting())
						{
							tm.gameObject.SetActive(true);
						}
						else
						{
							tm.gameObject.SetActive(false);
						}
					}

					// Only friend battles hide Stage_info here. For other battle types this case
					// leaves Stage_info in whatever state it had before.
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						if(tm.name == "Stage_info")						{	tm.gameObject.SetActive(false); }
					}
				}
			}break;
		// Arena soldier setting: Index is the arena number, and the stage number comes from
		// StoryManager's current selection, not from Index.
		case SCROLL_TYPE.MENU_ARENA_SOLDIER_SETTING:
			{
				m_N_Out_Menu_Bar.gameObject.SetActive(false);
				m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);

				Transform[] alltransforms1 = m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);

				foreach(Transform tm in alltransforms1)
				{
					if(tm.name == "bt_battle")
					{
						// Both values are stored on the battle button before any layout toggling,
						// so the button carries the arena and stage context into the battle.
						tm.GetComponent<BattleItemClick>().SetArenaNumber((int)Index);
						tm.GetComponent<BattleItemClick>().SetStoryStageNumber(StoryManager.instance.GetSelectStageNumber());
					}

					// All non-arena slot layouts are hidden; one of the two arena layouts is then
					// chosen below.
					if(tm.name == "_slot_5_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_sub")					{ 	tm.gameObject.SetActive(false);		}

					// The popup's second static number selects the 3-slot or 5-slot arena layout
					// with its matching tab and select mark. Any value other than 3 or 5 leaves
					// both layouts as they were.
					if(Popup_UI_Controller.instance.GetSecondStaticNumber() == 3)
					{
						if(tm.name == "_slot_sub_A5_5")			{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "_slot_sub_A3_3")			{ 	tm.gameObject.SetActive(true);		}

						if(tm.name == "Select_Mark_Arena_Hero")		{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Select_Mark_Friend_3")		{ 	tm.gameObject.SetActive(true);		}
						if(tm.name == "Select_Mark_Friend_5")		{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Select_Mark_Hero_3")			{ 	tm.gameObject.SetActive(false);		}

						if(tm.name == "Tab_Arena_Hero_3")		{ 	tm.gameObject.SetActive(true);		}
						if(tm.name == "Tab_Arena_Hero_5")		{ 	tm.gameObject.SetActive(false);		}
					}
					else if(Popup_UI_Controller.instance.GetSecondStaticNumber() == 5)
					{
						if(tm.name == "_slot_sub_A3_3")			{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "_slot_sub_A5_5")			{ 	tm.gameObject.SetActive(true);		}

						if(tm.name == "Select_Mark_Arena_Hero")		{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Select_Mark_Friend_3")		{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Select_Mark_Friend_5")		{ 	tm.gameObject.SetActive(true);		}
						if(tm.name == "Select_Mark_Hero_5")			{ 	tm.gameObject.SetActive(false);		}

						if(tm.name == "Tab_Arena_Hero_3")		{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Tab_Arena_Hero_5")		{ 	tm.gameObject.SetActive(true);		}
					}

					// These run after the 3/5 branch and switch the plain arena hero tab on while
					// turning the normal tabs off.
					if(tm.name == "info_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Friend")					{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Hero")					{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Unit")					{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Hero")				{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "Tab_Arena_Friend_3")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Friend_5")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Hero")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Unit")			{ 	tm.gameObject.SetActive(false);		}

					if(tm.name == "color")
					{
						if(! FriendManager.instance.GetFriendSorting())
						{
							tm.gameObject.SetActive(true);
						}
						else
						{
							tm.gameObject.SetActive(false);
						}
					}

					// Stage details are filled in only for hero battles and stage events. For any
					// other battle type the else branch at the end hides Stage_info.
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
					{
						if(tm.name == "Stage_info")
						{	
							tm.gameObject.SetActive(true);
						}

						if(tm.name == "_name")
						{
							// The event name is looked up with the selected stage number, since in
							// this case Index holds the arena number.
							int iIDTemp = StoryManager.instance.GetSelectStageNumber();

							tm.gameObject.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString(iIDTemp);

							LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
						}
						if(tm.name == "_Mana")
						{
							int iStageNumber = StoryManager.instance.GetSelectStageNumber();
							StoryManager.StageEventDto stStageInfoTemp = StoryManager.instance.GetStageEventOnStaticId(iStageNumber);

							// The mana cost label is the stage event's iManaCost with a "*"
							// prefix. For example, a cost of 15 shows "*15".
							tm.GetComponent<UILabel>().text = "*" + stStageInfoTemp.iManaCost.ToString();
						}

						// "0_attribute" holds five enemy-species icons, and exactly one is made
						// visible.
						if(tm.name == "0_attribute")
						{
							int iStageNumber = StoryManager.instance.GetSelectStageNumber();
							StoryManager.StageEventDto stStageInfoTemp = StoryManager.instance.GetStageEventOnStaticId(iStageNumber);

							// iEnemyTip is a ';'-separated string whose first field is the enemy
							// species as a number. For "3;x" the split gives ["3","x"] and the
							// value is 3. Convert.ToInt32 throws if that first field is not
							// numeric.
							string[] Tip2 = stStageInfoTemp.iEnemyTip.Split(new char[] {';'});
							int iEnemyType = Convert.ToInt32(Tip2[0].ToString());

							// Searched with inactive children included, because hidden icons must
							// still be found to be turned on.
							Transform[] SelectTransform = tm.gameObject.GetComponentsInChildren<Transform>(true);

							foreach(Transform tm2 in SelectTransform)
							{
								// Unlike the make-soldier case, each species branch sets all five
								// icons explicitly, with one on and four off, so no prior pass is
								// needed. An unmatched value changes none of them.
								if(iEnemyType == (int)ArmyManager.SEPCIESU.VAMPIRE)
								{
									if(tm2.name == "icon_attribute0")
									{
										tm2.gameObject.SetActive(true);
									}
									if(tm2.name == "icon_attribute1")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute2")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute3")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute4")
									{
										tm2.gameObject.SetActive(false);
									}
								}
								else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELF)
								{
									if(tm2.name == "icon_attribute0")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute1")
									{
										tm2.gameObject.SetActive(true);
									}
									if(tm2.name == "icon_attribute2")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute3")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute4")
									{
										tm2.gameObject.SetActive(false);
									}
								}
								else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELEMENTAL)
								{
									if(tm2.name == "icon_attribute0")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute1")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute2")
									{
										tm2.gameObject.SetActive(true);
									}
									if(tm2.name == "icon_attribute3")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute4")
									{
										tm2.gameObject.SetActive(false);
									}
								}
								else if(iEnemyType == (int)ArmyManager.SEPCIESU.NECROMANCER)
								{
									if(tm2.name == "icon_attribute0")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute1")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute2")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute3")
									{
										tm2.gameObject.SetActive(true);
									}
									if(tm2.name == "icon_attribute4")
									{
										tm2.gameObject.SetActive(false);
									}
								}
								else if(iEnemyType == (int)ArmyManager.SEPCIESU.PLANT)
								{
									if(tm2.name == "icon_attribute0")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute1")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute2")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute3")
									{
										tm2.gameObject.SetActive(false);
									}
									if(tm2.name == "icon_attribute4")
									{
										tm2.gameObject.SetActive(true);
									}
								}
							}
						}
					}
					else if(tm.name == "Stage_info") 
					{ 
						// Reached only for battle types other than hero battle and stage event, so
						// a stale Stage_info from an earlier panel is hidden.
						tm.gameObject.SetActive(false);
					}
				}
			}break;
		// Story soldier setting: Index is the story stage id and goes to the battle button as the
		// stage number.
		case SCROLL_TYPE.MENU_STORY_SOLDIER_SETTING:
			{
				m_N_Out_Menu_Bar.gameObject.SetActive(false);
				m_N_Out_Soldier_Setting_Bar.gameObject.SetActive(true);

				Transform[] alltransforms1 = m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);

				foreach(Transform tm in alltransforms1)
				{
					if(tm.name == "bt_battle")
					{
						// Here the stage number comes from Index, whereas the arena case reads it
						// from StoryManager.
						tm.GetComponent<BattleItemClick>().SetStoryStageNumber(iIndex);
					}

					if(tm.name == "_slot_sub")					{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "_slot_sub_A3_3")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "_slot_sub_A5_5")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "info_(temp)")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Friend")					{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Hero")					{ 	tm.gameObject.SetActive(true);		}

					// Hero mode replaces the unit tab with the hero-battle tab. Every other stage
					// type shows the unit tab and hides the hero-battle tab.
					if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE)
					{
						if(tm.name == "Tab_Unit")				{ 	tm.gameObject.SetActive(false);		}
						if(tm.name == "Tab_Hero_Battle")		{ 	tm.gameObject.SetActive(true);		}
					}
					else
					{
						if(tm.name == "Tab_Unit")				{ 	tm.gameObject.SetActive(true);		}
						if(tm.name == "Tab_Hero_Battle")		{ 	tm.gameObject.SetActive(false);		}
					}
					// All arena-specific tabs and marks are forced off, so the setting bar reused
					// from an arena panel shows no arena controls.
					if(tm.name == "Tab_Arena_Hero")				{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Friend_3")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Friend_5")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Hero_3")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Tab_Arena_Hero_5")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend")			{ 	tm.gameObject.SetActive(true);		}
					if(tm.name == "Select_Mark_Hero")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Unit")			{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Arena_Hero")		{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend_3")		{ 	tm.gameObject.SetActive(false);		}
					if(tm.name == "Select_Mark_Friend_5")		{ 	tm.gameObject.SetActive(false);		}

					if(tm.name == "color")
					{
						if(! FriendManager.instance.GetFriendSorting())
						{
							tm.gameObject.SetActive(true);
						}
						else
						{
							tm.gameObject.SetActive(false);
						}
					}

					// Stage details are filled in only for stage and stage-event battles. Other
					// battle types leave Stage_info and its labels as they were.
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
					{
						if(tm.name == "Stage_info")
						{	
							tm.gameObject.SetActive(true);
						}		

						if(tm.name == "_name")
						{
							// Story and event modes read their data from different tables. A stage
							// type that is neither leaves the name, mana and icons unchanged.
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
							{
								// The last two digits of the stage id give the stage number within
								// its node. For example, id 1203 gives 3, so with iNode 12 and
								// title "T" the label reads "12-3  T".
								int iStageScript = iIndex%100;

								StoryStageTable stStageInfoTemp = TableManager.instance.GetStoryStageTableOnStaticId(iIndex);

								// Combines the node from the story stage table, the derived stage
								// number and the stage title, with two spaces before the title.
								tm.gameObject.GetComponent<UILabel>().text = stStageInfoTemp.iNode.ToString() + "-" + iStageScript.ToString() + "  " + stStageInfoTemp.szTitle.ToString(); 

								LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
							}
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
							{
								// Event mode takes the stage from StoryManager's selection, not
								// from Index.
								int iIDTemp = StoryManager.instance.GetSelectStageNumber();

								tm.gameObject.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString(iIDTemp);

								LocalizeManager.instance.SetLaocalizeFont(tm.gameObject);
							}
						}
						if(tm.name == "_Mana")
						{
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
							{
								StoryStageTable stStageInfoTemp = TableManager.instance.GetStoryStageTableOnStaticId(iIndex);

								// Same "*" prefix format as the arena case, with the cost taken
								// from the story stage table.
								tm.GetComponent<UILabel>().text = "*" + stStageInfoTemp.iManaCost.ToString();
							}
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
							{
								int iStageNumber = StoryManager.instance.GetSelectStageNumber();
								// The event stage DTO is fetched from StoryManager for the
								// selected event stage.
								StoryManager.StageEventDto stStageInfoTemp = StoryManager.instance.GetStageEventOnStaticId(iStageNumber);

								tm.GetComponent<UILabel>().text = "*" + stStageInfoTemp.iManaCost.ToString();
							}
						}

						//OnOff
						if(tm.name == "0_attribute")
						{
							// Story mode reads the enemy tip from the story stage table. The first
							// ';'-separated field is parsed as the species, and exactly one
							// matching icon is enabled.
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
							{
								int iStageNumber = iIndex;
								StoryStageTable stStageInfoTemp = TableManager.instance.GetStoryStageTableOnStaticId(iIndex);

								string[] Tip2 = stStageInfoTemp.iEnemyTip.Split(new char[] {';'});
								int iEnemyType = Convert.ToInt32(Tip2[0].ToString());

								Transform[] SelectTransform = tm.gameObject.GetComponentsInChildren<Transform>(true);

								foreach(Transform tm2 in SelectTransform)
								{
									// The species-to-icon mapping is the same as in the arena
									// case: VAMPIRE 0, ELF 1, ELEMENTAL 2, NECROMANCER 3, PLANT 4.
									if(iEnemyType == (int)ArmyManager.SEPCIESU.VAMPIRE)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELF)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELEMENTAL)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.NECROMANCER)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.PLANT)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(true);
										}
									}
								}
							}
							// Event mode repeats the same icon selection using the enemy tip of
							// StoryManager's selected event stage.
							if(StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
							{
								int iStageNumber = StoryManager.instance.GetSelectStageNumber();
								StoryManager.StageEventDto stStageInfoTemp = StoryManager.instance.GetStageEventOnStaticId(iStageNumber);

								string[] Tip2 = stStageInfoTemp.iEnemyTip.Split(new char[] {';'});
								// Throws if the first field of the event's enemy tip is not
								// numeric, just as in the story-mode path.
								int iEnemyType = Convert.ToInt32(Tip2[0].ToString());

								Transform[] SelectTransform = tm.gameObject.GetComponentsInChildren<Transform>(true);

								foreach(Transform tm2 in SelectTransform)
								{
									if(iEnemyType == (int)ArmyManager.SEPCIESU.VAMPIRE)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELF)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.ELEMENTAL)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.NECROMANCER)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(true);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(false);
										}
									}
									else if(iEnemyType == (int)ArmyManager.SEPCIESU.PLANT)
									{
										if(tm2.name == "icon_attribute0")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute1")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute2")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute3")
										{
											tm2.gameObject.SetActive(false);
										}
										if(tm2.name == "icon_attribute4")
										{
											tm2.gameObject.SetActive(true);
										}
									}
								}
							}
						}
					}
				}
			}break;
		// Quest menu: builds the quest scroll, shows the menu and quest bars, refreshes quest data
		// and enters the quest-buy state.
		case SCROLL_TYPE.MENU_QUEST:
			{
				// The alpha background button is switched off before the quest scroll frame is
				// created.
				Alpha_BackGround_Button(false);
				Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();

				m_N_Out_Menu_Bar.gameObject.SetActive(true);
				m_N_Out_Quest_Bar.gameObject.SetActive(true);

				// RefreshMode(true) is called after the bars are visible and before the state
				// change.
				SearchQuestPacket.instance.RefreshMode(true);

				Transform[] alltransforms2 = m_N_Out_Main_Frame.GetComponentsInChildren<Transform>(true);

				foreach(Transform tm in alltransforms2)
				{
					// This title child is set to the literal "QUEST", separate from the localized
					// "_title" label set earlier.
					if(tm.name == "[Out]_Out_Title")
					{
						tm.GetComponent<UILabel>().text = "QUEST";
					}
				}

				// The state is set last, after the quest UI is built.
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_BUY);
			}break;
		case SCROLL_TYPE.MENU_CASH_PRESENT:
			{
				// Cash present: loads the present prefab from Resources. Each call instantiates a
				// new copy under the main frame.
				GameObject CardObj = Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/Out_Menu_Bar/[Out]_Present") as GameObject;
				GameObject CardObj1 = Instantiate(CardObj,new Vector3(0.0f,0.0f,0.0001f),Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
				// Assigning transform.parent keeps the world position, so local position and scale
				// are then overwritten with the prefab's own values to place the copy as designed
				// inside the frame.
				CardObj1.transform.parent = m_N_Out_Main_Frame.transform;
				CardObj1.transform.localPosition = CardObj.gameObject.transform.localPosition;
				CardObj1.transform.localScale = CardObj.gameObject.transform.localScale;

				// The new instance is handed to Ui_Link as the current card.
				Ui_Link.instance.Set_Card(CardObj1);
			}break;
		}

		// Any type that was not resumed ends here, including types without a switch case.
		return true;
	}
}
