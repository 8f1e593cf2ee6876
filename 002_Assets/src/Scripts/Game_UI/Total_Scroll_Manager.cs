/*
 * Builds the inventory's item scroll lists and fills the item stat panel. The two Create methods
 * each call Hide_Panel, instantiate one card prefab per item under a grid, point each card's drag
 * target at its frame's UIPanel, append the cards to the shared m_Card_Array, and enable dragging
 * only when the item count is above m_iScroll_Drag_Enable_Count. Item_Equip_State_Setting writes
 * the totals from ItemManager into labels found by name under m_obj_In_Menu.
 * Item_Equip_State_Setting_Info recomputes the equipped totals and a second total with a chosen
 * item swapped in, then writes each stat color-coded by the change. Item_Scroll_Reset moves the
 * scroll frame toward the equipped item, and the string helpers build newline-joined value and
 * name columns whose lines line up.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Total_Scroll_Manager : MonoBehaviour {
	
	//인벤아이템 스크롤뷰만듬
	public int Create_Inven_Item_Scroll_Frame(int Inven_Item_Tab)
	{
		
		Hide_Panel ();
		
		m_obj_Item_Scroll_Frame.gameObject.SetActive(true);
		
		// The stat labels are refreshed before any card is built, so the stat panel shows current
		// totals each time this list opens.
		Game_Ui_Controller.instance.ItemEquipSetting();
		Item_Equip_State_Setting ();
		
		//아이템을 가져옴.
		List<ItemManager.ItemDto>  m_CharaterStateInfoList;
		// The tab argument selects which items GetItemList returns, and the list is sorted in
		// place with SortingManager's comparison. Card i and the ItemSetting call below both see
		// this same order.
		m_CharaterStateInfoList = GetItemList(Inven_Item_Tab);
		m_CharaterStateInfoList.Sort( SortingManager.instance.ItemSort );
		
		// Stored so GetNowInvenItemTab can report which tab was last built.
		Inven_Item_Tab_Index = Inven_Item_Tab;
		
		
		int b=0;
		// At most 9 cards are built. For example, 14 items build 9 cards, but the method still
		// returns 14 and the drag check below also uses 14.
		int Max_Card_Count = m_CharaterStateInfoList.Count;
		if(Max_Card_Count > 9)//최대 카드 갯수
		{
			Max_Card_Count = 9;
		}
		// The != test ends the loop because Max_Card_Count is never negative and never above the
		// list count.
		for(int i=0;i!=Max_Card_Count;++i) 
		{
			
			int Station_Item_Id =  m_CharaterStateInfoList[i].iStaticItemId;
			long Server_Item_Id =  m_CharaterStateInfoList[i].iItemId;
			
			//가로형 테스트
			Vector3 Temp;
			// Cards are laid out left to right, spaced In_Scroll_Distance apart. If the distance
			// were 150, card i=2 would sit at local x 300.
			Temp = new Vector3(i*In_Scroll_Distance, 0, 0 );//i*XX 간격
			
			// The world position passed here does not last, because localPosition is set after the
			// card is reparented.
			GameObject temp_obj =  Instantiate(r_Inven_Item_Scroll_Item,new Vector3(0, 0, 0.0001F ),  Quaternion.Euler(0, 0, 0.0001F)) as GameObject;
			
			// Assigning transform.parent keeps the world transform. That is why localPosition and
			// localScale are set right after, so the card takes the grid's space and a scale of 1.
			temp_obj.transform.parent = m_obj_Item_Scroll_Grid.transform;
			temp_obj.transform.localPosition = Temp;
			temp_obj.transform.localScale = new Vector3(1f,1f,1f);
			
			// Pointing UIDragPanelContents at the frame's UIPanel makes a drag that starts on a
			// card scroll the whole frame.
			temp_obj.GetComponent<UIDragPanelContents>().panel = m_obj_Item_Scroll_Frame.GetComponent<UIPanel>();
			
			temp_obj.GetComponent<Item_Card>().SetItemInfo(m_CharaterStateInfoList[i]);//Character_Card로 적용가능
			
			
			//배열에 객체 담기
			m_Card_Array.Add(temp_obj);
		}
	
		//다담은 후 배열을 이벤트 목표 객체에 넘겨준다.
		m_obj_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().SetArray(m_Card_Array);
		// The grid gets both the card objects and the full sorted list. m_Card_Array is a shared
		// field that this method only appends to, so it holds whatever was added to it before this
		// call as well.
		m_obj_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ItemSetting(m_CharaterStateInfoList);
		
		
		
		
		//아이템 개수가 m_iScroll_Drag_Enable_Count 개수보다 작을때와 아닐 때 를 구분
		if((int)m_CharaterStateInfoList.Count > (int)m_iScroll_Drag_Enable_Count)
		{
			// Dragging is on only when the count is strictly greater than the threshold. A count
			// equal to m_iScroll_Drag_Enable_Count leaves the panel fixed.
			m_obj_Item_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Item_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
		
	
		// Returns the full item count, not the number of cards built.
		return m_CharaterStateInfoList.Count;
	}
	
	//인벤 아이템 아이템 사용 창 여는 함수
	public void Create_Inven_UseItem_Scroll_Frame()
	{
		Hide_Panel ();
		// This view uses m_AllItemInfoList as is, without a tab filter or sorting, and builds a
		// card for every entry with no cap.
		m_obj_In_Frame.gameObject.SetActive(true);
		List<ItemManager.ItemDto> UseItemList;
		UseItemList = ItemManager.instance.m_AllItemInfoList;
		//UI세팅_아이템 사용창
		int UseLevel = Game_Ui_Controller.instance.GetLevel();
		
		
		
		
		int b=0;
		for(int i=0;i<UseItemList.Count;++i) 
		{
			
			int Station_Item_Id =  UseItemList[i].iStaticItemId;
			long Server_Item_Id =  UseItemList[i].iItemId;
			
			//가로형 테스트
			Vector3 Temp;
			// Uses the same horizontal spacing rule as the item list: card i sits at
			// i*In_Scroll_Distance.
			Temp = new Vector3(i*In_Scroll_Distance, 0, 0 );//i*XX 간격
			
			GameObject temp_obj =  Instantiate(r_Inven_Item_Scroll_Item,new Vector3(0, 0, 0.0001F ),  Quaternion.Euler(0, 0, 0.0001F)) as GameObject;
			
			// Cards go under m_obj_In_Grid and drag m_obj_In_Frame, the other frame that this
			// method activated.
			temp_obj.transform.parent = m_obj_In_Grid.transform;
			temp_obj.transform.localPosition = Temp;
			temp_obj.transform.localScale = new Vector3(1f,1f,1f);
			
			temp_obj.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
			//UI 셋팅
			temp_obj.GetComponent<Item_Info_Controller>().Set_Item_Info(UseItemList[i]);//Character_Card로 적용가능
			temp_obj.GetComponent<Item_Info_Controller>().Push_Flag (false);
			
			// The use-item table row is looked up by static ID. Its rank picks the name color and
			// the rank frame prefab, and its level and name feed the labels.
			UseItemTable m_UseItemTable = TableManager.instance.GetUseItemTableOnStaticId(Station_Item_Id);
			int ItemRank = m_UseItemTable.iItemRank;
		
			// GetComponentsInChildren without the includeInactive argument returns the card itself
			// and its active descendants only. Each transform is then matched by exact name.
			Transform[] temp_Arry_info = temp_obj.GetComponentsInChildren<Transform>();
			foreach(Transform point_obj in temp_Arry_info)
			{
				if(point_obj.name == "Label(Name)")
				{
					//강화 수치가 +0이 아닌 아이템의 경우.
					if(UseItemList[i].iItemMastery > 0){
						// An item with mastery 3 shows the rank color prefix, then "+3 ", then the
						// name. Mastery 0 shows the name with no plus part.
						point_obj.GetComponent<UILabel>().text =  ItemManager.instance.ItemRankColor(ItemRank, false)+ "+" + UseItemList[i].iItemMastery + " " + m_UseItemTable.szName;
					}
					else{
						point_obj.GetComponent<UILabel>().text =  ItemManager.instance.ItemRankColor(ItemRank, false)+ m_UseItemTable.szName;
					}
				}
				
				// When the user is below the item's required level, the level label shows the
				// localized need-level text plus the level, and the info label is removed.
				// Otherwise the level label is removed.
				if(UseLevel < m_UseItemTable.iLevel)
				{
					if(point_obj.name == "Label(level)")
					{
						point_obj.GetComponent<UILabel>().text =LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " "+ m_UseItemTable.iLevel.ToString()  ;
					}
					if(point_obj.name == "Label(info)")
					{
						// Destroy takes effect at the end of the frame, so later name checks on
						// this same transform still run in this pass. For example, "Label(info)"
						// still gets its text set below.
						Destroy(point_obj.gameObject);
					}
				}
				else
				{
					if(point_obj.name == "Label(level)")
					{
						Destroy(point_obj.gameObject);
					}
				}
				
				if(point_obj.name == "Label(Option)")
				{
					// The value column and the name column come from two helpers that use the same
					// stat order and positivity tests, so line n of one belongs to line n of the
					// other.
					point_obj.GetComponent<UILabel>().text =  Get_Item_Total_Option(Station_Item_Id);//아이템 옵션들 모두 담음.
					LocalizeManager.instance.SetLaocalizeFont(point_obj.gameObject);
				}
				
				if(point_obj.name == "Label(Option_Name)")
				{
					point_obj.GetComponent<UILabel>().text =  Get_Item_Total_Option_Name(Station_Item_Id); // 아이템 옵션명 모두 담음.
					LocalizeManager.instance.SetLaocalizeFont(point_obj.gameObject);
				}
				
				//아이템 보유개수 
				if(point_obj.name == "Label(info)")
				{
					// The owned count is passed as extra text after the localized key, with a
					// leading space.
					LocalizeManager.instance.SetLocalTextKey (point_obj.gameObject, string.Empty, String_Define.T_String.TB_ITEM_HAVEITEM," " + UseItemList[i].iItemNumber.ToString());
				}
				
				//세팅
				//대상 버튼에 #번호 값을 보내줌.
				if(point_obj.name == "bt_equip")
				{
					// The equip button gets both the static table ID and the server's unique ID,
					// and its drag target is set so that dragging on the button still scrolls the
					// frame.
					point_obj.GetComponent<Item_Equip_Button>().Set_Item_Equip_Static_Number(Station_Item_Id );
					point_obj.GetComponent<Item_Equip_Button>().Set_Item_Equip_Server_Unique_Number(Server_Item_Id);
					point_obj.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
				}
				//장착 해제
				if(point_obj.name == "bt_clear")
				{
					point_obj.GetComponent<Item_UnEquip_Button>().Set_Item_UnEquip_Static_Number(Station_Item_Id );
					point_obj.GetComponent<Item_UnEquip_Button>().Set_Item_UnEquip_Server_Unique_Number(Server_Item_Id);
					point_obj.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
				}
				
				if(point_obj.name == "bt_sell")
				{
					// Selling is not offered in this view, so the sell button is removed from each
					// card.
					Destroy(point_obj.gameObject);
				}
				
				
				//등급에 대한 테두리 캐릭터 등급처럼
				if(point_obj.name == "_icon")
				{
					// The frame prefab path is built from the rank. Rank 3 gives
					// "Prefab/UI/ItemRank/3_Item_case". Resources.Load returns null when no asset
					// exists at that path, so each rank used needs a matching prefab.
					GameObject Rank_Case = Resources.Load ("Prefab/UI/ItemRank/"+ItemRank.ToString()+"_Item_case")  as GameObject;
					GameObject temp_frame = Instantiate(Rank_Case,new Vector3(0, 0, 0.0001F ),  Quaternion.Euler(0, 0, 0.0001F)) as GameObject;
					
					temp_frame.transform.parent = point_obj.transform;
					// The copied frame takes the prefab's own local position and scale, so it sits
					// on the icon the way the prefab was authored.
					temp_frame.transform.localPosition  = Rank_Case.gameObject.transform.localPosition;
					temp_frame.transform.localScale = Rank_Case.gameObject.transform.localScale;
					
					ItemManager.instance.UseItemInfoView(point_obj, Station_Item_Id);
				}
				
				
				
			}//foreach
			//장착버튼과 장착해제 버튼을 나타내지않음.
			Transform[] temp_Arry_info2 = temp_obj.GetComponentsInChildren<Transform>();
			// A second pass deactivates the equip and unequip buttons after the first pass wired
			// their IDs. SetActiveRecursively turns off each button's whole subtree.
			foreach(Transform point_obj in temp_Arry_info2)
			{
				if(point_obj.name == "bt_clear")
				{
					point_obj.gameObject.SetActiveRecursively(false);
				}
				if(point_obj.name == "bt_equip")
				{
					point_obj.gameObject.SetActiveRecursively(false);
				}
			}
			
			//등급 마름모
			GameObject DLRL = Ui_Link.instance.m_Card_Back;
			// A copy of the shared card-back prefab from Ui_Link is parented under the card with
			// the prefab's local position, scale and rotation.
			GameObject temp_back = Instantiate(DLRL,new Vector3(0, 0, 0.0001F ),  Quaternion.Euler(0, 0, 0.0001F)) as GameObject;
			
			temp_back.transform.parent = temp_obj.transform;
			temp_back.transform.localPosition  = DLRL.gameObject.transform.localPosition;
			temp_back.transform.localScale = DLRL.gameObject.transform.localScale;
			temp_back.transform.localRotation = DLRL.gameObject.transform.localRotation; 
			
			
			//----------------------
			//각 배목들 제거
			Transform[] temp_back_Arry_info2 = temp_back.GetComponentsInChildren<Transform>();
			// The named parts are removed from this copy only. The prefab in Ui_Link is not
			// touched, because Destroy targets the instantiated children.
			foreach(Transform point_obj in temp_back_Arry_info2)
			{
				if(point_obj.name == "line_unit")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_line_unit")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_line_0")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_line_1")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_line_2")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_line_3")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "line_1")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "line_2")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "line_3")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "equip_Item")
				{
					Destroy(point_obj.gameObject);
				}
				
				if(point_obj.name == "list_back_unit")
				{
					Destroy(point_obj.gameObject);
				}
				
				
				
				
			}//foreach
			
			
			//배열에 객체 담기
			m_Card_Array.Add(temp_obj);
		}
		
		//아이템 개수가 m_iScroll_Drag_Enable_Count 개수보다 작을때와 아닐 때 를 구분
		if((int)UseItemList.Count > (int)m_iScroll_Drag_Enable_Count)
		{
			// Uses the same strict greater-than threshold as the item list, applied to the full
			// list count.
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
		
	}
	
	/// <summary>
	/// Reads the summed stats from ItemManager.GetTotalItemState and writes them into the stat
	/// labels.
	/// </summary>
	public void Item_Equip_State_Setting ()
	{
		BattleUserManager.BattleUserInfo Equip_Item_Force;
		
		Equip_Item_Force = ItemManager.instance.GetTotalItemState();
		
		
		Transform[] temp_Arry_info = m_obj_In_Menu.GetComponentsInChildren<Transform>();
		foreach(Transform point_obj in temp_Arry_info)
		{
			// The label writes run once for each active transform named "02_item". The inner
			// search covers all of m_obj_In_Menu, including inactive objects because of the true
			// argument, and is not limited to the "02_item" subtree.
			if(point_obj.name == "02_item")
			{
				Transform[] temp_Arry_info2 = m_obj_In_Menu.GetComponentsInChildren<Transform>(true);
				
				
				foreach(Transform point_obj2 in temp_Arry_info2)
				{
					if(point_obj2.name == "_Text_(level)")
					{
						point_obj2.GetComponent<UILabel>().text =UserManager.instance.UserInfoValue.iUserLevel.ToString();
					}
					if(point_obj2.name == "_Text_(Att)_data")
					{
						point_obj2.GetComponent<UILabel>().text =Equip_Item_Force.fAttack.ToString();
					}
					if(point_obj2.name == "_Text_(SPL)_data")
					{
						point_obj2.GetComponent<UILabel>().text =Equip_Item_Force.fSpell.ToString();
					}
					if(point_obj2.name == "_Text_(DEF)_data")
					{
						// Defense and magic resistance are shown scaled by 0.01 with a percent
						// sign. For example, fDefense 1250 shows "12.5%".
						point_obj2.GetComponent<UILabel>().text =(Equip_Item_Force.fDefense*0.01).ToString()+"%";
					}
					if(point_obj2.name == "_Text_(SPD)_data")
					{
						point_obj2.GetComponent<UILabel>().text =Equip_Item_Force.fFirstStrike.ToString();
					}
					if(point_obj2.name == "_Text_(RES)_data")
					{
						point_obj2.GetComponent<UILabel>().text =(Equip_Item_Force.fMagicRes*0.01).ToString()+"%";
					}
					if(point_obj2.name == "_Text_(HP)_data")
					{
						point_obj2.GetComponent<UILabel>().text =Equip_Item_Force.fHP.ToString();
					}
				}
				
			}
		}
	 }
	
	/// <summary>
	/// Builds two stat totals, one for the items now equipped and one with the chosen item swapped
	/// into its type's place, and colors each stat label by how the second total compares with the
	/// first.
	/// </summary>
	public void Item_Equip_State_Setting_Info (ItemManager.ItemDto ItemInfo)
	{
		
		//1. 장착중인 아이템 스텟치들을 가져옴.
		//2. 장착하려는 아이템 스텟치들을 가져옴.
		//3. 스텟치 비교후 증감 계산.
		
		BattleUserManager.BattleUserInfo Equip_Item_Force;
		Equip_Item_Force = new BattleUserManager.BattleUserInfo();
		
		//장착중인 아이템 계산.
		
		List<ItemManager.ItemDto> TemporaryItemList;
		TemporaryItemList = ItemManager.instance.GetInstallItemInfo();
		
		foreach(ItemManager.ItemDto CatchItem in TemporaryItemList)
		{
			float casting_Mastery = (float)CatchItem.iItemMastery; //강화수치
			
			ItemManager.DropItemTable ItemForceValue;
			int CasingID = CatchItem.iStaticItemId;
			ItemForceValue = ItemManager.instance.FindDropItemCacheInfo(CasingID);
			
			// The first five stats take the base value times (1 + 0.1 × mastery), with the mastery
			// value as a floor. Attack 40 at mastery 5 gives 40 × 1.5 = 60, and attack 0 at
			// mastery 5 gives 5. The other five stats have no floor, so a base of 0 stays 0.
			Equip_Item_Force.fAttack += Mathf.Max(ItemForceValue.iAttack * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery );
			Equip_Item_Force.fFirstStrike += Mathf.Max(ItemForceValue.iFirstStrike * (float)( 1+(0.1f)*casting_Mastery ), casting_Mastery);
			Equip_Item_Force.fDefense += Mathf.Max(ItemForceValue.iDefense *(float)( 1+(0.1f)*casting_Mastery ),casting_Mastery );
			Equip_Item_Force.fHP += Mathf.Max(ItemForceValue.iHP * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery);
			Equip_Item_Force.fSpell += Mathf.Max(ItemForceValue.iSpell * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery);
			
			Equip_Item_Force.fMagicRes += (float)ItemForceValue.iMagicRes * (float)( 1+(0.1f)*casting_Mastery );
			Equip_Item_Force.fAvoid += (float)ItemForceValue.iAvoid * (float)( 1+(0.1f)*casting_Mastery );
			Equip_Item_Force.fAttackCrit += (float)ItemForceValue.iCritical * (float)( 1+(0.1f)*casting_Mastery );
			Equip_Item_Force.fAccuracy += (float)ItemForceValue.iAccuracy * (float)( 1+(0.1f)*casting_Mastery );
			Equip_Item_Force.fElasticity += (float)ItemForceValue.iElasticity * (float)( 1+(0.1f)*casting_Mastery );
		}
		
		//장착중인 아이템 스텟치들은 가져옴.
		//-----------------
		
		
		
		//비교해야할 아이템 스텟치들 정함.
		int Now_Equip_Count = 0; //동일한 아이템 타입이 있는지 카운트함.
		// CompareForce starts at zero and is filled by walking the equipped items again, using the
		// same formula as above.
		BattleUserManager.BattleUserInfo CompareForce; //비교하는 스텟치들만 담는 구조체
		CompareForce = new BattleUserManager.BattleUserInfo();
		
		
		float casting_Mastery_click = (float)ItemInfo.iItemMastery;
		ItemManager.DropItemTable ItemForceValue_Click;
		int CasingID_Click = ItemInfo.iStaticItemId;
		ItemForceValue_Click = ItemManager.instance.FindDropItemCacheInfo(CasingID_Click);
		
		foreach(ItemManager.ItemDto CatchItem in TemporaryItemList)
		{
			float casting_Mastery = (float)CatchItem.iItemMastery; //강화수치
			
			ItemManager.DropItemTable ItemForceValue;
			int CasingID = CatchItem.iStaticItemId;
			ItemForceValue = ItemManager.instance.FindDropItemCacheInfo(CasingID);
			
			// When an equipped item has the chosen item's type, the chosen item's stats, scaled by
			// its own mastery, are added in its place, and the match is counted. Any other
			// equipped item contributes its own stats unchanged.
			if(ItemForceValue.iType == ItemForceValue_Click.iType)
			{
				CompareForce.fAttack += Mathf.Max(ItemForceValue_Click.iAttack * (float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click );
				CompareForce.fFirstStrike += Mathf.Max(ItemForceValue_Click.iFirstStrike * (float)( 1+(0.1f)*casting_Mastery_click ), casting_Mastery_click);
				CompareForce.fDefense += Mathf.Max(ItemForceValue_Click.iDefense *(float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click );
				CompareForce.fHP += Mathf.Max(ItemForceValue_Click.iHP * (float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click);
				CompareForce.fSpell += Mathf.Max(ItemForceValue_Click.iSpell * (float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click);
				
				
				CompareForce.fMagicRes += (float)ItemForceValue_Click.iMagicRes * (float)( 1+(0.1f)*casting_Mastery_click );
				CompareForce.fAvoid += (float)ItemForceValue_Click.iAvoid * (float)( 1+(0.1f)*casting_Mastery_click );
				CompareForce.fAttackCrit += (float)ItemForceValue_Click.iCritical * (float)( 1+(0.1f)*casting_Mastery_click );
				CompareForce.fAccuracy += (float)ItemForceValue_Click.iAccuracy * (float)( 1+(0.1f)*casting_Mastery_click );
				CompareForce.fElasticity += (float)ItemForceValue_Click.iElasticity * (float)( 1+(0.1f)*casting_Mastery_click );
				
				Now_Equip_Count +=1;
			}
			else//해당 타입에 없었다고 생각하여, 고로 해당위치에 착용되어 있는 전체 스텟치들 다 누적, 만약 다 누적한후에도 4개중 동일한 타입이 없다면, 해당 스텟치들 다 넣어줌
			{
				CompareForce.fAttack += Mathf.Max(ItemForceValue.iAttack * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery );
				CompareForce.fFirstStrike += Mathf.Max(ItemForceValue.iFirstStrike * (float)( 1+(0.1f)*casting_Mastery ), casting_Mastery);
				CompareForce.fDefense += Mathf.Max(ItemForceValue.iDefense *(float)( 1+(0.1f)*casting_Mastery ),casting_Mastery );
				CompareForce.fHP += Mathf.Max(ItemForceValue.iHP * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery);
				CompareForce.fSpell += Mathf.Max(ItemForceValue.iSpell * (float)( 1+(0.1f)*casting_Mastery ),casting_Mastery);
				
				CompareForce.fMagicRes += (float)ItemForceValue.iMagicRes * (float)( 1+(0.1f)*casting_Mastery );
				CompareForce.fAvoid += (float)ItemForceValue.iAvoid * (float)( 1+(0.1f)*casting_Mastery );
				CompareForce.fAttackCrit += (float)ItemForceValue.iCritical * (float)( 1+(0.1f)*casting_Mastery );
				CompareForce.fAccuracy += (float)ItemForceValue.iAccuracy * (float)( 1+(0.1f)*casting_Mastery );
				CompareForce.fElasticity += (float)ItemForceValue.iElasticity * (float)( 1+(0.1f)*casting_Mastery );
				
			}
		}
		
		// When no equipped item shares the chosen item's type, its stats are added on top of
		// everything equipped, as if it filled an empty slot.
		if(Now_Equip_Count == 0)
		{
			CompareForce.fAttack += Mathf.Max(ItemForceValue_Click.iAttack * (float)( 1+(0.1f)*casting_Mastery_click ), casting_Mastery_click);
			CompareForce.fFirstStrike += Mathf.Max(ItemForceValue_Click.iFirstStrike * (float)( 1+(0.1f)*casting_Mastery_click ), casting_Mastery_click);
			CompareForce.fDefense += Mathf.Max(ItemForceValue_Click.iDefense *(float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click );
			CompareForce.fHP += Mathf.Max(ItemForceValue_Click.iHP * (float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click);
			CompareForce.fSpell += Mathf.Max(ItemForceValue_Click.iSpell * (float)( 1+(0.1f)*casting_Mastery_click ),casting_Mastery_click);
			
			
			CompareForce.fMagicRes += (float)ItemForceValue_Click.iMagicRes * (float)( 1+(0.1f)*casting_Mastery_click );
			CompareForce.fAvoid += (float)ItemForceValue_Click.iAvoid * (float)( 1+(0.1f)*casting_Mastery_click );
			CompareForce.fAttackCrit += (float)ItemForceValue_Click.iCritical * (float)( 1+(0.1f)*casting_Mastery_click );
			CompareForce.fAccuracy += (float)ItemForceValue_Click.iAccuracy * (float)( 1+(0.1f)*casting_Mastery_click );
			CompareForce.fElasticity += (float)ItemForceValue_Click.iElasticity * (float)( 1+(0.1f)*casting_Mastery_click );
			
		}
		
		//비교해야할 아이템 스텟치들은 가져옴.
		//-----------------
		//UI부착
		Transform[] temp_Arry_info = m_obj_In_Menu.GetComponentsInChildren<Transform>();
		foreach(Transform point_obj in temp_Arry_info)
		{
			if(point_obj.name == "02_item")
			{
				// Unlike Item_Equip_State_Setting, this search passes no includeInactive argument,
				// so only active labels are updated.
				Transform[] temp_Arry_info2 = m_obj_In_Menu.GetComponentsInChildren<Transform>();
				
				
				foreach(Transform point_obj2 in temp_Arry_info2)
				{	//기본
					if(point_obj2.name == "_Text_(level)")
					{
						point_obj2.GetComponent<UILabel>().text =UserManager.instance.UserInfoValue.iUserLevel.ToString();
					}
					// Labels info1 through info8 get localized stat names. info9 and info10 below
					// get values only.
					if(point_obj2.name == "_Text_(info1)")//데이터 값
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_ATTACK);
					}
					if(point_obj2.name == "_Text_(info2)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER);
					}
					if(point_obj2.name == "_Text_(info3)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_DEFENSE);
					}
					if(point_obj2.name == "_Text_(info4)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_SPEED);
					}
					if(point_obj2.name == "_Text_(info5)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE);
					}
					if(point_obj2.name == "_Text_(info6)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_CRITICAL);
					}
					if(point_obj2.name == "_Text_(info7)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_ACCURACY);
					}
					if(point_obj2.name == "_Text_(info8)")
					{
						LocalizeManager.instance.SetLocalTextKey(point_obj2.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
					}
					
					// Each data label shows the CompareForce value: one color tag prefix when it
					// is higher than the equipped total, no prefix when equal, and another color
					// tag when lower. The continue moves to the next transform once a label is
					// written.
					if(point_obj2.name == "_Text_(info1)_data")
					{
						if(Equip_Item_Force.fAttack < CompareForce.fAttack)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+CompareForce.fAttack.ToString();
							continue;
						}
						else if(Equip_Item_Force.fAttack == CompareForce.fAttack)
						{
							point_obj2.GetComponent<UILabel>().text =CompareForce.fAttack.ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+CompareForce.fAttack.ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info2)_data")
					{
						if(Equip_Item_Force.fSpell < CompareForce.fSpell)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+CompareForce.fSpell.ToString();
							continue;
						}
						else if(Equip_Item_Force.fSpell == CompareForce.fSpell)
						{
							point_obj2.GetComponent<UILabel>().text =CompareForce.fSpell.ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+CompareForce.fSpell.ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info3)_data")
					{
						if(Equip_Item_Force.fDefense < CompareForce.fDefense)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+CompareForce.fDefense.ToString();
							continue;
						}
						else if(Equip_Item_Force.fDefense == CompareForce.fDefense)
						{
							point_obj2.GetComponent<UILabel>().text =CompareForce.fDefense.ToString();
							continue;
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+CompareForce.fDefense.ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info4)_data")
					{
						if(Equip_Item_Force.fFirstStrike < CompareForce.fFirstStrike)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+CompareForce.fFirstStrike.ToString();
							continue;
						}
						else if(Equip_Item_Force.fFirstStrike == CompareForce.fFirstStrike)
						{
							point_obj2.GetComponent<UILabel>().text =CompareForce.fFirstStrike.ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+CompareForce.fFirstStrike.ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info5)_data")
					{
						if(Equip_Item_Force.fMagicRes < CompareForce.fMagicRes)
						{
							// Magic resistance, critical, accuracy, avoid and elasticity are shown
							// scaled by 0.01 with no percent sign here. For example, 250 shows
							// "2.5".
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+(CompareForce.fMagicRes*0.01).ToString();
							continue;
						}
						else if(Equip_Item_Force.fMagicRes == CompareForce.fMagicRes)
						{
							point_obj2.GetComponent<UILabel>().text =(CompareForce.fMagicRes*0.01).ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+(CompareForce.fMagicRes*0.01).ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info6)_data")
					{
						if(Equip_Item_Force.fAttackCrit < CompareForce.fAttackCrit)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+(CompareForce.fAttackCrit*0.01).ToString();
							continue;
						}
						else if(Equip_Item_Force.fAttackCrit == CompareForce.fAttackCrit)
						{
							point_obj2.GetComponent<UILabel>().text =(CompareForce.fAttackCrit*0.01).ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+(CompareForce.fAttackCrit*0.01).ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info7)_data")
					{
						if(Equip_Item_Force.fAccuracy < CompareForce.fAccuracy)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+(CompareForce.fAccuracy*0.01).ToString();
							continue;
						}
						else if(Equip_Item_Force.fAccuracy == CompareForce.fAccuracy)
						{
							point_obj2.GetComponent<UILabel>().text =(CompareForce.fAccuracy*0.01).ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+(CompareForce.fAccuracy*0.01).ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info8)_data")
					{
						if(Equip_Item_Force.fHP < CompareForce.fHP)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+CompareForce.fHP.ToString();
							continue;
						}
						else if(Equip_Item_Force.fHP == CompareForce.fHP)
						{
							point_obj2.GetComponent<UILabel>().text =CompareForce.fHP.ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+CompareForce.fHP.ToString();
							continue;
						}
					}
					//기본값
					if(point_obj2.name == "_Text_(info9)_data")
					{
						if(Equip_Item_Force.fAvoid < CompareForce.fAvoid)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+(CompareForce.fAvoid*0.01).ToString();
							continue;
						}
						else if(Equip_Item_Force.fAvoid == CompareForce.fAvoid)
						{
							point_obj2.GetComponent<UILabel>().text =(CompareForce.fAvoid*0.01).ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+(CompareForce.fAvoid*0.01).ToString();
							continue;
						}
					}
					if(point_obj2.name == "_Text_(info10)_data")
					{
						if(Equip_Item_Force.fElasticity < CompareForce.fElasticity)
						{
							point_obj2.GetComponent<UILabel>().text ="[00FF00]"+(CompareForce.fElasticity*0.01).ToString();
							continue;
						}
						else if(Equip_Item_Force.fElasticity == CompareForce.fElasticity)
						{
							point_obj2.GetComponent<UILabel>().text =(CompareForce.fElasticity*0.01).ToString();
							continue;
						
						}
						else
						{
							point_obj2.GetComponent<UILabel>().text ="[FF6700]"+(CompareForce.fElasticity*0.01).ToString();
							continue;
						}
					}
				}
				
			}
		}
		
		
	}
	
	
	//인벤 아이템창에서 왼쪽 스크롤 드레그 이동 방지 스크립트
	public void Item_Scroll_Reset(int Inven_Item_Tab)
	{
		List<ItemManager.ItemDto> TemporaryItemList;
		// Works from the full item list, not the tab list, and ignores the tab argument.
		TemporaryItemList = ItemManager.instance.m_AllItemInfoList;
		
		int index = -1;
		int pos_x = 0;
		int pos_y = 0;
		
		
		//현재 앪이템의 장착중인 아이템 인덱스 구함
		for(int i=0;i!=TemporaryItemList.Count;++i)
		{
			// The loop keeps the last equipped index, so if several items are equipped, the one
			// nearest the end wins.
			if(TemporaryItemList[i].bItemEquip == true)
			{
				index = i;
			}
		}
		
		//현재 ㅈ아이템중 그 인덱스 값이 -1이 아니면 바로 여기서 인 즉 null값은 아님.
		if(index != -1)
		{
			//현재 그 인덱스가 List의 최대 개수와 같으면 리셋할 필요 없음 해당 아이템을 찾아서 창을 이동시켜서 나타나게 하면됨.
			if(index == TemporaryItemList.Count)
			{
				
			}
			//인덱스명이 List최대 개수보다 작음.
			else if(index+1 < TemporaryItemList.Count)
			{
				// The frame scrolls only when the equipped item is past the drag threshold and is
				// not the last entry. With threshold 4, distance 150 and index 5: 6 > 4, so pos_x
				// = 150 × 4 = 600.
				if(index+1 > m_iScroll_Drag_Enable_Count)
				{
					pos_x = In_Scroll_Distance *(index-1);
				// pos_y is just the negation of pos_x. With 600 it becomes -600, which moves the
				// frame left while the panel's scroll offset moves right by the same amount.
				pos_y = pos_x - (pos_x*2);
				}
				else
				{
					pos_x = 0;
					pos_y = 0;
				}
			}
		}
		else//현재 장착중인 아이텤이 없으니 그 리스트를 가져와서 맨왼쪽부터 이끌어냄
		{
			// With nothing equipped, the list starts from the left end.
			pos_x = 0;
			pos_y = 0;
		}
		
		// The frame is moved on x by pos_y at a fixed y of -6, and the same offset is handed to
		// the panel through Set_Scroll_Pos_X, so the two stay in step.
		m_obj_Item_Scroll_Frame.transform.localPosition = new Vector3(pos_y,-6,0);
		m_obj_Item_Scroll_Frame.GetComponent<UIPanel>().Set_Scroll_Pos_X(pos_x);
	}
	
	
	public int GetNowInvenItemTab()
	{
		// Returns the tab that Create_Inven_Item_Scroll_Frame last stored.
		return Inven_Item_Tab_Index;
	}
	
	public string Get_Item_Total_Option(int ItemID)
	{
		ItemManager.DropItemTable ItemForceValue;
		// Builds one line per positive stat, in this order: attack, speed, defense, HP, magic
		// resistance, avoid, critical. The last three are divided by 100 and given a percent sign.
		// For example, iMagicRes 250 gives "2.5%". Zero or negative stats add no line.
		ItemForceValue = ItemManager.instance.FindDropItemCacheInfo(ItemID);

		int Attack = ItemForceValue.iAttack; //공격력 수치
		int Speed = ItemForceValue.iFirstStrike; //속도 수치
		int Defence = ItemForceValue.iDefense; //방어력 수치
		int MaxHp = ItemForceValue.iHP; //HP 수치
		float Magic_Regist =ItemForceValue.iMagicRes / 100f;
		float Avoid =ItemForceValue.iAvoid / 100f;
		float Cartiong =ItemForceValue.iCritical / 100f;
		
		
		string Result_Option = string.Empty;

		
		if(Attack > 0) 	Result_Option += Attack.ToString()+"\n";
		if(Speed > 0) 	Result_Option += Speed.ToString()+"\n";
		if(Defence > 0) Result_Option += Defence.ToString()+"\n";
		if(MaxHp > 0)	Result_Option += MaxHp.ToString()+"\n";
		if(Magic_Regist > 0.0F) 	Result_Option += Magic_Regist.ToString()+"%\n";
		if(Avoid > 0.0F)		Result_Option += Avoid.ToString()+"%\n";
		if(Cartiong > 0.0F)		Result_Option += Cartiong.ToString()+"%\n";


		return Result_Option;
	}
	public string Get_Item_Total_Option_Name(int ItemID)
	{
		// Pairs with Get_Item_Total_Option. An item with attack 30 and avoid 150 yields values
		// "30\n1.5%\n" and the localized attack and avoid names as two matching lines. The integer
		// tests here agree with the float tests there because dividing by 100 does not change the
		// sign.
		ItemManager.DropItemTable ItemForceValue = ItemManager.instance.FindDropItemCacheInfo(ItemID);
		string Result_Option_Name = string.Empty;
		
		// Get_Item_Total_Option의 수치 줄과 같은 순서, 같은 조건
		if(ItemForceValue.iAttack > 0) 	Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ATTACK)+"\n";
		if(ItemForceValue.iFirstStrike > 0) 	Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_SPEED)+"\n";
		if(ItemForceValue.iDefense > 0) Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_DEFENSE)+"\n";
		if(ItemForceValue.iHP > 0)	Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_HP)+"\n";
		if(ItemForceValue.iMagicRes > 0) 	Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE)+"\n";
		if(ItemForceValue.iAvoid > 0)		Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_AVOID)+"\n";
		if(ItemForceValue.iCritical > 0)		Result_Option_Name += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_CRITICAL)+"\n";
		
		return Result_Option_Name;
	}
	
	
	//아이템 착용시 스텟치 패널에 띄우기 위한 함수
	public string  Get_Item_Option(int ItemID)
	{
		
		ItemManager.DropItemTable ItemForceValue;
		// Unlike Get_Item_Total_Option, this always produces seven lines in fixed order, zero
		// values included, so each line keeps a fixed position in the stat panel.
		ItemForceValue = ItemManager.instance.FindDropItemCacheInfo(ItemID);

		int Attack = ItemForceValue.iAttack; //공격력 수치
		int Speed = ItemForceValue.iFirstStrike; //속도 수치
		int Defence = ItemForceValue.iDefense; //방어력 수치
		int MaxHp = ItemForceValue.iHP; //HP 수치
		float Magic_Regist =ItemForceValue.iMagicRes / 100f;
		float Avoid =ItemForceValue.iAvoid / 100f;
		float Cartiong =ItemForceValue.iCritical / 100f;
		
		
		string Result_Option = string.Empty;

		Result_Option += Attack.ToString()+"\n";
		Result_Option += Speed.ToString()+"\n";
		Result_Option += Defence.ToString()+"\n";
		Result_Option += MaxHp.ToString()+"\n";

		// The percent sign is added only to positive values. An avoid of 0 yields "0" on its own
		// line, and an avoid of 150 yields "1.5%".
		if(Magic_Regist > 0.0F) 	Result_Option += Magic_Regist.ToString()+"%\n"; else Result_Option += Magic_Regist.ToString()+"\n";
		if(Avoid > 0.0F)			Result_Option += Avoid.ToString()+"%\n";		else Result_Option += Avoid.ToString()+"\n";
		if(Cartiong > 0.0F)			Result_Option += Cartiong.ToString()+"%\n";		else Result_Option += Cartiong.ToString()+"\n";


		return Result_Option;
		
	}//아이템 착용시 스텟치 패널에 띄우기 위한 함수
	
	
	
	
}
