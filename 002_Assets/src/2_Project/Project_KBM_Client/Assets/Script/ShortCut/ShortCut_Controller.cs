/*
 * Turns a player's level-up into an optional jump to a game feature. ShowShortCutLevelUp reads the
 * user level table. When that level's row is released during the LEVEL_UP state, it stores the
 * row's shortcut type in m_ShortCutTypeFlag and fills the level-up popup with the tip text and
 * icon. CallShortCutLevelUp later closes the popup and returns to the NORMAL state, then
 * GoToShortCutType opens the screen, shop tab or build tab that the stored type selects and resets
 * the type to NONE. SetLevelUpPopup must run before either call, since both reach the popup only
 * through m_ObjLevelUpPopup.
 */
using UnityEngine;

public class ShortCut_Controller : MonoBehaviour 
{
	/// <summary>
	/// Cached singleton reference, filled lazily by the instance getter and cleared on quit.
	/// </summary>
	private static ShortCut_Controller s_Instance = null;
	
	/// <summary>
	/// Returns the cached component, else the first one found in the loaded scenes, else a fresh
	/// component on a new GameObject named ShortCut_Controller, so the getter creates the
	/// controller itself when none exists.
	/// </summary>
	public static ShortCut_Controller instance 
	{
        get 
        {
            if( s_Instance == null ) 
            {
                s_Instance = FindObjectOfType( typeof(ShortCut_Controller) ) as ShortCut_Controller;
                if( s_Instance == null ) 
                {
                    GameObject go = new GameObject("ShortCut_Controller");
                    s_Instance = go.AddComponent( typeof(ShortCut_Controller) ) as ShortCut_Controller;
                }
            }

            return s_Instance;
        }
    }
	
    /// <summary>
    /// Drops the cached reference so the getter's lookup runs again on any later access.
    /// </summary>
    void OnApplicationQuit() 
    {
        s_Instance = null;
    }
	
	/// <summary>
	/// Keeps the controller across scene loads, so the singleton found or created by the getter
	/// stays valid.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Values match the iShortCutType column of the user level table, which ShowShortCutLevelUp
	/// casts directly, and MAX follows as 27. NONE, MAX, COLLECTION and any unlisted number make
	/// the shortcut do nothing beyond the final reset.
	/// </summary>
	public enum SHORTCUTTYPE
	{
	    NONE =0,
		MAGICCASTLE = 1,
		BUILDHUMAN = 2,
		BUILDFUCTION = 3,
		ARENA = 4,
		WORLD = 5,
		SOCIAL = 6,
		COLLECTION = 7,
		GACHA = 8,
		SHOPGEM = 9,
		BUILDEXPAND = 10,
		HONORSHOP = 11,
		RANKING = 12,
		REDESIGN = 13,
		ARMYHERO = 14,
		ARMYSOILDER = 15,
		ITEMALL = 16,
		MAIL = 17,
		EVENT = 18,
		BUILDBUSINESS = 19,
		BUILDARMY = 20,
		BUILDDECO = 21,
		SHOPSPECAIL = 22,
		SHOPGOLD = 23,
		SHOPMANA = 24,
		SHOPBOOST = 25,		
		UPGRADECENTER = 26,
		MAX
	}
	
	
	/// <summary>
	/// Set by ShowShortCutLevelUp, read by GetShortCutStr and GoToShortCutType, and reset to NONE
	/// after each dispatch.
	/// </summary>
	private SHORTCUTTYPE m_ShortCutTypeFlag;
	/// <summary>
	/// Popup object supplied by SetLevelUpPopup; it must carry a PopLevelUpInfo component.
	/// </summary>
	private GameObject m_ObjLevelUpPopup;
	
