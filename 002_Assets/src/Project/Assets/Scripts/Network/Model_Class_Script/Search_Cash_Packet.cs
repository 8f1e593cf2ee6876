/*
 * Handles the in-app purchase flow's steps 1 and 2, as its log lines number them. It asks the
 * server for the cash product list in the market currency, either for a whole shop tab or for one
 * event product. On the reply it loads the list into CashManager and opens the matching shop view.
 * The requested tab is kept in m_Cash_Mode so that ReceiveMessage and SearchCashError know which
 * view to open or undo, and GetSearchCashTap exposes it. An error reply or an empty list ends in
 * SearchCashError.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SearchCashPodPacket : MonoBehaviour
{
	private class SendPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
		public int gameIdx; // 게임 고유 인덱스
		public string szCurrency;
	}

	/// <summary>
	/// Same fields as SendPacket plus one product id, used by the overload that targets a single
	/// product.
	/// </summary>
	private class SendEventPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
		public int gameIdx; // 게임 고유 인덱스
		public int iStaticCashProductId;
		public string szCurrency;
	}

	private class ReceivePacket
	{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		public List<CashManager.CashProductDto> cashProduct_list = new List<CashManager.CashProductDto>();
	}

	private bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Tab of the latest request; each reply is routed by this value, so it belongs to whichever
	/// send came last.
	/// </summary>
	private CashManager.CASH_TAB m_Cash_Mode;

	private static SearchCashPodPacket s_Instance = null;
	


	public static SearchCashPodPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SearchCashPodPacket)) as SearchCashPodPacket;

				if (s_Instance == null)
				{
					var obj = new GameObject("SearchCashPodPacket");
					s_Instance = obj.AddComponent(typeof(SearchCashPodPacket)) as SearchCashPodPacket;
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

	public void SearchCashPodSendMessage(CashManager.CASH_TAB Cash_Tab, int StaticProductID)
	{
		ModuleManager.instance.Logger("InApp Step1. SearchCashPodSendMessage", "1.SearchCash_ProductID");
		
		SendEventPacket oSendPacket = new SendEventPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		oSendPacket.gameIdx = ModuleManager.instance.GetGameIndex();
		oSendPacket.szCurrency = ModuleManager.instance.GetMarketCurrency();
		m_Cash_Mode = Cash_Tab;
		
		// A zero id leaves the field at its default of zero, which is still serialized.
		if (StaticProductID != 0)
			oSendPacket.iStaticCashProductId = StaticProductID;
		
		if(!SettingManager.instance.GetPostUse ()) {	
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, oSendPacket);
		}
		m_bReceiveSuccessFlag = false;
	}
	
	/// <summary>
	/// Tab-only overload: it sends SendPacket, which has no product id field at all.
	/// </summary>
	public void SearchCashPodSendMessage(CashManager.CASH_TAB Cash_Tab)
	{
		ModuleManager.instance.Logger("InApp Step1. SearchCashPodSendMessage", "1.SearchCash_CashTap");

		SendPacket oSendPacket = new SendPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		oSendPacket.gameIdx = ModuleManager.instance.GetGameIndex();
		oSendPacket.szCurrency = ModuleManager.instance.GetMarketCurrency();
		m_Cash_Mode = Cash_Tab;
		
		if(!SettingManager.instance.GetPostUse ()) {
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_CASH_PRODUCT, oSendPacket);
		}
		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// Parses the reply with JsonFx into ReceivePacket; only iErrorCode and the product list are
	/// read.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket oReceivePacket = JsonFx.Json.JsonReader.Deserialize <ReceivePacket>(strMessage);

		if (oReceivePacket.iErrorCode == 0)
		{
			ModuleManager.instance.Logger("InApp Step2. SearchCashPodReceiveMessage", "2.SearchCash_Success : " + m_Cash_Mode.ToString());
			// The count checked next is read back from CashManager after Cash_Setting, not taken
			// from the reply, before anything is opened.
			CashManager.instance.Cash_Setting(oReceivePacket.cashProduct_list);
			
			// An empty list is handled like an error reply, and the flag stays false from the
			// send.
			if (CashManager.instance.GetCashInfo().Count <= 0)
			{
				SearchCashError();
				return;
			}
			
			ModuleManager.instance.CallC2SInAppStart();
			m_bReceiveSuccessFlag = true;

			// default(CASH_TAB) is the enum's zero value; if a named tab shares that value, it is
			// caught here and never reaches its own branch.
			if(m_Cash_Mode == default(CashManager.CASH_TAB))
			{
				WinLose_Controller.instance.Open_Gem_Shop(true);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.COIN_PACK)
			{
				Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.COIN_PACK);
				Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.COIN_PACK);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.GEM_PACK)
			{
				Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.GEM_PACK);
				Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.GEM_PACK);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.ENERGY_PACK)
			{
				Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.ENERGY_PACK);
				Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.ENERGY_PACK);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.HOT_ITEM_PACK)
			{
				Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.HOT_ITEM_PACK);
				Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.HOT_ITEM_PACK);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.BOOST_PACK)
			{
				Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.BOOST_PACK);
				Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.BOOST_PACK);
			}
			else if(m_Cash_Mode == CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK)
			{
				// Index 0 exists here because the count check above returned early on an empty
				// list.
				Popup_UI_Controller.instance.Set_EventPopup_ComplexBox(Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX, CashManager.instance.GetCashInfo()[0]);
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SearchCashError();
		}
	}
	
	/// <summary>
	/// In App Error Message.
	/// </summary>
	public void SearchCashError()
	{
		ModuleManager.instance.Logger("InApp Step2. SearchCashPodReceiveMessage", "2.SearchCash_Fail : ");
		
		// The zero-value mode and every plain tab get the same no-button alert. Only the event
		// product mode skips the alert and instead returns the game to the NORMAL state and
		// restores the main bar.
		if (m_Cash_Mode == default(CashManager.CASH_TAB))
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_PURCHASE_INIT_FAILED, SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		}
		else if(m_Cash_Mode == CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK)
		{
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			Game_Ui_Controller.instance.MainBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_View();
		}
		else
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_PURCHASE_INIT_FAILED, SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	/// <summary>
	/// Returns the tab of the latest search, including after a failed one.
	/// </summary>
	public CashManager.CASH_TAB GetSearchCashTap()
	{
		return m_Cash_Mode;
	}
}
