/*
 * Requests the hero collection data from the server and applies the reply.
 * ComeInCollectionPacketSendMessage queues a request that carries only the user's command time.
 * ReceiveMessage parses the JSON reply, gives the unit and status lists to ArmyManager, then
 * rebuilds the collection tab scroll in HeroCollectionManager. m_bReceiveSuccessFlag is cleared on
 * each send and set only by an error-free reply, so GetReceiveSuccessFlag reports whether the
 * latest request has succeeded.
 */
using UnityEngine;
using JsonFx.Json;

public class ComeInCollectionPacket : MonoBehaviour
{
    #region Variable
    private bool m_bReceiveSuccessFlag;

	#endregion
	#region Get_Instance
	private static ComeInCollectionPacket s_Instance = null;
	
	/// <summary>
	/// Lazy singleton: reuses a component already in the scene if there is one, otherwise creates a
	/// GameObject named after the class to host it, and caches it in s_Instance.
	/// </summary>
	public static ComeInCollectionPacket instance
	{
	get
	{
	    if(s_Instance == null)
	    {
	        s_Instance = FindObjectOfType(typeof(ComeInCollectionPacket)) as ComeInCollectionPacket;
	        if(s_Instance == null)
	        {
	            GameObject obj = new GameObject("ComeInCollectionPacket");
	            s_Instance = obj.AddComponent(typeof(ComeInCollectionPacket)) as ComeInCollectionPacket;
	        }
	    }
	    return s_Instance;
	}
	}
	#endregion

	#region ForDebug
	private void OnApplicationQuit()
	{
	    // Drops the cached reference on quit so a later read of instance searches again instead of
	    // reusing the object being torn down.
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
  public void ComeInCollectionPacketSendMessage()
  {
      SendPacket sendPacket = new SendPacket();

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();

		// With post mode off, the packet is sent as a serialized JSON string; in post mode the
		// SendPacket object itself is handed to NetProcManager.
		if(!SettingManager.instance.GetPostUse())
		{
			string message = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_COLLECTION, message);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_COLLECTION , sendPacket);

		}

	    m_bReceiveSuccessFlag = false;
  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
      // An error code of zero means success; any other value is shown through SysComManager and
      // leaves the flag false.
      if(receivePacket.iErrorCode == 0)
      {
          #region 성공
              ArmyManager.instance.Set_Collection_Setting(receivePacket.collectionUnit_list, receivePacket.collectionStatus_list);
              HeroCollectionManager.instance.Create_Collection_Tab_Scroll_Frame();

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
  }
  class ReceivePacket
  {
      public int iErrorCode;
      public string szErrorMsg = string.Empty;
      public System.Collections.Generic.List<HeroCollectionManager.CollectionUnitDto> collectionUnit_list = new System.Collections.Generic.List<HeroCollectionManager.CollectionUnitDto>();
      public System.Collections.Generic.List<HeroCollectionManager.CollectionStatusDto> collectionStatus_list = new System.Collections.Generic.List<HeroCollectionManager.CollectionStatusDto>();
  }
  #endregion
}
