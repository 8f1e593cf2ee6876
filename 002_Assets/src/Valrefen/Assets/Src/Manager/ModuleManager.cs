/*
 * A lazily created singleton that survives scene loads, wraps six native plugin objects behind
 * game-facing calls, and holds flags that other screens set and read back. A purchase goes through
 * CallDRATADEXMarketCheck, which chooses between the Lebi market store and the game's own shop. It
 * then goes through CallC2SInAppBuyItem, which remembers the product and ticket and starts the
 * market purchase, and ends in InAppBuyCallback, which sends the receipt or unwinds. Slot checks
 * need InitItemMaxCheck before ItemUnitMaxCheck, because the check only ever raises its flags. The
 * review reward depends on m_bReview and m_iReviewCheck, which callers set through their setters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager : MonoBehaviour
{
	// 레비 마켓 호출 위치
	public enum LEBICALLINDEX
	{
		INGAMECASHCLICK = 0,	// 상점 버튼
		INGAMESHORTAGE,			// 재화 부족 팝업
		INGAMEEVENT,			// 이벤트 상품 팝업
		BATTLEGEM,				// 전투 부활 젬 부족
	}
	
	// 로그인 패킷에 같이 보내는 기기 정보
	public class LoginInfoDto
	{
		public string szDeviceModel;
		public string szOsVersion;
		public string szAppVersion;
		public string szLanguage;
	}
	
	// 인앱 결제 결과 (C2SInAppPlugin 콜백)
	private class InAppResultDto
	{
		public int iResult;
		public string szReceipt;
		public string szSignature;
	}
	
	/// <summary>
	/// Market number compared against m_InAppMarketID in CallDRATADEXMarketCheck to decide whether
	/// the market's own store opens.
	/// </summary>
	private const int LEBIMARKETID = 8;		// 레비 마켓
	
	/// <summary>
	/// Read once in Awake from the in-app plugin, so a later change on the plugin side is not seen
	/// here.
	/// </summary>
	public int m_InAppMarketID;				// 인앱 마켓 번호
	
	private C2SModulePlugin 	m_ModulePlugin;
	private C2SInAppPlugin 		m_InAppPlugin;
	private C2SMopubPlugin 		m_MopubPlugin;
	private C2SMercuryPlugin 	m_MercuryPlugin;
	private C2SOfferWallPlugin 	m_OfferWallPlugin;
	private C2SReviewPlugin 	m_ReviewPlugin;
	
	private bool m_bInAppSwitch;			// 인앱 진행중 (통신 대기창 유지)
	private bool m_bInAppResend;			// 인앱 구매 진행중 (중복 구매 방지)
	/// <summary>
	/// Product and ticket are kept from CallC2SInAppBuyItem so that InAppBuyCallback can send the
	/// receipt for the same purchase; a second buy before the callback overwrites them.
	/// </summary>
	private int m_iBuyCashProductId;		// 결제중인 상품
	private int m_iBuyTicketId;
	/// <summary>
	/// Written by CallDRATADEXMarketCheck for event calls, read by CallC2SEventItemID, and reset to
	/// 0 by CallC2SInitEventItemID.
	/// </summary>
	private int m_iEventItemID;				// 이벤트 상품 번호
	
	private bool m_bItemMax;				// 아이템 슬롯 가득참
	private bool m_bUnitMax;				// 영웅 슬롯 가득참
	
	private bool m_bLebiGuestToHubVillage;	// 게스트 -> 허브 로그인 팝업 (마을로 돌아가서)
	private bool m_bMoreGameCheck;			// 더보기 게임 창 열림
	
	private bool m_bReview;					// 리뷰 보상 받음 (full_synchronize)
	private int m_iReviewCheck;				// 1 : 리뷰 페이지로 이동함, 0 : 보상 완료
	
	private static ModuleManager s_Instance = null;
	public static ModuleManager instance
	{
		get
		{
			// Lookup order: the cached instance, then any ModuleManager already in the scene, then
			// a new GameObject with the component added, which runs Awake and creates the plugins.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ModuleManager)) as ModuleManager;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("ModuleManager");
					s_Instance = container.AddComponent(typeof(ModuleManager)) as ModuleManager;
				}	
			}				
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		// Drops the static reference at quit; a later access of instance would search again and
		// could create a new object.
		s_Instance = null;
	}
	
	void Awake()
	{
		// Keeps this object, its plugins and its flags alive across scene loads.
		DontDestroyOnLoad(this);
		
		m_ModulePlugin 		= new C2SModulePlugin();
		m_InAppPlugin 		= new C2SInAppPlugin();
		m_MopubPlugin 		= new C2SMopubPlugin();
		m_MercuryPlugin 	= new C2SMercuryPlugin();
		m_OfferWallPlugin 	= new C2SOfferWallPlugin();
		m_ReviewPlugin 		= new C2SReviewPlugin();
		
		m_InAppMarketID = m_InAppPlugin.getMarketID();
	}
	
	//--------------------------------------
	// 아이템 / 영웅 슬롯 최대치 체크
	//--------------------------------------
	public void InitItemMaxCheck()
	{
		// Needed before each ItemUnitMaxCheck, since that method only sets the flags to true;
		// without it a full result from an earlier check would persist.
		m_bItemMax = false;
		m_bUnitMax = false;
	}
	
	// 보유량 + 받을 보상(rewardList)이 슬롯 수 이상이면 가득참
	public void ItemUnitMaxCheck(List<TreasureManager.RewardDto> rewardList = null)
	{
		// The count is current holdings plus one per item reward plus one per unit reward whose
		// table marks it as a hero (bHero == 1). Example: 48 items, a slot max of 50 and two item
		// rewards give 50, so the item flag is set.
		int iItemCount = ItemManager.instance.m_AllItemInfoList.Count;
		int iHeroCount = ArmyManager.instance.GetHeroCount();
		
		if(rewardList != null)
		{
			foreach(TreasureManager.RewardDto reward in rewardList)
			{
				if(reward.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_ITEM)
				{
					iItemCount++;
				}
				else if(reward.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_UNIT)
				{
					UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(reward.unit.iStaticUnitId, null);
					if(unitTable.bHero == 1)
					{
						iHeroCount++;
					}
				}
			}
		}
		
		// Uses >=, so reaching the slot max counts as full, not only exceeding it.
		if(iItemCount >= SettingManager.instance.m_iNowMaxItemSlot)
		{
			m_bItemMax = true;
		}
		
		if(iHeroCount >= SettingManager.instance.m_iNowMaxUnitSlot)
		{
			m_bUnitMax = true;
		}
	}
	
	public bool CheckItemMax()
	{
		return m_bItemMax;
	}
	
	public bool CheckUnitMax()
	{
		return m_bUnitMax;
	}
	
	// 서버 에러 : 아이템 슬롯 가득참
	public int GetItemLimitError()
	{
		return (int)SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT;
	}
	
	// 서버 에러 : 영웅 슬롯 가득참
	public int GetUnitLimitError()
	{
		return (int)SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT;
	}
	
	//--------------------------------------
	// 기기 정보
	//--------------------------------------
	public LoginInfoDto GetLoginInfo()
	{
		// Builds a new object on each call from ValrefenModuleManager's current device, version
		// and language values.
		LoginInfoDto loginInfo = new LoginInfoDto();
		loginInfo.szDeviceModel = ValrefenModuleManager.instance.GetHardwareModel();
		loginInfo.szOsVersion = ValrefenModuleManager.instance.GetHardwareOSVersion();
		loginInfo.szAppVersion = ValrefenModuleManager.instance.GetValrefenVersion();
		loginInfo.szLanguage = ValrefenModuleManager.instance.CallC2SGetLanguage();
		return loginInfo;
	}
	
	public string CallDRATADEXGetAppID()
	{
		return m_ModulePlugin.getAppID();
	}
	
	public string CallDRATADEXGetProvisioningType()
	{
		return m_ModulePlugin.getProvisioningType();
	}
	
	public int GetGameIndex()
	{
		return m_ModulePlugin.getGameIndex();
	}
	
	public bool GetPossibleGameCenter()
	{
		return m_ModulePlugin.getPossibleGameCenter();
	}
	
	// 이용약관
	public void callCSActiveUserShowUserAgree()
	{
		m_ModulePlugin.showUserAgree();
	}
	
	public void Logger(string szTag, string szMessage, string szExtra = "")
	{
		m_ModulePlugin.logger(szTag, szMessage, szExtra);
	}
	
	//--------------------------------------
	// 마켓 통화
	//--------------------------------------
	public string GetMarketCurrency()
	{
		return m_InAppPlugin.getMarketCurrency();
	}
	
	// 0 : 한국 , 1 : 일본 , 2 : 그외
	public int GetSpecialCurrency()
	{
		// The result depends on the game's language setting, not on the market currency.
		int iLanguage = ValrefenModuleManager.instance.GetUseLanguageCode();
		
		if(iLanguage == (int)ValrefenModuleManager.USELANGUAGE.KOR)
		{
			return 0;
		}
		else if(iLanguage == (int)ValrefenModuleManager.USELANGUAGE.JPN)
		{
			return 1;
		}
		
		return 2;
	}
	
	// 가격 앞에 붙는 통화 표시
	public string GetMarketCurrencyDisplay()
	{
		string szCurrency = GetMarketCurrency();
		
		// KRW shows ₩. USD picks its symbol by language (Korean ₩, Japanese ¥, otherwise $). Any
		// other code is returned with a trailing space, e.g. "EUR" becomes "EUR ".
		if(szCurrency.Equals("KRW"))
		{
			return "₩";
		}
		else if(szCurrency.Equals("USD"))
		{
			if(GetSpecialCurrency() == 0)
			{
				return "₩";
			}
			else if(GetSpecialCurrency() == 1)
			{
				return "¥";
			}
			return "$";
		}
		
		return szCurrency + " ";
	}
	
	// 마켓의 현지화 가격 (없으면 null)
	public string GetPriceInfo(string szPid)
	{
		return m_InAppPlugin.getPriceInfo(szPid);
	}
	
	//--------------------------------------
	// 인앱 결제
	//--------------------------------------
	public void CallC2SInAppStart()
	{
		m_InAppPlugin.start();
	}
	
	// 레비 마켓이면 마켓 상점을 연다 (true), 아니면 게임 상점을 사용 (false)
	public bool CallDRATADEXMarketCheck(CashManager.CASH_TAB eCashTab, LEBICALLINDEX eCallIndex, int iStaticCashProductId = -1)
	{
		// The event product ID is stored before the market check, so it is kept even when false is
		// returned; a caller that omits the ID stores -1.
		if(eCallIndex == LEBICALLINDEX.INGAMEEVENT)
		{
			m_iEventItemID = iStaticCashProductId;
		}
		
		// Returns false, meaning the game shop should be used, when the market is not the Lebi
		// market or the user is a guest; otherwise the market store opens on the given tab and
		// call position.
		if(m_InAppMarketID != LEBIMARKETID || C2SHub2Manager.instance.IsGuest())
		{
			return false;
		}
		
		m_InAppPlugin.showLebiMarket((int)eCashTab, (int)eCallIndex, iStaticCashProductId);
		return true;
	}
	
	public void CallC2SInAppBuyItem(int iStaticCashProductId, int iTicketId, string szPid)
	{
		Logger("InApp Step5. CallC2SInAppBuyItem", "5.BuyItem : " + szPid);
		
		// Order: remember the product and ticket, send the prepare packet, then start the market
		// purchase. The callback is named by string, so renaming InAppBuyCallback must be matched
		// here.
		m_iBuyCashProductId = iStaticCashProductId;
		m_iBuyTicketId = iTicketId;
		BuyCashPodPacket.instance.SendPaketMake(iStaticCashProductId, iTicketId);
		
		m_InAppPlugin.buyItem(szPid, gameObject, "InAppBuyCallback");
	}
	
	void InAppBuyCallback(string strJSON)
	{
		// The JSON from the plugin fills iResult, szReceipt and szSignature.
		InAppResultDto result = JsonFx.Json.JsonReader.Deserialize<InAppResultDto>(strJSON);
		
		// Only a RESULT_PAID result sends the receipt and signature, together with the product and
		// ticket stored at buy time.
		if(result.iResult == C2SInAppPlugin.RESULT_PAID)
		{
			// 결제 완료 : 영수증을 서버로
			BuyCashPodPacket.instance.GoogleBuyCashPodSendMessage(m_iBuyCashProductId, m_iBuyTicketId, result.szReceipt, result.szSignature, false);
		}
		else
		{
			// 결제 취소 / 실패
			Logger("InApp Step6. InAppBuyCallback", "6.BuyItem_Fail : " + result.iResult);
			// Any other result clears the packet's buy info, finishes the plugin session, then
			// reports the result code through ReadyError.
			BuyCashPodPacket.instance.SetBuyPodInfoInit();
			CallC2SInAppFinish();
			ReadyCashPodPacket.instance.ReadyError(result.iResult);
		}
	}
	
	public void CallC2SInAppFinish()
	{
		m_InAppPlugin.finish();
	}
	
	public void CallC2SInAppDataClear()
	{
		m_InAppPlugin.dataClear();
	}
	
	public void CallC2SInAppEnd()
	{
		m_InAppPlugin.end();
	}
	
	public void CallC2SInAppSwitchProcess(bool bSwitch)
	{
		m_bInAppSwitch = bSwitch;
	}
	
	public bool CallDRATADEXGetInAppSwitchFlag()
	{
		return m_bInAppSwitch;
	}
	
	public void CallC2SInAppResendProcess(bool bResend)
	{
		m_bInAppResend = bResend;
	}
	
	public bool CallDRATADEXInAppResendCheck()
	{
		return m_bInAppResend;
	}
	
	//--------------------------------------
	// 이벤트 상품 팝업
	//--------------------------------------
	public int CallC2SEventItemID()
	{
		return m_iEventItemID;
	}
	
	public void CallC2SInitEventItemID()
	{
		m_iEventItemID = 0;
	}
	
	// 해당 레벨의 이벤트 아이템 (UseItemTable.iEventLevel)
	private UseItemTable GetEventLevelItem(int iLevel)
	{
		// A linear scan over the use-item table that returns the first entry whose iEventLevel
		// matches, or null when none does.
		foreach(UseItemTable useItem in TableManager.instance.GetUseItemTableMap().Values)
		{
			if(useItem.iEventLevel == iLevel)
			{
				return useItem;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Checks only; unlike CallC2SEventPopUpCall it sends nothing.
	/// </summary>
	public bool CallDRATADEXEventPopupCallCheck(int iLevel)
	{
		return GetEventLevelItem(iLevel) != null;
	}
	
	// 레벨업시 이벤트 상품 팝업을 부른다
	public bool CallC2SEventPopUpCall(int iLevel)
	{
		UseItemTable useItem = GetEventLevelItem(iLevel);
		if(useItem == null)
		{
			return false;
		}
		
		// szCashID is parsed with Convert.ToInt32, so non-numeric text throws. The method returns
		// true once the search request is sent, not when the popup appears.
		SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK, Convert.ToInt32(useItem.szCashID));
		return true;
	}
	
	public void CallC2SDestroyEventPopUp()
	{
		// Closing the event popup restores the normal game state and brings the main bars back.
		Ui_Link.instance.Destroy_Popup_Card();
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();
	}
	
	//--------------------------------------
	// 게스트 -> 허브
	//--------------------------------------
	public bool CallC2SGuestHubLoginPopup(int iLevel)
	{
		// Both conditions must hold; the plugin's level check runs first even for non-guests.
		return m_MercuryPlugin.checkGuestHubLoginPopup(iLevel) && C2SHub2Manager.instance.IsGuest();
	}
	
	public void SetLebiGuestToHubVillage(bool bFlag)
	{
		m_bLebiGuestToHubVillage = bFlag;
	}
	
	public bool GetLebiGuestToHubVillage()
	{
		return m_bLebiGuestToHubVillage;
	}
	
	//--------------------------------------
	// 더보기 게임
	//--------------------------------------
	public void SetMoreGameCheck(bool bFlag)
	{
		m_bMoreGameCheck = bFlag;
	}
	
	public bool GetMoreGameCheck()
	{
		return m_bMoreGameCheck;
	}
	
	//--------------------------------------
	// 리뷰
	//--------------------------------------
	public void CallC2SReivew(bool bReview)
	{
		// True once the review reward has been received, which blocks both the popup and the
		// reward request.
		m_bReview = bReview;
	}
	
	public int CallDRATADEXGetReviewQuestID()
	{
		return m_ReviewPlugin.getReviewQuestID();
	}
	
	public bool CallDRATADEXReviewPopupCheck()
	{
		// The popup is offered only while unrewarded and when the plugin also allows it.
		return m_bReview == false && m_ReviewPlugin.checkReviewPopup();
	}
	
	public void CallC2SReviewPopup()
	{
		if(CallDRATADEXReviewPopupCheck())
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.TB_REVIEW, SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, SysComManager.ALERTERROR_TYPE.REVIEWTYPE);
		}
	}
	
	public void CallC2SReviewCheck(int iCheck)
	{
		m_iReviewCheck = iCheck;
	}
	
	public void CallC2SRevieRepeatCheck(int iCheck)
	{
		m_ReviewPlugin.setRepeatCheck(iCheck);
	}
	
	public void CallC2SReviewPage()
	{
		m_ReviewPlugin.showReviewPage();
	}
	
	// 리뷰 페이지에 다녀왔으면 보상 요청
	public void CallC2SReviewReward()
	{
		// Requests the reward only after the review page was visited (1) and before any reward.
		// Neither flag changes here; they change only through CallC2SReviewCheck and
		// CallC2SReivew.
		if(m_iReviewCheck == 1 && m_bReview == false)
		{
			ReviewPacket.instance.ReviewSendMessage();
		}
	}
	
	//--------------------------------------
	// 광고 (Mopub)
	//--------------------------------------
	public void CallC2SMopubShowSize()
	{
		m_MopubPlugin.showSize();
	}
	
	public void CallC2SMopubHiddenSize()
	{
		m_MopubPlugin.hiddenSize();
	}
	
	public void CallC2SMopubSetPosition(float fScreenWidth, float fScreenHeight, float fScale, float fHeight)
	{
		m_MopubPlugin.setPosition(fScreenWidth, fScreenHeight, fScale, fHeight);
	}
	
	//--------------------------------------
	// 홍보물 (Mercury) / 오퍼월
	//--------------------------------------
	public void MercuryInit()
	{
		m_MercuryPlugin.init();
	}
	
	public void CallDRATADEXMercurySetUID()
	{
		// Passes the user key current at call time, so it should follow login.
		m_MercuryPlugin.setUID(UserManager.instance.GetUserKey());
	}
	
	public void CallDRATADEXMercuryShowForNotice()
	{
		m_MercuryPlugin.showForNotice();
	}
	
	public void CallDRATADEXMercuryForcedShowForEvent()
	{
		m_MercuryPlugin.forcedShowForEvent();
	}
	
	public void CallC2SSenarioInfo(int iNodeIndex)
	{
		m_MercuryPlugin.scenarioInfo(iNodeIndex);
	}
	
	public void CallC2SMercurySenario()
	{
		m_MercuryPlugin.scenario();
	}
	
	public void CallC2SOfferWallInit(string szUid)
	{
		m_OfferWallPlugin.init(szUid);
	}
}
