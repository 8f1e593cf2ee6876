/*
 * A Unity singleton component for the lobby screen, holding inspector references to its bars,
 * frames and labels. It resets many scroll panels to fixed positions and applies start-of-game
 * setup: sort choices saved in PlayerPrefs, which bars show for the current game mode and the
 * first tutorial quest, the background music and the return from a battle. It also wraps the
 * user's coin, gem, trophy, level, experience, energy and building counts, all held in
 * UserManager. The caps for energy and crystal buildings are cached in private fields by
 * UserMaxSetting, so it must run before SetPlusEnergy or GetCircleCheck read them. Per-building
 * limits are checked by counting the placed building objects under the world build root.
 */
using UnityEngine;
using System.Collections;

public partial class Game_Ui_Controller : MonoBehaviour
{

	/// <summary>
	/// Backing field for instance; filled on first access and cleared in OnApplicationQuit.
	/// </summary>
	private static Game_Ui_Controller s_Instance = null;

	public Camera m_UI_Camera;


	public GameObject m_Popup_Frame;
	public GameObject m_Bar_Frame;

	// 우편함 관련
	public GameObject m_Mail_Icon_Frame;
	public GameObject m_Mail_Count_Frame;
	public GameObject m_Mail_Count_Text;

	// 가챠 관련
	public GameObject m_GaCha_Icon_Frame;
	public GameObject m_GaCha_Count_Frame;
	public GameObject m_GaCha_Count_Text;

	// 유닛 도감 관련
	public GameObject m_Collection_Count_Frame;
	public GameObject m_Collection_New_Frame;

