/*
 * Each test starts the in-process server with Session.Start, boots the client with Session.Boot,
 * then drives it with scripted "tap", "scroll" and "wait" steps through Session.Play. Afterwards
 * it compares three things: the server's live account state, the client's managers, and text read
 * back from Session.Screen dumps. The account objects read from server.Accounts are the same ones
 * the server changes, so values taken before a step can be compared with the same fields after it.
 * Tests in the "Engine" collection are run one at a time by xUnit, because they share the single
 * engine and its Engine.Exceptions list.
 */
using System.IO;
using System.Linq;
using UnityHost;
using Xunit;

// The item and skill jobs through the Player's own start against the server stand-in in this process: the
// inventory opened from the town's menu and its tabs, a card's equip, unequip and sell buttons with the moving
// popup's OK (item_inventory_function, then items_info), the slot "+" card's popup (expansion_item_slot), the
// inventory refreshed from the server on leaving the honor shop (items_info); the skill tree opened from the
// power-up popup and its tabs, a skill's "+" picks saved (set_skill) or left unsaved after the question, a skill
// mastered (set_skill), skill slots saved on leaving (set_skill), a skill's bonus bought (invest_add_skill_effect)
// and the points reset (reset_skill_point).
[Collection("Engine")]
public class ItemsTests
{
    /// <summary>
    /// Opens the items screen from the town. It picks MENU_1 on the menu, then MENU_ITEM on the
    /// left-right menu, waiting one step after each tap so the next tap finds the new screen.
    /// </summary>
    private static readonly string[] OpenItems = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_ITEM", "wait 1" };

    // the item bar's tab buttons: Item_Tab_00 all, 01 weapons, 02 head, 03 armor, 04 footwear, 05 rings, 06 use items
    private static readonly string[] WeaponTab = { "tap Item_Tab_01", "wait 1" };

    /// <summary>
    /// Finds the name the cards show for an item. Static ids at or above m_ItemCutNumber are looked
    /// up in the drop item cache, and lower ids in the use-item table. The category check in the
    /// tab test uses the same split.
    /// </summary>
    private static string Name(int staticItemId)
    {
        return staticItemId >= SettingManager.instance.m_ItemCutNumber ? ItemManager.instance.FindDropItemCacheInfo(staticItemId).szName
            : TableManager.instance.GetUseItemTableOnStaticId(staticItemId).szName;
    }

    [Fact]
    public void EachTabListsTheAccountsItemsOfItsKind()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            GameServer.ItemInventoryDto inventory = server.Accounts.Single().State.itemInventory;
            // The bar shows "held/slots", so 12 items in 15 slots must read "12/15".
            Assert.Contains("_slot_count \"" + inventory.item_list.Count + "/" + inventory.iItemSlotNumber + "\"", Session.Screen("m_N_In_Item_Bar"));

            // Only the head and use-item tabs are checked. Each enum value cast to int is compared
            // with an item's iCategory.
            foreach (Game_Ui_Controller.ITEM_TAB tab in new[] { Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD, Game_Ui_Controller.ITEM_TAB.ITEM_TAB_USEITEM })
            {
                Session.Play(tab == Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD ? "tap Item_Tab_02" : "tap Item_Tab_06", "wait 1");
                string screen = Session.Screen("Item_Scroll_Panel");
                foreach (GameServer.ItemDto item in inventory.item_list)
                {
                    bool ofTab = item.iStaticItemId >= SettingManager.instance.m_ItemCutNumber
                        ? ItemManager.instance.FindDropItemCacheInfo(item.iStaticItemId).iCategory == (int)tab
                        : TableManager.instance.GetUseItemTableOnStaticId(item.iStaticItemId).iCategory == (int)tab;
                    // The trailing quote ties the match to the end of a quoted value. An item
                    // belonging to the tab must appear, and any other item must not.
                    Assert.Equal(ofTab, screen.Contains(Name(item.iStaticItemId) + "\""));
                }
                // Splitting on "m_Item_Name" gives more than two parts only when there are at
                // least two occurrences, so each checked tab must list at least two cards.
                Assert.True(screen.Split("m_Item_Name").Length > 2);
            }
            // The loop ends on the use-item tab, so this count is read from that tab's cards.
            Assert.Contains("m_Item_Count \"" + Session.Text(String_Define.T_String.TB_ITEM_HAVEITEM) + " 3\"", Session.Screen("Item_Scroll_Panel"));   // Healing Potions held

