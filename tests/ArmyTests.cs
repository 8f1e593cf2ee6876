/*
 * Drives the army inventory and the town upgrade center end to end: each test starts a
 * GameServer.Server, boots, opens one of the two screens through Open or OpenUpgradeCenter, then
 * checks screen text, popup modes, manager state and the single account's server state. Several
 * tests write to that state directly (extra units, gem balances) between scripted steps, so the
 * client reads the changed values the next time it opens a screen. Expected numbers follow from
 * the starting account: the Knight and Sorceress heroes, Swordsman, Spearman and Archer units,
 * 5000 coins and 100 gems. Each test ends with Engine.Exceptions empty and stops the server in
 * finally.
 */
using System.Linq;
using UnityHost;
using Xunit;

// The army jobs (E) through the Player's own start against the server stand-in: the boot, the main menu's
// Units entry (units_info, user_info), then the job's taps; each asserts on the screen and the server's state.
[Collection("Engine")]
public class ArmyTests
{
    // the main menu, then Units: the hero list and the team of the account
    static readonly string[] OpenArmy = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_SOILDER", "wait 4" };

    /// <summary>
    /// Returns the started server so that the caller can stop it in its own finally block; this
    /// Start takes no log writer, so these tests check the server's state instead of counting its
    /// requests.
    /// </summary>
    static GameServer.Server Open()
    {
        GameServer.Server server = Session.Start();
        Session.Play(Session.Boot);
        Session.Play(OpenArmy);
        return server;
    }

