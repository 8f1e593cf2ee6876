/*
 * Sends a trophy-priced product purchase and applies the reply. BuyTrophyPodPacketSendMessage
 * queues a BUY_TROPHY_PRODUCT request, clears the success flag, and passes the trophy item's name
 * and grade to SocialPostManager. ReceiveMessage sets the flag only on error code 0, and
 * GetReceiveSuccessFlag exposes it.
 */
using UnityEngine;


public class BuyTrophyPodPacket : MonoBehaviour {
	private bool m_bReceiveSuccessFlag;

	private string m_szHonorItemName;
	
	private static BuyTrophyPodPacket s_Instance = null;
	public static BuyTrophyPodPacket instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(BuyTrophyPodPacket)) as BuyTrophyPodPacket;
				if(s_Instance == null)
				{
					// The created object is named BuyHonorPodPacket rather than after the class;
					// lookup uses FindObjectOfType by type, so the name does not affect it.
					GameObject container = new GameObject("BuyHonorPodPacket");
					s_Instance = container.AddComponent(typeof(BuyTrophyPodPacket)) as BuyTrophyPodPacket;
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
	
	public void BuyTrophyPodPacketSendMessage(int iStaticTrophyProductId)
	{
		SendPacket	kSendData = new SendPacket();
		kSendData.iCommandTime						= UserManager.instance.GetCommandTime();
		kSendData.iStaticTrophyProductId				= iStaticTrophyProductId;

		if( !SettingManager.instance.GetPostUse() )
		{
			string strSeedMessage = JsonFx.Json.JsonWriter.Serialize(kSendData);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUY_TROPHY_PRODUCT, strSeedMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUY_TROPHY_PRODUCT, kSendData);
		}

		m_bReceiveSuccessFlag = false;

		// The name and grade come from the trophy item's iStaticItemId and are set at send time,
		// whatever the reply turns out to be.
		SocialPostManager.instance.SetHonorItemName(RankingShopManager.instance.TrophyItemName( CashManager.instance.GetTrophyItemInfo(iStaticTrophyProductId).iStaticItemId ), RankingShopManager.instance.TrophyItemGrade( CashManager.instance.GetTrophyItemInfo(iStaticTrophyProductId).iStaticItemId ));
	}

	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket	kReceiveData = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

		// On success the user info and trophy info are refreshed and alert 5202 is shown.
		if(kReceiveData.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			UserManager.instance.UserInfoValue	= kReceiveData.user;
			RankingShopManager.instance.UserTrophyInfoUpdate();
															
			SysComManager.instance.ViewAlertFrame( 5202,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.RANKSHOP, new string[0] );
		}
		else
		{
			// Error 10014 shows the two-button alert 5203, error 20002 shows alert 5204, and any
			// other code goes to ViewErrorCheck.
			if(kReceiveData.iErrorCode == 10014)
			{
				SysComManager.instance.ViewAlertFrame( 5203,SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON,SysComManager.ALERTERROR_TYPE.RANKSHOP, new string[0] );
			}
			else if(kReceiveData.iErrorCode == 20002)
			{
				SysComManager.instance.ViewAlertFrame( 5204,SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,SysComManager.ALERTERROR_TYPE.RANKSHOP, new string[0] );
			}
			else
			{
				SysComManager.instance.ViewErrorCheck(kReceiveData.iErrorCode);
			}
			
			m_bReceiveSuccessFlag = false;
		}
	}	
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}

	
	/// <summary>
	/// Request body: only the command time and the trophy product id.
	/// </summary>
	private class SendPacket
	{
		public long		iCommandTime;
		public int		iStaticTrophyProductId;
	}
	
	private class ReceivePacket
	{
		public int							iErrorCode;
		public string						szErrorMsg = string.Empty;
		
		//User Info
		public UserManager.UserDto		user = new UserManager.UserDto();
	}
}
