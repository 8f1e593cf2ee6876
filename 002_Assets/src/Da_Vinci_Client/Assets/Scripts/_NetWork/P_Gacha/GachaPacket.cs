/*
 * Performs one summons request and applies its rewards and cost on the client.
 * GachaPacketSendMessage sends the drop type, pay type and amount, and keeps all four arguments
 * because the reply carries only the reward list. On success ReceiveMessage checks item and unit
 * limits and records analytics. It then subtracts the local cost for the summons and drop type and
 * starts GaChaManager's reward coroutine on this object. On failure it shows the generic error
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class GachaPacket : MonoBehaviour 
{
	private bool m_bReceiveSuccessFlag = false;
	
	/// <summary>
	/// Copies of the last send's arguments, read by ReceiveMessage; a second send before the reply
	/// replaces them.
	/// </summary>
	private GaChaManager.GACHA_TYPE m_Gacha_Type;
	private GaChaManager.GACHA_DROP_TYPE m_Gacha_Drop_Type;
	private int m_iPayType;
	private int m_iHowMuch;
	
	private static GachaPacket	s_Instance	=	null;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		public int				iGachaType					= 0;
		public int				iPayType					= 0;
		public int				iHowMuch					= 0;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode						= 0;
		public string			szErrorMsg						= string.Empty;
		public List<TreasureManager.RewardDto> reward_list		= new List<TreasureManager.RewardDto>();
	}
	
	public static GachaPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (GachaPacket)) as GachaPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("GachaPacket");
					s_Instance = container.AddComponent(typeof(GachaPacket)) as GachaPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	// Use this for initialization
	void Awake() 
	{
		DontDestroyOnLoad(this);
		
		m_bReceiveSuccessFlag		= false;
	}

	public void GachaPacketSendMessage(GaChaManager.GACHA_TYPE Gacha_Type, GaChaManager.GACHA_DROP_TYPE Gacha_DropType, int PayType, int HowMuch)
	{
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		// The server's iGachaType field is filled from the drop type, not from the summons type,
		// which stays on the client.
		reqPacket.iGachaType		= (int)Gacha_DropType;
		reqPacket.iPayType			= PayType;
		reqPacket.iHowMuch			= HowMuch;
		
		m_Gacha_Type				= Gacha_Type;
		m_Gacha_Drop_Type 			= Gacha_DropType;
		m_iPayType					= PayType; 
		m_iHowMuch					= HowMuch;
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.GACHA, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.GACHA, reqPacket );
		}
		
		m_bReceiveSuccessFlag   	= false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag	= true;
			ModuleManager.instance.ItemUnitMaxCheck( receivePacket.reward_list );
			KontagentManager.instance.KontagentGachaRwardAnalize( receivePacket.reward_list, m_Gacha_Drop_Type );
			
			// Friend point summons subtract m_iFriendshipGachaCost from the friendship points.
			// Item and hero summons pick the cost by drop type, and a drop type not listed leaves
			// the balances unchanged.
			if( m_Gacha_Type == GaChaManager.GACHA_TYPE.GACHA_FP_SUMMONS )
			{
				UserManager.instance.UserInfoValue.iFriendshipPoint -= SettingManager.instance.m_iFriendshipGachaCost;
			}
			else if( m_Gacha_Type == GaChaManager.GACHA_TYPE.GACHA_ITEM_SUMMONS )
			{
				if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_COUPON )
				{
					// Coupons are only decremented while positive, so a count of 0 stays 0 and
					// never goes negative here.
					if( UserManager.instance.UserInfoValue.iCoupon > 0 )
					{
						UserManager.instance.UserInfoValue.iCoupon -= 1;
					}
				}
				else if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_NORMAL )
				{
					// Gems are reduced by the configured cost with no lower bound, for example 100
					// gems and a cost of 30 leave 70.
					UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iGemGachaCost;
				}
				else if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_TEN )
				{
					UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iStraightGachaCost;
				}
			}
			else if( m_Gacha_Type == GaChaManager.GACHA_TYPE.GACHA_HERO_SUMMONS )
			{
				if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_COUPON )
				{
					if( UserManager.instance.UserInfoValue.iCoupon > 0 )
					{
						UserManager.instance.UserInfoValue.iCoupon -= 1;
					}
				}
				else if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_NORMAL)
				{
					UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iGemGachaCost;
				}
				else if( m_Gacha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_TEN )
				{
					UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iStraightGachaCost;
				}
			}
			
			// The coroutine runs on this persistent object after the balances are updated. The
			// paid analytics call follows without waiting for the coroutine to finish.
			StartCoroutine( GaChaManager.instance.GaCha_Reward_Setting(receivePacket.reward_list, m_Gacha_Type, m_Gacha_Drop_Type) );
			KontagentManager.instance.GachaPaidAnalize( m_Gacha_Type, m_Gacha_Drop_Type, m_iPayType, m_iHowMuch );
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			
			m_bReceiveSuccessFlag	= false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
