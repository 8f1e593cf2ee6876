/*
 * Builds the end-of-battle screens from one singleton component. Set_Reward_Setting and the
 * middle-reward calls store rewards and totals in fields, and the result builders read those
 * fields. There are two screens: the older result frame (Set_Battle_Result, with SetRewardResult
 * revealing its boxes) and the newer popup (Set_WinLose_Popup_Setting, which chains into
 * SetResult). Most screen parts are found at run time by walking a frame's child transforms and
 * matching names, with the branch picked by BattleManager's battle type and the win or lose
 * result. A story-type loss starts a countdown that Update runs down; at zero it offers an
 * alliance join popup or ends the battle through GameLoopManager, while the gem shop and the hide
 * or show calls pause and restart it. During waves the class also keeps the wave slider and the
 * mid-battle reward bar current, and unlocked units are queued in m_UnsealUnitInfo and shown one
 * popup at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WinLose_Controller : MonoBehaviour
{
	/// <summary>
	/// Kept in m_Popup_Mode by Set_Battle_Unit_Popup and returned by GetBattlePopupMode. In that
	/// method only UNIT_NEW and UNIT_NEW_HERO fill the unit popup, so GEM_BOX_OPEN and GEM_SHORTAGE
	/// are stored without drawing anything.
	/// </summary>
	public enum BATTLE_POPUP_MODE
	{
	    GEM_BOX_OPEN,
	    GEM_SHORTAGE,
	    UNIT_NEW,
	    UNIT_NEW_HERO
	};
	
	/// <summary>
	/// Outcome given to both result builders. Their screen branches test WIN and LOSE, so DRAW
	/// reaches only the shared PVP, arena and friend block of Set_Battle_Result, and in
	/// Set_WinLose_Popup_Setting it gets neither a win nor a lose frame.
	/// </summary>
	public enum Result
	{
		WIN,
		LOSE,
		DRAW
	};
	
	private BATTLE_POPUP_MODE m_Popup_Mode;
	/// <summary>
	/// Root of the older result screen. Set_Battle_Result opens it; Hide_Result_Popup,
	/// Show_Result_Popup, Open_Gem_Shop, Restart_Setting and the alliance popup close or reopen it,
	/// most of them together with the lose countdown.
	/// </summary>
	public GameObject m_Battle_Result_Frame;
	/// <summary>
	/// Opened for story-type wins and for friend battles; Set_Battle_Result first switches it off,
	/// so other battle types leave it hidden.
	/// </summary>
	public GameObject m_Battle_Box_Open_Button;
	/// <summary>
	/// Shown for PVP and arena results. Its '_bt_Arena' and '_bt_home' children get their localized
	/// text even while the frame is inactive, because that search includes inactive children.
	/// </summary>
	public GameObject m_Battle_Arena_Button_Frame;
	/// <summary>
	/// Story buttons, with the rebattle label showing the mana cost. Set_Battle_Result keeps the
	/// frame hidden, and SetRewardResult opens it after the boxes are revealed.
	/// </summary>
	public GameObject m_Battle_Story_Button_Frame;
	public GameObject m_Battle_Scenario_Info;			// 시나리오 승리 시
	public GameObject m_Battle_Scenario_Coin_Text;		// 시나리오 승리 시 코인 텍스트
	public GameObject m_Battle_Scenario_Exp_Text;		// 시나리오 승리 시 경험치 텍스트
	/// <summary>
	/// Switched off for friend battles and on for arena battles; PVP results leave it as it was.
	/// </summary>
	public GameObject m_Battle_Arena_FP_Frame;			// 아레나 승리 시
	public GameObject m_Battle_Arena_FP_Text;			// 명예의 증표
	public GameObject m_Battle_Wind_Title_Text;			// 미션 클리어
	public GameObject m_Battle_Battle_Info;				// 배틀 승리
	public GameObject m_Battle_Battle_Info_Text;		// 배틀 승리 텍스트
	public GameObject m_Battle_Lose_Info;				// 시나리오 패배 인포
	/// <summary>
	/// Shows the whole seconds left on the lose countdown, written by Update every frame while the
	/// countdown runs.
	/// </summary>
	public GameObject m_Battle_Lose_Time_Text;			// 시나리오 패배 타임 텍스트
	public GameObject m_Battle_Lose_Coin_Text;			// 시나리오 패배 코인 텍스트
	public GameObject m_Battle_Lose_Exp_Text;			// 시나리오 패배 경험치 텍스트
	/// <summary>
	/// Filled with '*' followed by SettingManager's m_iReviveGem when a story-type battle is lost.
	/// </summary>
	public GameObject m_Battle_Lose_ReStart_Gem;		// 젬 리 스타트에 필요한 젬 텍스트
	public GameObject m_Battle_Lose_Continue;			// 계속해서 스테이지 도전
	public GameObject m_Battle_Lose_ReStart_Text;		// 재도전하기
	/// <summary>
	/// Container the older screen searches by child name. Story and friend rewards use 'positionN'
	/// layouts and 'pN_k' slots, PVP uses 'jewel' and 'text_jewel', and arena results use 'Trophy',
	/// '_Trophy', '_Rnak_point3' and '_info'.
	/// </summary>
	public GameObject m_Battle_Reward_Box;				// 보상 박스
	public GameObject m_Battle_Win_Frame;				// 승리 팝업
	public GameObject m_Battle_Lose_Frame;				// 패배 팝업
	public GameObject m_Battle_Reset_Frame;				// 패배 팝업 계속 하기 
	/// <summary>
	/// Opened by Open_Gem_Shop(true) in place of the result frame and closed by
	/// Open_Gem_Shop(false).
	/// </summary>
	public GameObject m_Battle_Cash_Frame;				// 젬 팝업
	public GameObject m_Battle_Cash_Bar_Frame;			// 젬바
	/// <summary>
	/// Purchase confirmation frame. Open_Gem_Shop(true) hides it, and Open_Gem_Popup opens it and
	/// fills it for a single product.
	/// </summary>
	public GameObject m_Battle_Cash_Popup_Frame;		// 젬 팝업
	public GameObject m_Battle_Lose_Timer_Title;		// 패배 자동 타이머 타이틀

	/// <summary>
	/// Root of the newer popup. Wins use it, friend, arena and PVP losses reuse it with
	/// 'title_lose' shown, and Open_BirthStoneInfo_Popup parents its jewel panel under it.
	/// </summary>
	public GameObject m_Result_Win_Frame;				// 승리 결과 새 팝업 창
	public GameObject m_Result_Win_1_PVE_Frame;			// 시나리오 결과 새 팝업
	/// <summary>
	/// Hidden when Set_WinLose_Popup_Setting starts and shown at the end of SetResult, so for
	/// story-type wins it appears only after the box reveal has finished.
	/// </summary>
	public GameObject m_Result_Win_1_PVE_Back_Button;	// 시나리오 결과 새 팝업 하단 확인버튼
	
	public GameObject m_Result_Win_2_PVP_Frame;			//  새 팝업(월드 PVE 승리)
	 
	public GameObject m_Result_Win_3_Friend_Frame;
	 
	public GameObject m_Result_Win_Back_Frame;
	
	/// <summary>
	/// Newer lose popup. Story-type losses keep it active; the other battle types switch it off
	/// again and use m_Result_Win_Frame instead.
	/// </summary>
	public GameObject m_Result_Lose_Frame;				// 패배 결과 새 팝업 창
	public GameObject m_Result_Lose_1_Reset_Frame;		// 패배 팝업 계속 도전하기
	public GameObject m_Result_Lose_2_PVE_Frame;		// 패배 새 팝업
	public GameObject m_Result_Lose_3_Buy_Gem_Frame;	// 패배 젬 상점 팝업
	public GameObject m_Result_Lose_4_Gem_Popup_Frame;	// 패배 젬 결재 팝업
	
	// Wave Step Bar
	public GameObject m_Wave_Stage_Bar;					// 웨이브 스텝 바
	/// <summary>
	/// Mid-battle reward bar whose '_info_coin' and '_info_box' labels are rewritten by
	/// Set_Middle_Setting, Set_Middle_Coin_Setting and Set_Get_Reward_Clear. Both result builders
	/// hide it, and Restart_Setting shows it again.
	/// </summary>
	public GameObject m_Wave_Reward_Bar;				// 중간 보상바
	/// <summary>
	/// Set by SetWaveStepSlideBar to the fraction of waves reached, running from 0 to 1 for valid
	/// wave numbers.
	/// </summary>
	public UISlider m_WaveSlider;
	public GameObject m_WaveText;
	
	public GameObject m_FaceBookPost;
	
	/// <summary>
	/// Alliance join popup, opened by Set_Init_Adventuror_Popup when the ally used in battle is
	/// found in the adventurer list.
	/// </summary>
	public GameObject m_Adverture_Init_Frame;			// 어드벤처러 얻기 팝업
	
	/// <summary>
	/// Join result popup. Set_Join_Success opens it and writes the outcome into the
	/// '_Title_Contents' label found under m_Adverture_Init_Frame.
	/// </summary>
	public GameObject m_Adverture_Popup_Frame;			// 어드벤처러 길드원 합류 팝업	
	// 부활 프레임
	public GameObject m_Result_Rebirth;
	
	
	private int m_Die_UnitCount;
	  
	// Effect
	public GameObject m_Top_Bar;
	public GameObject m_Back_Frame;
	public GameObject m_Win_Image;
	public GameObject m_Lose_Image;
	public UILabel m_Story_Text;
	public UILabel m_Win_Reward_Coin_text;
	public UILabel m_Win_Reward_Exp_text;
	public UILabel m_Lose_Reward_Coin_text;
	public UILabel m_Lose_Reward_Exp_text;
	public UILabel m_Finish_Count_text;
	public GameObject m_OK_Button;
	
	/// <summary>
	/// Rewritten from the user's gem count every frame in Update, so any change to the count shows
	/// on the next frame.
	/// </summary>
	public UILabel m_User_Gem_Text;
	
	// 한번 연풍 Ani 끝나기 까지 다음 얻기로 못 넘어가도록.
	private bool m_bReward;
	// Gem 없을 시 상점 이동 눌렀을시 젬 없이 창을 닫지 못하게하기 위해..
	private bool m_bGem;
	
	// 획득한 박스 슬롯 번호.
	private int m_Selete_Box_Slot;
	// 획득 한 박스 오브젝트.
	private GameObject m_Selete_Box_Object;
	
	// UnSeal Unit
	private int m_UnSealCount;
	
	
	// 팝업창 
	// Popup_Main_Back 
	public GameObject m_Popup_Main_Back;
	public GameObject m_Popup_Info_Back;
	public GameObject m_Popup_Normal;
	public GameObject m_Popup_Battle;
	public GameObject m_Popup_Info;
	public GameObject m_Popup_Button_Frame;
	public GameObject m_Popup_OK_Button;
	public GameObject m_Popup_NO_Button;
	public GameObject m_Popup_Only_Ok_Button;
	public GameObject m_Popup_Skip_Button;		// 스킵 버튼
	public GameObject m_Popup_Speed_Button;		// 스피드	버튼
	
	
	// Result Reward 
	private int m_Reward_Coin;
	private int m_Reward_Exp;
	/// <summary>
	/// Month of the event jewel, taken from the last type-30 entry seen by Set_Reward_Setting, and
	/// 0 when there is none. Loops over 1 to 12 compare it with i+1 to keep only the matching
	/// 'jewel_NN' image, so a month of 0 hides all twelve wherever non-matching images are switched
	/// off.
	/// </summary>
	public int m_Reward_Jewel_Morth;
	/// <summary>
	/// Sum of iBirthstoneNumber over the type-30 entries of both reward lists. The PVP jewel counts
	/// show it, and the friend-battle 'Label_(point)' text reads it as well.
	/// </summary>
	private int m_Reward_Friend_Jewel_Honor_Point;
	
	/// <summary>
	/// Sum of iTrophy over the type-12 entries of the result list; positive values get a '+' sign
	/// on the arena point label.
	/// </summary>
	private int m_Reward_Trophy;		// 트로피
	/// <summary>
	/// Rank value passed straight through from Set_Reward_Setting and shown after ' +' on
	/// '_Rnak_point3'.
	/// </summary>
	private int m_Reward_RP;			// 순위도전
	
	/// <summary>
	/// Reward images cloned into the 'pN_k' slots by Set_Battle_Result, in the order the hierarchy
	/// search meets them. SetRewardResult hides entry j for reward j, so both methods must walk the
	/// same slots in the same order. Destroy_Box destroys and empties it.
	/// </summary>
	public System.Collections.ArrayList m_Reward_Box_Array = new System.Collections.ArrayList();
	/// <summary>
	/// Slot count of the newer win popup. Set_WinLose_Popup_Setting moves 'position_50' right by 50
	/// units for each slot left empty.
	/// </summary>
	private int m_Reward_Box_MAX = 7;
	
	public List<int>	treasureChest_list = new List<int>();
	
	// Image Array 
	private System.Collections.ArrayList m_Img_Array = new System.Collections.ArrayList();			// 유닛 카드 이미지 어레이
	/// <summary>
	/// Gem product cards built by Open_Gem_Shop(true) and destroyed by Open_Gem_Shop(false).
	/// </summary>
	private System.Collections.ArrayList m_Cash_Gem_Array = new System.Collections.ArrayList();		// 젬 이미지 어레이
	private System.Collections.ArrayList m_Box_Array = new System.Collections.ArrayList();			// 박스 이미지 어레이
	
	
	/// <summary>
	/// Units unlocked by the battle. Set_Battle_UnSeal stores the caller's list object itself,
	/// SetRewardResult shows entry 0, and UnSeal_Check moves through the rest using m_UnSealCount.
	/// </summary>
	public List<ArmyManager.UnitDto> m_UnsealUnitInfo = new List<ArmyManager.UnitDto>();			// 유닛 정보
	
	
	// Array
	List<TreasureManager.RewardDto> m_Reward_list = new List<TreasureManager.RewardDto>();			// 보상 리워드
	/// <summary>
	/// Rewards collected during the waves, appended by Set_Middle_Setting and shown on the lose
	/// screens. Nothing in this class removes entries from it, including Set_Reward_Setting and
	/// Set_Get_Reward_Clear.
	/// </summary>
	List<TreasureManager.RewardDto> m_Middle_Reward_list = new List<TreasureManager.RewardDto>();	// 중간 보상
	
	// PVP
	int m_PVP_VictoryCount; int m_PVP_VictoryBonus;
	
	// MiddleReward Setting
	int m_Middle_Reward_Coin;
	
	/// <summary>
	/// True while Update runs the lose countdown. Most places that set or clear it also refill
	/// m_f_Finish_Count. The result builders set it without a refill, relying on the count left
	/// full by Awake, by the expiry in Update or by the refill beside each earlier clear.
	/// </summary>
	bool m_b_Exit_Count_Flag = false;					// 종료 카운트 가동 
	/// <summary>
	/// Seconds left on the countdown; refilled from SettingManager's m_fBattleLoseWaitTime.
	/// </summary>
	private float m_f_Finish_Count = 0.0f;				// 종료 카운트
	
	/// <summary>
	/// Cached singleton, filled on first access to instance and cleared on application quit.
	/// </summary>
	private static WinLose_Controller s_Instance = null;
	/// <summary>
	/// On first access, finds the first WinLose_Controller in the scene, or else creates a
	/// GameObject named WinLose_Controller and adds the component. AddComponent runs Awake at once,
	/// and Awake reads SettingManager.instance, so SettingManager must be reachable at that point.
	/// </summary>
	public static WinLose_Controller instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(WinLose_Controller)) as WinLose_Controller;
				if(s_Instance == null)
				{
					var obj = new GameObject("WinLose_Controller");
					s_Instance = obj.AddComponent(typeof(WinLose_Controller)) as WinLose_Controller;
				}
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clearing the cache makes any later access look up or create the component again.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Loads the countdown length here. Without this load the first countdown would start from the
	/// field's 0 and end on its first frame.
	/// </summary>
	void Awake()
	{
		m_bReward = false;
		m_bGem = false;
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
	}
	
	/// <summary>
	/// Runs every frame. It refreshes the gem label and, while the countdown flag is set, counts
	/// down by Time.deltaTime, which follows Time.timeScale.
	/// </summary>
	void Update()
	{	
		m_User_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
		
		if(m_b_Exit_Count_Flag == true)
		{
			m_f_Finish_Count -= Time.deltaTime;
			// The cast truncates toward zero. With a 10-second wait and 3.4 seconds gone, 6.6
			// shows as 6, and any value between 0 and 1 shows as 0 just before expiry.
			m_Battle_Lose_Time_Text.GetComponent<UILabel>().text =  ((int)m_f_Finish_Count).ToString();
			if(m_f_Finish_Count <= 0)
			{
				// At expiry the flag is cleared and the time refilled before
				// Set_Init_Adventuror_Popup runs, so a reopened lose screen starts a full count.
				m_b_Exit_Count_Flag = false;
				m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;
				
				Set_Init_Adventuror_Popup();
			}
		}
	}
	
	/// <summary>
	/// iNowWave is zero-based and iTotalWave is a count, so wave 2 of 5 shows '3/5' and sets the
	/// slider to 3/5 = 0.6. The division is done in floats, so a total of 0 gives infinity instead
	/// of throwing.
	/// </summary>
	public void SetWaveStepSlideBar(int iNowWave, int iTotalWave)
	{
		m_WaveText.GetComponent<UILabel> ().text =  (iNowWave + 1).ToString() + "/" + iTotalWave.ToString();
		
		float fWave =  ((float)iNowWave + 1)/(float)iTotalWave;

		m_WaveSlider.sliderValue = fWave;	
	}
	
	/// <summary>
	/// Builds the older result screen. It resets the buttons and info frames, fills the win or lose
	/// part for story-type battles, then fills the shared part for PVP, arena and friend battles
	/// whatever the result. A node index of 0 skips the screen and ends the battle schedule
	/// instead.
	/// </summary>
	public void Set_Battle_Result(Result Result_Mode)							// 배틀 결과 세팅
	{	
		if(UserManager.instance.GetNowNodeIdx() != 0)
		{
			BattleManager.BATTLE_TYPE BattleType = BattleManager.instance.BattleTypeValue;
		
			// The frame is opened first and its parts reset below, so every call starts from the
			// same hidden state and shows only what its branch enables.
			m_Battle_Result_Frame.gameObject.SetActive(true);
			m_Battle_Box_Open_Button.gameObject.SetActive(false);
			m_Battle_Story_Button_Frame.gameObject.SetActive(false);
			
			// Passing true includes inactive children, which is needed because the frame was
			// switched off on the line above.
			Transform[] transChildn_Before = m_Battle_Story_Button_Frame.GetComponentsInChildren<Transform> (true);
			foreach (Transform transChild_Before in transChildn_Before)
			{
				if(transChild_Before.name == "_ReBattle")
				{
					// Stage battles take the rebattle mana cost from the story stage table, and
					// hero or event battles take it from the stage event entry; both are looked up
					// by the selected stage number.
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
					{
						StoryStageTable StageTable = TableManager.instance.GetStoryStageTableOnStaticId(StoryManager.instance.GetSelectStageNumber());					
						
						transChild_Before.GetComponent<UILabel>().text = "*" + StageTable.iManaCost.ToString();
					}
					
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE || BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
					{
						StoryManager.StageEventDto Temp_Event = StoryManager.instance.GetStageEventOnStaticId(StoryManager.instance.GetSelectStageNumber());					
						
						transChild_Before.GetComponent<UILabel>().text = "*" + Temp_Event.iManaCost.ToString();
					}
				}
				
				if(transChild_Before.name == "_bt_ReBattle")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_RETRY);
				}
				
				if(transChild_Before.name == "_bt_Scenario")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_WORLD);
				}
				
				if(transChild_Before.name == "_bt_home")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_HOME_GO);
				}
			}
			
			
			m_Battle_Arena_Button_Frame.gameObject.SetActive(false);
			Transform[] transChildn_Arena = m_Battle_Arena_Button_Frame.GetComponentsInChildren<Transform> (true);
			foreach (Transform transChild_Arena in transChildn_Arena)
			{
				if(transChild_Arena.name == "_bt_Arena")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Arena.gameObject, String_Define.T_String.TB_BATTLE_BUTTON_CONTINUE);
				}
				
				if(transChild_Arena.name == "_bt_home")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Arena.gameObject, String_Define.T_String.TB_HOME_GO);
				}
			}
			
			m_Battle_Scenario_Info.gameObject.SetActive(false);
			m_Battle_Battle_Info.gameObject.SetActive(false);
			m_Battle_Lose_Info.gameObject.SetActive(false);
			m_Battle_Win_Frame.gameObject.SetActive(false);
			m_Battle_Lose_Frame.gameObject.SetActive(false);
			m_Battle_Reset_Frame.gameObject.SetActive(false);
			
			m_Wave_Stage_Bar.gameObject.SetActive(false);
			m_Wave_Reward_Bar.gameObject.SetActive(false);
			
			// Boxes from an earlier call are only switched off here; Destroy_Box, which
			// Restart_Setting calls, removes them.
			for(int i = 0 ; i < m_Reward_Box_Array.Count; i++)
			{
				((GameObject)m_Reward_Box_Array[i]).gameObject.SetActive(false);	
			}
			
			
			// The main music channel is stopped before the win or lose sound plays.
			Sound_BGM_Manager_fix.instance.StopBGMSound(Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
		
			if(Result_Mode == WinLose_Controller.Result.WIN)
			{	
				// Records the outcome with GameLoopManager; the lose branch passes true instead.
				GameLoopManager.instance.SetBattleLost( false );
				 
				// Sound
				AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEWIN);
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_WIN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				m_Battle_Win_Frame.gameObject.SetActive(true);
				// 스토리 배틀
				if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
				   BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				   BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					// Story-type wins show the box-open button and the scenario info with the coin
					// and exp totals stored by Set_Reward_Setting.
					m_Battle_Box_Open_Button.gameObject.SetActive(true);
					m_Battle_Scenario_Info.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Wind_Title_Text.gameObject, String_Define.T_String.TB_BATTLE_WIND_TITLE_TEXT);

					// The post button appears when SocialPostManager allows a boss-stage post for
					// this stage index; other battle types hide it in the outer else branch.
					if(SocialPostManager.instance.BattleStagePostActive(SocialPostManager.SOCIALSHARETYPE.BOSSSTAGE, BattleManager.instance.GetStageStoryInfo().iStageIndex) == true)
					{
						m_FaceBookPost.SetActive(true);
					}
					else
					{
						m_FaceBookPost.SetActive(false);
					}
					
					m_Battle_Scenario_Coin_Text.GetComponent<UILabel> ().text = m_Reward_Coin.ToString();
					m_Battle_Scenario_Exp_Text.GetComponent<UILabel> ().text = m_Reward_Exp.ToString();
					
					
					int Reward = m_Reward_list.Count;
					
					// The layouts go up to six slots. With 8 rewards, Reward becomes 6,
					// 'position6' is switched on, and the inner loop tries 'p6_1' to 'p6_8'; only
					// names present in the hierarchy get a box.
					if(Reward > 6)
					{
						Reward = 6;
					}
					
					Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn)
					{
						if(transChild.name == "position" + Reward.ToString())
						{
							transChild.gameObject.SetActive(true);
						}
						
						for(int j = 0 ; j < m_Reward_list.Count ; j++)
						{
							
							if(transChild.name == "p" + Reward.ToString() + "_" + (j + 1).ToString())
							{
								GameObject obj = TreasureManager.instance.Get_Reward_Box_Img(m_Reward_list[j]);
								
								// Setting parent keeps the clone's world placement, so the
								// prefab's own local position and scale are copied afterwards to
								// place the clone inside the slot.
								GameObject objBackImg	= Instantiate(obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
								objBackImg.transform.parent = transChild.gameObject.transform;
								objBackImg.transform.localPosition = obj.gameObject.transform.localPosition;
								objBackImg.transform.localScale = obj.gameObject.transform.localScale;	
								
								// Each clone is stored so SetRewardResult can hide it and
								// Destroy_Box can remove it.
								m_Reward_Box_Array.Add(objBackImg);
							}
						}
					}
				}
				else
				{
					m_FaceBookPost.SetActive(false);
				}
			}
			else if (Result_Mode == WinLose_Controller.Result.LOSE)
			{	
				// Lose
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_LOSE,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				GameLoopManager.instance.SetBattleLost( true );
				
				m_FaceBookPost.SetActive(false);
				
				m_Battle_Lose_Frame.gameObject.SetActive(true);
				// 스토리 배틀
				if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE || 
				   BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				   BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					m_Battle_Lose_Info.gameObject.SetActive(true);
					m_Battle_Reset_Frame.gameObject.SetActive(true);		// 한번 자동으로 재시작 할 수도 있으니 계속하기 버튼 보이도록..
					m_b_Exit_Count_Flag = true;								// 패배시 자동 나가기 활성
					
					// The lose screen shows the coins collected during the waves and a fixed exp
					// of '0'.
					m_Battle_Lose_Coin_Text.GetComponent<UILabel> ().text =  m_Middle_Reward_Coin.ToString();
					m_Battle_Lose_Exp_Text.GetComponent<UILabel> ().text = "0";
					
					// 젬 필요하개 
					m_Battle_Lose_ReStart_Gem.GetComponent<UILabel> ().text ="*" + SettingManager.instance.m_iReviveGem.ToString();
					// The follow-up text is formatted with the player's current gem count;
					// Open_Gem_Shop(false) rewrites these three labels the same way after
					// shopping.
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_ReStart_Text.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Continue.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);
					LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Timer_Title.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);

					  
					// Mid-battle rewards use the same six-slot layouts as the win branch and are
					// capped the same way; their clones also go into m_Reward_Box_Array.
					int Reward = m_Middle_Reward_list.Count;
					
					if(Reward > 6)
					Reward = 6;
					
					// 텍스트 
					Transform[] transChildn1 = m_Battle_Result_Frame.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn1)
					{
						if(transChild.name == "_text_(info)2")
						{
							LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
						}
					}
					
					// 배틀중 중간보상 획득한거
					Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn)
					{
						if(transChild.name == "position" + Reward.ToString())
						{
							transChild.gameObject.SetActive(true);
						}
						
						for(int j = 0 ; j < m_Middle_Reward_list.Count ; j++)
						{
							
							if(transChild.name == "p" + Reward.ToString() + "_" + (j + 1).ToString())
							{
								GameObject obj = TreasureManager.instance.Get_Reward_Box_Img(m_Middle_Reward_list[j]);
								
								GameObject objBackImg	= Instantiate(obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
								objBackImg.transform.parent = transChild.gameObject.transform;
								objBackImg.transform.localPosition = obj.gameObject.transform.localPosition;
								objBackImg.transform.localScale = obj.gameObject.transform.localScale;	
								
								m_Reward_Box_Array.Add(objBackImg);
							}
						}
					}
				}				
			}
			
			// PVP 배틀
			if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
				BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
				BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
			{
				// Runs for WIN, LOSE and DRAW alike, after the story branches above, which never
				// match these three types.
				m_Battle_Battle_Info.gameObject.SetActive(true);
				// The arena point text shows m_Reward_Coin, which for non-friend battles also
				// holds the type-11 friendship points added in Set_Reward_Setting.
				m_Battle_Arena_FP_Text.GetComponent<UILabel> ().text = m_Reward_Coin.ToString();
				
				if(Result_Mode == WinLose_Controller.Result.WIN)
				{
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						// The enemy nickname from BattleManager is passed as the format argument
						// of the win or lose text.
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_FRIEND_BATTLE_WIN, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
						
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_ARENA_WIN, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}	
				}
				else if(Result_Mode == WinLose_Controller.Result.LOSE)
				{
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_FRIEND_BATTLE_LOSE, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
					
					if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						LocalizeManager.instance.SetLocalTextKey(m_Battle_Battle_Info_Text.gameObject, String_Define.T_String.TB_ARENA_LOSE, BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname);
					}
				}
				
				
				// Friend rewards are drawn straight into the slots by
				// TreasureManager.SetRewardBox, so no clones are added to m_Reward_Box_Array for
				// them.
				if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
				{
					m_Battle_Arena_FP_Frame.gameObject.SetActive(false);

					int Reward = m_Reward_list.Count;
					
					if(Reward > 6)
					Reward = 6;
					
					Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn)
					{
						if(transChild.name == "position" + Reward.ToString())
						{
							transChild.gameObject.SetActive(true);
						}
						
						for(int j = 0 ; j < m_Reward_list.Count ; j++)
						{
							
							if(transChild.name == "p" + Reward.ToString() + "_" + (j + 1).ToString())
							{
								TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[j]);
							}
						}
					}
					
					m_Battle_Box_Open_Button.gameObject.SetActive(true);
				}
				
				// PVP 배틀
				if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					// 이밴트 점보 타입 일시..
					Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn)
					{
						if(transChild.name == "jewel")
						{
							transChild.gameObject.SetActive(true);
							
							// 이미지 세팅.
							for(int i = 0 ; i < 12 ; i++)
							{
								Transform[] transChildnJewel = transChild.gameObject.GetComponentsInChildren<Transform> (true);
								foreach (Transform transJewel in transChildnJewel)
								{
									if(transJewel.name == "jewel_" + (i+1).ToString("d2"))
									{
										if(i+1 == instance.m_Reward_Jewel_Morth)
										{
											transJewel.gameObject.SetActive(true);
										}
										else
										{
											transJewel.gameObject.SetActive(false);
										}
									}
								}
							}
						}
						
						if(transChild.name == "text_jewel")
						{
							transChild.GetComponent<UILabel>().text =  "*" + m_Reward_Friend_Jewel_Honor_Point.ToString();
						}
					}
					
					// PVP results show the arena button frame, whose buttons were localized at the
					// top of this method.
					m_Battle_Arena_Button_Frame.gameObject.SetActive(true);
				}
				
				
				if(BattleType == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					m_Battle_Arena_FP_Frame.gameObject.SetActive(true);
					
					if(Result_Mode == WinLose_Controller.Result.WIN)
					{
						Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
						foreach (Transform transChild in transChildn)
						{
							if(transChild.name == "Trophy")
							{
								transChild.gameObject.SetActive(true);
							}
							
							if(transChild.name == "_Trophy")
							{
								// When the streak reaches the bonus threshold, the trophy gain is
								// wrapped in the label's colour tags. For example, 3 wins against
								// a threshold of 3 with 20 trophies gives '[FFFF00] +20[-]', a
								// yellow '+20'.
								if(m_PVP_VictoryCount >= m_PVP_VictoryBonus)
								transChild.GetComponent<UILabel>().text =  "[FFFF00] +" + m_Reward_Trophy.ToString() + "[-]";
								else
								transChild.GetComponent<UILabel>().text =  " +" + m_Reward_Trophy.ToString();
							}
							
							if(transChild.name == "_Rnak_point3")
							{
								transChild.GetComponent<UILabel>().text =  " +" + m_Reward_RP.ToString();
							}
							
							if(transChild.name == "_info")
							{	
								// With the bonus reached, the info label gets two lines, the
								// trophy text and then the bonus text formatted with the streak
								// count, and its localized font is applied.
								if(m_PVP_VictoryCount >= m_PVP_VictoryBonus)
								{
									transChild.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HAVE_RP_TROPHY) + "\n" 
										+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_WIN_BOUNS_TROPHY_TEXT, m_PVP_VictoryCount);
									LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
								}
								else
									LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HAVE_RP_TROPHY);
							}
						}
					}
					else if(Result_Mode == WinLose_Controller.Result.LOSE)
					{
						// An arena loss shows the same labels without the bonus colouring or bonus
						// line.
						Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
						foreach (Transform transChild in transChildn)
						{
							if(transChild.name == "Trophy")
							{
								transChild.gameObject.SetActive(true);
							}
							
							if(transChild.name == "_Trophy")
							{
								transChild.GetComponent<UILabel>().text =  " +" + m_Reward_Trophy.ToString();
							}
						
							if(transChild.name == "_Rnak_point3")
							{
								transChild.GetComponent<UILabel>().text =  " +" + m_Reward_RP.ToString();
							}
							
							if(transChild.name == "_info")
							{
								LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_HAVE_RP_TROPHY);
							}
						}
					}
					
					m_Battle_Arena_Button_Frame.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			// With node index 0, no result screen is built and GameLoopManager's end-of-battle
			// coroutine runs on this component.
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}
	
	
	// 승리 패배 팝업
	public IEnumerator Set_WinLose_Popup_Setting(Result WinLose)
	{
		// Coroutine for the newer result popup. A win picks one of three sub-frames by battle
		// type, fills it by child name and, after half a second, starts SetResult. A loss opens
		// the lose popup for story-type battles, or reuses the win frame with the lose title for
		// the other types.
		m_Result_Win_1_PVE_Back_Button.SetActive(false);
		
		m_Wave_Stage_Bar.gameObject.SetActive(false);
		m_Wave_Reward_Bar.gameObject.SetActive(false);
		
		if(UserManager.instance.GetNowNodeIdx() != 0)
		{
			Sound_BGM_Manager_fix.instance.StopBGMSound(Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

			if(WinLose == WinLose_Controller.Result.WIN)
			{
 				// 승리
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_WIN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				
				// Exp is written into the newer popup here; coins are not set by this method.
				m_Win_Reward_Exp_text.text = m_Reward_Exp.ToString();
				
				m_Result_Win_Frame.SetActive(true);
				
				// 스토리 배틀
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
				   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					m_Result_Win_1_PVE_Frame.SetActive(true);
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(false);
				}
				else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(true);
				}
				// PVP 배틀
				else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(true);
					m_Result_Win_3_Friend_Frame.SetActive(false);
				}				
				
				// Without true, only active children are visited, so the sub-frames switched off
				// just above are skipped.
				Transform[] transChildn_Before = m_Result_Win_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild_Before in transChildn_Before)
				{
					if(transChild_Before.name == "_Button")
					{
						transChild_Before.gameObject.SetActive(false);		// 결과창에서 바로 안나가도록 잡음. 카드 사라지고 버튼 보이게 수정 요청 2012.12.04
					}
					
					if(transChild_Before.name == "title_lose")
					{
						transChild_Before.gameObject.SetActive(false);
					}
					
					// Friend, arena and PVP layouts hide 'z_back_L', and story layouts hide
					// 'z_back_s'; the type branches further down switch 'z_back_s' back on for
					// their own layouts.
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND || 
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						if(transChild_Before.name == "z_back_L")
						{
							transChild_Before.gameObject.SetActive(false);		// 보상이 5개 이하면 판 줄어드는데.. 이 줄어드는 친구들만 꺼준다..
						}
					}
					else
					{
						if(transChild_Before.name == "z_back_s")
						{
							transChild_Before.gameObject.SetActive(false);		// 보상이 5개 이하면 판 줄어드는데.. 이 줄어드는 친구들만 꺼준다..
						}
					}
					
				}
				
				// Empty slots shift the box row. With 3 rewards and 7 slots, Move = (7 - 3) * 50 =
				// 200, so 'position_50' moves to x = 200; 7 rewards give 0, and more than 7 give a
				// negative shift.
				int Move = (m_Reward_Box_MAX - (m_Reward_list.Count)) * 50;
				
				Transform[] transChilds = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform trans_Box in transChilds)
				{
					if(trans_Box.name == "position_50")
					{
						trans_Box.gameObject.transform.localPosition = new Vector3(Move , 0, 0);
					}
				}	
				
				Transform[] transChildn = m_Result_Win_Frame.GetComponentsInChildren<Transform> (true);
				foreach (Transform transChild in transChildn)
				{
					// 스토리 배틀
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
					{
						// Visits 'icon_01', 'icon_02' and so on inside 'Result_01' for each reward
						// index; unit rewards are skipped before the unit table lookup.
						if(transChild.name == "Result_01")
						{
							if(m_Reward_list.Count > 0)
							{
								for(int i = 0 ; i < m_Reward_list.Count	; i++)
								{
									Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
									foreach (Transform trans_Box in transChild_Box)
									{
										if(trans_Box.name == "icon_0" + (i + 1).ToString())
										{
											if (m_Reward_list[i].iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_UNIT)
											{
												continue;
											}
											
											UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(m_Reward_list[i].unit.iStaticUnitId, null);
										}
									}
								}
							}
						}
						
						 
					}
					// PVP 배틀
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
							foreach (Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT, " + " + m_Reward_Friend_Jewel_Honor_Point.ToString());
								}
								
								if(trans_Box.name == "Label_(info)")
								{
									trans_Box.GetComponent<UILabel>().text = "Battle Win";
									LocalizeManager.instance.SetLaocalizeFont(trans_Box.gameObject);
								}
							}
						}
						
						// 이미지 변경	title_lose => title_win
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(false);
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
					}
					// 아레나 배틀
					else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
							foreach (Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{	
									// A positive trophy gain is shown as ' + 15'. Zero or a loss
									// is shown with a space only, so -5 reads ' -5'.
									if(m_Reward_Trophy > 0)
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_ARENAPOINT, " + " + m_Reward_Trophy.ToString());	
									}
									else
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_ARENAPOINT, " " + m_Reward_Trophy.ToString());
									}
								}
							}
						}
						
						// 이미지 변경	title_lose => title_win
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(false);
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
					}
					// 월드 PVE배틀( 스토리 이밴트 Honor Jewel ) 승리
					else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						if(transChild.name == "Result_02")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> (true);
							foreach (Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(count)")
								{
									trans_Box.GetComponent<UILabel>().text = "X " + m_Reward_Friend_Jewel_Honor_Point.ToString();
								}
								
								if(trans_Box.name == "Label_(User_jewelcount)")
								{
									trans_Box.GetComponent<UILabel>().text = UserManager.instance.GetUserBattleInfo().iBirthStoneNumber.ToString();
								}
								
								if(trans_Box.name == "Label_(Jewel_Title)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
								}

								if(trans_Box.name == "jewel_icon")
								{
	 								// A fresh jewel icon is loaded from Resources and cloned under
	 								// 'jewel_icon'. The loop below switches off every 'jewel_NN'
	 								// image except the event month, which leaves all of them off
	 								// when the month is 0.
	 								GameObject LoadObj = (GameObject)Resources.Load("Prefab/UI/Icon_jewel");
			
									GameObject obj	= Instantiate(LoadObj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
									obj.transform.parent = trans_Box.transform;	
									obj.transform.localPosition = LoadObj.gameObject.transform.localPosition;
									obj.transform.localRotation = LoadObj.gameObject.transform.localRotation;
									obj.transform.localScale = LoadObj.gameObject.transform.localScale;
									
									// 이벤트 보석 처리
									for(int i = 0 ; i < 12 ; i++)
									{
										Transform[] transChild_Icon_Jewel = obj.gameObject.GetComponentsInChildren<Transform> ();
										foreach (Transform transChild_Jewel in transChild_Icon_Jewel)
										{
											if(transChild_Jewel.name == "jewel_" + (i+1).ToString("d2"))
											{
												if(i+1 != instance.m_Reward_Jewel_Morth)
												{
													transChild_Jewel.gameObject.SetActive(false);
												}
											}
										}
									}
								}
							}
						}
						
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
					}
					
					if(transChild.name == "ef_Open_effect")
					{
						transChild.gameObject.SetActive(false);		// Win 텍스트 효과.
					}
					
					if(transChild.name == "img")
					{
						transChild.animation.enabled = false;		// Ani 끄기.
					}
					
				}
				
				// The box reveal in SetResult starts half a second after the frame is filled, as a
				// separate coroutine on this component.
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(SetResult());
			}
			else if(WinLose == WinLose_Controller.Result.LOSE)
			{
				// 패배
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_LOSE,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				m_Result_Lose_Frame.SetActive(true);
				m_Lose_Reward_Exp_text.text = "0";
				
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
				   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					// Story-type losses start the countdown that Update runs; the other types
					// leave it off.
					m_b_Exit_Count_Flag = true;									// 패배시 자동 나가기 활성

					m_Result_Lose_1_Reset_Frame.SetActive(false);
					m_Result_Lose_2_PVE_Frame.SetActive(true);
					m_Result_Lose_3_Buy_Gem_Frame.SetActive(false);
					m_Result_Lose_4_Gem_Popup_Frame.SetActive(false);
				}
				else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND ||
				   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
				{
					// Friend and arena losses reuse the win frame's friend layout, with
					// 'title_lose' on and 'title_win' off.
					m_Result_Lose_Frame.SetActive(false);
					m_Result_Win_Frame.SetActive(true);
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(false);
					m_Result_Win_3_Friend_Frame.SetActive(true);
					Transform[] transChildn_W = m_Result_Win_Frame.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn_W)
					{
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);
						}
						
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "ef_Open_effect")
						{
							transChild.gameObject.SetActive(false);		// Win 텍스트 효과.
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);		// Lose 텍스트 효과.
						}
					}
				}
				else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
				{
					m_Result_Lose_Frame.SetActive(false);
					m_Result_Win_Frame.SetActive(true);
					m_Result_Win_1_PVE_Frame.SetActive(false);
					m_Result_Win_2_PVP_Frame.SetActive(true);
					m_Result_Win_3_Friend_Frame.SetActive(false);
					
					Transform[] transChildn_W = m_Result_Win_Frame.GetComponentsInChildren<Transform> (true);
					foreach (Transform transChild in transChildn_W)
					{
						if(transChild.name == "title_lose")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "title_win")
						{
							transChild.gameObject.SetActive(false);
						}
						
						if(transChild.name == "z_back_board")
						{
							transChild.gameObject.SetActive(true);
						}
						if(transChild.name == "z_back_s")
						{
							transChild.gameObject.SetActive(true);
						}
						
						if(transChild.name == "ef_Open_effect")
						{
							transChild.gameObject.SetActive(false);		// Win 텍스트 효과.
						}
					}
				}
				
				
				// 스테이지 예외 처리 
				// PVP 배틀
				Transform[] transChildn_Before = m_Result_Win_Frame.GetComponentsInChildren<Transform> ();
				// Runs after the frame swaps above and without true, so it visits only the
				// children that are now active.
				foreach (Transform transChild_Before in transChildn_Before)
				{
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND || 
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						if(transChild_Before.name == "z_back_L")
						{
							transChild_Before.gameObject.SetActive(false);		// 보상이 5개 이하면 판 줄어드는데.. 이 줄어드는 친구들만 꺼준다..
						}
					}
					else
					{
						if(transChild_Before.name == "z_back_s")
						{
							transChild_Before.gameObject.SetActive(false);		// 보상이 5개 이하면 판 줄어드는데.. 이 줄어드는 친구들만 꺼준다..
						}
					}
					
					if(transChild_Before.name == "title_win")
					{
						transChild_Before.gameObject.SetActive(false);		// Win 텍스트 효과.
					}
					
				}				
				
				
				Transform[] transChildn = m_Result_Lose_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild in transChildn)
				{
					if(transChild.name == "title_lose")
					{
						transChild.gameObject.SetActive(true);
					}
					
					if(transChild.name == "title_win")
					{
						transChild.gameObject.SetActive(false);
					}
					
					// 스토리 배틀
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
					{
						// Story-type losses write the coin and the three lose texts inside the
						// 'Result' child.
						if(transChild.name == "Result" )
						{
							
							// The labels are written once per mid-battle reward, with the same
							// values each time. A loss with no mid-battle rewards therefore leaves
							// 'Lose_(Coin)' and the info texts as they were.
							if(m_Middle_Reward_list.Count > 0)
							{
								for(int i = 0 ; i < m_Middle_Reward_list.Count	; i++)
								{
									Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
									foreach (Transform trans_Box in transChild_Box)
									{
										if(trans_Box.name == "Lose_(Coin)")
										{
											trans_Box.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
										}
										
										// 텍스트 
										if(trans_Box.name == "_text_(info)2")
										{
											LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
										}
								
										if(trans_Box.name == "_text_(info)1")
										{
											LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);
										}
										
										if(trans_Box.name == "Label_(info)")
										{
											LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);
										}
									}
								}
							}
						}
					}
				}
				
				
				// Fills the point and info labels of the reused win frame for friend and arena
				// losses, using the same sign rule for trophies as the win branch.
				Transform[] transChildn_Win = m_Result_Win_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform transChild in transChildn_Win)
				{
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND ||
					   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
					{
						if(transChild.name == "Result_03")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
							foreach (Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(point)")
								{
									if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
									{
										LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT, " +" + m_Reward_Friend_Jewel_Honor_Point.ToString());
									}
									else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
									{
										if(m_Reward_Trophy > 0)
										{
											LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_ARENAPOINT, " + " + m_Reward_Trophy.ToString());	
										}
										else
										{
											LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, "", String_Define.T_String.TB_ARENAPOINT, " " + m_Reward_Trophy.ToString());
										}
									}
								}
								if(trans_Box.name == "Label_(info)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_POPUP_BATTLE_LOSE_TEXT);
								}
							}
						}
					}
					// 월드 PVE배틀( 스토리 이밴트 Honor Jewel ) 패배
					if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
					{
						// PVP losses fill the jewel layout of the win branch in the same way, with
						// the lose info text added.
						if(transChild.name == "Result_02")
						{
							Transform[] transChild_Box = transChild.gameObject.GetComponentsInChildren<Transform> ();
							foreach (Transform trans_Box in transChild_Box)
							{
								if(trans_Box.name == "Label_(count)")
								{
									trans_Box.GetComponent<UILabel>().text = "X " + m_Reward_Friend_Jewel_Honor_Point.ToString();
								}
								
								if(trans_Box.name == "Label_(User_jewelcount)")
								{
									trans_Box.GetComponent<UILabel>().text = UserManager.instance.GetUserBattleInfo().iBirthStoneNumber.ToString();
								}
								
								if(trans_Box.name == "Label_(info)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_POPUP_BATTLE_LOSE_TEXT);
								}
								
								if(trans_Box.name == "Label_(Jewel_Title)")
								{
									LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
								}
								
								if(trans_Box.name == "jewel_icon")
								{
	 								GameObject LoadObj = (GameObject)Resources.Load("Prefab/UI/Icon_jewel");
			
									GameObject obj	= Instantiate(LoadObj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
									obj.transform.parent = trans_Box.transform;	
									obj.transform.localPosition = LoadObj.gameObject.transform.localPosition;
									obj.transform.localRotation = LoadObj.gameObject.transform.localRotation;
									obj.transform.localScale = LoadObj.gameObject.transform.localScale;
									
									// 이벤트 보석 처리
									for(int i = 0 ; i < 12 ; i++)
									{
										Transform[] transChild_Icon_Jewel = obj.gameObject.GetComponentsInChildren<Transform> ();
										foreach (Transform transChild_Jewel in transChild_Icon_Jewel)
										{
											if(transChild_Jewel.name == "jewel_" + (i+1).ToString("d2"))
											{
												if(i+1 != instance.m_Reward_Jewel_Morth)
												{
													transChild_Jewel.gameObject.SetActive(false);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}
	
	
	
	/// <summary>
	/// Prepares a retry. It closes the older result screen, shows the wave bars, stops the
	/// countdown with a full refill, destroys the cloned reward boxes and restarts the battle music
	/// chosen by battle type.
	/// </summary>
	public void Restart_Setting(bool bView)
	{
		m_Battle_Result_Frame.gameObject.SetActive(false);
		// The wave bars come back because both result builders hid them.
		m_Wave_Stage_Bar.gameObject.SetActive(true);
		m_Wave_Reward_Bar.gameObject.SetActive(true);
		
		m_b_Exit_Count_Flag = false;										// 패배시 자동 나가기 비활성
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;	// 나가기 타이머 초기화
		
		// Clones must go before a retry, since the next screen fills m_Reward_Box_Array again from
		// index 0.
		Destroy_Box();			// 리스타트시 박스 삭제.
		
		// Stage events use the event music, hero battles BGM_BATTLE_02, and PVP, stage and friend
		// battles BGM_BATTLE. Any other type, such as arena, falls to the default BGM_BATTLE_03;
		// the position of default among the cases does not change which case matches.
		switch(BattleManager.instance.BattleTypeValue)
		{
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT :
				// Bgm
				Sound_BGM_Manager_fix.instance.EventStageBGMPlay();
				break;
			
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE :
				// Bgm
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_02,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
				break;
			default: Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_03,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
				break;
			
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
			case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
				Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
				break;
			
		}
	}
 
	
	/// <summary>
	/// Coroutine that reveals the older screen's reward boxes for story-type battles. It plays an
	/// opening effect on each slot, pauses, then hides each clone and draws the real reward in its
	/// slot. It ends by showing the story buttons and the first unlocked unit popup.
	/// </summary>
	public IEnumerator SetRewardResult()
	{
		// PVE 일시 늦게 등장. (길드 젬 + 일반 유닛 겹칠시 대비)
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
		   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
		   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			int Reward = m_Reward_list.Count;
			
			if(Reward > 6)
			Reward = 6;
			
			// 이펙트 연출
			Transform[] transChildn_Effect = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
			foreach (Transform transChild in transChildn_Effect)
			{
				for(int j = 0 ; j < m_Reward_list.Count ; j++)
				{
					
					if(transChild.name == "p" + Reward.ToString() + "_" + (j + 1).ToString())
					{
						GameObject bo_obj = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
							
						GameObject objEffectBackImg	= Instantiate(bo_obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;

						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXFIRST,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						objEffectBackImg.transform.parent = transChild.gameObject.transform;
						objEffectBackImg.transform.localPosition = bo_obj.gameObject.transform.localPosition;
						// The effect is scaled to 0.85 by 0.72 and destroyed after 6 seconds,
						// independently of this coroutine.
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1f);	
	
						Destroy(objEffectBackImg,6f);

						// 0.1 seconds between slots, so n rewards are staggered over about n * 0.1
						// seconds.
						yield return new WaitForSeconds(0.1f + 0.0f);
					}
				}
			}
			
			// The pause shrinks as rewards grow: 4 rewards give 2.1 - 0.6 = 1.5 seconds. From 14
			// rewards the value is zero or negative, and the wait ends almost at once.
			float Box_Open_Delay = (2.1f - ((float)m_Reward_list.Count * 0.15f));
			yield return new WaitForSeconds( Box_Open_Delay );
			
			// 박스 파괴
			Transform[] transChildn = m_Battle_Reward_Box.GetComponentsInChildren<Transform> (true);
			foreach (Transform transChild in transChildn)
			{
				for(int j = 0 ; j < m_Reward_list.Count ; j++)
				{
					
					if(transChild.name == "p" + Reward.ToString() + "_" + (j + 1).ToString())
					{
						((GameObject)m_Reward_Box_Array[j]).gameObject.SetActive(false);
						
						Sound_Effect_Manager_fix.instance.ContiueEffectPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						// Passes 0 as the last argument of SetRewardBox for the revealed reward.
						// The hidden clone at index j must sit in this same slot for the swap to
						// look right.
						TreasureManager.instance.SetRewardBox(transChild.gameObject, m_Reward_list[j], 0);
						
						yield return new WaitForSeconds(0.1f + 0.0f);	// 박스 연풍 딜레이.
					}
				}
			}
			
			m_Battle_Story_Button_Frame.gameObject.SetActive(true);
			
			// 획득한 유닛 팝업 (다음 유닛은 PopupOK_Battle)
			if(m_UnsealUnitInfo.Count > 0)
			{
				// The first unit is shown here; the ones after it come from UnSeal_Check, which
				// starts at index 1.
				Set_Battle_Unit_Popup(BATTLE_POPUP_MODE.UNIT_NEW_HERO, m_UnsealUnitInfo[0]);
			}
		}
	}
	
	/// <summary>
	/// Destroys every clone made by Set_Battle_Result and empties the list, so the next screen's
	/// indices start at 0 again.
	/// </summary>
	public void Destroy_Box()
	{
		foreach (GameObject image in m_Reward_Box_Array)
		{
			GameObject.Destroy(image);
		}
		
		m_Reward_Box_Array.Clear();
	}

	
	/// <summary>
	/// Coroutine behind the newer win popup. For story-type battles it puts an opening effect on
	/// each 'Box_0N', waits, then hides 'icon_0N' and draws the reward in each box. For every
	/// battle type it ends by showing the back button.
	/// </summary>
	public IEnumerator SetResult()
	{
		if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
		   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
		   BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			for(int j = 0 ; j < m_Reward_list.Count ; j++)
			{
				Transform[] transChild_Box = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform trans_Box in transChild_Box)
				{					
					// Names are built as 'Box_0' plus the index, so rewards 1 to 9 map to 'Box_01'
					// through 'Box_09', while a tenth reward would look for 'Box_010'.
					if(trans_Box.name == "Box_0" + (j + 1).ToString())
					{
						// 이펙트 연출
						GameObject bo_obj = Resources.Load("Prefab/UI/Other/Box_Reward_Open_effect") as GameObject;
						
						GameObject objEffectBackImg	= Instantiate(bo_obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;

						objEffectBackImg.transform.parent = trans_Box.gameObject.transform;
						objEffectBackImg.transform.localPosition = bo_obj.gameObject.transform.localPosition;
						objEffectBackImg.transform.localScale = new Vector3(0.85f, 0.72f, 1f);	
	
						Destroy(objEffectBackImg,6f);
									
						// 0.3 seconds between effects, so 3 rewards take about 0.9 seconds before
						// the pause.
						yield return new WaitForSeconds(0.3f + 0.0f);	// 박스 연풍 딜레이.
					}
				}
			}
			
			// 3 rewards give 1.5 - 0.6 = 0.9 seconds; from 8 rewards the value is negative and the
			// wait ends almost at once.
			float Box_Open_Delay = (1.5f  - ((float)m_Reward_list.Count * 0.2f));
			yield return new WaitForSeconds( Box_Open_Delay );
				
			for(int j = 0 ; j < m_Reward_list.Count ; j++)
			{
				// 박스 파괴
				Transform[] transChild_Box = m_Result_Win_1_PVE_Frame.GetComponentsInChildren<Transform> (true);
				foreach (Transform trans_Box in transChild_Box)
				{
					if(trans_Box.name == "Box_0" + (j + 1).ToString())
					{
						// 박스 파괴전 카드 파괴 동작 누어 있어야 함.
						Transform[] transChild_Icon = m_Result_Win_1_PVE_Frame.gameObject.GetComponentsInChildren<Transform> (true);
						foreach (Transform trans_Icon in transChild_Icon)
						{
							if(trans_Icon.name == "icon_0" + (j + 1).ToString())
							{
								// The placeholder icon is switched off before SetRewardBox fills
								// the box, so the two never show together.
								trans_Icon.gameObject.SetActive(false);
							}
						}
						
						Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_OPENMAGICBOXSECOND,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
						TreasureManager.instance.SetRewardBox(trans_Box.gameObject, m_Reward_list[j], 0);
									
						yield return new WaitForSeconds(0.2f);						// 박스 연풍 딜레이.
					}
				}
				
			}
		}
		// Reached for every battle type; non-story types get the back button right after the
		// half-second wait in Set_WinLose_Popup_Setting.
		m_Result_Win_1_PVE_Back_Button.SetActive(true);
	}
	
	
	public bool SelectRewardFlag()
	{
		return m_bReward;
	}
	
	public bool GetGemNeedFlag()
	{
		return m_bGem;
	}
	
	public void SetGemNeedFlag(bool flag)
	{
		m_bGem = flag;
	}
	
	public BATTLE_POPUP_MODE GetBattlePopupMode()
	{
	    return m_Popup_Mode;
	} 
	
	//	선택한 박스 오브젝트 저장
	public void Set_Select_Box_Obj(GameObject Box_obj, int Box_Slot)
	{
		// Object and slot are stored together, so the two getters report the same selection.
		m_Selete_Box_Object = Box_obj;
		m_Selete_Box_Slot = Box_Slot;
	}
	
	
	//	선택한 박스 오브젝트 리턴
	public GameObject Get_Select_Box_Obj()
	{
		return m_Selete_Box_Object;
	}
	
	
	//	선택한 박스 오브젝트 슬롯 넘버 리턴
	public int Get_Selete_Box_Slot()
	{
		return m_Selete_Box_Slot;
	}
	
	
	// 결과 창 숨김
	public void Hide_Result_Popup()
	{
		// Hiding the result frame also stops and refills the lose countdown, so it cannot expire
		// while the screen is away.
		m_Battle_Result_Frame.gameObject.SetActive(false);
		
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;	// 나가기 타이머 초기화 
		m_b_Exit_Count_Flag = false;										// 패배시 자동 나가기 비활성
	}
	
	
	// 결과 창 숨김 풀기
	public void Show_Result_Popup()
	{
		// Reopening restarts the countdown from the full time for every battle type, not only the
		// story types for which the builders start it.
		m_Battle_Result_Frame.gameObject.SetActive(true);
		
		m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;	// 나가기 타이머 초기화 
		m_b_Exit_Count_Flag = true;											// 패배시 자동 나가기 활성
	}
	
	
	/// <summary>
	/// With true, swaps the result frame for the gem shop bar and builds up to five product cards
	/// from CashManager's battle gem list. With false, destroys those cards, reopens the result
	/// frame, refreshes its gem texts and restarts the countdown from the full time.
	/// </summary>
	public void Open_Gem_Shop(bool bView)
	{
		if(bView == true)
		{
			AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEGEM);
			
			m_b_Exit_Count_Flag = false;										// 패배시 자동 나가기 비활성
			m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;	// 나가기 타이머 초기화 

			m_Battle_Result_Frame.gameObject.SetActive(false);
			// The cash frame opens with its bar shown and the confirmation popup hidden until a
			// card is picked.
			m_Battle_Cash_Frame.gameObject.SetActive(true);
			m_Battle_Cash_Popup_Frame.gameObject.SetActive(false);
			m_Battle_Cash_Bar_Frame.gameObject.SetActive(true);
			
			List<CashManager.CashProductDto> listCashInfo = CashManager.instance.GetBattleGemCashInfo();
		
			// An empty product list leaves the bar open without cards or title text.
			if(listCashInfo.Count > 0)
			{
				Transform[] transChild_Box = m_Battle_Cash_Bar_Frame.GetComponentsInChildren<Transform> ();
				foreach (Transform trans_Box in transChild_Box)
				{
					if(trans_Box.name == "Label_(gem)")
					{
						LocalizeManager.instance.SetLocalTextKey(trans_Box.gameObject, String_Define.T_String.TB_POPUP_GEM_BATTLE_TITLE);
					}
					
					// 모바일 첫결재			
					// 0번 부터 ~ 4번 까지					
					for(int i = 0 ; i < 5 ; i++)
					{
						// Slot 'Gem_0N' takes product N-1 of the list, so the list needs an entry
						// for every such slot present, up to five.
						if(trans_Box.name == "Gem_0" + (i + 1).ToString())
						{
							GameObject LoadObj = (GameObject)Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/Reward_gem");
							
							if(LoadObj != null)
							{
								GameObject obj	= Instantiate(LoadObj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
								obj.transform.parent = trans_Box.gameObject.transform;
								obj.transform.localPosition = LoadObj.gameObject.transform.localPosition;
								obj.transform.localScale = LoadObj.gameObject.transform.localScale;	
								
								// The card receives both the product id and the whole product
								// entry, one for buying and one for display.
								obj.GetComponent<Battle_Buy_Gem_Controller>().SetCashProductId(listCashInfo[i].iStaticCashProductId);	// 캐쉬 아이템 세팅.
								obj.GetComponent<Battle_Buy_Gem_Controller>().ViewCashItem(listCashInfo[i]);							// 캐쉬 표시.
								
								// This search runs after the card is parented, so it also walks
								// the new card's children when looking for 'icon'.
								Transform[] transChild_R = trans_Box.gameObject.GetComponentsInChildren<Transform> ();
								foreach (Transform trans_R in transChild_R)
								{
									if(trans_R.name == "icon")
									{
										// The icon prefab path ends with the item table's
										// szItemIcon; a missing prefab leaves the slot without an
										// icon.
										UseItemTable UsedItemTable = TableManager.instance.GetUseItemTableOnStaticId(listCashInfo[i].iStaticItemId);
										GameObject obj_Prefab = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/" + UsedItemTable.szItemIcon) as GameObject;
										
										if(obj_Prefab != null)
										{
											GameObject obj_Prfbs	= Instantiate(obj_Prefab, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
											obj_Prfbs.transform.parent = trans_R.gameObject.transform;
											obj_Prfbs.transform.localPosition = obj_Prefab.gameObject.transform.localPosition;
											obj_Prfbs.transform.localScale = obj_Prefab.gameObject.transform.localScale;	
										}
									}
								}
								
								m_Cash_Gem_Array.Add(obj);
							}
						}
					}
				}
			}
		}
		else
		{
			// 젬 어레이 이미지 제거.
			foreach (GameObject image in m_Cash_Gem_Array)
			{
				GameObject.Destroy(image);
			}
			
			// 결과창 부른다.
			m_Battle_Result_Frame.gameObject.SetActive(true);
			m_Battle_Cash_Frame.gameObject.SetActive(false);
			
			LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_ReStart_Text.gameObject, String_Define.T_String.TB_BATTLE_FOLLOW_TEXT, UserManager.instance.UserInfoValue.iUserGem);
			LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Continue.gameObject, String_Define.T_String.TB_BATTLE_RESET_TITLE);
			LocalizeManager.instance.SetLocalTextKey(m_Battle_Lose_Timer_Title.gameObject, String_Define.T_String.TB_BATTLE_LOSE_TIMER_TITLE);
			
			
			// After shopping, the countdown restarts from the full time rather than from where it
			// stopped.
			m_f_Finish_Count = SettingManager.instance.m_fBattleLoseWaitTime;	// 나가기 타이머 초기화 
			m_b_Exit_Count_Flag = true;											// 패배시 자동 나가기 활성
		}
	}
	
	
	// 젬 팝업 창 
	
	public void Close_Gem_Popup()
	{
		// Without true, only an active 'Gem_Popup' is found, and only that one is switched off.
		Transform[] transChildn = m_Battle_Cash_Popup_Frame.gameObject.GetComponentsInChildren<Transform> ();
		foreach (Transform transChild in transChildn)
		{
			if(transChild.name == "Gem_Popup")
			{
				transChild.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Fills the purchase confirmation for one product. The price comes from the store lookup when
	/// it returns a value and from the product's fPrice otherwise. The description is the gem
	/// count, the localized gem word and the item name, and the buy button receives the id. An id
	/// not in the list leaves the price at 0 and the description empty.
	/// </summary>
	public void Open_Gem_Popup(int CashID)
	{
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEINAPP);
		m_Battle_Cash_Popup_Frame.gameObject.SetActive(true);
		
		float Price = 0;
		string Ani = string.Empty;
		
		List<CashManager.CashProductDto> listCashInfo = CashManager.instance.GetCashInfo();
		for(int i = 0 ; i < listCashInfo.Count ; i ++)
		{
			if(CashID == listCashInfo[i].iStaticCashProductId)
			{
				// The store price goes through Convert.ToInt32, so it is shown as a whole number.
				if (ModuleManager.instance.GetPriceInfo(listCashInfo[i].szPid) != null) 
				{
					// 정수형으로 가격을 표기하는 방식이 있어 정수로 변환
					Price = System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(listCashInfo[i].szPid));
				}
				else
				{
					Price = listCashInfo[i].fPrice;
				}
			
				UseItemTable UsedItemTable = TableManager.instance.GetUseItemTableOnStaticId(listCashInfo[i].iStaticItemId);
				// For a product giving 100 gems, the text is '100', then the localized gem word,
				// then the item name in brackets.
				Ani = (string)(listCashInfo[i].iRealGiveGem).ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM) + "(" + UsedItemTable.szName + ")";
			}
		}
		
		
		Transform[] transChildn = m_Battle_Cash_Popup_Frame.gameObject.GetComponentsInChildren<Transform> ();
		foreach (Transform transChild in transChildn)
		{
			if(transChild.name == "_text_(info)")
			{
				// The currency sign from ModuleManager is joined to the price before formatting.
				LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS, ModuleManager.instance.GetMarketCurrencyDisplay() + Price, Ani);

			}
			
			if(transChild.name == "_text_(info2)")
			{
				// Destroy removes '_text_(info2)' at the end of the frame, so later openings find
				// nothing to remove.
				Destroy(transChild.gameObject);
			}
			
			if(transChild.name == "bt_1_Button")
			{
				transChild.GetComponent<Battle_Cash_Buy_Button>().Cash_Card_ID(CashID);
			}
		}
	}
	
	
	// 생일월 보석 순가 각각 다름니다.
	public void Open_BirthStoneInfo_Popup(bool bView, int BirthMonth = 0)
	{
		// For PVP battles only, true hides the PVP frame and its back frame and clones the event
		// jewel panel under the win frame, filled with the month's counts, reward lines and jewel
		// icons. False shows the two frames again. For other battle types, true does nothing.
		if(bView == true)
		{
			string BirthStoneInfo = string.Empty;
			
			// PVP 배틀
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP)
			{
				m_Result_Win_2_PVP_Frame.SetActive(false);
				m_Result_Win_Back_Frame.SetActive(false);
				
				// 이밴트 보석 처리
				GameObject jem_obj = Resources.Load("Prefab/UI_Prefrb/[POPUP_Battle]Result_Popup_Panel/event_jewel") as GameObject;
								
				// A new panel is cloned on every call with true; the false branch only reactivates
				// the two frames.
				GameObject objBackImg	= Instantiate(jem_obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
				objBackImg.transform.parent = m_Result_Win_Frame.gameObject.transform;
				objBackImg.transform.localPosition = jem_obj.gameObject.transform.localPosition;
				objBackImg.transform.localScale = jem_obj.gameObject.transform.localScale;	

				Transform[] transChild_Object = objBackImg.GetComponentsInChildren<Transform> ();
				foreach (Transform trans_Object in transChild_Object)
				{
					// 이벤트 보석 처리
					if(trans_Object.name == "Label_(info)")
					{
						// Adds one 'X n' line per birthstone table row of the given month; for
						// example, rows with 1 and 3 give 'X 1\nX 3\n'.
						for(int i = 0; i < TableManager.instance.GetBirthStoneTableMap().Count; i++)
						{	
							BirthStoneTable BirthTable = TableManager.instance.GetBirthStoneTableMap()[i];
							if(BirthTable.iMonth == BirthMonth)
							{
								BirthStoneInfo += "X " + BirthTable.iGetNum + "\n";
							}
						}

						trans_Object.GetComponent<UILabel>().text = BirthStoneInfo;
					}
					
					if(trans_Object.name == "Label_(Jewel_Title)")
					{
						LocalizeManager.instance.SetLocalTextKey(trans_Object.gameObject, String_Define.T_String.TB_JEWEL_EVENT_TITLE, m_Reward_Jewel_Morth);
					}
					
					if(trans_Object.name == "Label_(info)2")
					{
						trans_Object.GetComponent<UILabel>().text = GetBirthStoneItemInfo(BirthMonth);
						LocalizeManager.instance.SetLaocalizeFont(trans_Object.gameObject);
					}
					
					// 이벤트 보석 처리
					for(int i = 0 ; i < 12 ; i++)
					{
						// Children named '01' to '12' each get an Icon_jewel clone. Inside every
						// clone, only the image for m_Reward_Jewel_Morth stays on, whatever
						// BirthMonth was passed.
						if(trans_Object.name == (i+1).ToString("d2"))
						{
							// 보석 이미지 처리. 
							GameObject LoadObj = (GameObject)Resources.Load("Prefab/UI/Icon_jewel");
			
							GameObject obj	= Instantiate(LoadObj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
							obj.transform.parent = trans_Object.transform;	
							obj.transform.localPosition = LoadObj.gameObject.transform.localPosition;
							obj.transform.localRotation = LoadObj.gameObject.transform.localRotation;
							obj.transform.localScale = LoadObj.gameObject.transform.localScale;
							
							// 이벤트 보석 처리
							for(int j = 0 ; j < 12 ; j++)
							{
								Transform[] transChild_Icon_Jewel = obj.gameObject.GetComponentsInChildren<Transform> ();
								foreach (Transform transChild_Jewel in transChild_Icon_Jewel)
								{
									if(transChild_Jewel.name == "jewel_" + (j+1).ToString("d2"))
									{
										if(j+1 != instance.m_Reward_Jewel_Morth)
										{
											transChild_Jewel.gameObject.SetActive(false);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			m_Result_Win_2_PVP_Frame.SetActive(true);
			m_Result_Win_Back_Frame.SetActive(true);
		}
	}

	
	/// <summary>
	/// Lists the rewards of every birthstone table row for the month, one line each as localized
	/// label, space and iRewardParam; a coin row with 500 gives the coin label then ' 500'. Types
	/// other than coin, gem, coupon, friendship point and trophy point add nothing, and an
	/// unmatched month returns an empty string.
	/// </summary>
	public string GetBirthStoneItemInfo(int Month)
	{
		string BirthStoneInfo = string.Empty;
			
		for(int i = 0; i < TableManager.instance.GetBirthStoneTableMap().Count; i++)
		{	
			BirthStoneTable BirthTable = TableManager.instance.GetBirthStoneTableMap()[i];
			if(BirthTable.iMonth == Month)
			{
				if(BirthTable.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_COIN)
				{
					BirthStoneInfo += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COIN) + " " + BirthTable.iRewardParam + "\n";
				}
				
				if(BirthTable.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_GEM)
				{
					BirthStoneInfo += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_GEM) + " " + BirthTable.iRewardParam + "\n";
				}
				
				if(BirthTable.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_COUPON)
				{
					BirthStoneInfo += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON) + " " + BirthTable.iRewardParam + "\n";
				}
				
				if(BirthTable.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_FRIENDSHIP_POINT)
				{
					BirthStoneInfo += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT) + " " + BirthTable.iRewardParam + "\n";
				}
				
				if(BirthTable.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_TROPHY_POINT)
				{
					BirthStoneInfo += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT) + " " + BirthTable.iRewardParam + "\n";
				}
			}
		}
		
		return BirthStoneInfo;
	}
	
 	/// <summary>
 	/// Records the mode and, for the two unit modes, fills the info popup with the name label, the
 	/// unit image and the OK-only button. Other modes change nothing on screen.
 	/// </summary>
 	public void Set_Battle_Unit_Popup(BATTLE_POPUP_MODE Popup_Mode, ArmyManager.UnitDto UnitInfo)
	{
 		m_Popup_Mode = Popup_Mode;
 		
		if(Popup_Mode == BATTLE_POPUP_MODE.UNIT_NEW || Popup_Mode == BATTLE_POPUP_MODE.UNIT_NEW_HERO)		// 유닛 획득 시
		{
			m_Popup_Info.gameObject.SetActiveRecursively(true);
			m_Popup_Info_Back.gameObject.SetActiveRecursively(true);
			UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId , null);
			
			Transform[] transChildn = m_Popup_Info.GetComponentsInChildren<Transform> ();
			foreach (Transform transChild in transChildn)
			{
				// 카드 닉네임 뿌리기 
				if(transChild.name == "[Info]_Label_(Name)")
				{
					// Mastery above 0 is prefixed, so mastery 2 puts '+2 ' before the table name.
					if(UnitInfo.iUnitMastery > 0)
					{
						transChild.GetComponent<UILabel>().text =  "+" + UnitInfo.iUnitMastery + " " + unitTable.szName;
					}
					else
					{
						transChild.GetComponent<UILabel>().text =  unitTable.szName;
					}
					
					LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
				}
				
				if(transChild.name == "_Army_Icon")
				{
					// The unit image goes onto a dummy placed under '_Army_Icon' with a z offset
					// of -10, and it is tracked in m_Img_Array so Destroy_Card_Image can remove
					// it.
					GameObject obj = ArmyManager.instance.AddDummyPrefabAddPositionZ(transChild, -10f);
				
					ArmyManager.instance.SetUnitImage(obj.transform , UnitInfo.iStaticUnitId);
					m_Img_Array.Add(obj);
				}
			}
			
			m_Popup_Button_Frame.SetActive(true);
			m_Popup_Only_Ok_Button.gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Destroys each unit image made by Set_Battle_Unit_Popup.
	/// </summary>
	public void Destroy_Card_Image()
	{
		foreach (GameObject image in m_Img_Array)
		{
			GameObject.Destroy(image);
		}
	}
	
	public void Destroy_Box_Image()
	{
		foreach (GameObject image in m_Box_Array)
		{
			GameObject.Destroy(image);
		}
	}
	
	/// <summary>
	/// Resets the time scale, then after one second removes obj and schedules objBackImg for
	/// removal 1.5 seconds later.
	/// </summary>
	private IEnumerator SeedingProduceSchedule(GameObject obj ,int Slot , GameObject objBackImg)
	{
		Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(1f);
		
		// The time scale was set to 1 first, so the scaled one-second wait lasts one real second.
		Destroy(obj);
		
		Destroy(objBackImg.gameObject , 1.5f);	// 1초 정도 이펙트에 딜레이 준다.
	}
	
	
	
	// Unit UnSeal
	public void Set_Battle_UnSeal(List<ArmyManager.UnitDto> UnitInfo)
	{
		// An empty list is ignored and the previous queue is kept. A non-empty list replaces the
		// queue, and each of its units is added to the army at once, before any popup is shown.
		if(UnitInfo.Count > 0)
		{
 			// The list object itself is kept, so clearing it in UnSeal_Clear empties the caller's
 			// list too.
 			m_UnsealUnitInfo = UnitInfo;
			
			// 유닛 장착.
			foreach (ArmyManager.UnitDto unit in UnitInfo)
			{
				ArmyManager.instance.SetArmyUnit_Add(unit);
			}
		}
	}
	 

	
	/// <summary>
	/// Advances first and then shows that unit, so the first call shows index 1, after
	/// SetRewardResult has shown index 0. Callers must check Get_UnSeal_CheckCount against the
	/// queue size, since an index past the end throws.
	/// </summary>
	public void UnSeal_Check()
	{	
		m_UnSealCount ++;
		
		// 유닛 팝업 창 
		Set_Battle_Unit_Popup(BATTLE_POPUP_MODE.UNIT_NEW_HERO, m_UnsealUnitInfo[m_UnSealCount]);
	}
	
	/// <summary>
	/// Empties the queue and resets the counter, so the next battle starts again from index 0.
	/// </summary>
	public void UnSeal_Clear()
	{
		m_UnsealUnitInfo.Clear();
		m_UnSealCount = 0;
	}
	
	
	public int Get_UnSeal_CheckCount()
	{
		return m_UnSealCount;
	}
	
	/// <summary>
	/// Splits two reward lists. Battle-list entries become display boxes in m_Reward_list, except
	/// event jewels, which add to the jewel count and month. Result-list entries mostly add to the
	/// coin, trophy and exp totals, with friendship points boxed for friend battles and counted as
	/// coins otherwise. Type 0 entries are dropped from both lists, and middle rewards are not
	/// touched here.
	/// </summary>
	public void Set_Reward_Setting(List<TreasureManager.RewardDto> RewardBattleList, List<TreasureManager.RewardDto> RewardResultList , int RewardRank , int StraightVictory , int CentofAddBonus)
	{
	    int Temp_Gold = 0;		// 골드값 통일
		
		// The rank, streak and bonus threshold are stored as given for the arena labels.
		m_Reward_RP = RewardRank;
		m_PVP_VictoryCount = StraightVictory;
		m_PVP_VictoryBonus = CentofAddBonus;
		
		// The display list and totals are reset, so repeated calls do not add up.
		m_Reward_list.Clear();
		
		m_Reward_Jewel_Morth = 0;
		m_Reward_Coin = 0;
		m_Reward_Trophy = 0;
		m_Reward_Exp = 0;
		
		// 이벤트 Jewel
		m_Reward_Jewel_Morth = 0;
		
		// 이밴트 Jewel 
		m_Reward_Friend_Jewel_Honor_Point = 0;
		
		// Both raw lists are reported, together with the battle type, stage index and arena id,
		// before any filtering.
		KontagentManager.instance.KontagentBattleResultAnalize(BattleManager.instance.BattleTypeValue, BattleManager.instance.GetStoryStageTable().iStageIndex, BattleManager.instance.ArenaIdValue, RewardBattleList, RewardResultList);
		
        // Types 1, 4, 11 and 12, and any other non-zero type except 30, all end up in
        // m_Reward_list, so the box order follows the input list.
        for(int i = 0; i < RewardBattleList.Count; i++)
 		{
			// Game Data
			if(RewardBattleList[i].iRewardType == 1)				// 코인 데이터
			{
				m_Reward_list.Add(RewardBattleList[i]);	
			}
			else if(RewardBattleList[i].iRewardType == 4)			// 경험치 데이터
			{
				m_Reward_list.Add(RewardBattleList[i]);				
			}
			else if(RewardBattleList[i].iRewardType == 11)			// 우정 포인트 데이터	
			{
				m_Reward_list.Add(RewardBattleList[i]);	
			}
			else if(RewardBattleList[i].iRewardType == 30)			// 이밴트 Jewel 
			{
				// 원래 있던 보석 + 주어지는 보석 = 보상
				m_Reward_Friend_Jewel_Honor_Point += RewardBattleList[i].iBirthstoneNumber;
				// A later type-30 entry overwrites the month, while the counts keep adding up.
				m_Reward_Jewel_Morth = RewardBattleList[i].iBirthstoneMonth;
			}
			else if(RewardBattleList[i].iRewardType == 12)			// 명예 포인트	
			{
				m_Reward_list.Add(RewardBattleList[i]);	
			}
			else if(RewardBattleList[i].iRewardType != 0)			// 캐쉬는 상벌창에 가지 않게 RewardType 0은 No Select
			{
				m_Reward_list.Add(RewardBattleList[i]);
			}
 		}
 
 
 		// Unlike the battle list, coin, trophy and exp entries here become totals rather than
 		// boxes, with type 12 summed as trophies.
 		for(int i = 0; i < RewardResultList.Count; i++)
 		{
			// Game Data
			if(RewardResultList[i].iRewardType == 1)				// 코인 데이터
			{
				m_Reward_Coin += RewardResultList[i].iCoin;
			}	
			else if(RewardResultList[i].iRewardType == 12)			// 트로피 연산
			{
				m_Reward_Trophy += RewardResultList[i].iTrophy;
			}
			else if(RewardResultList[i].iRewardType == 4)			// 경험치 데이터
			{
				m_Reward_Exp += RewardResultList[i].iExp;
			}
			else if(RewardResultList[i].iRewardType == 11)			// 우정 포인트 데이터	
			{
				// Friend battles show friendship points as a reward box; other battle types fold
				// them into m_Reward_Coin.
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
				{
					m_Reward_list.Add(RewardResultList[i]);		
				}
				else
				{
					// For a stage battle whose result list holds coin 100 and friendship 20,
					// m_Reward_Coin ends at 120.
					m_Reward_Coin += RewardResultList[i].iFriendshipPoint;
				}
				
			}
			else if(RewardResultList[i].iRewardType == 30)			// 이밴트 Jewel 
			{
				// 원래 있던 보석 + 주어지는 보석 = 보상
				m_Reward_Friend_Jewel_Honor_Point += RewardResultList[i].iBirthstoneNumber;
				m_Reward_Jewel_Morth = RewardResultList[i].iBirthstoneMonth;
			}
			else if(RewardResultList[i].iRewardType != 0)			// 캐쉬는 상벌창에 가지 않게 RewardType 0은 No Select
			{
				m_Reward_list.Add(RewardResultList[i]);
			}
 		}
		
		if(Temp_Gold > 0)
		{
			TreasureManager.RewardDto dto = new TreasureManager.RewardDto();
			dto.iRewardType = (int)TreasureManager.REWARDTYPE.REWARD_COIN;
			dto.iCoin = Temp_Gold;
  			
			m_Reward_list.Add(dto);
		}
	}
	
	// 어드벤처러 가입 신청 팝업
	public void Set_Init_Adventuror_Popup()
	{
		// -1 means the ally was not found among the adventurers.
		int AdventuroSlotNum = -1;
		// One is subtracted from the alliance count before it is compared and shown: a count of 5
		// gives 4, which already meets a maximum of 4 and ends the battle without the popup.
		int AllianceSize = BattleManager.instance.GetAllianceCount() - 1 ;
		
		ArmyManager.AlliesUnitDto AlliesUnit = BattlePlayerManager.instance.GetAlliesUnitInfo();
		List<ArmyManager.AdventurerDto> AdventurerList = BattleManager.instance.GetAdventureList();
		
		for(int i = 0 ; i < AdventurerList.Count ; i++)
		{
			// The ally matches when both the unit id and the friend user id agree; a later match
			// overwrites an earlier one.
			if((AdventurerList[i].unit.iStaticUnitId == AlliesUnit.iStaticUnitId) && (AdventurerList[i].iUserId == AlliesUnit.iFriendUserId))
			{
				AdventuroSlotNum = i;
			}
		}
		
		if(AllianceSize >= SettingManager.instance.m_iMaxFriendCnt)
		{
			// Clears the battle-start flag and ends the battle schedule, the same exit as when no
			// matching adventurer exists.
			AndroidBackBtnManager.instance.SetBattleStartFlag(false);
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());

			return;
		}
		
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.ALLIANCE);
		
		// A matching adventurer opens the join popup; otherwise the battle schedule ends in the
		// else branch.
		if(AdventuroSlotNum != -1)
		{
			m_Adverture_Init_Frame.SetActive(true);
			// The older result frame closes while the join popup is shown.
			m_Battle_Result_Frame.gameObject.SetActive(false);

			Transform[] transChildn_Before = m_Adverture_Init_Frame.GetComponentsInChildren<Transform> ();
			foreach (Transform transChild_Before in transChildn_Before)
			{
				if(transChild_Before.name == "pop_notice")
				{
					transChild_Before.gameObject.SetActive(false);
				}
				
				if(transChild_Before.name == "text_1title")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_FRIEND_ADD_ALLIANCE_REQUEST);
				}
				
				if(transChild_Before.name == "text_info")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_ALLIANCE_HELP_USER_JOIN);
				}
				
				if(transChild_Before.name == "text_info2")
				{
					LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_ALLIANCE_COUNT, AllianceSize.ToString(), SettingManager.instance.m_iMaxFriendCnt.ToString());
				}
				
				if(transChild_Before.name == "Join_Ok_Button")
				{
					// The join button receives the adventurer's user id for the request.
					transChild_Before.GetComponent<Battle_Alliance_Join_Button>().Set_Alliance_User_ID(AdventurerList[AdventuroSlotNum].iUserId);
				}
													
					
				// A hero card prefab is loaded and cloned into 'Card' each time the popup opens.
				if(transChild_Before.name == "Card")
				{
					// 프리팹 로딩.
					GameObject LoadObj = (GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)");
					
					GameObject obj	= Instantiate(LoadObj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					obj.transform.parent = transChild_Before.gameObject.transform;
					obj.transform.localPosition = LoadObj.gameObject.transform.localPosition;
					obj.transform.localScale = LoadObj.gameObject.transform.localScale;
					
					// The hero card is filled from the matching adventurer's unit, nickname,
					// hub_uid and inflow type.
					obj.GetComponent<Hero_Card>().SetBattleHeroInfo(AdventurerList[AdventuroSlotNum].unit, false, AdventurerList[AdventuroSlotNum].szNickname, AdventurerList[AdventuroSlotNum].hub_uid, AdventurerList[AdventuroSlotNum].iInflowType);
				}
			}
		}
		else
		{
			AndroidBackBtnManager.instance.SetBattleStartFlag(false);
			StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
		}
	}
	
	/// <summary>
	/// Opens the join result popup, hides 'Pop_invite_alliance' and rewrites '_Title_Contents'
	/// under the join frame. An ErrorNumber of 0 or below takes the success path.
	/// </summary>
	public void Set_Join_Success(int ErrorNumber = 0, string ErrorMsg = "")
	{
		m_Adverture_Popup_Frame.SetActive(true);
		
		// The search runs over m_Adverture_Init_Frame, not over the result popup it just opened.
		Transform[] transChildn_Before = m_Adverture_Init_Frame.GetComponentsInChildren<Transform> ();
		foreach (Transform transChild_Before in transChildn_Before)
		{
 			if(transChild_Before.name == "Pop_invite_alliance")
			{
				transChild_Before.gameObject.SetActive(false);
			}
				
			
			if(transChild_Before.name == "_Title_Contents")
			{
				// 12800 and 12801 have their own text keys. Any other positive number shows the
				// join-success text followed by the code and message, so 500 gives that text and
				// then '(ErrorCode = 500)' and '(ErrorMsg = ...)' lines.
				if(ErrorNumber > 0)
				{
					if(ErrorNumber == 12800)
					{
						LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_FRIEND_INVITE_MAX);
					}
					else if(ErrorNumber == 12801)
					{
						LocalizeManager.instance.SetLocalTextKey(transChild_Before.gameObject, String_Define.T_String.TB_FRIEND_USER_INVITE_MAX);
					}
					else
					{
						transChild_Before.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_JOIN_SUCCESS)
							+ "\n(ErrorCode = "
							+ ErrorNumber.ToString() + ")\n(ErrorMsg = " + ErrorMsg + ")";
						
						LocalizeManager.instance.SetLaocalizeFont(transChild_Before.gameObject);
					}
				}
				else
				{
					transChild_Before.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_JOIN_SUCCESS);				
					LocalizeManager.instance.SetLaocalizeFont(transChild_Before.gameObject);
				}
			}
		}
	}
	
	// 중간 보상 표시용
	public void Set_Middle_Setting(TreasureManager.RewardDto MiddleReward)
	{
		// Appends the reward and refreshes both labels, the coin total and the box count; three
		// rewards show '*3'.
		m_Middle_Reward_list.Add(MiddleReward);

		Transform[] transChildn_Before = m_Wave_Reward_Bar.GetComponentsInChildren<Transform> (true);
		foreach (Transform transChild_Before in transChildn_Before)
		{
			if(transChild_Before.name == "_info_coin")
			{
				transChild_Before.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
			}
			
			if(transChild_Before.name == "_info_box")
			{
				transChild_Before.GetComponent<UILabel>().text = "*" + (m_Middle_Reward_list.Count).ToString();
			}
		}
	}
	
	/// <summary>
	/// Adds to the running coin total used by the bar and the lose screens, and refreshes both
	/// labels.
	/// </summary>
	public void Set_Middle_Coin_Setting(int Coin)
	{
		m_Middle_Reward_Coin += Coin;
		
		Transform[] transChildn_Before = m_Wave_Reward_Bar.GetComponentsInChildren<Transform> (true);
		foreach (Transform transChild_Before in transChildn_Before)
		{
			if(transChild_Before.name == "_info_coin")
			{
				transChild_Before.GetComponent<UILabel>().text = m_Middle_Reward_Coin.ToString();
			}
			
			if(transChild_Before.name == "_info_box")
			{
				transChild_Before.GetComponent<UILabel>().text = "*" + (m_Middle_Reward_list.Count).ToString();
			}
		}
	}
	
	/// <summary>
	/// Writes '0' and '*0' to the bar only. m_Middle_Reward_list and m_Middle_Reward_Coin keep
	/// their values, so the next middle-reward call shows the stored totals again.
	/// </summary>
	public void Set_Get_Reward_Clear()
	{
		Transform[] transChildn_Before = m_Wave_Reward_Bar.GetComponentsInChildren<Transform> (true);
		foreach (Transform transChild_Before in transChildn_Before)
		{
			if(transChild_Before.name == "_info_coin")
			{
				transChild_Before.GetComponent<UILabel>().text = "0";
			}
			
			if(transChild_Before.name == "_info_box")
			{
				transChild_Before.GetComponent<UILabel>().text = "*0";
			}
		}
	}
	
	/// <summary>
	/// Forwards the flag to the BattleSpeedClick component on the speed button.
	/// </summary>
	public void Set_Battle_Speed_Click(bool flag)
	{
		m_Popup_Speed_Button.GetComponent<BattleSpeedClick>().SpeedButton_ClickFlag(flag);
	}
}
