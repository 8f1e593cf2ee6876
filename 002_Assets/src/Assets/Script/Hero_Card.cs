/*
 * Fills one hero card for one of several screens, showing only the buttons and info panels that
 * screen uses. Each public Set...Info call first records the mode. Script_Setting then leaves at
 * most one script object and one info object active, and Hero_Card_Setting draws the name, level,
 * stars, species icon, frame line and face from the unit table. SetHeroEquipSetting then shows the
 * equipped mark and, depending on mode, the disassemble button or the arena-friend flag.
 * m_Card_Frame is handed to the info controllers during setup, so SetCardFrame must come before a
 * Set...Info call for them to receive it.
 */
using UnityEngine;

public class Hero_Card : MonoBehaviour
{
	public GameObject m_Hero_Card_Frame;
	public GameObject m_Hero_Slot_Plus;
	public GameObject m_Hero_Name;
	public GameObject m_Hero_Img;
	public GameObject m_Hero_Level;
	public GameObject m_Hero_Grade;
	public GameObject m_Hero_Grade_Blank;
	public GameObject m_Hero_Attribute;
	public GameObject m_Hero_Line;
	public GameObject m_Hero_Equip;

	public GameObject m_Hero_User;
	public GameObject m_Hero_User_Img;
	public GameObject m_Hero_User_Name;

	public GameObject m_Hero_Sell_Button;

	/// <summary>
	/// There is one button-script object per mode. Script_Setting keeps only the one for the
	/// current mode active.
	/// </summary>
	public GameObject m_Script_Inven_Hero;
	public GameObject m_Script_Setting_Hero;
	public GameObject m_Script_Setting_Arena_Hero;
	public GameObject m_Script_Setting_Second_Arena_Hero;
	public GameObject m_Script_Setting_Friend;
	public GameObject m_Script_Setting_Arena_Friend;

	/// <summary>
	/// The two arena hero modes share m_Info_Setting_Arena_Hero, and both friend modes share
	/// m_Info_Setting_Friend.
	/// </summary>
	public GameObject m_Info_Inven_Hero;
	public GameObject m_Info_Setting_Hero;
	public GameObject m_Info_Setting_Arena_Hero;
	public GameObject m_Info_Setting_Friend;

	/// <summary>
	/// Holds the last unit shown, including the placeholder unit of an add-slot card.
	/// </summary>
	public ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();

	/// <summary>
	/// Unit table row for m_UnitInfo, looked up in Hero_Card_Setting.
	/// </summary>
	private UnitTable m_findUnitInfo;
	private GameObject m_Card_Frame;
	private int m_iSlotNumber;
	/// <summary>
	/// True while the card shows the add-slot placeholder. SetHeroEquipSetting does nothing while
	/// it is set, and Hero_Card_Setting clears it.
	/// </summary>
	private bool m_bSlotPlus = false;

	enum HERO_MODE
	{
		INVEN_HERO = 0,
		SETTING_HERO = 1,
		SETTING_ARENA_HERO = 2,
		SETTING_SECOND_ARENA_HERO = 3,
		SETTING_FRIEND = 4,
		SETTING_ARENA_FRIEND = 5,
		BATTLE_HERO = 6,
	}

	/// <summary>
	/// Set first in every Set...Info call, because Script_Setting and SetHeroEquipSetting branch on
	/// it.
	/// </summary>
	private HERO_MODE m_Hero_Mode;

