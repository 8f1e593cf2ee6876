/*
 * On click, checks whether the player may start the selected battle and, if so, sends that battle
 * type's start packet. It first refreshes the item and unit capacity checks. If either limit is
 * reached, it tears down the card views, returns to a screen that suits the battle type and shows
 * a limit popup; no battle starts. Otherwise it builds the allied unit list and checks mana or an
 * arena coupon, then the required ally and hero equipment, returning after a popup at the first
 * failure. SetStoryStageNumber, SetArenaNumber and SetEnemyUserInfo supply the stage, arena and
 * enemy values that choose the table rows and the packet target, so they are set before the click.
 */
using UnityEngine;

public class BattleItemClick : MonoBehaviour {

	private void OnClick()
	{
		SysComManager.instance.ViewDelayFrame("BattleItemClick");
			
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Boost_Item_Manager.instance.BattleBoostCheck();
		
		// Both capacity calls run before CheckItemMax and CheckUnitMax are read below, and those
		// two checks decide whether this click can start a battle at all.
		ModuleManager.instance.InitItemMaxCheck();
		ModuleManager.instance.ItemUnitMaxCheck(null);
		
		// When either limit is reached, this branch only rebuilds a screen and opens a popup. In
		// every sub-branch the item limit popup wins over the unit limit popup because of the
		// if/else-if order.
		if( ModuleManager.instance.CheckItemMax()  || ModuleManager.instance.CheckUnitMax() )
		{	
			AndroidBackBtnManager.instance.SetBtnIdxInit();
			
			// Stage, stage event and hero battle return to the world-view scroll of their own
			// mode. PVP and arena go to the normal main screen, and every other type goes to the
			// last branch.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				||	 BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
			{

				// The old cards are destroyed and the game state is set to
				// VIEW_STORYMAP_SCROLL_MODE before the mode's scroll is created below.
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
		
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
		
				if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
				{
				// The story stage scroll is rebuilt at the node number that StoryMapManager
				// currently reports.
				Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), true, true);
				}/// 스토리 모드 스테이지 월드뷰
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
				{
				Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
				}///이벤트 모드 스테이지 월드뷰
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
				Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll(); 
				}///영웅시련 모드 스테이지 월드뷰
		
				// Shows the scenario scroll background and its back button over the newly created
				// scroll.
				Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
				Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
		
				StoryMapManager.instance.SetGameTip(true);
				
