/*
 * Sends a gem-priced product purchase to the server and applies the reply. BuyGemPodSendMessage
 * sets the in-app switch and resend flags, queues a BUY_GEM_PRODUCT request with the command time,
 * game index, product id and gem cost, and latches m_bInstantItem for instant products.
 * ReceiveMessage clears both flags whatever the result. Unlike the cash purchase, nothing is
 * stored for a resend.
 */
using UnityEngine;


/// <summary>
/// Uses the same lazy singleton as the cash purchase class, kept across scene loads.
/// </summary>
public class BuyGemPodPacket : MonoBehaviour {
	private bool m_bReceiveSuccessFlag;
	private bool m_bInstantItem;
	
	
	
	private static BuyGemPodPacket s_Instance = null;
	public static BuyGemPodPacket instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(BuyGemPodPacket)) as BuyGemPodPacket;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("BuyGemPodPacket");
					s_Instance = container.AddComponent(typeof(BuyGemPodPacket)) as BuyGemPodPacket;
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
	

	/// <summary>
	/// The request is queued as a JSON string, or as the packet object in post mode, as chosen by
	/// SettingManager.GetPostUse.
	/// </summary>
	public void BuyGemPodSendMessage(int _iStaticCashProductId, int _iGemCost)
	{
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();
		kSendData.gameIdx							= ModuleManager.instance.GetGameIndex();
		kSendData.iStaticCashProductId				= _iStaticCashProductId;
		kSendData.iGemCost							= _iGemCost;
		
		ModuleManager.instance.CallC2SInAppSwitchProcess(true);
		ModuleManager.instance.CallC2SInAppResendProcess(true);

		if( !SettingManager.instance.GetPostUse() )
		{
			string strSeedMessage = JsonFx.Json.JsonWriter.Serialize(kSendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_GEM_PRODUCT, strSeedMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_GEM_PRODUCT, kSendData);
		}

		
		// The flag stays true until InitInstantItem resets it.
		if( CashManager.instance.GetCashInfoItemID(_iStaticCashProductId).bInstant == true || CashManager.instance.GetCashInfoItemID(_iStaticCashProductId).iInstant > 0 )
		{
			m_bInstantItem	= true;
		}

		m_bReceiveSuccessFlag = false;
	}

	/// <summary>
	/// On success: shows alert 8002, replaces the user info, refreshes the max turn count and
	/// reports the product id for tracking.
	/// </summary>
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket	kReceiveData = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

		if(kReceiveData.iErrorCode == 0)
		{
			SysComManager.instance.ViewAlertFrame( 8002,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
			UserManager.instance.UserInfoValue	= kReceiveData.user;
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			
			Game_Ui_Controller.instance.SetUserMaxTurn();

			KontagentManager.instance.CallC2SKotagentEventForInapp(kReceiveData.iStaticCashProductId);
		}
		else
		{
			// The flags are cleared first. Only error 10010 shows an alert (8021); other codes
			// show nothing.
			ModuleManager.instance.CallC2SInAppSwitchProcess(false);
			ModuleManager.instance.CallC2SInAppResendProcess(false);
			
			if(kReceiveData.iErrorCode == 10010)
			{
				SysComManager.instance.ViewAlertFrame( 8021,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.INAPPERROR, new string[0] );
			}
		}
	}

	public bool GetInstantItem()
	{
		return m_bInstantItem;
	}

	public void InitInstantItem()
	{
		m_bInstantItem	= false;
	}

	private class SendPacket
	{
		public long		iCommandTime;
		public int		gameIdx;
		public int		iStaticCashProductId;
		public int		iGemCost;
	}
	
	private class ReceivePacket
	{
		public int							iErrorCode;
		public int							iStaticCashProductId;
		
		//User Info
		public UserManager.UserDto		user = new UserManager.UserDto();
	}
}