            // an armor card names each option beside its value, the zero stats left out (Leather Armor: defense 10, HP 20)
            Session.Play("tap Item_Tab_03", "wait 1");
            // The doubled backslash matches a literal "\n" in the dump, which writes the option
            // lines as escapes. Only the two non-zero options appear, in this order.
            Assert.Contains("m_Item_Option \"10\\n20\\n\"", Session.Screen("Item_Scroll_Panel"));
            Assert.Contains("m_Item_Option_Name \"" + Session.Text(String_Define.T_String.TB_ITEM_OPTION_DEFENSE) + "\\n"
                            + Session.Text(String_Define.T_String.TB_ITEM_OPTION_HP) + "\\n\"", Session.Screen("Item_Scroll_Panel"));
            // Any exception the client recorded during the run fails the test, even when every
            // check above passed.
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // Stopping in finally means a failed assert still shuts the server down before the
            // next test in the collection starts it again.
            server.Stop();
        }
    }

    [Fact]
    public void EquipAndUnequipThroughTheCardsPopupChangeTheHerosStatsAndTheEquippedMark()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            Session.Play(WeaponTab);
            // Taps the first equip button on the weapon tab, then the moving popup's OK. The
            // longer wait leaves room for both server requests and their replies.
            Session.Play("tap m_Item_Equip_Button", "wait 1", "tap bt_OK", "wait 3");

            // Single requires exactly one equipped item on the server, so equipping must not leave
            // an earlier item worn.
            GameServer.ItemDto worn = server.Accounts.Single().State.itemInventory.item_list.Single(i => i.bItemEquip);
            int attack = ItemManager.instance.FindDropItemCacheInfo(worn.iStaticItemId).iAttack;
            // The attack shown equals the item's own attack, which holds because the unequipped
            // hero shows 0 (checked after unequipping below).
            Assert.Contains("_Text_(Att)_data \"" + attack + "\"", Session.Screen("In_Menu_Bar"));
            // Splitting on "[Card]" cuts the dump into one piece per card; the piece naming the
            // worn item is kept.
            string card = Session.Screen("Item_Scroll_Panel").Split("[Card]").Single(c => c.Contains(Name(worn.iStaticItemId)));
            // Carriage returns are removed so either line ending works. The newline after
            // "m_Item_Equip" makes the check match the mark itself and not m_Item_Equip_Button.
            Assert.Contains("m_Item_Equip\n", card.Replace("\r", ""));
            Assert.Contains("m_Item_UnEquip_Button", card);

            Session.Play("tap m_Item_UnEquip_Button", "wait 1", "tap bt_OK", "wait 3");
            Assert.DoesNotContain(server.Accounts.Single().State.itemInventory.item_list, i => i.bItemEquip);
            Assert.Contains("_Text_(Att)_data \"0\"", Session.Screen("In_Menu_Bar"));
            Assert.DoesNotContain("m_Item_UnEquip_Button", Session.Screen("Item_Scroll_Panel"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SellingAnItemAddsItsSellPriceToTheCoinsAndTakesItAway()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            Session.Play(WeaponTab);
            GameServer.AccountState state = server.Accounts.Single().State;
            // Coins and static ids are taken before the sale; state is the live server object, so
            // the same fields show the result afterwards.
            int coin = state.user.iUserCoin;
            int[] before = state.itemInventory.item_list.Select(i => i.iStaticItemId).ToArray();

            Session.Play("tap m_Item_Sell_Button", "wait 1", "tap bt_OK", "wait 3");

            // Except is set-based and Single needs exactly one id to be gone. The sold item's
            // static id must therefore not also be held by a kept item.
            int sold = before.Except(state.itemInventory.item_list.Select(i => i.iStaticItemId)).Single();
            // For example, 100 coins and a sell price of 30 must leave 130 on the server.
            Assert.Equal(coin + ItemManager.instance.FindDropItemCacheInfo(sold).iSellCoin, state.user.iUserCoin);
            Assert.Contains("m_N_Menu_In_Coin_Text \"" + state.user.iUserCoin + "\"", Session.Screen("Game_Ui_Controller"));
            Assert.DoesNotContain(Name(sold), Session.Screen("Item_Scroll_Panel"));
            // The client's own item list must drop the sold item too, not only the screen.
            Assert.DoesNotContain(ItemManager.instance.m_AllItemInfoList, i => i.iStaticItemId == sold);
            // The popup stays in ITEM_SELL_CHECK mode after the OK.
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ItemSlotsAreAddedForGemsAndTooFewGemsShowTheShortagePopup()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            GameServer.AccountState state = server.Accounts.Single().State;
            // The starting slot count and gems are kept, to restore the gems later and to compare
            // the final counts.
            int slots = state.itemInventory.iItemSlotNumber, gem = state.user.iUserGem;
            // the slot "+" card (the 12 items fill 80% of the 15 slots) is the list's last, six cards on
            string[] plus = { "scroll Item_Scroll_Panel 1200", "wait 1", "tap m_Item_Slot_Plus", "wait 1" };

            // One gem below the server's price makes the purchase fail. The popup shows the
            // client's m_iAddSlotGem setting, while the server charges ItemSlotGem.
            state.user.iUserGem = GameServer.Server.ItemSlotGem - 1;
            Session.Play(plus);
            Assert.Contains("text_Gem \"" + SettingManager.instance.m_iAddSlotGem + "\"", Session.Screen("m_Popup_Frame"));
            Session.Play("tap PopupOK", "wait 3");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            // The failed attempt must leave the server's slot count unchanged.
            Assert.Equal(slots, state.itemInventory.iItemSlotNumber);

            // the shortage's OK opens the gem shop; back in the town, the items again
            state.user.iUserGem = gem;
            // Gems are restored before retrying. The shortage OK leaves for the gem shop, so the
            // back button returns to the town and the items screen is opened again.
            Session.Play("tap PopupOK", "wait 1", "tap Menu_Bar_Back_Button", "wait 2");
            Session.Play(OpenItems);
            Session.Play(plus);
            Session.Play("tap PopupOK", "wait 3");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, Popup_UI_Controller.instance.GetModeStyle());
            // The new gem count shows before the success popup is closed; 100 gems at a price of
            // 10 must read "90".
            Assert.Contains("m_N_Menu_In_Gem_Text \"" + (gem - GameServer.Server.ItemSlotGem) + "\"", Session.Screen("m_N_Menu_In_Gem_Text"));
            Session.Play("tap PopupOK", "wait 1");
            // Slots grow by the client's m_iAddSlotCnt; 15 slots plus 5 would give 20.
            Assert.Equal(slots + SettingManager.instance.m_iAddSlotCnt, state.itemInventory.iItemSlotNumber);
            Assert.Equal(gem - GameServer.Server.ItemSlotGem, state.user.iUserGem);
            Assert.Contains("_slot_count \"" + state.itemInventory.item_list.Count + "/" + state.itemInventory.iItemSlotNumber + "\"", Session.Screen("m_N_In_Item_Bar"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void LeavingTheHonorShopRefreshesTheInventoryFromTheServer()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            GameServer.ItemInventoryDto inventory = server.Accounts.Single().State.itemInventory;
            // The item is added on the server only, so the client learns of it only when it asks
            // the server for the inventory.
            inventory.item_list.Add(new GameServer.ItemDto { iItemId = 99, iStaticItemId = 3200001, iItemNumber = 1 });

            // Enters the honor shop and leaves it by the back button; leaving is what triggers the
            // refresh.
            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_HONOR_SHOP", "wait 3",
                "tap Menu_Bar_Back_Button", "wait 3");

            // Assert.Equal compares the sequences in order, so the client must hold the same ids
            // in the server's order.
            Assert.Equal(inventory.item_list.Select(i => i.iItemId), ItemManager.instance.m_AllItemInfoList.Select(i => i.iItemId));
        }
        finally
        {
            server.Stop();
        }
    }

    // the power-up popup's skill button; the magic tab's slots 1_slot_01 (Rain Rock, learnt and worn) and 1_slot_02 (Lightning Bolt)
    private static readonly string[] OpenSkills = { "tap PowerUp_Button_Controller m_PowerUp_Type=TYPE_SKILL", "wait 1" };
    /// <summary>
    /// Taps Lightning Bolt's slot, its master button, then the confirming OK, and leaves a longer
    /// wait for the save.
    /// </summary>
    private static readonly string[] MasterLightningBolt = { "tap 1_slot_02", "wait 1", "tap m_Skill_Master_Button", "wait 1", "tap PopupOK", "wait 3" };

    // the skill points the account's level gives, less those spent
    private static int PointsLeft(GameServer.AccountState state)
    {
        // Level rows are indexed from zero, so level 3 reads row 2. For example, 10 points with 4
        // spent across skill_list leaves 6.
        return TableManager.instance.GetUserLevelTableList()[state.user.iUserLevel - 1].iUserskillPoint - state.skillInventory.skill_list.Sum(k => k.iSkillPoint);
    }

    [Fact]
    public void TheSkillTreeShowsEachTabsSkillsAndTheTabsTheLevelAllows()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            GameServer.AccountState state = server.Accounts.Single().State;
            // Opening the skill tree moves the game state to VIEW_SKILL_PRODUCE_SELECT.
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
            Assert.Contains("_text_point_2 \"" + PointsLeft(state) + "\"", Session.Screen("m_N_In_Skill_Menu"));
            // The number of split parts minus one counts the occurrences of "skill_tree_case", so
            // the first tab holds two skills.
            Assert.Equal(2, Session.Screen("01_tree_slot").Split("skill_tree_case").Length - 1);

            Session.Play("tap Skill_Tab_04", "wait 1");
            Assert.Equal(2, Session.Screen("04_tree_slot").Split("skill_tree_case").Length - 1);
            // Switching to tab 04 removes tab 01's tree from the main menu.
            Assert.DoesNotContain("01_tree_slot", Session.Screen("m_N_In_Skill_Main_Menu"));

            Session.Play("tap Skill_Tab_03", "wait 1");
            // Tab 03 is refused below its level: the popup shows and tab 04 stays on screen.
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("04_tree_slot", Session.Screen("m_N_In_Skill_Main_Menu"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SavingWithNoSkillPickedShowsItsNoticeAndSavingAPickSpendsItsPoint()
    {
        // The writer passed to Session.Start records the traffic, so the test can tell whether a
        // set_skill request was sent.
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            Session.Play("tap 1_slot_02", "wait 1", "tap Skill_Save_Button", "wait 3");

            // Tapping 1_slot_02 selects static id 5, whose name fills the info panel.
            Assert.Contains("_text_info \"" + TableManager.instance.GetUserSkillTableOnStaticId(5).iNamekor + "\"", Session.Screen("about_skill"));
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE_NO_SELECT, Popup_UI_Controller.instance.GetModeStyle());
            // Saving with nothing picked must not reach the server.
            Assert.DoesNotContain("set_skill", log.ToString());

            GameServer.AccountState state = server.Accounts.Single().State;
            int left = PointsLeft(state);
            // OK closes the notice and _bt_1point adds one pick; the points shown drop by one
            // before anything is saved.
            Session.Play("tap PopupOK", "wait 1", "tap _bt_1point", "wait 1");
            Assert.Contains("_text_point_2 \"" + (left - 1) + "\"", Session.Screen("m_N_In_Skill_Menu"));

            Session.Play("tap Skill_Save_Button", "wait 3");
            Assert.Contains("set_skill", log.ToString());
            // After saving, the server holds exactly one point on skill 5.
            Assert.Equal(1, state.skillInventory.skill_list.Single(k => k.iStaticSkillId == 5).iSkillPoint);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_SAVE, Popup_UI_Controller.instance.GetModeStyle());
            // Points shown after saving match those computed from the server, so the pick is
            // counted only once.
            Assert.Contains("_text_point_2 \"" + PointsLeft(state) + "\"", Session.Screen("m_N_In_Skill_Menu"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void LeavingWithUnsavedPicksAsksFirstAndCancelKeepsThem()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            Session.Play("tap 1_slot_02", "wait 1", "tap _bt_1point", "wait 1", "tap Menu_Bar_Back_Button", "wait 1");
            // Leaving with a pick not yet saved asks first instead of leaving.
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT, Popup_UI_Controller.instance.GetModeStyle());

            Session.Play("tap PopupCancel", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
            // Cancel keeps the client's pending picks, here only skill 5.
            Assert.Equal(new[] { 5 }, SkillTreeManager.instance.Get_Select_Upgrade_Skill_List());

            // On the second leave, OK drops the picks: the state returns to NORMAL, nothing is
            // sent, and the server has no entry for skill 5.
            Session.Play("tap Menu_Bar_Back_Button", "wait 1", "tap PopupOK", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Empty(SkillTreeManager.instance.Get_Select_Upgrade_Skill_List());
            Assert.DoesNotContain("set_skill", log.ToString());
            Assert.DoesNotContain(server.Accounts.Single().State.skillInventory.skill_list, k => k.iStaticSkillId == 5);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void MasteringASkillSpendsAPointOnIt()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            Session.Play(MasterLightningBolt);

            GameServer.AccountState state = server.Accounts.Single().State;
            // Mastering puts one point on the skill on the server.
            Assert.Equal(1, state.skillInventory.skill_list.Single(k => k.iStaticSkillId == 5).iSkillPoint);
            Assert.Contains("_text_point_2 \"" + PointsLeft(state) + "\"", Session.Screen("m_N_In_Skill_Menu"));
            // Once mastered, the skill's master button is gone from the first tab's tree.
            Assert.DoesNotContain("m_Skill_Master_Button", Session.Screen("01_tree_slot"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SkillSlotsEquippedAndEmptiedAreSavedOnLeaving()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            Session.Play(MasterLightningBolt);
            // wear Lightning Bolt (its card's equip frame), take off Rain Rock (the first worn slot), leave
            Session.Play("tap m_Skill_Equip_Frame", "wait 1");
            // The card of the skill just worn carries the Equip_1 mark.
            Assert.Contains("Equip_1", Session.Screen("1_slot_02"));     // its card's worn mark
            // texture_skill_1 is the first worn slot; tapping it takes Rain Rock off before the
            // back button saves the slots.
            Session.Play("tap texture_skill_1", "wait 1", "tap Menu_Bar_Back_Button", "wait 3");

            GameServer.SkillInventoryDto skills = server.Accounts.Single().State.skillInventory;
            // The server keeps five slots, with -1 for an empty one, and only Lightning Bolt
            // remains worn.
            Assert.Equal(new[] { 5, -1, -1, -1, -1 }, skills.equipSkillSlot_list.Select(e => e.iStaticSkillId));
            // The client's copy must agree once empty slots, whose ids are not positive, are
            // filtered out.
            Assert.Equal(new[] { 5 }, SkillTreeUserManager.instance.GetSkillInventoryInfo().equipSkillSlot_list.Where(e => e.iStaticSkillId > 0).Select(e => e.iStaticSkillId));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ASkillBonusIsBoughtWithGemsOrFriendPoints()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            GameServer.UserDto user = server.Accounts.Single().State.user;
            UserSkillTable rainRock = TableManager.instance.GetUserSkillTableOnStaticId(1);
            // The friend points are set to exactly Rain Rock's price, so that purchase leaves
            // none.
            user.iFriendshipPoint = rainRock.iCostFP;    // friends' gifts, which the client learns with the gem purchase's user
            int gem = user.iUserGem, fp = user.iFriendshipPoint;

            // Opens Rain Rock's bonus panel and buys once with gems and once with friend points,
            // with long waits for each purchase's request and reply.
            Session.Play("tap 1_slot_01", "wait 1", "tap _bt_extend", "wait 1", "tap _bt_Use_Gem", "wait 6", "tap _bt_Use_need", "wait 6");

            // Each purchase charges its own currency, by the table's iCostGem and iCostFP.
            Assert.Equal(gem - rainRock.iCostGem, user.iUserGem);
            Assert.Equal(fp - rainRock.iCostFP, user.iFriendshipPoint);
            int bonus = server.Accounts.Single().State.skillInventory.skill_list.Single(k => k.iStaticSkillId == 1).iAddSkillEffect;
            // The bonus the server stored must be one of the results the table lists for Rain
            // Rock's iAddType.
            Assert.Contains(bonus, TableManager.instance.GetUserSkillAddTableResultList(rainRock.iAddType).Cast<int>());
            // The client's skill info and the shown "+bonus" text must both carry the server's
            // value.
            Assert.Equal(bonus, SkillTreeUserManager.instance.GetSkillStaticInfo(1).iAddSkillEffect);
            Assert.Contains("_text_extend2 \"+" + bonus + "\"", Session.Screen("about_skill"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ResettingTheSkillPointsCostsGemsAndGivesEveryPointBack()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenSkills);
            GameServer.AccountState state = server.Accounts.Single().State;
            int gem = state.user.iUserGem;

            Session.Play("tap _bt_point_reset", "wait 1", "tap PopupOK", "wait 3");

            // Resetting removes every skill entry on the server.
            Assert.Empty(state.skillInventory.skill_list);
            Assert.Equal(gem - GameServer.Server.SkillResetGem, state.user.iUserGem);
            // With nothing spent, the points shown equal the level's full allowance.
            Assert.Contains("_text_point_2 \"" + PointsLeft(state) + "\"", Session.Screen("m_N_In_Skill_Menu"));
            Assert.Contains("m_N_Gem_Text \"" + state.user.iUserGem + "\"", Session.Screen("Game_Ui_Controller"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }
}
