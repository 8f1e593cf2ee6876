/*
 * Sends a friend-invite request to the server and applies the server's reply to friend and popup
 * state. The singleton getter finds or creates the component. InvFriendPacketSendMessage stamps
 * the request with the command time, remembers the invite list and queues the request on one of
 * two NetProcManager paths chosen by GetPostUse. ReceiveMessage parses the JSON reply; on error
 * code 0 it hands invite and reward data to FriendManager, otherwise it shows the error. The send
 * must come first, because the reply handler reads the invite list that the send stored.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class InvFriendPacket : MonoBehaviour 
{
	/// <summary>
	/// One invited friend; a list of these goes out in SendPacket and is kept for the success
	/// handling.
	/// </summary>
	public class InviteInfo
	{
		public FriendManager.InviteType iInviteType;
		
		public long szInviteFriendUid;
    }

	//------------------------InvFriend_SendPacket
	private class SendPacket
	{
		public long iCommandTime;

		public List<InvFriendPacket.InviteInfo> inviteInfo_list = new List<InvFriendPacket.InviteInfo>();
	}	
	//------------------------InvFriend_SendPacket
	
	//-----------------------InvFriend_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;

		public FriendManager.InviteDto invite = new FriendManager.InviteDto();

		public List<FriendManager.InviteRewardDto> inviteReward_list = new List<FriendManager.InviteRewardDto>();

		public List<TreasureManager.RewardDto> reward_list = new List<TreasureManager.RewardDto>();		//초대 성공 시 친구 보상 리스트
	}

	//-----------------------InvFriend_ReceivePacket

	private static InvFriendPacket s_Instance = null;
	/// <summary>
	/// Lazy lookup: the first InvFriendPacket found in the scene is reused, and a new GameObject
	/// with this component is created only when none exists; the result is cached in s_Instance.
	/// </summary>
	public static InvFriendPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(InvFriendPacket)) as InvFriendPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("InvFriendPacket"); s_Instance = go.AddComponent(typeof(InvFriendPacket)) as InvFriendPacket;}
				}
			return s_Instance;
		}
	}
	void OnApplicationQuit () {s_Instance = null;}

	/// <summary>
	/// False from each send until a reply with error code 0 arrives; callers poll it through
	/// GetReceiveSuccessFlag.
	/// </summary>
	bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Holds the same list object passed to the last send, not a copy, so later changes the caller
	/// makes to that list are visible when the reply is handled.
	/// </summary>
	List<InvFriendPacket.InviteInfo> m_listInvite = new List<InvFriendPacket.InviteInfo>();

	void Awake()
	{
		// Keeps the cached singleton alive across scene loads.
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	//-----------------------InvFriend_함수

	public void InvFriendPacketSendMessage(List<InviteInfo> listInvite)
	{
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		SendMessage.inviteInfo_list = listInvite;

		m_listInvite = listInvite;

		// When GetPostUse is false the request is serialized to a JSON string here; when true the
		// packet object itself goes to addInterruptPostPacket.
		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.INVITE_FRIEND, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.INVITE_FRIEND, SendMessage );
		}
		
		// The flag is cleared after queuing, so a reply for this request is needed to set it true
		// again.
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// Only error code 0 counts as success; any other value skips every FriendManager update.
		if( ReceiveMessage.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;


			//보상 확인
			for(int i=0; i<ReceiveMessage.inviteReward_list.Count; i++ )
			{
			}

			for(int i=0; i<ReceiveMessage.reward_list.Count; i++ )
			{
			}

			//초대받은 횟수 누적 결과 갱신 reward
			FriendManager.instance.SetInviteInfo(ReceiveMessage.invite, ReceiveMessage.inviteReward_list);
			// Reward data is applied before the success list and the plus-list refresh that
			// follow.
			FriendManager.instance.SetInviteSuccessRewardInfo(ReceiveMessage.reward_list);
			//초대 성공한 정보 갱신 reward
			FriendManager.instance.SetInviteSuccessList(m_listInvite);
			//초대 성공했으면 성공 팝업을 띄운다.
			if(m_listInvite.Count > 0)
			{
				// The popup is decided by the list stored at send time, not by anything in the
				// reply; an empty invite list shows no popup.
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_SUCCESS, 0);
			}

			//invite 플러스 화면
			FriendManager.instance.SetInviteFriendPlusList();
		}
		else
		{
			// Nonzero codes leave FriendManager untouched and show the error through
			// SysComManager.
			SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
			
			m_bReceiveSuccessFlag = false;
		}
	}

	//-----------------------InvFriend_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
