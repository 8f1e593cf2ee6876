/*
 * Loads the friend list and then moves the UI to whichever screen asked for it, based on the
 * current game state. FriendListPacketSendMessage sends the command time and whether adventurers
 * should be included. ReceiveMessage stores friends in FriendManager, and adventurers in
 * ArmyManager when any arrived, then branches on GameStateManager's state. Arena lobby and second
 * hero arena setting lead to friend arena unit setting. Story stage and friend battle lead to
 * friend unit setting. The friend screen opens its list and chains a ComeInInvitePacket request.
 * In any other state only the data is updated.
 */
using UnityEngine;
using JsonFx.Json;

public class FriendListPacket : MonoBehaviour
{
	#region Variable
	private bool m_bReceiveSuccessFlag;
	
	#endregion
	
	#region Get_Instance
	private static FriendListPacket s_Instance = null;
	
	public static FriendListPacket instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(FriendListPacket)) as FriendListPacket;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("FriendListPacket");
					s_Instance = obj.AddComponent(typeof(FriendListPacket)) as FriendListPacket;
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
	public void FriendListPacketSendMessage(bool IncludeAdventurer)
	{
		SendPacket sendPacket = new SendPacket();
		
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		// The caller's choice is sent as is; whether adventurers come back depends on the reply's
		// adventurer_list.
		sendPacket.bIncludeAdventurer = IncludeAdventurer;

		if(!SettingManager.instance.GetPostUse())
		{
			string message = JsonWriter.Serialize(sendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.FRIEND_LIST, message);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.FRIEND_LIST , sendPacket);

		}
		
		// Cleared on every send so GetReceiveSuccessFlag reflects only the reply to this request.
		m_bReceiveSuccessFlag = false;
	}
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			#region 성공
			m_bReceiveSuccessFlag = true;
			
			FriendManager.instance.SetFriendList(receivePacket.friend_list);
			
			// An empty adventurer list skips ArmyManager, so adventurers set by an earlier reply
			// are kept rather than cleared.
			if(receivePacket.adventurer_list.Count > 0)
			{
				ArmyManager.instance.SetAdventurerList(receivePacket.adventurer_list);
			}

            // The state is read before any branch calls SetGameState, so exactly one branch runs
            // per reply. Every branch except the friend screen ends by switching to the
            // unit-setting state it has just drawn.
            if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY
				|| GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING)
			{
				//공통 처리 부분
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
				{
					// The arena lobby selects the arena battle type and the second hero arena
					// setting selects hero battle; everything after these two checks is shared.
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
				}
				if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING)
				{
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE;
				}
				// Old popup and scroll cards are removed and the inner menu bar closed before the
				// equip list and the arena setting frames are rebuilt from the static numbers held
				// by Popup_UI_Controller.
				Ui_Link.instance.Destroy_Popup_Card();
				
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_ARENA_SOLDIER_SETTING, Popup_UI_Controller.instance.GetStaticNumber());
				
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				Total_Scroll_Manager.instance.Create_Setting_Arena_Friend_Scroll_Frame();
				
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Arena_Setting_Equip_Frame(Popup_UI_Controller.instance.GetSecondStaticNumber());
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING);
			}
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORY_STAGE)
			{
				// Story stage path: rebuilds the unit setting equip frame with the story stage
				// inventory filter and opens the story soldier-setting bar for the selected stage.
				Ui_Link.instance.Destroy_Card();

                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Unit_Setting_Equip_Frame((int)GameData.eCardFilterCategories.CATEGORIES_INVEN_STORYSTAGE);
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_SOLDIER_SETTING, StoryManager.instance.GetSelectStageNumber());
				
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
				
				// The tutorial refresh comes after the state switch, so it runs with the state
				// already set to VIEW_FRIEND_UNIT_SETTING.
				if(Tutorial.instance.Tutorial_Mode_Flag())
				{
				      Tutorial.instance.RefreshTutorialMode();
				}
			}
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND)
			{
				// Friend screen path: shows the friend frame on the my-friend tab, then queues the
				// invite request, so opening this screen leads to a second request right after
				// this reply.
				FriendManager.instance.ViewFriendFrame_New();
				FriendManager.instance.ViewFriend_Scroll(FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND);
				ComeInInvitePacket.instance.ComeInvitePacketSendMessage();
			}
			else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE)
			{
				Ui_Link.instance.Destroy_Card();
				
				Total_Scroll_Manager.instance.Destroy_Card();
				
				Game_Ui_Controller.instance.Reset_Setting_Scroll();
				
				// Friend battle path: sets the friend battle type and opens the soldier-setting
				// bar against the opponent from FriendManager.GetEnemyUserInfo, reusing the story
				// stage filter for the equip frame.
				BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;
				Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
				Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_SOLDIER_SETTING, 0, FriendManager.instance.GetEnemyUserInfo());
				Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
				
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Total_Scroll_Manager.instance.Create_Unit_Setting_Equip_Frame((int)GameData.eCardFilterCategories.CATEGORIES_INVEN_STORYSTAGE);
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
			}
			#endregion
		}
		else
		{
			// Any non-zero code is shown by SysComManager; no data or UI is touched on this path.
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
		public bool bIncludeAdventurer;
	}
	/// <summary>
	/// The lists start empty, so adventurer_list.Count can be read even when the reply omits that
	/// field.
	/// </summary>
	class ReceivePacket
	{
		public int iErrorCode;
		public System.Collections.Generic.List<FriendManager.FriendDto> friend_list = new System.Collections.Generic.List<FriendManager.FriendDto>();
		public System.Collections.Generic.List<ArmyManager.AdventurerDto> adventurer_list = new System.Collections.Generic.List<ArmyManager.AdventurerDto>();
		public string szErrorMsg = string.Empty;
	}
	#endregion
}