	/// <summary>
	/// Builds the tip text for row UserLevel, which must be a valid index into the user level list.
	/// Only BUILDHUMAN treats szTip as a format string and puts iPopupMax into its {0} slot, so a
	/// tip "Max {0}" with iPopupMax 20 gives "Max 20". Every other type returns szTip unchanged,
	/// braces included.
	/// </summary>
	private string GetShortCutStr(int	UserLevel)
	{
		string szTempstring = string.Empty;
		
		switch(m_ShortCutTypeFlag)
		{
			case SHORTCUTTYPE.BUILDHUMAN:
			szTempstring = string.Format(TableManager.instance.GetUserLevelTableList()[UserLevel].szTip, TableManager.instance.GetUserLevelTableList()[UserLevel].iPopupMax);
			break;
			default:
			szTempstring = TableManager.instance.GetUserLevelTableList()[UserLevel].szTip;
			break;
		}
		
		return szTempstring;
	}
	
	/// <summary>
	/// Takes the row index for the reached level. The shortcut type is stored only when the row's
	/// iRelease is 1 and the game is in LEVEL_UP. Otherwise the new-content section is hidden and
	/// m_ShortCutTypeFlag keeps whatever it held before.
	/// </summary>
	public void ShowShortCutLevelUp(int	UserLevel)
	{
		if((TableManager.instance.GetUserLevelTableList()[UserLevel].iRelease == 1) && (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.LEVEL_UP))
		{
			m_ShortCutTypeFlag = (SHORTCUTTYPE)TableManager.instance.GetUserLevelTableList()[UserLevel].iShortCutType;
			// The three ModuleManager checks receive UserLevel+1 and short-circuit, so once one
			// returns true the rest are skipped. The shortcut button shows only when all three
			// return false; in the else branch the same text and icon appear without it.
			if(!ModuleManager.instance.CallC2SGuestHubLoginPopup(UserLevel+1) && !ModuleManager.instance.CallDRATADEXEventPopupCallCheck(UserLevel+1) && !ModuleManager.instance.CallDRATADEXReviewPopupCheck())
			{
				m_ObjLevelUpPopup.GetComponent<PopLevelUpInfo>().ShowNewContents(GetShortCutStr(UserLevel),TableManager.instance.GetUserLevelTableList()[UserLevel].szNoticeIconFile, true);
			}
			else
			{
				m_ObjLevelUpPopup.GetComponent<PopLevelUpInfo>().ShowNewContents(GetShortCutStr(UserLevel),TableManager.instance.GetUserLevelTableList()[UserLevel].szNoticeIconFile, false);
			}
		}
		else
		{
			m_ObjLevelUpPopup.GetComponent<PopLevelUpInfo>().HideNewContents();
		}
	}
	
	public void SetLevelUpPopup( GameObject _Obj)
	{
		m_ObjLevelUpPopup = _Obj;
	}
	