				/// 스토리 stage 진입시에 아이템 팝업이 아니라 유닛을 체크해야 할 경우
				if( ModuleManager.instance.CheckItemMax() )
				{
					// This branch uses the BATTLE_LIMIT_ITEM_SLOT and BATTLE_LIMIT_UNIT_SLOT popup
					// styles, while the other two branches use ITEM_LIMIT_SLOT and
					// UNIT_LIMIT_SLOT.
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT, 0);
				}
				else if( ModuleManager.instance.CheckUnitMax() )
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, 0);
				}
			}
			else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
	                BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
	                {
	                    // For PVP and arena, the scroll cards and the popup card are removed, the
	                    // BGM_INFANTASY track starts, and both main frames are hidden.
	                    Total_Scroll_Manager.instance.Destroy_Card();
		            	Ui_Link.instance.Destroy_Popup_Card();
						
		
		            	Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                        Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
						Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
						// The state is NORMAL while the bars are reset and the left menu is
						// hidden. It ends as NORMAL_POPUP just before the limit popup opens.
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		
						Game_Ui_Controller.instance.MainBar_Down_Button();
						Game_Ui_Controller.instance.TopBar_Up_Button(); 
						Game_Ui_Controller.instance.LMainBar_Hide(); ///PVP시에는 좌측메뉴 비활성화
		
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					
						if( ModuleManager.instance.CheckItemMax() )
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
						}
						else if( ModuleManager.instance.CheckUnitMax() )
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
						}
					}
					else
					{
						// Unlike the PVP/arena branch, this branch also clears the unit setting
						// equip images. It does not change the BGM or the in-main frame.
						Total_Scroll_Manager.instance.Destroy_Card();
		
						Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
		
						Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		
						Game_Ui_Controller.instance.MainBar_Down_Button();
						Game_Ui_Controller.instance.TopBar_Up_Button();  
						Game_Ui_Controller.instance.LMainBar_Hide(); ///PVP시에는 좌측메뉴 비활성화
		
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
						
						if( ModuleManager.instance.CheckItemMax() )
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
						}
						else if( ModuleManager.instance.CheckUnitMax() )
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
						}
					}
		}
		else
		{
			// The battle start flag and the back button index are set before any of the checks
			// below run.
			AndroidBackBtnManager.instance.SetBattleStartFlag(true);
			AndroidBackBtnManager.instance.SetBtnIdxInit();
			
			SearchQuestPacket.instance.RefreshMode(false);
			
			// The empty dictionary is replaced at once by one of the two list-building calls.
			System.Collections.Generic.Dictionary<int, ArmyManager.AlliesUnitDto> UnitList = new System.Collections.Generic.Dictionary<int, ArmyManager.AlliesUnitDto>();
		
			// Arena and hero battle build their allies from the arena list. Every other type uses
			// the standard allies list.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				UnitList = ArmyManager.instance.UnitEquip_Arena_Allies_List_Setting();
			else
				UnitList = ArmyManager.instance.UnitEquip_Allies_List_Setting();

			
			// With no allied units, the BATTLE_UNIT_NO_SETTING popup opens and nothing is sent.
			// Otherwise the unit list is reported together with the battle type and the stage and
			// arena numbers.
			if(UnitList.Count == 0)
			{
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_UNIT_NO_SETTING, 0);
				return;
			}
			else
			{
				KontagentManager.instance.KontagentBattleUnitAnalize(
					UnitList, BattleManager.instance.BattleTypeValue, 
					m_iStageNumber, m_iArenaNumber);
			}
			
			/// 전투 진입시 마나가 부족할 경우
			int Mana = Game_Ui_Controller.instance.GetMana();
			// The coupon count is only used in the arena check below.
			int free_coupon = RankingManager.instance.GetViewArenaCoupon();
			
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
			{
				ArenaTable ArenaInfo = TableManager.instance.GetArenaTableOnStaticID(m_iArenaNumber);
				// An arena battle is blocked only when the cost exceeds mana and no coupon is
				// held. For example, with cost 10 and mana 4, zero coupons open ENERGY_SHORTAGE,
				// while one coupon passes and is logged as FreeCoupon with amount -1. With cost
				// 10, mana 12 and no coupon, the event is logged as Mana with amount -10.
				if( ArenaInfo.iManaCost > Mana && free_coupon < 1 )
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
					return;
				}
				else
				{
					// When a coupon is held, the coupon event is logged even if mana alone would
					// cover the cost.
					if( free_coupon > 0 )
					{
						KontagentManager.instance.CallC2SKontagentEvent(
							KontagentManager.ST1INDEX.Mana_Sink, 
							KontagentManager.ST2INDEX.Battle, 
							KontagentManager.instance.KontagentGetBattleType
							(BattleManager.instance.BattleTypeValue, ArenaInfo.iID, 0), 
							KontagentManager.instance.GetN(KontagentManager.N_INDEX.FreeCoupon), 
							-1 );
					}
					else
					{
						KontagentManager.instance.CallC2SKontagentEvent(
							KontagentManager.ST1INDEX.Mana_Sink, 
							KontagentManager.ST2INDEX.Battle, 
							KontagentManager.instance.KontagentGetBattleType
							(BattleManager.instance.BattleTypeValue, ArenaInfo.iID, 0), 
							KontagentManager.instance.GetN(KontagentManager.N_INDEX.Mana), 
							(ArenaInfo.iManaCost * -1));
					}
				}
			}
			// A story stage has no coupon path, so any cost above the current mana stops here.
			// Otherwise the mana sink is logged with a label built from the stage id, "_" and the
			// Mana tag, and the negated cost.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE )
			{
				StoryStageTable StageInfo =
						TableManager.instance.GetStoryStageTableOnStaticId(m_iStageNumber);
				if( StageInfo.iManaCost > Mana ) 
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
					return;
				}
				else
				{
					KontagentManager.instance.CallC2SKontagentEvent(
						KontagentManager.ST1INDEX.Mana_Sink, 
						KontagentManager.ST2INDEX.Battle, 
						KontagentManager.instance.KontagentGetBattleType
						(BattleManager.instance.BattleTypeValue, 0, 0), 
						(StageInfo.iID).ToString()+"_" + 
						KontagentManager.instance.GetN(KontagentManager.N_INDEX.Mana), 
						(StageInfo.iManaCost*-1));
				}
			}
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
			{
				// Hero battle and stage event both read their mana cost from the stage event entry
				// for m_iStageNumber, not from the story stage table.
				StoryManager.StageEventDto stageEventInfo =
						StoryManager.instance.GetStageEventOnStaticId(m_iStageNumber);
				if( stageEventInfo.iManaCost > Mana ) 
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
					return;
				}
				else
				{
					KontagentManager.instance.CallC2SKontagentEvent(
						KontagentManager.ST1INDEX.Mana_Sink, 
						KontagentManager.ST2INDEX.Battle, 
						KontagentManager.instance.KontagentGetBattleType
						(BattleManager.instance.BattleTypeValue, 0, 0), 
						(stageEventInfo.iStaticStageEventId).ToString()+"_" + 
						KontagentManager.instance.GetN(KontagentManager.N_INDEX.Mana), 
						(stageEventInfo.iManaCost*-1));
				}
			}
			
			/// 동료 소환을 안했을 경우
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
					{
						// For PVP, stage, friend and stage event, a zero iStaticUnitId in the
						// alliance equip info means no ally is equipped, and the battle does not
						// start.
						if(Total_Scroll_Manager.instance.GetAllianceEquipInfo().UnitInfo.iStaticUnitId == 0)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, 0);
							return;
						}
					}
			
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				// Arena and hero battle first need an arena ally. Then the hero count is checked
				// against iWarType: type 1 needs at least 1 second hero, type 2 needs 3, and type
				// 3 needs 3 units in GetUnitEquipList. Any other war type has no count check. For
				// example, war type 2 with 2 second heroes opens BATTLE_NO_EQUIP_HERO.
				if(Total_Scroll_Manager.instance.GetArenaUnitEquipList().UnitInfo.iStaticUnitId == 0)
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE, 0);
					return;
				}
				else
				{
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						ArenaTable ArenaInfo = TableManager.instance.GetArenaTableOnStaticID(m_iArenaNumber);
					
					if(ArenaInfo.iWarType == 1)
					{
						if(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 1)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
							return;
						}
					}
					else if(ArenaInfo.iWarType == 2)
					{					
						if(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 3)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
							return;
						}
					}
					else if(ArenaInfo.iWarType == 3)
					{
						if(Total_Scroll_Manager.instance.GetUnitEquipList().Count < 3)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
							return;
						}
					}
					}
					else	/// BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE
						if(Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList().Count < 3)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_NO_EQUIP_HERO, 0);
							return;
						}
				}
			}
			
			// Each battle type records its restart info, then sends its own start packet. Stage
			// and event types pass m_iStageNumber with FIRST_PLAY.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE )
			{
				BattleManager.instance.SetReStartBattleInfo(BattleManager.instance.BattleTypeValue, m_iStageNumber);
				BattleManager.instance.CheckStoryOnBattle(m_iStageNumber);
				BattleStartPacket.instance.ForScenarioBattleStartPacketSendMessage(m_iStageNumber, ArmyManager.instance.GetEquipList(), UnitList, BattleManager.PVE_TYPE.FIRST_PLAY);
			}
			else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
			{
				BattleManager.instance.SetReStartBattleInfo(BattleManager.instance.BattleTypeValue, m_iStageNumber);
				BattleManager.instance.CheckEventStageOnBattle(m_iStageNumber);
				BattleStartPacket.instance.ForStageEventBattleStartPacketSendMessage(m_iStageNumber, ArmyManager.instance.GetEquipList(), UnitList, BattleManager.PVE_TYPE.FIRST_PLAY);
			}/// EVENT BATTLE
			else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
			{
				BattleManager.instance.SetReStartBattleInfo
					(BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA, m_iArenaNumber);
				BattleStartPacket.instance.ForArenaBattleStartPacketSendMessage
					(m_iArenaNumber, UnitList, ArmyManager.instance.GetEquipList());
				
				// The arena id is stored on BattleManager after the arena start packet has been
				// sent.
				BattleManager.instance.ArenaIdValue = m_iArenaNumber;
			}/// ARENA BATTLE
			else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP )
			{
				BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP, 0);
				// An inflow type of 1 passes true to the ground battle packet, and any other value
				// passes false.
				if( m_stEnemyUserInfo.iInflowType == 1 )
				{
					BattleStartPacket.instance.ForGroundBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, UnitList, true, ArmyManager.instance.GetEquipList());
				}
				else
				{
					BattleStartPacket.instance.ForGroundBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, UnitList, false, ArmyManager.instance.GetEquipList());
				}
			}/// PVP BATTLE
			else if( m_stEnemyUserInfo.iEnemyUserId != 0 )
			{
				// Any remaining type with a nonzero enemy user id is started as a friend battle.
				// If that id is 0, no start packet is sent.
				BattleManager.instance.SetReStartBattleInfo(BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND, 0);
				BattleStartPacket.instance.ForFriendBattleStartPacketSendMessage(m_stEnemyUserInfo.iEnemyUserId, ArmyManager.instance.GetEquipList(), UnitList);
			}/// FRIEND BATTLE
		
			if( BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
			{
				// Runs for every non-arena type, including a friend case where no packet was sent.
				// It passes the adventurer list and the current friend count.
				BattleManager.instance.SetAdventureList(ArmyManager.instance.GetAdventurerList(), FriendManager.instance.GetFriendList().Count);
			}
		}
	}

	#region DelegateMethod
	
	public void SetArenaNumber( int Number )
	{
		// Read by both arena table lookups and by the arena start packet and restart info.
		m_iArenaNumber = Number;
	}
	#endregion
	
	public void SetArenaSetting( bool bDumy, int iUserID )
	{
	}
	
	public void SetStoryStageNumber( int StageNumber )
	{
		// Read by the story stage and stage event lookups, the analytics report and the stage and
		// event start packets.
		m_iStageNumber = StageNumber;
	}

	public void SetEnemyUserInfo( ArmyManager.EnemyDto stEnemyUserInfo )
	{
		// Supplies the enemy user id for PVP and friend packets and the inflow type that sets the
		// PVP packet's flag.
		m_stEnemyUserInfo = stEnemyUserInfo;
	}
		private int m_iStageNumber;
		private int m_iArenaNumber;
		/// <summary>
		/// Created up front so that m_stEnemyUserInfo is never null when OnClick reads it before
		/// SetEnemyUserInfo has been called.
		/// </summary>
		private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();
	
					
}
