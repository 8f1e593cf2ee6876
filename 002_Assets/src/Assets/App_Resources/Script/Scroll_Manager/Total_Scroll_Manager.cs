/*
 * Builds the hero and unit card lists for the inventory, unit-setting and unit-production scroll
 * views, and updates which cards show as equipped. Card lists come from ArmyManager's unit list,
 * filtered and ordered using rows from TableManager. Each card is then bound to its Hero_Card or
 * Unit_Card component and handed to a grid component. Created inventory cards are appended to the
 * shared m_Card_Array. The Equip_Setting methods later walk that array and branch on the current
 * GameStateManager state to pick which sub-object and controller to update. The two
 * Setting_Equip_Frame methods read m_Hero_Equip_Info and m_Unit_Equip_InfoList, fill the named
 * slot objects under m_obj_In_Menu and write summed attack and HP to labels.
 */
using UnityEngine;

public partial class Total_Scroll_Manager : MonoBehaviour {

	// 영웅 인벤토리 카드 출력
	public void Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB TapType = Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
	{
		// Hides the other panels before only the hero frame is switched on.
		Hide_Panel();

		m_obj_Hero_In_Scroll_Frame.gameObject.SetActive(true);

		// The stored tab index is always HERO_6_TAB here, whatever TapType is passed, so
		// GetNowInvenSoldeirTab reports the hero tab after this call.
		Inven_Soldier_Tab_Index = (int)Game_Ui_Controller.UNIT_TAB.HERO_6_TAB;

		System.Collections.Generic.List<ArmyManager.UnitDto> Hero_List_Arr = new System.Collections.Generic.List<ArmyManager.UnitDto>();
		// The list is sorted with SortingManager's HeroSort comparison, and both passes below walk
		// it in that order.
		System.Collections.Generic.List<ArmyManager.UnitDto> static_list = ArmyManager.instance.GetArmyUnitList();

		static_list.Sort(SortingManager.instance.HeroSort);

		// 슬롯 추가 카드
		if(TapType == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB
		   && SettingManager.instance.m_iMaxHeroSlot > SettingManager.instance.m_iNowMaxUnitSlot)
		{
			// view_count is the current slot limit times m_iAddSlotViewPersent. For example, with
			// 20 slots and a factor of 0.8 it is 16, so the add-slot card appears once the hero
			// count reaches 16.
			float view_count = SettingManager.instance.m_iNowMaxUnitSlot * SettingManager.instance.m_iAddSlotViewPersent;
			int hero_count = ArmyManager.instance.GetHeroCount();

			if(view_count <= hero_count)
			{
				// The add-slot card is a placeholder UnitDto: iUnitId is 0 and iUnitMastery
				// carries m_iAddSlotNumber. When added, it is always the first entry.
				ArmyManager.UnitDto add_slot_info = new ArmyManager.UnitDto();
				add_slot_info.iUnitMastery = SettingManager.instance.m_iAddSlotNumber;
				add_slot_info.iUnitId = 0;
				Hero_List_Arr.Add(add_slot_info);
			}
		}

		// 장착된 영웅을 먼저 추가
		for(int i =0; i<static_list.Count; i++){
			// First pass: only the hero matching m_Hero_Equip_Info on both static id and unit id
			// is added. This places the equipped hero right after any add-slot card.
			UnitTable item_table = TableManager.instance.GetUnitTableOnStaticId(static_list[i].iStaticUnitId);
			bool equip_hero = m_Hero_Equip_Info.UnitInfo.iStaticUnitId == static_list[i].iStaticUnitId
				&& m_Hero_Equip_Info.UnitInfo.iUnitId == static_list[i].iUnitId;

			// On HERO_6_TAB every hero qualifies; any other tab also requires iSpeciesType to
			// equal the tab's numeric value.
			if(TapType == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
			{
				if(item_table.bHero == 1 && equip_hero)
				{
					Hero_List_Arr.Add(static_list[i]);
				}
			}else{
				if(item_table.bHero == 1 && item_table.iSpeciesType == (int)TapType && equip_hero)
				{
					Hero_List_Arr.Add(static_list[i]);
				}
			}
		}

		// 나머지 영웅 추가
		for(int i =0; i<static_list.Count; i++){
			// Second pass: the same filters with the equip test inverted. It appends every
			// remaining hero in HeroSort order, so no hero is added twice.
			UnitTable item_table = TableManager.instance.GetUnitTableOnStaticId(static_list[i].iStaticUnitId);
			bool equip_hero = m_Hero_Equip_Info.UnitInfo.iStaticUnitId == static_list[i].iStaticUnitId
				&& m_Hero_Equip_Info.UnitInfo.iUnitId == static_list[i].iUnitId;

			if(TapType == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
			{
				if(item_table.bHero == 1 && !equip_hero)
				{
					Hero_List_Arr.Add(static_list[i]);
				}
			}else{
				if(item_table.bHero == 1 && item_table.iSpeciesType == (int)TapType && !equip_hero)
				{
					Hero_List_Arr.Add(static_list[i]);
				}
			}
		}

		// At most 9 card objects are instantiated, although the grid later receives the full
		// Hero_List_Arr through HeroSetting.
		int list_count = Hero_List_Arr.Count;

		if(list_count > 9) {
			list_count = 9;
		}

		for(int i =0; i<list_count; i++){
			// Cards are laid out 300 local units apart on x, so card 3 sits at x = 900.
			Vector3 set_pos = new Vector3(i * 300, 0f, 0f);

			GameObject obj = GameObject.Instantiate(r_Hero_Scroll_Item, new Vector3(0f, 0f, 0.0001f),Quaternion.Euler(0f, 0f, 0.0001f) )as GameObject;
			obj.transform.parent = m_obj_Hero_In_Scroll_Grid.transform;
			obj.transform.localPosition = set_pos;
			obj.transform.localScale = new Vector3(1f,1f,1f);

			bool equip_check_flag = false;

			// The equipped flag uses the same two-id match as the ordering passes.
			if(m_Hero_Equip_Info.UnitInfo.iStaticUnitId == Hero_List_Arr[i].iStaticUnitId
			   && m_Hero_Equip_Info.UnitInfo.iUnitId == Hero_List_Arr[i].iUnitId)
			{
				equip_check_flag = true;
			}

			GameObject super_Object = obj.GetComponent<Hero_Card>().m_Script_Inven_Hero;
			// Points the card's drag contents at the hero frame's UIPanel so dragging a card
			// scrolls that panel.
			super_Object.GetComponent<UIDragPanelContents>().panel = m_obj_Hero_In_Scroll_Frame.GetComponent<UIPanel>();

			obj.GetComponent<Hero_Card>().SetCardFrame(obj);
			obj.GetComponent<Hero_Card>().SetInvenHeroInfo(Hero_List_Arr[i], equip_check_flag);
			obj.GetComponent<Hero_Card>().SetCardSlotNumber(i);
			// Each created card is appended to m_Card_Array, which the Equip_Setting methods
			// iterate later.
			m_Card_Array.Add(obj);
		}

		// With no cards, the shared no-card text is shown and given the TB_NO_CARD localization
		// key; otherwise it is hidden.
		if(list_count == 0)	{
			Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(true);
			LocalizeManager.instance.SetLocalTextKey(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject,String_Define.T_String.TB_NO_CARD);
		} else {
			Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
		}

		// The grid component is configured in this order: equip settings, then the hero list, then
		// the card array.
		m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().EquipSetting();
		m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().HeroSetting(Hero_List_Arr);
		m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().SetArray(m_Card_Array);

		// Dragging is enabled only when the capped count (at most 9) exceeds
		// m_iScroll_Drag_Enable_Count.
		if(list_count > m_iScroll_Drag_Enable_Count){
			m_obj_Hero_In_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}else{
			m_obj_Hero_In_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}
	
	// 영웅 카드 출력
	public void Create_Friend_Equip_Setting (	FriendManager.TotalFriendHeroInfo EquipFriendInfo
		,	bool Friend_Equip = false)
	{
		// For every card in m_Card_Array, marks as equipped the one whose friend or adventurer
		// entry matches EquipFriendInfo and clears the rest. The game state decides which
		// controller is read.
		for(int i=0;i<m_Card_Array.Count;i++)
		{
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING) {
				// The card frame is reached through Card_Resize, and the friend setting sub-object
				// comes from its Hero_Card.
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Hero_Card>().m_Script_Setting_Friend;

				FriendManager.TotalFriendHeroInfo item_info = inven_super_unit.GetComponent<Friend_Equip_Controller>().GetTotalFriendHeroInfo();

				// The item's m_Unit_Type picks the comparison. FRIEND entries are matched on
				// m_FriendList and all others on m_AdventurerList, each by unit static id plus
				// user id.
				if(item_info.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND){
					if(item_info.m_FriendList.unit.iStaticUnitId == EquipFriendInfo.m_FriendList.unit.iStaticUnitId
					   && item_info.m_FriendList.iUserId == EquipFriendInfo.m_FriendList.iUserId)
					{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					}else{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					}
				}else{
					if(item_info.m_AdventurerList.unit.iStaticUnitId == EquipFriendInfo.m_AdventurerList.unit.iStaticUnitId
					   && item_info.m_AdventurerList.iUserId == EquipFriendInfo.m_AdventurerList.iUserId)
					{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					}else{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					}
				}
			}
			
			// The arena variant is the same comparison, read from m_Script_Setting_Arena_Friend
			// through Friend_Arena_Equip_Controller.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING) {
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Hero_Card>().m_Script_Setting_Arena_Friend;
				
				FriendManager.TotalFriendHeroInfo item_info = inven_super_unit.GetComponent<Friend_Arena_Equip_Controller>().GetTotalFriendHeroInfo();

				if(item_info.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND){
					if(item_info.m_FriendList.unit.iStaticUnitId == EquipFriendInfo.m_FriendList.unit.iStaticUnitId
					   && item_info.m_FriendList.iUserId == EquipFriendInfo.m_FriendList.iUserId)
					{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					}else{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					}
				}else{
					if(item_info.m_AdventurerList.unit.iStaticUnitId == EquipFriendInfo.m_AdventurerList.unit.iStaticUnitId
					   && item_info.m_AdventurerList.iUserId == EquipFriendInfo.m_AdventurerList.iUserId)
					{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					}else{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					}
				}
			}
			
		}
	}
	
	// 영웅 카드 출력
	public void Create_HeroCard_Equip_Setting ( ArmyManager.UnitDto findHeroInfo
	,	bool Equip = false
	)
	{
		// Updates the equipped marking on each hero card against findHeroInfo, matching by static
		// id and unit id. The sub-object and controller used depend on the game state.
		for(int i=0;i<m_Card_Array.Count;i++)
		{
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING) {
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Hero_Card>().m_Script_Setting_Hero;
				
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Get_UnitInfo();
				
				if(item_info.iStaticUnitId == findHeroInfo.iStaticUnitId && item_info.iUnitId == findHeroInfo.iUnitId)
				{
					// In the plain and arena hero-setting states, the card display and the
					// controller's equip flag are both set to the match result.
					card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(true);
				}else{
					card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(false);
				}
			}
			
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING) {
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Hero_Card>().m_Script_Setting_Arena_Hero;
				
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Get_UnitInfo();
				if(item_info.iStaticUnitId == findHeroInfo.iStaticUnitId && item_info.iUnitId == findHeroInfo.iUnitId)
				{
					card.GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(true);
				}else{
					card.GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(false);
				}
			}
			
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING) {
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Hero_Card>().m_Script_Setting_Second_Arena_Hero;
				
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Second_Hero_Equip_Controller>().Get_UnitInfo();
				// second_type is GetSecondStaticNumber() minus 2. For example, a static number of
				// 3 gives 1, which takes the branch that updates every card.
				int second_type = Popup_UI_Controller.instance.GetSecondStaticNumber() - 2;
				if(second_type == 1){
					if(item_info.iStaticUnitId == findHeroInfo.iStaticUnitId && item_info.iUnitId == findHeroInfo.iUnitId)
					{
						// The card display gets Equip, and the controller flag gets its opposite.
						// Non-matching cards get the reverse pair, so a matched card and the
						// others always disagree.
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(Equip);
						inven_super_unit.GetComponent<Second_Hero_Equip_Controller>().Setting_Equip_Flag(!Equip);
					}else{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(!Equip);
						inven_super_unit.GetComponent<Second_Hero_Equip_Controller>().Setting_Equip_Flag(Equip);
					}
				}else{
					// When second_type is not 1, only the matching card is changed and every other
					// card keeps its current state.
					if(item_info.iStaticUnitId == findHeroInfo.iStaticUnitId && item_info.iUnitId == findHeroInfo.iUnitId)
					{
						card.GetComponent<Hero_Card>().SetHeroEquipSetting(Equip);
						inven_super_unit.GetComponent<Second_Hero_Equip_Controller>().Setting_Equip_Flag(!Equip);
					}
				}
			}
			
