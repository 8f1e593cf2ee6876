/*
 * Searches for arena opponents. SearchGroundPacketSendMessage sends the arena id with a fixed
 * enemy count and records that arena in BattleManager and in m_iArenaID. ReceiveMessage hands the
 * returned enemy list to ArmyManager, then refreshes the lobby according to the game state. A
 * reply with error code zero but no enemies is reported as a failed search. The success flag is
 * cleared on each send and set only when enemies actually arrived.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class SearchGroundPacket : MonoBehaviour
{
    #region Variable
    private bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Arena id from the latest send, used on reply to rebuild the lobby scroll for the same arena.
	/// </summary>
	private int m_iArenaID;
    
	#endregion

	#region Get_Instance
	private static SearchGroundPacket s_Instance = null;
	
	public static SearchGroundPacket instance
	{
	get
	{
	    if(s_Instance == null)
	    {
	        s_Instance = FindObjectOfType(typeof(SearchGroundPacket)) as SearchGroundPacket;
	        if(s_Instance == null)
	        {
	            GameObject obj = new GameObject("SearchGroundPacket");
	            s_Instance = obj.AddComponent(typeof(SearchGroundPacket)) as SearchGroundPacket;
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
  public void SearchGroundPacketSendMessage(int ArenaID)
  {
      SendPacket sendPacket = new SendPacket();

      sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
      sendPacket.iArenaId = ArenaID;
      // Every request asks for 10 enemies; ReceiveMessage only checks that at least one came back.
      sendPacket.iEnemyNumber = 10;
      // BattleManager's arena id changes as soon as the request is sent, before any reply, and
      // stays changed even if the search fails.
      BattleManager.instance.ArenaIdValue = ArenaID;
      m_iArenaID = sendPacket.iArenaId;

		if(!SettingManager.instance.GetPostUse())
		{
			string message = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SEARCH_BATTLE_ENEMYS, message);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SEARCH_BATTLE_ENEMYS , sendPacket);

		}

	    m_bReceiveSuccessFlag = false;
  }
  public void ReceiveMessage(string strMessage)
  {
      ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
      if(receivePacket.iErrorCode == 0)
      {
          #region 성공
              // Zero enemies with no server error is turned into SERVER_ERROR_FAIL_SEARCH_ENEMY,
              // and the flag stays false from the send.
              if(receivePacket.enemy_list.Count <= 0)
              {
                  #region 오류
                  SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.SERVER_ERROR_FAIL_SEARCH_ENEMY);
                  #endregion
              }
              else
              {
                ArmyManager.instance.Set_Enemy_Setting(receivePacket.enemy_list);
                // In the battle lobby only the equip frames are rebuilt, with the arena inventory
                // filter, and the state is left as is.
                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
                {
                    Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                    Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
                    Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame((int)GameData.eCardFilterCategories.CATEGORIES_INVEN_ARENA);
                }

                // These are separate ifs, but the lobby branch does not change state, so at most
                // one runs. From the battle arena view the main menu and arena panels are shown,
                // the lobby scroll is rebuilt for the stored arena, and the state moves to
                // VIEW_BATTLE_LOBBY.
                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
                {
                   Game_Ui_Controller.instance.m_N_In_Main_Menu.gameObject.SetActive(true);
                   Game_Ui_Controller.instance.m_N_In_Battle_Arena.gameObject.SetActive(true);
                   Game_Ui_Controller.instance.Menu_Bar_Option_Setting((int)Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE);


                   Total_Scroll_Manager.instance.Destroy_Card();

                   Total_Scroll_Manager.instance.Create_User_Battle_Lobby_Scroll_Frame(m_iArenaID);
                   GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY);
                  
                   
                }

                // Set only on this non-empty path, after the UI updates have run.
                m_bReceiveSuccessFlag = true;
              }
              
          #endregion
      }
      else
      {
          // A non-zero server code is displayed directly and the enemy list is left untouched.
          SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
          m_bReceiveSuccessFlag = false;
      }
  }

  IEnumerator EnemyInfoReceiveProcess(ArrayList arrayEnemyInfo)
  {
      yield return null;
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
      public int iEnemyNumber;
  }
  class ReceivePacket
  {
      public int iErrorCode;
      public string szErrorMsg = string.Empty;
      public System.Collections.Generic.List<ArmyManager.EnemyDto> enemy_list = new System.Collections.Generic.List<ArmyManager.EnemyDto>();
  }
  #endregion
}
