using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour
{
	/// <summary>
	/// Values 22 and 55 have no member. Code elsewhere may rely on the fixed numbers, so keep them
	/// unchanged.
	/// </summary>
	public enum Popup_Mode_Style
	{
		POPUP_NORMAL = 0,
		COIN_SHORTAGE = 1, //코인 부족합니다
		ENERGY_SHORTAGE = 2,
		GEM_SHORTAGE = 3,
		HUMAN_SHORTAGE = 4,
		ITEM_SLOT_MAX = 5,
		ARMY_MAKE = 6, //군대 만들기
		UNIT_DELETE = 7, //유닛 해고
		SKILL_MASTER = 8, //기술 습득
		MAP_EXTEND = 9, //지도 확장
		INFO_GEM = 10, //잼 정보
		NO_HAVE_ARMY = 11, //군대 없음
		ITEM_SELL = 12, //아이템 판매
		ITEM_INFO = 13,
		UNIT_INFO = 14,
		UNIT_INVEN_INFO = 15,
		UNIT_SETTING_INFO = 16,
		UNIT_MAKE_INFO = 17,
		HERO_INFO = 18,
		SETTING_HERO_INFO = 19,
		SETTING_FRIEND_INFO = 20,
		SETTING_ARENA_INFO = 21,
		BATTLE_USER_INFO = 23,
		BUILDING_INFO = 24,
		QUEST_SUB_BUY = 25, //퀘스트 서브 구입
		QUEST_SUB_BUY_FINISH = 26,
		QUEST_MAIN_START = 27,
		QUEST_MAIN_ING = 28,
		QUEST_MAIN_FINISH = 29,
		QUEST_SUB_START = 30, //퀘스트 진행
		QUEST_SUB_ING = 31, //퀘스트 내용
		QUEST_SUB_FINISH = 32, //퀘스트 완료
		NO_MAKE_MAX_UNIT = 33,
		NO_MAKE_CLASS_FULL = 34,
		USE_GEM_ARMY = 35,
		USE_GEM_CORP = 36,
		USE_GEM_BUSINESS = 37,
		USE_GEM_MAGETOWER = 38,
		HUB_LOGIN_POPUP = 39,
		BUY_CASH = 40,
		BUY_GEM = 41,
		FRIEND_ADD = 42, // 친구 추가
		FRIEND_ADD_USER_OVER = 43, //  나의 친구목록 최대치 입니다.
		FRIEND_ADD_OTHER_OVER = 44, // 상대방 친구목록이 최대치
		FRIEND_DEL = 45,	// 친구 삭제
		FRIEND_POST_PRESENT = 46,
		SUB_QUEST_NO_BUY = 47, //진행중인 서브 퀘스트가 다섯개 이므로 이번 퀘스트를 수락할수 없습니다.		
		SUB_QUEST_REFRESH = 48, //새로운 서브 퀘스트 받기.
		QUEST_DELETE = 49, // 서브퀘스트 삭제
		GACHA_POPUP_OPEN = 50, //뽑기함 열기
		GACHA_POPUP_OPEN_FINISH = 51, //뽑기함 열기 완료
		GACHA_LOW_LEVEL = 52, // 유저레벨 낮을때 (15레벨 이하)
		UNIT_HIDE_INFO = 53, // 히드라 특수능력 설명
		UNIT_SPECIAL_INFO = 54, // UC 특수능력 설명
		ITEM_NOT_EQUIP_LOW_LEVEL = 56,
		NEW_HERO_CHAR = 57,
		NETWORK_ERROR = 58, // 네트워크 오류
		GAME_EXIT = 59, // 앱 종료
		ITEM_UNCHECK = 60, // 체크표시 해제
		UNIT_UNCHECK = 61, // 체크표시 해제
		BATTLE_UNIT_NO_SETTING = 62, // 전투유닛에 선택된 유닛이 없습니다.
		/// <summary>
		/// From here on the values are implicit: ITEM_EQUIP is 63 and BATTLE_ARENA is 73. Because
		/// HONOR_SHOP is pinned to 76, values 74 and 75 are unused. Adding a member in this run
		/// shifts every later value up to HONOR_SHOP.
		/// </summary>
		ITEM_EQUIP, // 아이템 장착 후, 메시지박스
		ITEM_UNEQUIP, // 아이템 장착 해제 후, 메시지박스
		INVEN_UNIT_EQUIP,
		INVEN_UNIT_UNEQUIP,
		MAKE_BUILD,
		MAKE_CORP,
		HERO_DELETE, // 히어로 퇴출
		NO_HAVE_MAKE_UNIT, // 해당 히어로 아이템을 보유하지 않음
		STORY_INIT, // 스토리 초기화
		HUB_LOGIN_SUCCESS, // 허브 로그인 성공
		BATTLE_ARENA, //아레나 배틀 알림
		/// <summary>
		/// Members after this one count on from 76, so ALLIANCE_EQUIP is 77. Inserting anywhere
		/// below shifts the value of every member that follows.
		/// </summary>
		HONOR_SHOP = 76,
		ALLIANCE_EQUIP,
		ALLIANCE_UNEQUIP,
		ARENA_ALLIANCE_EQUIP,
		ARENA_ALLIANCE_UNEQUIP,
		ARENA_ADVENTURE_EQUIP,
		ARENA_ADVENTURE_UNEQUIP,
		FRIEND_POINT_SHORTAGE,
		FRIEND_INFO,
		FRIEND_ALLIANCE_ADD,
		FRIEND_ALLIANCE_DELETE,
		POST_GET_FRIEND_ACCEPT,
		PRESENT_GET,
		PVP_LOW_LEVEL, // PVP 낮을때 (15레벨 이하)
		BATTLE_NO_EQUIP_HERO, // 아레나 배틀시 대표캐릭터 미설정
		BATTLE_NO_EQUIP_ALLIANCE, // 아레나 배틀시 동맹 미설정
		UPGRADE_CENTER_SLOT_OPEN, // 히어로 강화 슬롯 해제
		SKILL_UP_OPEN_LOW_LEVEL, // 스킬업그레이드 레벨 풀리지 않음
		SKILL_POINT_RESET, // 스킬 포인트 리셋 
		SKILL_POINT_RESET_NO_SKILL, // 스킬포인트 리셋, 선택된 스킬 없습니다.
		SKILL_UPGRADE_NO_HAVE_ITEM, // 스킬 업그레이드에 필요한 아이템 보유하지 않음
		SKILL_SELECT_SAVE, // 선택된 스킬 저장
		SKILL_SELECT_SAVE_NO_SELECT, // 스킬 탭이 선택 되지 않음
		SKILL_BOUNT_UPGRADE_LOW_GEM, // 업그레이드 보너스 구입, 잼 부족
		SKILL_BOUNT_UPGRADE_LOW_ITEM, // 업그레이드 보너스 구입, 아이템 부족
		SKILL_SELECT_NO_SAVE_OUT, // 스킬 선택 후 저장하지 않고 나갈 때
		SKILL_POINT_SHORTAGE, // 스킬 포인트 부족
		SKILL_TAB_OPEN_LOW_LEVEL, // 특성 탭 오픈 레벨이 되지 않음
		UC_EVOLVE_ITEM_SHORTAGE, // UC진화 중, 뽑기권 부족
		QUEST_LEVEL_START,	// 레벨 스테이지
		QUEST_LEVEL_ING,	// 레벨 스테이지
		QUEST_LEVEL_FINISH,	// 레벨 스테이지
		FRIEND_NOT_FIND,
		FIREND_PRESENT_SEND_SUCCESS,
		EVENT_COMPLEXBOX, //복합상자.
		FRIEND_INVITE_REWARD, // 친구초대 리워드
		FRIEND_INVITE_SUCCESS, // 친구초대 성공
		FRIEND_INVITE_MAX, // 친구초대 3번 성공시
		EVENT_COMPLEXBOX_PURCHASE, //복합상자.
		GAME_EXIT_MOREGAMES,
		UC_EVOLVE_LEVEL_SHORTAGE,  // UC스명령관크래딧 칸 부족
		ITEM_SLOT_PLUS, // 아이템 슬롯 확장
		HERO_SLOT_PLUS,	// 캐릭터 슬롯 확장
		SLOT_PLUS_SUCCESS, // 슬롯 확장 성공
		UC_HIGH_LEVEL_WARNING_POPUP, // UC 고랭크 아이템 획득시 출력되는 워닝 팝업
		HERO_DISASSEMBLE, // 가지고 계신 아이템은 장착되어있는 상태이며, 분해게 이진행되면 장착이 해제됩니다. 계속 진행하시겠습니까?
		ITEM_LIMIT_SLOT, // 아이템 슬롯 가득 참
		UNIT_LIMIT_SLOT, // 캐릭터 슬롯 가득 참
		BATTLE_LIMIT_ITEM_SLOT, // 아이템 슬롯 가득 참
		BATTLE_LIMIT_UNIT_SLOT, // 캐릭터 슬롯 가득 참
		COMING_SOON, // 준비중입니다
		ITEM_PURCHASE_LIMIT_TIME, // 제한시간 팝업
		FRIEND_HAVE_FRIEND, // 이미 추가된 유저
		FIRST_FRIENDPOINT_INFO, //초기 2가지 초대장 보상 팝업
		GUESTLOGIN_SELECT, //로그인 선택 팝업
		GUESTLOGIN_SELECT_NOW_DATA, //로그인 선택 팝업 - 기존 계정 사용 선택
		GUESTLOGIN_SELECT_HUB_DATA, //로그인 선택 팝업 - 허브로 로그인 선택
		NO_MAKE_UNIT, // 더이상 생산 할 수 있는 캐릭터가 없습니다.
		UC_METERIAL_INFO,
		STORY_HERO_BATTLE_LOW_LEVEL,
		BATTLE_LOSE_POWER_UP,
		NO_MAKE_UC_BUILDING, // UC관련된 건물들이 아직 UC보유여부 때문에 막혀있을 때..
		FRIEND_FULL,
		RANK_PURCHASE_FAIL, //랭킹상점 구입 실패
		RANK_SHOP_CONNECT_FAIL, //랭킹샵 연결 실패
		RANK_SHOP_REFRESH, //랭킹샵 갱신
		RANK_SHOP_TIMER_INFO, //랭킹샵 갱신 설명
		NOT_OPEN_STAGE_NODE, //아직 오픈되지 않은 스테이지 노드입니다.
		SETTING_ARENA_HERO_INFO,
		SETTING_ARENA_SECOND_HERO_INFO,
		ITEM_SELL_CHECK, //아이템 판매시 경고.
		RESET_NOTICE_INFO, //초기화 안내
		ALL_GET_PRESENT_POST, //우편물 모두 받기
		RANKINGREWARD_TAREN,
		RANKINGREWARD_LORENSIA,
		RANKINGREWARDING,
		RANKINGREWARD_ALREADY,
	}
	
	public enum Button_Mode
	{
		ONE_BUTTON_OK = 0, //1개에 OK나옴
		TWO_BUTTON_OK_CANCEL = 1, //2개에 OK CANCEL 나옴
		ONE_BUTTON_QUEST_FINISH = 2,
		QUEST_DELETE_BUTTON = 3, //서브퀘스트 삭제할때.
	}
	
	public enum POPUPBACKSTYLE //팝업 뒷배경
	{
		/// <summary>
		/// NONE sits at -1, below the first real back style. MOVINGBUTTON and FREEBUTTON follow
		/// implicitly as 2 and 3.
		/// </summary>
		NONE = -1,
		ONEBUTTON = 0,
		TWOBUTTON = 1,
		MOVINGBUTTON,//easetype사용
		FREEBUTTON, // 2버튼에서 앱종료용으로 사용됨 2버튼 이벤트 처리 하되 기본 레이아웃은 1버튼으로
	}

	/// <summary>
	/// These values are compared with QuestDto.iQuestCategory through an int cast, so they must
	/// match the numbers stored there.
	/// </summary>
	public enum QUEST_MODE
	{
		MAIN_QUEST = 0,
		SUB_QUEST = 1,
		EVENT_QUEST = 2,
	}
	
	public enum MENU_TYPE
	{
		MENU_STORY_SOLDIER_SETTING = 5,
	}
	
	public enum POPUP_TYPE
	{
		POPUP_TYPE_STORY_SOLDIER_SETTING = 5,
	}
	
	public class Popup_Item_Info
	{
		public int m_Item_Static_Number;
		public long m_Item_ID;
		public int m_Item_Mastery; //숙련됬는지 아닌지 확인용
	}
	
	/// <summary>
	/// Clones the first-popup prefab under the popup layer and registers it as the current popup
	/// card. Labels are then filled by matching each child's name.
	/// </summary>
	public void Set_Popup_First(Popup_UI_Controller.Popup_Mode_Style Popup_Mode, FriendManager.BattleSocialPointDto SocialPoint)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject Popup_Layer = Ui_Link.instance.m_Popup_Frame;
		GameObject go = Ui_Link.instance.m_Popup_First_Frame;
		
		// The spawn position given here does not last. Assigning the parent keeps world values, so
		// the prefab's localPosition and localScale are applied again afterwards.
		GameObject Popup_Temp = Instantiate(go, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		Popup_Temp.transform.parent = Popup_Layer.transform;
		Popup_Temp.transform.localPosition = go.gameObject.transform.localPosition;
		Popup_Temp.transform.localScale = go.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(Popup_Temp);
		
		SetModeStyle(Popup_Mode);
		
		// Without the true argument, inactive children are skipped, so a label under an inactive
		// object stays as the prefab had it. The array also includes the root itself.
		Transform[] transform = Popup_Temp.GetComponentsInChildren<Transform>();

		foreach(Transform child in transform)
		{
			if (child.name == "_info1_2")
			{
				child.GetComponent<UILabel>().text = SocialPoint.iFriendBattleCount.ToString();
			}
			
			if (child.name == "_info2_2")
			{
				child.GetComponent<UILabel>().text = SocialPoint.iUsedCount.ToString() ;			
			}
			
			if (child.name == "_FP")
			{
				child.GetComponent<UILabel>().text = SocialPoint.iFriendshipPoint.ToString();				
			}	
			
			if (child.name == "_Trophy")
			{
				child.GetComponent<UILabel>().text = SocialPoint.iTrophy.ToString();				
			}				
						
			if (child.name == "_title")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_TITLE);
			}
			
			if (child.name == "_info1")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_FRIEND_BATTLE);
			}	
			
			if (child.name == "_info2")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_FRIEND_REQUEST);
			}

            if (child.name == "_info2")
            {
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_FRIEND_REQUEST);
            }	
			
			if (child.name == "_bt_1")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_BUTTON_CANCEL);
			}
			
			if (child.name == "_bt_1_2")
			{                
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_BUTTON_CANCEL);
			}
			
			if (child.name == "_bt_2")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_FRIENDCALL);
			}			

			if (child.name == "_bt_2_2")
			{                
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POPUP_FRIENDCALL);
			}

			if (child.name == "_notice")
			{
                // Integer division gives whole draws: 250 points at a cost of 100 show 2 draws.
                // Below the cost, only the point total is shown.
                if(UserManager.instance.UserInfoValue.iFriendshipPoint >= SettingManager.instance.m_iFriendshipGachaCost)
                {
                    int _iValue = UserManager.instance.UserInfoValue.iFriendshipPoint / SettingManager.instance.m_iFriendshipGachaCost;
                    child.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FIRST_POP_NOW_FRIEND_POINT, UserManager.instance.UserInfoValue.iFriendshipPoint) + 
                        "\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FIRST_POP_FRIEND_GACHA_COUNT, _iValue);
                    // The text is built directly rather than set by key, so the localized font is
                    // applied as a separate step on both branches.
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }
                else
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FIRST_POP_NOW_FRIEND_POINT, UserManager.instance.UserInfoValue.iFriendshipPoint);
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }
			}			
		}
		
		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
	}

	/// <summary>
	/// Each button exists in two variants, _bt1 and _bt1_2, and both get the same text so whichever
	/// one is visible is labelled.
	/// </summary>
	public void Set_Popup_GuestLogin_Select(Popup_UI_Controller.Popup_Mode_Style Popup_Mode)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject Popup_Layer = Ui_Link.instance.m_Popup_Frame;
		GameObject go = Ui_Link.instance.m_Popup_GuestLogin_Select_Frame;
		
		GameObject Popup_Temp = Instantiate(go, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		Popup_Temp.transform.parent = Popup_Layer.transform;
		Popup_Temp.transform.localPosition = go.gameObject.transform.localPosition;
		Popup_Temp.transform.localScale = go.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(Popup_Temp);
		
		SetModeStyle(Popup_Mode);
		
		Transform[] transform = Popup_Temp.GetComponentsInChildren<Transform>();
		
		foreach(Transform child in transform)
		{
			if (child.name == "_title")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_USE_USERDATA);
			}
			
			if (child.name == "_bt1_2" || child.name == "_bt1")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE);
			}
			
			if (child.name == "_bt2_2" || child.name == "_bt2")
			{                
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE);
			}
		}
		
		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
	}

	public void Set_Popup_UpgradeMeterial_Info(Popup_UI_Controller.Popup_Mode_Style Popup_Mode)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject Popup_Layer = Ui_Link.instance.m_Popup_Frame;
		GameObject go = Ui_Link.instance.m_Popup_GuestLogin_Select_Frame;
		
		GameObject Popup_Temp = Instantiate(go, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		Popup_Temp.transform.parent = Popup_Layer.transform;
		Popup_Temp.transform.localPosition = go.gameObject.transform.localPosition;
		Popup_Temp.transform.localScale = go.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(Popup_Temp);
		
		SetModeStyle(Popup_Mode);
		
		Transform[] transform = Popup_Temp.GetComponentsInChildren<Transform>();
		
		foreach(Transform child in transform)
		{
			if (child.name == "_title")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_USE_USERDATA);
			}
			
			if (child.name == "_bt1_2" || child.name == "_bt1")
			{
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE);
			}
			
			if (child.name == "_bt2_2" || child.name == "_bt2")
			{                
                LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE);
			}
		}
	}
	
	public void Set_Power_Up_Frame()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		GameObject Popup_Layer = Ui_Link.instance.m_Popup_Frame;
		GameObject go = Ui_Link.instance.m_Popup_Power_Up_Frame;
		
		GameObject Popup_Temp = Instantiate(go, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		Popup_Temp.transform.parent = Popup_Layer.transform;
		Popup_Temp.transform.localPosition = go.gameObject.transform.localPosition;
		Popup_Temp.transform.localScale = go.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(Popup_Temp);		
		
		SetModeStyle(Popup_Mode_Style.BATTLE_LOSE_POWER_UP);
		// The true argument includes inactive children. It is needed here because _locked may
		// start hidden and must still be found to be switched on.
		Transform[] transform = Popup_Temp.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform child in transform)
		{
			if (child.name == "_locked")
			{
                // The lock overlay shows only when the user cannot set skills.
                if(UserManager.instance.UserInfoValue.isAbleToSetSkill)
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    child.gameObject.SetActive(true);
                }

			}			
		}
		
		// The state becomes VIEW_POWER_UP only after the card is built and registered.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POWER_UP);	
		SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
	}

	public bool GetHubWebClickFlag() { return m_bHubWebClick; }
	public void SetHubWebClickFlag(bool bFlag) { m_bHubWebClick = bFlag; }
}
