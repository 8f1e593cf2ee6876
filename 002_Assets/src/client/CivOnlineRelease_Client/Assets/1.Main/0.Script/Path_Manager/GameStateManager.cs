/*
 * Keeps one scene-wide record of which screen or mode the game is in, plus the mode before it, and
 * routes each frame's work to other managers according to that mode. SetGameState is the one place
 * that changes the mode. It saves the old value, toggles the main, post and story-back bars, and
 * raises the show-icon or hide-icon event. Update and LateUpdate then read the stored mode every
 * frame to drive the camera, building, move, story-map or normal-game updates, or only to clear
 * the touch-pressed flag on screens that sit over the world. While a story plays, both per-frame
 * methods skip their mode switch.
 */
using UnityEngine;
using System.Collections;

public class GameStateManager : MonoBehaviour {
	private static GameStateManager s_Instance = null;
	/// <summary>
	/// Current mode. Awake sets NORMAL, and afterwards only SetGameState assigns it.
	/// </summary>
	private GAME_STATE m_eInGameState;
	/// <summary>
	/// Mode that was current just before the latest SetGameState call. Calling SetGameState twice
	/// with the same value makes it equal to the current mode.
	/// </summary>
	private GAME_STATE m_eBeforeInGameState;
	
	public delegate void EventHandler();
	/// <summary>
	/// OnViewIconEvent is raised when SetGameState enters NORMAL. OnHideIconEvent is raised for
	/// every mode that reaches the default branch. Neither fires for the story-map, gamble,
	/// quest-popup or rank-animation modes.
	/// </summary>
	public event EventHandler OnHideIconEvent;
	public event EventHandler OnViewIconEvent;
	
	public enum GAME_STATE
	{
		NORMAL = 0,
		BUILDING,
		BUILDING_BUILDMOVE,
		
		MODIFY,
		MODIFY_MOVE,
		
		VIEW_BUILD_PRODUCE_SELECT,
		VIEW_FARM_PRODUCE_SELECT,
		VIEW_ARMY_PRODUCE_SELECT,
		VIEW_SKILL_PRODUCE_SELECT,

		/// <summary>
		/// VIEW_SKILL_PRODUCE_SELECT is 8, so the explicit 11 leaves the values 9 and 10 with no
		/// member. Every later member counts on from here, so VIEW_ITEM_INVENTORY is 12.
		/// </summary>
		VIEW_ARMY_INVENTORY = 11,
		VIEW_ITEM_INVENTORY,
		
		VIEW_BATTLE_LOBBY,

		SUB_MENU,
		LEVEL_UP,
		
		BATTLE,
		BATTLE_USER_INFO,
		QUEST_BUY,
		QUEST_POPUP,
		NORMAL_POPUP,
		SUSPEND,

		VIEW_GOODS_PRODUCE_SELECT,
		VIEW_ALLIANCE,

		VIEW_FRIEND,
		VIEW_FRIEND_BATTLE,
		VIEW_POST,

		VIEW_RANKANI,
		VIEW_HERO_UNIT_SETTING,
		VIEW_UNIT_UNIT_SETTING,
		VIEW_FRIEND_UNIT_SETTING,
		VIEW_HERO_ARENA_UNIT_SETTTING,
		VIEW_FRIEND_ARENA_UNIT_SETTTING,

		VIEW_GAMBLE,
	
		PUSH_MODE,
		VIEW_BATTLE_ARENA,
		VIEW_HONOR_SHOP,
		VIEW_UPGRADE_CENTER,
		VIEW_STORYMAP_MODE,
		VIEW_STORYMAP_SCROLL_MODE,
		PLAY_STORY,
		VIEW_STORY_STAGE,
		HUB_POPUP_CASH_MODE,
		HUB_POPUP_FRIEND_MODE,

		VIEW_OPTION,
		RESET_POPUP,
		VIEW_SECOND_HERO_ARENA_SETTING,
		VIEW_RANKING,
		VIEW_FIRST_FRIEND_POINT,
		VIEW_POWER_UP,
		VIEW_MECURY,
		VIEW_HERO_COLLECTION
	}

