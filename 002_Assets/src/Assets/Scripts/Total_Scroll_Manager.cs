/*
 * Builds the horizontal card lists that this part of Total_Scroll_Manager shows: arenas,
 * battle-lobby opponents, map-extension offers and cash-shop products. Each Create_ method calls
 * Hide_Panel, activates one scroll frame and creates a prefab for each entry that qualifies. It
 * parents that card to the frame's grid at an x offset of index times a spacing, links its drag
 * contents to the frame's UIPanel and adds it to the shared m_Card_Array. Named children of each
 * card are then filled, recoloured or destroyed from table data and the player's level or coin.
 * RefreshCashShop rebuilds the shop by destroying the cards, resetting the scroll and requesting
 * products again for the remembered or given tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Total_Scroll_Manager : MonoBehaviour
{
	// Arena Scroll
	public void Create_Battle_Arena_Scroll_Frame()
	{
		Hide_Panel();

		// Hide_Panel runs first, so only this frame is left active for the arena list.
		m_obj_PVP_Scroll_Frame.gameObject.SetActive( true );
		
		int iUserLevel = Game_Ui_Controller.instance.GetLevel();
		// Arena static IDs are taken to run from 1 to Count, so index 0 fetches arena 1. The same
		// ID looks up the player's ranking for that arena, which is null when the player has none.
		for(int i = 0; i < TableManager.instance.GetArenaTableMap().Count; i++ )
		{
			ArenaTable tArenaTable = TableManager.instance.GetArenaTableOnStaticID(i + 1);
			RankingManager.UserArenaRanking userArenaRanking = RankingManager.instance.GetComeInBattleArenaInfo(i + 1);
			// Arena cards use a fixed 330-unit spacing rather than In_Scroll_Distance, so the
			// third arena (i = 2) sits at x = 660.
			Vector3 TempPostion = new Vector3((i) * 330, 0, 0);

			GameObject tCard = Instantiate(r_PVP_Scroll_Item, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			// Unity keeps the world position when the parent is set, so localPosition and
			// localScale are assigned afterwards to place and size the card relative to the grid.
			tCard.transform.parent = m_obj_PVP_Scroll_Grid.transform;
			tCard.transform.localPosition = TempPostion;
			tCard.transform.localScale = new Vector3(1,1,1);
			// Linking the drag contents to the frame's UIPanel makes dragging a card scroll the
			// whole list.
			tCard.GetComponent<UIDragPanelContents>().panel = m_obj_PVP_Scroll_Frame.GetComponent<UIPanel>();
			tCard.GetComponent<Hero_Battle_Card>().SetArenaInfo( tArenaTable );

			// Passing true also returns inactive children, which is needed because the arena image
			// matching szArenaImageMain is switched on here and may start inactive.
			Transform [] cTempTransform = tCard.GetComponentsInChildren<Transform>(true);
			foreach (Transform tTempTransform in cTempTransform)
			{
				if (tTempTransform.name == tArenaTable.szArenaImageMain)
				{
					tTempTransform.gameObject.SetActive(true);

					// A released arena whose required level iLv is above the player's level has
					// its image dimmed to grey. The same condition turns the title into the red
					// level-requirement message below.
					if (tArenaTable.bRelease == 1 && tArenaTable.iLv > Game_Ui_Controller.instance.GetLevel())
					{
						tTempTransform.GetComponent<UISprite>().color = new Color(0.390f, 0.390f, 0.390f);
					}

				}

				if (tTempTransform.name == "ranking")
				{
					// The rank number is shown when a ranking exists, and "-" otherwise.
					if (userArenaRanking != null)
					{
						tTempTransform.GetComponent<UILabel>().text = userArenaRanking.iRank.ToString();
					}
					else
					{
						tTempTransform.GetComponent<UILabel>().text = "-";
					}
				}
				if (tTempTransform.name == "rankingtext")
				{
					// The rank suffix is set only when the localized TB_RANK_BACK text is not "0"
					// and the player has a ranking. Otherwise the label is cleared.
					if (LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANK_BACK) != "0" && userArenaRanking != null)
					{
						LocalizeManager.instance.SetLocalTextKey(tTempTransform.gameObject, String_Define.T_String.TB_RANK_BACK);
					}
					else
					{
						tTempTransform.GetComponent<UILabel>().text = string.Empty;
					}
				}

				if (tTempTransform.name == "_title_1")
				{
					// With bRelease of 1 and enough level, the title shows the war type and arena
					// name on two lines. With bRelease of 1 but too little level, it shows a red
					// message with iLv. Any other bRelease shows the open-waiting text.
					if (tArenaTable.bRelease == 1)
					{
						if (tArenaTable.iLv <= Game_Ui_Controller.instance.GetLevel())
						{
							tTempTransform.GetComponent<UILabel>().text = tArenaTable.szWarType + "\n" + tArenaTable.szArenaName;
							LocalizeManager.instance.SetLaocalizeFont(tTempTransform.gameObject);
						}
						else
						{
							LocalizeManager.instance.SetLocalTextKey(tTempTransform.gameObject, string.Empty, String_Define.T_String.TB_POPUP_ITEM_LEVEL_NO_EQUIP_SUBJECT, tArenaTable.iLv.ToString());
							tTempTransform.GetComponent<UILabel>().color = Color.red;
						}
					}
					else
					{
						LocalizeManager.instance.SetLocalTextKey(tTempTransform.gameObject, String_Define.T_String.TB_OPEN_WAITING);
					}
				}

				if (tTempTransform.name == "class")
				{
					// Without a ranking, the class view gets a rank of 0 and a total of 0.
					if (userArenaRanking != null)
					{
						RankingManager.instance.ViewArenaClass(tTempTransform.gameObject, userArenaRanking.iRank, userArenaRanking.iTotalRanker);
					}
					else
					{
						RankingManager.instance.ViewArenaClass(tTempTransform.gameObject, 0, 0);
					}
				}
			}
			m_Card_Array.Add(tCard);
		}
	}

	// Battle Lobby Scroll
	public void Create_User_Battle_Lobby_Scroll_Frame(int ArenaID = 0)
	{
		Hide_Panel();

		m_obj_Battle_Hero_Scroll_Frame.gameObject.SetActive( true );

		// Only enemies with a positive user ID or an inflow type of 1 get a card. Array_Index
		// counts only those, so skipped entries leave no gap: if the second of three is skipped,
		// the third sits at 1 × In_Scroll_Distance.
		List<ArmyManager.Battle_Enemy_Info> Enemy_List = ArmyManager.instance.Get_Battle_Enemy_List();

		int Array_Index = 0;
		foreach( ArmyManager.Battle_Enemy_Info Item in Enemy_List )
		{
			if( Item.EnemyInfo.iEnemyUserId > 0 || Item.EnemyInfo.iInflowType == 1 )
			{
				Vector3 TempPostion = new Vector3((Array_Index) * In_Scroll_Distance, 0, 0);

				GameObject tCard = Instantiate(r_Battle_Lobby_Scroll_Item, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

				tCard.transform.parent = m_obj_Battle_Hero_Scroll_Grid.transform;
				tCard.transform.localPosition = TempPostion;
				tCard.transform.localScale = new Vector3(1,1,1);
				tCard.GetComponent<UIDragPanelContents>().panel = m_obj_Battle_Hero_Scroll_Frame.GetComponent<UIPanel>();
			
				// ArenaID is passed through to each card unchanged, and is 0 when the caller omits
				// it.
				tCard.GetComponent<Battle_User_Card>().Set_Battle_User_Card(Item, ArenaID);

				m_Card_Array.Add(tCard);
				
				Array_Index++;
			}
		}
	}

	/// <summary>
	/// Removes the lobby cards and then empties the three collections of hidden-user data.
	/// </summary>
	public void Destroy_User_Battle_Lobby()
	{
		Destroy_Card();

		m_UserHiddenInfo.Clear();
		m_HiddenUserUnitSlot.Clear();
		m_HiddenUserUnitInfoList.Clear();
	}

	/// <summary>
	/// Returns the list object itself, so a caller holding it sees it emptied by
	/// Destroy_User_Battle_Lobby.
	/// </summary>
	public ArrayList GetHiddenUserInfo()
	{
		return m_UserHiddenInfo;
	}

	public void Create_Map_Extend_Scroll_Frame()
	{
		Hide_Panel();

		m_obj_In_Frame.gameObject.SetActive( true );
		
		int Array_Number = 0;

		int Coin = Game_Ui_Controller.instance.GetCoin();
		int Level = Game_Ui_Controller.instance.GetLevel();

		// The loop starts at 1, so the first row of the map cost list never produces a card.
		for(int i=1; i<TableManager.instance.GetMapCostTableList().Count; i++)
		{
			MapCostTable MapCostInfo		= TableManager.instance.GetMapCostTableList()[i];
			int Map_Id						= MapCostInfo.iID;
			int Extend_Count				= MapCostInfo.iExpansion;
			int Need_Level					= MapCostInfo.iMinimumUserLevel;
			int Map_Extend_Level			= Game_Ui_Controller.instance.GetMapExtendLevel();

			// Only extensions beyond the player's current extend level get a card. With extend
			// level 2 and rows of expansion 1, 2, 3 and 4, cards appear for 3 and 4 only.
			if(Map_Extend_Level < Extend_Count)
			{
				Vector3 TempPostion = new Vector3((Array_Number) * In_Scroll_Distance, 0, 0);

				GameObject tCard = Instantiate(r_Map_Scroll_Item, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

				tCard.transform.parent = m_obj_In_Grid.transform;
				tCard.transform.localPosition = TempPostion;
				tCard.transform.localScale = new Vector3(1,1,1);

				tCard.GetComponent<Map_Controller>().SetStaticMapNumber(Map_Id);

				tCard.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();

				Transform [] objecttransforms1 = tCard.GetComponentsInChildren<Transform>();
				foreach (Transform t in objecttransforms1)
				{
					if(t.name=="Label(Name)")
					{
						LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_POPUP_MAP_EXTEND_SUBJECT);
					}
					if(t.name=="Label(Money)")
					{
						
						// When the player's coin is below the cost, the NGUI colour tag [FF0000]
						// shows the price in red.
						if(Coin >= MapCostInfo.iCoinCost)
						{
							t.GetComponent<UILabel>().text = MapCostInfo.iCoinCost.ToString(); 
						}
						else
						{
							t.GetComponent<UILabel>().text = "[FF0000]"+MapCostInfo.iCoinCost.ToString();
						}
					}
					// Every map card loses its Gem child.
					if(t.name=="Gem")
					{
						Destroy(t.gameObject);
					}
					if(t.name=="Label(info)")
					{
						// A row more than one step ahead (level + 1 < expansion) shows the red
						// "extend the previous one first" text. With extend level 2, that is
						// expansion 4, but not 3. The next-step row loses this label if the
						// player's level is too low, and otherwise shows the next-extend text with
						// its expansion number.
						if((Map_Extend_Level + 1) < Extend_Count)
						{
							LocalizeManager.instance.SetLocalTextKey(t.gameObject, "[FF0000]", String_Define.T_String.TB_BUILD_MAP_NOT_BEFORE_EXTEND, string.Empty);
						}
						else if(Level < MapCostInfo.iMinimumUserLevel)
						{
							Destroy(t.gameObject);
						}
						else
						{
							t.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEXT_EXTEND, MapCostInfo.iExpansion.ToString());
							LocalizeManager.instance.SetLaocalizeFont(t.gameObject);
						}
					}
					if(t.name=="Label(level)")
					{
						// For both far and next-step rows, the red required-level text appears
						// only when the player's level is below iMinimumUserLevel. Otherwise the
						// label is destroyed.
						if((Map_Extend_Level + 1) < Extend_Count)
						{
							if(Level < MapCostInfo.iMinimumUserLevel)
							{
								t.GetComponent<UILabel>().text = "[FF0000]"+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEED_LEVEL)+" "+MapCostInfo.iMinimumUserLevel.ToString();
								LocalizeManager.instance.SetLaocalizeFont(t.gameObject);
							}
							else
							{
								Destroy(t.gameObject);

							}
						}
						else if(Level < MapCostInfo.iMinimumUserLevel)
						{
							t.GetComponent<UILabel>().text = "[FF0000]"+LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_MAP_NEED_LEVEL)+" "+MapCostInfo.iMinimumUserLevel.ToString();
							LocalizeManager.instance.SetLaocalizeFont(t.gameObject);
						}
						else
						{
							Destroy(t.gameObject);
						}
					}

					// Under the required level, the price child is removed as well.
					if(Level < MapCostInfo.iMinimumUserLevel)
					{
						if(t.name=="price") 
						{
							Destroy(t.gameObject);
						}
					}
				}

				// The card's children are collected again, and the children named _icon are then
				// decorated.
				Transform [] objecttransforms2 = tCard.GetComponentsInChildren<Transform>();
				
				foreach (Transform t in objecttransforms2)
				{
					if(t.name=="_icon") 
					{
						
						// The extend icon prefab is loaded from Resources and placed under _icon
						// at the prefab's own local position. Its x and y scale come from the
						// outer rect size of the sprite in the atlas, and z keeps the prefab's z
						// scale.
						GameObject tSprite = Resources.Load("Prefab/UI/Card_object/0000_menu_extend") as GameObject;

						GameObject tCardEffect = Instantiate(tSprite, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

						tCardEffect.transform.parent = t.transform;
						tCardEffect.transform.localPosition = tSprite.GetComponent<UISprite>().gameObject.transform.localPosition;
						tCardEffect.transform.localScale = new Vector3(tSprite.GetComponent<UISprite>().GetAtlasSprite().outer.width,tSprite.GetComponent<UISprite>().GetAtlasSprite().outer.height,tSprite.GetComponent<UISprite>().gameObject.transform.localScale.z);
							
					}
					
				}

				GameObject CardBack = Ui_Link.instance.m_Card_Back;
				
				// The card back template is copied onto the card, and its local position, scale
				// and rotation are copied from the template after parenting.
				GameObject tCardFront = Instantiate(CardBack, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
				
				tCardFront.transform.parent = tCard.transform;
				tCardFront.transform.localPosition = CardBack.gameObject.transform.localPosition;
				tCardFront.transform.localScale = CardBack.gameObject.transform.localScale;
				tCardFront.transform.localRotation = CardBack.gameObject.transform.localRotation;

				Transform [] objecttransforms3 = tCardFront.GetComponentsInChildren<Transform>();
				// Line, equipment and list-background children are removed from the copied back,
				// so the map card keeps only the plain back.
				foreach (Transform t in objecttransforms3)
				{
					if(t.name=="line_unit")						{Destroy(t.gameObject);}
					if(t.name=="equip_line_unit")				{Destroy(t.gameObject);}
					if(t.name=="equip_line_0")					{Destroy(t.gameObject);}
					if(t.name=="equip_line_1")					{Destroy(t.gameObject);}
					if(t.name=="equip_line_2")					{Destroy(t.gameObject);}
					if(t.name=="equip_line_3")					{Destroy(t.gameObject);}
					if(t.name=="equip_Item")					{Destroy(t.gameObject);}
					if(t.name=="line_1")						{Destroy(t.gameObject);}  
					if(t.name=="line_2")						{Destroy(t.gameObject);}  
					if(t.name=="line_3")						{Destroy(t.gameObject);}  
					if(t.name=="list_back_unit")				{Destroy(t.gameObject);}
				}

				Array_Number++;
				m_Card_Array.Add(tCard);
				
			}

		}


		// Dragging is enabled only when more cards were made than m_iScroll_Drag_Enable_Count. If
		// that count were 3, three cards would stay fixed and four would scroll.
		if(Array_Number > 	 m_iScroll_Drag_Enable_Count)
		{
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = false;

		}
	}

	/// <summary>
	/// Hides the price label of each shop card under the grid. Cards are matched by the "(Clone)"
	/// name that Unity gives prefab instances, and inactive cards are skipped because no true
	/// argument is passed.
	/// </summary>
	public void Hide_Cash_Scroll_Price()
	{
		GameObject Tran = Ui_Link.instance.m_In_Scroll_Grid;

		Transform[] objecttransforms = Tran.GetComponentsInChildren<Transform>();
		foreach (Transform t in objecttransforms)
		{
			if(t.name == "[Card]41_Goods(Clone)")
			{
				t.GetComponent<CashItemInfo>().m_LabelPrice.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the price labels again, with the same name match and the same skipping of inactive
	/// cards as Hide_Cash_Scroll_Price.
	/// </summary>
	public void Show_Cash_Scroll_Price()
	{
		GameObject Tran = Ui_Link.instance.m_In_Scroll_Grid;

		Transform[] objecttransforms = Tran.GetComponentsInChildren<Transform>();
		foreach (Transform t in objecttransforms)
		{
			if(t.name == "[Card]41_Goods(Clone)")
			{
				t.GetComponent<CashItemInfo>().m_LabelPrice.SetActive(true);
			}
		}
	}

	/// <summary>
	/// With NONE, the tab saved in NowCashTap by Create_Cash_Scroll_Frame is requested again. Any
	/// other value requests that tab. Both paths clear the cards and reset the scroll before
	/// sending the request.
	/// </summary>
	public void RefreshCashShop(CashManager.CASH_TAB TabIdx = CashManager.CASH_TAB.NONE)
	{
		if (TabIdx == CashManager.CASH_TAB.NONE)
		{
			// 현재 창을 갱신
			instance.Destroy_Card();
			Game_Ui_Controller.instance.In_ScrollReset();
			SearchCashPodPacket.instance.SearchCashPodSendMessage(NowCashTap);
		}
		else
		{
			instance.Destroy_Card();
			Game_Ui_Controller.instance.In_ScrollReset();
			SearchCashPodPacket.instance.SearchCashPodSendMessage(TabIdx);
		}
	}

	/// <summary>
	/// Joins the nonzero gem, coin, mana and coupon amounts in that order, then adds the
	/// infinite-boost text when iRealGiveBoost is 0 and iGoodsTap is 5. Returns an empty string
	/// when nothing qualifies.
	/// </summary>
	public string CashItemMutiSummary(CashManager.CashProductDto findCashInfo)
	{
		// MutiFlag counts the parts already written. Part 0 is assigned directly, part 2 is
		// preceded by a newline and every other part by ", ". So gem 100, coin 500, mana 30 and
		// coupon 2 give "100 gem, 500 coin", then a line break, then "30 mana, 2 coupon".
		int MutiFlag = 0;
		string szSummaryMsg = string.Empty;

		if (findCashInfo.iRealGiveGem > 0)
		{
			if (MutiFlag == 0)
			{
				szSummaryMsg = findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
			}
			else if (MutiFlag == 2)
			{
				szSummaryMsg += "\n" + findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
			}
			else
			{
				szSummaryMsg += ", " + findCashInfo.iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
			}

			MutiFlag++;
		}

		if (findCashInfo.iRealGiveCoin > 0)
		{
			if (MutiFlag == 0)
			{
				szSummaryMsg = findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
			}
			else if (MutiFlag == 2)
			{
				szSummaryMsg += "\n" + findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
			}
			else
			{
				szSummaryMsg += ", " + findCashInfo.iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
			}

			MutiFlag++;
		}

		if (findCashInfo.iRealGiveMana > 0)
		{
			if (MutiFlag == 0)
			{
				szSummaryMsg = findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
			}
			else if (MutiFlag == 2)
			{
				szSummaryMsg += "\n" + findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
			}
			else
			{
				szSummaryMsg += ", " + findCashInfo.iRealGiveMana.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
			}

			MutiFlag++;
		}

		if (findCashInfo.iRealGiveCoupon > 0)
		{
			if (MutiFlag == 0)
			{
				szSummaryMsg = findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
			}
			else if (MutiFlag == 2)
			{
				szSummaryMsg += "\n" + findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
			}
			else
			{
				szSummaryMsg += ", " + findCashInfo.iRealGiveCoupon.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
			}

			MutiFlag++;
		}

		// The boost part depends on a zero boost amount together with goods tab 5, not on a
		// positive amount like the other parts.
		if (findCashInfo.iRealGiveBoost == 0 && findCashInfo.iGoodsTap == 5)
		{
			if (MutiFlag == 0)
			{
				szSummaryMsg = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
			}
			else if (MutiFlag == 2)
			{
				szSummaryMsg += "\n" + string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
			}
			else
			{
				szSummaryMsg += ", " + string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY_SUMMARY), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY));
			}

			MutiFlag++;
		}

		return szSummaryMsg;
	}

	public void Create_Cash_Scroll_Frame(CashManager.CASH_TAB TapType)
	{
		Hide_Panel();

		m_obj_In_Frame.gameObject.SetActive( true );

		// Saving the tab lets RefreshCashShop with NONE rebuild this same tab.
		NowCashTap = TapType;
		
		int Array_Number = 0;

		int Level = Game_Ui_Controller.instance.GetLevel();

		List<CashManager.CashProductDto> cashList = CashManager.instance.GetCashInfo();
		// The badge prefab and the card back are fetched once for all products. If the badge
		// prefab is missing, cards are built without a badge.
		GameObject tShoppingHotObject = Resources.Load("Prefab/UI/Card_object/00_Shopping_hot") as GameObject;
		GameObject CardBack = Ui_Link.instance.m_Card_Back;
		for (int i = 0; i < cashList.Count; ++i)
		{
			UseItemTable findUseItemTable = TableManager.instance.GetUseItemTableOnStaticId(cashList[i].iStaticItemId);
			int cashTap = cashList[i].iGoodsTap;
			// A product is listed when its goods tab equals the requested tab. On the hot item
			// pack tab, any product with a nonzero event type is listed too.
			if(cashTap == (int)TapType || (TapType == CashManager.CASH_TAB.HOT_ITEM_PACK && cashList[i].iEventType != 0))
			{
				Vector3 TempPostion = new Vector3((Array_Number) * In_Scroll_Distance, 0, 0);

				GameObject tCard = Instantiate(r_Cash_Scroll_Item, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;

				tCard.transform.parent = m_obj_In_Grid.transform;
				tCard.transform.localScale = new Vector3(1,1,1);
				tCard.transform.localPosition = TempPostion;
				tCard.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();

				tCard.GetComponent<Cash_Controller>().Set_Cash_Static_Product(cashList[i].iStaticCashProductId);
				tCard.GetComponent<Cash_Controller>().Set_Gem(cashList[i].iRealBuyGem);

				string szLocalString = findUseItemTable.szName;
				string szSummaryMsg = null;
				string szBonusMsg = null;

				// Use-item type 12 gets the multi-part summary. Other items are summarised by
				// category, and a category not covered below leaves the summary null.
				if (findUseItemTable.iType == 12)
				{
					szSummaryMsg = CashItemMutiSummary(cashList[i]);
				}
				else
				{
					if (findUseItemTable.iCategory == 41)
					{
						szSummaryMsg = cashList[i].iRealGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);

						// When the real amount exceeds the base amount, the summary shows the base
						// and a bonus line shows the difference. For example, 100 base gems and
						// 120 real gems give "100 gem" and "+20 gem".
						int BonusValue = cashList[i].iRealGiveGem - cashList[i].iGiveGem;
						if (BonusValue > 0)
						{
							szSummaryMsg = cashList[i].iGiveGem.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
							szBonusMsg = "+" + BonusValue.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
						}
					}
					else if (findUseItemTable.iCategory == 42)
					{
						szSummaryMsg = cashList[i].iRealGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);

						int BonusValue = cashList[i].iRealGiveCoin - cashList[i].iGiveCoin;
						if (BonusValue > 0)
						{
							szSummaryMsg = cashList[i].iGiveCoin.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
							szBonusMsg = "+" + BonusValue.ToString() + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
						}
					}
					else if (findUseItemTable.iCategory == 43)
					{
						// For category 43, type 16 shows "MAX" and type 19 formats szParam and
						// iInstant into the max-mana text. Any other type shows the real mana
						// amount.
						if (findUseItemTable.iType == 16)
						{
							szSummaryMsg = "MAX";
						}
						else if (findUseItemTable.iType == 19)
						{
							szSummaryMsg = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MAXMANAADDSUMARY), findUseItemTable.szParam, cashList[i].iInstant);
						}
						else
						{
							szSummaryMsg = cashList[i].iRealGiveMana + " " + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
						}
					}
					else if (findUseItemTable.iCategory == 44)
					{
						// A boost item with no boost amount falls back to the multi-part summary.
						// Otherwise the boost count is formatted into the boost text.
						if (cashList[i].iRealGiveBoost == 0)
						{
							szSummaryMsg = CashItemMutiSummary(cashList[i]);
						}
						else
						{
							szSummaryMsg = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_ITEM_SUMMARY), cashList[i].iRealGiveBoost);
						}
					}
				}

				// 탭죠이는 따로 처리
				if (findUseItemTable.iType == 18)
				{
					szLocalString = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.GETNOWTEXT);
					szSummaryMsg = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TAPJOY_NAME);
				}

				tCard.GetComponent<CashItemInfo>().SetCashItemInfo(szLocalString, szSummaryMsg);

				// Products with a real price outside category 1 get a currency icon. USD and
				// unrecognised markets choose it by special currency (0 gives won, 1 gives yen,
				// anything else dollar). LEB gives the LEBI icon and KRW gives won.
				if (cashList[i].fPrice > 0 && findUseItemTable.iCategory != 1)
				{
					if (ModuleManager.instance.GetMarketCurrency().Equals("USD"))
					{
						if (ModuleManager.instance.GetSpecialCurrency() == 0)// From. Korea
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.WON, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
						else if (ModuleManager.instance.GetSpecialCurrency() == 1)
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.YEN, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
						else
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.DOLLAR, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
					}
					else if (ModuleManager.instance.GetMarketCurrency().Equals("LEB"))
					{
						tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.LEBI, cashList[i].fPrice.ToString(), cashList[i].szPid);
					}
					else if (ModuleManager.instance.GetMarketCurrency().Equals("KRW"))
					{
						tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.WON, cashList[i].fPrice.ToString(), cashList[i].szPid);
					}
					else
					{
						if (ModuleManager.instance.GetSpecialCurrency() == 0)// From. Korea
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.WON, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
						else if (ModuleManager.instance.GetSpecialCurrency() == 1)
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.YEN, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
						else
						{
							tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.DOLLAR, cashList[i].fPrice.ToString(), cashList[i].szPid);
						}
					}
				}
				else if (findUseItemTable.iCategory == 1)
				{
					tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.TAPJOY, string.Empty, string.Empty);
				}
				else
				{
					// Anything else is priced in gems using iBuyGem.
					tCard.GetComponent<CashItemInfo>().SetCashItemPrice(CashItemInfo.CASHICONINDEX.GEM, cashList[i].iBuyGem.ToString(), string.Empty);
				}

				tCard.GetComponent<CashItemInfo>().SetCashItemImage(findUseItemTable.szItemIcon);
				tCard.GetComponent<CashItemInfo>().SetBonusInfo(szBonusMsg);

				// 이벤트 아이콘 처리 하자
				if(tShoppingHotObject != null)
				{
					GameObject tShoppingHot = Instantiate(tShoppingHotObject, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
					
					tShoppingHot.SetActive(true);
					tShoppingHot.transform.parent = tCard.transform;
					tShoppingHot.transform.localPosition = tShoppingHotObject.gameObject.transform.localPosition;
					tShoppingHot.transform.localScale = tShoppingHotObject.gameObject.transform.localScale;

					// Event type 0 is first set to NONE, then passes through the chain below. A
					// type-18 product with event 0 therefore ends as FREE, and a type-12 product
					// with bInstant set ends as LIMITIED.
					if (cashList[i].iEventType == 0)
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.NONE, string.Empty);
					}

					if (cashList[i].iEventType == 3)
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.LIMITIED, string.Empty);
					}
					else if (cashList[i].iEventType == 2)
					{
						if (cashList[i].iBonusPercent > 0)
						{
							// The bonus badge shows the percentage with a "%" sign when
							// iBonusPercent is positive, and is otherwise left without text.
							tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.BONUS, cashList[i].iBonusPercent + "%");
						}
						else
						{
							tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.BONUS, string.Empty);
						}
					}
					else if (cashList[i].iEventType == 1)
					{
						// The sale badge carries iRealBuyGem as its text when iSalePercent is
						// positive, and is otherwise left without text.
						if (cashList[i].iSalePercent > 0)
						{
							tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.SALE, cashList[i].iRealBuyGem.ToString());
						}
						else
						{
							tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.SALE, string.Empty);
						}
					}
					else if (cashList[i].iEventType == 5)
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.EVENT, string.Empty);
					}
					else if (findUseItemTable.iType == 18)
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.FREE, LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TAPJOY_NAME));
					}
					else if (findUseItemTable.iType == 12 && cashList[i].bInstant == true)
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.LIMITIED, string.Empty);
					}
					else
					{
						tShoppingHot.GetComponent<ShoppingHotInfo>().SetCashDeco(ShoppingHotInfo.SHOPTOP.NONE, string.Empty);
					}
				}


				// Every shop card gets an unmodified copy of the card back, unlike map cards,
				// whose lines are stripped.
				GameObject tCardFront = Instantiate(CardBack, new Vector3(0.0f, 0.0f, 0.0001f) , Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
				tCardFront.transform.parent = tCard.transform;
				tCardFront.transform.localPosition = CardBack.gameObject.transform.localPosition;
				tCardFront.transform.localScale = CardBack.gameObject.transform.localScale;
				tCardFront.transform.localRotation = CardBack.gameObject.transform.localRotation;

				Array_Number++;
				m_Card_Array.Add(tCard);
			}
		}
		// This uses the same drag rule as the map list, counting only the cards created for this
		// tab.
		if(Array_Number > m_iScroll_Drag_Enable_Count)
		{
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}

		// InitInappPurchase is called after the list is built, even when no product matched the
		// tab.
		AndroidBackBtnManager.instance.InitInappPurchase();
	}
}
