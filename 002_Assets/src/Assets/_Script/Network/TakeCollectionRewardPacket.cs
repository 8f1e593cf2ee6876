/*
 * Claims a hero collection reward. TakeCollectionRewardPacketSendMessage sends the collection's
 * static id with the command time and keeps that id. On success, ReceiveMessage passes the kept id
 * to HeroCollectionManager.RewardCompleteSetting; the reply itself holds only an error code and
 * message. The success flag is cleared on each send and raised after the reward is marked
 * complete.
 */
using UnityEngine;
using JsonFx.Json;

public class TakeCollectionRewardPacket : MonoBehaviour
{
    #region Variable
    private bool m_bReceiveSuccessFlag;
    private int m_RewardStaticID;

	#endregion
	#region Get_Instance
	private static TakeCollectionRewardPacket s_Instance = null;
	
	public static TakeCollectionRewardPacket instance
	{
	get
	{
	    if(s_Instance == null)
	    {
	        s_Instance = FindObjectOfType(typeof(TakeCollectionRewardPacket)) as TakeCollectionRewardPacket;
	        if(s_Instance == null)
	        {
	            GameObject obj = new GameObject("TakeCollectionRewardPacket");
	            s_Instance = obj.AddComponent(typeof(TakeCollectionRewardPacket)) as TakeCollectionRewardPacket;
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
  public void TakeCollectionRewardPacketSendMessage(int RewardStaticID)
  {
      SendPacket sendPacket = new SendPacket();

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
      sendPacket.iStaticCollectionId = RewardStaticID;
      // Kept because the reply does not echo the id; a second send before the reply overwrites it,
      // so completion is recorded for the latest id.
      m_RewardStaticID = RewardStaticID;

		// Outside post mode the packet goes out as JSON text; in post mode the SendPacket object
		// is passed directly.
		if(!SettingManager.instance.GetPostUse())
		{
			string message = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_COLLECTION_REWARD, message);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_COLLECTION_REWARD , sendPacket);

		}

	    m_bReceiveSuccessFlag = false;
  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
      // Any non-zero code goes to SysComManager for display, and the reward is not marked
      // complete.
      if(receivePacket.iErrorCode == 0)
      {
          #region 성공
              HeroCollectionManager.instance.RewardCompleteSetting(m_RewardStaticID);

              m_bReceiveSuccessFlag = true;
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
      public int iStaticCollectionId;
  }
  class ReceivePacket
  {
      public int iErrorCode;
      public string szErrorMsg = string.Empty;
  }
  #endregion
}
