/*
 * Runs the hero upgrade-center screen on NGUI widgets: it resets the panel, shows the chosen hero,
 * lays out up to eight material slots and plays the result animation.
 * Set_Open_Upgrade_Center_Frame and Set_Select_Tab put the panel into its upgrade or evolve
 * layout. Set_Select_Hero and Set_Select_Upgrade fill the center card from the hero held by
 * UnitUpgradeManager, and Refresh_Matalrial rebuilds the slots and the exp and cost readouts from
 * that manager's material list. EffectSetting records the hero before and after, spawns effect
 * prefabs and starts an UpGrade_Effect coroutine; Set_Effect_Finish(true) then lets Update step
 * the exp bar one level at a time. Spawned slot and effect objects are kept in two lists so
 * Destroy_Card and Destroy_Effect can remove them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds no hero or material data of its own: every refresh reads the selected hero and material
/// list back from UnitUpgradeManager, and the tables from TableManager, so the managers must be
/// updated before these methods are called.
/// </summary>
public class UpGrade_Frame : MonoBehaviour {

	public GameObject m_Upgrade_Title_Name;		// 합성/강화 타이틀 명
	public GameObject m_Upgrade_Level;
	/// <summary>
	/// Front exp slider, showing the hero's current exp as a fraction of the exp needed for the
	/// next level; Update also animates it during the result.
	/// </summary>
	public GameObject m_Upgrade_Exp_Bar		;
	/// <summary>
	/// Back exp slider, showing the forecast fraction once the chosen materials are added, clamped
	/// to 1; it is zeroed on cancel and when the effect finishes.
	/// </summary>
	public GameObject m_Upgrade_Exp_Bar_Back	;
	public GameObject m_Upgrade_Hero_Info_Text	;

	public GameObject m_Upgrade_Hero_State_Coin_Title	;
	public GameObject m_Upgrade_Hero_State_Coin_Value	;
	public GameObject m_Upgrade_Hero_State_Title		;
	/// <summary>
	/// Two-line label, with exp gained from materials in yellow on top and exp still needed to
	/// reach max level below, matching the two-line title built in Set_Open_Upgrade_Center_Frame.
	/// </summary>
	public GameObject m_Upgrade_Hero_State_Value		;

	public GameObject m_Upgrade_Material_Type_Text		;
	public GameObject m_Upgrade_Tip_Text                ;

	/// <summary>
	/// Parent of the eight material slots; its children are found by name, as slot_0N,
	/// _icon_lock_0N, _text_info_0N, _text_count_0N, _Select_Mark_0N, case_0N and info_0N, where N
	/// runs from 1 to 8.
	/// </summary>
	public GameObject m_Upgrade_Item_Slot	;

	public GameObject m_Upgrade_Slot_01	;
	public GameObject m_Upgrade_Slot_02	;
	public GameObject m_Upgrade_Slot_03	;
	public GameObject m_Upgrade_Slot_04	;
	public GameObject m_Upgrade_Slot_05	;
	public GameObject m_Upgrade_Slot_06	;
	public GameObject m_Upgrade_Slot_07	;
	public GameObject m_Upgrade_Slot_08	;

	public GameObject m_Upgrade_Slot_01_Empty	;
	public GameObject m_Upgrade_Slot_02_Empty	;
	public GameObject m_Upgrade_Slot_03_Empty	;
	public GameObject m_Upgrade_Slot_04_Empty	;
	public GameObject m_Upgrade_Slot_05_Empty	;
	public GameObject m_Upgrade_Slot_06_Empty	;
	public GameObject m_Upgrade_Slot_07_Empty	;
	public GameObject m_Upgrade_Slot_08_Empty	;

	public GameObject m_Upgrade_Slot_01_Image	;
	public GameObject m_Upgrade_Slot_02_Image	;
	public GameObject m_Upgrade_Slot_03_Image	;
	public GameObject m_Upgrade_Slot_04_Image	;
	public GameObject m_Upgrade_Slot_05_Image	;
	public GameObject m_Upgrade_Slot_06_Image	;
	public GameObject m_Upgrade_Slot_07_Image	;
	public GameObject m_Upgrade_Slot_08_Image	;

	public GameObject m_Upgrade_Slot_05_Lock	;
	public GameObject m_Upgrade_Slot_06_Lock	;
	public GameObject m_Upgrade_Slot_07_Lock	;
	public GameObject m_Upgrade_Slot_08_Lock	;

	public GameObject m_Upgrade_Center_Slot	;
	public GameObject m_Upgrade_Center_Text	;
	public GameObject m_Upgrade_Center_Case	;
	/// <summary>
	/// Five card-border objects; Set_Select_Hero hides them all and then shows the one whose number
	/// matches the unit table's iFrameColor.
	/// </summary>
	public GameObject m_Upgrade_Center_line_01	;
	public GameObject m_Upgrade_Center_line_02	;
	public GameObject m_Upgrade_Center_line_03	;
	public GameObject m_Upgrade_Center_line_04	;
	public GameObject m_Upgrade_Center_line_05	;
	public GameObject m_Upgrade_Center_Image	;

	/// <summary>
	/// Parent of the icon_attribute0 to icon_attribute4 children; one of them is shown per the
	/// unit's iSpeciesType.
	/// </summary>
	public GameObject m_Upgrade_Center_Attribute	;
	public GameObject m_Upgrade_Center_Name		;
	/// <summary>
	/// Filled grade stars, children grade_star_1 to grade_star_10, shown up to the unit's
	/// iHeroGrade.
	/// </summary>
	public GameObject m_Upgrade_Center_Grade_Star			;
	/// <summary>
	/// Blank grade stars, shown up to iHeroGradeMax, so they outline the highest grade the unit can
	/// reach.
	/// </summary>
	public GameObject m_Upgrade_Center_Grade_Star_Blank	;
	public GameObject m_Upgrade_Center_Level				;
	public GameObject m_Upgrade_Center_Level_Max			;
	public GameObject m_Upgrade_Center_Equip	;
	public GameObject m_Upgrade_Center_Attack	;
	public GameObject m_Upgrade_Center_HP		;
	public GameObject m_Upgrade_Center_Select_Mark		;

	/// <summary>
	/// Panel over the center card that carries the material-missing or level-too-low message in
	/// evolve mode.
	/// </summary>
	public GameObject m_Upgrade_Center_No_Material		;
	public GameObject m_Upgrade_Center_No_Material_Text	;
	public GameObject m_Upgrade_Center_Possible			;


	public GameObject m_Upgrade_Main_Back_Button	;
	public GameObject m_Upgrade_Main_Commit_Button	;

	/// <summary>
	/// The code keeps exactly one of these two active: On when the action can be started, Off
	/// otherwise.
	/// </summary>
	public GameObject m_Upgrade_Button_On	;
	public GameObject m_Upgrade_Button_Off	;

	/// <summary>
	/// Four instruction objects; each method here that touches them leaves at most one active.
	/// </summary>
	public GameObject m_Upgrade_Script_Evolve	;
	public GameObject m_Upgrade_Script_OK		;
	public GameObject m_Upgrade_Script_Select	;
	public GameObject m_Upgrade_Script_Upgrade	;

	/// <summary>
	/// The same localized text key is written to all three button labels, so the caption matches
	/// whichever button state is visible.
	/// </summary>
	public GameObject m_Upgrade_Button_Text_On		;
	public GameObject m_Upgrade_Button_Text_Off_01	;
	public GameObject m_Upgrade_Button_Text_Off_02	;

	public GameObject m_Upgrade_Button_Main_Back_Text;

	/// <summary>
	/// Each tab has an On and an Off child; the active tab shows On and the other shows Off.
	/// </summary>
	public GameObject m_Upgrade_Tab_01				;
	public GameObject m_Upgrade_Tab_01_On			;
	public GameObject m_Upgrade_Tab_01_Off			;

	public GameObject m_Upgrade_Tab_02				;
	public GameObject m_Upgrade_Tab_02_On			;
	public GameObject m_Upgrade_Tab_02_Off			;

	/// <summary>
	/// Badge with the evolve success count from ArmyManager, hidden when the count is zero.
	/// </summary>
	public GameObject m_Upgrade_Tab_02_Count_Frame	;
	public GameObject m_Upgrade_Tab_02_Count_Text	;


	public GameObject m_Upgrade_Have_Coin		;
	/// <summary>
	/// Frame 01 is shown on both tabs; frame 02 is shown only on the evolve tab.
	/// </summary>
	public GameObject m_Upgrade_Back_Frame_01	;
	public GameObject m_Upgrade_Back_Frame_02	;
	public GameObject m_Upgrade_Coin_Frame		;
	public GameObject m_Upgrade_Material_Frame	;

	// 제료화면 생성 Array...
	ArrayList m_Upgarde_Array = new ArrayList();
	/// <summary>
	/// Effect prefabs spawned by EffectSetting, removed by Destroy_Effect; the list above it holds
	/// slot case, item image and card objects that Destroy_Card removes.
	/// </summary>
	ArrayList m_Effect_Array = new ArrayList();

	/// <summary>
	/// True while Update animates the exp bar; set by Set_Effect_Finish and cleared by Update once
	/// all gained levels have been shown.
	/// </summary>
	bool m_bProgressBar = false;
	/// <summary>
	/// Set true by EffectSetting and false by Update's finish step, so GetEffectPlaying reports
	/// whether a result is still playing.
	/// </summary>
	bool m_bEffect_Start	= false;
	/// <summary>
	/// Time into the current level step; a step ends after 0.5 seconds.
	/// </summary>
	float m_ProgressBar_Time = 0f;
	/// <summary>
	/// Separate timer for the looping exp sound, reset about every 0.2 seconds without touching the
	/// level-step timer.
	/// </summary>
	float m_ProgressBar_SoundTime = 0f;

	/// <summary>
	/// Before and after level and exp of the upgraded hero; only EffectSetting writes it, and
	/// Update reads it.
	/// </summary>
	UnitUpgradeManager.ProgressInfo m_ProgressBarInfo = new UnitUpgradeManager.ProgressInfo();
	/// <summary>
	/// Number of level steps Update has already shown; the label shows Hero_Before_Level plus this
	/// count.
	/// </summary>
	int m_ProgressBar_Diff_Count = 0;

	/// <summary>
	/// Hero record after the upgrade, found by unit id in EffectSetting and passed to the
	/// UpGrade_Effect coroutine.
	/// </summary>
	ArmyManager.UnitDto m_Upgrade_Finish_Hero_Info	= new ArmyManager.UnitDto ();


	void Update () {

		// Runs only after Set_Effect_Finish(true), and relies on EffectSetting having filled
		// m_ProgressBarInfo first.
		if ( m_bProgressBar == true ) {
			m_ProgressBar_Time += Time.deltaTime;
			m_ProgressBar_SoundTime += Time.deltaTime;

			// Levels gained by the upgrade. For a hero going from level 3 to 5 this is 2: the bar
			// fills twice, the labels read 4 and then 5, and on the next frame the finish branch
			// runs, about one second in all.
			int iDiff_Count = m_ProgressBarInfo.Hero_Upgrade_Level - m_ProgressBarInfo.Hero_Before_Level;
			// Fraction of the new level already earned, applied to the bar only at the finish so
			// the bar stops at the real exp.
			float fExpPrecentage = (float)(m_ProgressBarInfo.Hero_Upgrade_Exp) / (float)(m_ProgressBarInfo.Hero_Upgrade_Finish_Exp);

			// While fewer level steps have been shown than were gained, keep filling; with no
			// levels gained the first frame goes straight to the finish branch.
			if ( iDiff_Count > m_ProgressBar_Diff_Count ) {
				// Time doubled fills the bar from 0 to 1 in 0.5 seconds, so at 0.25 seconds it
				// reads 0.5.
				m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = m_ProgressBar_Time * 2;

				// 연출되는 사운드 Manager...
				if ( m_ProgressBar_SoundTime > 0.2f ) {
					// Restarts the looping exp sound on the main channel about every 0.2 seconds
					// while the bar fills.
					m_ProgressBar_SoundTime = 0f;
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_GETHEROXPLOOP,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);				
				}


				// At the end of each 0.5-second step, play the step sound, reset the step timer,
				// count one more level, and write the new level to all three level labels.
				if ( m_ProgressBar_Time > 0.5f ) {
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_GETHEROXP,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);				
					m_ProgressBar_Time = 0f;
					m_ProgressBar_Diff_Count++;
					m_Upgrade_Level.GetComponent<UILabel>().text = (m_ProgressBarInfo.Hero_Before_Level + m_ProgressBar_Diff_Count).ToString();
					m_Upgrade_Center_Level.GetComponent<UILabel>().text = (m_ProgressBarInfo.Hero_Before_Level + m_ProgressBar_Diff_Count).ToString();
					m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv " + (m_ProgressBarInfo.Hero_Before_Level + m_ProgressBar_Diff_Count).ToString();
				}
			} else {
				// Finish: stop the loop on the main channel and play a delayed level-up sound on
				// the support channel, the card sound when no level was gained and the enchant
				// sound when at least one was.
				Sound_Effect_Manager_fix.instance.StopSoundEffect(Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				if ( iDiff_Count == 0 ) {
					Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fHeroLevelUPdelay,Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_CARDLEVELUP, 
					                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);	
				} else {
					Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fHeroLevelUPdelay,Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANT_LEVELUP, 
					                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);
				}
				// Clearing the flag and the counters readies the next run; the bar then jumps to
				// the final fraction and the effect-playing flag is dropped.
				m_bProgressBar = false;
				m_ProgressBar_Diff_Count = 0;
				m_ProgressBar_Time = 0;
				m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = fExpPrecentage;

				SetEffectPlaying(false);
			}
				

		}
	}

	/// <summary>
	/// Resets the panel to its opening state: upgrade tab active, no hero chosen, zeroed cost and
	/// exp labels, an empty center card and the action button off. Player level, coins and the
	/// number of unlocked material slots are read once at the top.
	/// </summary>
	public void Set_Open_Upgrade_Center_Frame () {

		int iLevel = Game_Ui_Controller.instance.GetLevel();
		int iCoin = Game_Ui_Controller.instance.GetCoin();
		int iMatelrail_Slot = UserManager.instance.UserInfoValue.iMaterialSlotNumber;

		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Title_Name.gameObject,String_Define.T_String.TB_UPGRADECENTER_HERO_UPGRADE);
		m_Upgrade_Have_Coin.GetComponent<UILabel>().text = iCoin.ToString ();

		m_Upgrade_Level.GetComponent<UILabel>().text = string.Empty;
		m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = "0";
		// Yellow first line is exp gained, the second line is exp remaining, both 0 with no hero;
		// NGUI reads the bracketed hex as a color and [-] ends it.
		m_Upgrade_Hero_State_Value.GetComponent<UILabel>().text = "[ffff00]0[-]\n0";
		m_Upgrade_Hero_State_Title.GetComponent<UILabel>().text = "[ffff00]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_UC_UPGRADE_GET_EXP) + "[-]\n" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_UC_UPGRADE_REMAIN_EXP);
		m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv";

		LocalizeManager.instance.SetLaocalizeFont(m_Upgrade_Hero_State_Title);

		// The center card stays hidden until Set_Select_Hero shows it.
		m_Upgrade_Center_Slot.gameObject.SetActive(false);

		m_Upgrade_Tab_01.gameObject.SetActive(true);
		m_Upgrade_Tab_01_On.gameObject.SetActive(true);
		m_Upgrade_Tab_01_Off.gameObject.SetActive(false);

		m_Upgrade_Tab_02.gameObject.SetActive(true);
		m_Upgrade_Tab_02_On.gameObject.SetActive(false);
		m_Upgrade_Tab_02_Off.gameObject.SetActive(true);

		m_Upgrade_Center_Select_Mark.gameObject.SetActive(true);

		m_Upgrade_Center_Equip.gameObject.SetActive(false);
		m_Upgrade_Center_Text.gameObject.SetActive(true);

		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Center_Text,String_Define.T_String.TB_SKILL_TAB_HEROES );
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Material_Type_Text,String_Define.T_String.TB_SKILL_TAB_HEROES );

		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Main_Back_Text,String_Define.T_String.TB_UC_MAIN_BACK );
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Hero_State_Coin_Title,String_Define.T_String.TB_UPGRADECENTER_COST);
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Tip_Text.gameObject,String_Define.T_String.TB_UC_UPGRADE_NOT_SELECT_UPGRADE_HERO);

		m_Upgrade_Script_Select.gameObject.SetActive(true);
		m_Upgrade_Script_Evolve.gameObject.SetActive(false);
		m_Upgrade_Script_OK.gameObject.SetActive(false);
		m_Upgrade_Script_Upgrade.gameObject.SetActive(false);

		// Passing true includes inactive children, so hidden lock icons and marks can be found and
		// switched on.
		Transform[] p_Attribute_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);

		foreach ( Transform trans in p_Attribute_Trans ) {

			// Each child name is tested against ten indices; names are built as a literal "0" plus
			// the number, so index 10 would be "_text_count_010".
			for ( int i = 0 ; i < 10 ; i++ ) {
				if ( trans.name == "grade_star_" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}

				if ( trans.name == "_text_count_0" +(i+1).ToString()) {
					trans.GetComponent<UILabel>().text = string.Empty;
				}

				if ( trans.name == "_Select_Mark_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}
			}

			// Slots below iMaterialSlotNumber are unlocked: lock icon hidden, spend text shown,
			// slot press flag set.
			for ( int i = 0 ; i < iMatelrail_Slot ; i++ ) {
				if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}

				if ( trans.name == "_text_info_0" +(i+1).ToString()) {
					trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
					LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
				}

				if ( trans.name == "slot_0" +(i+1).ToString()) {
					trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
				}
			}
			
			// Slots from iMaterialSlotNumber up to 8 are locked. Table row i, zero-based, gives
			// the level that opens slot i+1.
			for ( int i = iMatelrail_Slot ; i < 8 ; i++ ) {
				if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(true);
				}
				
				if ( trans.name == "_text_info_0" +(i+1).ToString()) {
					UpgradeCenterSlotTable p_SlotTable = TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
					// When the player level reaches the open level the slot reads as spendable;
					// otherwise it shows the open level in red. With 4 unlocked slots, player
					// level 20 and an open level of 25 for row 4, slot 5 shows "Lv25" in red.
					if ( iLevel >= p_SlotTable.iOpenSlotLv ) {
						trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					} else {
						trans.GetComponent<UILabel>().text = "[C00000]Lv" + p_SlotTable.iOpenSlotLv.ToString();
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					}
				}

				if ( trans.name == "slot_0" +(i+1).ToString()) {
					trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
				}
			}
		}

		Transform[] p_Tab01_Attribute_Trans = m_Upgrade_Tab_01.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Tab01_Attribute_Trans ) {
			if ( trans.name == "_text_tab1" ) {
				LocalizeManager.instance.SetLocalTextKey ( trans.gameObject,String_Define.T_String.TB_UC_UPGRADE_TEXT);
			}
		}

		Transform[] p_Tab02_Attribute_Trans = m_Upgrade_Tab_02.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Tab02_Attribute_Trans ) {
			if ( trans.name == "_text_tab2" ) {
				LocalizeManager.instance.SetLocalTextKey ( trans.gameObject,String_Define.T_String.TB_UC_EVOLVE_TEXT);
			}
		}

		// The evolve badge is shown only when the success count is nonzero, so a zero count never
		// shows a "0" badge.
		if ( ArmyManager.instance.GetEvolveSuccessCount() == 0 ) {
			m_Upgrade_Tab_02_Count_Frame.gameObject.SetActive(false);
			m_Upgrade_Tab_02_Count_Text.GetComponent<UILabel>().text = string.Empty;
		} else {
			m_Upgrade_Tab_02_Count_Frame.gameObject.SetActive(true);
			m_Upgrade_Tab_02_Count_Text.GetComponent<UILabel>().text = ArmyManager.instance.GetEvolveSuccessCount().ToString();
		}

		m_Upgrade_Center_Name.GetComponent<UILabel>().text = string.Empty;
		m_Upgrade_Center_Level.GetComponent<UILabel>().text = string.Empty;
		m_Upgrade_Center_Grade_Star.gameObject.SetActive(false);
		m_Upgrade_Center_Grade_Star_Blank.gameObject.SetActive(false);

		m_Upgrade_Center_Attribute.gameObject.SetActive(false);
		m_Upgrade_Center_Case.gameObject.SetActive(false);


		m_Upgrade_Button_On.gameObject.SetActive(false);
		m_Upgrade_Button_Off.gameObject.SetActive(true);

	}

	/// <summary>
	/// Fills the center card, exp bar and cost for the hero UnitUpgradeManager holds. In upgrade
	/// mode the button is always enabled; in evolve mode it depends on max level and on materials.
	/// </summary>
	public void Set_Select_Hero (UnitUpgradeManager.UPGRADE_TYPE UP_TYPE) {

		int iCoin = Game_Ui_Controller.instance.GetCoin ();
		ArmyManager.UnitDto p_SelectUnitDto = new ArmyManager.UnitDto();

		// 선택한 영웅 정보 ...
		p_SelectUnitDto = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
		// Static unit row, growth row and the exp row for the current mastery; the last supplies
		// iLVupEXP for the bar and the per-material iCost.
		UnitTable p_Unittable = TableManager.instance.GetUnitTableOnStaticId(p_SelectUnitDto.iStaticUnitId, null);
		HeroGrowthTable	p_HeroGrowthTable = TableManager.instance.GetHeroGrowthTableStaticID (p_SelectUnitDto.iStaticUnitId);
		HeroExpTable p_Unit_HeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_SelectUnitDto.iUnitMastery);

		// 영웅 정보 Setting
		m_Upgrade_Center_Image.gameObject.SetActive(true);
		if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
			ArmyManager.instance.SetUnitImage(m_Upgrade_Center_Image.transform,p_SelectUnitDto.iStaticUnitId,false);
			m_Upgrade_Button_On.gameObject.SetActive(true);
			m_Upgrade_Button_Off.gameObject.SetActive(false);
			m_Upgrade_Center_No_Material.gameObject.SetActive(false);

			// 획득 경험치 계산식...
			// 최고 레벨의 필요 경험치 - 보유 경험치...
			HeroExpTable maxHeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_Unittable.iMaxLv-1);
			int iGetExp = 0;
			// Mastery 1 has no earlier row to subtract, so only the held exp is taken off.
			if ( p_SelectUnitDto.iUnitMastery == 1) {
				iGetExp	= maxHeroEXP.iLVupEXPSum - p_SelectUnitDto.iUnitExp;
			} else {
				HeroExpTable beforeHeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_SelectUnitDto.iUnitMastery-1);
				iGetExp	= maxHeroEXP.iLVupEXPSum - beforeHeroEXP.iLVupEXPSum - p_SelectUnitDto.iUnitExp;
			}
			m_Upgrade_Hero_State_Value.GetComponent<UILabel>().text = "[ffff00]0[-]\n" + iGetExp.ToString ();
			m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv " + (p_SelectUnitDto.iUnitMastery).ToString();
		} else {
			// Called before the level check; a true return sends the code into the
			// material-missing path below.
			bool bNeedMaterial = UnitUpgradeManager.instance.Set_Select_Hero_Evolve_Item_Setting();
			// Evolving is offered only at exactly the table's max level.
			if ( p_Unittable.iMaxLv == p_SelectUnitDto.iUnitMastery ) {
				ArmyManager.instance.SetUnitImage(m_Upgrade_Center_Image.transform,p_SelectUnitDto.iStaticUnitId,false);

				// 승급시 재료영웅이 있는지 먼저 체크 한다..
				if ( bNeedMaterial == true ) {
					m_Upgrade_Button_On.gameObject.SetActive(false);
					m_Upgrade_Button_Off.gameObject.SetActive(true);

					// 문구 : 승급 재료 부족...
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On,String_Define.T_String.TB_UC_UPGRADE_MATERIAL_FAIL);
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01,String_Define.T_String.TB_UC_UPGRADE_MATERIAL_FAIL);
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02,String_Define.T_String.TB_UC_UPGRADE_MATERIAL_FAIL);

					m_Upgrade_Center_No_Material.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Center_No_Material_Text,String_Define.T_String.TB_UC_UPGRADE_MATERIAL_FAIL);
				} else {
					m_Upgrade_Button_On.gameObject.SetActive(true);
					m_Upgrade_Button_Off.gameObject.SetActive(false);

					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On,String_Define.T_String.TB_UC_EVOLVE_START);
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01,String_Define.T_String.TB_UC_EVOLVE_START);
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02,String_Define.T_String.TB_UC_EVOLVE_START);

					m_Upgrade_Center_No_Material.gameObject.SetActive(false);
				}
			} else {

				// 승급 불가능...
				ArmyManager.instance.SetUnitImage(m_Upgrade_Center_Image.transform,p_SelectUnitDto.iStaticUnitId,true);
				m_Upgrade_Button_On.gameObject.SetActive(false);
				m_Upgrade_Button_Off.gameObject.SetActive(true);

				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On,String_Define.T_String.TB_UC_UPGRADE_LEVEL_LOW);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01,String_Define.T_String.TB_UC_UPGRADE_LEVEL_LOW);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02,String_Define.T_String.TB_UC_UPGRADE_LEVEL_LOW);

				m_Upgrade_Center_No_Material.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Center_No_Material_Text,String_Define.T_String.TB_UC_UPGRADE_LEVEL_LOW);
			}

			m_Upgrade_Hero_State_Value.GetComponent<UILabel>().text = "[ffff00]0[-]\n0";
			m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv";
		}

		m_Upgrade_Center_Text.gameObject.SetActive(false);
		m_Upgrade_Center_Slot.gameObject.SetActive(true);
		// Shown stats are the table base plus the unit's own additions.
		m_Upgrade_Center_Attack.GetComponent<UILabel>().text = (p_Unittable.iAttack + p_SelectUnitDto.iUnitAddAtt).ToString ();
		m_Upgrade_Center_HP.GetComponent<UILabel>().text = (p_Unittable.iHP + p_SelectUnitDto.iUnitAddHp ).ToString ();

		m_Upgrade_Center_Name.GetComponent<UILabel>().text = p_Unittable.szName;
		LocalizeManager.instance.SetLaocalizeFont(m_Upgrade_Center_Name);

		m_Upgrade_Center_Level.GetComponent<UILabel>().text = p_SelectUnitDto.iUnitMastery.ToString ();
		m_Upgrade_Center_Level_Max.GetComponent<UILabel>().text = "/" + p_Unittable.iMaxLv.ToString();

		// Script 영업레벨...
		m_Upgrade_Level.GetComponent<UILabel>().text = p_SelectUnitDto.iUnitMastery.ToString ();
		// At or above max level the bar is full; otherwise it is held exp over exp for this level,
		// so 30 of 120 gives 0.25.
		if ( p_Unittable.iMaxLv <= p_SelectUnitDto.iUnitMastery ) {
			m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = 1f;
		} else {
			float exp_precentage = (float)(p_SelectUnitDto.iUnitExp)/ (float)(p_Unit_HeroEXP.iLVupEXP);
			m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = exp_precentage;
		}


		// Script 소비골드...
		if ( p_Unittable.iMaxLv <= p_SelectUnitDto.iUnitMastery ) {
			// At max level the cost comes from the growth table and turns red when coins are
			// short.
			if (iCoin >= p_HeroGrowthTable.iCost ) {
				m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = p_HeroGrowthTable.iCost.ToString();
			} else {
				m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = "[FF0000]" + p_HeroGrowthTable.iCost.ToString();
			}
		} else {
			// Below max, the cost is the per-material cost times the equipped material count, with
			// no red coloring.
			m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = (p_Unit_HeroEXP.iCost * UnitUpgradeManager.instance.Get_Equip_Material_List().Count).ToString();
		}

		m_Upgrade_Center_Case.gameObject.SetActive(true);
		// All five borders are hidden first, so a value of iFrameColor outside 1 to 5 leaves no
		// border showing.
		m_Upgrade_Center_line_01.gameObject.SetActive(false);
		m_Upgrade_Center_line_02.gameObject.SetActive(false);
		m_Upgrade_Center_line_03.gameObject.SetActive(false);
		m_Upgrade_Center_line_04.gameObject.SetActive(false);
		m_Upgrade_Center_line_05.gameObject.SetActive(false);
		
		// 카드 테두리 색상 Setting...
		if ( p_Unittable.iFrameColor == 1 ) {
			m_Upgrade_Center_line_01.gameObject.SetActive(true);
		} else if ( p_Unittable.iFrameColor == 2) {
			m_Upgrade_Center_line_02.gameObject.SetActive(true);
		} else if ( p_Unittable.iFrameColor == 3 ) {
			m_Upgrade_Center_line_03.gameObject.SetActive(true);
		} else if ( p_Unittable.iFrameColor == 4 ) {
			m_Upgrade_Center_line_04.gameObject.SetActive(true);
		} else if ( p_Unittable.iFrameColor == 5 ) {
			m_Upgrade_Center_line_05.gameObject.SetActive(true);
		}

		m_Upgrade_Center_Grade_Star.gameObject.SetActive(true);
		m_Upgrade_Center_Grade_Star_Blank.gameObject.SetActive(true);
		
		// Star k is shown when the grade is at least k; grade 3 with max 5 shows filled stars 1 to
		// 3 over blank stars 1 to 5.
		Transform[] p_GradTrans = m_Upgrade_Center_Grade_Star.GetComponentsInChildren<Transform>(true);	
		foreach ( Transform trans in p_GradTrans ) {
			for ( int i = 0 ; i < 10 ; i++ ) {
				if ( trans.name == "grade_star_" +(i+1).ToString()) {
					if ( p_Unittable.iHeroGrade >= i + 1) {
						trans.gameObject.SetActive(true);
					} else {
						trans.gameObject.SetActive(false);
					}
				}
			}
		}
		
		Transform[] p_GradeMaxTrans = m_Upgrade_Center_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);	
		foreach ( Transform trans in p_GradeMaxTrans ) {
			for ( int i = 0 ; i < 10 ; i++ ) {
				if ( trans.name == "grade_star_" +(i+1).ToString()) {
					if ( p_Unittable.iHeroGradeMax >= i + 1) {
						trans.gameObject.SetActive(true);
					} else {
						trans.gameObject.SetActive(false);
					}
				}
			}
		}
		
		m_Upgrade_Center_Attribute.gameObject.SetActive(true);
		// 카드 속성 Setting...
		Transform[] p_Attribute_Trans = m_Upgrade_Center_Attribute.GetComponentsInChildren<Transform>(true);	
		// iSpeciesType 1 to 5 maps to icon_attribute0 to icon_attribute4, with only the matching
		// icon shown; any other value touches no icon, so they keep their previous state.
		foreach ( Transform trans in p_Attribute_Trans ) {
			if ( p_Unittable.iSpeciesType == 1 ) {
				if ( trans.name == "icon_attribute0" ) {
					trans.gameObject.SetActive(true);
				} 
				if ( trans.name == "icon_attribute1" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute2" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute3" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute4" ) {
					trans.gameObject.SetActive(false);
				}
			}  else if ( p_Unittable.iSpeciesType == 2 ) {
				if ( trans.name == "icon_attribute0" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute1" ) {
					trans.gameObject.SetActive(true);
				} 
				if ( trans.name == "icon_attribute2" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute3" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute4" ) {
					trans.gameObject.SetActive(false);
				}
			} else if ( p_Unittable.iSpeciesType == 3 ) {
				if ( trans.name == "icon_attribute0" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute1" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute2" ) {
					trans.gameObject.SetActive(true);
				}
				if ( trans.name == "icon_attribute3" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute4" ) {
					trans.gameObject.SetActive(false);
				}
			} else if ( p_Unittable.iSpeciesType == 4 ) {
				if ( trans.name == "icon_attribute0" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute1" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute2" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute3" ) {
					trans.gameObject.SetActive(true);
				}
				if ( trans.name == "icon_attribute4" ) {
					trans.gameObject.SetActive(false);
				}
			} else if ( p_Unittable.iSpeciesType == 5 ) {
				if ( trans.name == "icon_attribute0" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute1" ) {
					trans.gameObject.SetActive(false);
				} 
				if ( trans.name == "icon_attribute2" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute3" ) {
					trans.gameObject.SetActive(false);
				}
				if ( trans.name == "icon_attribute4" ) {
					trans.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Switches the title, back frames, tabs, instructions, button text and tip for the chosen tab,
	/// then lays out the material slots for that mode.
	/// </summary>
	public void Set_Select_Tab ( UnitUpgradeManager.UPGRADE_TYPE UP_TYPE  ) {

		int iLevel = Game_Ui_Controller.instance.GetLevel();
		int iMatelrail_Slot = UserManager.instance.UserInfoValue.iMaterialSlotNumber;

		if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE) {

			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Title_Name.gameObject,String_Define.T_String.TB_UPGRADECENTER_HERO_UPGRADE);
			
			// The upgrade tab hides back frame 02.
			m_Upgrade_Back_Frame_01.gameObject.SetActive(true);
			m_Upgrade_Back_Frame_02.gameObject.SetActive(false);
			
			m_Upgrade_Tab_01.gameObject.SetActive(true);
			m_Upgrade_Tab_02.gameObject.SetActive(true);
			
			m_Upgrade_Tab_01_On.gameObject.SetActive(true);
			m_Upgrade_Tab_01_Off.gameObject.SetActive(false);
			
			m_Upgrade_Tab_02_On.gameObject.SetActive(false);
			m_Upgrade_Tab_02_Off.gameObject.SetActive(true);
			
			m_Upgrade_Script_Select.gameObject.SetActive(true);
			m_Upgrade_Script_Evolve.gameObject.SetActive(false);
			m_Upgrade_Script_OK.gameObject.SetActive(false);
			m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
			
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Tip_Text.gameObject,String_Define.T_String.TB_UC_UPGRADE_NOT_SELECT_UPGRADE_HERO);
		} 
		
		if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE  ) {
			
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Title_Name.gameObject,String_Define.T_String.TB_UPGRADECENTER_HERO_EVOLVE);
			
			// The evolve tab shows both back frames.
			m_Upgrade_Back_Frame_01.gameObject.SetActive(true);
			m_Upgrade_Back_Frame_02.gameObject.SetActive(true);
			
			m_Upgrade_Tab_01.gameObject.SetActive(true);
			m_Upgrade_Tab_02.gameObject.SetActive(true);

			m_Upgrade_Tab_01_On.gameObject.SetActive(false);
			m_Upgrade_Tab_01_Off.gameObject.SetActive(true);
			
			m_Upgrade_Tab_02_On.gameObject.SetActive(true);
			m_Upgrade_Tab_02_Off.gameObject.SetActive(false);
			
			m_Upgrade_Script_Select.gameObject.SetActive(false);
			m_Upgrade_Script_Evolve.gameObject.SetActive(true);
			m_Upgrade_Script_OK.gameObject.SetActive(false);
			m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
			
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_EVOLVE_START);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_EVOLVE_START);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_EVOLVE_START);
			LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Tip_Text.gameObject,String_Define.T_String.TB_UC_UPGRADE_NOT_SELECT_EVOLVE_HERO);
		}

		// 재료 슬롯 ...
		m_Upgrade_Center_Select_Mark.gameObject.SetActive(true);

		// The upgrade layout repeats the unlocked and locked slot rules from the opening method
		// and also re-shows the info texts; the evolve layout hides the count, lock and info on
		// all eight slots.
		m_Upgrade_Item_Slot.gameObject.SetActive(true);
		Transform[] p_Attribute_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Trans ) {
			if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
				for ( int i = 0 ; i < iMatelrail_Slot ; i++ ) {

					if ( trans.name == "_text_count_0" +(i+1).ToString()) {
						trans.GetComponent<UILabel>().text = string.Empty;
					}

					if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(false);
					}
					
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
						trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					}
					
					if ( trans.name == "slot_0" +(i+1).ToString()) {
						trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
					}
				}
				
				for ( int i = iMatelrail_Slot ; i < 8 ; i++ ) {

					if ( trans.name == "_text_count_0" +(i+1).ToString()) {
						trans.GetComponent<UILabel>().text = string.Empty;
					}
					
					if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
					}
					
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
						// Zero-based row i gives the open level for slot i+1, the same lookup used
						// when the frame opens.
						UpgradeCenterSlotTable p_SlotTable = TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
						if ( iLevel >= p_SlotTable.iOpenSlotLv ) {
							trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
							LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
						} else {
							trans.GetComponent<UILabel>().text = "[C00000]Lv" + p_SlotTable.iOpenSlotLv.ToString();
							LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
						}
					}
					
					if ( trans.name == "slot_0" +(i+1).ToString()) {
						trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
					}
				}
			} else {
				for ( int i = 0 ; i < 8 ; i++ ) {

					if ( trans.name == "_text_count_0" +(i+1).ToString()) {
						trans.GetComponent<UILabel>().text = string.Empty;
					}
					
					if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(false);
					}
					
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(false);
					}
				}
			}

			// Select marks are cleared on all eight slots for both tabs.
			for ( int i = 0 ; i < 8 ; i++ ) {
				if ( trans.name == "_Select_Mark_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Drops the chosen hero and its materials and puts the panel back into the no-hero state of
	/// the current tab, then rebuilds the scroll list for that tab.
	/// </summary>
	public void Set_Select_Hero_Cancel ( UnitUpgradeManager.UPGRADE_TYPE UP_TYPE ) {
		// Removes the slot cases and cards this frame spawned before the slot texts are reset.
		Destroy_Card();

		ArmyManager.UnitDto p_SelectUnitDto = new ArmyManager.UnitDto();

		// 선택한 영웅 정보 ...
		p_SelectUnitDto = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
		// The hero is read before UpGrade_Data_Clear runs further down; the tab and instruction
		// state is restored only when a hero was held, that is with a static id above 0.
		if ( p_SelectUnitDto.iStaticUnitId > 0 ) {
			m_Upgrade_Tab_01.gameObject.SetActive(true);
			m_Upgrade_Tab_02.gameObject.SetActive(true);

			if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
				m_Upgrade_Tab_01_On.gameObject.SetActive(true);
				m_Upgrade_Tab_01_Off.gameObject.SetActive(false);
				
				m_Upgrade_Tab_02_On.gameObject.SetActive(false);
				m_Upgrade_Tab_02_Off.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
				m_Upgrade_Script_Select.gameObject.SetActive(true);
				m_Upgrade_Script_Evolve.gameObject.SetActive(false);
				m_Upgrade_Script_OK.gameObject.SetActive(false);
				m_Upgrade_Script_Upgrade.gameObject.SetActive(false);

			} else if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE ) {
				m_Upgrade_Tab_01_On.gameObject.SetActive(false);
				m_Upgrade_Tab_01_Off.gameObject.SetActive(true);
				
				m_Upgrade_Tab_02_On.gameObject.SetActive(true);
				m_Upgrade_Tab_02_Off.gameObject.SetActive(false);
				m_Upgrade_Script_Select.gameObject.SetActive(false);
				m_Upgrade_Script_Evolve.gameObject.SetActive(true);
				m_Upgrade_Script_OK.gameObject.SetActive(false);
				m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
			}
		}

		m_Upgrade_Level.GetComponent<UILabel>().text = string.Empty;
		m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = "0";
		m_Upgrade_Hero_State_Value.GetComponent<UILabel>().text = "[ffff00]0[-]\n0";
		m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv";

		// Star objects inside the center card are hidden so the next hero starts with none lit.
		Transform[] p_Attribute_Center_Trans = m_Upgrade_Center_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Center_Trans ) {
			for ( int i = 0 ; i < 10 ; i++ ) {
				if ( trans.name == "grade_star_" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}
			}
		}

		Transform[] p_Attribute_Slot_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Slot_Trans ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				if ( trans.name == "_text_count_0" +(i+1).ToString()) {
					trans.GetComponent<UILabel>().text = string.Empty;
				}

				if ( trans.name == "_Select_Mark_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}

				// Info texts stay visible on the upgrade tab and are hidden on the evolve tab,
				// matching Set_Select_Tab.
				if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
					}
				} else {
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(false);
					}
				}

				if ( trans.name == "info_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}

				if ( trans.name == "slot_0" +(i+1).ToString()) {
					trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
				}
			}
		}

		m_Upgrade_Center_Slot.gameObject.SetActive(false);
		m_Upgrade_Center_Name.GetComponent<UILabel>().text = string.Empty;
		m_Upgrade_Center_Level.GetComponent<UILabel>().text = string.Empty;

		m_Upgrade_Center_Text.gameObject.SetActive(true);

		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Center_Text,String_Define.T_String.TB_SKILL_TAB_HEROES );
		LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Material_Type_Text,String_Define.T_String.TB_SKILL_TAB_HEROES );

		m_Upgrade_Center_Grade_Star.gameObject.SetActive(false);
		m_Upgrade_Center_Grade_Star_Blank.gameObject.SetActive(false);

		m_Upgrade_Center_Attribute.gameObject.SetActive(false);
		m_Upgrade_Center_Case.gameObject.SetActive(false);
		m_Upgrade_Center_Image.gameObject.SetActive(false);

		m_Upgrade_Center_Select_Mark.gameObject.SetActive(true);

		m_Upgrade_Button_On.gameObject.SetActive(false);
		m_Upgrade_Button_Off.gameObject.SetActive(true);

		// Order: reset the scroll, clear the manager data, destroy the cards in both managers,
		// then build the list for the tab, so the new list is built from cleared data.
		Game_Ui_Controller.instance.Reset_Upgrade_Scroll();

		m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = 0f;
		m_Upgrade_Exp_Bar_Back.GetComponent<UISlider>().sliderValue = 0f;

		UnitUpgradeManager.instance.UpGrade_Data_Clear();

		Total_Scroll_Manager.instance.Destroy_Card();
		UnitUpgradeManager.instance.Destroy_Card();

		if ( UP_TYPE == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
			Total_Scroll_Manager.instance.Create_Upgrade_Center_Upgrade_Scroll_Frame();
		} else {
			Total_Scroll_Manager.instance.Create_Upgrade_Center_Evolve_Scroll_Frame();
		}
	}

	/// <summary>
	/// Moves from choosing a hero to the next step for the current upgrade type; with no hero held,
	/// it only resets the material slots.
	/// </summary>
	public void Set_Select_Upgrade () {
		int iLevel = Game_Ui_Controller.instance.GetLevel();
		int iMatelrail_Slot = UserManager.instance.UserInfoValue.iMaterialSlotNumber;

		Destroy_Card();
		
		ArmyManager.UnitDto p_SelectUnitDto = new ArmyManager.UnitDto();

		// 선택한 영웅 정보 ...
		p_SelectUnitDto = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
		// Everything that depends on the hero runs only when a hero is held.
		if ( p_SelectUnitDto.iStaticUnitId > 0 ) {
			UnitTable p_Unittable = TableManager.instance.GetUnitTableOnStaticId(p_SelectUnitDto.iStaticUnitId,null);

			// Upgrade: rebuild the scroll as the hero-and-item material list, show the Upgrade
			// instruction, hide the center select mark and fill the slots through
			// Refresh_Matalrial.
			if ( UnitUpgradeManager.instance.Get_Upgrade_Type() == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
				// 승급 리스트 최신화...
				Game_Ui_Controller.instance.Reset_Upgrade_Scroll();
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Upgrade_Center_Hero_Item_Scroll_Frame();

				m_Upgrade_Script_Select.gameObject.SetActive(false);
				m_Upgrade_Script_Upgrade.gameObject.SetActive(true);
				m_Upgrade_Script_OK.gameObject.SetActive(false);
				m_Upgrade_Script_Evolve.gameObject.SetActive(false);
				m_Upgrade_Center_Select_Mark.gameObject.SetActive(false);

				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_UPGRADE_START);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_UPGRADE_START);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_UPGRADE_START);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Title_Name.gameObject,String_Define.T_String.TB_UPGRADECENTER_HERO_UPGRADE);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Tip_Text.gameObject,String_Define.T_String.TB_UC_UPGRADE_MATERIAL_NOT_CHECK);

				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Material_Type_Text,String_Define.T_String.TB_MENU_ITEM_SPEND );

				m_Upgrade_Back_Frame_02.gameObject.SetActive(false);
				m_Upgrade_Tab_01_On.gameObject.SetActive(true);
				m_Upgrade_Tab_01_Off.gameObject.SetActive(false);

				m_Upgrade_Tab_02_On.gameObject.SetActive(false);
				m_Upgrade_Tab_02_Off.gameObject.SetActive(true);

				Refresh_Matalrial();
			} 
			
			// Evolve: rebuild the evolve list, register the hero with the manager under
			// HERO_UPGRADE and then set the tab type to HERO_EVOLVE, and refresh the center card
			// in evolve mode.
			if ( UnitUpgradeManager.instance.Get_Upgrade_Type() == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE ) {
				Game_Ui_Controller.instance.Reset_Upgrade_Scroll();

				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Create_Upgrade_Center_Evolve_Scroll_Frame();
				
				UnitUpgradeManager.instance.Select_Upgrade_Unit_Info(p_SelectUnitDto,UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
				UnitUpgradeManager.instance.Set_Select_Tab_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);
				
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Title_Name.gameObject,String_Define.T_String.TB_UPGRADECENTER_HERO_EVOLVE);

				Set_Select_Hero (UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);
			}
		} 
		
		// Slots are laid out again after the branches above; upgrade uses the unlocked and locked
		// rules, and evolve hides slot texts only when no hero is held.
		Transform[] p_Attribute_Slot_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Slot_Trans ) {

			if ( UnitUpgradeManager.instance.Get_Upgrade_Type() == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
				for ( int i = 0 ; i < iMatelrail_Slot ; i++ ) {
					if ( trans.name == "_text_count_0" +(i+1).ToString()) {
						trans.GetComponent<UILabel>().text = string.Empty;
					}
					
					if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(false);
					}
					
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
						trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					}
					
					if ( trans.name == "slot_0" +(i+1).ToString()) {
						trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
					}
				}
				
				for ( int i = iMatelrail_Slot ; i < 8 ; i++ ) {
					if ( trans.name == "_text_count_0" +(i+1).ToString()) {
						trans.GetComponent<UILabel>().text = string.Empty;
					}
					
					if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
					}
					
					if ( trans.name == "_text_info_0" +(i+1).ToString()) {
						trans.gameObject.SetActive(true);
						UpgradeCenterSlotTable p_SlotTable = TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
						if ( iLevel >= p_SlotTable.iOpenSlotLv ) {
							trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
							LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
						} else {
							trans.GetComponent<UILabel>().text = "[C00000]Lv" + p_SlotTable.iOpenSlotLv.ToString();
							LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
						}
					}
					
					if ( trans.name == "slot_0" +(i+1).ToString()) {
						trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(true);
					}
				}
			} else {
				if ( p_SelectUnitDto.iStaticUnitId <= 0 ) {
					for ( int i = 0 ; i < 8 ; i++ ) {
						if ( trans.name == "_text_count_0" +(i+1).ToString()) {
							trans.GetComponent<UILabel>().text = string.Empty;
						}
						
						if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
							trans.gameObject.SetActive(false);
						}
						
						if ( trans.name == "_text_info_0" +(i+1).ToString()) {
							trans.gameObject.SetActive(false);
						}
					}
				}
			}

			for ( int i = 0 ; i < 8 ; i++ ) {
				if ( trans.name == "_Select_Mark_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}
			}
		}
		
	}

	// 재료 슬롯 새로고침...
	public void Refresh_Matalrial () {
		// Rebuilds the material slots, cost, exp readouts and both exp bars from the manager's
		// current material list. Spawned cases and cards from the last refresh are destroyed
		// first, or each refresh would stack new objects on the old ones.
		Destroy_Card();

		// Predicted level after the upgrade; replaced by the current mastery below when
		// GetNextLevel returns 0.
		int iNextLevel			= UnitUpgradeManager.instance.Next_Level();
		int iMatelrail_Slot 	= UserManager.instance.UserInfoValue.iMaterialSlotNumber;
		int iLevel 				= Game_Ui_Controller.instance.GetLevel ();
		int iCoin				= Game_Ui_Controller.instance.GetCoin ();
		ArmyManager.UnitDto p_SelectUnitDto = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
		UnitTable p_Unittable = TableManager.instance.GetUnitTableOnStaticId(p_SelectUnitDto.iStaticUnitId,null);
		HeroExpTable p_Unit_HeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_SelectUnitDto.iUnitMastery);
		List<UnitUpgradeManager.MaterialList> p_MaterialList = UnitUpgradeManager.instance.Get_Equip_Material_List();
		int iExp = 0;

		// 재료의 경험치 검사...
		for ( int i = 0 ; i < p_MaterialList.Count ; i++ ) {
			// Total exp the materials give: item exp from the drop-item cache for item materials,
			// iUnitExp from the unit table for hero materials. An item worth 50 and a hero worth
			// 150 give 200.
			if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM ) {
				ItemManager.DropItemTable p_itemTable = ItemManager.instance.FindDropItemCacheInfo ( p_MaterialList[i].Material_ItemInfo.iStaticItemId );
				iExp = iExp + p_itemTable.iItemExp;
			} 
			
			if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT ) {
				UnitTable p_table = TableManager.instance.GetUnitTableOnStaticId( p_MaterialList[i].Material_HeroInfo.iStaticUnitId,null );
				iExp = iExp + p_table.iUnitExp;
			}
		}

		Transform[] p_Attribute_Slot_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Slot_Trans ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				if ( trans.name == "_Select_Mark_0" +(i+1).ToString()) {
					// The mark sits on the first empty slot, the one at index Count; with 2
					// materials _Select_Mark_03 is shown, and with 8 none is.
					if ( p_MaterialList.Count == i ) {
						trans.gameObject.SetActive(true);
					} else {
						trans.gameObject.SetActive(false);
					}
				}
			}

			// Empty unlocked slots, from the material count up to the unlocked count, get their
			// lock hidden and spend text shown.
			for ( int i = p_MaterialList.Count ; i < iMatelrail_Slot ; i++ ) {
				if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(false);
				}
				
				if ( trans.name == "_text_info_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(true);
					trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
					LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
				}
			}
			
			// Locked slots follow the same open-level rule as the other layouts.
			for ( int i = iMatelrail_Slot ; i < 8 ; i++ ) {
				if ( trans.name == "_icon_lock_0" +(i+1).ToString()) {
					trans.gameObject.SetActive(true);
				}
				
				if ( trans.name == "_text_info_0" +(i+1).ToString()) {
					UpgradeCenterSlotTable p_SlotTable = TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
					if ( iLevel >= p_SlotTable.iOpenSlotLv ) {
						trans.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					} else {
						trans.GetComponent<UILabel>().text = "[C00000]Lv" + p_SlotTable.iOpenSlotLv.ToString();
						LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
					}
				}
			}
		}
		

		// Cost is the per-material cost times the count: at 100 each, 3 materials cost 300, shown
		// in red if only 250 coins are held.
		int iUseCoin = p_Unit_HeroEXP.iCost * p_MaterialList.Count;
		if ( iCoin >= iUseCoin ) {
			m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = (iUseCoin).ToString ();
		} else {
			m_Upgrade_Hero_State_Coin_Value.GetComponent<UILabel>().text = "[FF0000]" + iUseCoin.ToString ();
		}

		// 획득 경험치 계산식...
		// 최고 레벨의 필요 경험치 - 보유 경험치...
		HeroExpTable maxHeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_Unittable.iMaxLv-1);
		// Remaining exp to max level, worked out as in Set_Select_Hero.
		int iGetExp = 0;
		if ( p_SelectUnitDto.iUnitMastery == 1) {
			iGetExp	= maxHeroEXP.iLVupEXPSum - p_SelectUnitDto.iUnitExp;
		} else {
			HeroExpTable beforeHeroEXP = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, p_SelectUnitDto.iUnitMastery-1);
			iGetExp	= maxHeroEXP.iLVupEXPSum - beforeHeroEXP.iLVupEXPSum - p_SelectUnitDto.iUnitExp;
		}
		// The yellow line now shows the exp the chosen materials give, instead of the 0 shown with
		// no materials.
		m_Upgrade_Hero_State_Value.GetComponent<UILabel>().text = "[ffff00]" + iExp.ToString ()  + "[-]\n" + iGetExp.ToString ();


		// A 0 from GetNextLevel means no level change is predicted, so the arrow shows the current
		// level.
		if ( UnitUpgradeManager.instance.GetNextLevel () == 0 ) {
			iNextLevel = p_SelectUnitDto.iUnitMastery;
		}

		// 재료 선택시 Script Change...
		if ( p_MaterialList.Count > 0 ) {
			// With materials the label shows current and predicted level, such as "Lv 3>5".
			m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv " + (p_SelectUnitDto.iUnitMastery).ToString() + ">" + iNextLevel;
		} else {
			m_Upgrade_Hero_Info_Text.GetComponent<UILabel>().text = "Lv " + (p_SelectUnitDto.iUnitMastery).ToString();
		}


		// 현재 경험치 SLiderValue Setting...
		float exp_precentage = (float)(p_SelectUnitDto.iUnitExp)/ (float)(p_Unit_HeroEXP.iLVupEXP);
		// Front bar is current exp over this level's requirement.
		m_Upgrade_Exp_Bar.GetComponent<UISlider>().sliderValue = exp_precentage;
		
		// 예측 경험치 정보 SlieerValue Setting...
		float fforecastExp = (float)(p_SelectUnitDto.iUnitExp + iExp)/ (float)(p_Unit_HeroEXP.iLVupEXP);
		// Forecast is current plus material exp over the same requirement, clamped: 30 held plus
		// 200 over 120 is about 1.92, shown as 1.
		if ( fforecastExp > 1f ) {
			fforecastExp = 1f;
		}
		m_Upgrade_Exp_Bar_Back.GetComponent<UISlider>().sliderValue = fforecastExp;

		// 재료영웅 및 재료 아이탬 정보 setting...
		for ( int i = 0 ; i < p_MaterialList.Count ; i++ ) {

			// Children are collected again for each material, so the list includes objects spawned
			// for earlier materials.
			Transform[] p_Attribute_Transform = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
			foreach ( Transform trans in p_Attribute_Transform ) {

				if ( trans.name == "slot_0" + (i+1).ToString() ) {

					// The slot component is told the material type before it gets the item or hero
					// record.
					trans.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Type ( p_MaterialList[i].Matrial_Type );

					// 정보 세팅...
					if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM ) {
						// 아이탬 정보 전달...
						trans.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Material_Item ( p_MaterialList[i].Material_ItemInfo );
					} else if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT ){
						// 영웅 정보 전달 ...
						trans.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Material_Unit ( p_MaterialList[i].Material_HeroInfo );
					}

					Transform[] p_Attribute_Slot = trans.gameObject.GetComponentsInChildren<Transform>(true);
					foreach ( Transform slottrans in p_Attribute_Slot ) {
						// Visuals for material i go under case_0N of slot_0N, with N equal to i+1.
						if ( slottrans.name == "case_0" + (i+1).ToString() ) {
							if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM ) {
								ItemManager.DropItemTable p_ItemTable = ItemManager.instance.FindDropItemCacheInfo ( p_MaterialList[i].Material_ItemInfo.iStaticItemId );
								int irank = p_ItemTable.iItemRank;
								int ilevel = p_ItemTable.iLevel;

								// Case prefab chosen by the item's rank from the drop-item cache.
								GameObject pObject1 = Resources.Load("Prefab/UI/ItemRank/" + irank.ToString() + "_Item_case") as GameObject;
								GameObject objCase	= Instantiate(pObject1, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
								// After parenting, the prefab's own local position and scale are
								// copied so the case sits in the slot as authored.
								objCase.transform.parent = slottrans.transform;
								objCase.transform.localPosition = pObject1.gameObject.transform.localPosition;
								objCase.transform.localScale = pObject1.gameObject.transform.localScale;
								
								Transform[] p_CaseAttribute = objCase.GetComponentsInChildren<Transform>(true);
								foreach ( Transform casetrans in p_CaseAttribute ) {
									// The level label is written only for items whose static id is
									// above the setting's cut number; for the rest the level block
									// is hidden.
									if ( p_MaterialList[i].Material_ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber ) {
										if ( casetrans.name == "_Level" ) {	// 레벨 표시...
											casetrans.GetComponent<UILabel>().text = "@" + ilevel.ToString();
										}
									} else {
										if ( casetrans.name == "info_level" ) {
											casetrans.gameObject.SetActive(false);
										}
									}
								}

								// Item image placed at z -10 so it sits in front of the case.
								GameObject pObjectItem = ItemManager.instance.SetDropItemImage(slottrans, p_MaterialList[i].Material_ItemInfo.iStaticItemId, -15f);
								pObjectItem.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);

								// Case and image are both tracked so the next Destroy_Card removes
								// them.
								m_Upgarde_Array.Add( objCase );
								m_Upgarde_Array.Add( pObjectItem );
								
							} else if ( p_MaterialList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT ){
								// Hero materials get a card built by ArmyManager, tracked the same
								// way.
								GameObject objCard =ArmyManager.instance.Set_Unit_Equip_Case_Setting(slottrans.gameObject ,p_MaterialList[i].Material_HeroInfo ,false,true,false);
								m_Upgarde_Array.Add( objCard );
							}
						}

						// 영웅 이름/레벨 표시...
						if ( slottrans.name == "_text_info_0" + (i+1).ToString() ) {
							// A filled slot hides its spend or level text.
							slottrans.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		// 미장착 슬롯...
		if ( iMatelrail_Slot > p_MaterialList.Count ) {
			// Unlocked slots with no material are reset to the empty type; with 2 materials and 4
			// unlocked slots this resets slot_03 and slot_04.
			Transform[] p_Attribute_Slot_Trans_Check = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
			foreach ( Transform trans in p_Attribute_Slot_Trans_Check ) {
				for ( int i = p_MaterialList.Count ; i < iMatelrail_Slot ; i++ ) {
					// 미 장착 슬롯 초기화...
					if ( trans.name == "slot_0" + (i+1).ToString() ) {
						trans.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Type ( UnitUpgradeManager.MATERIAL_TYPE.MAT_NONT );
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts the result presentation: spawns the main effect prefab, refreshes coins and the
	/// evolve badge, records the hero before and after for the exp bar, disables slot presses, and
	/// attaches center, per-slot and success effects. The success node hands off to an
	/// UpGrade_Effect coroutine.
	/// </summary>
	public void EffectSetting ( UnitUpgradeManager.UPGRADE_TYPE UC_Type , int Material_Count ,UnitUpgradeManager.STRENGTH_TYPE Type, bool bEvolve = false) {
		// Marks a result as playing until Update's finish step clears it.
		m_bEffect_Start = true;

		int iCoin					= Game_Ui_Controller.instance.GetCoin ();
		// The hero as held by the manager, used as the before state; the after state is read from
		// ArmyManager's hero list.
		ArmyManager.UnitDto p_BeforeUnitInfo = UnitUpgradeManager.instance.Get_Equip_Hero_Info();

		// Main effect prefab parented to this frame and tracked for Destroy_Effect.
		GameObject pObjectEffect 	= Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/Upgrade_effect") as GameObject;
		GameObject objEffect		= Instantiate(pObjectEffect, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		objEffect.transform.parent = gameObject.transform;
		objEffect.transform.localPosition = pObjectEffect.gameObject.transform.localPosition;
		objEffect.transform.localScale = pObjectEffect.gameObject.transform.localScale;
		m_Effect_Array.Add( objEffect );

		// Cost 값 갱신...
		m_Upgrade_Have_Coin.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetCoin().ToString ();

		// 진화 횟수 Setting...
		if ( ArmyManager.instance.GetEvolveSuccessCount() == 0 ) {
			m_Upgrade_Tab_02_Count_Frame.gameObject.SetActive(false);
			m_Upgrade_Tab_02_Count_Text.GetComponent<UILabel>().text = string.Empty;
		} else {
			m_Upgrade_Tab_02_Count_Frame.gameObject.SetActive(true);
			m_Upgrade_Tab_02_Count_Text.GetComponent<UILabel>().text = ArmyManager.instance.GetEvolveSuccessCount().ToString();
		}

		// Hero list from ArmyManager, searched below for the upgraded hero's after state.
		List<ArmyManager.UnitDto> UnitList = ArmyManager.instance.GetHeroList();

		// 경험치용 Progress...
		m_ProgressBarInfo.Hero_Before_Exp = p_BeforeUnitInfo.iUnitExp;
		m_ProgressBarInfo.Hero_Before_Level = p_BeforeUnitInfo.iUnitMastery;
		// The after state is matched by unit id; if no entry matches, the after fields keep
		// whatever values they held before.
		for ( int i = 0 ; i < UnitList.Count ; i++ ) {
			if ( UnitList[i].iUnitId == p_BeforeUnitInfo.iUnitId ) {
				m_ProgressBarInfo.Hero_Upgrade_Exp = UnitList[i].iUnitExp;
				m_ProgressBarInfo.Hero_Upgrade_Level = UnitList[i].iUnitMastery;

				UnitTable p_Unittable = TableManager.instance.GetUnitTableOnStaticId(UnitList[i].iStaticUnitId,null);
				HeroExpTable p_HeroExp = TableManager.instance.FindHeroExpCSVTable(p_Unittable.iHeroExpType, UnitList[i].iUnitMastery);

				// Exp needed for the new level, the divisor Update uses for the final bar
				// fraction.
				m_ProgressBarInfo.Hero_Upgrade_Finish_Exp = p_HeroExp.iLVupEXP;
				m_Upgrade_Finish_Hero_Info = UnitList[i];
			}
		}

		Transform[] p_Attribute_Slot_Trans = m_Upgrade_Item_Slot.GetComponentsInChildren<Transform>(true);
		foreach ( Transform trans in p_Attribute_Slot_Trans ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				if ( trans.name == "_text_count_0" +(i+1).ToString()) {
					trans.GetComponent<UILabel>().text = string.Empty;
				}
			}

			for ( int i = 0 ; i < 8 ; i++ ) {
				// Slot press flags are turned off on all eight slots, the reverse of the true
				// value set when slots are laid out.
				if ( trans.name == "slot_0" +(i+1).ToString()) {
					trans.GetComponent<UpGrade_Material_UnEquip>().Set_Push_Flag(false);
				}
			}
		}

		// Effect nodes are found by name among the spawned prefab's children.
		Transform[] p_Effect_Trans = objEffect.GetComponentsInChildren<Transform>(true);	
		foreach ( Transform trans in p_Effect_Trans ) {
			// The center node gets its own effect and an immediate sound on the main channel.
			if ( trans.name == "_effect_center" ) {
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE01,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameObject pObject = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/ef_Upgrade_slot_C") as GameObject;
				GameObject obj		= Instantiate(pObject, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
				obj.transform.parent = trans.transform;
				obj.transform.localPosition = pObject.gameObject.transform.localPosition;
				obj.transform.localScale = pObject.gameObject.transform.localScale;
			}
			
			for ( int i = 0 ; i < Material_Count ; i++ ) {
				// Effect nodes are named slot_N with no leading zero; only the first
				// Material_Count get an effect. Their sounds are delayed by i*m_fUnitUpgradeDely +
				// m_fUnitUpgradeDiff, so 3 materials sound at Diff, Dely+Diff and 2*Dely+Diff.
				if ( trans.name == "slot_" +(i + 1).ToString() ) {

					GameObject pObject = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/ef_Upgrade_slot") as GameObject;
					GameObject obj		= Instantiate(pObject, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

					Sound_Effect_Manager_fix.instance.SoundDelay(i * Sound_Effect_Manager_fix.instance.m_fUnitUpgradeDely + Sound_Effect_Manager_fix.instance.m_fUnitUpgradeDiff,Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE01,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
					
					obj.transform.parent = trans.transform;
					obj.transform.localPosition = pObject.gameObject.transform.localPosition;
					obj.transform.localScale = pObject.gameObject.transform.localScale;
				}
			}

			// Success node: spawns the success effect, hides all instructions and the back and
			// commit buttons, and relabels the material title by type.
			if ( trans.name == "effect_success" ) {
				GameObject pObject = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/ef_success") as GameObject;
				GameObject obj		= Instantiate(pObject, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
				obj.transform.parent = trans.transform;
				obj.transform.localPosition = pObject.gameObject.transform.localPosition;
				obj.transform.localScale = pObject.gameObject.transform.localScale;

				m_Upgrade_Script_Select.gameObject.SetActive(false);
				m_Upgrade_Script_Evolve.gameObject.SetActive(false);
				m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
				m_Upgrade_Script_OK.gameObject.SetActive(false);
				
				m_Upgrade_Main_Back_Button.gameObject.SetActive(false);
				m_Upgrade_Main_Commit_Button.gameObject.SetActive(false);

				if ( UC_Type == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE ) {
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Material_Type_Text,String_Define.T_String.TB_UPGRADECENTER_HERO_UPGRADE);
				}
				
				if ( UC_Type == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE ) {
					LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Material_Type_Text,String_Define.T_String.TB_UPGRADECENTER_HERO_EVOLVE);
				}

				
				// The coroutine runs on this component and gets this frame's object, both types
				// and the hero before and after.
				StartCoroutine(obj.GetComponent<UpGrade_Effect>().Set_Upgrade_Effect(gameObject,  UC_Type,  Type, p_BeforeUnitInfo, m_Upgrade_Finish_Hero_Info ) );
			}
		}
	}

	// 재료 화면 지우기...
	public void Destroy_Card () {
		// Destroys every tracked slot object and empties the list, so repeat calls do nothing.
		foreach ( GameObject obj in m_Upgarde_Array ) {
			Destroy( obj );
		}
		m_Upgarde_Array.Clear();
	}
	public void Destroy_Effect () {
		// Destroys every tracked effect object and empties the list.
		foreach ( GameObject obj in m_Effect_Array ) {
			Destroy( obj );
		}
		m_Effect_Array.Clear();
	}

	// 타입 셋팅...
	public void Setting_Button (ArmyManager.UnitDto AfterUnitInfo	) {
		// Re-enables the back and commit buttons and picks the next offered action from the
		// upgraded hero's table row, setting the manager's upgrade type to match.
		m_Upgrade_Main_Back_Button.gameObject.SetActive(true);
		m_Upgrade_Main_Commit_Button.gameObject.SetActive(true);

		UnitTable p_Unittable = TableManager.instance.GetUnitTableOnStaticId(AfterUnitInfo.iStaticUnitId,null);

		m_Upgrade_Script_Select.gameObject.SetActive(false);
		m_Upgrade_Script_Evolve.gameObject.SetActive(false);
		m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
		m_Upgrade_Script_OK.gameObject.SetActive(false);
		
		// Growth 0: at max level the button stays off with the upgrade caption and the type is
		// left unchanged; below max another upgrade is offered.
		if ( p_Unittable.iHeroGrowth == 0 ) {

			if ( AfterUnitInfo.iUnitMastery == p_Unittable.iMaxLv ) {
				m_Upgrade_Button_Off.gameObject.SetActive(true);
				m_Upgrade_Button_On.gameObject.SetActive(false);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_01.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_Off_02.gameObject,String_Define.T_String.TB_UC_HERO_UPGRADE);
			} else {
				m_Upgrade_Button_Off.gameObject.SetActive(false);
				m_Upgrade_Button_On.gameObject.SetActive(true);

				m_Upgrade_Script_OK.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_UPGRADE_START);

				UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
			} 
		} else {
			// Nonzero growth: at max level evolving is offered and the type becomes HERO_EVOLVE;
			// below max another upgrade is offered.
			if ( AfterUnitInfo.iUnitMastery == p_Unittable.iMaxLv ) {
				m_Upgrade_Button_Off.gameObject.SetActive(false);
				m_Upgrade_Button_On.gameObject.SetActive(true);

				m_Upgrade_Script_Select.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_EVOLVE_START);
				UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);

			} else {
				m_Upgrade_Button_Off.gameObject.SetActive(false);
				m_Upgrade_Button_On.gameObject.SetActive(true);

				m_Upgrade_Script_OK.gameObject.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey ( m_Upgrade_Button_Text_On.gameObject,String_Define.T_String.TB_UC_UPGRADE_START);

				UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
			}
		}
	}

	public void Set_Effect_Finish ( bool flag ) {
		// Passing true starts Update's level-by-level bar animation; the OK instruction is shown
		// and the forecast bar is cleared.
		m_bProgressBar = flag;

		m_Upgrade_Script_Select.gameObject.SetActive(false);
		m_Upgrade_Script_Evolve.gameObject.SetActive(false);
		m_Upgrade_Script_Upgrade.gameObject.SetActive(false);
		m_Upgrade_Script_OK.gameObject.SetActive(true);

		m_Upgrade_Exp_Bar_Back.GetComponent<UISlider>().sliderValue = 0f;
	}

	public void SetEffectPlaying (bool flag) {
		// Lets outside code set or clear the flag that EffectSetting and Update also write.
		m_bEffect_Start = flag;
	}

	public bool GetEffectPlaying () {
		// True from EffectSetting until Update's finish step, or until SetEffectPlaying(false) is
		// called.
		return m_bEffect_Start;
	}
}