	// 영웅 인벤토리 카드
	public void SetInvenHeroInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag )
	{
		// The mode has to be set before Script_Setting, which shows the disassemble button only in
		// inventory mode.
		m_Hero_Mode = HERO_MODE.INVEN_HERO;

		Script_Setting(m_Script_Inven_Hero, m_Info_Inven_Hero);

		m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);

		// 슬롯 추가 카드
		if(UnitInfo.iUnitMastery == SettingManager.instance.m_iAddSlotNumber)
		{
			// A unit whose iUnitMastery equals m_iAddSlotNumber is an add-slot card, not a real
			// hero. The plus graphic replaces the card face, every button and panel is hidden, and
			// the normal card setup below is skipped.
			m_UnitInfo = UnitInfo;
			m_bSlotPlus = true;

			m_Hero_Slot_Plus.gameObject.SetActive(true);
			m_Hero_Card_Frame.gameObject.SetActive(false);
			m_Hero_User.gameObject.SetActive(false);
			m_Hero_Equip.gameObject.SetActive(false);
			m_Hero_Sell_Button.gameObject.SetActive(false);
			m_Script_Inven_Hero.gameObject.SetActive(false);
			m_Info_Inven_Hero.gameObject.SetActive(false);
			return;
		}

		// For a normal card, the face is drawn and the owner row hidden, then the unit is handed
		// to the info panel and the disassemble button.
		Hero_Card_Setting(UnitInfo);
		User_Info_Setting(false, string.Empty, 0, 0);

		m_Info_Inven_Hero.GetComponent<Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Inven_Hero.GetComponent<Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);

		m_Hero_Sell_Button.GetComponent<Hero_Disassemble_Button>().Set_Unit_Disassemble_Info(UnitInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 부대 설정 - 영웅
	public void SetSettingHeroInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag )
	{
		m_Hero_Mode = HERO_MODE.SETTING_HERO;

		Script_Setting(m_Script_Setting_Hero, m_Info_Setting_Hero);
		Hero_Card_Setting(UnitInfo);
		User_Info_Setting(false, string.Empty, 0, 0);

		m_Script_Setting_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		m_Script_Setting_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);

		m_Info_Setting_Hero.GetComponent<Setting_Hero_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Hero.GetComponent<Setting_Hero_Info_Controller>().Setting_UnitInfo(UnitInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 아레나 부대 설정 - 영웅
	public void SetSettingArenaHeroInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag )
	{
		m_Hero_Mode = HERO_MODE.SETTING_ARENA_HERO;

		Script_Setting(m_Script_Setting_Arena_Hero, m_Info_Setting_Arena_Hero);
		Hero_Card_Setting(UnitInfo);
		User_Info_Setting(false, string.Empty, 0, 0);

		m_Script_Setting_Arena_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		m_Script_Setting_Arena_Hero.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(EquipFlag);

		m_Info_Setting_Arena_Hero.GetComponent<Setting_Arena_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Arena_Hero.GetComponent<Setting_Arena_Info_Controller>().Setting_UnitInfo(UnitInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 아레나 부대 설정 - 두번째 영웅들 (선택되지 않은 카드를 누르면 장착)
	public void SetSettingArenaSecondHeroInfo( ArmyManager.UnitDto UnitInfo, bool EquipFlag )
	{
		m_Hero_Mode = HERO_MODE.SETTING_SECOND_ARENA_HERO;

		Script_Setting(m_Script_Setting_Second_Arena_Hero, m_Info_Setting_Arena_Hero);
		Hero_Card_Setting(UnitInfo);
		User_Info_Setting(false, string.Empty, 0, 0);

		m_Script_Setting_Second_Arena_Hero.GetComponent<Second_Hero_Equip_Controller>().Setting_UnitInfo(UnitInfo);
		// This controller receives the opposite of EquipFlag, while the other modes pass it as
		// given.
		m_Script_Setting_Second_Arena_Hero.GetComponent<Second_Hero_Equip_Controller>().Setting_Equip_Flag(!EquipFlag);

		m_Info_Setting_Arena_Hero.GetComponent<Setting_Arena_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Arena_Hero.GetComponent<Setting_Arena_Info_Controller>().Setting_UnitInfo(UnitInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 부대 설정 - 우방 / 모험가 영웅
	public void SetSettingFriendInfo( FriendManager.TotalFriendHeroInfo FriendHeroInfo, bool EquipFlag )
	{
		m_Hero_Mode = HERO_MODE.SETTING_FRIEND;

		Script_Setting(m_Script_Setting_Friend, m_Info_Setting_Friend);
		Friend_Hero_Setting(FriendHeroInfo);

		m_Script_Setting_Friend.GetComponent<Friend_Equip_Controller>().SetTotalUnitInfo(FriendHeroInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 아레나 부대 설정 - 우방 / 모험가 영웅 (선택되지 않은 카드를 누르면 장착)
	public void SetSettingArenaFriendInfo( FriendManager.TotalFriendHeroInfo FriendHeroInfo, bool EquipFlag )
	{
		m_Hero_Mode = HERO_MODE.SETTING_ARENA_FRIEND;

		Script_Setting(m_Script_Setting_Arena_Friend, m_Info_Setting_Friend);
		Friend_Hero_Setting(FriendHeroInfo);

		m_Script_Setting_Arena_Friend.GetComponent<Friend_Arena_Equip_Controller>().SetTotalUnitInfo(FriendHeroInfo);

		SetHeroEquipSetting(EquipFlag);
	}

	// 전투 결과 / 친구 정보 팝업의 영웅 카드 (보기 전용)
	// bHideUser : true 이면 영웅 주인의 정보는 표시하지 않는다.
	public void SetBattleHeroInfo( ArmyManager.UnitDto UnitInfo, bool bHideUser, string szNickname, long hub_uid, int iInflowType )
	{
		m_Hero_Mode = HERO_MODE.BATTLE_HERO;

		// Null matches none of the script or info objects, so all of them are hidden. The sell
		// button also hides, because the mode is not inventory.
		Script_Setting(null, null);
		Hero_Card_Setting(UnitInfo);
		User_Info_Setting(!bHideUser, szNickname, hub_uid, iInflowType);

		// Battle cards never show the equipped mark.
		m_Hero_Equip.gameObject.SetActive(false);
	}

	public void SetHeroEquipSetting( bool flag )
	{
		// An add-slot card keeps every element hidden, whatever the flag.
		if(m_bSlotPlus)
		{
			return;
		}

		m_Hero_Equip.gameObject.SetActive(flag);

		if(m_Hero_Mode == HERO_MODE.INVEN_HERO)
		{
			// 장착중인 영웅은 분해 할 수 없다.
			m_Hero_Sell_Button.gameObject.SetActive(!flag);
		}
		else if(m_Hero_Mode == HERO_MODE.SETTING_ARENA_FRIEND)
		{
			// The arena-friend controller gets the inverse, so an equipped card passes false.
			m_Script_Setting_Arena_Friend.GetComponent<Friend_Arena_Equip_Controller>().Setting_Equip_Flag(!flag);
		}
	}

	public void SetCardFrame( GameObject obj )
	{
		m_Card_Frame = obj;
	}

	public void SetCardSlotNumber( int SlotNumber )
	{
		m_iSlotNumber = SlotNumber;
	}

	// 모드에 맞는 버튼만 켜준다.
	void Script_Setting( GameObject Script_Obj, GameObject Info_Obj )
	{
		// Each object is compared by reference with the one passed in, so at most one script
		// object and one info object stay active.
		m_Script_Inven_Hero.gameObject.SetActive(m_Script_Inven_Hero == Script_Obj);
		m_Script_Setting_Hero.gameObject.SetActive(m_Script_Setting_Hero == Script_Obj);
		m_Script_Setting_Arena_Hero.gameObject.SetActive(m_Script_Setting_Arena_Hero == Script_Obj);
		m_Script_Setting_Second_Arena_Hero.gameObject.SetActive(m_Script_Setting_Second_Arena_Hero == Script_Obj);
		m_Script_Setting_Friend.gameObject.SetActive(m_Script_Setting_Friend == Script_Obj);
		m_Script_Setting_Arena_Friend.gameObject.SetActive(m_Script_Setting_Arena_Friend == Script_Obj);

		m_Info_Inven_Hero.gameObject.SetActive(m_Info_Inven_Hero == Info_Obj);
		m_Info_Setting_Hero.gameObject.SetActive(m_Info_Setting_Hero == Info_Obj);
		m_Info_Setting_Arena_Hero.gameObject.SetActive(m_Info_Setting_Arena_Hero == Info_Obj);
		m_Info_Setting_Friend.gameObject.SetActive(m_Info_Setting_Friend == Info_Obj);

		// 분해 버튼은 인벤토리에서만.
		m_Hero_Sell_Button.gameObject.SetActive(m_Hero_Mode == HERO_MODE.INVEN_HERO);
	}

	void Friend_Hero_Setting( FriendManager.TotalFriendHeroInfo FriendHeroInfo )
	{
		ArmyManager.UnitDto UnitInfo;

		// Friend and adventurer entries carry the same fields under different members. Any type
		// other than FRIEND is read from m_AdventurerList.
		if(FriendHeroInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
		{
			UnitInfo = FriendHeroInfo.m_FriendList.unit;
			Hero_Card_Setting(UnitInfo);
			User_Info_Setting(true, FriendHeroInfo.m_FriendList.szNickname, FriendHeroInfo.m_FriendList.hub_uid, FriendHeroInfo.m_FriendList.iInflowType);
		}
		else
		{
			UnitInfo = FriendHeroInfo.m_AdventurerList.unit;
			Hero_Card_Setting(UnitInfo);
			User_Info_Setting(true, FriendHeroInfo.m_AdventurerList.szNickname, FriendHeroInfo.m_AdventurerList.hub_uid, FriendHeroInfo.m_AdventurerList.iInflowType);
		}

		// The info panel receives whatever m_Card_Frame held when this runs.
		m_Info_Setting_Friend.GetComponent<Setting_Friend_Info_Controller>().Set_Card_Frame(m_Card_Frame);
		m_Info_Setting_Friend.GetComponent<Setting_Friend_Info_Controller>().Setting_UnitInfo(UnitInfo);
	}

	// 영웅 주인 정보 (우방, 모험가)
	void User_Info_Setting( bool bView, string szNickname, long hub_uid, int iInflowType )
	{
		// When bView is false, only the row is hidden, and the image and name keep their old
		// contents.
		m_Hero_User.gameObject.SetActive(bView);

		if(bView)
		{
			ImageStreamManager.instance.SetFriendImage(m_Hero_User_Img, hub_uid, iInflowType);

			m_Hero_User_Name.GetComponent<UILabel>().text = szNickname;
			LocalizeManager.instance.SetLaocalizeFont(m_Hero_User_Name.gameObject);
		}
	}

	void Hero_Card_Setting( ArmyManager.UnitDto UnitInfo )
	{
		// Clears the add-slot state, so a reused card that was an add-slot card becomes a normal
		// card again.
		m_UnitInfo = UnitInfo;
		m_bSlotPlus = false;

		m_Hero_Slot_Plus.gameObject.SetActive(false);
		m_Hero_Card_Frame.gameObject.SetActive(true);

		// Every drawing step below reads this table row.
		m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

		//영웅 이름.
		m_Hero_Name.GetComponent<UILabel>().text = m_findUnitInfo.szName;
		LocalizeManager.instance.SetLaocalizeFont(m_Hero_Name.gameObject);

		//영웅 레벨.
		m_Hero_Level.GetComponent<UILabel>().text = UnitInfo.iUnitMastery.ToString() + "&";

		//등급.
		Transform[] Grade_Array = m_Hero_Grade.GetComponentsInChildren<Transform>(true);
		// The true argument includes inactive children, which is needed so that hidden stars can
		// be found and shown again. Stars grade_star_1 to grade_star_10 are shown up to
		// iHeroGrade, so grade 3 shows stars 1 to 3 and hides 4 to 10.
		foreach(Transform tr_Grade in Grade_Array)
		{
			for(int j = 0; j < 10; j++)
			{
				if(tr_Grade.name == "grade_star_" + (j + 1).ToString())
				{
					tr_Grade.gameObject.SetActive(m_findUnitInfo.iHeroGrade >= j + 1);
				}
			}
		}

		// The blank star set is handled the same way, but counts up to iHeroGradeMax.
		Transform[] Grade_Blank_Array = m_Hero_Grade_Blank.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr_Grade in Grade_Blank_Array)
		{
			for(int j = 0; j < 10; j++)
			{
				if(tr_Grade.name == "grade_star_" + (j + 1).ToString())
				{
					tr_Grade.gameObject.SetActive(m_findUnitInfo.iHeroGradeMax >= j + 1);
				}
			}
		}

		//속성.
		Transform[] Att_Array = m_Hero_Attribute.GetComponentsInChildren<Transform>(true);
		// Species 1 to 5 map to icon_attribute0 to icon_attribute4, so a value outside 1 to 5
		// hides all five icons.
		foreach(Transform tr_Att in Att_Array)
		{
			for(int j = 0; j < 5; j++)
			{
				if(tr_Att.name == "icon_attribute" + j.ToString())
				{
					tr_Att.gameObject.SetActive(m_findUnitInfo.iSpeciesType == j + 1);
				}
			}
		}

		//테두리.
		int iFrameColor = m_findUnitInfo.iFrameColor;
		// A frame colour outside 1 to 5 falls back to 1, so line_1 is shown. line_0 is searched
		// but always hidden, because the colour can no longer be 0.
		if(iFrameColor < 1 || iFrameColor > 5)
		{
			iFrameColor = 1;
		}

		Transform[] Line_Array = m_Hero_Line.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr_Line in Line_Array)
		{
			for(int j = 0; j < 6; j++)
			{
				if(tr_Line.name == "line_" + j.ToString())
				{
					tr_Line.gameObject.SetActive(iFrameColor == j);
				}
			}
		}

		//영웅 얼굴.
		ArmyManager.instance.HeroFace_Setting(m_findUnitInfo, m_Hero_Img, false);
	}
}
