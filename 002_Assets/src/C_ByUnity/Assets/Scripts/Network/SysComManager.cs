using UnityEngine;
using System;

/// <summary>
/// A persistent singleton that owns the shared loading frames, the alert frame and the error popup.
/// It also holds the error-code table, and ErrorProcess applies the follow-up action for the stored
/// code.
/// </summary>
public class SysComManager : MonoBehaviour
{
	public UnityEngine.Camera m_camSysCamera;
	/// <summary>
	/// ALERTPOPUPINIT matches no layout case in ViewAlertFrame, so passing it leaves the buttons
	/// untouched.
	/// </summary>
	public enum ALERTPOPUP_TYPE
	{
		ALERTPOPUPINIT	= -1,
		ALERTONEBUTTON	= 0,
		ALERTTWOBUTTON	= 1,
		ALERTNOTBUTTON	= 2,
	};
	
	public enum ALERTERROR_TYPE
	{
		DEFAULT	= -1,
		INAPPERROR	= 0,
		REVIEWTYPE	= 1,
		GAMEEXIT	= 2,
		RANKSHOP	= 3,
		
		INGAMEERROR	= 4,
	};
	
	public enum ALERTMESSAGE_TYPE
	{
		STORY_BATTLE_START_ERROR,
	};
	
	public GameObject 	m_DelayFrame;
	public GameObject 	m_DelayFrameNet;
	public GameObject 	m_ErrorFrame;
	public GameObject 	m_NetErrorFrame;
	
	/// <summary>
	/// When true, ViewNetDelayFrame returns at once. It is set only through SetForceDealyFrame and
	/// is cleared in Awake.
	/// </summary>
	bool m_bDisableNetDealyFrame;
	
	/// <summary>
	/// ALERTPOPUPINIT and DEFAULT mean no popup is showing. HideAlertFrame and HideViewErrorFrame
	/// put the type back to ALERTPOPUPINIT.
	/// </summary>
	public ALERTPOPUP_TYPE 		m_PopupType	 = ALERTPOPUP_TYPE.ALERTPOPUPINIT;
	public ALERTERROR_TYPE 		m_ErrorType  = ALERTERROR_TYPE.DEFAULT;
	
	public GameObject m_objOKButton;
	public GameObject m_objNOButton;
	public GameObject m_AlertFrame;
	public GameObject m_AlertBackFrame;
	
	/// <summary>
	/// -1 means no code is stored. ViewErrorCheck stores -9999 for any code it does not list.
	/// </summary>
	private int	m_iErrorCode = -1;
	/// <summary>
	/// -1 means no error popup. Otherwise it holds the (int) value of the String_Define.T_String
	/// passed to ViewErrorCheckFrame.
	/// </summary>
	private int m_StrIdx = -1;
	
	/// <summary>
	/// Counts the "user/me" retries in Hub2ErrorProcess. It never goes above 2 there before being
	/// reset to 0.
	/// </summary>
	private int m_iHubErrorCount;
	
	/// <summary>
	/// ViewAlertFrame and ViewErrorCheckFrame only ever set ONEBUTTON or TWOBUTTON. Any other style
	/// arrives only through SetPopupBackStyle.
	/// </summary>
	public enum POPUPBACKSTYLE
	{
		NONE	= -1,
		ONEBUTTON,
		TWOBUTTON,
		MOVINGBUTTON,
		FREEBUTTON,
	};
	