	/// <summary>
	/// Lazy lookup: the first access searches the scene for an existing component, and only if none
	/// is found creates a new GameObject and adds one. A component created that way has none of its
	/// inspector fields assigned, so every public GameObject and UILabel reference on it starts out
	/// null.
	/// </summary>
	public static Game_Ui_Controller instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Game_Ui_Controller)) as Game_Ui_Controller;

				if (s_Instance == null)
				{
					GameObject container = new GameObject("Game_Ui_Controller");
					s_Instance = container.AddComponent(typeof(Game_Ui_Controller)) as Game_Ui_Controller;
				}
			}

			return s_Instance;
		}
	}

	/// <summary>
	/// Dropping the cached reference means any access after quitting searches the scene again
	/// rather than handing back the old object.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/************************
	* 아이템 정렬 타입
	************************/
	private ITEM_TAB m_N_Item_Type = ITEM_TAB.TAB_HAVE_ITEM;	// 아이템 창에 사용된 탭을 저장해둠┐(-_-;)┌

	/************************
	* 스크롤 타입
	************************/
	private SCROLL_TYPE m_N_Scroll_Type = SCROLL_TYPE.MAIN_MENU;	//스크롤 타입을 저장하는 변수	
	/// <summary>
	/// Restored by Out_ScrollReset(false) as the outer panel's local position.
	/// </summary>
	private Vector3 m_N_Scroll_Vector3_Pos;							//주로 대기실에서 사용하는 벡터3 저장 변수
	/// <summary>
	/// Passed to Set_Scroll_Pos_X when Out_ScrollReset(false) restores the outer panel.
	/// </summary>
	private float m_N_Scroll_Center_Pos = 0;						// 이건 내부 스크롤에서 끝에 위치 할 경우 사용함
	private int m_N_Scroll_Index = 0;								// 이건 내부 스크롤에서 사용하는 인덱스
	private int m_N_Scroll_Static_ID = 0; 							// 고유 아이디
	private int m_N_Scroll_Make_Count = 0; 							// 스크롤 그린 갯수

	/// <summary>
	/// Stored and returned as is, with no range check.
	/// </summary>
	private int m_N_Item_Tab_Push_Number = 0;

	/// <summary>
	/// Both hero tabs start on UNIT_7_TAB and change only through their setters.
	/// </summary>
	private UNIT_TAB m_Unit_Hero_Tab = UNIT_TAB.UNIT_7_TAB;
	private UNIT_TAB m_Secone_Unit_Hero_Tab = UNIT_TAB.UNIT_7_TAB;

	/// <summary>
	/// Handed to the BGM manager's SoundDelay in Game_Start_Setting.
	/// </summary>
	public float m_Sound_Delay = 0.0f;

	// Quest
	public GameObject m_Post_Bar;
	public GameObject m_Quest_Bar;

	public GameObject m_Quest_Main;
	public GameObject m_Quest_Level;

	public GameObject m_Quest_Sub_01;
	public GameObject m_Quest_Sub_02;
	public GameObject m_Quest_Sub_03;

	private System.Collections.ArrayList m_Quest_Image = new System.Collections.ArrayList();	// 퀘스트 이미지

	// Bottom와 일반 메뉴
	private bool m_N_PushMenuBar = false;
	public GameObject m_N_Alpha_BackGround;

	// 검사
	public GameObject m_N_GaCha_Frame;

	// in
	public GameObject m_N_In_Main_Frame;
	public GameObject m_N_In_Main_Menu;
	public GameObject m_N_In_Battle_Arena;
	public GameObject m_N_In_BattleWait_Bar;
	public GameObject m_N_In_Building_Bar;
	public GameObject m_N_In_Goods_Bar;
	public GameObject m_N_In_Item_Bar;
	public GameObject m_N_In_Honor_Shop_Bar;
	public GameObject m_N_In_Solider_Bar;
	public GameObject m_N_In_Scenario_Bar;
	public GameObject m_N_In_Skill_Menu;
	public GameObject m_N_In_Skill_Main_Menu;
	public GameObject m_N_In_PVP_Menu;

	public GameObject m_N_In_Bottom_Normal_Menu;
	public GameObject m_N_In_Bottom_Item_Menu;
	public GameObject m_N_In_Bottom_Unit_Menu;
	public GameObject m_N_In_Bottom_Skill_Menu;
	public GameObject m_N_In_Bottom_Honor_Menu;
	public GameObject m_N_In_Bottom_Hornor_Rank_Menu;

	public GameObject m_N_In_Bottom_Battle_Menu;

	public UILabel m_N_No_Have_Text;

	// out
	public GameObject m_N_Out_Main_Frame;
	public GameObject m_N_Out_Corp_Bar;
	public GameObject m_N_Out_MakeSoldier_Bar;
	public GameObject m_N_Out_Quest_Bar;
	public GameObject m_N_Out_Soldier_Setting_Bar;
	public GameObject m_N_Out_Menu_Bar;
	public GameObject m_N_Out_Menu_Back_Bar;

	// Score버튼
	public GameObject m_N_In_Rank_Frame;

	public GameObject m_HonorRankRewardNew;

	/// <summary>
	/// The debug label is shown only when console printing is switched ON; any other switch value
	/// hides it.
	/// </summary>
	void Awake()
	{
		if (SettingManager.instance.m_ePrintConsole == SettingManager.SWITCH.ON)
		{
			m_N_Debug_Test_Text.gameObject.SetActive(true);
		}
		else
		{
			m_N_Debug_Test_Text.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Seeds the energy timer. A negative value from GetNextToAddTurnTimeValue means no countdown
	/// is pending, so the full recovery time is used instead: -1 gives m_iRecoveryEnergyTime, while
	/// 45 gives 45. It then sets up the arena badge and passes the equipped-unit list to the scroll
	/// manager.
	/// </summary>
	void Start()
	{
		if (UserManager.instance.GetNextToAddTurnTimeValue() < 0)
		{
			m_f_Energy_Time = SettingManager.instance.m_iRecoveryEnergyTime;
		}
		else
		{
			m_f_Energy_Time = UserManager.instance.GetNextToAddTurnTimeValue();
		}

		Get_Arena_Init_New();


		// 아이템 스크롤 위해서 새팅
		Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
	}

	/// <summary>
	/// Each reset below sets the panel's transform and its scroll offset together, so that the two
	/// stay consistent; inner-list panels scroll along X and return to (0, -6, 0).
	/// </summary>
	public void In_ScrollReset()
	{
		Ui_Link.instance.m_In_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -6.0f, 0.0f);
		Ui_Link.instance.m_In_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	/// <summary>
	/// The hero list returns to (0, -3, 0) with its X scroll cleared.
	/// </summary>
	public void Reset_Hero_Scroll()
	{
		Ui_Link.instance.m_Hero_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		Ui_Link.instance.m_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	/// <summary>
	/// Both unit lists, owned and buildable, go back to the origin at the same time.
	/// </summary>
	public void Reset_Unit_Scroll()
	{
		Ui_Link.instance.m_Unit_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		Ui_Link.instance.m_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);

		Ui_Link.instance.m_Make_Unit_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		Ui_Link.instance.m_Make_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	public void Reset_Item_Scroll()
	{
		Ui_Link.instance.m_Item_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -6.0f, 0.0f);
		Ui_Link.instance.m_Item_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	/// <summary>
	/// The help panel scrolls vertically, so its Y offset is the one cleared.
	/// </summary>
	public void Reset_Help_Scroll()
	{
		Ui_Link.instance.m_Help_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -35.0f, 0.0f);
		Ui_Link.instance.m_Help_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);
	}

	/// <summary>
	/// Passing true sends the outer panel to the origin. Passing false restores the saved position
	/// and center offset, and until those fields are assigned their defaults (a zero vector and 0)
	/// make false act the same as true.
	/// </summary>
	public void Out_ScrollReset(bool ResetFlag)
	{
		if (ResetFlag)
		{
			Ui_Link.instance.m_Out_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Ui_Link.instance.m_Out_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
		}

		else
		{
			Ui_Link.instance.m_Out_Scroll_Panel.transform.localPosition = m_N_Scroll_Vector3_Pos;
			Ui_Link.instance.m_Out_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(m_N_Scroll_Center_Pos);
		}
	}

	/// <summary>
	/// All four upgrade panels share the anchor (345, -28, 0) and scroll along Y.
	/// </summary>
	public void Reset_Upgrade_Scroll()
	{
		Ui_Link.instance.m_Upgrade_Hero_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28.0f, 0.0f);
		Ui_Link.instance.m_Upgrade_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);

		Ui_Link.instance.m_Upgrade_Hero_Evolve_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28.0f, 0.0f);
		Ui_Link.instance.m_Upgrade_Hero_Evolve_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);

		Ui_Link.instance.m_Upgrade_Material_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28.0f, 0.0f);
		Ui_Link.instance.m_Upgrade_Material_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);

		Ui_Link.instance.m_Upgrade_Evolve_Scroll_Panel.transform.localPosition = new Vector3(345.0f, -28.0f, 0.0f);
		Ui_Link.instance.m_Upgrade_Evolve_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);
	}

	/// <summary>
	/// The story panel can scroll both ways, so both offsets are cleared.
	/// </summary>
	public void Reset_Story_Scroll()
	{
		Ui_Link.instance.m_Story_Scroll_Panel.transform.localPosition = new Vector3(300.0f, -415.0f, 0.0f);
		Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);
		Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	public void Reset_Post_Scroll()
	{
		Ui_Link.instance.m_Post_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -45.0f, 0.0f);
		Ui_Link.instance.m_Post_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);
	}

	/// <summary>
	/// Unlike the other panels, the gacha panel keeps a tiny z offset and a starting Y scroll of
	/// -60 rather than 0.
	/// </summary>
	public void GaCha_ScrollReset()
	{
		Ui_Link.instance.m_GaCha_Scroll_Panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0001f);
		Ui_Link.instance.m_GaCha_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(-60.0f);
	}

	/// <summary>
	/// The friend list and the two invite panels each have their own fixed anchor.
	/// </summary>
	public void Reset_Friend_Scroll()
	{
		Ui_Link.instance.m_Game_Friend_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -45.0f, 0.0f);
		Ui_Link.instance.m_Game_Friend_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);

		Ui_Link.instance.m_Friend_Invite_Scroll_Panel.transform.localPosition = new Vector3(160.0f, -66.5f, 0.0f);
		Ui_Link.instance.m_Friend_Invite_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);

		Ui_Link.instance.m_Friend_Invite_Count_Scroll_Panel.transform.localPosition = new Vector3(-280.0f, -65.0f, 0.0f);
		Ui_Link.instance.m_Friend_Invite_Count_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0.0f);
	}

	/// <summary>
	/// The five setup lists share the anchor (0, -60, 0) and scroll along X.
	/// </summary>
	public void Reset_Setting_Scroll()
	{
		Ui_Link.instance.m_Setting_Second_Hero_Arena_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		Ui_Link.instance.m_Setting_Second_Hero_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);

		Ui_Link.instance.m_Setting_Friend_Arena_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		Ui_Link.instance.m_Setting_Friend_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);

		Ui_Link.instance.m_Setting_Friend_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		Ui_Link.instance.m_Setting_Friend_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);

		Ui_Link.instance.m_Setting_Hero_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		Ui_Link.instance.m_Setting_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);

		Ui_Link.instance.m_Setting_Unit_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
		Ui_Link.instance.m_Setting_Unit_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}

	public void Reset_Lobby_Scroll()
	{
		Ui_Link.instance.m_Arena_Scroll_Panel.transform.localPosition = new Vector3(0.0f, -6.0f, 0.0f);
		Ui_Link.instance.m_Arena_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0.0f);
	}
	// Set Item Tab Number
	public void Set_Item_Tab_Push_Number(int Number)
	{
		m_N_Item_Tab_Push_Number = Number;
	}
	// Get Item Tab Number
	public int Get_Item_Tab_Push_Number()
	{
		return m_N_Item_Tab_Push_Number;		
	}
	// Set Unit Type
	public void Set_Unit_Hero_Tab(UNIT_TAB Type)
	{
		m_Unit_Hero_Tab = Type;
	}
	// Get Unit Type
	public UNIT_TAB Get_Unit_Hero_Tab()
	{
		return m_Unit_Hero_Tab;
	}
	// Set Unit Type
	public void Set_Second_Unit_Hero_Tab(UNIT_TAB Type)
	{
		m_Secone_Unit_Hero_Tab = Type;
	}
	// Get Unit Type
	public UNIT_TAB Get_Second_Unit_Hero_Tab()
	{
		return m_Secone_Unit_Hero_Tab;
	}

	// Set Menu Bar Control
	public void SetPushMenuBar(bool flag)
	{
		m_N_PushMenuBar = flag;	
	}

	// Get Menu Bar Control
	public bool GetPushMenuBar()
	{
		return m_N_PushMenuBar;		
	}	

