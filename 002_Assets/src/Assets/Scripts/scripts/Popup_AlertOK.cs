/*
 * Handles the OK button of the shared alert popup. It branches on SysComManager's popup type,
 * error type and alert error code, which can leave a battle, close or refresh the cash shop, enter
 * the arena, resend unit equipment and return to the story map, or pass the error to ErrorProcess.
 * Afterwards it hides the frame for most cases and resets SysComManager's popup state and the
 * Android back index. The reset must come last, because every branch and the final hide check read
 * the values it clears.
 */
using UnityEngine; 

public class Popup_AlertOK : MonoBehaviour 
{
	public GameObject m_AlertFrame;

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// If no frame is assigned, the sound plays but none of the popup state is reset.
		if(!m_AlertFrame)
		{
			return;
		}

		if(SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON)
		{

			switch(SysComManager.instance.m_ErrorType)
			{
			case SysComManager.ALERTERROR_TYPE.INAPPERROR:
				// For an in-app error raised during a stage, stage event or hero battle, only code
				// 8020 does anything here. Any other code falls through to the common reset.
				if(( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ) || 
				   (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
				   (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE))
				{
					if(SysComManager.instance.GetAlertErrorCode() == 8020)
					{
						// The final hide check reads GetLebiGuestToHubVillage, so when it reports
						// true the frame is not deactivated there.
						ModuleManager.instance.SetLebiGuestToHubVillage(true);
						// A Battle_Out_Go_Home component is added to this object at runtime so
						// that its OnClick leave-battle handling can run immediately.
						Battle_Out_Go_Home tmpGobutton = gameObject.AddComponent<Battle_Out_Go_Home>();
						tmpGobutton.OnClick();					

					}				   
				}
				else
				{
					// Shop handling runs only while the goods-produce selection screen is active.
					// Code 8004 closes the shop and returns to NORMAL, code 8021 refreshes the
					// shop with no tab, and any other code refreshes according to the pending
					// instant item.
					if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
					{
						if(SysComManager.instance.GetAlertErrorCode() == 8004)
						{
							GameObject tmpSelectCashBar = Ui_Link.instance.m_In_Menu_Bar;

							Total_Scroll_Manager.instance.Destroy_Card();
							tmpSelectCashBar.gameObject.SetActive(false);
							ModuleManager.instance.CallC2SMopubHiddenSize();
							Game_Ui_Controller.instance.MainBar_Up_Button();
							Game_Ui_Controller.instance.TopBar_Down_Button();
							Game_Ui_Controller.instance.LMainBar_View();
							GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
						}
						else if(SysComManager.instance.GetAlertErrorCode() == 8021)
						{
							Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();
							ModuleManager.instance.CallC2SMopubShowSize();
							Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);
						}
						else
						{
													
							Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();
							ModuleManager.instance.CallC2SMopubShowSize();
							// Instant items are checked in order: cash first, then gem, then an
							// event value of 5. Only the first match refreshes the shop, and the
							// cash and gem flags are cleared after their refresh.
							if(BuyCashPodPacket.instance.GetInstantItem())
							{
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.HOT_ITEM_PACK);
								BuyCashPodPacket.instance.InitInstantItem();

							}
							else if(BuyGemPodPacket.instance.GetInstantItem())
							{
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.ENERGY_PACK);
								BuyGemPodPacket.instance.InitInstantItem();
							}
							else if(BuyCashPodPacket.instance.GetEventInstantItem() == 5)
							{
								Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.NONE);
							}


						}
					}

