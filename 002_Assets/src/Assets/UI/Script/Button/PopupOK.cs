/*
 * Handles the OK button of a shared popup: on an enabled press it reads the current popup mode
 * from Popup_UI_Controller and runs the actions tied to that mode. Those actions include sending
 * server packets, adjusting the displayed coins or gems, rebuilding scroll lists, and switching
 * the game state along with the top, main and side bars. The handlers are a chain of independent
 * if blocks over one captured mode, so a single mode can trigger more than one block, and several
 * blocks end the press early with a return. Other code arms or disarms the button through
 * SetPushSetting and stages an event product through Set_EventBuyItem before the press. A press
 * that runs to the end resets the popup mode to POPUP_NORMAL, then resets the popup back style and
 * the Android back button index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Derives from MonoBehaviour, which is what lets the gacha cleanup below call Destroy on a
/// GameObject. Between presses it keeps only three things: the push switch, the mode captured for
/// the current press, and a staged event product id.
/// </summary>
public class PopupOK : MonoBehaviour
{
    /// <summary>
    /// Copy of the popup mode taken at the start of each enabled press. Almost every later check
    /// compares against this copy, so mode changes made on Popup_UI_Controller during the press do
    /// not redirect the remaining checks. The event purchase check near the end is the one that
    /// reads the controller again.
    /// </summary>
    private Popup_UI_Controller.Popup_Mode_Style m_Popup_Mode;

    /// <summary>
    /// Product id staged by Set_EventBuyItem for the EVENT_COMPLEXBOX_PURCHASE mode; 0 means
    /// nothing is staged and skips the purchase attempt. OnClick never clears it, so a staged id
    /// stays in place until the setter is called again.
    /// </summary>
    private int m_iStaticProductID = 0;

	//This is to check, whether popup is close or not.
	private bool m_bPush = true;
    /// <summary>
    /// Runs one OK press in a fixed order. First the OK sound plays and the mode is read, then most
    /// modes lose their popup card, then the gem balance and static number are read, and then each
    /// mode block runs top to bottom. Any return inside the enabled branch skips both the
    /// POPUP_NORMAL reset and the two back button resets at the end. A handler that returns must
    /// therefore leave the popup state the way it wants it.
    /// </summary>
    public void OnClick()
	{
        if (m_bPush)
        {
            // The OK sound plays on every enabled press before any handler runs. BUY_CASH,
            // BUY_GEM, the three quest finish modes and the event purchase each play a second
            // sound of their own further down.
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            m_Popup_Mode = Popup_UI_Controller.instance.GetModeStyle();

            //싱글턴 적용
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RESET_NOTICE_INFO)
            {
                // RESET_NOTICE_INFO closes its card through Desytory_Popup_Card_Last instead of
                // the general Destroy_Popup_Card, moves to VIEW_OPTION and returns at once. None
                // of the later handlers, the POPUP_NORMAL reset or the back button resets run for
                // this mode.
                Ui_Link.instance.Desytory_Popup_Card_Last();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);
                return;
            }
            else if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP || m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT_MOREGAMES)
            {
            }
            else
            {
                // Every mode except RESET_NOTICE_INFO, HUB_LOGIN_POPUP and GAME_EXIT_MOREGAMES
                // loses its popup card here, before its own handler runs. HUB_LOGIN_POPUP and
                // GAME_EXIT_MOREGAMES keep their card on screen while their blocks further down
                // act.
                Ui_Link.instance.Destroy_Popup_Card();
            }

            // The gem balance is read once here and reused by SKILL_POINT_RESET,
            // UPGRADE_CENTER_SLOT_OPEN and the three USE_GEM blocks. Each of those compares
            // against this value from the start of the press, not against a fresh read.
            int iMyGem = Game_Ui_Controller.instance.GetGem();
            // The static number is a per-mode payload set by whoever opened the popup. Only
            // SKILL_MASTER uses this copy, as a skill id. Other blocks read it again from the
            // controller and use it as a quest id, a cost, a slot number, a building or grain id,
            // or a value cast to an enum.
            int iStaticNumber = Popup_UI_Controller.instance.GetStaticNumber();
            //싱글턴 적용
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LOSE_POWER_UP)
            {
                //Restart in game
                Game_Ui_Controller.instance.MainBar_Up_Button();
                // BATTLE_LOSE_POWER_UP restores the main, top and side bars and turns the post bar
                // and bar views back on before the game returns to NORMAL. HUB_LOGIN_SUCCESS
                // repeats the same five calls.
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                Game_Ui_Controller.instance.SetPostBarView(true);
                Game_Ui_Controller.instance.SetBarView(true);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                Ui_Link.instance.Destroy_Popup_Card();
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
            {
                // Choosing the current device data binds the guest UID (true), while choosing the
                // hub data passes false. Both choices close the existing-candidate UI.
                C2SHub2Manager.instance.SetSelectBindGuestUID(true);
                C2SHub2Manager.instance.SetOpenExistCandidateUI(false);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA)
            {
                C2SHub2Manager.instance.SetSelectBindGuestUID(false);
                C2SHub2Manager.instance.SetOpenExistCandidateUI(false);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE && GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
            {
                // For GEM_SHORTAGE raised from VIEW_GOODS_PRODUCE_SELECT, this extra ModuleManager
                // call runs first. The same press then reaches the coin and gem shortage block
                // below, which for this state rebuilds the gem pack list and returns early.
                ModuleManager.instance.CallC2SMopubShowSize();
            }

            //Confirm button from inviting friend
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_SUCCESS)
            {
                // When invite rewards are pending, a FRIEND_INVITE_REWARD notice follows and the
                // current card list is left in place. With no rewards, the card list is destroyed
                // instead. In both cases the invite scroll frame is created next; a later REWARD
                // press destroys and recreates it.
                if (FriendManager.instance.GetInviteSuccessRewardList().Count > 0)
                {
                    Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_REWARD, 0);
                }
                else
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                }

                Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
            }
            else if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_REWARD)
            {
                Total_Scroll_Manager.instance.Destroy_Card();
                Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
            }

            //신분의 상승은 영웅의 몫인거 알지?? 대체 영웅의 몫을 주도록해볼까? (level check popup ok)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UC_HIGH_LEVEL_WARNING_POPUP)
            {
                // The equipped hero's static unit id selects its table row, which supplies only
                // the grade and name fields of the event. The static number is the cost here. It
                // is logged negated, so a cost of 3,000 is sent as -3000, and it is passed
                // unchanged to the strengthen packet together with the hero's unit id and the
                // upgrade material list.
                UnitTable tempUnitTable = TableManager.instance.GetUnitTableOnStaticId(UnitUpgradeManager.instance.Get_Equip_Hero_Info().iStaticUnitId, null);

                KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Strengthen_Hero, KontagentManager.instance.GetHeroGrade(tempUnitTable)
                                                              , KontagentManager.instance.GetHeroName(tempUnitTable), Popup_UI_Controller.instance.GetStaticNumber() * -1);
                StrengthUnitPacket.instance.StrengthUnitPacketSendMessage(UnitUpgradeManager.instance.Get_Equip_Hero_Info().iUnitId
                                                                        , UnitUpgradeManager.instance.GetUpgradeMaterialList()
                                                                        , Popup_UI_Controller.instance.GetStaticNumber());
            }

            //Log-in Success (Hub Login)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_SUCCESS)
            {
                //Deletion Popup for after new account making
                Game_Ui_Controller.instance.MainBar_Up_Button();
                // Same bar restoration as the lose-power-up case. The game returns to NORMAL
                // before the event and the hub login packet go out.
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                Game_Ui_Controller.instance.SetPostBarView(true);
                Game_Ui_Controller.instance.SetBarView(true);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                //Call Kontagent Analitics.
                KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Source, KontagentManager.ST2INDEX.Create_Account, UserManager.instance.UserInfoValue.iUserLevel, SettingManager.instance.m_iHubLoginBonus);

                // The event carries the user level and the configured hub login bonus; the hub
                // login packet is then sent with true.
                Hub2LoginPacket.instance.Hub2LoginPacketSendMessage(true);
            }

            //남는 가방 슬롯 3개를 격렬히 환영합니다?! (item slot input)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_PLUS)
            {
                // Slot expansions only send the request here. Refreshing the inventory lists is
                // done by the SLOT_PLUS_SUCCESS block below when that mode is confirmed.
                ItemExpansionSlotPacket.instance.ItemExpansionSlotPacketSendMessage();
            }

            //남는 영웅 슬롯 2개를 격렬히 환영합니다?! (hero slot input)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_SLOT_PLUS)
            {
                UnitExpansionSlotPacket.instance.UnitExpansionSlotPacketSendMessage();
            }

            //확장 완료!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS)
            {
                // Rebuilds whichever inventory is showing. The item list resets to ITEM_TAB_ALL
                // and is rebuilt from index 0, while the hero list resets to HERO_6_TAB. The two
                // checks read the game state separately.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
                {
                    Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
                    Game_Ui_Controller.instance.Reset_Item_Scroll();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
                }

                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
                {
                    Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    Game_Ui_Controller.instance.Reset_Hero_Scroll();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                }
            }

            //오픈되지 않은 스테이지 맵을 체크하고 닫는다!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NOT_OPEN_STAGE_NODE)
            {
                // Returns to whatever state GameStateManager recorded as the previous one, rather
                // than to a fixed state.
                GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
            }

            //DRATADEX Hub Audit Function!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP)
            {
                // 허브계정로그인시도를 한다.
                C2SHub2Manager.instance.ChangeRealHubAccount();

                // HUB_LOGIN_POPUP kept its card at the top of OnClick. After the real hub account
                // change starts and the web click flag is cleared, it returns, skipping every
                // later block as well as the POPUP_NORMAL and back button resets.
                Popup_UI_Controller.instance.SetHubWebClickFlag(false);

                return;
            }   
                        

            //When all skill is checked !
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_MASTER)
            {
                //Setting Item ID
                List<int> tempItemList = new List<int>();
                // The skill id from the static number becomes the single entry of the skill list
                // sent to the server.
                tempItemList.Add(iStaticNumber);

                //Get Equip Skill List
                List<SkillTreeUserManager.EquipSkillSlotDto> tempEquipList = SkillTreeManager.instance.Get_Equip_Skill_List();

                // The equipped slots are copied into a new list, and the padding below is added to
                // that new list rather than to the one Get_Equip_Skill_List returned.
                List<SkillTreeUserManager.EquipSkillSlotDto> tempSettingEquipList = new List<SkillTreeUserManager.EquipSkillSlotDto>();

                for (int i = 0; i < tempEquipList.Count; i++)
                {
                    tempSettingEquipList.Add(tempEquipList[i]);
                }

                //Rest slot might be empty.
                for (int i = tempEquipList.Count; i < 5; i++)
                {
                    // Pads the slot list to five entries with empty slots (skill id -1) at the
                    // missing indices. With 3 equipped skills, slots 3 and 4 are added, giving 5
                    // in total. With 5 or more equipped skills, nothing is added.
                    SkillTreeUserManager.EquipSkillSlotDto tempDto = new SkillTreeUserManager.EquipSkillSlotDto();
                    tempDto.iStaticSkillId = (-1);
                    tempDto.iSkillEquipSlotIdx = i;
                    tempSettingEquipList.Add(tempDto);
                }

                // The skill's table row for the same id goes to the analysis call before the
                // packet is sent with true as its last argument.
                KontagentManager.instance.KontagentSkillAnalize(TableManager.instance.GetUserSkillTableOnStaticId(iStaticNumber));

                SetSkillPacket.instance.SetSkillPacketSendMessage(tempItemList, tempSettingEquipList, true);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ADD)
            {
                // Confirming FRIEND_ADD only resets the friend search.
                FriendManager.instance.SearchFriendReset();
            }

            //Check skill reset popup
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_POINT_RESET)
            {
                // Example: with 30 gems and a reset cost of 50, the gem shortage popup replaces
                // this one, the state becomes NORMAL_POPUP, and the press returns without sending
                // the reset packet and without the end-of-press resets. With 50 or more gems, the
                // reset packet is sent. No gems are deducted in this block.
                if (iMyGem < SettingManager.instance.m_iSkillPointResetCost)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    return;
                }
                else
                {
                    ResetSkillPacket.instance.ResetSkillPacketSendMessage();
                }
            }

            //I will save it later
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT)
            {
                // Leaving the skill screen without saving closes the skill frame before the bars
                // are restored and the in-menu bar is closed, then the game returns to NORMAL.
                SkillTreeManager.instance.Close_Skill_Frame();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.PVP_LOW_LEVEL ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UC_BUILDING)
            {
                // The bars are restored only when the popup came from VIEW_POWER_UP. From any
                // other state, these three modes simply return to NORMAL.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POWER_UP)
                {
                    Game_Ui_Controller.instance.MainBar_Up_Button();
                    Game_Ui_Controller.instance.TopBar_Down_Button();
                    Game_Ui_Controller.instance.LMainBar_View();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL)
            {
                // SKILL_TAB_OPEN_LOW_LEVEL goes back to the skill production selection instead of
                // to NORMAL.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_INFO)
            {
                // Confirming ITEM_INFO only refreshes the equip state of the item list.
                Total_Scroll_Manager.instance.Item_Equip_State_Setting();
            }

            //Bag Slot MAX !! : Touch IT!!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_MAX)
            {
                // A full bag restores the main, top and side bars and returns to NORMAL without
                // opening the inventory, unlike ITEM_LIMIT_SLOT below.
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            //Bag Limit OK
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT)
            {
                // Opens the item inventory through menu index 6 while in SUB_MENU. The item scroll
                // is reset and the old cards destroyed before the list is rebuilt on ITEM_TAB_ALL
                // from index 0. BATTLE_LIMIT_ITEM_SLOT repeats these steps.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(6);
                Game_Ui_Controller.instance.Reset_Item_Scroll();
                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
                Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT)
            {
                // Opens the army inventory through menu index 7. The state is first set to
                // SUB_MENU for the menu call and then to VIEW_ARMY_INVENTORY, so the final state
                // is the inventory view. The hero scroll is rebuilt on HERO_6_TAB, and the equip
                // frame is rebuilt from the current equip list with 4 as its argument.
                // BATTLE_LIMIT_UNIT_SLOT repeats these steps.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(7);
                Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
                Game_Ui_Controller.instance.Reset_Hero_Scroll();
                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
            }


            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_EQUIP)
            {
                // The int static number carries the item's static id and the long one carries the
                // item instance id, the same pair ITEM_SELL passes. Equip sends INSTALL; unequip
                // destroys the popup card first and sends UNISTALL.
                int iStaticNumber2 = Popup_UI_Controller.instance.GetStaticNumber();
                long lStaticNumber2 = Popup_UI_Controller.instance.GetlongStaticNumber();

                ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(iStaticNumber2, lStaticNumber2, ItemInvenFuncPacket.INSTALL_STATE.INSTALL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP)
            {
                int iStaticNumber2 = Popup_UI_Controller.instance.GetStaticNumber();
                long lStaticNumber2 = Popup_UI_Controller.instance.GetlongStaticNumber();
                Ui_Link.instance.Destroy_Popup_Card();

                ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(iStaticNumber2, lStaticNumber2, ItemInvenFuncPacket.INSTALL_STATE.UNISTALL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT)
            {
                // Coming from either story map state, the battle lobby and story map mode are torn
                // down and the battle type is set to PVP. After that, both modes clear the
                // alliance, arena alliance and second hero selections before opening their
                // inventory.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE)
                {
                    Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                    StoryMapManager.instance.ExitStoryMapMode();
                    StoryMapManager.instance.DestroyBalloon();
                    BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
                }

                Total_Scroll_Manager.instance.Set_Alliance_Clear();
                Total_Scroll_Manager.instance.Set_Arena_Alliance_Clear();
                Total_Scroll_Manager.instance.Set_Second_Hero_Clear();

                if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT)
                {
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
                    Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(6);
                    Game_Ui_Controller.instance.Reset_Item_Scroll();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Item_Button_Setting(Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
                    Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
                }
                else if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT)
                {
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.SUB_MENU);
                    Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(7);
                    Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
                    Game_Ui_Controller.instance.Reset_Hero_Scroll();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                    Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
                }
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
            {
                if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE)
                {
                    Ui_Link.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();
                }

                // The state is read again for each teardown check. VIEW_FRIEND_UNIT_SETTING
                // appears both in this list and in the one further down, so it can receive both
                // teardowns.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                    StoryMapManager.instance.ExitStoryMapMode();
                    StoryMapManager.instance.DestroyBalloon();
                    BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
                }

                // From the battle lobby, only the lobby and the in-menu bar are closed; the story
                // map states below also exit story mode and set the battle type to PVP.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
                {
                    Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }

                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE)
                {
                    Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                    StoryMapManager.instance.ExitStoryMapMode();
                    StoryMapManager.instance.DestroyBalloon();
                    BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
                }

                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING || 
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }


                // With the DRATADEX hub switch ON and a guest account, the game goes to NORMAL
                // with the bars hidden, and the market check decides what happens next. If it
                // returns false, the energy pack type is stored and the hub login notice opens in
                // HUB_POPUP_CASH_MODE; if it returns true, nothing more happens here. The guest
                // path returns in both cases, skipping the end-of-press resets.
                if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
                {
                    if (C2SHub2Manager.instance.IsGuest())
                    {
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                        Game_Ui_Controller.instance.TopBar_Up_Button();
                        Game_Ui_Controller.instance.LMainBar_Hide();
                        Game_Ui_Controller.instance.SetPostBarView(false);
                        Game_Ui_Controller.instance.SetBarView(false);
                        Game_Ui_Controller.instance.MainBar_Down_Button();

                        bool bMarketCheck = false;
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
                        {
                            bMarketCheck = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
                        }

                        if (!bMarketCheck)
                        {
                            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
                            {
                                CashManager.instance.SetCashType(CashManager.CASH_TAB.ENERGY_PACK);
                            }

                            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0); 
                            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE);
                        }
                        return;
                    }
                    else
                    {
                        // A signed-in hub user and the hub-off path below both open menu index 5.
                        // They request the energy pack list from the server only when the market
                        // check returns false.
                        Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(5);
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                        {
                            SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.ENERGY_PACK);
                        }
                    }
                }
                else
                {
                    Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(5);
                    if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                    {
                        SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.ENERGY_PACK);
                    }
                }
            }

            // Coin and gem shortages close the screen that raised them, state by state. The goods
            // production selection is the exception: it rebuilds the gem pack list in place and
            // returns before any shop routing.
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
            {
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)
                {
                    Ui_Link.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();
                    UnitUpgradeManager.instance.UpGrade_Data_Clear();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FARM_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.GEM_PACK);
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.GEM_PACK);
                    return;
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.QUEST_BUY)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                    // A shortage raised from QUEST_BUY also sets RefreshMode(false) on the quest
                    // search after closing the list and the outer menu bar.
                    SearchQuestPacket.instance.RefreshMode(false);
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
                {
                    Total_Scroll_Manager.instance.Destroy_User_Battle_Lobby();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GAMBLE)
                {
                    // Leaving the gacha view hides the gacha frame, destroys its popup frame
                    // object when one exists, and then destroys both card sets.
                    Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);

                    GameObject tempObj = GaChaManager.instance.Get_Gacha_Popup_Frame();
                    if (tempObj != null)
                    {
                        Destroy(tempObj.gameObject);
                    }

                    Ui_Link.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Destroy_Card();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POST)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                }
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                }  

                // Same guest and hub routing as for energy, with the coin or gem pack chosen by
                // mode. For a guest, a false market check stores the pack type and opens the hub
                // login notice, and the guest path returns either way.
                if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
                {
                    if (C2SHub2Manager.instance.IsGuest())
                    {
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                        Game_Ui_Controller.instance.TopBar_Up_Button();
                        Game_Ui_Controller.instance.LMainBar_Hide();
                        Game_Ui_Controller.instance.SetPostBarView(false);
                        Game_Ui_Controller.instance.SetBarView(false);  
                        Game_Ui_Controller.instance.MainBar_Down_Button();

                        bool bMarketCheck = false;
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
                        {
                            bMarketCheck = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
                        }
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
                        {
                            bMarketCheck = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
                        }
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE)
                        {
                            bMarketCheck = ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.ENERGY_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1);
                        }

                        if (!bMarketCheck)
                        {
                            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
                            {
                                CashManager.instance.SetCashType(CashManager.CASH_TAB.COIN_PACK);
                            }
                            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
                            {
                                CashManager.instance.SetCashType(CashManager.CASH_TAB.GEM_PACK);
                            }

                            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0); 
                            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.HUB_POPUP_CASH_MODE);
                        }
                        return;
                    }
                    else
                    {
                        // A signed-in hub user has the cash type stored before the market check.
                        // The hub-off path below sends the pack search on a false check without
                        // storing the type.
                        Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(5);
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE)
                        {
                            CashManager.instance.SetCashType(CashManager.CASH_TAB.COIN_PACK);
                            if (!ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                            {
                                SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
                            }
                        }
                        if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
                        {
                            CashManager.instance.SetCashType(CashManager.CASH_TAB.GEM_PACK);
                            if (!ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                            {
                                SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.GEM_PACK);
                            }
                        }
                    }
                }
                else
                {
                    Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(5); 
                    if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.COIN_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                    {
                        SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
                    }
                    if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE && !ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.GEM_PACK, ModuleManager.LEBICALLINDEX.INGAMESHORTAGE, -1))
                    {
                        SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.GEM_PACK);
                    }
                }
            }

            //퀘스트 스팸하시면 안됩니다 (sub quest buy check)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY)
            {
                // The purchase goes through only when CheckQuestSub passes. Otherwise this block
                // is skipped and the press continues to the normal end-of-press resets.
                if (QuestManager.instance.CheckQuestSub())
                {
                    int iStaticID = Popup_UI_Controller.instance.GetStaticNumber();
                    bool Special = false;
                    int NowIdx = 0;
                    List<QuestManager.QuestProductDto> QuestInfoList = QuestManager.instance.GetSubQuestInfo();
                    // Scans the whole list without stopping, so when several entries share the
                    // quest id, the last one sets Special and NowIdx.
                    for (int i = 0; i < QuestInfoList.Count; i++)
                    {
                        //몇개난지모르니까 일단 돌려본다
                        if (QuestInfoList[i].iStaticQuestId == iStaticID)
                        {
                            Special = QuestInfoList[i].bSpecial;
                            NowIdx = i;
                        }
                    }
                    // The price comes from the cached quest info and is taken from the displayed
                    // coins locally. The quest is then added with the chosen entry's reward coin
                    // and item, removed from the buyable list, and the buy packet is sent. The
                    // quest scroll is rebuilt and QUEST_SUB_BUY_FINISH opens. The return skips the
                    // POPUP_NORMAL reset that would otherwise follow.
                    int price = QuestManager.instance.FindQuestSubCacheInfo(iStaticID).iQuestPrice;
                    Game_Ui_Controller.instance.SetMinusCoin(price);

                    QuestManager.instance.AddSubQuest(iStaticID, Special, QuestInfoList[NowIdx].iRewardCoin, QuestInfoList[NowIdx].iRewardStaticItemId);

                    QuestManager.instance.Delete_Sub_Quest_List(iStaticID);

                    BuySubQuestPacket.instance.BuySubQuestSendMessage(iStaticID);

                    Total_Scroll_Manager.instance.Destroy_Card();
                    Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();

                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY_FINISH);
                    return;
                }
            }

            //메인퀘스트
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START)
            {
                // Each start mode sends its quest type with the static number as the quest id,
                // returns to NORMAL and restores the bars. The three ING modes below do the same
                // without sending a packet.
                StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_MAIN, Popup_UI_Controller.instance.GetStaticNumber());
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            //서브퀘스트
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START)
            {
                StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_SUB, Popup_UI_Controller.instance.GetStaticNumber());
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START)
            {
                StartQuest.instance.StartQuestSendMessage(StartQuest.QUESTTYPE.QUEST_TYPE_LEVEL, Popup_UI_Controller.instance.GetStaticNumber());
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING)
            {
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            //메인퀘스트 완료
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                // The static number is the main quest id. It selects both the quest record to
                // complete and the table row whose iNextScene and reward string are used below.
                int OKquestID = Popup_UI_Controller.instance.GetStaticNumber();

                //cache static ID
                QuestManager.QuestDto quest = QuestManager.instance.GetMainQuestInfoStaticId(OKquestID);

                CompleteQuestPacket.instance.CompleteQuestSendMessage(quest);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                // The completion packet has already gone out and the state is NORMAL before the
                // scene choice. An iNextScene of 0 brings the bars back. Any other value hides the
                // bars and enters that scene with GAME_NORMAL as the state to return to.
                QuestMainTable mainstaticQuest = TableManager.instance.GetQuestMainTableOnStaticID(OKquestID);

                //if there is no animation scene
                if (mainstaticQuest.iNextScene == 0)
                {
                    Game_Ui_Controller.instance.TopBar_Down_Button();
                    Game_Ui_Controller.instance.MainBar_Up_Button();
                    Game_Ui_Controller.instance.LMainBar_View();
                }
                else
                {
                    Game_Ui_Controller.instance.SetStoryBackBarView(false);
                    Game_Ui_Controller.instance.SetBarView(false);
                    Game_Ui_Controller.instance.SetPostBarView(false);
                    Game_Ui_Controller.instance.MainBar_Down_Button();

                    StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_NORMAL);
                    StoryManager.instance.EnterStory(mainstaticQuest.iNextScene);
                }

                // The review prompt applies only to the quest id that ModuleManager reports. The
                // reward string is split on ';', and each piece typed as REWARD_EXP has its first
                // character dropped and the rest parsed. For example, a piece 'A150' of length 4
                // gives Substring(1, 3) = '150', so Exp_Num becomes 150. A later EXP piece
                // overwrites an earlier one. A piece that is not numeric after its first character
                // makes Convert.ToInt32 throw.
                if (OKquestID == ModuleManager.instance.CallDRATADEXGetReviewQuestID())
                {
                    string[] SplitReward;
                    string reward_loot = mainstaticQuest.iReward;
                    int Exp_Num = 0;

                    SplitReward = reward_loot.Split(new char[] { ';' });
                    for (int i = 0; i < SplitReward.Length; i++)
                    {
                        TreasureManager.REWARDTYPE eRewardType = TreasureManager.instance.GetRewardType(SplitReward, i);
                        if (eRewardType == TreasureManager.REWARDTYPE.REWARD_EXP)
                        {
                            int length = SplitReward[i].ToString().Length;
                            Exp_Num = Convert.ToInt32(SplitReward[i].ToString().Substring(1, length - 1));
                        }
                    }

                    int iUserLevel = UserManager.instance.UserInfoValue.iUserLevel;

                    // The level table is indexed from zero, so level 5 reads entry [4]. Example:
                    // 900 current exp plus a 150 reward makes 1,050, which is below a need of
                    // 1,200, so the review popup is called. At 1,200 or more it is not called.
                    if (UserManager.instance.UserInfoValue.iUserExp + Exp_Num < TableManager.instance.GetUserLevelTableList()[iUserLevel - 1].iNeedExp)  // 레벨업 전
                    {
                        ModuleManager.instance.CallC2SReviewPopup();
                    }
                }



                //Subquest finish
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH)
            {
                // Sub and level quest completion follow the main quest path without the scene
                // check or the review prompt: sound, completion packet, NORMAL, then the bars.
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                QuestManager.QuestDto quest = QuestManager.instance.GetSubQuestInfoStaticId(Popup_UI_Controller.instance.GetStaticNumber());

                CompleteQuestPacket.instance.CompleteQuestSendMessage(quest);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                QuestManager.QuestDto quest = QuestManager.instance.GetLevelQusetInfoStaticId(Popup_UI_Controller.instance.GetStaticNumber());

                CompleteQuestPacket.instance.CompleteQuestSendMessage(quest);

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            //Hidden Enemy Method (from orc)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BATTLE_USER_INFO)
            {
                // The static number is cast to the inflow type enum, and the long and second
                // static numbers are passed along unchanged.
                HiddenEnemyPacket.instance.HiddenEnemyPacketSendMessage((NetProcManager.INFLOW_TYPE)Popup_UI_Controller.instance.GetStaticNumber(), Popup_UI_Controller.instance.GetlongStaticNumber(), Popup_UI_Controller.instance.GetSecondStaticNumber());
            }

            //When Remove army comes in!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
            {
                // Both unit and hero deletion send the unit id from the unit info stored on the
                // popup controller.
                RemoveArmyPacket.instance.RemoveArmyPacketSendMessage(Popup_UI_Controller.instance.GetUnitInfo().iUnitId);
            }

            //When HUMAN is not enough
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE)
            {
                // Opens menu index 8 and sorts the deco building table before building scroll
                // frame 11, then selects the HOUSE_FARM_BUILDING tab.
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(8);
                Total_Scroll_Manager.instance.DecoBuildingTableSort();
                Total_Scroll_Manager.instance.Create_Building_Scroll_Frame(11);
                Game_Ui_Controller.instance.Set_Build_Button_Setting(Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING);
            }

            //Quest delete ok button
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_DELETE)
            {
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();

                // The cancel packet carries the quest id from the static number; the main and side
                // bars come back first and the state returns to NORMAL afterward.
                CancelQuestPacket.instance.CancelQuestSendMessage(Popup_UI_Controller.instance.GetStaticNumber());

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            //Exit Game popup OK !!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_ARMY ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_NOT_EQUIP_LOW_LEVEL ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NETWORK_ERROR ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY_FINISH ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GACHA_LOW_LEVEL)
            {
                // For these modes, a static number of exactly 5 quits the application; any other
                // value just lets the popup close. Application.Quit does nothing inside the Unity
                // editor. NO_HAVE_ARMY also runs the bar restore block further down in the same
                // press.
                if (Popup_UI_Controller.instance.GetStaticNumber() == 5)
                {
                    Application.Quit();
                }
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FIRST_FRIENDPOINT_INFO)
            {
                // The max-check state is reset before the item and unit check runs with null. A
                // full item bag takes priority over a full army, and only when neither is full
                // does the gacha entry packet go out. All three paths return, skipping the
                // end-of-press resets.
                ModuleManager.instance.InitItemMaxCheck();

                ModuleManager.instance.ItemUnitMaxCheck(null);

                if (ModuleManager.instance.CheckItemMax() == true)
                {
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT);
                }
                else if (ModuleManager.instance.CheckUnitMax() == true)
                {
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT);
                }
                else
                {
                    ComeInGachaPacket.instance.ComeInGachaPacketSendMessage(ComeInGachaPacket.GACHPROCESS.GACHABUTTON);
                }
                return;
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_ARMY ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_MAX_UNIT ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_CLASS_FULL)
            {
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN)
            {
                // The table is keyed by the static number minus one, and the same reduced number
                // is sent. For example, a static number of 3 looks up slot row 2 and sends 2
                // together with that row's iOpenSlotGem cost. With fewer gems than the cost, the
                // gem shortage popup opens and the press returns; unlike the other gem checks,
                // this path leaves the game state unchanged.
                UpgradeCenterSlotTable upTable = TableManager.instance.GetUpgradeCenterSlotTableStaticID(Popup_UI_Controller.instance.GetStaticNumber() - 1);

                int iSlotSize = upTable.iOpenSlotGem;

                if (iMyGem < iSlotSize)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE);
                    return;
                }
                else
                {
                    ExpMaterialSlotPacket.instance.ExpMaterialSlotPacketSendMessage(Popup_UI_Controller.instance.GetStaticNumber() - 1, iSlotSize);
                }
            }

            //Use Gem
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY)
            {
                GameObject ArmyObj = Popup_UI_Controller.instance.GetUseGemObject();
                // The remaining time is total minus passed, truncated by the int cast. A total of
                // 600 with 250.7 passed gives 349.3, so 349 goes to QuickGemCount to price the
                // acceleration.
                int AccelTime = (int)(ArmyObj.GetComponent<ArmyObject>().GetTotalTime() - ArmyObj.GetComponent<ArmyObject>().GetPassTime());
                int UseGem = Total_Scroll_Manager.instance.QuickGemCount(AccelTime);
                // With enough gems, the price is taken from the display and logged negated before
                // the acceleration runs. Otherwise the shortage popup opens in NORMAL_POPUP and
                // the press returns with the use-gem flag still set. After a successful
                // acceleration, the state goes to NORMAL and the flag is cleared. The crop and
                // business blocks below repeat this flow with their own component.
                if (iMyGem >= UseGem)
                {
                    Game_Ui_Controller.instance.SetMinusGem(UseGem);
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Accelerate_Produce
                                                                    , KontagentManager.ST3INDEX.Accelerate_Unit, ArmyObj.GetComponent<ArmyObject>().GetUnitFileName(), UseGem * -1);
                }
                else
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    return;
                }


                NormalGameManager.instance.AccelArmyHarvest(ArmyObj);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Popup_UI_Controller.instance.Set_UseGem_Flag(false);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_CORP)
            {
                GameObject ArmyObj = Popup_UI_Controller.instance.GetUseGemObject();
                // Same flow as the army case, with the times read from FarmObject and the grain
                // file name logged.
                int AccelTime = (int)(ArmyObj.GetComponent<FarmObject>().GetTotalTime() - ArmyObj.GetComponent<FarmObject>().GetPassTime());
                int UseGem = Total_Scroll_Manager.instance.QuickGemCount(AccelTime);
                if (iMyGem >= UseGem)
                {
                    Game_Ui_Controller.instance.SetMinusGem(UseGem);
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Accelerate_Produce
                                                                    , KontagentManager.ST3INDEX.Accelerate_Grain, ArmyObj.GetComponent<FarmObject>().GetGrainFileName(), UseGem * -1);
                }
                else
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    return;
                }


                NormalGameManager.instance.AccelCropHarvest(ArmyObj);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Popup_UI_Controller.instance.Set_UseGem_Flag(false);
            }


            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_BUSINESS)
            {
                GameObject ArmyObj = Popup_UI_Controller.instance.GetUseGemObject();
                // Same flow again, with the times read from BizObject and the building file name
                // logged.
                int AccelTime = (int)(ArmyObj.GetComponent<BizObject>().GetTotalTime() - ArmyObj.GetComponent<BizObject>().GetPassTime());
                int UseGem = Total_Scroll_Manager.instance.QuickGemCount(AccelTime);
                if (iMyGem >= UseGem)
                {
                    Game_Ui_Controller.instance.SetMinusGem(UseGem);
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Accelerate_Produce
                                                                    , KontagentManager.ST3INDEX.Accelerate_Business, ArmyObj.GetComponent<BizObject>().GetBuildingFileName(), UseGem * -1);
                }
                else
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    return;
                }

                NormalGameManager.instance.AccelBizHarvest(ArmyObj);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Popup_UI_Controller.instance.Set_UseGem_Flag(false);
            }


            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_MAGETOWER)
            {
            }



            //Buy Cash or Gem
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM)
                {
                if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH)
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_COIN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                }
                if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM)
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_GEM, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                }
                
                // Both purchase modes send the test buy packet with the static number as the
                // product and 0 as the second argument.
                BuyCashPodPacket.instance.TestBuyCashPodSendMessage(Popup_UI_Controller.instance.GetStaticNumber(), 0);

                // stage boss case only
                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                    Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
                    return;
                }
            }


            //Send Present To Friend
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_POST_PRESENT)
            {
                // The long static number is the friend to mail, and the message text is the
                // localized present string.
                SendMailPacket.instance.SendMailPacketSendMessage(Popup_UI_Controller.instance.GetlongStaticNumber(), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FRIEND_PRESENT_GET));
            }
            
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_REFRESH)
            {
                // The refresh cost from SettingManager is taken from the displayed gems. A new
                // quest search is then requested with true and the quest scroll is rebuilt from
                // scratch.
                Game_Ui_Controller.instance.SetMinusGem(SettingManager.instance.m_iSubQuestRefreshGem);
         
                SearchQuestPacket.instance.SearchQuestSendMessage(true);

                Total_Scroll_Manager.instance.Destroy_Card();
                Total_Scroll_Manager.instance.Create_Quest_Scroll_Frame();
            }

            //building Clicks! make sure it is OK and Approved.
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_CORP)
            {
                // The static number is the grain id, and its table row gives the invest coin. That
                // amount is taken from the display and logged negated, so an invest of 200 logs
                // -200.
                int iStaticID = Popup_UI_Controller.instance.GetStaticNumber();
                GrainTable tempTable = TableManager.instance.GetGrainTableOnStaticId(iStaticID);
                Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
                Game_Ui_Controller.instance.SetMinusCoin(tempTable.iInvestCoin);

                KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Building
                                                              , KontagentManager.ST3INDEX.Begin_Grain, tempTable.szFileName, tempTable.iInvestCoin * -1);
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                Total_Scroll_Manager.instance.Destroy_Card();

                
                // Seeding starts after the cards are destroyed. The scroll static id is then set
                // with 1, and the continuous flag is set to true with 0.0f before the return to
                // NORMAL.
                ProduceManager.instance.StartFarmSeeding(iStaticID);
                Game_Ui_Controller.instance.Set_Scroll_Static_ID(iStaticID, 1);

                //First start the seeding animation! 
                Game_Ui_Controller.instance.Set_Continus_Flag(true, 0.0f);


                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND)
            {
                // Map extension runs first, and then the main bar and in-menu bar are put back and
                // the cards cleared.
                Game_Ui_Controller.instance.Menu_Map_Extend();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();

                Total_Scroll_Manager.instance.Destroy_Card();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            //Creating Building MAP !! (only for building is in the OK Button)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD)
            {
                // Building placement starts for the building id in the static number, and the
                // state becomes BUILDING before the menu bar and cards close.
                BuildingManager.instance.SetBuildStart(Popup_UI_Controller.instance.GetStaticNumber());
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING);
                Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                Total_Scroll_Manager.instance.Destroy_Card();
            }

            //Equip Item or Unit Two cases: Equip, UnEquip
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP)
            {
                List<ArmyManager.UnitDto> ArmyList = ArmyManager.instance.GetArmyUnitList();
                int DetailInfoShowNumber = 0;
                // Finds the army entry whose static unit id matches the static number. The scan
                // does not stop, so the last match is used. Equip passes true and unequip passes
                // false for that same entry.
                for (int i = 0; i < ArmyList.Count; i++)
                {
                    if (ArmyList[i].iStaticUnitId == Popup_UI_Controller.instance.GetStaticNumber())
                    {
                        DetailInfoShowNumber = i;
                    }
                }

                if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP)
                {
                    Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(ArmyList[DetailInfoShowNumber], true);
                }
                else
                {
                    Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(ArmyList[DetailInfoShowNumber], false);
                }
            }

            //Item Sell Packet Send -> wait response and remove
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL)
            {
                int iNow_Item_Tab = Total_Scroll_Manager.instance.GetNowInvenItemTab();

                List<ItemManager.ItemDto> deleteList = ItemManager.instance.m_AllItemInfoList;

                for (int i = 0; i < deleteList.Count; i++)
                {
                    // Matches the long static number against each item's instance id. For a match,
                    // the delay frame is shown, the SELL packet is sent, and the item's cached
                    // sell coin is added to the displayed coins right away; the list entry itself
                    // is not removed here.
                    if (deleteList[i].iItemId == Popup_UI_Controller.instance.GetlongStaticNumber())
                    {
                        SysComManager.instance.ViewDelayFrame("Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL");
                        ItemInvenFuncPacket.instance.ItemInvenFuncPacketSendMessage(deleteList[i].iStaticItemId, deleteList[i].iItemId, ItemInvenFuncPacket.INSTALL_STATE.SELL);

                        int iSellCoin = ItemManager.instance.FindDropItemCacheInfo(deleteList[i].iStaticItemId).iSellCoin;
                        Game_Ui_Controller.instance.SetPlusCoin(iSellCoin);
                    }
                }
            }

            //Story MAP!!
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.STORY_INIT)
            {
                // Clears both card sets and the in-menu bar, and loads the current equip list into
                // the scroll manager. It then opens outer menu 18 with the long static number,
                // builds the friend scroll and the equip frame with 5 as its argument, and ends in
                // VIEW_FRIEND_UNIT_SETTING.
                Ui_Link.instance.Destroy_Card();
                Total_Scroll_Manager.instance.Destroy_Card();
                Game_Ui_Controller.instance.Set_Close_In_Menu_Bar();
                Game_Ui_Controller.instance.Reset_Setting_Scroll();
                Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar(18, Popup_UI_Controller.instance.GetlongStaticNumber());
                Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
                Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
                Total_Scroll_Manager.instance.Create_Unit_Setting_Equip_Frame(5);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
            }
            //neighbor alliance proposal
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_ADD)
            {
                // Alliance add and delete both send the friend id from the long static number and
                // then call Destroy_Popup_Card.
                RequestFriendPacket.instance.RequestFriendPacketSendMessage(Popup_UI_Controller.instance.GetlongStaticNumber());
                Ui_Link.instance.Destroy_Popup_Card();
            }

            //neighbor alliance deletion
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.FRIEND_ALLIANCE_DELETE)
            {
                RemoveFriendPacket.instance.RemoveFriendPacketSendMessage(Popup_UI_Controller.instance.GetlongStaticNumber());
                Ui_Link.instance.Destroy_Popup_Card();
            }

            // Runs for every mode that has not returned by this point, as long as tutorial mode is
            // on.
            if (Tutorial.instance.Tutorial_Mode_Flag())
            {
                Tutorial.instance.RefreshTutorialMode();
            }


            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT_MOREGAMES)
            {
                // GAME_EXIT_MOREGAMES kept its popup card at the top and leaves through
                // AndroidBackBtnManager, while GAME_EXIT below quits directly.
                AndroidBackBtnManager.instance.AndroidGameExit();
            }

            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT)
            {
                Application.Quit();
            }

			// This check reads the mode from the controller again instead of using m_Popup_Mode.
			// It can therefore differ from the captured mode if an earlier call in this press
			// changed the controller's mode.
			if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
            {
				// Try to buy item
				if( m_iStaticProductID != 0 )
				{
					// bBuyTry starts true and only the cap check below clears it. A missing
					// product shows alert 8003 and never reaches the purchase step.
					bool bBuyTry = true;
					CashManager.CashProductDto cashProductDto = CashManager.instance.GetCashInfoItemID(m_iStaticProductID);

					if( cashProductDto == null )
					{
						SysComManager.instance.ViewAlertFrame(8003, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);	// 상품 구매 실패
					}

					else
					{
						// Caps are checked against the totals after the purchase. With 9,500 coins
						// shown and a product giving 1,000, the total of 10,500 exceeds a cap of
						// 10,000, so the in-app flow ends, alert 8005 shows and nothing is bought.
						// Exceeding either cap is enough to stop the purchase.
						int iTmpCoin = Game_Ui_Controller.instance.GetCoin() + cashProductDto.iRealGiveCoin;
						int iTmpGem = Game_Ui_Controller.instance.GetGem() + cashProductDto.iRealGiveGem;

						if( iTmpCoin > SettingManager.instance.m_iMaxCoin || iTmpGem > SettingManager.instance.m_iMaxGem )
						{
							ModuleManager.instance.CallC2SInAppEnd();
							SysComManager.instance.ViewAlertFrame(8005, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INAPPERROR);	// 보유량 초과 오류 메시지 추가
							bBuyTry = false;
						}

						// 구매 진행
						if (ModuleManager.instance.CallDRATADEXInAppResendCheck() == false && bBuyTry == true)
						{
							// 데이터 초기화
							ModuleManager.instance.CallC2SInAppResendProcess(true);
							// The purchase runs only when the resend check reports false and the
							// caps passed. In that case the resend and switch processes are set to
							// true before the ready packet is sent with the staged product id.
							ModuleManager.instance.CallC2SInAppSwitchProcess(true);
							ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage(m_iStaticProductID);
						}
					}
				}

                // Every event purchase press ends here, whatever the outcome. The card closes, the
                // OK sound plays again, and the game returns to NORMAL with the bars shown. The
                // return then skips the POPUP_NORMAL and back button resets.
                Ui_Link.instance.Destroy_Popup_Card();
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                return;
            }
            
            if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANK_SHOP_TIMER_INFO)
            {
                // Confirming the rank shop timer info destroys the timer object shown in the
                // popup.
                TimerManager.instance.DestroyPopupTimerObj();
            }
            
            //when  the ranking reward button("확인") press. 
            if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_TAREN)
            {
                // Both ranking reward modes show the delay frame, mark last week's reward as
                // received, destroy and rebuild that ranking's reward list, and then show the
                // reward. RANKINGREWARD_ALREADY only marks and shows.
                SysComManager.instance.ViewDelayFrame("PopupOk Popup_Mode_Style.RANKINGREWARD_TAREN");
                RankingManager.instance.SetLastWeekRewardSuccess();
                RankingManager.instance.DestroyRankRewardList_Taren();
                RankingManager.instance.RankRewardScroll_Taren();       // has delay
                RankingManager.instance.ShowRankReward();
            }
            
            if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_LORENSIA)
            {
                SysComManager.instance.ViewDelayFrame("PopupOk Popup_Mode_Style.RANKINGREWARD_LORENSIA");
                RankingManager.instance.SetLastWeekRewardSuccess();
                RankingManager.instance.DestroyRankingRewardList_Lorensia();
                RankingManager.instance.RankRewardScroll_Lorensia();    // has delay
                RankingManager.instance.ShowRankReward();
            }
            
            if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_ALREADY)
            {
                // just get again check
                RankingManager.instance.SetLastWeekRewardSuccess();
                RankingManager.instance.ShowRankReward();
            }


            // Reached only by presses that did not return early. Presses that returned leave the
            // controller's mode as they set or found it.
            Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);

        }
        else
        {
            // A disabled button gives only the warning sound; no mode is read and nothing changes
            // apart from the two resets below.
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        }
        
        // These resets run after the warning sound and after a full pass, but any return inside
        // the enabled branch skips them.
        Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
        AndroidBackBtnManager.instance.SetBtnIdxInit();
   }
	/// <summary>
	/// Enables or disables the OK handlers. After false, each press plays only the warning sound
	/// until true is set again.
	/// </summary>
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}

	/// <summary>
	/// Stages the product id for the next EVENT_COMPLEXBOX_PURCHASE press. A value of 0 disables
	/// the purchase attempt, and the value stays in place until it is replaced.
	/// </summary>
	public void Set_EventBuyItem(int iStaticProductID)
	{
		m_iStaticProductID = iStaticProductID;
	}
}