	/// <summary>
	/// Only the numbers matter here, not the declaration order. These are the codes passed to
	/// ViewErrorCheck and stored in m_iErrorCode. Two pairs share a value:
	/// INAPPMODULE_ERROR_SUCCESS with SERVER_SUCCESS, and CLITENT_GOOGLE_INAPP_ERROR with
	/// SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST. A switch can list only one name of each pair,
	/// because a second case label with the same value does not compile.
	/// </summary>
	public enum SYSTEM_ERROR
	{
		SERVER_SUCCESS = 0,
		SERVER_UNKNOWN_ERROR = 1,
		SERVER_REQUIRED_PARAM_NOT_EXIST = 2,
		SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST = 3,
		SERVER_DB_ERROR = 4,
		SERVER_ILLEGAL_LOGIN_KEY = 5,
		SERVER_COMMAND_TIME_ERROR = 6,
		SERVER_NOT_EXIST_COMMAND = 7,
		SERVER_SYSTEM_ILLEGAL_ARGUMENT = 8,
		SERVER_SYSTEM_ILLEGAL_STATE = 9,
		SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION = 10,
		SERVER_RESOURCE_FILE_NOT_EXIST = 11,
		SERVER_SHUTDOWN_CLIENT = 12,
		SERVER_SESSION_KEY_UNBOUND = 13,
		SERVER_SESSION_KEY_EXPIRE = 14,
		SERVER_HACKING_ERROR = 15,
		SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET = 21000,
		SERVER_ERROR_HUB_BIND_NOT_PAIR = 21001,
		SERVER_LACK_COIN = 10000,
		SERVER_LACK_TURN = 10001,
		SERVER_LACK_GEM = 10002,
		SERVER_LACK_COUPON = 10012,
		SERVER_LACK_FP = 10013,
		SERVER_LACK_TROPHY = 10014,
		SERVER_LIMIT_USER_LEVEL = 10003,
		SERVER_LIMIT_USER_POPUL = 10004,
		SERVER_LIMIT_CIRCLE_TOWER = 10005,
		SERVER_LIMIT_FARM_BUILDING = 10006,
		SERVER_LIMIT_LACK_CIRCLE = 10007,
		SERVER_LIMIT_FUNCTIONALITY_BUILDING = 10008,
		SERVER_LIMIT_BUSINESS_BUILDING = 10009,
		SERVER_LIMIT_GRADE = 10015,
		SERVER_INGAME_ILLEGAL_ARGUMENT = 10010,
		SERVER_INGAME_ILLEGAL_STATE = 10011,
		SERVER_UNDEFINED_TYPE = 10016,
		SERVER_NOT_EXIST_ACCOUNT = 10100,
		SERVER_NOT_EXIST_BUILDING = 10101,
		SERVER_NOT_EXIST_MAP = 10102,
		SERVER_NOT_EXIST_ITEM = 10103,
		SERVER_NOT_EXIST_UNIT = 10104,
		SERVER_NOT_EXIST_MAGIC = 10105,
		SERVER_NOT_EXIST_BATTLE_STEP = 10106,
		SERVER_NOT_EXIST_QUEST = 10107,
		SERVER_NOT_EXIST_SPEND_ITEM = 10108,
		SERVER_NOT_EXIST_STATIC_MAP_COST = 10201,
		SERVER_NOT_EXIST_STATIC_BUILDING = 10202,
		SERVER_NOT_EXIST_STATIC_GRAIN = 10203,
		SERVER_NOT_EXIST_STATIC_UNIT = 10204,
		SERVER_NOT_EXIST_STATIC_LEVEL = 10205,
		SERVER_NOT_EXIST_STATIC_ITEM = 10206,
		SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP = 10207,
		SERVER_NOT_EXIST_STATIC_UNIT_TRAINING = 10208,
		SERVER_NOT_EXIST_STATIC_MAGIC = 10209,
		SERVER_NOT_EXIST_STATIC_MAGICUP = 10210,
		SERVER_NOT_EXIST_STATIC_QUEST = 10211,
		SERVER_NOT_EXIST_STATIC_GLOBAL = 10212,
		SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP = 10213,
		SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP = 10214,
		SERVER_NOT_EXIST_STATIC_CASH_PRODUCT = 10215,
		SERVER_NOT_EXIST_STATIC_STAGE = 10216,
		SERVER_NOT_EXIST_STATIC_CARD_DROP = 10217,
		SERVER_NOT_EXIST_STATIC_TREASURE_CHEST = 10218,
		SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST = 10219,
		SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION = 10220,
		SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION = 10221,
		SERVER_NOT_EXIST_STATIC_ITEM_SPEND = 10222,
		SERVER_NOT_EXIST_STATIC_MATCH = 10223,
		SERVER_NOT_EXIST_STATIC_ARENA = 10224,
		SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT = 10225,
		SERVER_NOT_EXIST_STATIC_BIRTHSTONE = 10226,
		SERVER_NOT_EXIST_STATIC_PVP_BOT = 10227,
		SERVER_NOT_EXIST_STATIC_HERO_EXP = 10228,
		SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT = 10229,
		SERVER_NOT_EXIST_STATIC_HERO_GROWTH = 10230,
		SERVER_NOT_EXIST_STATIC_SKILL = 10231,
		SERVER_NOT_EXIST_STATIC_STAGE_EVENT = 10232,
		SERVER_NOT_EXIST_STATIC_DROP_NORMAL = 10233,
		SERVER_NOT_EXIST_STATIC_DROP_GACHA = 10234,
		SERVER_NOT_EXIST_STATIC_MANAGE = 10235,
		SERVER_NOT_EXIST_STATIC_DROP_EVENT = 10236,
		SERVER_NOT_EXIST_STATIC_HERO_ANALYZE = 10237,
		SERVER_NOT_EXIST_STATIC_GRADE = 10238,
		SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT = 10239,
		SERVER_NOT_ENABLE_GRID = 11001,
		SERVER_ALREADY_USED_GRID = 11002,
		SERVER_ILLEGAL_BUILDING_SIZE_IN_GRID = 12000,
		SERVER_ALREADY_BUILD_COMPLETED = 12001,
		SERVER_IMPOSSIBLE_BUILDING_UPGRADE = 12002,
		SERVER_IMPOSSIBLE_BUILDING_MOVE = 12003,
		SERVER_IMPOSSIBLE_BUIDING_SELL = 12004,
		SERVER_ALREADY_EXIST_BUILDING = 12005,
		SERVER_FAIL_NEXT_BUILD_STEP = 12006,
		SERVER_FAIL_COMPLETE_TIME = 12101,
		SERVER_IMPOSSIBLE_BUILD = 12102,
		SERVER_IMPOSSIBLE_PRODUCTION = 12103,
		SERVER_ILLEGAL_PRODUCT = 12104,
		SERVER_MISS_CONDITION_FOR_PRODUCTION = 12105,
		SERVER_ILLEGAL_BUILDING_STATUS = 12200,
		IMPOSSIBLE_UNIT_MASTERY_UPGRADE_AT_BUILDING = 12400,
		SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP = 12300,
		SERVER_INVENTORY_ITEM_LIMIT_SLOT = 12301,
		SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER = 12302,
		SERVER_ERROR_LIMIT_OVER_UNIT_SLOT_MAX_COUNT = 12401,
		SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT = 12402,
		SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT = 12403,
		SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST = 12500,
		SERVER_ERROR_ALREADY_EXIST_SUB_QUEST = 12501,
		SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT = 12502,
		SERVER_ERROR_UNCOMPLETE_QUEST = 12503,
		SERVER_ERROR_MAIN_QUEST_START = 12504,
		SERVER_ERROR_NOT_RELEASE_QUEST = 12505,
		SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST = 12506,
		/// <summary>
		/// Same value as SERVER_SUCCESS, so either name matches 0. Neither switch lists 0, so a 0
		/// passed to ViewErrorCheck is shown as -9999.
		/// </summary>
		INAPPMODULE_ERROR_SUCCESS = 0,
		SERVER_ERROR_FAIL_BUY_CASH_ITEM = 12600,
		SERVER_ERROR_ALREADY_BUY_CASH_ITEM = 12601,
		INAPPMODULE_ERROR_GOOGLEINITERROR = -1994,
		SERVER_ERROR_NOT_EXIST_PRODUCT_ID = 20002,
		SERVER_ERROR_RECEIPT_VERIFY_FAILED = 20003,
		SERVER_ERROR_DUPLICATE_RECEIPT = 20004,
		SERVER_ERROR_INVALID_HASH_KEY = 20005,
		SERVER_ERROR_NOT_EXIST_RECEIPT = 20006,
		SERVER_ERROR_LIMIT_OVER_TAKE_BONUS = 12700,
		SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX = 12701,
		SERVER_ERROR_NOT_EXIST_ENEMY = 12702,
		SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX = 12703,
		SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE = 12704,
		SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT = 13000,
		SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER = 13001,
		SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY = 13002,
		SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY = 13003,
		SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL = 13004,
		SERVER_ERROR_EQUIPPED_UNIT = 13005,
		SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST = 13006,
		SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX = 13007,
		SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST = 13008,
		SERVER_ERROR_MAX_UNIT_LEVEL = 13009,
		SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST = 13010,
		SERVER_ERROR_ILLEGAL_MATERIAL_TYPE = 13011,
		SERVER_ERROR_IS_NOT_HERO = 13012,
		SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE = 13013,
		SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT = 13014,
		SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT = 13015,
		SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT = 13016,
		SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER = 13017,
		SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER = 13018,
		SERVER_ERROR_IT_IS_HERO_SLOT = 13019,
		SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL = 15001,
		SERVER_ERROR_FAIL_ITEM_REMOVE = 15002,
		SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL = 15003,
		SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER = 15004,
		SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER = 15005,
		SERVER_ERROR_FAIL_SEARCH_ENEMY = 16000,
		SERVER_ERROR_NOT_RELEASED_ARENA = 16001,
		SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE = 16002,
		SERVER_ERROR_ALLIES_USER_SLOT_NUMBER = 16003,
		SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE = 16004,
		SERVER_ERROR_ALLIES_SLOT_USER_TYPE = 16005,
		SERVER_ERROR_DUPLECATE_UNIT_OF_USER = 16006,
		SERVER_ERROR_DUPLECATE_ALLIANCE = 16007,
		SERVER_ERROR_DUPLECATE_ADVENTURER = 16008,
		SERVER_ERROR_IS_NOT_ABLE_TO_BATTLE_SCENARIO_STAGE_ID = 16009,
		SERVER_ERROR_NOT_RELEASED_SCENARIO_STAGE_ID = 16010,
		SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_ABLE_TO_BATTLE = 16011,
		SERVER_ERROR_NOT_RELEASED_STAGE_EVENT_ID = 16012,
		SERVER_ERROR_TIMEOUT_STAGE_EVENT_ID = 16013,
		SERVER_ERROR_TIMEOUT_BATTLE_BOOST = 16014,
		SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD = 19000,
		SERVER_ERROR_LIMIT_OVER_FRIEND_USER = 12800,
		SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER = 12801,
		SERVER_ERROR_REQUEST_FRIEND_SAME_USER = 12802,
		SERVER_ERROR_NOT_EXIST_FRIEND = 12803,
		SERVER_ERROR_NOT_EXIST_ADVENTURER = 12804,
		SERVER_ERROR_DUPLECATE_INVITED_FRIEND = 12805,
		SERVER_ERROR_MAIL_NOT_EXIST = 12900,
		SERVER_ERROR_MAIL_PERMISSION = 12901,
		SERVER_ERROR_MAIL_ILLEGAL_FUNCTION = 12902,
		SERVER_ERROR_UNDEFINED_FUNCTION_TYPE = 12903,
		SERVER_ERROR_SEND_MAIL_TO_ME = 12904,
		SERVER_ERROR_RESTRICTION_PRESENT = 12906,
		SERVER_ERROR_NOT_EXIST_TREASURE_CHEST_RECORD = 14000,
		SERVER_ERROR_ILLEGAL_PAY_TYPE = 14001,
		SERVER_ERROR_ILLEGAL_PAY_PRICE = 14002,
		SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER = 17000,
		SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER = 17001,
		SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER = 17002,
		SERVER_ERROR_NOT_EXIST_ALLIANCE = 17003,
		SERVER_ERROR_NOT_EXIST_ADVENTURERS = 17004,
		SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY = 18000,
		SERVER_ERROR_NOT_MAX_SKILL_POINT = 18001,
		SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT = 18002,
		SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP = 18003,
		SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT = 18004,
		SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT = 18005,
		SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT = 18006,
		SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL = 18007,
		SERVER_ERROR_ALREADY_MAX_SKILL_POINT = 18008,
		SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT = 18009,
		SERVER_ERROR_NOT_EXIST_MARKET = 20000,
		SERVER_ERROR_NOT_EXIST_APPID = 20001,
		SERVER_ERROR_ALREADY_MARKET_REVIEW = 22000,
		SERVER_ERROR_EMPTY_PUSH_INFO = 23000,
		SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO = 23001,
		SERVER_ERROR_REMOVED_USER = 23002,
		SERVER_ERROR_GUEST_DISABLED = 23003,
		SERVER_ERROR_INVALID_PUSH_PARAM_TYPE = 23004,
		SERVER_ERROR_EMPTY_NOTIFICATION = 23005,
		SERVER_ERROR_OPTION_DISABLED = 23006,
		SERVER_ERROR_NOT_SAME_RANK_CLASS = 24000,
		SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD = 24001,
		SERVER_ERROR_HUB = 1000,
		SERVER_ERROR_HUB_SESSION_VERIFY_FAILED = 1001,
		SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED = 1002,
		SERVER_ERROR_ALREADY_FACEBOOK_BIND = 1003,
		CLIENT_HUB_GETHUBUSERINFO_ERROR = 2000,
		CLIENT_HUB_GETHUBGAMEFRIEND_ERROR = 2001,
		CLIENT_HUB_CREATEGUEST_ERROR = 2002,
		CLIENT_HUB_GUESTLOGIN_ERROR = 2003,
		CLIENT_HUB_DEVICEREGISTERD_ERROR = 2004,
		CLIENT_HUB_REQUESTUID_ERROR = 2005,
		CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR = 2006,
		CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR = 2007,
		CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR = 2008,
		CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR = 2009,
		CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR = 2010,
		CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR = 2011,
		CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR = 2012,
		CLIENT_HUB_LOGOUTCALLBACK_ERROR = 2013,
		CLIENT_HUB_DENIED = 2014,
		CLIENT_PACKET_ERROR = 3000,
		CLIENT_PACKET_RESEND_COUNTOVER = 3001,
		CLIENT_PACKET_RECEIVE_NULL = 3002,
		CLIENT_PACKET_FAILCOUNT_OVER = 3100,
		CLIENT_CDN_DOWN_ERROR = 3110,
		CLIENT_CDN_ASSETDOWN_ERROR = 3111,
		CLIENT_TEMP_DEV = 3201,
		CLITEN_HACKING_ERROR = 4000,
		/// <summary>
		/// This shares the value 3 with SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST. Code 3
		/// therefore takes that member's branches: the unknown-error popup in ViewErrorCheck, then
		/// a quit in ErrorProcess.
		/// </summary>
		CLITENT_GOOGLE_INAPP_ERROR = 3,
	};
	