					// The two event-complex-box checks run for any in-app error outside those
					// battle types, whatever the game state is.
					if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE &&
					   BuyCashPodPacket.instance.GetRestorProcess())
					{

						SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK , ModuleManager.instance.CallC2SEventItemID());
						ModuleManager.instance.CallC2SInitEventItemID();
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
						Game_Ui_Controller.instance.MainBar_Down_Button();
						Game_Ui_Controller.instance.LMainBar_Hide();
						// The restore flag is cleared so that a later alert does not send the
						// event search again.
						BuyCashPodPacket.instance.SetRestoreProcess(false);
					}

					if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE &&
					   SysComManager.instance.GetAlertErrorCode() == 8005)
					{

						ModuleManager.instance.CallC2SInAppEnd();
						
					}
				}
				

				break;
			// The state is set to the honor shop first. Code 5205 then overrides it with the arena
			// state further down.
			case SysComManager.ALERTERROR_TYPE.RANKSHOP:
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);
				if(SysComManager.instance.GetAlertErrorCode() == 5204)
				{
					SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
				}
				else if(SysComManager.instance.GetAlertErrorCode() == 5205)
				{
					// This arena entry sequence matches the two-button 5203 path: it clears cards,
					// requests item info, hides both main frames, switches the BGM, sets the
					// battle type, and only then sends the battle entry packet.
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Temp_Card();
					ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
					
					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
					
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					
					Game_Ui_Controller.instance.Set_Arena_Init();
					
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
					
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
					
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0 , false );
				}

				break;	
			case SysComManager.ALERTERROR_TYPE.INGAMEERROR:


		
				// For code 5009, if the screen is any of the six unit-setting states, the current
				// equip list is resent and the selections are cleared. In every case the state
				// then moves to the story map scroll mode.
				if(SysComManager.instance.GetAlertErrorCode() == 5009)
				{
					if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING || 
					   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING ||
					   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING ||
					   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING ||
					   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING ||
					   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING)
					{
					    
							System.Collections.Generic.List<ArmyManager.EquipUnitSlotDto> tmpEquitList = ArmyManager.instance.GetEquipList();
							EquipUnitPacket.instance.EquipUnitPacketSendMessage(tmpEquitList);
						    
					
						
						Total_Scroll_Manager.instance.Set_Alliance_Clear();
						Total_Scroll_Manager.instance.Set_Arena_Alliance_Clear();
						Total_Scroll_Manager.instance.Set_Second_Hero_Clear();
						Total_Scroll_Manager.instance.Destroy_Card();

						Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

						Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
						Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
						Ui_Link.instance.m_Scenario_Top_Button.gameObject.SetActive(true);
						StoryMapManager.instance.SetGameTip(true);
					}
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
					
					// The frame is hidden here because the common hide at the end skips
					// INGAMEERROR.
					m_AlertFrame.SetActive(false);
					
					StageEventPacket.instance.StageEventPacketSendMessage(true);
				}
				else
				{
					// Any other in-game code is handed to ErrorProcess, and the frame stays active
					// because the final hide excludes INGAMEERROR.
					SysComManager.instance.ErrorProcess();
				}
				break;
			}


		}
		else if(SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON)
		{

			switch(SysComManager.instance.m_ErrorType)
			{
			// For two-button in-app errors, OK does nothing beyond the common reset.
			case SysComManager.ALERTERROR_TYPE.INAPPERROR:
				break;
			case SysComManager.ALERTERROR_TYPE.REVIEWTYPE:
				ModuleManager.instance.CallC2SReviewCheck(1);
				ModuleManager.instance.CallC2SReviewPage();
				break;
			case SysComManager.ALERTERROR_TYPE.GAMEEXIT:
				// GAMEEXIT is also excluded from the final hide, so the frame is left as it is
				// after the exit call.
				AndroidBackBtnManager.instance.AndroidGameExit();
				break;
			case SysComManager.ALERTERROR_TYPE.RANKSHOP:
				if(SysComManager.instance.GetAlertErrorCode() == 5203)
				{
					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Destroy_Temp_Card();
					ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
					
					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
					
					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE , Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					
					Game_Ui_Controller.instance.Set_Arena_Init();
					
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
					
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
					
					ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0 , false );
				}
				break;
			}
			
			
		}
		else if(SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON)
		{
			// For a no-button in-app alert, the shop is closed and the state returns to NORMAL
			// unless the current search tab is the energy pack or hot item pack.
			switch(SysComManager.instance.m_ErrorType)
			{

			case SysComManager.ALERTERROR_TYPE.INAPPERROR:
				CashManager.CASH_TAB tmpGetCashState =  SearchCashPodPacket.instance.GetSearchCashTap();

				if(tmpGetCashState != CashManager.CASH_TAB.ENERGY_PACK && tmpGetCashState != CashManager.CASH_TAB.HOT_ITEM_PACK)
				{
					GameObject tmpSelectCashBar = Ui_Link.instance.m_In_Menu_Bar;
					
					Total_Scroll_Manager.instance.Destroy_Card();
					tmpSelectCashBar.gameObject.SetActive(false);
					ModuleManager.instance.CallC2SMopubHiddenSize();
					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.TopBar_Down_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
				}

				break;

			}
		}
		
		// This check reads m_ErrorType before it is reset. For example, a one-button RANKSHOP 5204
		// alert is hidden here, while INGAMEERROR and GAMEEXIT alerts are not.
		if(SysComManager.instance.m_ErrorType != SysComManager.ALERTERROR_TYPE.INGAMEERROR &&
		   SysComManager.instance.m_ErrorType != SysComManager.ALERTERROR_TYPE.GAMEEXIT &&
		   ModuleManager.instance.GetLebiGuestToHubVillage() == false)
		{
			m_AlertFrame.SetActive(false);
		}
		
		SysComManager.instance.m_PopupType = SysComManager.ALERTPOPUP_TYPE.ALERTPOPUPINIT; 
		
		SysComManager.instance.m_ErrorType = SysComManager.ALERTERROR_TYPE.DEFAULT;
		
		SysComManager.instance.SetPopupBackStyle(SysComManager.POPUPBACKSTYLE.NONE);

		// The Android back index is reset on every OK that gets past the frame check, whichever
		// branch ran.
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}		
}