#region 퀘스트
	/// <summary>
	/// Runs the lobby entry sequence: it restores sort preferences, picks bar visibility, refreshes
	/// caps and quests, starts the BGM, and finally handles a return from battle.
	/// </summary>
	public void Game_Start_Setting()
	{
		// Entry 0 is read only when the earlier visibility branches do not match; an empty list
		// would throw at that point.
		System.Collections.Generic.List<QuestManager.QuestDto> arrQuestInfo = QuestManager.instance.GetQuestInfo();

		GaChaManager.instance.BeforeGaChaSetting();

		// A stored 0 turns friend sorting on, and any other stored value turns it off. A missing
		// key leaves the manager's current setting as it is.
		if ( PlayerPrefs.HasKey("ADVEN_SORT") == true )
		{
			int SortKind = PlayerPrefs.GetInt("ADVEN_SORT");
			if ( SortKind == 0 )
			{
				FriendManager.instance.SetFriendSorting( true );
			}
			else
			{
				FriendManager.instance.SetFriendSorting( false );
			}
		}
		
		// Same rule as ADVEN_SORT, applied to the unit sort flag.
		if ( PlayerPrefs.HasKey("MAKEUNIT_SORT") == true )
		{
			int SortKind = PlayerPrefs.GetInt("MAKEUNIT_SORT");
			if ( SortKind == 0 )
			{
				ArmyManager.instance.SetUnitSortFlag( true );
			}
			else
			{
				ArmyManager.instance.SetUnitSortFlag( false );
			}
		}
		
		// The checks run in order and the first match wins: bars hidden when the account social
		// view is off, then hidden again for story, PVP, rebattle or a lost battle. Next comes the
		// first-tutorial-quest layout, and otherwise the normal lobby.
		if(GameLoopManager.instance.GetViewAccountSocialPoint() == false)
		{
			Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
			Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
		}
		else if(GameLoopManager.instance.GetViewStoryWorld() == true || GameLoopManager.instance.GetViewPVP() == true || GameLoopManager.instance.GetViewStoryReBattle() == true || GameLoopManager.instance.GetBattleLost()  == true)
		{
			Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
			Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
		}
		else if ( arrQuestInfo[0].iStaticQuestId == 1 && arrQuestInfo[0].iQuestStep == 0 )
		{
			TopBar_Up_Button();
			MainBar_Down_Button();
			
			// 뉴 UI 버튼 안 보이게
			LMainBar_Hide();
			
			SetPostBarView( false );
			SetBarView( false );
		}
		else
		{
			TopBar_Down_Button();
			MainBar_Up_Button();
			
			// 뉴 UI 버튼 보이게
			LMainBar_View();
			
			SetPostBarView( true );
			SetBarView( true );
		}


		int iUserLv 			= UserManager.instance.UserInfoValue.iUserLevel;
		
		// Caps are refreshed here so that the energy clamp and the crystal check see the current
		// level's table row.
		UserMaxSetting();
		
		// 퀘스트 진행 사항 재기록
		RefreshQuest();

		// 로그인 후 게임 시작은 캐릭이 대기실로 들어가는 시점부터
		Sound_BGM_Manager_fix.instance.SoundDelay( m_Sound_Delay );

		Total_Scroll_Manager.instance.Before_Create_Scroll();

		// 기본으로 침공모드일때 BGM설정
		if(GameLoopManager.instance.GetViewPVP() == true)
		{
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
		}
		else
		{
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
		}

		// 뒤로가기 처리
		if(GameLoopManager.instance.GetViewPVP() == true || GameLoopManager.instance.GetViewStoryWorld() == true || GameLoopManager.instance.GetViewStoryReBattle() == true)
		{						
			SetReBattleSetting();
		}
		else if(GameLoopManager.instance.GetBattleLost() == true && !ModuleManager.instance.GetLebiGuestToHubVillage() )
		{
			GameLoopManager.instance.SetBattleLost(false);			
			
			//메시지 팝업
			Popup_UI_Controller.instance.Set_Power_Up_Frame();
		}
	}

	/// <summary>
	/// Decides whether the "_new" arena badge shows. Below level 10 the saved flag is forced to 0,
	/// and above 10 it is forced to 1. At exactly level 10 the saved value is used when the key
	/// exists; otherwise bInit_Flag keeps its current value. Example: reaching level 10 with no key
	/// leaves 0 and the badge shows, but once Set_Arena_Init saves 1 the next run reads 1 and hides
	/// it.
	/// </summary>
	void Get_Arena_Init_New()
	{
		if(GetLevel() < 10)
		{
			PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 0);
			bInit_Flag = 0;
		}
		else if(GetLevel() > 10)
		{
			PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 1);
			bInit_Flag = 1;
		}
		else
		{
			if(PlayerPrefs.HasKey("Level_10_Arena_Init_Flag") == true)
				bInit_Flag = PlayerPrefs.GetInt("Level_10_Arena_Init_Flag");
		}
		
		// 하위 Transform 컴포넌트를 모두 가져온다.
		Transform[] transforms = m_LMain_Bar.GetComponentsInChildren<Transform>();
		
		// Find All을 통해서 찾아온다.
		foreach ( Transform target in transforms)
		{
			if(target.name == "_new")
			{
				// If several children are named "_new", this ends up holding the last one found.
				m_Battle_New_Button = target.gameObject;							
				if(bInit_Flag == 0 && GetLevel() == 10)
				{
					target.gameObject.SetActive(true);
				}
				else if(target.name == "_new")					
				{
					target.gameObject.SetActive(false);
				}
			}				
		}		
	}
	
	/// <summary>
	/// Hides every "_new" badge under the left main bar and saves 1. It does not change bInit_Flag
	/// itself, which picks up the saved value the next time Get_Arena_Init_New runs.
	/// </summary>
	public void Set_Arena_Init( )
	{		

		// 하위 Transform 컴포넌트를 모두 가져온다.
		Transform[] transforms = m_LMain_Bar.GetComponentsInChildren<Transform>();
		
		// Find All을 통해서 찾아온다.
		foreach ( Transform target in transforms)
		{
			if(target.name == "_new")
			{
				target.gameObject.SetActive(false);
			}				
		}

		PlayerPrefs.SetInt("Level_10_Arena_Init_Flag", 1);
		
	}
	
