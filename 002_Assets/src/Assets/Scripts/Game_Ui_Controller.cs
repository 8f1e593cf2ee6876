/*
 * Opens and closes the game's menu panels and sets the game state that goes with each one.
 * Set_Open_In_Menu_Bar takes a scroll type, stores it, resets the scroll and moves the surrounding
 * bars. It then hides every in-menu sub-panel and calls Menu_Bar_Option_Setting to choose and fill
 * the bottom strip, and its switch turns on one panel and tells the singleton managers which mode
 * is active. Labels are found by the names of child GameObjects, so renaming a child in the scene
 * silently stops it from being filled. The other methods toggle single frames or restart the honor
 * shop countdown.
 */
using UnityEngine;


public partial class Game_Ui_Controller : MonoBehaviour {
	
    //-- Functions
	public void Set_Close_Out_Menu_Bar()
	{
		// Hides only the outer main frame; the in-menu frame and its panels keep their state.
		m_N_Out_Main_Frame.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Type is an int cast to SCROLL_TYPE. A value with no case still runs every reset and hide
	/// step, then matches nothing in either switch, leaving the main frame open with no sub-panel
	/// and no bottom strip.
	/// </summary>
	public void Set_Open_In_Menu_Bar( int Type )
	{
		// The chosen type is stored in the shared field before the scroll reset and any panel
		// changes.
		m_N_Scroll_Type = (SCROLL_TYPE)Type;
		
		In_ScrollReset();
		
		// These types leave the top, main and sub bars where they are. MENU_STORY_STAGE is caught
		// here first, so the next branch only ever runs for honor shop, power-up build and build.
		if( Type == (int)SCROLL_TYPE.MENU_SKILL || 
			Type == (int)SCROLL_TYPE.MENU_STORY_STAGE ||
			Type == (int)SCROLL_TYPE.MENU_STORY_END_VIEW )
		{
			
		}
		else if( Type == (int)SCROLL_TYPE.MENU_HONOR_SHOP ||
				 Type == (int)SCROLL_TYPE.MENU_POWER_UP_BUILD ||
				 Type == (int)SCROLL_TYPE.MENU_STORY_STAGE ||
				 Type == (int)SCROLL_TYPE.MENU_BUILD )
		{
			// Honor shop and build screens move the top and main bars but leave the sub bars
			// alone.
			TopBar_Up_Button();
			LMainBar_Hide();
			MainBar_Down_Button();
		}
		else
		{
			// Every other type, including the story, arena, battle, coin, item and soldier menus,
			// also moves the sub bar, its right part and the moving main bar.
			SubBar_Down_Button();
			
			// Menu Item Plus Bar Start
			SubBar_Right_Down_Button();
			
			TopBar_Up_Button();
			LMainBar_Hide();
			
			Main_Move_Bar_Down_Button();
			
			MainBar_Down_Button();
		}
		
		// The dimmed background and the reward push state are turned off for every type before any
		// panel is shown.
		Alpha_BackGround_Button( false );
		
		//-- Reward ButtonOn ----
		SetPushMenuBar( false );
		
		// The frame and main menu are switched on and every sub-panel is switched off, so only the
		// panel the switch below enables stays visible, even when the previous type showed a
		// different one.
		m_N_In_Main_Frame.gameObject.SetActive( true );
		m_N_In_Main_Menu.gameObject.SetActive( true );
		m_N_In_Battle_Arena.gameObject.SetActive( false );
		m_N_In_BattleWait_Bar.gameObject.SetActive(false);
		m_N_In_Building_Bar.gameObject.SetActive( false );
		m_N_In_Goods_Bar.gameObject.SetActive( false );
		m_N_In_Item_Bar.gameObject.SetActive( false );
		m_N_In_Honor_Shop_Bar.gameObject.SetActive( false );
		m_N_In_Solider_Bar.gameObject.SetActive( false );
		m_N_In_Scenario_Bar.gameObject.SetActive( false );
		m_N_In_PVP_Menu.gameObject.SetActive( false );
		
		m_N_No_Have_Text.gameObject.SetActive( false );
		m_N_In_Skill_Menu.gameObject.SetActive( false );
		m_N_In_Skill_Main_Menu.gameObject.SetActive( false );
		
		// The bottom strip is chosen before the switch runs, so cases that hide the main frame
		// again still leave their strip set up underneath.
		Menu_Bar_Option_Setting( Type );
		
		switch( (SCROLL_TYPE)Type )
		{
		case SCROLL_TYPE.MENU_SKILL:
			m_N_In_Skill_Menu.gameObject.SetActive( true );
			m_N_In_Skill_Main_Menu.gameObject.SetActive( true );
			
			//-- Skill Start
			Set_Skill_Button_Setting( SKILL_TAB.SKILL_TAB_MAGIC );
			
			// The saved equip list is set up before the skill tree is built on the magic tab that
			// the button setting above selected.
			SkillTreeManager.instance.Setting_Save_EquipList();
			
			SkillTreeManager.instance.Create_Skill_System( SKILL_TAB.SKILL_TAB_MAGIC );

			//Game State
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT );
			break;
			
		case SCROLL_TYPE.MENU_STORY_STAGE:
			
			m_N_In_Scenario_Bar.gameObject.SetActive( true );
			
			// The node row is looked up by the story map's current node number and is read only
			// when one of the two name labels below is found.
			StoryNodeTable tStoryNodeTable = TableManager.instance.GetStoryNodeTableOnStaticId( StoryMapManager.instance.GetNodeNumber() );
			
			//-- Controller
			Transform [] tempTrans = m_N_In_Scenario_Bar.GetComponentsInChildren<Transform>();
			foreach( Transform obj in tempTrans )
			{
				if( obj.name == "Label(Node_Name)_1" )
				{
					obj.GetComponent< UILabel >().text = tStoryNodeTable.szNodeName;
					LocalizeManager.instance.SetLaocalizeFont( obj.gameObject );
				}
				
				if( obj.name == "Label(Node_Name)_2" )
				{
					obj.GetComponent< UILabel >().text = tStoryNodeTable.szNodeName;
					LocalizeManager.instance.SetLaocalizeFont( obj.gameObject );
				}
			}
			break;
			
		// The story menu turns the main frame back off right after it was enabled, sets the battle
		// type to stage and the stage type to story mode, and only then enters the story map.
		case SCROLL_TYPE.MENU_STORY:
			// Menu Tween Bar : Down
			MainBar_Down_Button();
			
			m_N_In_Main_Frame.gameObject.SetActive( false );
			Reset_Story_Scroll();
			
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
			
			StoryMapManager.instance.SetStoryStageType( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
			
			StoryMapManager.instance.SetGameTip( true );
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
			
			StoryMapManager.instance.EnterStoryMapMode();
			
			// While the tutorial is running, its story step is pushed before the stage event
			// request is sent.
			if( Tutorial.instance.Tutorial_Mode_Flag() == true )
			{
				Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.STORY, false, 0 );
			}
			
			StageEventPacket.instance.StageEventPacketSendMessage( false );
			
			break;
		// After a battle ends, the story map is re-entered in the mode that matches the restart
		// battle's type. A type other than stage, stage event or hero battle leaves the stage type
		// and button unchanged.
		case SCROLL_TYPE.MENU_STORY_END_VIEW:
			m_N_In_Main_Frame.gameObject.SetActive( false );

			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
			StoryMapManager.instance.EnterStoryMapMode();
			
			if( BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE )
			{
				StoryMapManager.instance.SetStoryStageType( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
				StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
			}
			if( BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
			{
				StoryMapManager.instance.SetStoryStageType( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE );
				StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE );
			}
			if( BattleManager.instance.GetReStartBattleInfo().m_BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
			{
				StoryMapManager.instance.SetStoryStageType( StoryMapManager.STORY_STAGE_TYPE.HERO_MODE );
				StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.HERO_MODE );
			}
			
			break;
			
		// The rebattle flag is set before the main frame is hidden and before the story map mode
		// is entered.
		case SCROLL_TYPE.MENU_STORY_END_REBATTLE:
			
			// Re Battle Flag On~!!
			StoryMapManager.instance.ReBattleValue = true;			
			
			m_N_In_Main_Frame.gameObject.SetActive( false );

			StoryMapManager.instance.SetStoryStageType( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
			
			StoryMapManager.instance.EnterStoryMapMode();
			
			break;
		
		// The arena swaps the main menu for the PVP menu inside the same frame.
		case SCROLL_TYPE.MENU_ARENA:
			
			m_N_In_Main_Menu.gameObject.SetActive( false );
			m_N_In_PVP_Menu.gameObject.SetActive( true );
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA );
		break;
				
		case SCROLL_TYPE.MENU_BATTLE:
			
			// Offline play skips the lobby and goes straight to battle initialisation through the
			// game loop. Online play shows the wait bar and enters the lobby state. In both cases
			// the battle type ends up as friend battle.
			if( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE )
			{
				GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.INIT_BATTLE );
			}
			else
			{
				m_N_In_BattleWait_Bar.gameObject.SetActive( true );
				//Game
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY );
			}
			
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;
			
		break;
			
		case SCROLL_TYPE.MENU_COIN:
			m_N_In_Goods_Bar.gameObject.SetActive( true );
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT );
			// The coin menu and both build menus make this module call after setting their state.
			ModuleManager.instance.CallC2SMopubShowSize();
		break;
		
