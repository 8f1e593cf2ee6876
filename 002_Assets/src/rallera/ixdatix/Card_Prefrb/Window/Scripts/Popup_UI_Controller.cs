/*
 * Builds the sliding detail popup that opens when a card or item is picked. A copy of the tapped
 * card is tweened out of the shared move frame while an info scroll slides in beside it.
 * Set_Item_Popup handles inventory items (sell, equip, unequip, info and honor shop) and keeps
 * their ids in m_Popup_Item_Info. Set_New_Popup handles purchases, buildings, map extension,
 * troops, arena and story; it keeps its numbers in the m_Static_* fields and uses
 * Setting_Build_CardInfo for building text. Both walk the instantiated hierarchy by child name, so
 * the prefab's node names are what the code depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Popup_UI_Controller : MonoBehaviour
{
	public void Set_Item_Popup(GameObject obj, Popup_Mode_Style Popup_Mode, ItemManager.ItemDto ItemInfo)
	{
		// 아이템 인벤에서 Popup을 생성할 때.
		// 파라메타로 Popup_Mode 정수값을 설정하면 카드를 Momve하며 다른 스타일로 정보가 나오는 팝업을 생성할 수 있음.
		
		// Card를 Popup 부모 큰 창으로 올리가 위한 부분.
		GameObject m_obj = Ui_Link.instance.m_Popup_Move_Frame;
		
		// 새로운 팝업 만들기 - 복사붙여넣기.
		GameObject popup = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject;
		// Assigning transform.parent keeps the world position, so the prefab's local position and
		// scale are copied back afterwards to place the popup at its designed offset inside the
		// move frame.
		GameObject ins = Instantiate(popup, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
		ins.transform.parent = m_obj.transform;
		ins.transform.localPosition = popup.gameObject.transform.localPosition;
		ins.transform.localScale = popup.gameObject.transform.localScale;
		
		// The new popup is registered with the back-button manager before its contents are filled
		// in, and the back style is set to the moving-button variant.
		AndroidBackBtnManager.instance.SetParentObj(ins);
		SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);
		
		// 새로운 팝업에 Card를 넣는 이유.
		Transform[] child = ins.GetComponentsInChildren<Transform>();
		foreach (Transform obj1 in child)
		{	
			// Only the node named PopUp_moving_case receives the card copy; its TweenPosition
			// drives the slide.
			if(obj1.name == "PopUp_moving_case")
			{
				// 복사본 생성.
				GameObject go = Instantiate (obj, new Vector3 (0,0,0.0001f), Quaternion.Euler (0,0,0.0001f)) as GameObject;
				// The copy is first parented beside the original card and given its local
				// position, so its world position matches the tapped card. Re-parenting it under
				// the moving case keeps that world position, so its new local position is the
				// card's offset from the case.
				go.transform.parent = obj.transform.parent;
				go.transform.localPosition = obj.gameObject.transform.localPosition;
				go.transform.localScale = new Vector3 (1,1,1);
				go.transform.parent = obj1.transform;
				go.name = "Temp_Card";
				
				// 퀘스트용 하이라이트 제거.
				Transform[] tut_highlights = go.GetComponentsInChildren<Transform>();
				// Destroy is deferred until the end of the frame, so removing nodes while looping
				// over this snapshot array is fine. Without the includeInactive flag, only active
				// tutorial markers are found here.
				foreach (Transform obj_tut in tut_highlights)
				{	
					if(obj_tut.name == "tutorial_point(Clone)")
					{
						Destroy(obj_tut.gameObject);
					}
					if(obj_tut.name == "tutorial_point_black(Clone)")
					{
						Destroy(obj_tut.gameObject);
					}
				}
				
				// 이동 거리에 대해서 확인하기 위해서 추가함.
				obj1.gameObject.GetComponent<TweenPosition>().from = new Vector3(go.gameObject.transform.localPosition.x, go.gameObject.transform.localPosition.y, obj1.transform.localPosition.z);
				go.transform.localPosition = new Vector3(0,0,0);
				go.transform.localScale = new Vector3 (1,1,1);
				
				// 클릭 불능.
				go.collider.enabled = false;
			}
		}
		
		// The popup is handed to Ui_Link only after the card copy is placed.
		Ui_Link.instance.Set_Popup_Card(ins);
		
		// 변수에 
		m_Popup_Item_Info.m_Item_Static_Number = ItemInfo.iStaticItemId;
		m_Popup_Item_Info.m_Item_ID = ItemInfo.iItemId;
		m_Popup_Item_Info.m_Item_Mastery = ItemInfo.iItemMastery;
		
		// 모드 설정.
		SetModeStyle(Popup_Mode);
		
		// 선택시 설명부분이 나올 모델 결정.
		GameObject scrollprefrb;

		if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
		{
			// Ids above SettingManager's cut number take the item sell scroll, and ids at or below
			// it take the piece scroll. For example, with a cut number of 1000, id 1005 gets
			// 02_Item and id 1000 gets 02_piece. The same test later selects the coin source and
			// the count line.
			if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
			{
				scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/02_Item") as GameObject;
			}
			else
			{
				scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/02_piece") as GameObject;
			}
		}
		else if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
		{
			scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
		}
		else
		{
			// Modes other than sell, including equip, unequip and honor shop, use the same info
			// scroll as ITEM_INFO.
			scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
		}

		// This snapshot is taken before the scroll is instantiated, so the scroll's own children
		// are not in it. They are walked separately through child2.
		Transform[] child1 = ins.GetComponentsInChildren<Transform>();
		foreach (Transform obj1 in child1)
		{
			// 삭제함수.
			if(obj1.name == "bt_sell")
			{
				// bt_sell is removed in every mode here.
				Destroy(obj1.gameObject);
			}	

			// 선택버튼을 만들거냐 그런 부분.
			if(obj1.name == "bt_OK")
			{
				// The info mode shows no confirm button.
				if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
				{
					Destroy(obj1.gameObject);
				}

				if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				{
					CashManager.TrophyProductDto trophydto = CashManager.instance.GetTrophyItemInfo(ItemInfo.iItemId);
					
					int temp_TRophy = UserManager.instance.UserInfoValue.iTrophy;
					
					// In honor shop mode the confirm button is removed when the user's trophies
					// are below the product price. For example, 80 trophies against a price of 100
					// removes it, while exactly 100 keeps it.
					if(temp_TRophy < trophydto.iTrophyPrice)
					{
						Destroy(obj1.gameObject);
					}
				}
			}
			
			// 선택버튼의 설명을 보여줄거냐 경우.
			if(obj1.name == "_OK_text")
			{
				if(Popup_Mode == Popup_Mode_Style.ITEM_EQUIP)
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_BUTTON_EQUIP);
				}

				if(Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP)		
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_BUTTON_UNEQUIP);
				}

				if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_POPUP_BUILD_SELL_SUBJECT);
				}

				if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)		
				{
					// Honor shop clears the confirm label instead of setting a localized key.
					obj1.GetComponent<UILabel>().text = string.Empty;
				}
			}
			
			if(obj1.name == "_OK_title")
			{
				// The confirm title is hidden for sell, equip and unequip. Info and honor shop
				// keep it.
				if(Popup_Mode == Popup_Mode_Style.ITEM_SELL || Popup_Mode == Popup_Mode_Style.ITEM_EQUIP || Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP)
				{
					obj1.gameObject.SetActiveRecursively(false);
				}
			}
			
			// 설명부인 경우.
			if(obj1.name == "Pop_Info")
			{
				// The chosen scroll is placed under Pop_Info and given the prefab's local
				// transform, again because parent assignment keeps world coordinates.
				GameObject scroll = Instantiate (scrollprefrb, new Vector3 (0,0,0.0001f), Quaternion.Euler (0,0,0.0001f)) as GameObject;
				scroll.transform.parent = obj1.transform;
				scroll.transform.localPosition = scrollprefrb.gameObject.transform.localPosition;
				scroll.transform.localScale = scrollprefrb.gameObject.transform.localScale;
				
				Transform[] child2 = scroll.GetComponentsInChildren<Transform>();
				foreach (Transform obj2 in child2)
				{
					if(obj2.name == "Info_scroll")
					{
						// The Info_scroll node only plays its fade-in. Every other scroll node
						// falls into the else branch for text handling.
						obj2.animation.Play("FadeIn_moving_case_W");
					}	
					else
					{

					
					if(Popup_Mode == Popup_Mode_Style.ITEM_SELL)
					{
						// 텍스트 쓰는 부분.
						if(obj2.name == "_text_(info2)")
						{
							LocalizeManager.instance.SetLocalTextKey(obj2.gameObject, String_Define.T_String.TB_POPUP_ITEM_DELETE_CONTENTS_OK_QA);
						}	
							
						// 텍스트 쓰는 부분.
						if(obj2.name == "_use_coin")
						{
							// 판매 코인을 출력해 준다.
							if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
							{
								// Items above the cut number take iSellCoin from the drop item
								// cache, with no multiplier for quantity.
								ItemManager.DropItemTable itemtbl = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
								obj2.GetComponent<UILabel>().text = itemtbl.iSellCoin.ToString();
								LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
							}
							else
							{
								UseItemTable target = TableManager.instance.GetUseItemTableOnStaticId(ItemInfo.iStaticItemId);

								// Pieces sell per unit. For example, an iSellCoin of 30 with
								// iItemNumber 4 shows 120.
								obj2.GetComponent<UILabel>().text = ((target.iSellCoin) * ItemInfo.iItemNumber).ToString();
								LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
							}
						}	
							
						if(obj2.name == "_text_(info3)")
						{
							if(ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
							{
								// Items above the cut number show no owned-count line. Pieces show
								// the localized "have" text followed by the count in parentheses.
								obj2.GetComponent<UILabel>().text = string.Empty;
							}
							else
							{
								obj2.GetComponent<UILabel>().text = "("+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_HAVEITEM)+" " + ItemInfo.iItemNumber.ToString()+")";
								LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
							}
						}	
					}	
					}
				}
			}
		}
		
		// Card Mode에 대한 처리.
		if(Popup_Mode == Popup_Mode_Style.ITEM_EQUIP || Popup_Mode == Popup_Mode_Style.ITEM_INFO)
		{
			// Info and honor shop pass true to Setting_Item_Equip_CardInfo, while equip passes
			// false. Unequip uses its own setter, and sell does no card setup here.
			if(Popup_Mode == Popup_Mode_Style.ITEM_INFO)
			{
				Setting_Item_Equip_CardInfo(ins, ItemInfo, true);
			}
			else
			{
				Setting_Item_Equip_CardInfo(ins, ItemInfo, false);
			}
		}
		else if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{
			Setting_Item_Equip_CardInfo(ins, ItemInfo, false);
		}
		else if(Popup_Mode == Popup_Mode_Style.ITEM_UNEQUIP)
		{
			Setting_Item_UnEquip_CardInfo(ins, ItemInfo);
		}
	}
	/// <summary>
	/// Creates the same sliding popup for non-inventory cases. Static_Number is read per mode: cash
	/// product id for BUY_CASH and BUY_GEM, building id for MAKE_BUILD, map entry for MAP_EXTEND,
	/// grain table id for MAKE_CORP, arena id for BATTLE_ARENA and item static id for HONOR_SHOP.
	/// Second_Number, Third_Number and flag are stored in fields. Second_Number is also passed to
	/// the trophy lookup.
	/// </summary>
	public void Set_New_Popup(GameObject obj, Popup_Mode_Style Popup_Mode, 
		                      int Static_Number = 0, int Second_Number = 0,
	                          long Third_Number = 0, bool flag = false)
	{
		// 아이템 인벤에서 Popup을 생성할 때.
		// 파라메타로 Popup_Mode 정수값을 설정하면 카드를 Momve하며 다른 스타일로 정보가 나오는 팝업을 생성할 수 있음.
		// Static_Number이는 StaticID값을 받으면 좋지만 몹의 경우 o숫자 형태로 되어잇으면서 TableManager에 불러오는 방법을 안바꾸기 위하여.
		// 상위 두 자리 숫자를읽어주고 다듬어서 할당시켜주었음.
		// Second_Number는 넘버값으로 정보가 숫자로불러와져 하나의 창에서 읽혀지기 위하여, 또 변경을 줄러 사용할 때 적용됨.
		// Third_Number는 두번 째 숫자의 값이 너무 크고를 사용할 시 사용.
		// flag는 사용하고자 하는 타이틀 그리고 선택시 나오는 설명부의 제목이 다를 때 사용.
		
		// Card를 Popup 부모 큰 창으로 올리가 위한 부분.
		GameObject m_obj = Ui_Link.instance.m_Popup_Move_Frame;
		
		// 새로운 팝업 만들기 - 복사붙여넣기.
		GameObject popup = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject;
		GameObject ins = Instantiate(popup, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
		ins.transform.parent = m_obj.transform;
		ins.transform.localPosition = popup.gameObject.transform.localPosition;
		ins.transform.localScale = popup.gameObject.transform.localScale;
		
		AndroidBackBtnManager.instance.SetParentObj(ins);
		SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);
		
		// 새로운 팝업에 Card를 넣는 이유.
		Transform[] child = ins.GetComponentsInChildren<Transform>();
		foreach (Transform obj1 in child)
		{	
			if(obj1.name == "PopUp_moving_case")
			{
				// 복사본 생성.
				GameObject go = Instantiate (obj, new Vector3 (0,0,0.0001f), Quaternion.Euler (0,0,0.0001f)) as GameObject;
				// This uses the same parent swap as the item popup, so the copy's local position
				// under the case equals the card's offset from it, and that offset becomes the
				// tween start.
				go.transform.parent = obj.transform.parent;
				go.transform.localPosition = obj.gameObject.transform.localPosition;
				go.transform.localScale = new Vector3 (1,1,1);
				go.transform.parent = obj1.transform;
				go.name = "Temp_Card";

				// 이동 거리에 대해서 확인하기 위해서 추가함.
				obj1.gameObject.GetComponent<TweenPosition>().from = new Vector3(go.gameObject.transform.localPosition.x, go.gameObject.transform.localPosition.y, obj1.transform.localPosition.z);

				// 부대 만들기에서 원래 위치에서 이동을 강제로 다르게 함.
				if(Popup_Mode == Popup_Mode_Style.MAKE_CORP)
				{
					Vector3 temp = obj1.gameObject.GetComponent<TweenPosition>().to;

					// For troop creation only the target x is forced to -305. The target y and z
					// from the tween are kept.
					obj1.gameObject.GetComponent<TweenPosition>().to = new Vector3((float)-305, temp.y,temp.z);
				}

				go.transform.localPosition = new Vector3(0,0,0);
				go.transform.localScale = new Vector3 (1,1,1);
				
				// 클릭 불능.
				go.collider.enabled = false;
				
				// 퀘스트용 하이라이트 제거.
				Transform[] tut_highlights = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform obj_tut in tut_highlights)
				{	
					if(obj_tut.name == "tutorial_point(Clone)")
					{
						Destroy(obj_tut.gameObject);
					}
					if(obj_tut.name == "tutorial_point_black(Clone)")
					{
						Destroy(obj_tut.gameObject);
					}
					
					if(obj_tut.name == "Label(info)")
					{
						if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
						{
							MapCostTable maptable = TableManager.instance.GetMapTableOnStaticID(Static_Number);
						}
					}
				}
			}
		}
		
		// The popup is registered with Ui_Link before the m_Static_* fields are assigned.
		Ui_Link.instance.Set_Popup_Card(ins);
		
		// 변수에 
		m_Static_Number = Static_Number;
		m_Second_Static_Number = Second_Number;
		m_long_Static_Number = Third_Number;
		m_Static_Flag = flag;

		// 모드 설정.
		SetModeStyle(Popup_Mode);
		
		// 선택시 설명부분이 나올 모델 결정.
		GameObject scrollprefrb;

		// Cash and gem purchases use the in-app purchase scroll. All other modes use the info
		// scroll, whether or not they are in the explicit list.
		if(Popup_Mode == Popup_Mode_Style.BUY_CASH || Popup_Mode == Popup_Mode_Style.BUY_GEM)
		{
			scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/01_InApp_Purchase") as GameObject;
		}
		else if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAP_EXTEND 
			 || Popup_Mode == Popup_Mode_Style.MAKE_CORP  || Popup_Mode == Popup_Mode_Style.BATTLE_ARENA
			 || Popup_Mode == Popup_Mode_Style.STORY_INIT || Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{
			scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
		}
		else
		{
			scrollprefrb = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
		}
		
		Transform[] child1 = ins.GetComponentsInChildren<Transform>();
		foreach (Transform obj1 in child1)
		{
			// 선택버튼을 만들거냐 그런 부분.
			if(obj1.name == "bt_OK")
			{
				if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				{
					CashManager.TrophyProductDto trophydto = CashManager.instance.GetTrophyItemInfo(Second_Number);
				}

				if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD)
				{

					// When BuildingLevelMaxCheck returns false for this building id, the confirm
					// button is deactivated but kept in the hierarchy.
					bool itemcheck = Game_Ui_Controller.instance.BuildingLevelMaxCheck(Static_Number);

					if(itemcheck == false)
					{
						obj1.gameObject.SetActive(false);
					}
				}
			}
			
			// 선택버튼의 설명을 보여줄거냐 경우.
			if(obj1.name == "_OK_text")
			{
				if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAKE_CORP)
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_BUTTON_SUMMONS);
				}
				if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_BUTTON_MAP_EXTEND);
				}
				if(Popup_Mode == Popup_Mode_Style.BATTLE_ARENA || Popup_Mode == Popup_Mode_Style.STORY_INIT)
				{
					LocalizeManager.instance.SetLocalTextKey(obj1.gameObject, String_Define.T_String.TB_BUTTON_IN);
				}

				// Purchase and honor shop modes clear the confirm label text, while the other
				// listed modes set a localized button key.
				if(Popup_Mode == Popup_Mode_Style.BUY_CASH || Popup_Mode == Popup_Mode_Style.BUY_GEM 
				|| Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
				{
					obj1.GetComponent<UILabel>().text = string.Empty;
				}
			}
			
			if(obj1.name == "_OK_title")
			{
				// Purchase and honor shop keep the confirm title. The building, map, troop, arena
				// and story modes hide it.
				if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD || Popup_Mode == Popup_Mode_Style.MAP_EXTEND ||
					Popup_Mode == Popup_Mode_Style.MAKE_CORP || Popup_Mode == Popup_Mode_Style.BATTLE_ARENA
				 || Popup_Mode == Popup_Mode_Style.STORY_INIT)
				{
					obj1.gameObject.SetActiveRecursively(false);
				}
			}
			
			// 설명부인 경우.
			if(obj1.name == "Pop_Info")
			{
				GameObject scroll = Instantiate (scrollprefrb, new Vector3 (0,0,0.0001f), Quaternion.Euler (0,0,0.0001f)) as GameObject;
				scroll.transform.parent = obj1.transform;
				scroll.transform.localPosition = scrollprefrb.gameObject.transform.localPosition;
				scroll.transform.localScale = scrollprefrb.gameObject.transform.localScale;
				
				Transform[] child2 = scroll.GetComponentsInChildren<Transform>();
				foreach (Transform obj2 in child2)
				{
					if(obj2.name == "Info_scroll")
					{
						obj2.animation.Play("FadeIn_moving_case_W");
					}

					// Price and name are resolved for each scroll child. The product loop keeps
					// the last entry whose iStaticCashProductId equals Static_Number.
					if(Popup_Mode == Popup_Mode_Style.BUY_CASH)
					{
						float m_MarketPrice = 0;
						string szItemName = null;
						// 상황과 일치하는지 확인.
						List<CashManager.CashProductDto> cashdto = CashManager.instance.GetCashInfo();
						
						for(int i=0; i < cashdto.Count; i++)
						{
							if(Static_Number == cashdto[i].iStaticCashProductId)
							{
								// The market price from ModuleManager is preferred and converted
								// to an integer before it is stored. When that lookup returns
								// null, the table's fPrice is used instead.
								if(ModuleManager.instance.GetPriceInfo(cashdto[i].szPid) != null)
								{
									// 구입에 있는 현지화 통화 정보를 읽어온다.
									m_MarketPrice = System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(cashdto[i].szPid));
								}
								else
								{
									m_MarketPrice = cashdto[i].fPrice;
								}
								UseItemTable useitemtbl =  TableManager.instance.GetUseItemTableOnStaticId(cashdto[i].iStaticItemId);
								szItemName = useitemtbl.szName;
							}
						}

						// The currency display string is concatenated with the number, so a symbol
						// "¥" and a price of 1200 give "¥1200" as the first format argument. The
						// item name comes from the product's use-item entry.
						string temp_string = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS), (ModuleManager.instance.GetMarketCurrencyDisplay() + m_MarketPrice), szItemName);
						
						// 텍스트 쓰는 부분.
						if(obj2.name == "_text")
						{
							// Purchase popups drop _text and _text_(info2) and write the message
							// into _text_(info) only.
							Destroy(obj2.gameObject);
						}
						
						// 텍스트 쓰는 부분.
						if(obj2.name == "_text_(info)")
						{
							obj2.GetComponent<UILabel>().text = temp_string;
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
						
						if(obj2.name == "_text_(info2)")
						{
							Destroy(obj2.gameObject);
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.BUY_GEM)
					{
						// 상황과 일치하는지 확인.
						int m_One_Point_Gem = 0;
						int useItem_StaticID = 0;
						List<CashManager.CashProductDto> cashdto = CashManager.instance.GetCashInfo();
						
						for(int i=0; i < cashdto.Count; i++)
						{
							// Gem count and item id come from the matching product. If nothing
							// matches, both stay 0 and item id 0 is passed to the name lookup.
							if(Static_Number == cashdto[i].iStaticCashProductId)
							{
								m_One_Point_Gem = cashdto[i].iRealBuyGem;
								useItem_StaticID = cashdto[i].iStaticItemId;
							}
						}
						
						string temp_string = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_GEM_CONTENTS),  m_One_Point_Gem, TableManager.instance.GetUseItemTableOnStaticId(useItem_StaticID).szName);
						
						// 텍스트 쓰는 부분.
						if(obj2.name == "_text")
						{
							Destroy(obj2.gameObject);
						}
						
						// 텍스트 쓰는 부분.
						if(obj2.name == "_text_(info)")
						{
							obj2.GetComponent<UILabel>().text = temp_string;
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
						
						if(obj2.name == "_text_(info2)")
						{
							Destroy(obj2.gameObject);
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAKE_BUILD)
					{
						if(obj2.name == "_text_(temp)")
						{
							// Building text is built entirely by Setting_Build_CardInfo from the
							// building id.
							obj2.GetComponent<UILabel>().text = Setting_Build_CardInfo(Static_Number);
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
					{
						MapCostTable m_MapCostTable = TableManager.instance.GetMapTableOnStaticID(m_Static_Number - 1);
						// The next-extension line substitutes iExpansion of the entry for
						// m_Static_Number between the function and story headers.
						MapCostTable m_MapCostTable2 = TableManager.instance.GetMapTableOnStaticID(m_Static_Number);

						string temp_string2 = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND, 
						                                                                    new object[1] {m_MapCostTable2.iExpansion.ToString()});

						if(obj2.name == "_text_(temp)")
						{
							obj2.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) + "\n"
							 + temp_string2 + "\n\n"
							 + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n"
						     + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND_CONTENTS);
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
						
						// Map extension removes the barrack text and the plain text node, leaving
						// only _text_(temp).
						if(obj2.name == "_text_Barrack")
						{
							Destroy(obj2.gameObject);
						}			
						
						if(obj2.name == "_text")
						{
							Destroy(obj2.gameObject);
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.MAKE_CORP)
					{
						// Troop creation text fills the delay-time format with the grain entry's
						// produce time, formatted by Total_Scroll_Manager, and its coin yield,
						// then appends the grain story content.
						GrainTable m_Grain_Table = TableManager.instance.GetGrainTableOnStaticId(Static_Number);

						// 1. 농지에.
						string temp_get_Ore = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DELAY_TIME), Total_Scroll_Manager.instance.SetTime_String_Setting(m_Grain_Table.iProduceTime), m_Grain_Table.iGetCoin);
						
						if(obj2.name == "_text_(temp)")
						{
							obj2.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) + "\n"
							+ temp_get_Ore + "\n\n"
							+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n"
							+ m_Grain_Table.szContent;
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
					}
					else if(Popup_Mode == Popup_Mode_Style.BATTLE_ARENA)
					{
						ArenaTable m_Arena_Table = TableManager.instance.GetArenaTableOnStaticID(Static_Number);

						if(obj2.name == "_text_(temp)")
						{
							// The leading spaces shift the reward title within the label. The
							// arena table entry is looked up, but only localized strings go into
							// the text.
							obj2.GetComponent<UILabel>().text = "                                   "
								+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARENA_REWARD) + "\n"
								+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARENA_REWARD_CONTENTS) + "\n\n"
								+ LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY);							
							LocalizeManager.instance.SetLaocalizeFont(obj2.gameObject);
						}
					}
				}
			}
		}

		if(Popup_Mode == Popup_Mode_Style.HONOR_SHOP)
		{
			// Honor shop builds a fresh ItemDto carrying only the static id from m_Static_Number.
			// Its other fields keep their defaults when they are passed with true to the equip
			// card setter.
			ItemManager.ItemDto ItemDto = new ItemManager.ItemDto();

			ItemDto.iStaticItemId = m_Static_Number;

			Setting_Item_Equip_CardInfo(ins, ItemDto, true);
		}
	}

	/// <summary>
	/// Returns the building description as a function section chosen by iBuildingType, followed by
	/// a story section. Types 4, 2, 6, 3, 8, 9 and 11 write a function line. For any other type,
	/// the function header is cleared so the result starts at the story header.
	/// </summary>
	string Setting_Build_CardInfo(int Statat_Number)
	{
		// 빌딩 텅겨 가져오기.
		BuildTable m_BuildTable = TableManager.instance.GetBuildTableOnStaticId(Statat_Number);

		string temp_result = string.Empty;
		
		temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) + "\n";

		if(m_BuildTable.iBuildingType == 4)
		{
			//  농장에 대한 설명.
			temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FARM_TITLE);
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 2)
		{
			// 막사에 대한 설명.
			temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAX_HUMAN_CONTENTS, new object[1] {m_BuildTable.iPH_Popul.ToString()});
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 6)
		{
			// 병력 획득.
			UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(m_BuildTable.iOpenUnitID, null);
			
			// Species types 1 to 5 each append a different localized line. Any other species adds
			// nothing before the blank lines.
			if(unitTable.iSpeciesType == 1)
			{
				temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_HUMAN_INFO);
			}
			if(unitTable.iSpeciesType == 2)
			{
				temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_ELEMENTAL_INFO);
			}
			if(unitTable.iSpeciesType == 3)
			{
				temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_BEAST_INFO);
			}
			if(unitTable.iSpeciesType == 4)
			{
				temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DEMON_INFO);
			}
			if(unitTable.iSpeciesType == 5)
			{
				temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DIVINE_INFO);
			}
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 3)
		{
			// 캔 획득.
			temp_result +=  LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_DELAY_TIME, 
			       		    new object[2] {Total_Scroll_Manager.instance.SetTime_String_Setting(m_BuildTable.iProduceTime), m_BuildTable.iGetCoin.ToString()});
			// The production text fills the delay-time format with the produce time, formatted by
			// Total_Scroll_Manager, and the coin yield as a string.
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 8)
		{
			temp_result +=  LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_OPTION_SPEED);
			
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 9)
		{
			temp_result +=  LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_ATTACK_INFO);
			
			temp_result += "\n\n";
		}
		else if(m_BuildTable.iBuildingType == 11)
		{
			temp_result +=  LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_MAGIC_INFO);
			
			temp_result += "\n\n";
		}
		else
		{
			// Clearing here discards the function header added above, so unlisted types show only
			// the story part.
			temp_result = string.Empty;
		}

		// 스토리 정보 추가.
		temp_result += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n";
		
		if(m_BuildTable.iBuildingType == 7)
		{
			// For type 7, szContent is used as a format string with whole minutes from
			// iProduceTime. Integer division drops the remainder, so 150 becomes 2. Other types
			// append szContent unchanged.
			int make_minute = m_BuildTable.iProduceTime/60;
			string temp_string = string.Format(m_BuildTable.szContent, make_minute);
			temp_result += temp_string;
		}
		else
		{
			temp_result += m_BuildTable.szContent;
		}

		return temp_result;
	}
}