	/// <summary>
	/// Returns the cached component, or else finds one in the scene, or else creates a GameObject
	/// carrying a new one, so the first access can happen before any such object exists.
	/// </summary>
	public static GameStateManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof(GameStateManager)) as GameStateManager;

				if (s_Instance == null)	
				{
					GameObject temp = new GameObject("GameStateManager");
				
					s_Instance = temp.AddComponent(typeof(GameStateManager)) as GameStateManager;
				}
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit () 
	{
		// Clears the cached reference so the static does not keep pointing at a component
		// destroyed at shutdown.
		s_Instance = null;
	}
	
	public GameObject m_objAllBuild;
	public GameObject m_objWolrdMap;
	public Camera m_camWorldMainCamera;
	
	/// <summary>
	/// Gate for closing the rank animation. It is false until SetTimeScheduleFlag's wait finishes,
	/// and LateUpdate resets it to false once the popup is closed.
	/// </summary>
	bool m_bTimeDealyFlag;

	void Awake()
	{
		m_eInGameState = GAME_STATE.NORMAL;
		m_bTimeDealyFlag = false;
	}

	/// <summary>
	/// Hides the building root and the world map for the first group of views and only the
	/// buildings for the second group. It shows both for NORMAL and BUILDING and leaves them
	/// untouched for MODIFY and every other mode.
	/// </summary>
	void SetViewWorldControl(GAME_STATE eInPutGameState)
	{
		switch(eInPutGameState)
		{
		case GAME_STATE.VIEW_BUILD_PRODUCE_SELECT:
		case GAME_STATE.VIEW_ARMY_INVENTORY:
		case GAME_STATE.VIEW_ITEM_INVENTORY:
		case GAME_STATE.VIEW_GOODS_PRODUCE_SELECT:
		case GAME_STATE.VIEW_BATTLE_ARENA:
		case GAME_STATE.VIEW_HONOR_SHOP:
		case GAME_STATE.VIEW_STORYMAP_MODE:
		case GAME_STATE.VIEW_STORYMAP_SCROLL_MODE:

			m_objAllBuild.SetActive(false);
			m_objWolrdMap.SetActive(false);
			break;

		case GAME_STATE.VIEW_FARM_PRODUCE_SELECT:		
		case GAME_STATE.VIEW_ARMY_PRODUCE_SELECT:
		case GAME_STATE.VIEW_SKILL_PRODUCE_SELECT:
		case GAME_STATE.QUEST_BUY:
		case GAME_STATE.VIEW_ALLIANCE:
		case GAME_STATE.VIEW_GAMBLE:
		case GAME_STATE.VIEW_UPGRADE_CENTER:
			m_objAllBuild.SetActive(false);

			break;

		case GAME_STATE.NORMAL:
		case GAME_STATE.BUILDING:
			m_objAllBuild.SetActive(true);
			m_objWolrdMap.SetActive(true);
			break;
		case GAME_STATE.MODIFY:	
			break;
		}
	}

	public void EnableWorldMainCamera()
	{
		m_camWorldMainCamera.enabled = true;
	}

	/// <summary>
	/// Mirrors SetViewWorldControl for the world camera: both view groups turn it off, NORMAL and
	/// BUILDING turn it on, and every other mode leaves its enabled state as it was.
	/// </summary>
	void SetWorldCarmeraControl(GAME_STATE eInPutGameState)
	{
		switch(eInPutGameState)
		{
		case GAME_STATE.VIEW_BUILD_PRODUCE_SELECT:
		case GAME_STATE.VIEW_ARMY_INVENTORY:
		case GAME_STATE.VIEW_ITEM_INVENTORY:
		case GAME_STATE.VIEW_GOODS_PRODUCE_SELECT:
		case GAME_STATE.VIEW_BATTLE_ARENA:
		case GAME_STATE.VIEW_HONOR_SHOP:
		case GAME_STATE.VIEW_STORYMAP_MODE:
		case GAME_STATE.VIEW_STORYMAP_SCROLL_MODE:
			m_camWorldMainCamera.enabled = false;
			break;

		case GAME_STATE.VIEW_FARM_PRODUCE_SELECT:		
		case GAME_STATE.VIEW_ARMY_PRODUCE_SELECT:
		case GAME_STATE.VIEW_SKILL_PRODUCE_SELECT:
		case GAME_STATE.QUEST_BUY:
		case GAME_STATE.VIEW_ALLIANCE:
		case GAME_STATE.VIEW_GAMBLE:
		case GAME_STATE.VIEW_UPGRADE_CENTER:
			m_camWorldMainCamera.enabled = false;
			break;

		case GAME_STATE.NORMAL:
		case GAME_STATE.BUILDING:
			m_camWorldMainCamera.enabled = true;
				break;
		case GAME_STATE.MODIFY:	
			break;
		}
	}
	
	public void SetGameState(GAME_STATE eInPutGameState)
	{
		// The old mode must be saved before the overwrite, otherwise GetBeforeGameState would
		// return the new mode.
		m_eBeforeInGameState = m_eInGameState;
		m_eInGameState = eInPutGameState;
		// Runs on every change, whatever the new mode.
		Boost_Item_Manager.instance.BoostTimerAnimationOnOff();

		switch(eInPutGameState)
		{
		case GAME_STATE.NORMAL:
			// During a story the bars stay as they are, but the delay-frame reset, icon event,
			// module call and back-button reset below still run.
			if(false == StoryManager.instance.GetStoryPlay())
			{
				Game_Ui_Controller.instance.SetBarView(true);
				Game_Ui_Controller.instance.SetPostBarView(true);

				Game_Ui_Controller.instance.SetStoryBackBarView( false );

				Game_Ui_Controller.instance.RefreshQuest();
			}

			// Turns off the forced delay frame that entering VIEW_GAMBLE turns on.
			SysComManager.instance.SetForceDealyFrame( false );		
			if(OnViewIconEvent != null)
			{	
				OnViewIconEvent();
			}

			ModuleManager.instance.CallC2SMopubHiddenSize();
			AndroidBackBtnManager.instance.AndroidBackBtnInit();

			break;

		case GAME_STATE.VIEW_STORYMAP_MODE:
		case GAME_STATE.VIEW_STORYMAP_SCROLL_MODE:
			Game_Ui_Controller.instance.SetStoryBackBarView( true );

			Game_Ui_Controller.instance.SetBarView(false);
			Game_Ui_Controller.instance.SetPostBarView(false);
			break;

		// These modes keep the bars and icons exactly as the previous mode left them.
		case GAME_STATE.QUEST_POPUP:
		case GAME_STATE.VIEW_RANKANI:
			break;

		case GAME_STATE.VIEW_GAMBLE:
			SysComManager.instance.SetForceDealyFrame( true );		

			Game_Ui_Controller.instance.SetStoryBackBarView( false );

			Game_Ui_Controller.instance.SetBarView(false);
			Game_Ui_Controller.instance.SetPostBarView(false);
			break;

		// Every other mode, including BATTLE and the unit-setting screens, hides all three bars
		// and raises OnHideIconEvent.
		default:
			Game_Ui_Controller.instance.SetStoryBackBarView( false );

			Game_Ui_Controller.instance.SetBarView(false);
			Game_Ui_Controller.instance.SetPostBarView(false);
			if(OnHideIconEvent != null)
			{
				OnHideIconEvent();
			}
			break;
		}
	}
	
	public GAME_STATE GetGameState()
	{
		return m_eInGameState;
	}
	
	public GAME_STATE GetBeforeGameState()
	{
		return m_eBeforeInGameState;
	}

	void SetRenderingLayer(GAME_STATE eInGameState)
	{
		switch( m_eInGameState )
		{
		case GAME_STATE.MODIFY:
		case GAME_STATE.MODIFY_MOVE:
			DisableEventLayer();
			break;
		}

	}

	void DisableWorldRendering()
	{	
		// A culling mask of 0 makes the main camera render no layers.
		if( Camera.mainCamera.cullingMask != 0 ) Camera.mainCamera.cullingMask = 0;
	}

	void EnableWorldRendering()
	{
	}

	void DisableEventLayer()
	{
	}

	void LateUpdate()
	{
		// While a story plays, only the story update runs, and the building, move and normal-game
		// updates below are skipped for that frame.
		if(StoryManager.instance.GetStoryPlay())
		{
			StoryManager.instance.UpdateProcess();
			return;
		}

		switch( m_eInGameState )
		{
		case GAME_STATE.BUILDING:
			// A coin-shortage popup cancels placement instead of running the building update. The
			// touch is released, the move bar is removed and the build state is reset to
			// FIRST_BUILD.
			if ( Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE )
			{
				TouchCheckManager.instance.SetTouchPressed ( false );
				BuildingManager.instance.DeleteEditMoveBar ();
				BuildingManager.instance.SetBuildState ( BuildingManager.BUILDSTATE.FIRST_BUILD );
			}
			else
			{
				BuildingManager.instance.UpdateProcess();	
			}
			break;

		case GAME_STATE.BUILDING_BUILDMOVE:
			BuildingManager.instance.UpdateProcess();
			break;

		case GAME_STATE.MODIFY:
			MoveManager.instance.UpdateProcess();
			break;
		case GAME_STATE.MODIFY_MOVE:
			MoveManager.instance.UpdateProcess();
			break;
		
		// These overlay modes only release the touch-pressed flag each frame and run no world
		// update.
		case GAME_STATE.SUB_MENU:
		case GAME_STATE.LEVEL_UP:

		case GAME_STATE.QUEST_BUY:
		case GAME_STATE.QUEST_POPUP:

			TouchCheckManager.instance.SetTouchPressed(false);	
			break;

		case GAME_STATE.VIEW_BUILD_PRODUCE_SELECT:		
		case GAME_STATE.VIEW_FARM_PRODUCE_SELECT:
		case GAME_STATE.VIEW_ARMY_PRODUCE_SELECT:
		case GAME_STATE.VIEW_SKILL_PRODUCE_SELECT:
		case GAME_STATE.VIEW_ARMY_INVENTORY:
		case GAME_STATE.VIEW_ITEM_INVENTORY:

		case GAME_STATE.VIEW_BATTLE_LOBBY:

		case GAME_STATE.BATTLE_USER_INFO:
			
		case GAME_STATE.VIEW_GOODS_PRODUCE_SELECT:
		case GAME_STATE.VIEW_ALLIANCE:
		case GAME_STATE.VIEW_FRIEND:
		case GAME_STATE.VIEW_POST:

		case GAME_STATE.VIEW_HERO_UNIT_SETTING:
		case GAME_STATE.VIEW_UNIT_UNIT_SETTING:
		case GAME_STATE.VIEW_FRIEND_UNIT_SETTING:
		case GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING:
		case GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING:
		case GAME_STATE.VIEW_GAMBLE:
		case GAME_STATE.PUSH_MODE:
		case GAME_STATE.VIEW_BATTLE_ARENA:
		case GAME_STATE.VIEW_HONOR_SHOP:

		case GAME_STATE.VIEW_UPGRADE_CENTER:
		case GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING:
		case GAME_STATE.VIEW_RANKING:
			TouchCheckManager.instance.SetTouchPressed(false);	
			break;
		case GAME_STATE.NORMAL_POPUP:
	
			TouchCheckManager.instance.SetTouchPressed(false);	
	
			// Same coin-shortage reset as BUILDING, but here the touch is released whether or not
			// the popup is a shortage.
			if ( Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE )
			{
				BuildingManager.instance.DeleteEditMoveBar ();
				BuildingManager.instance.SetBuildState ( BuildingManager.BUILDSTATE.FIRST_BUILD );
			}
			break;

		case GAME_STATE.VIEW_RANKANI:
			// A left-click or exactly one touch closes the rank animation only once the delay flag
			// is set, so earlier taps are ignored. The SetGameState(NORMAL) call then records
			// VIEW_RANKANI as the previous mode.
			if(Input.GetMouseButtonDown(0) || (Input.touchCount == 1))
			{
				if(true == m_bTimeDealyFlag)
				{ 
					Popup_UI_Controller.instance.Destroy_Rank_Ani_Popup( 0.0f );

					Game_Ui_Controller.instance.MainBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_View();
					SetGameState(GameStateManager.GAME_STATE.NORMAL);
					m_bTimeDealyFlag = false;
				}
			}
			break;

		case GAME_STATE.VIEW_STORYMAP_MODE:
			StoryMapCameraManager.instance.UpdateProcess();
			StoryMapManager.instance.UpdateProcess();
			break;
		case GAME_STATE.VIEW_STORYMAP_SCROLL_MODE:
			// Set again on every frame while this mode lasts.
			StoryMapCameraManager.instance.SetFirstClickFlag( true );
			break;

		// Any mode not listed above, such as BATTLE or SUSPEND, also takes this path. The avatar
		// update runs only when the avatar setting is ON.
		case GAME_STATE.NORMAL:
		default:		
			if(SettingManager.instance.m_eViewAvata == SettingManager.SWITCH.ON)	
			{			
				AvataManager.instance.UpdateProcess();
			}
			NormalGameManager.instance.UpdateProcess();
			break;
		}
	}

	/// <summary>
	/// Runs before LateUpdate in the same frame. The camera manager is driven only in NORMAL,
	/// MODIFY and BUILDING, and in BUILDING not while a coin-shortage popup is up.
	/// </summary>
	void Update()
	{		
		if(StoryManager.instance.GetStoryPlay())
		{
			return;
		}

		switch( m_eInGameState )
		{
		case GAME_STATE.NORMAL:
			CameraManager.instance.UpdateProcess();
			break;

		case GAME_STATE.BUILDING:
			if ( Popup_UI_Controller.instance.GetModeStyle() != Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE )
			{
				CameraManager.instance.UpdateProcess();
			}
			break;

		case GAME_STATE.MODIFY:
			CameraManager.instance.UpdateProcess();
			break;
		}
	}

	/// <summary>
	/// Must be run through StartCoroutine, because calling it directly only builds an iterator and
	/// never changes the flag. It clears the flag at once and sets it after fDelayTime seconds. For
	/// example, 1.5 makes taps on the rank animation ignored for the first 1.5 seconds.
	/// </summary>
	public IEnumerator SetTimeScheduleFlag( float fDelayTime )
	{
		m_bTimeDealyFlag = false;
		yield return new WaitForSeconds ( fDelayTime );
		m_bTimeDealyFlag = true;
	}
}