		case SCROLL_TYPE.MENU_ITEM:
			m_N_In_Item_Bar.gameObject.SetActive( true );
			
			// The inventory scroll is built for tab 0 and returns the item count. A count of 0 or
			// less shows the empty-list text with the no-card key, and any positive count hides
			// it.
			int tTotalItemCount = Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
			Reset_Item_Scroll();
		
			if( tTotalItemCount <= 0 )
			{
				m_N_No_Have_Text.gameObject.SetActive( true );
				LocalizeManager.instance.SetLocalTextKey( m_N_No_Have_Text.gameObject , String_Define.T_String.TB_NO_CARD );
			}
			else
			{
				m_N_No_Have_Text.gameObject.SetActive( false );
			}
			
			// The item tab buttons are set to show tab 0 as pushed, matching the frame built
			// above.
			Set_Item_Tab_Push_Number(0); //Set Button View
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY );
		break;
		
		case SCROLL_TYPE.MENU_HONOR_SHOP:
			m_N_In_Honor_Shop_Bar.gameObject.SetActive( true );
			
			// The new badge on the rank reward shows only while the ranking shop reports a reward.
			if( RankingShopManager.instance.GetRankShopReward() == true )
			{
				m_HonorRankRewardNew.SetActive(true);
			}
			else
			{
				m_HonorRankRewardNew.SetActive(false);
			}
			
			// HonorShop Popup Default Set
			
			LocalizeManager.instance.SetLocalTextKey( m_N_HonorShopTitle_Text.gameObject, String_Define.T_String.TB_RANKSHOP_RANKSHOP_TITLE );
			LocalizeManager.instance.SetLocalTextKey( m_N_HonorShopWinShop_Text.gameObject, String_Define.T_String.TB_WINNER_RWARD );
			LocalizeManager.instance.SetLocalTextKey( m_N_HonorShopRewardShop_Text.gameObject, String_Define.T_String.TB_RANKING_REWARD );
			// Only the font is set on the timer label; its text comes from the timer that
			// Set_HonorShopTimer binds to it.
			LocalizeManager.instance.SetLaocalizeFont (m_N_HonorShopTimer_Text .gameObject);
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_HONOR_SHOP );
			break;
			
		case SCROLL_TYPE.MENU_SOILDER:
			m_N_In_Solider_Bar.gameObject.SetActive( true );
			
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
			
			// Passing true includes inactive children, so Hero_Select is turned on even if it was
			// hidden, and Unit_Select is turned off.
			Transform [] m_N_Solider_Circle = m_N_In_Solider_Bar.GetComponentsInChildren<Transform>( true );
			foreach( Transform obj in m_N_Solider_Circle )
			{	
				if( obj.name == "Hero_Select" )
				{
					obj.gameObject.SetActive( true );
				}
				
				if( obj.name == "Unit_Select" )	
				{
					obj.gameObject.SetActive( false );
				}
			}			
			break;
			
		// Power-up build falls through to build, and both open the same building bar and state.
		case SCROLL_TYPE.MENU_POWER_UP_BUILD :
		case SCROLL_TYPE.MENU_BUILD:
			m_N_In_Building_Bar.gameObject.SetActive( true );
			
			//Game
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT );
			
			ModuleManager.instance.CallC2SMopubShowSize();
			
		break;
		
		default:
		break;
		}
	}
	
	public void Set_Close_In_Menu_Bar()
	{
		m_N_In_Main_Frame.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// The previous temporary timer object is destroyed before a new limit timer is started from
	/// SaleToDate and bound to the honor shop timer label.
	/// </summary>
	public void Set_HonorShopTimer( int SaleToDate )
	{	
		TimerManager.instance.DestroyTempTimerObj();
		
		TimerManager.instance.InitLimitTimer( SaleToDate );
		TimerManager.instance.SetTimerDisplayObj( m_N_HonorShopTimer_Text.gameObject );
	}
	
	/// <summary>
	/// All seven bottom strips are hidden first, then at most one strip (two for the honor shop) is
	/// enabled for the type. Story types and any type without a case keep every strip hidden.
	/// </summary>
	public void Menu_Bar_Option_Setting( int Type )
	{
		m_N_In_Bottom_Normal_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Item_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Unit_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Skill_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Honor_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Battle_Menu.gameObject.SetActive( false );
		m_N_In_Bottom_Hornor_Rank_Menu.gameObject.SetActive( false );	
		
		switch( (SCROLL_TYPE)Type )
		{
		case SCROLL_TYPE.MENU_BATTLE:
			
			m_N_In_Bottom_Battle_Menu.gameObject.SetActive( true );
			
			// The battle strip has just been activated, so its active labels are collected and
			// filled from the user info and arena info.
			Transform [] m_N_Temp_Battle = m_N_In_Bottom_Battle_Menu.GetComponentsInChildren<Transform>();
			foreach( Transform obj in m_N_Temp_Battle )
			{
				if( obj.name == "_Text_(level)" )
				{
					// The label named _Text_(level) is given a literal "@", while
					// Battle_Text_(level) below gets the numeric level.
					obj.GetComponent< UILabel >().text = "@";
				}
				
				if( obj.name == "Battle_Text_(name)" )
				{
					obj.GetComponent< UILabel >().text = UserManager.instance.UserInfoValue.szNickname;
				}
				
				if( obj.name == "Battle_Text_(level)" )
				{
					obj.GetComponent< UILabel >().text = UserManager.instance.UserInfoValue.iUserLevel.ToString();
				}
				
				if( obj.name == "Battle_Text_(Mana)" )
				{
					obj.GetComponent< UILabel >().text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();
				}
				
				if( obj.name == "_Text_(Att)_data" )
				{
					obj.GetComponent< UILabel >().text = RankingManager.instance.GetArenaInfo().iUserAttack.ToString();
				}
				
				if( obj.name == "_Text_(HP)_data" )
				{
					obj.GetComponent< UILabel >().text = RankingManager.instance.GetArenaInfo().iUserHP.ToString();
				}
				
				if( obj.name == "_Text_(RP)_data" )
				{
					// RP is read for the arena id currently being viewed, not a fixed arena.
					obj.GetComponent< UILabel >().text = RankingManager.instance.GetArenaRP(RankingManager.instance.GetViewArenaID()).ToString();
				}
				
				if( obj.name == "_Text_(TROPHY)_data" )
				{
					obj.GetComponent< UILabel >().text = UserManager.instance.UserInfoValue.iTrophy.ToString();
				}
				
				if( obj.name == "User" )
				{
					ImageStreamManager.instance.ChangeTexture( obj.gameObject , UserManager.instance.GetAvataImage() );
				}
			}
		break;
		
		case SCROLL_TYPE.MENU_COIN:
			m_N_In_Bottom_Normal_Menu.gameObject.SetActive( true );
		break;
		
		case SCROLL_TYPE.MENU_ITEM:
			m_N_In_Bottom_Item_Menu.gameObject.SetActive( true );
		break;
		
		case SCROLL_TYPE.MENU_SOILDER:
			m_N_In_Bottom_Unit_Menu.gameObject.SetActive( true );
		break;
			
		case SCROLL_TYPE.MENU_POWER_UP_BUILD:
		case SCROLL_TYPE.MENU_BUILD:
			m_N_In_Bottom_Normal_Menu.gameObject.SetActive( true );
		break;
			
		case SCROLL_TYPE.MENU_SKILL:
			
			m_N_In_Bottom_Skill_Menu.gameObject.SetActive( true );
			
			// The skill strip shows the skill_tree child and hides sprit; because only active
			// children are collected, an inactive skill_tree is never found here.
			Transform [] m_N_Temp_Skill = m_N_In_Bottom_Skill_Menu.GetComponentsInChildren<Transform>();
			foreach( Transform obj in m_N_Temp_Skill )
			{	
				if( obj.name == "skill_tree" )
				{
					obj.gameObject.SetActive( true );
				}
				
				if( obj.name == "sprit" )	
				{
					obj.gameObject.SetActive( false );
				}
				
				if( obj.name == "_text_point_reset" )
				{
					LocalizeManager.instance.SetLocalTextKey( obj.gameObject, String_Define.T_String.TB_SKILL_RESET_MENU );
				}
			}
		break;
		
		case SCROLL_TYPE.MENU_HONOR_SHOP:
			
			// The honor shop shows both its menu strip and its rank strip. Only the menu strip's
			// labels are localized, and the rank strip is filled by the scroll manager call below.
			m_N_In_Bottom_Honor_Menu.gameObject.SetActive( true );
			m_N_In_Bottom_Hornor_Rank_Menu.gameObject.SetActive( true );
			
			Transform [] m_N_Temp_Honor = m_N_In_Bottom_Honor_Menu.GetComponentsInChildren<Transform>();
			foreach( Transform obj in m_N_Temp_Honor )
			{
				if( obj.name == "_Text_(grade)" )
				{
					LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_USER_BATTLE_CLASS );
				}
				
				if( obj.name == "_Text_(WinPoint)" )
				{
					LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_ARENAPOINT );
				}
				
				if( obj.name == "_Text_(Rank)" )
				{
					LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_WORLD_RANK );
				}
				
				if( obj.name == "_Text_(point)" )
				{
					LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_HONOR_POINT );
				}
			}
			
			//-- Rank Button
			Total_Scroll_Manager.instance.CreateHonorMenuBotRankScroll();
			
			m_N_Menu_Arena_Name_Text.text = UserManager.instance.UserInfoValue.szNickname;
			m_N_Menu_Arena_Trophy_Text.text = UserManager.instance.UserInfoValue.iTrophy.ToString();
			
			ImageStreamManager.instance.ChangeTexture( m_N_Menu_Arena_UserImage.gameObject , UserManager.instance.GetAvataImage() );
			
		break;
			
		case SCROLL_TYPE.MENU_ARENA:	
			
			// The arena reuses the battle bottom strip but relabels it by battle tab: the arena
			// battle tab shows class, arena point, world rank and honor point keys, and any other
			// tab shows attack, HP, win/lose count and the birthstone name.
			m_N_In_Bottom_Battle_Menu.gameObject.SetActive( true );
			
			Transform [] m_N_Temp_Battle_Arena = m_N_In_Bottom_Battle_Menu.GetComponentsInChildren<Transform>();
			foreach( Transform obj in m_N_Temp_Battle_Arena )
			{
				// The tab is checked again for each child, and both branches look at the same four
				// label names.
				if( BattleManager.instance.GetBattleTab() == BattleManager.BATTLE_TAB.ARNEA_BATTLE )
				{
					if( obj.name == "_Text_(grade)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject, String_Define.T_String.TB_USER_BATTLE_CLASS );
					}
					
					if( obj.name == "_Text_(WinPoint)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject, String_Define.T_String.TB_ARENAPOINT );
					}
					
					if( obj.name == "_Text_(Rank)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_WORLD_RANK );
					}
					
					if( obj.name == "_Text_(point)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_HONOR_POINT );
					}
				}
				else
				{
					if( obj.name == "_Text_(grade)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_ARMY_ATTACK );
					}
					
					if( obj.name == "_Text_(WinPoint)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject , String_Define.T_String.TB_ITEM_OPTION_HP );
					}
					
					if( obj.name == "_Text_(Rank)" )
					{
						LocalizeManager.instance.SetLocalTextKey( obj.gameObject, String_Define.T_String.TB_BATTLE_WIN_LOSE_COUNT );
					}
					
					if( obj.name == "_Text_(point)" )
					{
						// The birthstone map is scanned by index from 0 to Count - 1. Each row
						// whose month equals the user's birthstone month writes its name, so if
						// two rows match, the last one wins.
						for( int i = 0 ; i < TableManager.instance.GetBirthStoneTableMap().Count; i++ )
						{
							BirthStoneTable tTalbe = TableManager.instance.GetBirthStoneTableMap()[i];
							
							if( tTalbe.iMonth == UserManager.instance.GetUserBattleInfo().iBirthStoneMonth )
							{
								obj.GetComponent< UILabel >().text = tTalbe.szName;
								LocalizeManager.instance.SetLaocalizeFont( obj.gameObject );
							}
						}
					}
					
					if( obj.name == "jewel" )
					{
						
						// The jewel icon prefab is loaded from Resources and a new instance is
						// placed under the jewel child each time this case runs for a non-arena
						// tab.
						GameObject temp = Resources.Load( "Prefab/UI/" + "Icon_jewel") as GameObject;	
						GameObject tempCard = Instantiate(temp , new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
						tempCard.transform.parent = obj.transform;
						// After reparenting, the prefab's own local position, rotation and scale
						// are copied so the icon sits as authored inside the jewel slot.
						tempCard.transform.localPosition = temp.transform.localPosition;
						tempCard.transform.localRotation = temp.transform.localRotation;
						tempCard.transform.localScale = temp.transform.localScale;
			
						// For each month from 1 to 12, the child named jewel_ plus the two-digit
						// month (for example i = 2 gives jewel_03) is hidden unless it is the
						// user's month. With month 3, jewel_03 stays and the other eleven are
						// hidden.
						for( int i = 0 ; i < 12; i++ )
						{
							Transform [] temps = tempCard.GetComponentsInChildren<Transform>();
							foreach( Transform obj2 in temps )
							{
								if( obj2.name == "jewel_" + (i+1).ToString("d2") && (i+1) != UserManager.instance.GetUserBattleInfo().iBirthStoneMonth )
								{
									obj2.gameObject.SetActive( false );
								}
							}
						}
						
						// The finished icon instance is handed to Ui_Link as the popup card.
						Ui_Link.instance.Set_Popup_Card( tempCard );
					}
				}
				
			}
		break;
		}
	}
	
	/// <summary>
	/// The body is empty, so calling this changes nothing.
	/// </summary>
	public void Set_Open_UpgradeCenter()
	{
	}
	
	public void Set_Open_GaCha_Menu_Bar()
	{
		// The gacha frame is toggled on its own, without touching the in-menu or out-menu frames.
		m_N_GaCha_Frame.gameObject.SetActive( true );
	}
	
	public void Set_Close_GaCha_Menu_Bar()
	{
		m_N_GaCha_Frame.gameObject.SetActive( false );
	}
}
