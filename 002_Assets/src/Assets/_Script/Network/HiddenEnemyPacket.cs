/*
 * Requests an enemy's hidden power and HP for an arena and shows them in the battle lobby.
 * HiddenEnemyPacketSendMessage stores the enemy id and arena id in fields, then sends them with
 * the command time and a dummy marker. ReceiveMessage combines those stored ids with the power and
 * HP from the reply and rebuilds the lobby scroll for that arena. The stored values come from the
 * most recent send, so a second send before the first reply overwrites them.
 */
using UnityEngine;
using JsonFx.Json;

public class HiddenEnemyPacket : MonoBehaviour
{
  #region Variable
  private long m_lEnemyUserId;
  private int m_ArenaId;
  private bool m_bReceiveSuccessFlag;
  #endregion

  #region Get_Instance
  private static HiddenEnemyPacket s_Instance = null;
  
  public static HiddenEnemyPacket instance
  {
	  get
	  {
		  if(s_Instance == null)
		  {
			  s_Instance = FindObjectOfType(typeof(HiddenEnemyPacket)) as HiddenEnemyPacket;
			  if(s_Instance == null)
			  {
				  GameObject obj = new GameObject("HiddenEnemyPacket");
				  s_Instance = obj.AddComponent(typeof(HiddenEnemyPacket)) as HiddenEnemyPacket;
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
  public void HiddenEnemyPacketSendMessage(NetProcManager.INFLOW_TYPE eType, long lEnemyUserId, int iArena)
  {
      SendPacket sendPacket = new SendPacket();
      // Stored because the reply carries only power and HP, and ReceiveMessage needs the ids to
      // attribute them.
      m_lEnemyUserId = lEnemyUserId;
      m_ArenaId = iArena;

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
      sendPacket.iEnemyUserId = lEnemyUserId;
      sendPacket.iArenaId = iArena;

      // bDumy is true only for INFLOW_TYPE_DUMY; every other inflow type sends false.
      if(eType == NetProcManager.INFLOW_TYPE.INFLOW_TYPE_DUMY)
          sendPacket.bDumy = true;
      else
          sendPacket.bDumy = false;

	  if(!SettingManager.instance.GetPostUse())
	  {
		  string message = JsonWriter.Serialize(sendPacket);
		  NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HIDDENENEMY, message);
	  }
	  else
	  {
		  NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HIDDENENEMY , sendPacket);
      }

      // Reset per send; only an error-free reply sets it back to true.
      m_bReceiveSuccessFlag = false;

  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
      if(receivePacket.iErrorCode == 0)
      {
          #region 성공
              m_bReceiveSuccessFlag = true;

              ArmyManager.instance.Set_Enemy_Info_Setting(m_lEnemyUserId, receivePacket.iPower, receivePacket.iHp, m_ArenaId);
              // Cards are destroyed before the lobby scroll is rebuilt for the stored arena id.
              Total_Scroll_Manager.instance.Destroy_Card();

              Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame(m_ArenaId);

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
      public int iArenaId;
      public bool bDumy;
      public long iEnemyUserId;
  }
  class ReceivePacket
  {
      public int iErrorCode;
      public string szErrorMsg = string.Empty;
      public int iPower;
      public int iHp;
  }
  /// <summary>
  /// Plain holder for a user id with power and HP, the same values this request pairs together.
  /// </summary>
  public class EnemyHiddenInfo
  {
      public long lUserID;
      public int iPower;
      public int iHp;
  }
  #endregion
}
