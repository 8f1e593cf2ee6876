/*
 * Arena-selection card: a click on an unlocked arena either blocks entry with an inventory-limit
 * popup or opens that arena's lobby and sends a search request for it. The card only acts on the
 * ArenaTable given to SetArenaInfo, so that must run before any click.
 */
using UnityEngine;

public class Hero_Battle_Card : MonoBehaviour
	{
		public ArenaTable m_ArenaTable;

		/// <summary>
		/// Does nothing unless the arena has bRelease equal to 1 and the player's level is at least
		/// iLv.
		/// </summary>
		private void OnClick()
		{
			// Both limit checks are refreshed before CheckItemMax and CheckUnitMax are read below.
			ModuleManager.instance.InitItemMaxCheck();
			ModuleManager.instance.ItemUnitMaxCheck();
			if (m_ArenaTable.bRelease == 1 && m_ArenaTable.iLv <= Game_Ui_Controller.instance.GetLevel())
			{
				// When either limit is hit, the main frames, scroll panel and bars are closed and
				// the game state becomes NORMAL_POPUP before the popup opens; the return then
				// skips the arena entry.
				if(ModuleManager.instance.CheckItemMax() || ModuleManager.instance.CheckUnitMax())
				{
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					Ui_Link.instance.Destroy_Popup_Card();

					Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
					Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
					Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
					Total_Scroll_Manager.instance.Hide_Panel();
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();

					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

					// The item limit is checked first, so when both are full only the item-slot
					// popup is shown.
					if(ModuleManager.instance.CheckItemMax())
					{
						Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
					}
					else if(ModuleManager.instance.CheckUnitMax())
					{
						Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
					}

					return;
				}

				// The arena ID is recorded before the lobby opens, and the search packet for the
				// same ID is sent last, after the PVP menu is hidden and the lobby scroll reset.
				Total_Scroll_Manager.instance.Destroy_Card();

				RankingManager.instance.SetViewArenaID(m_ArenaTable.iID);

				ViewArenaLobby_Manager.instance.ShowViewArenaLobby(m_ArenaTable);

				Game_Ui_Controller.instance.m_N_In_PVP_Menu.gameObject.SetActive(false);
				Game_Ui_Controller.instance.Reset_Lobby_Scroll();

				SearchGroundPacket.instance.SearchGroundPacketSendMessage(m_ArenaTable.iID);
			}
		}

		public void SetArenaInfo(ArenaTable TempInfo)
		{
			m_ArenaTable = TempInfo;
		}
	}
