/*
 * Handles the in-app purchase flow's steps 3 and 4, as its log lines number them. It asks the
 * server to prepare a purchase of one cash product, then on the reply either starts the store
 * purchase with the returned ticket or stops the flow with an alert. A successful reply is first
 * compared by GetEventCheck with the locally held copy of the same product, and a less favourable
 * server offer aborts the purchase. Every stop path switches off the in-app switch and resend
 * processes before showing a one-button alert.
 */
using UnityEngine;

public class ReadyCashPodPacket : MonoBehaviour
{
	private class SendPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
		public int iStaticCashProductId;
	}

	private class ReceivePacket
	{
		public int iErrorCode;
		public int iTicketId;
		public string szErrorMsg = string.Empty;
		public CashManager.CashProductDto cashProduct = new CashManager.CashProductDto();
	}

	/// <summary>
	/// These server error codes get their own alert text in ReadyError; any other nonzero code
	/// falls to the generic purchase-failed alert.
	/// </summary>
	private enum READYERRORCODE : int
	{
		NOT_EXIST_STATIC_CASH_PRODUCT = 10215,
		LIMIT_USER_LEVEL = 10003,
	}

	private bool m_bReceiveSuccessFlag;
		
	private static ReadyCashPodPacket s_Instance = null;


	public static ReadyCashPodPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ReadyCashPodPacket)) as ReadyCashPodPacket;

				if (s_Instance == null)
				{
					var obj = new GameObject("ReadyCashPodPacket");
					s_Instance = obj.AddComponent(typeof(ReadyCashPodPacket)) as ReadyCashPodPacket;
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
	

	public void ReadyCashPodPacketSendMessage(int iStaticCashProductId)
	{
		SendPacket oSendPacket = new SendPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		oSendPacket.iStaticCashProductId = iStaticCashProductId;

		if(!SettingManager.instance.GetPostUse ()) {
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT, strMessage);
			ModuleManager.instance.Logger("InApp Step3. ReadyCashPodPacketSendMessage", "3.ReadyCashPodPacket : " + strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT, oSendPacket);
		}
		// Cleared after queuing, so GetReceiveSuccessFlag reports false until this request's reply
		// succeeds.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket oReceivePacket = JsonFx.Json.JsonReader.Deserialize <ReceivePacket>(strMessage);

		if (oReceivePacket.iErrorCode == 0)
		{
			ModuleManager.instance.Logger("InApp Step4. ReadyCashPodPacketReceiveMessage", "4.ReadyCashPodPacketSuccess : " + strMessage);
			// Set before the offer check, so the flag reads true even when the check then aborts
			// the purchase.
			m_bReceiveSuccessFlag = true;

			if (GetEventCheck(oReceivePacket.cashProduct) == true)
			{
				ModuleManager.instance.Logger("InApp Step4. ReadyCashPodPacketReceiveMessage", "4.ReadyCashPodPacketError : " + strMessage);

				ModuleManager.instance.CallC2SInAppSwitchProcess(false);
				ModuleManager.instance.CallC2SInAppResendProcess(false);
				SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.TB_INAPP_EVENTTIME_ERROR, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
			} 
			else 
			{			
				// Passes the server's product id, the ticket id issued for this purchase and the
				// product's szPid on to the store purchase.
				ModuleManager.instance.CallC2SInAppBuyItem(oReceivePacket.cashProduct.iStaticCashProductId ,oReceivePacket.iTicketId, oReceivePacket.cashProduct.szPid);
			}
		}
		else 
		{
			ModuleManager.instance.Logger("InApp Step4. ReadyCashPodPacketReceiveMessage", "4.ReadyCashPodPacketError : " + strMessage);
			m_bReceiveSuccessFlag = false;
			
			ReadyError(oReceivePacket.iErrorCode);
		}
	}
	
	public void ReadyError(int ErrorCode)
	{
		ModuleManager.instance.CallC2SInAppSwitchProcess(false);
		ModuleManager.instance.CallC2SInAppResendProcess(false);
		
		// In the event complex-box purchase mode, the in-app session is also ended and the event
		// popup destroyed before the alert appears.
		if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
		{
			ModuleManager.instance.CallC2SInAppEnd();
			ModuleManager.instance.CallC2SDestroyEventPopUp();
		}
		
		// The cast accepts any int, so codes outside the enum match neither branch and reach the
		// generic alert.
		if ((READYERRORCODE)ErrorCode == READYERRORCODE.NOT_EXIST_STATIC_CASH_PRODUCT)
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_NOTSALE_PODUCT, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		} 
		else if ((READYERRORCODE)ErrorCode == READYERRORCODE.LIMIT_USER_LEVEL)
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_LIMIT_LEVEL, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		} 
		else 
		{
			SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_PURCHASE_FAILED, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	/// <summary>
	/// Returns true when the server's copy of the product is worse for the buyer than the local
	/// copy: it gives less coin, coupon or gem, or costs more gem. For example, a local
	/// iRealGiveGem of 120 against a server value of 100 returns true, while equal values in every
	/// field return false.
	/// </summary>
	public bool GetEventCheck(CashManager.CashProductDto ServerProductDto)
	{
		CashManager.CashProductDto LocalCashInfo;
		LocalCashInfo = CashManager.instance.GetCashInfoItemID(ServerProductDto.iStaticCashProductId);
		
		if (LocalCashInfo.iRealGiveCoin > ServerProductDto.iRealGiveCoin)
			return true;
		if (LocalCashInfo.iRealGiveCoupon > ServerProductDto.iRealGiveCoupon)
			return true;
		if (LocalCashInfo.iRealGiveGem > ServerProductDto.iRealGiveGem)
			return true;
		if (LocalCashInfo.iRealGiveCoin > ServerProductDto.iRealGiveCoin)
			return true;
		if (LocalCashInfo.iRealBuyGem < ServerProductDto.iRealBuyGem)
			return true;
		
		return false;
	}
}
