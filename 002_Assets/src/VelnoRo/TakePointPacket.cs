/*
 * Claims the social points a player earned from battles and shows them. The send goes out only in
 * the NORMAL state while GameLoopManager reports the points as not yet viewed. A successful reply
 * marks the points as taken. It then either opens a first-friend-point popup or restores the main
 * bars, and sends events for any friendship points or trophies gained. On error the message is
 * shown and the flag stays false.
 */
using UnityEngine;
using JsonFx.Json;

public class TakePointPacket : MonoBehaviour
{
	private bool m_bReceiveSuccessFlag;
		
	
	private class SendPacket
	{
		public long iCommandTime;
	}
	
	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;

		public UserManager.UserDto user = new UserManager.UserDto();
		public FriendManager.BattleSocialPointDto battleSocialPoint = new FriendManager.BattleSocialPointDto();
	}
	
	private static TakePointPacket s_Instance = null;
	public static TakePointPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TakePointPacket)) as TakePointPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("TakePointPacket");
					s_Instance = container.AddComponent(typeof(TakePointPacket)) as TakePointPacket;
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

	public void TakePointPacketSendMessage()
	{
		// Both guards return before anything is sent and before the flag is cleared, so the flag
		// keeps its previous value.
		if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL) return;
		if(GameLoopManager.instance.GetViewAccountSocialPoint() == true) return;

		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();

		if(!SettingManager.instance.GetPostUse())
		{
			string szMessage = JsonWriter.Serialize(kPacket);
			
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.TAKE_BATTLE_SOCIAL_POINT, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.TAKE_BATTLE_SOCIAL_POINT, kPacket);
		}

		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			// Set on every successful reply, whether or not any points were earned.
			GameLoopManager.instance.SetAccountSocialPoint(true);

			// The user info is replaced and the popup opens only when the used count or the friend
			// battle count is above zero. For example, 0 and 3 still open the popup, while 0 and 0
			// restore the top and main bars.
			if(newPacket.battleSocialPoint.iUsedCount > 0 || newPacket.battleSocialPoint.iFriendBattleCount > 0)
			{
				UserManager.instance.UserInfoValue = newPacket.user;

				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FIRST_FRIEND_POINT);
				Popup_UI_Controller.instance.Set_Popup_First(Popup_UI_Controller.Popup_Mode_Style.FIRST_FRIENDPOINT_INFO, newPacket.battleSocialPoint);
			}
			else
			{
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
			}

			// Each of the two events is sent only when its amount is above zero, so a reply can
			// trigger none, one or both.
			if(newPacket.battleSocialPoint.iFriendshipPoint > 0)
			{
				KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.FP_Source, 
				                                                 KontagentManager.ST2INDEX.SocialAction, 
				                                                 KontagentManager.N_INDEX.FriendRequest, 
				                                                 newPacket.battleSocialPoint.iFriendshipPoint);
			}
			if(newPacket.battleSocialPoint.iTrophy > 0)
			{
				KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.Trophy_Source, 
				                                                 KontagentManager.ST2INDEX.SocialAction, 
				                                                 KontagentManager.N_INDEX.FriendRequest, 
				                                                 newPacket.battleSocialPoint.iTrophy);
			}
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