	private POPUPBACKSTYLE m_PopupStyle = POPUPBACKSTYLE.NONE;
	
	private static SysComManager s_Instance = null;
	/// <summary>
	/// Returns the scene's SysComManager, or creates a bare one on a new GameObject if none is
	/// found. A created one has none of the inspector fields assigned. ViewAlertFrame and
	/// ViewErrorCheckFrame return early on it.
	/// </summary>
	public static SysComManager instance
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = (SysComManager) FindObjectOfType(typeof(SysComManager));
				if( s_Instance == null )
				{
					GameObject container = new GameObject("SysComManager");
					s_Instance = (SysComManager) container.AddComponent(typeof(SysComManager));
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		// With the cached reference dropped, any later access to instance searches the scene again
		// and may create a new object.
		s_Instance = null;
	}
	
	public POPUPBACKSTYLE GetPopupBackStyle()
	{
		return m_PopupStyle;
	}

	public void SetPopupBackStyle(POPUPBACKSTYLE style)
	{
		m_PopupStyle = style;
	}


	void Awake()
	{
		// Keeps this object and its popups alive across Application.LoadLevel. ErrorProcess relies
		// on this when it reloads scene 3.
		DontDestroyOnLoad(this);
		m_bDisableNetDealyFrame = false;
		// Each SysComManager that wakes adds its own AndroidBackBtnManager to its GameObject.
		this.gameObject.AddComponent<AndroidBackBtnManager>();
	}

	public void SetForceDealyFrame( bool bFlag )
	{
		m_bDisableNetDealyFrame = bFlag;
	}

	/// <summary>
	/// SetForceDealyFrame(true) suppresses only this method. HideNetDelayFrame, ViewDelayFrame and
	/// HideDelayFrame ignore the flag. strFuncName is never read in any of the four methods.
	/// </summary>
	public void ViewNetDelayFrame(string strFuncName = null)
	{
		if(m_bDisableNetDealyFrame == true)
			return;
		
		// In scene index 0 the back-button state is left alone. In any other scene, showing a
		// delay frame calls OutOfVillage and hiding one calls InitVillage.
		if(Application.loadedLevel != 0)
		{
			AndroidBackBtnManager.instance.OutOfVillage();
		}
		
		m_DelayFrameNet.gameObject.SetActive(true);
	}
	public void HideNetDelayFrame(string strFuncName = null)
	{
		if(Application.loadedLevel != 0)
		{
			AndroidBackBtnManager.instance.InitVillage();
		}
		
		m_DelayFrameNet.gameObject.SetActive(false);
	}

	
	public void ViewDelayFrame(string strFuncName = null)
	{
		if(Application.loadedLevel != 0)
		{
			AndroidBackBtnManager.instance.OutOfVillage();
		}
		
		m_DelayFrame.gameObject.SetActive(true);
	}
	public void HideDelayFrame(string strFuncName = null)
	{
		if(Application.loadedLevel != 0)
		{
			AndroidBackBtnManager.instance.InitVillage();
		}
		
		m_DelayFrame.gameObject.SetActive(false);
	}
	
	public void SetViewAlerFrame( ALERTERROR_TYPE errortype )
	{
		m_ErrorType = errortype;
	}
	/// <summary>
	/// Resets the popup type and error type but keeps m_iErrorCode, so GetAlertErrorCode still
	/// returns the last code after this call.
	/// </summary>
	public void HideAlertFrame()
	{
		m_AlertFrame.gameObject.SetActive(false);
		instance.m_PopupType = ALERTPOPUP_TYPE.ALERTPOPUPINIT;
		instance.m_ErrorType = ALERTERROR_TYPE.DEFAULT;
	}
	
