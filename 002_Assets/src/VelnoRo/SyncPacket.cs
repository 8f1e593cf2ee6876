/*
 * Sends a light synchronize request and, on success, replaces the user info and mail count and
 * resets the energy timer display. The success flag follows the same pattern as the other packets:
 * cleared on send, set by a reply with error code 0. Callers can also set it directly through
 * SetReceiveSuccessFlag. On failure it shows the error, plus an extra alert in the honor shop.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class SyncPacket : MonoBehaviour
{
	private bool m_bReceiveSuccessFlag;
		
	private class SendPacket
	{
		public long iCommandTime;
	}
	
	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public int iMailCount = 0;
		public string szErrorMsg = string.Empty;
		
		public UserManager.UserDto user = new UserManager.UserDto();
		public System.Collections.ArrayList mailCount_list = new System.Collections.ArrayList ();
	}
	
	private static SyncPacket s_Instance = null;
	public static SyncPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SyncPacket)) as SyncPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("SyncPacket");
					s_Instance = container.AddComponent(typeof(SyncPacket)) as SyncPacket;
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

	public void SyncPacketSendMessage()
	{
		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();

		if(!SettingManager.instance.GetPostUse())
		{
			// The JSON string form is used when the post setting is off; otherwise the packet
			// object itself is queued.
			string szMessage = JsonWriter.Serialize(kPacket);
			
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SIMPLE_SYNCHRONIZE, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SIMPLE_SYNCHRONIZE, kPacket);
		}
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			// The whole user object is replaced, not merged, before the energy timer is reset from
			// it.
			UserManager.instance.UserInfoValue = newPacket.user;
			UserManager.instance.SetUserMailCount(newPacket.iMailCount);
			Game_Ui_Controller.instance.ResetEnergyTime();
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);

			// In the honor shop, a second alert of the RANKSHOP kind follows the general error
			// display.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
			{
				SysComManager.instance.ViewAlertFrame (5205, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.RANKSHOP);
			}
		}
	}

	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	/// <summary>
	/// Lets callers change the flag outside the send and receive cycle.
	/// </summary>
	public void SetReceiveSuccessFlag(bool bFlag)
	{
		m_bReceiveSuccessFlag = bFlag;
	}

	/// <summary>
	/// Returns the same two-group split as FullSyncPacket.Get_Mail_Count: every MailType below ALL
	/// except ADVERTISE, then ADVERTISE alone.
	/// </summary>
	public System.Collections.ArrayList Get_Mail_Count()
	{
		System.Collections.ArrayList TotalList = new System.Collections.ArrayList ();
		System.Collections.ArrayList temp1 = new System.Collections.ArrayList ();
		for(int i=0; i<(int)MailType.ALL; i++)
		{
			if(i != (int)MailType.ADVERTISE)
			{
				temp1.Add(i);
			}
			
		}
		
		System.Collections.ArrayList temp2 = new System.Collections.ArrayList ();
		temp2.Add((int)MailType.ADVERTISE);
		TotalList.Add(temp1);
		TotalList.Add(temp2);
		
		return TotalList;
	}
}
