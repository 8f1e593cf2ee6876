/*
 * Carries a cash-product purchase from the store result to the game server and handles the reply,
 * keeping one pending purchase record as JSON under the BuyPodInfo key through SecretManager.
 * SendPaketMake writes the product and ticket ids before the store purchase. The Apple, Google and
 * tstore send methods then read that record, attach the store's receipt data, write the full
 * packet back and queue a BUY_CASH_PRODUCT request. ReSendPacketCheck and
 * ResendBuyCashPodSendMessage let a stored packet that has receipt data be queued again.
 * ReceiveMessage clears the record on success and on two error codes, and the flags set along the
 * way are read back through the getters.
 */
using UnityEngine;


/// <summary>
/// A single instance lives on a persistent GameObject, and callers reach it through instance.
/// </summary>
public class BuyCashPodPacket : MonoBehaviour {
	/// <summary>
	/// Set true only by a ReceiveMessage reply with error code 0, and reset to false by the methods
	/// that queue a request, so it tells whether the latest reply succeeded.
	/// </summary>
	private bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Set true when a store send method finds a pending record while InAppRestore is false; only
	/// SetRestoreProcess changes it otherwise.
	/// </summary>
	private bool m_bRestoreProcess;
	/// <summary>
	/// Latched true when the product's cash info has bInstant set or iInstant above 0; only
	/// InitInstantItem sets it back to false.
	/// </summary>
	private bool m_bInstantItem;
	/// <summary>
	/// An int holding the iEventType of the product's cash info, taken from the last purchase send
	/// that reached the lookup.
	/// </summary>
	private int m_bEventInstantItem;

	
	private static BuyCashPodPacket s_Instance = null;
	public static BuyCashPodPacket instance
	{
		get
		{
			// The getter looks for an existing component in the scene first and creates a new
			// GameObject only when none is found.
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(BuyCashPodPacket)) as BuyCashPodPacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("BuyCashPodPacket");
					s_Instance = container.AddComponent(typeof(BuyCashPodPacket)) as BuyCashPodPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Drops the static reference when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake()
	{
		// Keeps this object across scene loads, so its flags and the instance reference survive
		// scene changes.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}




	/// <summary>
	/// Stores only the product and ticket ids as the pending record, with the receipt fields left
	/// null, and sends nothing. The store send methods later read these ids back when InAppRestore
	/// is false. Returns true on every call.
	/// </summary>
	public bool SendPaketMake(int iStaticCashProductId, int iTicketId)
	{
		SendPacket	kSendData = new SendPacket();
		kSendData.iStaticCashProductId				= iStaticCashProductId;
		kSendData.iTicketId							= iTicketId;
		
		string strSeedMessage = JsonFx.Json.JsonWriter.Serialize(kSendData);
		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", strSeedMessage);
		
		ModuleManager.instance.Logger("InApp Step6. SendPaketMake", "5.SendPaketMake - " + strSeedMessage, "");

		
		return true;
	}

	/// <summary>
	/// True when the pending record's apple receipt, google receipt or tstore szSigndata is
	/// non-null. False when the record is an empty string or holds none of these.
	/// </summary>
	public bool ReSendPacketCheck()
	{
		string strMessageCheck = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
		if(!strMessageCheck.Equals(System.String.Empty))
		{
			SendPacket kReceiveData	= JsonFx.Json.JsonReader.Deserialize<SendPacket>(strMessageCheck);
			if(kReceiveData.apple.szReceipt != null || kReceiveData.google.szReceipt != null || kReceiveData.tstore.szSigndata != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Re-queues the stored packet with a fresh command time, copying the ids and all three receipt
	/// blocks as stored. With no stored record nothing is sent, but the success flag is still
	/// cleared. The record itself is left in place until a reply clears it.
	/// </summary>
	public void ResendBuyCashPodSendMessage()
	{
		string strMessageCheck = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
		if(!strMessageCheck.Equals(System.String.Empty))
		{
			SendPacket kReceiveData	= JsonFx.Json.JsonReader.Deserialize<SendPacket>(strMessageCheck);

			SendPacket kSendData = new SendPacket();
			kSendData.iCommandTime						= UserManager.instance.GetCommandTime();
			kSendData.iStaticCashProductId				= kReceiveData.iStaticCashProductId;
			kSendData.iTicketId							= kReceiveData.iTicketId;
			kSendData.apple								= kReceiveData.apple;
			kSendData.google							= kReceiveData.google;
			kSendData.tstore							= kReceiveData.tstore;

			// Without post mode the packet goes out as a serialized JSON string; in post mode the
			// packet object itself is handed to addInterruptPostPacket. Every send in this file
			// follows the same switch.
			if( !SettingManager.instance.GetPostUse() )
			{
				string strSeedMessage = JsonFx.Json.JsonWriter.Serialize(kSendData);
				NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, strSeedMessage);
			}
			else
			{
				NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, kSendData);
			}
		}
		else
		{
		}

		m_bReceiveSuccessFlag = false;
	}
	
	/// <summary>
	/// Sends a purchase carrying ids only and no receipt, storing it as the pending record first.
	/// It then latches the instant flag and event type from the product's cash info, as the store
	/// methods do.
	/// </summary>
	public void TestBuyCashPodSendMessage(int iStaticCashProductId, int iTicketId)
	{
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();
		kSendData.iStaticCashProductId				= iStaticCashProductId;
		kSendData.iTicketId							= iTicketId;
		
		string strSeedMessage = JsonFx.Json.JsonWriter.Serialize(kSendData);

		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", strSeedMessage);
		
		if( !SettingManager.instance.GetPostUse() )
		{
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, strSeedMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, kSendData);
		}

		if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
		{
			m_bInstantItem	= true;
		}
		
		m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
		
		m_bReceiveSuccessFlag = false;

	}
	

	/// <summary>
	/// Builds the Apple server request. Ids come from the arguments when InAppRestore is true and
	/// from the pending record otherwise. With neither, the record is cleared, the in-app flags are
	/// reset, InAppDataClear, InAppFinish and InitEventItemID are called, and nothing is sent.
	/// </summary>
	public void AppleBuyCashPodSendMessage(int iStaticCashProductId, int iTicketId, string szReceipt, bool InAppRestore)
	{
		string strMessageCheck = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();

		// Restore path: the ids come from the arguments, so the pending record is not consulted.
		if(InAppRestore)
		{
			kSendData.iStaticCashProductId			= iStaticCashProductId;
			kSendData.iTicketId						= iTicketId;
			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
		}
		else if(!strMessageCheck.Equals(System.String.Empty))
		{
			SendPacket kReceiveData	= JsonFx.Json.JsonReader.Deserialize<SendPacket>(strMessageCheck);
			kSendData.iStaticCashProductId			= kReceiveData.iStaticCashProductId;
			kSendData.iTicketId						= kReceiveData.iTicketId;
			ModuleManager.instance.CallC2SInAppSwitchProcess(true);
			ModuleManager.instance.CallC2SInAppResendProcess(true);
			
			// The product id is mapped to an item id to find the use-item table whose szName fills
			// the alert text.
			int itemid = CashManager.instance.GetCashProductIDtoItemID(kReceiveData.iStaticCashProductId);
			UseItemTable table	= TableManager.instance.GetUseItemTableOnStaticId( itemid );

			// An open EVENT_COMPLEXBOX popup is destroyed before the alert is shown.
			if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX)
			{
				Ui_Link.instance.Destroy_Popup_Card();
			}
			m_bRestoreProcess = true;
			// The instant and event-type lookups use the iStaticCashProductId argument, not the id
			// read from the record.
			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
			SysComManager.instance.ViewAlertFrame( 8012,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[]{table.szName} );
		}
		else
		{
			SetBuyPodInfoInit();
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			ModuleManager.instance.CallC2SInAppDataClear();
			ModuleManager.instance.CallC2SInAppFinish();
			ModuleManager.instance.CallC2SInitEventItemID();
			
			return;
		}

		// Only the apple block gets data; google and tstore keep their null fields.
		kSendData.apple.szReceipt					= szReceipt;
		
		// The record is cleared and rewritten as the full packet with its receipt.
		// ReSendPacketCheck then returns true, and ResendBuyCashPodSendMessage can re-queue the
		// packet until ReceiveMessage clears it.
		SetBuyPodInfoInit();
		strMessageCheck = JsonFx.Json.JsonWriter.Serialize(kSendData);
		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", strMessageCheck);

		if( !SettingManager.instance.GetPostUse() )
		{
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, strMessageCheck);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, kSendData);
		}


		
		ModuleManager.instance.Logger("InApp Step9. BuyCashPodSendMessage", "9.server to buyInfo :" + strMessageCheck, "");
		
