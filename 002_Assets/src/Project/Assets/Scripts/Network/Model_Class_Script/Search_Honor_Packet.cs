/*
 * Loads the honor shop's products and ranking timer from the server and decides whether to open
 * the shop or show a coming-soon notice. A successful reply is always stored in CashManager and
 * RankingShopManager first. The shop opens only when the list is non-empty and two ranking-date
 * checks pass. The shop state and countdown then depend on a third check on the sale start date.
 * Opening the shop ends by sending ComeInBattlePacket.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchHonorPodPacket : MonoBehaviour
{
	/*
		SEARCH_TROPHY_PRODUCT [ 명예의 상점 상품 조회 ]
	 * 		사용되는 곳 : 유저가 명예의 상점에서 보여줄 상품정보를 받아옴.
	*/

	private class SendPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
	}

	private class ReceivePacket
	{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;

		public List<CashManager.TrophyProductDto> trophyProduct_list = new List<CashManager.TrophyProductDto>();		
		public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();
	}

	private bool m_bReceiveSuccessFlag;
		
	private static SearchHonorPodPacket s_Instance = null;
	
	public static SearchHonorPodPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SearchHonorPodPacket)) as SearchHonorPodPacket;
				
				if (s_Instance == null)
				{
					var obj = new GameObject ("SearchHonorPodPacket");
					s_Instance = obj.AddComponent(typeof(SearchHonorPodPacket)) as SearchHonorPodPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public void SearchHonorPodPacketSendMessage()
	{
	
		SendPacket oSendPacket = new SendPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		
		if(!SettingManager.instance.GetPostUse ()) {			
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_TROPHY_PRODUCT, strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_TROPHY_PRODUCT, oSendPacket);
		}
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket oReceivePacket = JsonFx.Json.JsonReader.Deserialize <ReceivePacket>(strMessage);

		if (oReceivePacket.iErrorCode == 0)
		{
			// The success flag and stored data are set even when the reply leads to the
			// coming-soon notice.
			m_bReceiveSuccessFlag = true;

			CashManager.instance.Trophy_Setting(oReceivePacket.trophyProduct_list);
			RankingShopManager.instance.RankShopTimer(oReceivePacket.rankingTimer);
			
			if(oReceivePacket.trophyProduct_list.Count > 0)
			{					
				// Open condition: CheckEventTimer returns false for iRankingDateFrom and true for
				// iRankingDateTo; any other combination shows COMING_SOON.
				if(TimerManager.instance.CheckEventTimer(oReceivePacket.rankingTimer.iRankingDateFrom) == false &&
				 TimerManager.instance.CheckEventTimer(oReceivePacket.rankingTimer.iRankingDateTo) == true)
				{
						// When the honor shop popup mode or view state is already active, only the
						// cards are cleared. Otherwise the equip list, tab buttons and menu bar
						// are also set up before the shop is built.
						if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP ||
						   GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
						{
							Total_Scroll_Manager.instance.Destroy_Card();
						}
						else
						{
							Total_Scroll_Manager.instance.Destroy_Card();
							Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
							
							Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
							Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(23);
						}
						
							// If CheckEventTimer returns false for iSaleDateFrom, the shop enters
							// BUYITEM and the timer is set from iRankingDateTo. If it returns
							// true, the shop enters SEARCHING and the timer is set from
							// iSaleDateFrom.
							if(TimerManager.instance.CheckEventTimer(oReceivePacket.rankingTimer.iSaleDateFrom) == false) 
							{
								RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.BUYITEM);
								Game_Ui_Controller.instance.Set_HonorShopTimer(oReceivePacket.rankingTimer.iRankingDateTo);
							}
							else
							{
								RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.SEARCHING);
								Game_Ui_Controller.instance.Set_HonorShopTimer(oReceivePacket.rankingTimer.iSaleDateFrom);
							}

						// Both open paths rebuild the trophy scroll frame and reselect the trophy
						// tab, then send ComeInBattlePacket with 0 and false.
						Total_Scroll_Manager.instance.Create_Trophy_Shop_Scroll_Frame(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
						Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
						
						ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0,false);
				}
				else
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
				}
			}
			else
			{
				// An empty product list shows the same notice as a failed date check.
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(oReceivePacket.iErrorCode);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