	/// <summary>
	/// Shows the general alert popup. The error code doubles as the localization key for the title
	/// text, and addMsg is passed along with it. GAMEEXIT is the exception and leaves the title
	/// empty. Nothing happens when m_AlertFrame is unassigned.
	/// </summary>
	public void ViewAlertFrame(int errorcode, ALERTPOPUP_TYPE type, ALERTERROR_TYPE errortype, params string[] addMsg)
	{
		if(!m_AlertFrame)
			return;

		m_AlertFrame.gameObject.SetActive(true);
		m_PopupType = type;
		m_ErrorType = errortype;

		m_iErrorCode = errorcode;

		AndroidBackBtnManager.instance.SetParentObj(m_AlertFrame);
		
		// Every descendant, inactive ones included, goes through all the name checks below, and
		// the layout switch also runs once per child. The m_PopupStyle assignment repeats with the
		// same value each time. ALERTPOPUPINIT matches no layout case, so the buttons and
		// m_PopupStyle stay as the previous popup left them.
		foreach(Transform buttonObj in m_AlertFrame.GetComponentsInChildren<Transform>(true))
		{
			if(buttonObj.name == "z_back")
			{
				// z_back shows only for GAMEEXIT and PopUp_back_line only for every other type, so
				// exactly one of the two is visible.
				if(errortype != ALERTERROR_TYPE.GAMEEXIT)
					buttonObj.gameObject.SetActive(false);
				else
					buttonObj.gameObject.SetActive(true);
			}
			
			if(buttonObj.name == "PopUp_back_line")
			{
				if(errortype == ALERTERROR_TYPE.GAMEEXIT)
					buttonObj.gameObject.SetActive(false);
				else
					buttonObj.gameObject.SetActive(true);
			}

			if(buttonObj.name == "_bt_facebook")
			{
				// 5202 is the only code that can show this button, and only while
				// HonorShopAndFriendInvitePostActive returns true for HONORSHOP.
				if(errorcode == 5202)
				{
					if(SocialPostManager.instance.HonorShopAndFriendInvitePostActive(SocialPostManager.SOCIALSHARETYPE.HONORSHOP) == true)
					{
						buttonObj.gameObject.SetActive(true);
					}
					else
					{
						buttonObj.gameObject.SetActive(false);
					}
				}
				else
				{
					buttonObj.gameObject.SetActive(false);
				}
			}
			
			if(buttonObj.name == "error_code")
			{
				// The code label is cleared here; only ViewErrorCheckFrame writes a number into
				// it.
				buttonObj.GetComponent<UILabel>().text = string.Empty;
			}
			
			if(buttonObj.name == "_Title_Contents")
			{
				switch(errortype)
				{
				case ALERTERROR_TYPE.INAPPERROR:
					{
						// In-app errors also call CallC2SMopubHiddenSize before the title text is
						// set.
						ModuleManager.instance.CallC2SMopubHiddenSize();
						LocalizeManager.instance.SetLocalTextKey(buttonObj.gameObject, errorcode, addMsg);
					}
					break;
				case ALERTERROR_TYPE.REVIEWTYPE:
					{
						LocalizeManager.instance.SetLocalTextKey(buttonObj.gameObject, errorcode, addMsg);
					}
					break;
				case ALERTERROR_TYPE.GAMEEXIT:
					{
						buttonObj.gameObject.GetComponent<UILabel>().text = string.Empty;
					}
					break;
				default:
					{
						LocalizeManager.instance.SetLocalTextKey(buttonObj.gameObject, errorcode, addMsg);
					}
					break;
				}
			}

			switch(type)
			{
			// The no-button layout still uses the ONEBUTTON back style.
			case ALERTPOPUP_TYPE.ALERTNOTBUTTON:
				{
					if(buttonObj.name == "OK_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "Two_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "Not_Button")
						buttonObj.gameObject.SetActive(true);

					// 가로 배경 팝업 사이즈조절양이 다름
					m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;

				}
				break;
			case ALERTPOPUP_TYPE.ALERTONEBUTTON:
				{
					if(buttonObj.name == "Not_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "Two_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "OK_Button")
						buttonObj.gameObject.SetActive(true);

					// 가로 배경 팝업 사이즈조절양이 다름
					m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;
				}
				break;
			case ALERTPOPUP_TYPE.ALERTTWOBUTTON:
				{
					if(buttonObj.name == "Not_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "OK_Button")
						buttonObj.gameObject.SetActive(false);

					if(buttonObj.name == "Two_Button")
						buttonObj.gameObject.SetActive(true);

					// 가로 배경 팝업 사이즈조절양이 다름
					m_PopupStyle = POPUPBACKSTYLE.TWOBUTTON;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows the shared alert frame as an in-game error. The numeric code goes in the error_code
	/// label, the text comes from strIdx, and bButton picks OK_Button (true) or Not_Button (false).
	/// Nothing is shown or stored when m_AlertFrame is unassigned. The net-error frame and the net
	/// delay frame are always hidden.
	/// </summary>
	public void ViewErrorCheckFrame(int iErrorCode , String_Define.T_String strIdx, bool bButton = true )
	{
		if(!m_AlertFrame)
			return;

		if(m_NetErrorFrame)
		{
			m_NetErrorFrame.gameObject.SetActive(false);
		}
		
		if(m_DelayFrame)
		{
			// Only the reconnect string keeps m_DelayFrame visible behind the popup; every other
			// string hides it.
			if(strIdx != String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT)
				m_DelayFrame.gameObject.SetActive(false);
		}

		if(m_DelayFrameNet)
		{
			m_DelayFrameNet.gameObject.SetActive(false);
		}
		
		m_AlertFrame.gameObject.SetActive(true);
		// The type and error type are forced here, overriding whatever an earlier ViewAlertFrame
		// call set on the same frame.
		m_PopupType = ALERTPOPUP_TYPE.ALERTONEBUTTON;
		m_ErrorType = ALERTERROR_TYPE.INGAMEERROR;

		m_iErrorCode = iErrorCode;
		// Stored as an int so that CheckNetworkErrorFrame can compare it; -1 means no error popup.
		m_StrIdx = (int)strIdx;
		
		// Every descendant is visited, inactive ones included, and matched by exact GameObject
		// name. A child renamed in the prefab is silently skipped.
		foreach(Transform buttonObj in m_AlertFrame.GetComponentsInChildren<Transform>(true))
		{
			if(buttonObj.name == "z_back")
			{
				buttonObj.gameObject.SetActive(true);
			}
			
			if(buttonObj.name == "PopUp_back_line")
			{
				buttonObj.gameObject.SetActive(false);
			}
			
			if(buttonObj.name == "_Title_Contents")
			{
				LocalizeManager.instance.SetLocalTextKey(buttonObj.gameObject, strIdx );
			}
			
			if(buttonObj.name == "error_code")
			{
				buttonObj.GetComponent<UILabel>().text = iErrorCode.ToString();
			}
			
			if(buttonObj.name == "_bt_facebook")
			{
				buttonObj.gameObject.SetActive(false);
			}
			
			if(bButton)
			{
				if(buttonObj.name == "Not_Button")
					buttonObj.gameObject.SetActive(false);
				if(buttonObj.name == "Two_Button")
					buttonObj.gameObject.SetActive(false);
				if(buttonObj.name == "OK_Button")
					buttonObj.gameObject.SetActive(true);
			}
			else
			{
				if(buttonObj.name == "OK_Button")
					buttonObj.gameObject.SetActive(false);
				if(buttonObj.name == "Two_Button")
					buttonObj.gameObject.SetActive(false);
				if(buttonObj.name == "Not_Button")
					buttonObj.gameObject.SetActive(true);
				
			}
		}
		
		// ONEBUTTON is used even when bButton is false and Not_Button is shown.
		m_PopupStyle = POPUPBACKSTYLE.ONEBUTTON;
	}

	/// <summary>
	/// Resets the state that ErrorProcess and CheckNetworkErrorFrame read: code and string index to
	/// -1, popup type to ALERTPOPUPINIT, back style to NONE, and the back-button indices. Unlike
	/// HideAlertFrame, it leaves m_ErrorType as it was.
	/// </summary>
	public void HideViewErrorFrame()
	{
		m_AlertFrame.gameObject.SetActive(false);
		instance.m_PopupType = ALERTPOPUP_TYPE.ALERTPOPUPINIT;
		instance.SetPopupBackStyle(POPUPBACKSTYLE.NONE);
		m_iErrorCode = -1;
		m_StrIdx = -1;
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}
	
	/// <summary>
	/// Closes the error popup and the plain delay frame only while the alert frame is active and
	/// the stored string index is 9011. In every other case it does nothing.
	/// </summary>
	public void CheckNetworkErrorFrame()
	{
		if(m_AlertFrame.activeSelf == true)
		{
			// This compares against the numeric value of a String_Define.T_String member as stored
			// by ViewErrorCheckFrame. Renumbering that enum changes which popup this closes.
			if(m_StrIdx == 9011 )
			{
				HideDelayFrame();
				HideViewErrorFrame();
			}
		}
	}
	
	/// <summary>
	/// Chooses only the popup text and button layout for a code. The action taken afterwards lives
	/// in ErrorProcess, which reads the code stored here. Codes in the silent group show nothing
	/// and leave the stored code as it was.
	/// </summary>
	public void ViewErrorCheck ( int iErrorCode )
	{
		switch ( ( SysComManager.SYSTEM_ERROR ) iErrorCode )
		{ 
		// 앱 종료 팝업 공통
		// 시스템 의도된 실패
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAP_COST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BUILDING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRAIN:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_LEVEL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_TRAINING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGIC:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGICUP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GLOBAL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CARD_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_TREASURE_CHEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SPEND:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MATCH:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ARENA:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BIRTHSTONE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_BOT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_EXP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_GROWTH:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SKILL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE_EVENT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_NORMAL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_GACHA:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MANAGE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_EVENT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_ANALYZE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRADE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT:
		case SysComManager.SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_ARGUMENT:
		case SysComManager.SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_STATE:
		case SysComManager.SYSTEM_ERROR.SERVER_UNDEFINED_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_ACCOUNT:						
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_BUILDING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_MAP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_UNIT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_MAGIC:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_BATTLE_STEP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_SPEND_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD:
			{
				// Every code in this group quits the app in ErrorProcess.
				ViewErrorCheckFrame(iErrorCode, String_Define.T_String.TB_GAMEERROR_APPQUIT, true);
			}
			break;
			
		// 메인화면 이동 팝업 공통
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_SUB_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_UNCOMPLETE_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIN_QUEST_START:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASE_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST:
			{
				// ErrorProcess takes no action for this group beyond closing the popup. The three
				// hub codes in it are also given no retry.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_SERVER, true);
			}
			break;
			
		// 중복로그인 
		case SysComManager.SYSTEM_ERROR.SERVER_SESSION_KEY_UNBOUND:
			{
				// ErrorProcess quits on this code.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_DUPLICATION_LOGIN, true);
				
			}
			break;
			
		// 세션 연장 기간
		case SysComManager.SYSTEM_ERROR.SERVER_SESSION_KEY_EXPIRE:
			{
				// ErrorProcess reloads scene 3 on this code, in the same branch as the mail
				// errors.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_SEESION_ERROR, true);
			}
			break;

		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_TIMEOUT_BATTLE_BOOST:
			{
				// ErrorProcess calls Boost_Item_Manager.BattleBoostCheck on this code.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_BOOST_ITEM_ILEGAL, true);
			}

			break;
			
		// 그라운드전, 용병(기사단), 용사능력치, 진군의 닻, 강화로 생긴 오류 / 업데이트로 인한 코드 실행불가
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT:
			//String.Empty	Throw to client	용병 수	해당 아이디로는 용병을 고용할 수 없는 횟수에 도달함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER:
			//String.Empty	Throw to client		용병 요청 시에 EmployedUser와 현재 유저가 동일함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY:
			//String.Empty	Throw to client	용병 명수 제한	용병을 고용할 수 없는 조건에 만족하지 못함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY:
			//String.Empty	Throw to client	유닛	SlotIdx를 이용해 유닛에 숙련도를 올릴 수 있는 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL:
			//String.Empty	Throw to client	유닛	해당 레벨에서 강화할 수 있는 제한을 풀 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EQUIPPED_UNIT:
			//String.Empty	Throw to client		장착 중인 유닛은 판매 할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST:
			//String.Empty	Throw to client	돌림판 슬롯 확장 Cost	재료 슬롯 확장에 필요한 Cost가 유효하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX:
			//String.Empty	Throw to client	돌림판 슬롯 번호	유효하지 않은 material_slot_idx
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST:
			//String.Empty	Throw to client	브리징 슬랏 번호	유효하지 않은 유닛 또는 아이템의 slot_idx 또는 material_slot_idx
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAX_UNIT_LEVEL:
			//String.Empty	Throw to client	유닛 레벨	해당 유닛의 슬롯이 해당 레벨에 도달하지 못함 (예: 아이작 슬롯이 10레벨만을 가지고 10레벨의 유닛에 강화하려는 시도 등)
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST:
			//String.Empty	Throw to client	코인	유닛 강화에 지불할 코인 량이 적합하지 않음 (비정상적인 접근)
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_MATERIAL_TYPE:
			//String.Empty	Throw to client/	재료 Type	unit, item 외의 Type이 들어옴
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_HERO:
			//String.Empty	Throw to client	유닛	해당 유닛이 영웅이 아님
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE:
			//String.Empty	Throw to client	영웅악장	해당 영웅 악장은 더 이상 승급할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료 Type	해당 승급 재료의 Type이 적합하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료	해당 승급 재료의 obj_id가 유효하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료	해당 승급 재료의 obj_num가 충분하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER:
			//String.Empty	Throw to client	유닛 슬랏 번호	next_unit_slot_num을 잘못 입력함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER:
			//String.Empty	Throw to client	유닛 슬랏 번호	유닛 슬랏을 확장해 줄 수 있는 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IT_IS_HERO_SLOT:
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_COIN:
			//String.Empty	Throw to client	코인	보유한 코인이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_TURN:
			//String.Empty	Throw to client	턴	보유한 턴이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_GEM:
			//String.Empty	Throw to client	넵젤	넵젤정보가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_USER_LEVEL:
			//String.Empty	Throw to client	레벨	사용자의 레벨이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_USER_POPUL:
			//String.Empty	Throw to client	인구수	보유 인구수가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_CIRCLE_TOWER:
			//String.Empty	Throw to client	건물	보유한 서클 타워가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_FARM_BUILDING:
			//String.Empty	Throw to client	건물	보유한 곡창의 크기가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_LACK_CIRCLE:
			//String.Empty	Throw to client	건물	영지 건물이 부족하지만 못지은 건물이라 생산할 수 없음 (생산은 건물 다 습득해야함)
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_FUNCTIONALITY_BUILDING:
			//String.Empty	Throw to client	건물	기능 건물이 부족하지만 못지은 건물이라 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_BUSINESS_BUILDING:
//			String.Empty	Throw to client	건물	업무 건물이 부족하지만 못지은 건물이라 생산할 수 없음 업무 건물군 생산에 필요
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_COUPON:
			//String.Empty	Throw to client	쿠폰	보유한 쿠폰이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_FP:
			//String.Empty	Throw to client	FP	보유한 FP가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_TROPHY:
			//String.Empty	Throw to client	트로피	보유한 트로피가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_GRADE:
			//String.Empty	Throw to client	등급	용병(기사단)등급의 부족으로 고용불가
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY:
			//String.Empty	Throw to client	능력치	초기화할 능력치가 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_MAX_SKILL_POINT:
			//String.Empty	Throw to client	유저	남은 능력치 포인트가 0이 아님. 잘못된 테이블 설계- 고정값으로 지급하도록 수정
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT:
			//String.Empty	Throw to client	능력치	능력치 장착 슬롯이 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP:
			//IllegalInGameRequestException	Throw to client	유저	장착할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT:
			//IllegalInGameRequestException	Throw to client	유저	해당 능력치를 가지고 있지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT:
			//Throw to client	능력치	능력치가 이미 최대값
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT:
			//IllegalInGameRequestException	Throw to client	유저	포인트가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL:
			//IllegalInGameRequestException	Throw to client	유저	전제조건 능력치가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_SKILL_POINT:
			//to client	능력치	능력치가 이미 100
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT:
			//to client	능력치	포인트가 100을 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL:
			//to client	아이템 레벨	해당 레벨에서 강화할 수 있는 제한을 풀 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_ITEM_REMOVE:
			//to client	아이템	강화하려는 아이템 리스트에 문제가 있음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL:
			//to client	아이템	장착 중 답은 판매 불가
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER:
			//String.Empty	Throw to client	아이템 슬랏 번호	ItemSlotNum을 잘못 입력함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER:
			//String.Empty	Throw to client	아이템 슬랏 번호	아이템 슬랏을 최대치까지 확장함
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP:
			//String.Empty	Throw to client	-	해당 아이템은 장착 할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT:
			//String.Empty	Throw to client	-	아이템 슬롯 용량이 초과됨
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER:
			//String.Empty	Throw to client	-	아이템 누적 갯수 용량이 초과됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT:
			//to client	-	전체 보유 유닛이 최대치에 도달함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT:
			//to client	-	동일한 유닛을 보유할 수 있는 한계 수량을 초과함		
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_SAME_RANK_CLASS:						
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD:						
			{
				// ErrorProcess reloads scene 3 for this group. The exceptions are
				// SERVER_ERROR_IT_IS_HERO_SLOT and the two rank codes, which quit.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NOTMATCHING, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_NOT_EXIST:
			//to client	메일	해당 메일이 터미네이트됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_PERMISSION:
			//to client	메일	메일 받을 자격이 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_ILLEGAL_FUNCTION:
			//String.Empty	Throw to client	메일	메일에 포함된 함수 수행 실패
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_UNDEFINED_FUNCTION_TYPE:
			//String.Empty	Throw to client	메일	예상치 못한 함수 수행 타입 요청됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_SEND_MAIL_TO_ME:
			//to client		본인에게 향한 메일은 조건이 충족되어도 받을 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_PRESENT:
			//to client	메일		아이템 GetPresent 명령 이슈 생기에 따라 조건이 충족되어도 받을 수 없음
			{
				// ErrorProcess reloads scene 3 for all of the mail codes.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_MAIL, true);
			}
			break;
			
		
		// 프로세스 타지 않도록 아무 처리도 하지 않음
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_INFO:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REMOVED_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_GUEST_DISABLED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVALID_PUSH_PARAM_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_NOTIFICATION:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_OPTION_DISABLED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MARKET_REVIEW:
			break;
		
		// 시스템 예상치 못한 조건 체크
		case SysComManager.SYSTEM_ERROR.SERVER_UNKNOWN_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_REQUIRED_PARAM_NOT_EXIST:
		case SysComManager.SYSTEM_ERROR.SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST:
		case SysComManager.SYSTEM_ERROR.SERVER_DB_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ILLEGAL_LOGIN_KEY:
		case SysComManager.SYSTEM_ERROR.SERVER_COMMAND_TIME_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_COMMAND:				//NOT_EXIST_COMMAND
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_ARGUMENT:			//서버 알지 못하는 예상치 못한 조건
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_STATE:			//서버 알지 못하는 예상치 못한 조건
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION:
		case SysComManager.SYSTEM_ERROR.SERVER_RESOURCE_FILE_NOT_EXIST:
		case SysComManager.SYSTEM_ERROR.SERVER_HACKING_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASED_ARENA:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_USER_SLOT_NUMBER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_USER_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_UNIT_OF_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ALLIANCE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ADVENTURER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_TAKE_BONUS:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ENEMY:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER:
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RECEIVE_NULL:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_PRICE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_BIND_NOT_PAIR:
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_FAILCOUNT_OVER:
		// 해킹 체크
		case SysComManager.SYSTEM_ERROR.CLITEN_HACKING_ERROR:
			{
				// ErrorProcess quits for every code in this group.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_UNKNOWN, true);
			}
			break;	

		// 재접속 실패 카운트
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER:
			{
				// The order matters here. HideViewErrorFrame first clears the code and string
				// index of any earlier popup. ViewErrorCheckFrame then stores RESEND_COUNTOVER
				// again, and ErrorProcess reloads the scene on that code.
				HideViewErrorFrame();
				
				NetProcManager.instance.setInit();
				
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_FRIEND_SAME_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER:
			{
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_ALREAY_FRIEND, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_FRIEND:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ALLIANCE:
			{
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NOT_FRIEND, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURERS:
			{
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_ALREAY_NOT_ADVENTURE, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER:
			{
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_MAX_FRIEND, true);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_FACEBOOK_BIND:
			{
				// ErrorProcess does nothing for these hub server codes beyond closing the popup.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, true);
			}
			
			break;
		case SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR:
			{
				// ErrorProcess restarts the CDN download for these codes instead of quitting.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_END, true);
			}
			
			break;
			
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:
			{
				// With bButton false, these reconnect popups show Not_Button instead of OK_Button.
				// ErrorProcess adds nothing for them, because their retry comes from
				// Hub2ErrorProcess.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT, false);
			}
			break;
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_ERROR:
			{
				// The plain delay frame is shown first, and it stays visible because
				// ViewErrorCheckFrame leaves m_DelayFrame on for the reconnect string.
				// ErrorProcess has an empty case for this code, so the delay frame is still up
				// after the popup is closed.
				ViewDelayFrame("SYSTEM_ERROR.CLIENT_PACKET_ERROR");
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT, false);
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_SHUTDOWN_CLIENT:
			{
				// Shown without the OK button. ErrorProcess quits on this code.
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_GAMEERROR_SERVER_SERVICE_CHECKING, false);
			}
			break;
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED:
			{
				ViewErrorCheckFrame( iErrorCode, String_Define.T_String.TB_HUBERROR_DEVICE_USER_DENIED, false);
			}
			break;
		default:
			{
				// An unlisted code is stored and shown as -9999 rather than as received.
				// ErrorProcess then takes its quitting default branch.
				ViewErrorCheckFrame( -9999, String_Define.T_String.TB_GAMEERROR_UNKNOWN, true);
			}
			break;
		}
	}
	
	
//	ErrorCode
//	-999	Throw to client	client	알 수 없는 에러 - 에러 이슈화하여 진행
//	-9999		client	알 수 없는 에러 - 서버와 연결된 에러 또는 별도의 셋팅값 이 필요함		
//	-1				정의되어 있지 않은 고유 상수 정의시시
//	C2SException	Throw to client		전달한 파라미터가 재정의된 후 전달됨 CommandNameOrJsonDataCall을 이용해 전달해예하는 JsonData 중 하나가 존재하지 않음
//	SimpleErrorCodeException	Throw to client	시스템	System 요소와 관련된 예상치 못한 결과
//			제약 조건			분류
//	SqlException		시스템	DB 접속 실패. 별도처리 부분임
	public int GetAlertErrorCode()
	{
		// Returns -1 after HideViewErrorFrame or before any popup. After HideAlertFrame it still
		// returns the last code.
		return m_iErrorCode;
	}
	
	public void InitHubErrorCount()
	{
		m_iHubErrorCount = 0;
	}
	
	/// <summary>
	/// Resends the hub request that failed, picked by its CLIENT_HUB_* code. Any other code matches
	/// no case here and returns at once, which is why ErrorProcess can call this for every code.
	/// </summary>
	private void Hub2ErrorProcess( SYSTEM_ERROR eHubErrorCode )
	{
		switch(eHubErrorCode)
		{
		case SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:	
			// Every retry shows the plain delay frame before its request. Nothing in this method
			// hides it again except the capped "user/me" branch.
			ViewDelayFrame("DeviceRegisterdCallback");
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("device/registered", string.Empty, C2SHub2Manager.instance.gameObject, "DeviceRegisterdCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:			
			ViewDelayFrame("GetHubUserInfoCallback");
			// The "user/me" request is retried at most twice per run of failures. With
			// m_iHubErrorCount at 0 or 1, a request goes out and the count rises. At 2 the count
			// goes back to 0, the delay frame is hidden, and no request is sent. InitHubErrorCount
			// resets this count from outside. The other hub cases in this switch retry with no
			// limit.
			if( m_iHubErrorCount < 2 )
			{
				C2SHub2Plugin.C2SHub.plugin.AsyncRequest("user/me",string.Empty, C2SHub2Manager.instance.gameObject,"GetHubUserInfoCallback");
				m_iHubErrorCount++;
			}
			else
			{
				m_iHubErrorCount = 0;
				HideDelayFrame("GetHubUserInfoCallback");
			}
			break;
		case SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:		
			ViewDelayFrame("GetHubGameFriendCallback");
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("friends/game",string.Empty, C2SHub2Manager.instance.gameObject,"GetHubGameFriendCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:			
			ViewDelayFrame("CreateGuestCallback");
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("guest/create",string.Empty, C2SHub2Manager.instance.gameObject,"CreateGuestCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:		
			ViewDelayFrame("GuestLoginCallback");
			string strGuestUid = C2SHub2Manager.instance.GetGuestUID().ToString();
			// The guest uid goes in unquoted, as a JSON number. For example, a uid of 12345 gives
			// the body {"guest_uid":12345}.
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + strGuestUid + "}", C2SHub2Manager.instance.gameObject, "GuestLoginCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:	
			ViewDelayFrame("RequestUidCallback");
			C2SHub2Plugin.C2SHub.plugin.GuestAcquireUid(C2SHub2Manager.instance.gameObject, "RequestUidCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:		
			ViewDelayFrame("GetHubOtherFirendCallback");
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("friends/other",string.Empty, C2SHub2Manager.instance.gameObject,"GetHubOtherFriendCallback");
			break;
		// Invitation-list, app-invitation and logout failures send no retry. ViewErrorCheck shows
		// no popup for the invitation-list code.
		case SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
			break;
		case SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
			ViewDelayFrame("RequestHubFriendCallback");								
			// Both the request and accept retries post to "friends/request". They differ only in
			// the body (GetRequestFriendUID or GetAcceptFriendUID) and in the callback method
			// name.
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("friends/request", C2SHub2Manager.instance.GetRequestFriendUID(), C2SHub2Manager.instance.gameObject, "RequestHubFriendCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR:
			ViewDelayFrame("AcceptHubFriendCallback");	
			C2SHub2Plugin.C2SHub.plugin.AsyncRequest("friends/request", C2SHub2Manager.instance.GetAcceptFriendUID(), C2SHub2Manager.instance.gameObject, "AcceptHubFriendCallback");	
			break;
		case SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
			break;
		case SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
			break;
		case SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:	
			ViewDelayFrame("FacekbookBindHubWebCallback");			
			C2SHub2Plugin.C2SHub.plugin.ShowDialog("home", C2SHub2Manager.instance.gameObject, "FacekbookBindHubWebCallback");
			break;
		case SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
			break;
			// A denied hub user has the network state reset and the app quits. ErrorProcess has no
			// case for this code, so its default branch repeats both calls.
			case SYSTEM_ERROR.CLIENT_HUB_DENIED:
			NetProcManager.instance.setInit();
			Application.Quit();
			break;
		}
	}
	
	
	
	/// <summary>
	/// ErrorProcess acts on the code stored in m_iErrorCode by the last ViewErrorCheckFrame or
	/// ViewAlertFrame call, not on an argument. Hub2ErrorProcess runs first for every code, so a
	/// hub code has its retry request sent before the switch below, which then does nothing for it.
	/// HideViewErrorFrame at the end puts the stored code back to -1. A second call with no new
	/// popup in between therefore falls to the default branch and quits.
	/// </summary>
	public void ErrorProcess()
	{
		Hub2ErrorProcess( ( SYSTEM_ERROR ) m_iErrorCode );
		
		// The groups here do not match the ViewErrorCheck groups one to one.
		// SERVER_ERROR_IT_IS_HERO_SLOT, SERVER_ERROR_NOT_SAME_RANK_CLASS and
		// SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD get the mismatch popup there but quit here.
		// SERVER_HACKING_ERROR gets the unknown-error popup there and quits here.
		// SERVER_SESSION_KEY_EXPIRE reloads the scene here with the mail group. When a code moves,
		// check both switches.
		switch ( ( SysComManager.SYSTEM_ERROR ) m_iErrorCode )
		{ 
		// 앱 종료 팝업 공통
		// 시스템 의도된 실패
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAP_COST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BUILDING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRAIN:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_LEVEL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_ITEM_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_TRAINING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGIC:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MAGICUP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GLOBAL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_ITEM_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SUB_COIN_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CASH_PRODUCT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_CARD_DROP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_TREASURE_CHEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_TREASURE_CHEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UNIT_COLLECTION:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SET_OPTION:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ITEM_SPEND:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MATCH:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ARENA:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HONOR_PRODUCT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_BIRTHSTONE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_PVP_BOT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_EXP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_UPGRADE_CENTER_SLOT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_GROWTH:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_SKILL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_STAGE_EVENT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_NORMAL:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_GACHA:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_MANAGE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_DROP_EVENT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_HERO_ANALYZE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_GRADE:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_STATIC_ADD_SKILL_EFFECT:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IT_IS_HERO_SLOT:
		case SysComManager.SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_ARGUMENT:
		case SysComManager.SYSTEM_ERROR.SERVER_INGAME_ILLEGAL_STATE:
		case SysComManager.SYSTEM_ERROR.SERVER_UNDEFINED_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_HACKING_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_ACCOUNT:						
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_BUILDING:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_MAP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_UNIT:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_MAGIC:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_BATTLE_STEP:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_SPEND_ITEM:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_SAME_RANK_CLASS:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IMPOSSIBLE_TAKE_RANK_REWARD:
		case SysComManager.SYSTEM_ERROR.CLITEN_HACKING_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_SCENARIO_STAGE_STATUS_IS_NOT_REWARD:
			{
				// Quits for these codes, resetting the network state first.
				NetProcManager.instance.setInit();
				Application.Quit();
			}
			break;
		
		// 대신 팝업 공통
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBAPPINVITATIONCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_MAIN_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_EXIST_SUB_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_UNCOMPLETE_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIN_QUEST_START:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASE_QUEST:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST:
		// For CLIENT_PACKET_ERROR only the popup closes. The delay frame shown by ViewErrorCheck
		// stays up.
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_ERROR:
			{
			}
			break;
			
		// 화면 갱신 요청 공통 
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EMPLOYED_MERCENARY_COUNT:
			//String.Empty	Throw to client	용병 수	해당 아이디로는 용병을 고용할 수 없는 횟수에 도달함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_EMPLOY_MERCENARY_TO_SAME_USER:
			//String.Empty	Throw to client		용병 요청 시에 EmployedUser와 현재 유저가 동일함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_EMPLOY_MERCENARY:
			//String.Empty	Throw to client	용병 명수 제한	용병을 고용할 수 없는 조건에 만족하지 못함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_UNIT_MASTERY:
			//String.Empty	Throw to client	유닛	SlotIdx를 이용해 유닛에 숙련도를 올릴 수 있는 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_UNIT_LEVEL:
			//String.Empty	Throw to client	유닛	해당 레벨에서 강화할 수 있는 제한을 풀 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EQUIPPED_UNIT:
			//String.Empty	Throw to client		장착 중인 유닛은 판매 할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_COST:
			//String.Empty	Throw to client	돌림판 슬롯 확장 Cost	재료 슬롯 확장에 필요한 Cost가 유효하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_EXPANSION_MATERIAL_SLOT_IDX:
			//String.Empty	Throw to client	돌림판 슬롯 번호	유효하지 않은 material_slot_idx
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MATERIAL_LIST:
			//String.Empty	Throw to client	브리징 슬랏 번호	유효하지 않은 유닛 또는 아이템의 slot_idx 또는 material_slot_idx
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAX_UNIT_LEVEL:
			//String.Empty	Throw to client	유닛 레벨	해당 유닛의 슬롯이 해당 레벨에 도달하지 못함 (예: 아이작 슬롯이 10레벨만을 가지고 10레벨의 유닛에 강화하려는 시도 등)
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_STRENGTHEN_UNIT_COIN_COST:
			//String.Empty	Throw to client	코인	유닛 강화에 지불할 코인 량이 적합하지 않음 (비정상적인 접근)
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_MATERIAL_TYPE:
			//String.Empty	Throw to client	/	재료 Type	unit, item 외의 Type이 들어옴
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_HERO:
			//String.Empty	Throw to client	유닛	해당 유닛이 영웅이 아님
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EVOLVE:
			//String.Empty	Throw to client	영웅악장	해당 영웅 악장은 더 이상 승급할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_TYPE_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료 Type	해당 승급 재료의 Type이 적합하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_ID_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료	해당 승급 재료의 obj_id가 유효하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MATERIAL_OBJ_NUM_ON_EVOLVE_MATERIAL_SLOT:
			//String.Empty	Throw to client	재료	해당 승급 재료의 obj_num가 충분하지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_UNIT_SLOT_NUMBER:
			//String.Empty	Throw to client	유닛 슬랏 번호	next_unit_slot_num을 잘못 입력함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_UNIT_SLOT_NUMBER:
			//String.Empty	Throw to client	유닛 슬랏 번호	유닛 슬랏을 확장해 줄 수 있는 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_COIN:
			//String.Empty	Throw to client	코인	보유한 코인이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_TURN:
			//String.Empty	Throw to client	턴	보유한 턴이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_GEM:
			//String.Empty	Throw to client	넵젤	넵젤정보가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_USER_LEVEL:
			//String.Empty	Throw to client	레벨	사용자의 레벨이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_USER_POPUL:
			//String.Empty	Throw to client	인구수	보유 인구수가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_CIRCLE_TOWER:
			//String.Empty	Throw to client	건물	보유한 서클 타워가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_FARM_BUILDING:
			//String.Empty	Throw to client	건물	보유한 곡창의 크기가 부족해서 건설이나 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_LACK_CIRCLE:
			//String.Empty	Throw to client	건물	영지 건물이 부족하지만 못지은 건물이라 생산할 수 없음 (생산은 건물 다 습득해야함)
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_FUNCTIONALITY_BUILDING:
			//String.Empty	Throw to client	건물	기능 건물이 부족하지만 못지은 건물이라 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_BUSINESS_BUILDING:
			//String.Empty	Throw to client	건물	업무 건물이 부족하지만 못지은 건물이라 생산할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_COUPON:
			//String.Empty	Throw to client	쿠폰	보유한 쿠폰이 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_FP:
			//String.Empty	Throw to client	FP	보유한 FP가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LACK_TROPHY:
			//String.Empty	Throw to client	트로피	보유한 트로피가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_LIMIT_GRADE:
			//String.Empty	Throw to client	등급	용병(기사단)등급의 부족으로 고용불가
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESET_SKILL_EMPTY_SKILL_INVENTORY:
			//String.Empty	Throw to client	능력치	초기화할 능력치가 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_MAX_SKILL_POINT:
			//String.Empty	Throw to client	유저	남은 능력치 포인트가 0이 아님. 잘못된 테이블 설계- 고정값으로 지급하도록 수정
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_EQUIP_SLILL_SLOT:
			//String.Empty	Throw to client	능력치	능력치 장착 슬롯이 한계를 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_IS_NOT_ABLE_TO_EQUIP:
			//IllegalInGameRequestException	Throw to client	유저	장착할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DO_NOT_HAVE_ADD_SKILL_EFFECT:
			//IllegalInGameRequestException	Throw to client	유저	해당 능력치를 가지고 있지 않음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_ADD_SKILL_EFFECT:
			//Throw to client	능력치	능력치가 이미 최대값
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_MEET_SKILL_POINT:
			//IllegalInGameRequestException	Throw to client	유저	포인트가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVEST_SKILL_FAIL_NOT_EXIST_CONDITION_SKILL:
			//IllegalInGameRequestException	Throw to client	유저	전제조건 능력치가 부족함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MAX_SKILL_POINT:
			//to client	능력치	능력치가 이미 100
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ERROR_ALREADY_MAX_SKILL_POINT:
			//to client	능력치	포인트가 100을 초과함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_CLEAR_LIMIT_ITEM_LEVEL:
			//to client	아이템 레벨	해당 레벨에서 강화할 수 있는 제한을 풀 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_ITEM_REMOVE:
			//to client	아이템	강화하려는 아이템 리스트에 문제가 있음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ITEM_IS_NOT_ABLE_TO_SELL:
			//to client	아이템	장착 중 답은 판매 불가
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_NEXT_ITEM_SLOT_NUMBER:
			//String.Empty	Throw to client	아이템 슬랏 번호	ItemSlotNum을 잘못 입력함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_NEXT_ITEM_SLOT_NUMBER:
			//String.Empty	Throw to client	아이템 슬랏 번호	아이템 슬랏을 최대치까지 확장함
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_CAN_NOT_EQUIP:
			//String.Empty	Throw to client	-	해당 아이템은 장착 할 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_SLOT:
			//String.Empty	Throw to client	-	아이템 슬롯 용량이 초과됨
		case SysComManager.SYSTEM_ERROR.SERVER_INVENTORY_ITEM_LIMIT_ACCUMULATE_NUMBER:
			//String.Empty	Throw to client	-	아이템 누적 갯수 용량이 초과됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_UNIT_COUNT:
			//to client	-	전체 보유 유닛이 최대치에 도달함
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_MAX_SINGLE_UNIT_COUNT:
			//to client	-	동일한 유닛을 보유할 수 있는 한계 수량을 초과함		
			{
				// Clears the loaded flag and sets GAME_START_WAIT before scene 3 loads, then
				// resets the network state. The mail and resend branches repeat these same four
				// steps.
				GameLoopManager.instance.SetGameLoadedFlag(false);
				GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
				Application.LoadLevel(3);
				NetProcManager.instance.setInit();
			}
			break;

		// 메일 공통처리 
		case SysComManager.SYSTEM_ERROR.SERVER_SESSION_KEY_EXPIRE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_NOT_EXIST:
			//to client	메일	해당 메일이 터미네이트됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_PERMISSION:
			//to client	메일	메일 받을 자격이 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_MAIL_ILLEGAL_FUNCTION:
			//String.Empty	Throw to client	메일	메일에 포함된 함수 수행 실패
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_UNDEFINED_FUNCTION_TYPE:
			//String.Empty	Throw to client	메일	예상치 못한 함수 수행 타입 요청됨
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_SEND_MAIL_TO_ME:
			//to client		본인에게 향한 메일은 조건이 충족되어도 받을 수 없음
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_RESTRICTION_PRESENT:
			//to client	메일		아이템 GetPresent 명령 이슈 생기에 따라 조건이 충족되어도 받을 수 없음
			{
				GameLoopManager.instance.SetGameLoadedFlag(false);
				GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);	
				Application.LoadLevel(3);
				NetProcManager.instance.setInit();
			}
			break;

			
		// 기타 에러 SERVER_ERROR_EMPTY_PUSH_INFO
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_INFO:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_PUSH_MESSAGE_INFO:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REMOVED_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_GUEST_DISABLED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_INVALID_PUSH_PARAM_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_EMPTY_NOTIFICATION:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_OPTION_DISABLED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_MARKET_REVIEW:
			break;
		
		// 시스템 예상치 못한 조건 체크
		case SysComManager.SYSTEM_ERROR.SERVER_UNKNOWN_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_REQUIRED_PARAM_NOT_EXIST:
		case SysComManager.SYSTEM_ERROR.SERVER_COMMAND_NAME_OR_JSON_DATA_NOT_EXIST:
		case SysComManager.SYSTEM_ERROR.SERVER_DB_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_ILLEGAL_LOGIN_KEY:
		case SysComManager.SYSTEM_ERROR.SERVER_COMMAND_TIME_ERROR:
		case SysComManager.SYSTEM_ERROR.SERVER_NOT_EXIST_COMMAND:				//NOT_EXIST_COMMAND
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_ARGUMENT:			//서버 알지 못하는 예상치 못한 조건
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_STATE:			//서버 알지 못하는 예상치 못한 조건
		case SysComManager.SYSTEM_ERROR.SERVER_SYSTEM_ILLEGAL_RESOURCE_VERSION:
		case SysComManager.SYSTEM_ERROR.SERVER_RESOURCE_FILE_NOT_EXIST:
		// These two quit here, although ViewErrorCheck gives each its own popup string.
		case SysComManager.SYSTEM_ERROR.SERVER_SHUTDOWN_CLIENT:
		case SysComManager.SYSTEM_ERROR.SERVER_SESSION_KEY_UNBOUND:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_RELEASED_ARENA:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_BIRTHSTONE_NUMBER_GROUND_BATTLE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_USER_SLOT_NUMBER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_UNIT_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALLIES_SLOT_USER_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_UNIT_OF_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ALLIANCE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_DUPLECATE_ADVENTURER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_TAKE_BONUS:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_TREASURECHEST_IDX:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ENEMY:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_OPENED_TREASURECHEST_IDX:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_BATTLE_FRIEND_TIME_NOT_ELAPSE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_USER:
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RECEIVE_NULL:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_TYPE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ILLEGAL_PAY_PRICE:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_MIGRATION_TARGET:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_BIND_NOT_PAIR:
		case SysComManager.SYSTEM_ERROR.CLIENT_PACKET_FAILCOUNT_OVER:
			{
				NetProcManager.instance.setInit();
				Application.Quit();
			}
			break;	
			
		// 재접속 실패 카운트
		case SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER:
			{
				GameLoopManager.instance.SetGameLoadedFlag(false);
				GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);	
				Application.LoadLevel(3);
				NetProcManager.instance.setInit();
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_FRIEND_SAME_USER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_REQUEST_ALLIANCE_SAME_USER:
			{
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_FRIEND:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ALLIANCE:
			{
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_NOT_EXIST_ADVENTURERS:
			{
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_FRIEND_OTHER:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_LIMIT_OVER_ALLIANCE_OTHER:
			{
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_SESSION_VERIFY_FAILED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_HUB_GUEST_CHECK_BIND_FAILED:
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_ALREADY_FACEBOOK_BIND:
			{
			}
			break;
		case SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR:
			{				
				// StopAllCoroutines stops only the coroutines started on this SysComManager,
				// before CDNManager begins a new run.
				StopAllCoroutines();
				
				CDNManager.instance.StartCDNGame();				
			}
			break;
			
		case SysComManager.SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR:
			{				
				StopAllCoroutines();
				
				CDNManager.instance.RetryDownAssetStartGame();			
			}
			break;
			
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR:
		case SysComManager.SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR:
			{
				// case 문 밖에서 재시도 & 팝업 이미 후행으로 붙어있음
			}
			break;
		case SysComManager.SYSTEM_ERROR.SERVER_ERROR_TIMEOUT_BATTLE_BOOST:
			{
				// This is the only code whose follow-up is the boost check; the popup closes
				// afterwards as for every other code.
				Boost_Item_Manager.instance.BattleBoostCheck();
			}
			
			break;
		// Any code with no case lands here and the app quits. That covers -9999, which
		// ViewErrorCheck stores for every unlisted code, and the -1 left by HideViewErrorFrame. It
		// also covers CLIENT_HUB_DENIED, which Hub2ErrorProcess has already quit on, so setInit
		// and Quit run twice for it.
		default:
			{
				NetProcManager.instance.setInit();
				Application.Quit();
			}
			break;
		}
		// Runs after every branch, the quitting ones included, because Application.Quit returns to
		// the caller. It resets the stored code and string index to -1 and resets the back-button
		// indices.
		HideViewErrorFrame();
	}
}
