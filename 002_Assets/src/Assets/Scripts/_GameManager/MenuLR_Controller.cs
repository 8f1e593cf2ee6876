/*
 * Handles a click on a sub-menu entry whose kind is set by MenuNumber. It reacts in two states
 * only: in SUB_MENU it plays the list-click sound and dispatches on the entry, and in
 * VIEW_BATTLE_ARENA only the honor shop entry reacts, by resending the honor search packet. Exit,
 * quest and option entries each take their own path, while every other entry first opens its
 * in-menu bar by number and then sets up its tab. In any other game state a click does nothing,
 * not even the sound.
 */
using UnityEngine;

public class MenuLR_Controller : MonoBehaviour {

    public Game_Ui_Controller.SCROLL_TYPE MenuNumber;

    void OnClick()
    {
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.SUB_MENU)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(
                Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            // Exit raises the GAME_EXIT popup first, then lowers the move bar and both sub bars,
            // raises the top bar and clears the push-menu flag.
            if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_EXIT)
            {
                Popup_UI_Controller.instance.Set_Popup_Other(
                    Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT, 0);
                Game_Ui_Controller.instance.Main_Move_Bar_Down_Button();
                Game_Ui_Controller.instance.SubBar_Down_Button();
                Game_Ui_Controller.instance.SubBar_Right_Down_Button();
                Game_Ui_Controller.instance.TopBar_Up_Button();
                Game_Ui_Controller.instance.SetPushMenuBar(false);
            }
            else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_QUEST)
            {
              // Quest uses the out-menu bar with the fixed arguments 2 and 0 instead of the
              // in-menu path below.
              Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar(2, 0);
            }
            else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_OPTION)
            {
                // Option goes through the option sync message with true and false instead of
                // opening a menu bar here.
                OptionInfoSync.instance.OptionInfoSendMessage(true, false);
            }
            else
            {
                // The enum value is cast to int to pick the bar, so each SCROLL_TYPE's numeric
                // value is what Set_Open_In_Menu_Bar receives.
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)MenuNumber);

                if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_COIN)
                {
                    // The coin shop frame is created, its buttons set and the shop refreshed, all
                    // for HOT_ITEM_PACK, so it always opens on that tab.
                    Total_Scroll_Manager.instance.Create_Cash_Scroll_Frame(CashManager.CASH_TAB.HOT_ITEM_PACK);
                    Game_Ui_Controller.instance.Set_Cash_Button_Setting(CashManager.CASH_TAB.HOT_ITEM_PACK);
                    Total_Scroll_Manager.instance.RefreshCashShop(CashManager.CASH_TAB.HOT_ITEM_PACK);
                }
                else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_SOILDER)
                {
                    // The state becomes VIEW_ARMY_INVENTORY and make-soldier mode is set with 6
                    // before the armies packet is sent; then the HERO_6_TAB button is selected.
                    GameStateManager.instance.SetGameState(
                        GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
                    ArmiesInfoPacket.instance.SetMakeSoldierModeFlag(true, 6);
                    ArmiesInfoPacket.instance.ArmiesInfoPacketSendMessage();
                    Game_Ui_Controller.instance.Set_Unit_Button_Setting(
                        Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                }
                else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_ITEM)
                {
                    Game_Ui_Controller.instance.Set_Item_Button_Setting(
                        Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL);
                }
                else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_HONOR_SHOP)
                {
                    Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting(
                        Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB);
                    SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
                }
                else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_BUILD)
                {
                    // The deco building table is sorted before the building frame is created with
                    // argument 11, and then the house and farm tab is selected.
                    Total_Scroll_Manager.instance.DecoBuildingTableSort();
                    Total_Scroll_Manager.instance.Create_Building_Scroll_Frame(11);
                    Game_Ui_Controller.instance.Set_Build_Button_Setting(
                        Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING);
                }
                else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_BATTLE)
                {
                    int iChallengeFriendCount = 0;
                    for (int i = 0; i < ArmyManager.instance.GetArmyUnitList().Count; ++i)
                    {
                        if (ArmyManager.instance.GetArmyUnitList()[i].iUnitNumber <= 0)
                            continue;

                        iChallengeFriendCount++;
                    }
                }
            }
        }
        else if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
        {
            // In the arena view only the honor shop entry acts, requesting the honor data again
            // without sound or bar changes.
            if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_HONOR_SHOP)
            {
                SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
            }
        }
    }
}
