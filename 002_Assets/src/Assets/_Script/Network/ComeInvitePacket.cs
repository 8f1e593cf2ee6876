/*
 * Fetches friend-invite data from the server. ComeInvitePacketSendMessage queues a request that
 * carries only the command time. ReceiveMessage passes the invite info, reward list and
 * invited-friend list to FriendManager, and the Facebook-binding reward flag to C2SHub2Manager.
 * The success flag is cleared on every send and raised only by a reply with error code zero.
 * FriendListPacket queues this request after it finishes drawing the friend screen.
 */
using UnityEngine;
using JsonFx.Json;

public class ComeInInvitePacket : MonoBehaviour
{
    #region Variable
    private bool m_bReceiveSuccessFlag;

	#endregion
	#region Get_Instance
	private static ComeInInvitePacket s_Instance = null;
	
	/// <summary>
	/// Finds an existing component in the scene or creates a GameObject named after the class to
	/// host one, then caches the result in s_Instance.
	/// </summary>
	public static ComeInInvitePacket instance
	{
	get
	{
	    if(s_Instance == null)
	    {
	        s_Instance = FindObjectOfType(typeof(ComeInInvitePacket)) as ComeInInvitePacket;
	        if(s_Instance == null)
	        {
	            GameObject obj = new GameObject("ComeInInvitePacket");
	            s_Instance = obj.AddComponent(typeof(ComeInInvitePacket)) as ComeInInvitePacket;
	        }
	    }
	    return s_Instance;
	}
	}
	#endregion

	#region ForDebug
	private void OnApplicationQuit()
	{
	    s_Instance = null;
	    return;
	}
	#endregion

	#region Unity_Default_Func
	private void Awake()
	{
	    DontDestroyOnLoad(this);
	
	    m_bReceiveSuccessFlag = false;
	
	}
	#endregion
  #region InGame_Func
  public void ComeInvitePacketSendMessage()
  {
      SendPacket sendPacket = new SendPacket();

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();

		// Outside post mode the request travels as a JSON string; in post mode NetProcManager
		// receives the SendPacket object directly.
		if(!SettingManager.instance.GetPostUse())
		{
			string message = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_INVITE, message);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_INVITE , sendPacket);

		}

	    m_bReceiveSuccessFlag = false;
  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
      if(receivePacket.iErrorCode == 0)
      {
          #region 성공
          // Here the flag is set before the reply data is applied, so code reached from the
          // manager calls below already sees success.
          m_bReceiveSuccessFlag = true;
          FriendManager.instance.SetInviteInfo(receivePacket.invite, receivePacket.inviteReward_list);
          FriendManager.instance.SetInviteFriendList(receivePacket.invitedFriend_list);
          
              C2SHub2Manager.instance.SetBindFacebookReward(receivePacket.bBindFacebookReward);
          #endregion
      }
      else
      {
          SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
          m_bReceiveSuccessFlag = false;
      }
  }
  public bool GetReceiveSuccessFlag()
  {
      return m_bReceiveSuccessFlag;
  }
  #endregion
  #region DTO
  class SendPacket
  {
      public long iCommandTime;
  }
  /// <summary>
  /// Reply shape filled by JsonReader; the invite object and lists start as empty instances, so a
  /// field missing from the JSON keeps that empty default when passed on.
  /// </summary>
  class ReceivePacket
  {
      public int iErrorCode;
      public bool bBindFacebookReward;
      public string szErrorMsg = string.Empty;
      public FriendManager.InviteDto invite = new FriendManager.InviteDto();
      public System.Collections.Generic.List<FriendManager.InviteRewardDto> inviteReward_list = new System.Collections.Generic.List<FriendManager.InviteRewardDto>();
      public System.Collections.Generic.List<FriendManager.InviteFriendDto> invitedFriend_list = new System.Collections.Generic.List<FriendManager.InviteFriendDto>();
  }
  #endregion
}