    [Fact]
    public void TheArmyInventoryListsTheAccountsHeroesThenItsUnitsAndEachSpecies()
    {
        GameServer.Server server = Open();
        try
        {
            Assert.Contains("m_Hero_Name \"Knight\"", Session.Screen("Hero_Scroll_Panel"));
            Assert.Contains("m_Hero_Name \"Sorceress\"", Session.Screen("Hero_Scroll_Panel"));

            Session.Play("tap Hero_Unit_Tab_Controller TabNumber=UNIT_7_TAB", "wait 1");
            string units = Session.Screen("Unit_Inven_Scroll_Panel");
            Assert.Contains("m_Unit_Name \"Swordsman\"", units);
            Assert.Contains("m_Unit_Name \"Archer\"", units);
            // *3 is the unit count label on one of the unit cards.
            Assert.Contains("m_Unit_Count \"*3\"", units);

            Session.Play("tap Hero_Unit_Type_Tab_Controller TabNumber=HUMAN_1_TAB", "wait 1");
            string humans = Session.Screen("Unit_Inven_Scroll_Panel");
            Assert.Contains("m_Unit_Name \"Swordsman\"", humans);
            Assert.Contains("m_Unit_Name \"Spearman\"", humans);
            // The human species tab keeps the Swordsman and Spearman and has to filter the Archer
            // out.
            Assert.DoesNotContain("Archer", humans);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // The Sorceress leads, the Spearmen join, the Swordsman leaves by his slot: the team's attack and HP follow,
    // and leaving saves the team (equip_unit), which the next visit (units_info) shows.
    [Fact]
    public void TheTeamSetInTheInventoryIsSavedOnLeavingAndShownNextTime()
    {
        GameServer.Server server = Open();
        try
        {
            Assert.Contains("_Text_(Att)_data \"42\"", Session.Screen("03_unit"));   // Knight 30 + Swordsman 12
            // The first hero card puts the Sorceress in as leader, and on the units tab a unit
            // card adds the Spearmen; tapping slot 2 then removes the Swordsman.
            Session.Play("tap m_Script_Inven_Hero", "wait 1", "tap Hero_Unit_Tab_Controller TabNumber=UNIT_7_TAB", "wait 1",
                         "tap m_Script_Inven_Unit", "wait 1", "tap _slot_2", "wait 1");
            Assert.Contains("_Text_(Att)_data \"38\"", Session.Screen("03_unit"));   // Sorceress 10 + 2 Spearmen 28

            // Leaving the inventory is what sends the team to the server, so the equipped slots
            // are checked only after the back button.
            Session.Play("tap Menu_Bar_Back_Button", "wait 5");
            // The equipped unit ids must be exactly 3 and 5, in slot order.
            Assert.Equal(new long[] { 3, 5 }, server.Accounts.Single().State.unitInventory.equipUnitSlot_list.Select(s => s.iUnitId));

            Session.Play(OpenArmy);
            // Reopening the inventory fetches the saved team again, and its HP of 290 shows that
            // the change survived the round trip.
            Assert.Contains("_Text_(HP)_data \"290\"", Session.Screen("03_unit"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheInfoIconsOpenTheHerosAndTheUnitsPopup()
    {
        GameServer.Server server = Open();
        try
        {
            Session.Play("tap m_Info_Inven_Hero", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.HERO_INFO, Popup_UI_Controller.instance.GetModeStyle());
            // 201 is the Sorceress's static id, the same id that disassembly later removes.
            Assert.Equal(201, Popup_UI_Controller.instance.GetUnitInfo().iStaticUnitId);
            Assert.Contains("Popup_moving_case_Info(Clone)", Session.Screen("m_Popup_Move_Frame"));
            // Cancelling has to take the moved info card back out of the popup's move frame.
            Session.Play("tap PopupCencel_Move", "wait 2");
            Assert.DoesNotContain("Popup_moving_case_Info(Clone)", Session.Screen("m_Popup_Move_Frame"));

            Session.Play("tap Hero_Unit_Tab_Controller TabNumber=UNIT_7_TAB", "wait 1", "tap m_Info_Inven_Unit", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Equal(104, Popup_UI_Controller.instance.GetUnitInfo().iStaticUnitId);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // The Sorceress comes apart into the item her growth row asks for; closing the popup takes her off the list.
    [Fact]
    public void DisassemblingAHeroShowsTheRewardAndTakesTheHeroAway()
    {
        GameServer.Server server = Open();
        try
        {
            // The sell button on the hero list opens the disassembly popup for the Sorceress.
            Session.Play("tap m_Hero_Sell_Button", "wait 1");
            Assert.Contains("HeroName \"Sorceress\"", Session.Screen("m_Popup_Frame"));
            // Each of the two labels has to carry some non-empty quoted text, whatever the exact
            // wording is.
            foreach (string label in new[] { "DisassembleText", "DisassembleTitle" }) Assert.Matches(label + " \"[^\"]+\"", Session.Screen("m_Popup_Frame"));

            Session.Play("tap DisassembleBtn", "wait 4");
            Assert.Contains("HeroName \"Hero Emblem\"", Session.Screen("m_Popup_Frame"));
            // On the server the Sorceress (201) has to be gone and the emblem item 3000001
            // present.
            Assert.DoesNotContain(server.Accounts.Single().State.unitInventory.unit_list, u => u.iStaticUnitId == 201);
            Assert.Contains(server.Accounts.Single().State.itemInventory.item_list, i => i.iStaticItemId == 3000001);

            Session.Play("tap zBack", "wait 2");
            Assert.DoesNotContain("Sorceress", Session.Screen("Hero_Scroll_Panel"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // Sixteen heroes (fourteen more Knights, as the gacha and the collections give) fill 80% of the 20 hero slots: the hero
    // list begins with the slot "+" card.
    [Fact]
    public void MoreUnitSlotsCostGemsAndTooFewGemsShowTheShortage()
    {
        // This test starts and boots inline so it can change the account between the boot and
        // opening the army.
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            GameServer.AccountState state = server.Accounts.Single().State;
            // Fourteen Knights (static 200) with unit ids 100 to 113 bring the heroes to sixteen
            // before the client loads the list.
            for (int i = 0; i < 14; i++) state.unitInventory.unit_list.Add(new GameServer.UnitDto { iUnitId = 100 + i, iStaticUnitId = 200, iUnitMastery = 1, iUnitNumber = 1 });
            // Five gems is less than the 10-gem price, which forces the shortage path.
            state.user.iUserGem = 5;
            Session.Play(OpenArmy);
            Session.Play("tap m_Hero_Slot_Plus", "wait 1");
            Assert.Contains("text_Gem \"10\"", Session.Screen("m_Popup_Frame"));
            Session.Play("tap PopupOK", "wait 4");
            // The slot count stays at 20 because the purchase failed for lack of gems.
            Assert.Equal(20, state.unitInventory.iUnitSlotNumber);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());

            // The balance is raised on the server so that the second attempt can pay.
            state.user.iUserGem = 100;
            Session.Play("tap PopupOK", "wait 1", "tap Menu_Bar_Back_Button", "wait 2");     // from the gem shop the shortage's OK opened
            Session.Play(OpenArmy);
            Session.Play("tap m_Hero_Slot_Plus", "wait 1", "tap PopupOK", "wait 4");
            // One purchase adds 5 slots, 20 to 25, and costs 10 gems, 100 to 90; the client's
            // maximum slot count has to follow.
            Assert.Equal(25, state.unitInventory.iUnitSlotNumber);
            Assert.Equal(90, state.user.iUserGem);
            Assert.Contains("m_N_Menu_In_Gem_Text \"90\"", Session.Screen("m_N_Menu_In_Gem_Text"));
            Assert.Equal(25, SettingManager.instance.m_iNowMaxUnitSlot);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheSwitchGoesToTheItemInventoryAndBack()
    {
        GameServer.Server server = Open();
        try
        {
            // The same GoTo_Unit button toggles between the two inventories, so the second tap
            // returns to the army.
            Session.Play("tap GoTo_Unit", "wait 4");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY, GameStateManager.instance.GetGameState());
            Assert.Contains("m_Item_Name \"Iron Sword\"", Session.Screen("Item_Scroll_Panel"));

            Session.Play("tap GoTo_Unit", "wait 4");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, GameStateManager.instance.GetGameState());
            Assert.Contains("m_Hero_Name \"Sorceress\"", Session.Screen("Hero_Scroll_Panel"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void EachHelpButtonOpensItsListAndTheOutButtonClosesIt()
    {
        GameServer.Server server = Open();
        try
        {
            // Each help name picks its button, and ToLower gives the suffix of its info entry, for
            // example Unit becomes Popup_Help_info_unit.
            foreach (string help in new[] { "Unit", "Item", "Skill" })
            {
                Session.Play("tap " + help + "_Help_Button", "wait 1");
                string screen = Session.Screen("Help_Scroll_Panel");
                Assert.Contains("Popup_Help_info_" + help.ToLower(), screen);
                // Exactly one help entry may be open at a time.
                Assert.Single(screen.Split('\n'), l => l.Contains("Popup_Help_info_"));
                Session.Play("tap Help_Out_Button", "wait 1");
                Assert.DoesNotContain("Popup_Help_info_", Session.Screen("Help_Scroll_Panel"));
                Assert.Contains("m_Hero_Name \"Knight\"", Session.Screen("Hero_Scroll_Panel"));    // the army's list again
            }
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // E4: the team setting of story stage 2-1 (an ally's, a hero's and a unit's card): each info icon moves its card into the
    // popup beside the card's tooltip.
    [Fact]
    public void TheTeamSettingCardsInfoIconsShowTheirTooltips()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            // The story entry, the first story, and the stage select reach the team setting before
            // any info icon is tapped.
            Session.Play("tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1", "tap StorySelectStage", "wait 3",
                         "tap m_Info_Setting_Friend", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO, Popup_UI_Controller.instance.GetModeStyle());
            // The doubled backslash matches the literal backslash-n that follows the hero's name
            // in the tooltip text.
            Assert.Contains("Sorceress\\n", Session.Screen("Pop_Info"));     // the ally Elle's hero
            // Each popup is closed before the next tab is chosen, so each mode check sees only one
            // card's popup.
            Session.Play("tap PopupCencel_Move", "wait 2", "tap SettingTab_Button_Controller m_SettingTab=TAB_HERO", "wait 1", "tap m_Info_Setting_Hero", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("Sorceress\\n", Session.Screen("Pop_Info"));
            Session.Play("tap PopupCencel_Move", "wait 2", "tap SettingTab_Button_Controller m_SettingTab=TAB_UNIT", "wait 1", "tap m_Info_Setting_Unit", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("Holds the line with a long spear.", Session.Screen("Pop_Info"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // E5: the Archers are sold from their card's popup (sell_unit, 3 x 7 coins); the Spearmen are let go from the static
    // popup's OK (remove_unit, for nothing).
    [Fact]
    public void DismissedUnitsLeaveTheListAndSoldOnesPayTheirCoins()
    {
        GameServer.Server server = Open();
        try
        {
            // Sell button #1 on the units tab belongs to the Archers' card.
            Session.Play("tap Hero_Unit_Tab_Controller TabNumber=UNIT_7_TAB", "wait 1", "tap m_Unit_Inven_Sell_Button#1", "wait 1");
            Assert.Contains("_use_coin \"21\"", Session.Screen("Pop_Info"));
            Session.Play("tap bt_OK", "wait 4");
            // 5000 starting coins + 21 = 5021, both on screen and on the server.
            Assert.Contains("m_N_Coin_Text \"5021\"", Session.Screen("m_N_Coin_Text"));
            Assert.Equal(5021, server.Accounts.Single().State.user.iUserCoin);
            Assert.DoesNotContain("Archer", Session.Screen("Unit_Inven_Scroll_Panel"));

            // The remaining sell button is the Spearmen's; its popup's OK removes them without any
            // payment.
            Session.Play("tap m_Unit_Inven_Sell_Button", "wait 1", "tap PopupOK", "wait 4");
            Assert.DoesNotContain("Spearman", Session.Screen("Unit_Inven_Scroll_Panel"));
            // The units left must be, in order, the Knight (200), static 100 and the Sorceress
            // (201), and the coins must stay at 5021.
            Assert.Equal(new[] { 200, 100, 201 }, server.Accounts.Single().State.unitInventory.unit_list.Select(u => u.iStaticUnitId));
            Assert.Equal(5021, server.Accounts.Single().State.user.iUserCoin);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // the town's upgrade center (come_in_strengthen_unit)
    static GameServer.Server OpenUpgradeCenter()
    {
        // The upgrade center is opened by tapping its town building right after the boot, without
        // going through the menu.
        GameServer.Server server = Session.Start();
        Session.Play(Session.Boot);
        Session.Play("tap UpgradeCenter_01(Clone)", "wait 3");
        return server;
    }

    // E11: the heroes to strengthen (the Knight, the Sorceress); the Knight's materials: the ten items and the Sorceress.
    [Fact]
    public void TheUpgradeCenterListsTheHeroesThenTheChosenHerosMaterials()
    {
        GameServer.Server server = OpenUpgradeCenter();
        try
        {
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER, GameStateManager.instance.GetGameState());
            // The heroes that can be strengthened are the Knight then the Sorceress, by static id.
            Assert.Equal(new[] { 200, 201 }, ArmyManager.instance.GetUpgradeHeroList().Select(u => u.iStaticUnitId));
            // Two hero rows show the level 1 label, one for each hero.
            Assert.Equal(2, Session.Screen("Upgrade_Hero_Grid").Split('\n').Count(l => l.Contains("_Level \"1&\"")));

            // The first slot picks the Knight, and Select opens his materials.
            Session.Play("tap m_Upgrade_Slot_1#1", "wait 1", "tap m_Upgrade_Script_Select", "wait 1");
            Assert.Contains("m_Upgrade_Center_Name \"Knight\"", Session.Screen("m_Upgrade_Center_Name"));
            string materials = Session.Screen("Upgrade_Material_Grid");
            // Ten material rows carry the item level marker, one for each item.
            Assert.Equal(10, materials.Split('\n').Count(l => l.Contains("_Item_Level_Text \"@")));
            // The second material slot row shows the Sorceress at level 1.
            Assert.Contains("m_Slot2_Level \"1&\"", materials);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // E12: the Iron Sword's 10 exp take the Knight to level 2 (his hero exp row), for level 1's 50 coins a material; the
    // row's gains (ATT +2, SPL +2, HP +10, SPD +1) are the Knight's.
    [Fact]
    public void StrengtheningAHeroSpendsItsMaterialAndCoinsForExpAndALevel()
    {
        GameServer.Server server = OpenUpgradeCenter();
        try
        {
            // After the Knight is selected, tapping the first material slot adds the Iron Sword,
            // and Upgrade spends it.
            Session.Play("tap m_Upgrade_Slot_1#1", "wait 1", "tap m_Upgrade_Script_Select", "wait 1", "tap m_Upgrade_Slot_1#1", "wait 1",
                         "tap m_Upgrade_Script_Upgrade", "wait 6");
            Assert.Contains("m_Upgrade_Center_Level \"2\"", Session.Screen("m_Upgrade_Center_Level"));
            string result = Session.Screen("ef_success(Clone)");
            Assert.Contains("m_Up_Lv_UP_Text \"+1\"", result);
            foreach (string gain in new[] { "ATT_UP_Text \"+2\"", "SPL_UP_Text \"+2\"", "HP_UP_Text \"+10\"", "SPD_UP_Text \"+1\"" }) Assert.Contains(gain, result);
            // The new attack is 30 + 2 = 32 and the HP is 200 + 10 = 210.
            Assert.Contains("m_Upgrade_Center_Attack \"32\"", Session.Screen("m_Upgrade_Center_Attack"));
            Assert.Contains("m_Upgrade_Center_HP \"210\"", Session.Screen("m_Upgrade_Center_HP"));
            GameServer.UnitDto knight = server.Accounts.Single().State.unitInventory.unit_list.Single(u => u.iStaticUnitId == 200);
            // On the server the order is mastery, then the added attack, spell, HP and speed.
            Assert.Equal(new[] { 2, 2, 2, 10, 1 }, new[] { knight.iUnitMastery, knight.iUnitAddAtt, knight.iUnitAddSpell, knight.iUnitAddHp, knight.iUnitAddSpd });
            // The Iron Sword (4000001) has to be used up.
            Assert.DoesNotContain(server.Accounts.Single().State.itemInventory.item_list, i => i.iStaticItemId == 4000001);
            // 5000 - 50 = 4950 coins for one material.
            Assert.Equal(4950, server.Accounts.Single().State.user.iUserCoin);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // E13: the locked second slot opens for its upgrade-center slot row's 5 gems.
    [Fact]
    public void ALockedMaterialSlotOpensForGems()
    {
        GameServer.Server server = OpenUpgradeCenter();
        try
        {
            // The lock icon is on the second material slot until it is bought.
            Assert.Contains("_icon_lock_02", Session.Screen("m_UpgradeCenter_Frame(Clone)"));
            Session.Play("tap slot_02", "wait 1");
            Assert.Contains("text_Gem \"5\"", Session.Screen("m_Popup_Frame"));
            Session.Play("tap PopupOK", "wait 4");
            // The slot count rises to 2 and the gems fall from 100 to 95.
            Assert.Equal(new[] { 2, 95 }, new[] { server.Accounts.Single().State.user.iMaterialSlotNumber, server.Accounts.Single().State.user.iUserGem });
            Assert.DoesNotContain("_icon_lock_02", Session.Screen("m_UpgradeCenter_Frame(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // E14: the Knight evolves (growth row: a Hero Emblem and 1000 coins) into the Paladin only at his top level (2, after an
    // Iron Sword's strengthening) and with the emblem (the Sorceress's disassembly); each shortfall shows its notice.
    [Fact]
    public void AHeroEvolvesAtItsTopLevelWithItsGrowthMaterialsElseANoticeSaysWhatIsShort()
    {
        // The evolve steps are built once and replayed for both the failed attempt and the
        // successful one.
        string[] evolve = { "tap m_Upgrade_Tab_02", "wait 1", "tap m_Upgrade_Slot_1#1", "wait 1", "tap m_Upgrade_Script_Evolve", "wait 1" };
        GameServer.Server server = OpenUpgradeCenter();
        try
        {
            Session.Play(evolve);
            // The first attempt comes at level 1, below the Knight's top level, so the level
            // notice comes first.
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_LEVEL_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("evolve low level", Session.Screen("m_Popup_Frame"));

            // A strengthening with the Iron Sword takes him to level 2; evolving then fails only
            // on the missing emblem.
            Session.Play("tap PopupOK", "wait 1", "tap m_Upgrade_Tab_01", "wait 1", "tap m_Upgrade_Slot_1#1", "wait 1", "tap m_Upgrade_Script_Select", "wait 1",
                         "tap m_Upgrade_Slot_1#1", "wait 1", "tap m_Upgrade_Script_Upgrade", "wait 6", "tap m_Upgrade_Script_Select", "wait 1",
                         "tap m_Upgrade_Script_Evolve", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_ITEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("evolve item shortage", Session.Screen("m_Popup_Frame"));

            Session.Play("tap PopupOK", "wait 1", "tap UpGrade_Back_Button", "wait 1");
            Session.Play(OpenArmy);
            // Disassembling the Sorceress yields the emblem, after which the test returns to the
            // town and reopens the upgrade center.
            Session.Play("tap m_Hero_Sell_Button", "wait 1", "tap DisassembleBtn", "wait 4", "tap zBack", "wait 2", "tap Menu_Bar_Back_Button", "wait 4",
                         "tap UpgradeCenter_01(Clone)", "wait 3");
            Session.Play(evolve);
            // The extra wait lets the evolution finish before the name and the server state are
            // read.
            Session.Play("wait 5");
            Assert.Contains("m_Upgrade_Center_Name \"Paladin\"", Session.Screen("m_Upgrade_Center_Name"));
            // The unit with id 1, the Knight, now has the Paladin's static id 202.
            Assert.Equal(202, server.Accounts.Single().State.unitInventory.unit_list.Single(u => u.iUnitId == 1).iStaticUnitId);
            Assert.DoesNotContain(server.Accounts.Single().State.itemInventory.item_list, i => i.iStaticItemId == 3000001);
            // 4950 - 1000 = 3950 coins, and the emblem has been spent.
            Assert.Equal(3950, server.Accounts.Single().State.user.iUserCoin);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }
}