#endregion

#region 디버그 출력 테스트
	/// <summary>
	/// Replaces the label's text with a "Debug :" line followed by the given text, so earlier
	/// output is not kept.
	/// </summary>
	public void Debug_Test(string Test_Text)
	{
		m_N_Debug_Test_Text.text = "Debug : \n" + Test_Text;
	}
#endregion

#region 맥스 설정
	// 맥스 세팅은 여기서 한다
	public void UserMaxSetting( )
	{ 
		int iUserLv = GetLevel();

		m_iMax_Exp = TableManager.instance.GetUserLevelTableList()[iUserLv - 1].iNeedExp;

		// The energy cap comes from UserManager, not from the level table like the other caps.
		m_iMax_Turn = UserManager.instance.GetUserMaxEnergy();

		m_iMax_Farm = TableManager.instance.GetUserLevelTableList()[iUserLv - 1].iFarmMax;
		m_iMax_BusinessBuilding = TableManager.instance.GetUserLevelTableList()[iUserLv - 1].iComBDMax;
		m_iMax_Popul = TableManager.instance.GetUserLevelTableList()[iUserLv - 1].iPopupMax;
		m_iMax_Circle = TableManager.instance.GetUserLevelTableList()[iUserLv - 1].iManaCrystalMax;

		// Replaces the default of 1 with the user's expansion count.
		m_iMap_Extend_Level = UserManager.instance.UserInfoValue.iUserExpansionCount;
	}	

	// 맥스 세팅은 여기서 한다
	public void SetUserMaxTurn( )
	{ 		
		m_iMax_Turn = UserManager.instance.GetUserMaxEnergy();		
	}	
