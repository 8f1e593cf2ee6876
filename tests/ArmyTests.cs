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

    static GameServer.Server Open()
    {
        GameServer.Server server = Session.Start();
        Session.Play(Session.Boot);
        Session.Play(OpenArmy);
        return server;
    }

    static GameServer.AccountState State(GameServer.Server server) { return server.Accounts.Single().State; }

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
            Assert.Contains("m_Unit_Count \"*3\"", units);

            Session.Play("tap Hero_Unit_Type_Tab_Controller TabNumber=HUMAN_1_TAB", "wait 1");
            string humans = Session.Screen("Unit_Inven_Scroll_Panel");
            Assert.Contains("m_Unit_Name \"Swordsman\"", humans);
            Assert.Contains("m_Unit_Name \"Spearman\"", humans);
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
            Session.Play("tap m_Script_Inven_Hero", "wait 1", "tap Hero_Unit_Tab_Controller TabNumber=UNIT_7_TAB", "wait 1",
                         "tap m_Script_Inven_Unit", "wait 1", "tap _slot_2", "wait 1");
            Assert.Contains("_Text_(Att)_data \"38\"", Session.Screen("03_unit"));   // Sorceress 10 + 2 Spearmen 28

            Session.Play("tap Menu_Bar_Back_Button", "wait 5");
            Assert.Equal(new long[] { 3, 5 }, State(server).unitInventory.equipUnitSlot_list.Select(s => s.iUnitId));

            Session.Play(OpenArmy);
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
            Assert.Equal(201, Popup_UI_Controller.instance.GetUnitInfo().iStaticUnitId);
            Assert.Contains("Popup_moving_case_Info(Clone)", Session.Screen("m_Popup_Move_Frame"));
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
            Session.Play("tap m_Hero_Sell_Button", "wait 1");
            Assert.Contains("HeroName \"Sorceress\"", Session.Screen("m_Popup_Frame"));

            Session.Play("tap DisassembleBtn", "wait 4");
            Assert.Contains("HeroName \"Hero Emblem\"", Session.Screen("m_Popup_Frame"));
            Assert.DoesNotContain(State(server).unitInventory.unit_list, u => u.iStaticUnitId == 201);
            Assert.Contains(State(server).itemInventory.item_list, i => i.iStaticItemId == 3000001);

            Session.Play("tap zBack", "wait 2");
            Assert.DoesNotContain("Sorceress", Session.Screen("Hero_Scroll_Panel"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void MoreUnitSlotsCostGemsAndTooFewGemsShowTheShortage()
    {
        GameServer.Server server = Open();
        try
        {
            Session.Play("tap Unit_Slot_Plus", "wait 1", "tap PopupOK", "wait 4");
            Assert.Equal(25, State(server).unitInventory.iUnitSlotNumber);
            Assert.Equal(90, State(server).user.iUserGem);
            Assert.Equal(25, SettingManager.instance.m_iNowMaxUnitSlot);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, Popup_UI_Controller.instance.GetModeStyle());

            State(server).user.iUserGem = 5;
            Session.Play("tap PopupOK", "wait 1", "tap Unit_Slot_Plus", "wait 1", "tap PopupOK", "wait 4");
            Assert.Equal(25, State(server).unitInventory.iUnitSlotNumber);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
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
            foreach (string help in new[] { "Unit", "Item", "Skill" })
            {
                Session.Play("tap " + help + "_Help_Button", "wait 1");
                string screen = Session.Screen("Help_Scroll_Panel");
                Assert.Contains("Popup_Help_info_" + help.ToLower(), screen);
                Assert.Single(screen.Split('\n'), l => l.Contains("Popup_Help_info_"));
                Session.Play("tap Help_Out_Button", "wait 1");
                Assert.DoesNotContain("Popup_Help_info_", Session.Screen("Help_Scroll_Panel"));
            }
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }
}