			// In any other state, the card is read directly as a Hero_Card without going through
			// Card_Resize, and its inventory sub-object m_Script_Inven_Hero is used.
			if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING
			   && GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING
			   && GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING) 
			{
				GameObject inven_super_unit = ((GameObject)m_Card_Array[i]).GetComponent<Hero_Card>().m_Script_Inven_Hero;
				
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Get_UnitInfo();
				if(item_info.iStaticUnitId == findHeroInfo.iStaticUnitId && item_info.iUnitId == findHeroInfo.iUnitId)
				{
					((GameObject)m_Card_Array[i]).GetComponent<Hero_Card>().SetHeroEquipSetting(true);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(true);
				}else{
					((GameObject)m_Card_Array[i]).GetComponent<Hero_Card>().SetHeroEquipSetting(false);
					inven_super_unit.GetComponent<Hero_Inven_Equip_Controller>().Setting_Equip_Flag(false);
				}
			}
		}
	}
	
	// 유닛 카드 출력
	public void Create_UnitCard_Equip_Setting ( ArmyManager.UnitDto findUnitInfo
	                                           ,bool Equip_Flag)
	{
		// Only cards matching findUnitInfo on both ids are changed. The card display takes
		// Equip_Flag and the controller flag takes its opposite.
		for(int i=0;i<m_Card_Array.Count;i++)
		{
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING) {
				GameObject card = ((GameObject)m_Card_Array[i]).GetComponent<Card_Resize>().GetCardFrame();
				GameObject inven_super_unit = card.GetComponent<Unit_Card>().m_Script_Setting_Unit;
				
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Unit_Inven_Equip_Controller>().Get_UnitInfo();
				if(item_info.iStaticUnitId == findUnitInfo.iStaticUnitId && item_info.iUnitId == findUnitInfo.iUnitId)
				{
					card.GetComponent<Unit_Card>().SetSettingUnitEquipSetting(Equip_Flag);
					inven_super_unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_Equip_Flag(!Equip_Flag);
				}
				
			}
			// In the army inventory, this applies only when the unit tab UNIT_7_TAB is active, and
			// it reads the card's m_Script_Inven_Unit.
			if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY
			   && Game_Ui_Controller.instance.Get_Unit_Hero_Tab() == Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB)			   
			{
				GameObject inven_super_unit = ((GameObject)m_Card_Array[i]).GetComponent<Unit_Card>().m_Script_Inven_Unit;
				ArmyManager.UnitDto item_info = inven_super_unit.GetComponent<Unit_Inven_Equip_Controller>().Get_UnitInfo();
				if(item_info.iStaticUnitId == findUnitInfo.iStaticUnitId && item_info.iUnitId == findUnitInfo.iUnitId)
				{
					((GameObject)m_Card_Array[i]).GetComponent<Unit_Card>().SetSettingUnitEquipSetting(Equip_Flag);
					inven_super_unit.GetComponent<Unit_Inven_Equip_Controller>().Setting_Equip_Flag(!Equip_Flag);
				}
			}
		}
	}
	
	// 유닉 생산창에 있는 아이템 여부 확인후, 출력
	public void Create_Make_Soldier_Scroll_Frame(int Building_ID, bool Sorting = false)
	{
		// Both branches reuse the existing card objects in m_Make_Unit_Array rather than
		// instantiating new ones.
		if(!Sorting)
		{
			// i_Count advances only for released units (bRelease == 1), so the released units fill
			// cards 0, 1, 2 in building-table order.
			int i_Count = 0;
			
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
			
			Hide_Panel();
			
			m_obj_Unit_Make_Scroll_Frame.gameObject.SetActive(true);

			
			// Open_Unit_Building is called before the building's generated-unit list is read.
			ArmyManager.instance.Open_Unit_Building(Building_ID); // 새로운 유닛 등록 유무 확인
			
			foreach(System.Collections.Generic.KeyValuePair<int, int> k_pair in TableManager.instance.GetBuildTableOnStaticId(Building_ID).listGenUnitInfo)
			{
				UnitTable unit_table = TableManager.instance.GetUnitTableOnStaticId(k_pair.Key);
				
				if(unit_table.bRelease == 1)	// 사용여부
				{
					// Each unit is shown as a fresh UnitDto with only iStaticUnitId set and
					// iUnitNumber 1.
					GameObject s_Unit_Card = ((GameObject)m_Make_Unit_Array[i_Count]).GetComponent<Card_Resize>().GetCardFrame();	
					ArmyManager.UnitDto item_total_info = new ArmyManager.UnitDto();
					item_total_info.iStaticUnitId = unit_table.iID;
					item_total_info.iUnitNumber = 1;
					
					s_Unit_Card.GetComponent<Unit_Card>().SetCardFrame((GameObject)m_Make_Unit_Array[i_Count]);
					s_Unit_Card.GetComponent<Unit_Card>().SetMakeUnitInfo(item_total_info, Building_ID);
					
					GameObject super_unit = s_Unit_Card.GetComponent<Unit_Card>().m_Script_Make_Unit;
					super_unit.GetComponent<UIDragPanelContents>().panel = m_obj_Unit_Make_Scroll_Frame.GetComponent<UIPanel>();
					
					i_Count++;
				}
			}
			
			
		}else{
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
			
			Hide_Panel();

			m_obj_Unit_Make_Scroll_Frame.gameObject.SetActive(true);

			
			ArmyManager.instance.Open_Unit_Building(Building_ID); // 새로운 유닛 등록 유무 확인
			
			// Sorting mode builds one list: released units the player already has come first, then
			// released units not yet had.
			System.Collections.Generic.List<ArmyManager.UnitDto> array_unit = new System.Collections.Generic.List<ArmyManager.UnitDto>();
			
			foreach(System.Collections.Generic.KeyValuePair<int, int> k_pair in TableManager.instance.GetBuildTableOnStaticId(Building_ID).listGenUnitInfo)
			{
				UnitTable unit_table = TableManager.instance.GetUnitTableOnStaticId(k_pair.Key);
				
				if(unit_table.bRelease == 1 && ArmyManager.instance.GetUnitHaveCheck(k_pair.Key))	// 획득한 유닛 체크
				{
					ArmyManager.UnitDto item_total_info = new ArmyManager.UnitDto();
					item_total_info.iStaticUnitId = unit_table.iID;
					item_total_info.iUnitNumber = 1;
					array_unit.Add(item_total_info); 
				}
			}
			
			// Owned units are sorted by static id in descending order, for example 305, 210, 101.
			array_unit.Sort(delegate(ArmyManager.UnitDto m1, ArmyManager.UnitDto m2)
			                {
				return (m2.iStaticUnitId.CompareTo(m1.iStaticUnitId));
			});
			
			// This loop runs after the sort, so units not yet had stay in building-table order at
			// the end of the list.
			foreach(System.Collections.Generic.KeyValuePair<int, int> k_pair in TableManager.instance.GetBuildTableOnStaticId(Building_ID).listGenUnitInfo)
			{
				UnitTable unit_table = TableManager.instance.GetUnitTableOnStaticId(k_pair.Key);
				
				if(unit_table.bRelease == 1 && !(ArmyManager.instance.GetUnitHaveCheck(k_pair.Key)))	// 제작하지 못한 유닛
				{
					ArmyManager.UnitDto item_total_info = new ArmyManager.UnitDto();
					item_total_info.iStaticUnitId = unit_table.iID;
					item_total_info.iUnitNumber = 1;
					array_unit.Add(item_total_info); 
				}
			}
			
			// Cards are filled by list index, so card i shows array_unit[i].
			for(int i=0;i<array_unit.Count;i++)
			{
				GameObject s_Unit_Card = ((GameObject)m_Make_Unit_Array[i]).GetComponent<Card_Resize>().GetCardFrame();	
				s_Unit_Card.GetComponent<Unit_Card>().SetCardFrame((GameObject)m_Make_Unit_Array[i]);
				s_Unit_Card.GetComponent<Unit_Card>().SetMakeUnitInfo(array_unit[i], Building_ID);
				GameObject super_unit = s_Unit_Card.GetComponent<Unit_Card>().m_Script_Make_Unit;
				super_unit.GetComponent<UIDragPanelContents>().panel = m_obj_Unit_Make_Scroll_Frame.GetComponent<UIPanel>();
				
			}
			
		}
	}
	
	// 유닛 인벤토리 카드 출력
	public void Create_Inven_Unit_Scroll_Frame(int TapType)
	{
		Hide_Panel();

		m_obj_Unit_Inven_Scroll_Frame.gameObject.SetActive(true);
		
		// Unlike the hero frame, the stored tab index here is the requested tab.
		Inven_Soldier_Tab_Index = TapType;
		
		System.Collections.Generic.List<ArmyManager.UnitDto> Unit_List_Arr = new System.Collections.Generic.List<ArmyManager.UnitDto>();
		System.Collections.Generic.List<ArmyManager.UnitDto> static_list = ArmyManager.instance.GetArmyUnitList();

		// Units are ordered by ascending static id before filtering.
		static_list.Sort(delegate(ArmyManager.UnitDto m1, ArmyManager.UnitDto m2)
		                 {
			return (m1.iStaticUnitId.CompareTo(m2.iStaticUnitId));
		});
		
		for(int i =0; i<static_list.Count; i++){
			UnitTable item_table = TableManager.instance.GetUnitTableOnStaticId(static_list[i].iStaticUnitId);
			// UNIT_7_TAB accepts every non-hero unit with a count above zero. Other tabs also
			// require iSpeciesType to equal the tab value.
			if(TapType == (int)Game_Ui_Controller.UNIT_TAB.UNIT_7_TAB)	// 유닛 탭 인경운
			{
				if(static_list[i].iUnitNumber > 0 && item_table.bHero == 0)		// 유닛인 유닛을 소유했을때
				{
					Unit_List_Arr.Add(static_list[i]);
				}
			}else{
				if(static_list[i].iUnitNumber > 0 && item_table.bHero == 0 && item_table.iSpeciesType == TapType)		// 유닛인 유닛을 소유했을때
				{
					Unit_List_Arr.Add(static_list[i]);
				}
			}
		}
		
		int list_count = Unit_List_Arr.Count;
		
		// As with heroes, at most 9 card objects are created.
		if(list_count > 9) {
			list_count = 9;
		}
		
		for(int i =0; i<list_count; i++){
			
			// Spacing uses the grid's cellWidth, so with a cellWidth of 200, card 2 sits at x =
			// 400.
			Vector3 set_pos = new Vector3(i * m_obj_Unit_Inven_Scroll_Grid.GetComponent<UIGrid>().cellWidth, 0f, 0f);
			
			GameObject obj = GameObject.Instantiate(r_Unit_Scroll_Item, new Vector3(0f, 0f, 0.0001f),Quaternion.Euler(0f, 0f, 0.0001f) )as GameObject;
			obj.transform.parent = m_obj_Unit_Inven_Scroll_Grid.transform;
			obj.transform.localPosition = set_pos;
			obj.transform.localScale = new Vector3(1f,1f,1f);
			
			bool equip_check_flag = false;

			// A unit card is marked equipped when any entry in m_Unit_Equip_InfoList matches both
			// ids and has bAllies false.
			for(int j =0; j<m_Unit_Equip_InfoList.Count; j++){
				if(m_Unit_Equip_InfoList[j].UnitInfo.iStaticUnitId == Unit_List_Arr[i].iStaticUnitId
				   && m_Unit_Equip_InfoList[j].UnitInfo.iUnitId == Unit_List_Arr[i].iUnitId
				   && !m_Unit_Equip_InfoList[j].bAllies)
				{
					equip_check_flag = true;
				}
			}
			
			obj.GetComponent<Unit_Card>().SetCardFrame(obj);
			
			obj.GetComponent<Unit_Card>().SetInvenUnitInfo(Unit_List_Arr[i], equip_check_flag);
			GameObject super_Object = obj.GetComponent<Unit_Card>().m_Script_Inven_Unit;
			super_Object.GetComponent<UIDragPanelContents>().panel = m_obj_Unit_Inven_Scroll_Frame.GetComponent<UIPanel>();
			m_Card_Array.Add(obj);
		}
		
		if(list_count == 0)	{
			Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(true);
			LocalizeManager.instance.SetLocalTextKey(Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject,String_Define.T_String.TB_NO_CARD);
		} else {
			Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
		}

		// Here the grid receives the card array before UnitSetting, and the tab is passed back as
		// a UNIT_TAB.
		m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().EquipSetting();

		m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().UnitSetting((Game_Ui_Controller.UNIT_TAB)TapType);
		
		// Dragging is enabled only when the capped card count exceeds m_iScroll_Drag_Enable_Count.
		if(list_count > m_iScroll_Drag_Enable_Count){
			m_obj_Unit_Inven_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}else{
			m_obj_Unit_Inven_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}
	
	// 유닛 인벤토리 카드 출력
	public void Create_Inven_Unit_Setting_Equip_Frame( int Slot = 4)
	{
		int Att_Sum = 0;
		int HP_Sum = 0;
		
		EquipUnitSlot EquipSlot = new EquipUnitSlot();
		// Slot 0 is the hero, and slot i for i ≥ 1 maps to m_Unit_Equip_InfoList[i - 1], so length
		// counts the hero plus the listed units. For example, with Slot 4 and two list entries,
		// length is 3 and slot 4 is shown as empty.
		int length = m_Unit_Equip_InfoList.Count + 1;
		
		for(int i = 0; i < Slot; i++)
		{
			// If the hero's static id is not above 0, or a list entry's static id is -1 or below,
			// EquipSlot is not reassigned. It keeps the new EquipUnitSlot or the previous slot's
			// value.
			if(i == 0)
			{
				if(m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0){
					EquipSlot = m_Hero_Equip_Info;
				}
			}else if(i < length
			         && m_Unit_Equip_InfoList[i - 1].UnitInfo.iStaticUnitId > -1)
			{
				EquipSlot = m_Unit_Equip_InfoList[i - 1];
			}
			
			// Each slot rescans every transform under m_obj_In_Menu, including inactive ones, for
			// the "03_unit" group and then for the child named "_slot_1", "_slot_2" and so on.
			Transform[] inMenu_iteam_trans = m_obj_In_Menu.GetComponentsInChildren<Transform>(true);
			foreach(Transform iteam_item in inMenu_iteam_trans) {
				if(iteam_item.name == "03_unit") {
					Transform[] Soldier_trans = iteam_item.gameObject.GetComponentsInChildren<Transform>(true);
					foreach(Transform slot in Soldier_trans) {
						if(slot.name == "_slot_" + (i+1).ToString()) {

							if(i < length)
							{
								UnitTable table = TableManager.instance.GetUnitTableOnStaticId(EquipSlot.UnitInfo.iStaticUnitId);
								
								// A hero adds its table attack and HP plus its iUnitAddAtt and
								// iUnitAddHp bonuses. A non-hero multiplies the table values by
								// iUnitNumber, so 50 attack with 3 units adds 150.
								if(table.bHero == 1){
									int Attack = table.iAttack + EquipSlot.UnitInfo.iUnitAddAtt;
									int HP = table.iHP + EquipSlot.UnitInfo.iUnitAddHp;
									Att_Sum += Attack;
									HP_Sum += HP;
								}else{
									int Attack = table.iAttack * EquipSlot.UnitInfo.iUnitNumber;
									int HP = table.iHP * EquipSlot.UnitInfo.iUnitNumber;
									Att_Sum += Attack;
									HP_Sum += HP;
								}
								
								// Filled slots pass false as the third argument to
								// Set_Unit_Equip_Case_Setting and also store EquipSlot on the
								// slot's Soldier_Selete_Out_Controller.
								GameObject Equip_Unit = ArmyManager.instance.Set_Unit_Equip_Case_Setting(slot.gameObject, EquipSlot.UnitInfo, false, true);
								slot.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(EquipSlot);
								
								m_Unit_Equip_Setting_Image_Array.Add(Equip_Unit);
							}else{
								// Slots at or past length pass true as the third argument and get
								// no Setting_UnitInfo call.
								GameObject Equip_Unit = ArmyManager.instance.Set_Unit_Equip_Case_Setting(slot.gameObject, EquipSlot.UnitInfo, true, true);
								m_Unit_Equip_Setting_Image_Array.Add(Equip_Unit);
							}
						}
						
						// The leader and party captions are localized every time the scan reaches
						// them, once per slot.
						if(slot.name == "_Text_(Reader)"){
							LocalizeManager.instance.SetLocalTextKey(slot.gameObject, String_Define.T_String.TB_UNIT_LEADER);
						}
						
						if(slot.name == "_Text_(party)"){
							LocalizeManager.instance.SetLocalTextKey(slot.gameObject, String_Define.T_String.TB_UNIT_UNIT);
						}
					}
				}
				
			}			
		}
		
		// After all slots are processed, the attack and HP totals are written to the
		// "_Text_(Att)_data" and "_Text_(HP)_data" labels under "03_unit".
		Transform[] t_trans = m_obj_In_Menu.GetComponentsInChildren<Transform>(true);
		foreach(Transform super_Trans in t_trans) {
			if(super_Trans.name == "03_unit") {
				Transform[] st_trans = super_Trans.gameObject.GetComponentsInChildren<Transform>(true);
				foreach(Transform trns in st_trans) {
					if(trns.name == "_Text_(Att)_data") {
						trns.GetComponent<UILabel>().text = Att_Sum.ToString();
					}
					if(trns.name == "_Text_(HP)_data") {
						trns.GetComponent<UILabel>().text = HP_Sum.ToString();
					}
				}
				
			}
		}
	}
	
	// 스토리 유닛 인벤토리 카드 출력 
	public void Create_Story_Unit_Setting_Equip_Frame(int Solt = 4)
	{
		int Att_Sum = 0;
		int HP_Sum = 0;
		
		EquipUnitSlot EquipSlot = new EquipUnitSlot();
		// Slot-to-data mapping matches the army setting frame: slot 0 is the hero and slot i uses
		// list entry i - 1. Objects are looked up under "04_scenario_(new)".
		int length = m_Unit_Equip_InfoList.Count + 1;
		
		for(int i=0;i<Solt;i++)
		{
			if(i == 0)
			{
				if(m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0){
					EquipSlot = m_Hero_Equip_Info;
				}
			}else if(i < length
			         && m_Unit_Equip_InfoList[i - 1].UnitInfo.iStaticUnitId > -1)
			{
				EquipSlot = m_Unit_Equip_InfoList[i - 1];
			}
			
			Transform[] inMenu_iteam_trans = m_obj_In_Menu.GetComponentsInChildren<Transform>(true);
			foreach(Transform iteam_item in inMenu_iteam_trans) {
				if(iteam_item.name == "04_scenario_(new)") {
					Transform[] Soldier_trans = iteam_item.gameObject.GetComponentsInChildren<Transform>(true);
					foreach(Transform slot in Soldier_trans) {
						
						if(slot.name == "_slot_" + (i+1).ToString()) {
							if(i < length)
							{
								UnitTable table = TableManager.instance.GetUnitTableOnStaticId(EquipSlot.UnitInfo.iStaticUnitId);

								// Mastery adds a tenth of the base stat per mastery level, and the
								// total is multiplied by iUnitNumber.
								float mastery_attack = (float)table.iAttack / 10.0f * EquipSlot.UnitInfo.iUnitMastery;
								float mastery_hp = (float)table.iHP / 10.0f * EquipSlot.UnitInfo.iUnitMastery;
								
								int Attack = Mathf.RoundToInt(table.iAttack + mastery_attack) * EquipSlot.UnitInfo.iUnitNumber;
								// HP truncates the mastery bonus before rounding, while attack
								// rounds the float sum. For example, with base 15 and mastery 3,
								// attack is RoundToInt(19.5) = 20 but HP is 15 + (int)4.5 = 19,
								// each then multiplied by the unit count.
								int HP = Mathf.RoundToInt(table.iHP + (int)(mastery_hp))* EquipSlot.UnitInfo.iUnitNumber;
								
								Att_Sum += Attack;
								HP_Sum += HP;
								
								GameObject Equip_Unit = ArmyManager.instance.Set_Unit_Equip_Case_Setting(slot.gameObject, EquipSlot.UnitInfo, false, true);
								slot.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(EquipSlot);
								
								m_Unit_Equip_Setting_Image_Array.Add(Equip_Unit);
							}else{
								GameObject Equip_Unit = ArmyManager.instance.Set_Unit_Equip_Case_Setting(slot.gameObject, EquipSlot.UnitInfo, true, true);
								m_Unit_Equip_Setting_Image_Array.Add(Equip_Unit);
							}
						}
					}
				}
				
			}
		}
		
		Transform[] t_trans = m_obj_In_Menu.GetComponentsInChildren<Transform>(true);
		foreach(Transform super_Trans in t_trans) {
			if(super_Trans.name == "04_scenario_(new)") {
				// This GetComponentsInChildren call passes no argument, so only active descendants
				// are searched for the totals labels.
				Transform[] st_trans = super_Trans.gameObject.GetComponentsInChildren<Transform>();
				foreach(Transform trns in st_trans) {
					if(trns.name == "_Text_(Att)_data") {
						trns.gameObject.GetComponent<UILabel>().text = Att_Sum.ToString();
					}
					if(trns.name == "_Text_(HP)_data") {
						trns.gameObject.GetComponent<UILabel>().text = HP_Sum.ToString();
					}
				}
			}
		}
	}
	
	public int GetNowInvenSoldeirTab()
	{
		// Returns the tab stored by the last call to either inventory frame builder.
		return Inven_Soldier_Tab_Index;
	}
}