#endregion

#region 재화 설정
	// 코인
	public void SetCoin(int iCoin)
	{
		UserManager.instance.UserInfoValue.iUserCoin = iCoin;
	}

	public void SetPlusCoin(int iCoin)
	{
		UserManager.instance.UserInfoValue.iUserCoin += iCoin;
	}

	public void SetMinusCoin(int iCoin)
	{
		UserManager.instance.UserInfoValue.iUserCoin -= iCoin;
	}

	public int GetCoin()
	{
		return UserManager.instance.UserInfoValue.iUserCoin;
	}

	// 보석
	public void SetGem(int iGem)
	{
		UserManager.instance.UserInfoValue.iUserGem = iGem;
	}

	public void SetPlusGem(int iGem)
	{
		UserManager.instance.UserInfoValue.iUserGem += iGem;
	}

	public void SetMinusGem(int iGem)
	{
		UserManager.instance.UserInfoValue.iUserGem -= iGem;
	}

	public int GetGem()
	{
		return UserManager.instance.UserInfoValue.iUserGem;
	}

	// 트로피
	public void SetTrophyPoint(int TrophyPoint)
	{
		UserManager.instance.UserInfoValue.iTrophy = TrophyPoint;
	}

	public void SetPlusTrophyPoint(int TrophyPoint)
	{
		UserManager.instance.UserInfoValue.iTrophy += TrophyPoint;
	}

	public void SetMinusTrophyPoint(int TrophyPoint)
	{
		UserManager.instance.UserInfoValue.iTrophy -= TrophyPoint;
	}

	public int GetTrophyPoint()
	{
		return UserManager.instance.UserInfoValue.iTrophy;
	}

	// 레벨
	public void SetLevel(int iLevel)
	{
		UserManager.instance.UserInfoValue.iUserLevel = iLevel;
	}

	public int GetLevel()
	{
		return UserManager.instance.UserInfoValue.iUserLevel;
	}

	// 경험치
	public void SetExp(int iExp)
	{
		UserManager.instance.UserInfoValue.iUserExp = iExp;
	}

	public int GetExp()
	{
		return UserManager.instance.UserInfoValue.iUserExp;
	}

	/// <summary>
	/// Experience gained at or above the current max level is dropped: with a max of 50, a level-50
	/// user gains nothing.
	/// </summary>
	public void SetPlusExp(int iExp)
	{
		// 최대 레벨에서는 경험치를 올리지 않는다
		if (GetLevel() < SettingManager.instance.m_iCurrentMaxLevel)
		{
			UserManager.instance.UserInfoValue.iUserExp += iExp;
		}
	}

	// 에너지
	public void SetMana(int iMana)
	{
		UserManager.instance.UserInfoValue.iUserEnergy = iMana;
	}

	public int GetMana()
	{
		return UserManager.instance.UserInfoValue.iUserEnergy;
	}

	/// <summary>
	/// Adds and then clamps to the cached cap. With a cap of 30, 28 + 5 gives 33, which is cut to
	/// 30. Energy already above the cap, for example after SetMana, is pulled down to it even when
	/// adding 0.
	/// </summary>
	public void SetPlusEnergy(int iEnergy)
	{
		UserManager.instance.UserInfoValue.iUserEnergy += iEnergy;

		if (UserManager.instance.UserInfoValue.iUserEnergy > m_iMax_Turn)
		{
			UserManager.instance.UserInfoValue.iUserEnergy = m_iMax_Turn;
		}
	}

	/// <summary>
	/// Removes one energy and floors the result at zero.
	/// </summary>
	public void SetMinuteEnergy()
	{
		UserManager.instance.UserInfoValue.iUserEnergy--;

		if (UserManager.instance.UserInfoValue.iUserEnergy < 0)
		{
			UserManager.instance.UserInfoValue.iUserEnergy = 0;
		}
	}

	/// <summary>
	/// Returns the timer value seeded in Start.
	/// </summary>
	public float GetEnergyChargeTime()
	{
		return m_f_Energy_Time;
	}