		// Cleared so that GetReceiveSuccessFlag reports false until a success reply to this
		// request is handled.
		m_bReceiveSuccessFlag = false;
	}
	
	/// <summary>
	/// Same flow as the Apple method, with the receipt and signature placed in the google block and
	/// extra step logging. Here alert 8012 uses ALERTNOTBUTTON, and m_bRestoreProcess is set after
	/// the alert.
	/// </summary>
	public void GoogleBuyCashPodSendMessage(int iStaticCashProductId, int iTicketId, string szReceipt, string szSignature, bool InAppRestore)
	{
		string strMessageCheck = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();
		
		ModuleManager.instance.Logger("InApp Step7. BuyCashPodSendMessage", "7.InAppRestoreChecks : " + InAppRestore, "");

		if(InAppRestore)
		{
			ModuleManager.instance.Logger("InApp Step7. BuyCashPodSendMessage", "7.InAppRestoreCheck : true", "");

			kSendData.iStaticCashProductId			= iStaticCashProductId;
			kSendData.iTicketId						= iTicketId;
			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
		}
		else if(!strMessageCheck.Equals(System.String.Empty))
		{
			ModuleManager.instance.Logger("InApp Step8. BuyCashPodSendMessage", "8.strMessageCheck : " + strMessageCheck, "");
			
			SendPacket kReceiveData	= JsonFx.Json.JsonReader.Deserialize<SendPacket>(strMessageCheck);
			kSendData.iStaticCashProductId			= kReceiveData.iStaticCashProductId;
			kSendData.iTicketId						= kReceiveData.iTicketId;
			ModuleManager.instance.CallC2SInAppSwitchProcess(true);
			ModuleManager.instance.CallC2SInAppResendProcess(true);
			
			int itemid = CashManager.instance.GetCashProductIDtoItemID(kReceiveData.iStaticCashProductId);
			UseItemTable table	= TableManager.instance.GetUseItemTableOnStaticId( itemid );

			if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX)
			{
				Ui_Link.instance.Destroy_Popup_Card();
			}

			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;

			SysComManager.instance.ViewAlertFrame( 8012,SysComManager.ALERTPOPUP_TYPE.ALERTNOTBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[]{table.szName} );

			m_bRestoreProcess = true;
		}
		else
		{
			SetBuyPodInfoInit();
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			ModuleManager.instance.CallC2SInAppDataClear();
			ModuleManager.instance.CallC2SInAppFinish();
			ModuleManager.instance.CallC2SInitEventItemID();
			
			ModuleManager.instance.Logger("InApp Step8. BuyCashPodSendMessage", "8.strMessageCheck : null", "");
			
			return;
		}
		
		kSendData.google.szReceipt					= szReceipt;
		kSendData.google.szSignature				= szSignature;
		
		// Serialized before the record is cleared, unlike the other two store methods. The result
		// is the same, because kSendData no longer depends on the stored record at this point.
		strMessageCheck = JsonFx.Json.JsonWriter.Serialize(kSendData);
		
		SetBuyPodInfoInit();
		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", strMessageCheck);

		if( !SettingManager.instance.GetPostUse() )
		{
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, strMessageCheck);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, kSendData);
		}


		
		ModuleManager.instance.Logger("InApp Step9. BuyCashPodSendMessage", "9.server to buyInfo :" + strMessageCheck, "");
		
		m_bReceiveSuccessFlag = false;
	}
	
	/// <summary>
	/// Same flow as the Apple method, filling the tstore block with the transaction id, app id and
	/// signed data. ReSendPacketCheck checks only szSigndata in this block.
	/// </summary>
	public void TStoreBuyCashPodSendMessage(int iStaticCashProductId, int iTicketId, string szTxid, string szAppid, string szSigndata, bool InAppRestore)
	{
		string strMessageCheck = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();

		if(InAppRestore)
		{
			kSendData.iStaticCashProductId			= iStaticCashProductId;
			kSendData.iTicketId						= iTicketId;
			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
		}
		else if(!strMessageCheck.Equals(System.String.Empty))
		{
			SendPacket kReceiveData	= JsonFx.Json.JsonReader.Deserialize<SendPacket>(strMessageCheck);
			kSendData.iStaticCashProductId			= kReceiveData.iStaticCashProductId;
			kSendData.iTicketId						= kReceiveData.iTicketId;
			ModuleManager.instance.CallC2SInAppSwitchProcess(true);
			ModuleManager.instance.CallC2SInAppResendProcess(true);
			
			int itemid = CashManager.instance.GetCashProductIDtoItemID(kReceiveData.iStaticCashProductId);
			UseItemTable table	= TableManager.instance.GetUseItemTableOnStaticId( itemid );

			if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX)
			{
				Ui_Link.instance.Destroy_Popup_Card();
			}
			m_bRestoreProcess = true;
			if( CashManager.instance.GetCashInfoItemID(iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iInstant > 0 )
			{
				m_bInstantItem	= true;
			}
			
			m_bEventInstantItem = CashManager.instance.GetCashInfoItemID(iStaticCashProductId).iEventType;
			// Here alert 8012 is shown with no name arguments.
			SysComManager.instance.ViewAlertFrame( 8012,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
		}
		else
		{
			SetBuyPodInfoInit();
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			ModuleManager.instance.CallC2SInAppDataClear();
			ModuleManager.instance.CallC2SInAppFinish();
			ModuleManager.instance.CallC2SInitEventItemID();
			
			return;
		}

		kSendData.tstore.szAppid					= szAppid;
		kSendData.tstore.szTxid						= szTxid;
		kSendData.tstore.szSigndata					= szSigndata;
		
		SetBuyPodInfoInit();
		strMessageCheck = JsonFx.Json.JsonWriter.Serialize(kSendData);
		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", strMessageCheck);
		
		if( !SettingManager.instance.GetPostUse() )
		{
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, strMessageCheck);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_CASH_PRODUCT, kSendData);
		}


		
		ModuleManager.instance.Logger("InApp Step9. BuyCashPodSendMessage", "9.server to buyInfo :" + strMessageCheck, "");
		
		m_bReceiveSuccessFlag = false;
	}	
	/// <summary>
	/// Handles the BUY_CASH_PRODUCT reply. Error code 0 marks success, replaces the user info,
	/// clears the pending record and in-app state, shows alert 8002, and passes the product id to
	/// two tracking calls.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket	kReceiveData = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(kReceiveData.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			UserManager.instance.UserInfoValue	= kReceiveData.user;

			// Only while in game, and only when the new energy is at or above the maximum, the
			// energy timer is reset.
			if ( GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME && kReceiveData.user.iUserEnergy >= UserManager.instance.GetUserMaxEnergy() )
			{
				Game_Ui_Controller.instance.ResetEnergyTime();
			}
			
			ModuleManager.instance.Logger("InApp Step10. BuyCashPodReceiveMessage", "10.recvMsg : " + strMessage, "");
			SetBuyPodInfoInit();
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			ModuleManager.instance.CallC2SInAppDataClear();
			ModuleManager.instance.CallC2SInAppFinish();
			ModuleManager.instance.CallC2SInitEventItemID();
			SysComManager.instance.ViewAlertFrame( 8002,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
			
			KontagentManager.instance.CallC2SKontagentRevenueTracking(kReceiveData.iStaticCashProductId);
			
			KontagentManager.instance.CallC2SKotagentEventForInapp(kReceiveData.iStaticCashProductId);
		}
		else
		{
			ModuleManager.instance.Logger("InApp Step10. BuyCashPodReceiveMessage", "10.Error : " + kReceiveData.iErrorCode, "");
			
			// The error branches differ in cleanup. Code 12601 clears the record and finishes with
			// no alert, 12600 does the same and shows alert 8003, and any other code shows alert
			// 8008 and keeps the record, so it can still be resent.
			m_bReceiveSuccessFlag = false;
			
			if(kReceiveData.iErrorCode == 12601)
			{
				SetBuyPodInfoInit();
				ModuleManager.instance.CallC2SInAppFinish();
			}
			else if(kReceiveData.iErrorCode == 12600)
			{
				SetBuyPodInfoInit();
				ModuleManager.instance.CallC2SInAppFinish();
				SysComManager.instance.ViewAlertFrame( 8003,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
			}
			else
			{
				SysComManager.instance.ViewAlertFrame( 8008,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
			}
			// Every error path drops the in-app switch and resend flags.
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
		}
		// Runs after success and failure alike: in EVENT_COMPLEXBOX_PURCHASE popup mode the in-app
		// flow is ended and the event popup destroyed.
		if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
		{
			ModuleManager.instance.CallC2SInAppEnd();
			ModuleManager.instance.CallC2SDestroyEventPopUp();
		}
	}	
	
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	/// <summary>
	/// Lets other code reset the flag set by the store methods' pending-record path.
	/// </summary>
	public void SetRestoreProcess(bool flag)
	{
		m_bRestoreProcess = flag;
	}
	
	public bool GetRestorProcess()
	{
		return m_bRestoreProcess;
	}
	
	/// <summary>
	/// Empties the pending record. ReSendPacketCheck, the resend method and the store methods treat
	/// an empty string as no pending purchase.
	/// </summary>
	public void SetBuyPodInfoInit()
	{
		SecretManager.instance.SetSecretPlayerPref("BuyPodInfo", string.Empty);
	}
	
	public bool GetInstantItem()
	{
		return m_bInstantItem;
	}
	
	public int GetEventInstantItem()
	{
		return m_bEventInstantItem;
	}
	
	/// <summary>
	/// The only reset for m_bInstantItem, which the send methods latch to true.
	/// </summary>
	public void InitInstantItem()
	{
		m_bInstantItem	= false;
	}


	/// <summary>
	/// Request body for JsonFx. All three receipt blocks are created with each packet, and any
	/// block that is not filled keeps null fields.
	/// </summary>
	private class SendPacket
	{
		// Member
		public long		iCommandTime;
		
		/// <summary>
		/// Read back from the pending record on the non-restore path.
		/// </summary>
		public int		iStaticCashProductId;
		public int		iTicketId;
		public appleInfo		apple	= new appleInfo();
		public googleInfo		google	= new googleInfo();
		public tstoreInfo		tstore	= new tstoreInfo();
	}

	private class appleInfo
	{
		public string						szReceipt;
	}

	private class googleInfo
	{
		public string						szReceipt;
		public string						szSignature;
	}
	
	private class tstoreInfo
	{
		public string						szTxid;
		public string						szAppid;
		public string						szSigndata;
	}
	
	
	/// <summary>
	/// Reply body: on success, user replaces UserManager.UserInfoValue, and iStaticCashProductId
	/// goes to the tracking calls.
	/// </summary>
	private class ReceivePacket
	{
		public int							iErrorCode;
		public string						szErrorMsg = string.Empty;
		
		//User Info
		public UserManager.UserDto			user = new UserManager.UserDto();
		
		public int							iStaticCashProductId;
	}
}