	public void InitShorCutType()
	{
		m_ShortCutTypeFlag = SHORTCUTTYPE.NONE;
	}
	
	
	public void CallShortCutLevelUp()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		Ui_Link.instance.Destroy_Card();		
		m_ObjLevelUpPopup.gameObject.SetActiveRecursively(false);
			
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		
		// NORMAL is set before dispatching because GoToShortCutCashShop touches the menu bar only
		// when the state is NORMAL.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		
		GoToShortCutType();
	}
	
	/// <summary>
	/// Dispatches on the stored type; each case drives the UI, game state and server requests for
	/// its feature, and every path ends by resetting the type.
	/// </summary>
	private void GoToShortCutType()
	{
		switch(m_ShortCutTypeFlag)
		{
			case SHORTCUTTYPE.ARENA:
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				
				// Arena needs level 10 or above. Below that, a PVP_LOW_LEVEL notice is shown in
				// the NORMAL_POPUP state and no battle request is sent; otherwise the battle type
				// and the VIEW_BATTLE_ARENA state are set before the request goes out.
				if(Game_Ui_Controller.instance.GetLevel() >= 10)
				{
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					
					Game_Ui_Controller.instance.Set_Arena_Init();
					
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
				
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
						  
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0,false);
				}
				else
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);							
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.PVP_LOW_LEVEL, 0);
				}
				break;
			
			// Hero and soldier shortcuts share their opening steps: the state is SUB_MENU while
			// menu bar 7 opens and becomes VIEW_ARMY_INVENTORY afterward.
			case SHORTCUTTYPE.ARMYHERO:
				Game_Ui_Controller.instance.SetPushMenuBar(true);
		
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
				
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(7);
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
			
				// The make-soldier-mode flag is set before the armies request is sent.
				ArmiesInfoPacket.instance.SetMakeSoldierModeFlag(true,6);
				ArmiesInfoPacket.instance.ArmiesInfoPacketSendMessage();
				
				Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
				break;
			
			case SHORTCUTTYPE.ARMYSOILDER:
				Game_Ui_Controller.instance.SetPushMenuBar(true);
		
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
				
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(7);
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
			
				ArmiesInfoPacket.instance.ArmiesInfoPacketSendMessage();
				// The soldier view rebuilds its scrolls locally: old cards are removed, the equip
				// list is refilled from ArmyManager, and unit tab 7 is selected with no second
				// tab.
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				
				Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
			
				Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB);
				Game_Ui_Controller.instance.Set_Second_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.NONE_0_TAB);
				
				Game_Ui_Controller.instance.Reset_Unit_Scroll();
				Total_Scroll_Manager.instance.Create_Inven_Unit_Scroll_Frame(7);
				
				Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB);
				break;
			
			// All six build types go through GoToShortCutBuild and differ only in the BUILD_TAB
			// passed.
			case SHORTCUTTYPE.BUILDARMY:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.ARMY_BUILDING);
				break;
			case SHORTCUTTYPE.BUILDBUSINESS:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.BUSINESS_BUILDING);
				break;
			case SHORTCUTTYPE.BUILDDECO:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.DECORATION_BUILDING);
				break;
			case SHORTCUTTYPE.BUILDEXPAND:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.MAP_EXPANSION_BUILDING);
				break;
			case SHORTCUTTYPE.BUILDFUCTION:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.MAGIC_BUILDING);
				break;
			case SHORTCUTTYPE.BUILDHUMAN:
				GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING);
				break;
			
			// COLLECTION has a case but no action, so only the type reset after the switch runs.
			case SHORTCUTTYPE.COLLECTION:
				break;
			
			case SHORTCUTTYPE.EVENT:
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_MECURY);

				ModuleManager.instance.CallDRATADEXMercuryForcedShowForEvent();
				
				break;
			
			case SHORTCUTTYPE.GACHA:
				Game_Ui_Controller.instance.LMainBar_View();
						
				Game_Ui_Controller.instance.MainBar_Up_Button();
				
				// Both max checks run before CheckItemMax and CheckUnitMax are read. A full item
				// slot takes priority over a full unit slot, and each shows its own limit popup in
				// NORMAL_POPUP; the gacha request is sent only when neither is full.
				ModuleManager.instance.InitItemMaxCheck();
				ModuleManager.instance.ItemUnitMaxCheck(null);
				
				if(ModuleManager.instance.CheckItemMax() || ModuleManager.instance.CheckUnitMax())
				{
					if(ModuleManager.instance.CheckItemMax())
					{
						Game_Ui_Controller.instance.MainBar_Down_Button();
										
						Game_Ui_Controller.instance.TopBar_Up_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
					
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
						Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
					}
					else if(ModuleManager.instance.CheckUnitMax())
					{
						Game_Ui_Controller.instance.MainBar_Down_Button();
										
						Game_Ui_Controller.instance.TopBar_Up_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
					
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
						Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
					}
				}
				else
				{
					ComeInGachaPacket.instance.ComeInGachaPacketSendMessage(ComeInGachaPacket.GACHPROCESS.GACHABUTTON);
				}
		
				break;
			
			case SHORTCUTTYPE.HONORSHOP:
				Game_Ui_Controller.instance.LMainBar_View();
						
				Game_Ui_Controller.instance.MainBar_Up_Button();
		
				SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
				break;
			
			case SHORTCUTTYPE.ITEMALL:
				Game_Ui_Controller.instance.SetPushMenuBar(true);
		
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
				
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(6);
			
				Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
				break;
			
			case SHORTCUTTYPE.MAGICCASTLE:
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				// Menu 11 opens only when the user info allows setting skills; otherwise a
				// low-level notice appears.
				if(UserManager.instance.UserInfoValue.isAbleToSetSkill == true)
				{					
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(11);	
				}
				else
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);							
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL, 0);
				}
				break;
			
			// Mail and social follow the same pattern: PUSH_MODE while the bars move away, then
			// the view state, then the list request.
			case SHORTCUTTYPE.MAIL:
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
						
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.MainBar_Down_Button();
		
				Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
			
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POST);
			
				MailListPacket.instance.MailListPacketSendMessage();
			
				break;
			
			case SHORTCUTTYPE.RANKING:
				Total_Scroll_Manager.instance.RankingPopup();
		
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.MainBar_Down_Button();
			
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_RANKING);
				break;
			
			case SHORTCUTTYPE.REDESIGN:
				
				// Every child under the move bar named Edit_Name gets its localized text key;
				// GetComponentsInChildren without arguments skips inactive children.
				Transform[] trans = Game_Ui_Controller.instance.m_N_MenuBar_Move_Bar.GetComponentsInChildren<Transform>();
				foreach(Transform tr in trans)
				{
	        		if(tr.name == "Edit_Name")
					{
	        			LocalizeManager.instance.SetLocalTextKey(tr.gameObject, String_Define.T_String.TB_MENU_MOVEBAR_EDIT_NAME);
					}
	    		}	
				
				
				// The state passes through SUB_MENU and PUSH_MODE and settles on MODIFY once move
				// mode is entered. Stage bars are removed and the main and left bars are hidden
				// before the move bar is shown.
				Game_Ui_Controller.instance.SetPushMenuBar(true);
					
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
										
			        
		        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
				
				Ui_Link.instance.m_Alpha_Frame.gameObject.SetActiveRecursively(false);
				
				ProgressManager.instance.Delete_Stage_Bar();
				ProgressManager.instance.Delete_MiniBar_Stage();				
				
				MoveManager.instance.EnterMoveMode();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.MODIFY);
					
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
					
				Game_Ui_Controller.instance.SetPushMenuBar(false);
		
				Game_Ui_Controller.instance.m_Main_Move_Bar.SetActive(false);
					
				Game_Ui_Controller.instance.SubBar_Down_Button();
				Game_Ui_Controller.instance.SubBar_Right_Down_Button();
				Game_Ui_Controller.instance.MoveBar_View_Button();
				
				break;
			case SHORTCUTTYPE.SHOPGEM:
				GoToShortCutCashShop(CashManager.CASH_TAB.GEM_PACK);
				break;
			case SHORTCUTTYPE.SHOPSPECAIL:
				GoToShortCutCashShop(CashManager.CASH_TAB.HOT_ITEM_PACK);
				break;
			case SHORTCUTTYPE.SHOPGOLD:
				GoToShortCutCashShop(CashManager.CASH_TAB.COIN_PACK);
				break;
			
			case SHORTCUTTYPE.SHOPMANA:
				GoToShortCutCashShop(CashManager.CASH_TAB.ENERGY_PACK);
				break;
			
				
			case SHORTCUTTYPE.SHOPBOOST:
				GoToShortCutCashShop(CashManager.CASH_TAB.BOOST_PACK);
				break;
			
			case SHORTCUTTYPE.SOCIAL:
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
						
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.MainBar_Down_Button();
			
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND);
			
				FriendListPacket.instance.FriendListPacketSendMessage(false);
				break;
			
			// Battle type STAGE and STORY_MODE are set, and VIEW_STORYMAP_MODE is in place before
			// EnterStoryMapMode and the stage event request run.
			case SHORTCUTTYPE.WORLD:
				
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.MainBar_Down_Button();
				
				Game_Ui_Controller.instance.m_N_In_Main_Frame.gameObject.SetActive(false);
																			
				Game_Ui_Controller.instance.Reset_Story_Scroll();
		
				BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
				
				StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
				
				StoryMapManager.instance.SetGameTip(true);
								
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
			
				StoryMapManager.instance.EnterStoryMapMode();
			
				StageEventPacket.instance.StageEventPacketSendMessage(false);
				break;
			
			case SHORTCUTTYPE.UPGRADECENTER:
				// Scans active objects under the world build root for cloned base buildings whose
				// table iBuildingType is 19. Each match sends its own strength request, so two
				// matches send two; with no match, the NO_MAKE_UC_BUILDING notice is shown
				// instead.
				bool m_bUpgrageCenter = false;
						
				GameObject Obj = BuildResourceManager.instance.m_objWorldBuild;
								
				Transform[] objs = Obj.GetComponentsInChildren<Transform>();
				
				foreach(Transform Child in objs)
				{
					if(Child.name == "BaseBuild(Clone)" && Child.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 19)
					{
						m_bUpgrageCenter = true;
						
						ComeInStrengthPacket.instance.ComeInStrengthPacketSendMessage(Child.gameObject);							
					}
				}
						
				if(m_bUpgrageCenter == false)
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UC_BUILDING, 0);	
				}
				break;
		}
		
		// With the type back at NONE, a second call without a new ShowShortCutLevelUp falls
		// through the switch and does nothing.
		InitShorCutType();
	}
	/// <summary>
	/// Opens the cash shop on the given tab. Guests with the hub switch ON take a path that always
	/// returns early: bars are hidden only in the NORMAL state, and unless CallDRATADEXMarketCheck
	/// returns true, the tab is saved in CashManager and the hub login popup opens in
	/// HUB_POPUP_CASH_MODE.
	/// </summary>
	private void GoToShortCutCashShop(CashManager.CASH_TAB CashType)
	{			
		Game_Ui_Controller.instance.LMainBar_View();
					
		Game_Ui_Controller.instance.MainBar_Up_Button();
		
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON && C2SHub2Manager.instance.IsGuest() == true)
		{
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)//  메뉴바 열려 있는 상태x일떄만
			{
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.SetPostBarView(false);
				Game_Ui_Controller.instance.SetBarView(false);
				Game_Ui_Controller.instance.MainBar_Down_Button();
			}
			
			if(ModuleManager.instance.CallDRATADEXMarketCheck(CashType, ModuleManager.LEBICALLINDEX.INGAMECASHCLICK) == false)
			{
				CashManager.instance.SetCashType(CashType);
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP,0);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE);	
			}
			return;
		}
		
		// Other players get the shop only from the NORMAL state: menu bar 5 opens in PUSH_MODE,
		// and the cash list for the tab is requested unless the market check returns true. In any
		// other state only the left and main bar calls above take effect.
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)//  메뉴바 열려 있는 상태x일떄만
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
				
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
									
			Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(5);
							
			Game_Ui_Controller.instance.TopBar_Up_Button();
			Game_Ui_Controller.instance.MainBar_Down_Button();
			
			if(ModuleManager.instance.CallDRATADEXMarketCheck(CashType, ModuleManager.LEBICALLINDEX.INGAMECASHCLICK) == false)
			{
				SearchCashPodPacket.instance.SearchCashPodSendMessage(CashType);
			}
		}
		
	}
	/// <summary>
	/// Opens build menu 8 in the SUB_MENU state and sorts the decoration building table before
	/// filling the scroll. MAP_EXPANSION_BUILDING gets its own scroll frame, while every other tab
	/// passes its enum value as the int frame index; the tab button is set last.
	/// </summary>
	private void GoToShortCutBuild(Game_Ui_Controller.BUILD_TAB BuildTab)
	{
		Game_Ui_Controller.instance.SetPushMenuBar(true);
		
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
		
		Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(8);
		
		Total_Scroll_Manager.instance.DecoBuildingTableSort();
	
		if( BuildTab == Game_Ui_Controller.BUILD_TAB.MAP_EXPANSION_BUILDING)
		{
			Total_Scroll_Manager.instance.Create_Map_Extend_Scroll_Frame();
		}
		else
		{
			Total_Scroll_Manager.instance.Create_Building_Scroll_Frame((int)BuildTab);
		}
					
		Game_Ui_Controller.instance.Set_Build_Button_Setting(BuildTab);
	}
}
