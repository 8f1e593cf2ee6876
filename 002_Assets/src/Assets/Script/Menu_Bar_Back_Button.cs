/*
 * Handles the menu bar's back button by reading the current GameStateManager state and leaving the
 * screen that state stands for. Some states first send pending data (equip list, info pack, items
 * info) or end the in-app flow. Each branch then either moves to a story map, lobby or friend
 * screen and returns, or falls through to a shared tail. The tail hides both main frames, restores
 * the town bars and sets NORMAL. For several states the BattleManager battle type decides whether
 * going back leads to the story map or to town.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class Menu_Bar_Back_Button : MonoBehaviour 
{
	public void OnClick()
	{
        // These three calls run for every state, including the branches that return early below.
        ModuleManager.instance.CallC2SMopubHiddenSize();
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		
		// Read once, so a branch that calls SetGameState does not change which later branch runs.
		GameStateManager.GAME_STATE _GAME_STATE = GameStateManager.instance.GetGameState();
		
		// Goods production select ends the in-app flow here, then also goes through the production
		// and inventory branch below.
		if( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT )
		{
			ModuleManager.instance.CallC2SInAppEnd();
		} // if
		
		// Army inventory sends info pack message 3 here. The branch below also sends its equip
		// list, but only when the battle type is not stage, stage-event or hero.
		if( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
		{
			InfoPackPacket.instance.InfoPackPacketSendMessage( 3 );
		}

        // All production and inventory views share this exit path.
        if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT )
        {
			// For stage, stage-event and hero battle types these views destroy their cards, hide
			// the in-main frame and go to story map mode. They return before the shared tail.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
            {
                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
                GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
                return;
            }
            else
            {
                // Army production only hides the panel and keeps its cards. The other views in
                // this group destroy their cards and equip images, and army inventory first sends
                // its equip list.
                if (_GAME_STATE == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Hide_Panel();
                }
                else
                {
                    if (_GAME_STATE == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
                    {
                        List<ArmyManager.EquipUnitSlotDto> Unlist = ArmyManager.instance.GetEquipList();
                        EquipUnitPacket.instance.EquipUnitPacketSendMessage(Unlist);
                    }//if		
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
                }

                // After the camera view call, control still falls through to the shared tail,
                // which sets NORMAL.
                StoryMapManager.instance.CameraView();
            }
		}
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT ) 
		{
			// With unsaved skill upgrade selections, a no-save warning popup opens and the method
			// stops, keeping the skill view. With none, the equipment is saved and the skill frame
			// closed before the shared tail.
			if(  SkillTreeManager.instance.Get_Select_Upgrade_Skill_List().Count > 0 )
			{
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT );
				return;
			}
			else
			{
				SkillTreeManager.instance.Equip_Save();
				SkillTreeManager.instance.Close_Skill_Frame();
			}
		}
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY ) 
		{
			// Story-type battles destroy the lobby and go to story map mode without the shared
			// tail. Other types destroy the lobby, switch to the main BGM and continue to the
			// tail.
			if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
			{
				Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
				Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
				return;
			}
			else
			{
				Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
				Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );			
			} // else
		}
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA ) 
		{
			// The arena view switches back to the main BGM and removes the popup card, then
			// continues to the shared tail.
			Sound_BGM_Manager_fix.instance.SetBGMandPlay( Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL );	
			Ui_Link.instance.Destroy_Popup_Card();
		}
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_STORY_STAGE ) 
		{
			// The story stage view always returns to story map mode, whatever the battle type, and
			// skips the shared tail.
			Ui_Link.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
			Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE );
			return;
		}
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING   ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING ||
            _GAME_STATE == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING ) 
		{
			// Every unit-setting view sends the current equip list and clears the alliance, arena
			// alliance and second hero selections before choosing where to go.
			List<ArmyManager.EquipUnitSlotDto> Unlist = ArmyManager.instance.GetEquipList();
			EquipUnitPacket.instance.EquipUnitPacketSendMessage( Unlist );
			Total_Scroll_Manager.instance.Set_Alliance_Clear();
			Total_Scroll_Manager.instance.Set_Arena_Alliance_Clear();
			Total_Scroll_Manager.instance.Set_Second_Hero_Clear();
			// If the previous state was the friend list or a friend battle, the friend frame
			// reopens on the my-friend tab; the game state is not changed here.
			if( GameStateManager.instance.GetBeforeGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND ||
				GameStateManager.instance.GetBeforeGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE )
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();	
				Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
				FriendManager.instance.ViewFriendFrame_New();
				FriendManager.instance.ViewFriend_Scroll( FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND );
			}
			else
			{
				// Otherwise the battle type picks the destination. Story-type battles rebuild
				// their stage scroll in story map scroll mode, PVP and arena reopen the battle
				// lobby for the current arena ID, and any other type goes back to town with state
				// NORMAL.
				if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
					BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE );
					// Each story-type battle sets its own story button mode and stage scroll; only
					// the stage scroll uses the current node number.
					if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE )
					{
						StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
						Total_Scroll_Manager.instance.Create_Story_Stage_Scroll( StoryMapManager.instance.GetNodeNumber(), true, true );
					}
					else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT )
					{
						StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE );
						Total_Scroll_Manager.instance.Create_Event_Stage_Scroll( true );
					}
					else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
					{
						StoryMapManager.instance.SetStoryButton( StoryMapManager.STORY_STAGE_TYPE.HERO_MODE );
						Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
					}
					// The scenario scroll back, back and top buttons and the game tip are shown
					// again for all three story types.
					Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive( true );
					Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive( true );
					Ui_Link.instance.m_Scenario_Top_Button.gameObject.SetActive( true );
					StoryMapManager.instance.SetGameTip( true );
				}
				else if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP || 
						BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA )
				{	
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( true );
					Total_Scroll_Manager.instance.Destroy_Card();
					Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive( true );
					Game_Ui_Controller.instance.m_N_In_PVP_Menu.gameObject.SetActive( false );
					Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive( true );
					Game_Ui_Controller.instance.Menu_Bar_Option_Setting( (int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE );
					Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame( BattleManager.instance.ArenaIdValue );
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY );
				}
				else
				{			
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();	
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
				}
			}
			// This branch always returns, so the shared tail below never runs for unit-setting
			// views.
			return;
		} // if
        else if (_GAME_STATE == GameStateManager.GAME_STATE.BATTLE_USER_INFO)
        {
			// Battle user info reopens the battle menu, sets the battle lobby state, hides the
			// in-main frame and skips the shared tail.
			Total_Scroll_Manager.instance.Destroy_Card();
            Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE);
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY );
			Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
			return;
		} // else if
        else if (_GAME_STATE == GameStateManager.GAME_STATE.QUEST_BUY)
        {
			// Quest buy destroys its cards and passes false to RefreshMode, then continues to the
			// shared tail.
			Total_Scroll_Manager.instance.Destroy_Card();
			SearchQuestPacket.instance.RefreshMode( false );
		} // else if
        else if ( _GAME_STATE == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP) 
		{
			// The honor shop destroys its regular and temporary cards, sends the items info packet
			// and restores the main BGM before the shared tail.
			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Temp_Card();
			ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);	
		}
		
		// Shared tail for every state that did not return, including states that match no branch:
		// it hides both main frames, restores the town bars and sets NORMAL.
		Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive( false );
		Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive( false );
		Game_Ui_Controller.instance.MainBar_Up_Button();		
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
	} // OnClick
} // Menu_Bar_Back_Button