#endregion

#region 건물 갯수 설정
	// 마나 크리스탈
	public int GetCircle()
	{
		return UserManager.instance.UserInfoValue.iManaCrystalBuildingCount;
	}

	public void SetCircle(int Circle)
	{
		UserManager.instance.UserInfoValue.iManaCrystalBuildingCount = Circle;
	}

	public void SetMinuteCircle()
	{
		UserManager.instance.UserInfoValue.iManaCrystalBuildingCount--;
	}

	public void SetPlusCircle()
	{
		UserManager.instance.UserInfoValue.iManaCrystalBuildingCount++;
	}

	/// <summary>
	/// Returns false once the count reaches the cap: a cap of 3 with 3 built gives false.
	/// </summary>
	public bool GetCircleCheck()
	{
		if (UserManager.instance.UserInfoValue.iManaCrystalBuildingCount >= m_iMax_Circle)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Counts active placed objects named "BaseBuild(Clone)" whose table entry is type 7 with the
	/// same ID. When bWorld is true, the building about to be placed is counted as well. Example: a
	/// max of 2 with one placed and bWorld true gives a count of 2, which returns false.
	/// </summary>
	public bool GetCircleTypeCheck(int BuildingID, bool bWorld = false)
	{
		BuildTable buildTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		int iBuildCount = 0;
		int iBuildMaxCount = buildTable.iBuildMaxCount;

		GameObject worldBuild = BuildResourceManager.instance.m_objWorldBuild;
		Transform[] transforms = worldBuild.GetComponentsInChildren<Transform>();

		foreach ( Transform target in transforms)
		{
			if (target.name == "BaseBuild(Clone)"
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 7
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
			{
				iBuildCount++;
			}
		}

		// 지금 놓으려는 건물도 포함
		if (bWorld)
		{
			iBuildCount++;
		}

		if (iBuildCount >= iBuildMaxCount)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// If either the overall crystal cap or the per-ID limit fails, the pending build is cancelled
	/// first and then the lobby bars are restored.
	/// </summary>
	public void CheckCircle(int BuildingID)
	{
		if (GetCircleCheck() == false || GetCircleTypeCheck(BuildingID, true) == false)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}

	// 장식
	public bool GetDecoTypeCheck(int BuildingID, bool bWorld = false)
	{
		BuildTable buildTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		int iBuildCount = 0;
		int iBuildMaxCount = buildTable.iBuildMaxCount;

		GameObject worldBuild = BuildResourceManager.instance.m_objWorldBuild;
		Transform[] transforms = worldBuild.GetComponentsInChildren<Transform>();

		foreach ( Transform target in transforms)
		{
			if (target.name == "BaseBuild(Clone)"
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 17
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
			{
				iBuildCount++;
			}
		}

		// 지금 놓으려는 건물도 포함
		if (bWorld)
		{
			iBuildCount++;
		}

		if (iBuildCount >= iBuildMaxCount)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Cancels the pending build and restores the bars when the per-ID decoration limit is reached.
	/// </summary>
	public void CheckDeco(int BuildingID)
	{
		if (GetDecoTypeCheck(BuildingID, true) == false)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}

	// 군사 건물
	public bool GetMilitaryTypeCheck(int BuildingID, bool bWorld = false)
	{
		BuildTable buildTable = TableManager.instance.GetBuildTableOnStaticId(BuildingID);
		int iBuildCount = 0;
		int iBuildMaxCount = buildTable.iBuildMaxCount;

		GameObject worldBuild = BuildResourceManager.instance.m_objWorldBuild;
		Transform[] transforms = worldBuild.GetComponentsInChildren<Transform>();

		foreach ( Transform target in transforms)
		{
			if (target.name == "BaseBuild(Clone)"
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 6
				&& target.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
			{
				iBuildCount++;
			}
		}

		// 지금 놓으려는 건물도 포함
		if (bWorld)
		{
			iBuildCount++;
		}

		if (iBuildCount >= iBuildMaxCount)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Cancels the pending build and restores the bars when the per-ID military limit is reached.
	/// </summary>
	public void CheckMilitary(int BuildingID)
	{
		if (GetMilitaryTypeCheck(BuildingID, true) == false)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}

	// 상업 건물
	public int GetBusiness()
	{
		return UserManager.instance.UserInfoValue.iBusinessBuildingCount;
	}

	public void SetBusiness(int BusinessCount)
	{
		UserManager.instance.UserInfoValue.iBusinessBuildingCount = BusinessCount;
	}
#endregion


#region 변수 초기화

	/************************
	* Bottom
	************************/
	private int m_iMax_BusinessBuilding;

	/************************
	* In
	************************/
	private int m_iMax_Turn;
	private int m_iMax_Circle;

	/************************
	* Out
	************************/
	private int m_iMax_Exp;

	private int m_iMax_Farm;
	private int m_iMax_Popul;

	private int m_iSafeMode;
	private float m_iSafeMode_EndTime;

	/// <summary>
	/// Starts at 1 and is overwritten by UserMaxSetting.
	/// </summary>
	private int m_iMap_Extend_Level = 1;
#endregion





#region 상단 바 창 In부분
	public UILabel m_N_Gem_Text;
	public UILabel m_N_Level_Text;
	public UILabel m_N_Coin_Text;
	public UILabel m_N_Human_Text;
	public UISlider m_N_Human_Flash_Slider;
	public GameObject m_N_Human_Flash_Bar;
	public UISlider m_N_Human_Slider;
	public UISlider m_N_Mana_Slider;
	public GameObject m_N_Human_SliderBar;

	public UILabel m_N_Mana_Text;
	public UILabel m_N_Exp_Text;

	public UILabel m_N_Menu_In_Gem_Text;
	public UILabel m_N_Menu_In_Coin_Text;
	public UILabel m_N_Menu_In_Mana_Text;

	public UILabel m_N_Menu_Skill_FP_Text;
	public UILabel m_N_Menu_Skill_Gem_Text;
	public UILabel m_N_Menu_Arena_Name_Text;
	public UILabel m_N_Menu_Arena_Trophy_Text;

	public GameObject m_N_Menu_Arena_UserImage;

	public UILabel m_N_Menu_Scenario_Human_Text;
	public UILabel m_N_Menu_Scenario_Mana_Text;
	public UILabel m_N_Menu_Scenario_Time_Text;

	public UILabel m_N_Energy_Time_Text;

	public UISlider m_N_Exp_ProgressBar;

	public UILabel m_N_Gacha_Gem_Text;

	/************************
	* 명예의 광장
	************************/
	public UILabel m_N_HonorShopTitle_Text;
	public UILabel m_N_HonorShopTimer_Text;

	public UILabel m_N_HonorShopWinShop_Text;
	public UILabel m_N_HonorShopRewardShop_Text;

	/// <summary>
	/// Seconds until the next energy point; seeded in Start.
	/// </summary>
	private float m_f_Energy_Time;

	// 건설 완료
	private bool m_bBuildFinish;

#endregion



#region 상단 바 창 Out 부분
	public GameObject m_N_MenuBar_Move_Bar;

	// Move Bar
	public GameObject m_N_TopBar_Up_Button;
	public GameObject m_N_TopBar_Down_Button;
	public GameObject m_N_MoveBar_View_Button;
	public GameObject m_N_MoveBar_Hiden_Button;
	// 건설 종료
	public GameObject m_N_Build_Cancel_Button;

	// 보호 모드
	private GameObject m_N_SafeMode_Img;

	// 외부 UI 숨기기
	private GameObject m_Delay_Frame;

#endregion

#region 디버그용 테스트 변수
	public UILabel m_N_Debug_Test_Text;
#endregion

#region 친구순서 최근
	public GameObject m_Friend_Sort_Button;
#endregion

#region 유닛 정렬
	public GameObject m_Unit_Sort_Button;
#endregion

#region 새로운 메인 바
	public GameObject m_Main_Bar;
	public GameObject m_Main_Move_Bar;

	public GameObject m_Sub_Bar;
	public GameObject m_Sub_R_Bar;
	public GameObject m_LMain_Bar;
	
	public GameObject m_Battle_New_Button;
	public GameObject m_Arena_Battle_New_Button;
	
	/// <summary>
	/// 0 means the level-10 arena badge has not been dismissed and 1 means it has; it mirrors the
	/// saved PlayerPrefs flag.
	/// </summary>
	public int bInit_Flag;

#endregion

#region 장착 아이템 정보
	// 장비 중인 아이템 목록
	public System.Collections.ArrayList m_N_Item_Equip_List = new System.Collections.ArrayList();
#endregion

#region Continue 상태 정보
	//--------------------------------------------------
	// 전투 공격 시도 타이머

	private bool m_Continue_Flag = false;

	private float m_Continue_Time;

	private bool m_Safe_Mode = false;

	private float m_Safe_End_Time;
#endregion
}
