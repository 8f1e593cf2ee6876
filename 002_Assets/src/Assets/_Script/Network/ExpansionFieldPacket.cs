/*
 * Buys the next field expansion. ExpansionFieldSendMessage sends the command time, the expansion
 * number to reach, and whether gems pay for it. ReceiveMessage applies an error-free reply by
 * replacing the cached user info, running the map-extension UI and, when quests are active,
 * reloading all quests. The success flag is cleared on each send and set only on an error-free
 * reply.
 */
using UnityEngine;
using JsonFx.Json;

public class ExpansionFieldPacket : MonoBehaviour
{
    #region Variable
    private bool m_bReceiveSuccessFlag;

	#endregion
	#region Get_Instance
	private static ExpansionFieldPacket s_Instance = null;
	
    /// <summary>
    /// Same lookup-or-create singleton; the component lives on its own GameObject named after the
    /// class.
    /// </summary>
    public static ExpansionFieldPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ExpansionFieldPacket)) as ExpansionFieldPacket;
                if(s_Instance == null)
                {
                    GameObject obj = new GameObject("ExpansionFieldPacket");
                    s_Instance = obj.AddComponent(typeof(ExpansionFieldPacket)) as ExpansionFieldPacket;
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
  #region Business_Func
  public void ExpansionFieldSendMessage(bool bUseGem)
  {
      SendPacket sendPacket = new SendPacket();

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
      //받아오지 않고 클라이언트 측에서 +1 해준다.
      sendPacket.iNextExpansion = UserManager.instance.UserInfoValue.iUserExpansionCount + 1;
      sendPacket.bUseGem = bUseGem;

	// Outside post mode the packet is serialized to JSON first; in post mode the object goes to
	// NetProcManager as is.
	if(!SettingManager.instance.GetPostUse())
	{
	  string message = JsonWriter.Serialize(sendPacket);
	  NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXPANSIONFIELD, message);
	}
	else
	{
         NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXPANSIONFIELD, sendPacket);

	}

	  m_bReceiveSuccessFlag = false;
  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>( strMessage );

      if ( receivePacket.iErrorCode == 0 )
      {
              m_bReceiveSuccessFlag               = true;

          // The whole UserDto from the reply replaces the cached user info, and this happens
          // before Menu_Map_Extend_Process runs.
          UserManager.instance.UserInfoValue = receivePacket.user;

          Game_Ui_Controller.instance.Menu_Map_Extend_Process();
         
         // Quests are reloaded only while NetProcManager reports the quest run state, and the
         // quest panel is redrawn only in the NORMAL game state; in other states the data is
         // stored without a visible refresh.
         if(NetProcManager.instance.QuestRunStateValue)
         {
             System.Collections.Generic.List<QuestManager.QuestDto> listRspQuest = receivePacket.quest_list;
             QuestManager.instance.Setting_AllQuest(listRspQuest);


             if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
             {
                Game_Ui_Controller.instance.RefreshQuest();
             }
         }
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
      public int iNextExpansion;
      public bool bUseGem;
  }
  class ReceivePacket
  {
      public int                                    iErrorCode;
      public string                                 szErrorMsg      = string.Empty;
      public UserManager.UserDto                    user            = new UserManager.UserDto();
      public System.Collections.Generic.List<QuestManager.QuestDto>       quest_list      = new System.Collections.Generic.List<QuestManager.QuestDto>();
  }
  #endregion
}
