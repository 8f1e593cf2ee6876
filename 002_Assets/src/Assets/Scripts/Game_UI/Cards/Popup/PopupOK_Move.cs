/*
 * Handles the OK button of a confirmation popup by acting on whatever mode the Popup_UI_Controller
 * singleton currently reports. OnClick copies that mode into m_Popup_Mode, and some modes act at
 * once: arena, story, map extension, building and crop start. The long mode list instead plays a
 * card roll-back animation and starts Harvest_Fade, which waits for the tween's duration and then
 * runs the purchase, sell, equip, delete or honor-shop step. Harvest_Fade reads m_Popup_Mode after
 * the wait, not a copy taken when it started. m_bPush, set through SetPushSetting, gates all mode
 * handling; when false only a warning sound plays.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PopupOK_Move : MonoBehaviour {

	/// <summary>
	/// Mode captured at click time; shared between OnClick and the Harvest_Fade coroutine that runs
	/// later.
	/// </summary>
	private Popup_UI_Controller.Popup_Mode_Style m_Popup_Mode;

	/// <summary>
	/// Starts true, so the button works until SetPushSetting(false) is called.
	/// </summary>
	private bool m_bPush = true;
	//============================================(var)============================================
	//============================================(Function)============================================

	void OnClick () {
		// Runs before the m_bPush check, so the back style is cleared even when the button is
		// disabled.
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);

		// Reads the mode straight from the controller, not the cached field, because m_Popup_Mode
		// is only assigned further down inside the m_bPush branch.
		if(Popup_UI_Controller.instance.GetModeStyle()==Popup_UI_Controller.Popup_Mode_Style.BUY_CASH)
			AndroidBackBtnManager.instance.SetInAppPurchase();

		if(m_bPush) {
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			// Cached here so Harvest_Fade, which runs after a delay, can branch on the same mode.
			m_Popup_Mode = Popup_UI_Controller.instance.GetModeStyle();
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_ARENA) {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
				FriendListPacket.instance.FriendListPacketSendMessage(true);
			}
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD) {
				BuildTable FindInfo = TableManager.instance.GetBuildTableOnStaticId(
					Popup_UI_Controller.instance.GetStaticNumber());

				// Balances come from the UI controller's counters, not from the table, and are
				// compared against the build costs below.
				int tempUiCoin = Game_Ui_Controller.instance.GetCoin();
				int tempUiGem = Game_Ui_Controller.instance.GetGem();


				int InfoBuild_Gem = FindInfo.iBuildGem;
				int InfoBuild_Coin = FindInfo.iBuildCoin;

				// Event pricing: when iEvent is 1 and iSaleCost is positive, only gems are
				// compared against iSaleCost and the coin cost is ignored. Example: iSaleCost 30
				// with 25 gems fails and shows GEM_SHORTAGE; with 30 gems the build starts.
				if( FindInfo.iEvent == 1 && FindInfo.iSaleCost>0 ) {
						
					if( tempUiGem >= FindInfo.iSaleCost ) 
					{
						// Success path: start the build for the popup's static id, switch to
						// BUILDING and close the menu bar and card before the trailing teardown
						// below.
						BuildingManager.instance.SetBuildStart(Popup_UI_Controller.instance.GetStaticNumber());
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING);
						Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
						Total_Scroll_Manager.instance.Destroy_Card();
						ModuleManager.instance.CallC2SMopubHiddenSize();
					} else {
						// Failure path tears down the popup card and scroll view itself, then
						// returns from OnClick. As a result the MAKE_BUILD teardown and
						// POPUP_NORMAL reset further down do not run.
						Ui_Link.instance.Destroy_Popup_Card();
						Total_Scroll_Manager.instance.Destroy_View();
						if( tempUiGem < FindInfo.iSaleCost ) {
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE,0);                      
						}
						return;
					}
				}
				else
				{
					// Normal pricing needs both currencies. Example: cost 0 gems and 100 coins
					// with 80 coins fails the coin test. The gem test is checked first in the else
					// branch, so a player short of both sees GEM_SHORTAGE.
					if( tempUiGem >= InfoBuild_Gem &&
						tempUiCoin >= InfoBuild_Coin) {
						BuildingManager.instance.SetBuildStart(Popup_UI_Controller.instance.GetStaticNumber());
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING);
						Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
						Total_Scroll_Manager.instance.Destroy_Card();
						ModuleManager.instance.CallC2SMopubHiddenSize();
					} else {
						Ui_Link.instance.Destroy_Popup_Card();
						Total_Scroll_Manager.instance.Destroy_View();
						if( tempUiGem < InfoBuild_Gem ) {
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE,0);
					
						} else {
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE,0);                      
						}
						return;
					}
				}
			}
			// Map extension opens the extend menu, restores the main and top bars, closes the card
			// and returns the game to NORMAL state.
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND) {
				Game_Ui_Controller.instance.Menu_Map_Extend();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Total_Scroll_Manager.instance.Destroy_Card();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Crop start subtracts iInvestCoin from the UI coin count straight away. The event
			// call reports the same amount negated, so an invest cost of 50 is sent as -50.
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP) {
				int tempFindStnu = Popup_UI_Controller.instance.GetStaticNumber();
				GrainTable FindInfo = TableManager.instance.GetGrainTableOnStaticId(
					tempFindStnu);
				Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				Game_Ui_Controller.instance.SetMinusCoin(FindInfo.iInvestCoin);

				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Building, KontagentManager.ST3INDEX.Begin_Grain, FindInfo.szFileName, ( FindInfo.iInvestCoin * -1 ) );

				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Total_Scroll_Manager.instance.Destroy_Card();
				ProduceManager.instance.StartFarmSeeding(tempFindStnu);//농사 시작 패킷 보내기.
				// The second argument 1 matches the day-one check described in the trailing
				// comment.
				Game_Ui_Controller.instance.Set_Scroll_Static_ID(tempFindStnu,1);//1일차의 곡식 체크 시키기.
				Game_Ui_Controller.instance.Set_Continus_Flag(true,0f);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			// Story entry mirrors the arena branch: change state, then send the friend list
			// request with true.
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.STORY_INIT) {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
				FriendListPacket.instance.FriendListPacketSendMessage(true);
			}
			// These modes are finished in Harvest_Fade after the roll-back animation. A mode added
			// here with no matching block in Harvest_Fade gets only the shared teardown and the
			// POPUP_NORMAL reset.
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_EQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_UNCHECK
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP
				||m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP
				){
				// Both stay zero and iTime stays 0 if no "PopUp_moving_case" is found, so the
				// coroutine then waits zero seconds.
				Vector3 FadeOut_from = new Vector3(0,0,0);
				Vector3 FadeOut_to = new Vector3(0,0,0);
			
				// Searches from three parents up. GetComponentsInChildren<Transform>() without
				// includeInactive returns only active objects, including the root itself.
				Transform[] m_popup_Child = base.transform.parent.parent.parent.GetComponentsInChildren<Transform>();
				float iTime=0f;
				foreach(Transform Popup_child in m_popup_Child ) {
					// If several children share this name, the last one found supplies the tween
					// values.
					if( Popup_child.name == "PopUp_moving_case" )
					{						
						FadeOut_from = Popup_child.gameObject.GetComponent<TweenPosition>().from;
						// Only the start point's z is forced to -1500; the duration becomes the
						// coroutine delay.
						FadeOut_from.z=-1500;
						FadeOut_to = Popup_child.gameObject.GetComponent<TweenPosition>().to;
						iTime = Popup_child.gameObject.GetComponent<TweenPosition>().duration;
					}
				}				

				// Second scan of the same hierarchy. The array is captured before any clone is
				// made, so clones created below are not revisited by this loop.
				Transform[] m_Temp_Childs = base.transform.parent.parent.parent.GetComponentsInChildren<Transform>();
				foreach(Transform Temp_Card_Child in m_Temp_Childs ) {	
					// For each "Temp_Card", the card is copied under every active "Roll_back"
					// object and its old parent is destroyed.
					if( Temp_Card_Child.name == "Temp_Card" ) {
						GameObject temp = Temp_Card_Child.transform.parent.gameObject;

						

						Transform[] m_Roll_Back_Childs = base.transform.parent.parent.parent.GetComponentsInChildren<Transform>();
						foreach(Transform Roll_Back_Child in m_Roll_Back_Childs ) {
							if( Roll_Back_Child.name == "Roll_back" ) {
								GameObject m_Card = (GameObject) GameObject.Instantiate(Temp_Card_Child.gameObject, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f) ) as GameObject;
								// Reparenting keeps the world position set at Instantiate; the
								// next line then overwrites it with the original card's local
								// position.
								m_Card.transform.parent=Roll_Back_Child.transform;
								m_Card.transform.localPosition=Temp_Card_Child.gameObject.transform.localPosition;
								m_Card.transform.localScale = new Vector3(1,1,1);
								// Instantiate names the copy with a "(Clone)" suffix, so the name
								// is reset to keep later lookups by "Temp_Card" working.
								m_Card.name="Temp_Card";
								// Unity's Destroy takes effect at the end of the frame, so
								// Temp_Card_Child and its parent stay usable for the rest of this
								// loop.
								GameObject.Destroy(temp);

								
								// The roll-back tween is aimed at the popup case's start position
								// with z -1500, then enabled so it plays.
								Roll_Back_Child.gameObject.GetComponent<TweenPosition>().to=FadeOut_from;
								Roll_Back_Child.gameObject.GetComponent<TweenPosition>().enabled=true;
							}						
						}

					} else if(Temp_Card_Child.name == "Popup_moving_case_Info")
					{
						// Plays on the legacy animation component, which must hold a clip with
						// this name.
						Temp_Card_Child.gameObject.animation.Play("FadeOut_moving_case");
					} else if(Temp_Card_Child.name == "Info_scroll")
					{	
						Temp_Card_Child.gameObject.animation.Play("FadeOut_moving_case_W");
						
					} 
				}
				// The delay equals the popup case's tween duration, so the deferred step runs once
				// the card has moved back.
				StartCoroutine(Harvest_Fade(iTime));
			}else if( m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD ||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP) {
				Ui_Link.instance.Destroy_Popup_Card();
				Total_Scroll_Manager.instance.Destroy_View();
				Total_Scroll_Manager.instance.Destroy_Card();
				Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
			} else {
				Ui_Link.instance.Destroy_Popup_Card();
				Total_Scroll_Manager.instance.Destroy_View();
				Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
			}
		} else {
			// Disabled button: warning sound only, and no mode handling or teardown.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
	}

	/// <summary>
	/// Lets other code enable or disable the OK action; the state persists until changed again.
	/// </summary>
	public void SetPushSetting(bool Flag) {
		m_bPush=Flag;
	}

	/// <summary>
	/// Deferred second half of OnClick. After the wait, independent if-blocks run in a fixed order:
	/// purchase, item sell, equip, unequip, unit delete, then unit equip. Since m_Popup_Mode holds
	/// one value, at most one of them matches. The shared popup teardown and mode reset then run
	/// for every mode.
	/// </summary>
	IEnumerator Harvest_Fade(float DurationTime) {
	
		yield return new WaitForSeconds (DurationTime);

		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH
			|| m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM) {
			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH) {
				// Stays true unless a cap check below fails; false suppresses the purchase
				// packets.
				bool purchaseCheck=true;

				AndroidBackBtnManager.instance.InitInappPurchase();

				// Looks up the product by the popup's static number; null shows an alert and sends
				// nothing, but the coin sound still plays.
				CashManager.CashProductDto BuyItemInfo = CashManager.instance.GetCashInfoItemID(Popup_UI_Controller.instance.GetStaticNumber());
				
				if(BuyItemInfo == null) {
					SysComManager.instance.ViewAlertFrame(8003, // 상품정보 조회 실패
				  		SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,          
				  		SysComManager.ALERTERROR_TYPE.INAPPERROR
						);
				} else {
					UseItemTable findItemTable = TableManager.instance.GetUseItemTableOnStaticId(BuyItemInfo.iStaticItemId);
					int Item_TapType = BuyItemInfo.iGoodsTap;

					// Cap checks by iGoodsTap: 1 tests both coin and gem totals, 3 tests coins
					// only, 2 tests gems only. Any other value skips the checks. Example: 9,900
					// coins plus iRealGiveCoin 200 gives 10,100; if m_iMaxCoin is 10,000, the
					// alert shows and purchaseCheck becomes false.
					switch(Item_TapType) {
					case 1:
							int tempCoinResult = Game_Ui_Controller.instance.GetCoin() + BuyItemInfo.iRealGiveCoin;
							int tempGenResult = Game_Ui_Controller.instance.GetGem() + BuyItemInfo.iRealGiveGem;

							if(tempCoinResult > SettingManager.instance.m_iMaxCoin ||
								tempGenResult > SettingManager.instance.m_iMaxGem) {
								  SysComManager.instance.ViewAlertFrame(8005, // 최대보유량 초과
										SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,          
										SysComManager.ALERTERROR_TYPE.INAPPERROR
										);
								purchaseCheck=false;
						}
						break;
					case 3:
							int result = Game_Ui_Controller.instance.GetCoin() + BuyItemInfo.iRealGiveCoin;
							if(result > SettingManager.instance.m_iMaxCoin) {
							  SysComManager.instance.ViewAlertFrame(8005, // 최대보유량 초과
									SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,          
									SysComManager.ALERTERROR_TYPE.INAPPERROR
									);
							purchaseCheck=false;
						}
						break;
					case 2:
							int result1 = Game_Ui_Controller.instance.GetGem() + BuyItemInfo.iRealGiveGem;
							if(result1 > SettingManager.instance.m_iMaxGem) {
							  SysComManager.instance.ViewAlertFrame(8005, // 최대보유량 초과
									SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,          
									SysComManager.ALERTERROR_TYPE.INAPPERROR
									);
							purchaseCheck=false;
						}
						break;
					}
					// The purchase goes ahead only when the resend check returns false and no cap
					// check failed. The resend and switch processes are started before the ready
					// packet is sent.
					if(!ModuleManager.instance.CallDRATADEXInAppResendCheck()
							&& purchaseCheck) {
						ModuleManager.instance.CallC2SInAppResendProcess(true);
						ModuleManager.instance.CallC2SInAppSwitchProcess(true);

						Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();

						ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage(Popup_UI_Controller.instance.GetStaticNumber());

					}
				} // END if(BuyItemInfo == null)

				// Plays whether or not the purchase went ahead.
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_COIN,
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			}if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM) {

				#region 젬을 팔때는 이곳에서 패킷을 보낸다.
				// Gem purchases are sent from here in the same way, with a null product showing
				// the same alert as the cash path.
				CashManager.CashProductDto BuyItemInfo = CashManager.instance.GetCashInfoItemID(Popup_UI_Controller.instance.GetStaticNumber());
				
				if(BuyItemInfo == null) {
					SysComManager.instance.ViewAlertFrame(8003, // 상품정보 조회 실패
				  		SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,          
				  		SysComManager.ALERTERROR_TYPE.INAPPERROR
						);
				} else {
					UseItemTable findItemTable = TableManager.instance.GetUseItemTableOnStaticId(BuyItemInfo.iStaticItemId);

					// Two blocking conditions are checked in order, each showing its own alert
					// instead of the packet. Both read fields of findItemTable, the use-item row
					// for the product's item id.
					if(Boost_Item_Manager.instance.GetBoostInfinityCheck() && findItemTable.iCategory == 44) {
						SysComManager.instance.ViewAlertFrame(8022, // 부스터 무한사용중
							SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
							SysComManager.ALERTERROR_TYPE.INAPPERROR
							);
					} else if (Game_Ui_Controller.instance.GetMana() >= UserManager.instance.GetUserMaxEnergy() && findItemTable.szParam == "0") {
						SysComManager.instance.ViewAlertFrame(8006, // 조각 최대치
							SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
							SysComManager.ALERTERROR_TYPE.INAPPERROR
							);
					} else {
						Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();

						// Sends the popup's static number with the product's iRealBuyGem amount.
						BuyGemPodPacket.instance.BuyGemPodSendMessage(Popup_UI_Controller.instance.GetStaticNumber(), BuyItemInfo.iRealBuyGem);
					}
				}
				#endregion

				Sound_Effect_Manager_fix.instance.SetEffectandPlay(
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_GEM,
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			}

			// Only after a cash or gem purchase, and only for the listed battle types: close the
			// card and menu and return to the story map state. The routine then waits one frame
			// and continues to the shared teardown below.
			if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE) {
				Total_Scroll_Manager.instance.Destroy_Card();

				Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
				Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
				yield return null;
			}
		}

		// Scans every owned item for the popup's item id with no break, so each matching entry
		// sends its own sell packet and adds its own coins.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL) {
			List<ItemManager.ItemDto> m_ItemInfoList = ItemManager.instance.m_AllItemInfoList;
			Popup_UI_Controller.Popup_Item_Info ItemInfo = Popup_UI_Controller.instance.GetItemInfo();
			for(int i=0; i<m_ItemInfoList.Count; i++) {
				if(m_ItemInfoList[i].iItemId==ItemInfo.m_Item_ID) {
					// The delay frame is shown before the state change and the sell packet.
					SysComManager.instance.ViewDelayFrame("Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL OK Move");

					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
					ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(
							m_ItemInfoList[i].iStaticItemId,
							m_ItemInfoList[i].iItemId,
							ItemInvenFuncPacket.INSTALL_STATE.SELL
							);

					// 아이템 판매
					if(m_ItemInfoList[i].iStaticItemId>SettingManager.instance.m_ItemCutNumber) {
						int ItemSellCoin = ( ItemManager.instance.FindDropItemCacheInfo(m_ItemInfoList[i].iStaticItemId).iSellCoin * 1);
						KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source, KontagentManager.ST2INDEX.Selling, KontagentManager.ST3INDEX.Sell_Item, ItemManager.instance.FindDropItemCacheInfo(m_ItemInfoList[i].iStaticItemId).szItemIcon, ItemSellCoin );
						
						Game_Ui_Controller.instance.SetPlusCoin(ItemSellCoin);
					} else {
						int ItemSellCoin = ( TableManager.instance.GetUseItemTableOnStaticId(m_ItemInfoList[i].iStaticItemId).iSellCoin * m_ItemInfoList[i].iItemNumber );
						KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source, KontagentManager.ST2INDEX.Selling, KontagentManager.ST3INDEX.Sell_Item, TableManager.instance.GetUseItemTableOnStaticId(m_ItemInfoList[i].iStaticItemId).szItemIcon, ItemSellCoin );

						Game_Ui_Controller.instance.SetPlusCoin(ItemSellCoin);
					}
				}
			}
		}

		// Equip updates local state first, in this order: scroll grid, grid info, ItemManager, UI,
		// then scroll equip state. The INSTALL packet is sent last, followed by the switch to the
		// inventory state.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_EQUIP) {
			Popup_UI_Controller.Popup_Item_Info ItemInfo = Popup_UI_Controller.instance.GetItemInfo();
			
			Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ItemEquipSetting(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.INSTALL);

			Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ItemEquipInfoSetting(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.INSTALL);

			ItemManager.instance.SetItemEquipSetting(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.INSTALL);

			Game_Ui_Controller.instance.ItemEquipSetting();

			Total_Scroll_Manager.instance.Item_Equip_State_Setting();
			ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.INSTALL);

			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
		}

		// Unequip destroys the popup card first and calls only ItemEquipSetting on the grid, then
		// follows the same ItemManager, UI, scroll and packet order with UNISTALL.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP) {
			Popup_UI_Controller.Popup_Item_Info ItemInfo = Popup_UI_Controller.instance.GetItemInfo();
			Ui_Link.instance.Destroy_Popup_Card();

			Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ItemEquipSetting(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.UNISTALL);
			
			ItemManager.instance.SetItemEquipSetting(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.UNISTALL);
			
			Game_Ui_Controller.instance.ItemEquipSetting();

			Total_Scroll_Manager.instance.Item_Equip_State_Setting();
			ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(
				ItemInfo.m_Item_Static_Number,
				ItemInfo.m_Item_ID,
				ItemInvenFuncPacket.INSTALL_STATE.UNISTALL);
				
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);
		}

		// Unit and hero deletion report the sell value as iSellCoin times iUnitNumber, for example
		// 15 × 4 = 60. bHero equal to 1 selects the hero flag on the sell packet.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE) {
			ArmyManager.UnitDto UnitInfo = Popup_UI_Controller.instance.GetUnitInfo();
			UnitTable findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);

			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source, KontagentManager.ST2INDEX.Selling, KontagentManager.ST3INDEX.Sell_Unit, findUnitInfo.szFileName, ( findUnitInfo.iSellCoin * UnitInfo.iUnitNumber ) );
			
			if(findUnitInfo.bHero == 1) {
				SellUnitPacket.instance.SellUnitPacketSendMessage(UnitInfo.iUnitId, true);
			} else {
				SellUnitPacket.instance.SellUnitPacketSendMessage(UnitInfo.iUnitId, false);
			}
		}

		// Unit equip modes first choose the follow-up state: army inventory for the inventory
		// modes, friend unit setting for the alliance and arena modes.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP
			||
			m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP) {

			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP) {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
			} else if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP
				||
				m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP) {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
			}

			List<ArmyManager.UnitDto> armyUnitList = ArmyManager.instance.GetArmyUnitList();
			// Pos stays 0 when no unit matches both the static id and the unit id, so the first
			// unit in the list is used. If several match, the last one wins.
			int Pos = 0;
			ArmyManager.UnitDto UnitInfo = Popup_UI_Controller.instance.GetUnitInfo();
			long UnitUserID = Popup_UI_Controller.instance.GetUnitUserID();
			for(int Index=0; Index < armyUnitList.Count; Index++) {
				if( armyUnitList[Index].iStaticUnitId == UnitInfo.iStaticUnitId &&
					armyUnitList[Index].iUnitId == UnitInfo.iUnitId )
					Pos = Index;
			}

			if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP) {
				// Only INVEN_UNIT_EQUIP passes true here.
				Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(armyUnitList[Pos], true);
			} else if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP
					||
					m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP) {
			} else if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP
					||
					m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP) {
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA) {
				}
			} else if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP
					||
					m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP) {
				if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA) {
				}
			} else {
				// The outer condition limits the modes, so only INVEN_UNIT_UNEQUIP reaches this
				// branch, passing false.
				Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(armyUnitList[Pos], false);
			}
		}

		// Shared teardown for every deferred mode, run after the mode-specific work above.
		Ui_Link.instance.Destroy_Popup_Card();
		Total_Scroll_Manager.instance.Destroy_View();

		// The honor shop's outcome depends on the ranking shop state: buy, show the timer info, or
		// show the coming-soon notice.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP) {
			GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);

			if(RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.BUYITEM) {
				Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);

				// Uses the second static number. A null product does nothing further, though the
				// mode has already been reset to POPUP_NORMAL.
				CashManager.TrophyProductDto TempItemInfo = CashManager.instance.GetTrophyItemInfo(Popup_UI_Controller.instance.GetSecondStaticNumber());

				if(TempItemInfo!=null)
				{
					// Example: 120 trophies against a price of 150 shows the shortage alert
					// instead of buying. On purchase, the event reports the price negated, so 150
					// is sent as -150.
					if( UserManager.instance.UserInfoValue.iTrophy >= TempItemInfo.iTrophyPrice ) {
						KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Trophy_Sink, KontagentManager.ST2INDEX.TrohpyShop, KontagentManager.instance.GetItemName(TempItemInfo.iStaticItemId), ( TempItemInfo.iTrophyPrice * -1 ));

						BuyTrophyPodPacket.instance.BuyTrophyPodPacketSendMessage(Popup_UI_Controller.instance.GetSecondStaticNumber());
					} else {
						SysComManager.instance.ViewAlertFrame(5203, // 트로피가 모자랍니다.
							SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON, // 버튼1 : 확인, 버튼2 : 닫기
							SysComManager.ALERTERROR_TYPE.RANKSHOP
							);
					}
				}
			} else if(RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.SEARCHING) {
				Popup_UI_Controller.instance.RankShopTimeInfo(Popup_UI_Controller.Popup_Mode_Style.RANK_SHOP_TIMER_INFO);
			} else {
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
			}

		} else {
			// Non-honor modes always end with the popup mode back at POPUP_NORMAL.
			Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
		}
	}
}
