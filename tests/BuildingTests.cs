using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The town's building and production jobs through the Player's start against the server stand-in: the build menu,
// a tap on a town building (the engine stand-in's ray meets the building's grid), and what each brings on the
// screen and in the server's account and log.
[Collection("Engine")]
public class BuildingTests : IDisposable
{
    readonly StringWriter m_log = new StringWriter();
    readonly GameServer.Server m_server;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a fresh booted account:
    /// 5000 coins, 100 gems, 20 energy.
    /// </summary>
    public BuildingTests()
    {
        m_server = Session.Start(m_log);
        Session.Play(Session.Boot);
    }

    public void Dispose() { m_server.Stop(); }

    GameServer.AccountState Account { get { return m_server.Accounts.Single().State; } }

    /// <summary>
    /// The HUD's coins; tests compare them with the server's iUserCoin so that client and server
    /// must agree.
    /// </summary>
    static int Coin { get { return Game_Ui_Controller.instance.GetCoin(); } }

    // The build menu's tab, and a tap on the card of that building.
    static void OpenBuildCard(string tab, int building)
    {
        Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1",
                     "tap Build_TabBar_Controller TabNumber=" + tab, "wait 1", "tap Build_Controller m_iStatic_Building_Number=" + building, "wait 1");
    }

    // A tap on one of the account's town buildings (the new account's: 6 and 7 farms, 8 a business, 9 a crystal
    // tower, 5 a barracks), as the Player taps its art: the ray meets the building's grid.
    static void TapBuilding(long clientId)
    {
        // Every matching object with a parent is tapped, so the tap lands once per placed building
        // with that id.
        foreach (BaseBuildObject b in UnityEngine.Object.FindObjectsOfType(typeof(BaseBuildObject)))
            if (b.GetClientBuildId() == clientId && b.transform.parent != null) Engine.Tap(b.gameObject);
    }

    // The Make button of a unit's card in a barracks' menu.
    static void TapMake(int unit)
    {
        // Every Make button for the unit is tapped.
        foreach (MakeSoldier_Controller make in UnityEngine.Object.FindObjectsOfType(typeof(MakeSoldier_Controller)))
            if (make.Get_MakeSoldier_Static_Number() == unit) Engine.Tap(make.gameObject);
    }

    /// <summary>
    /// Single throws if the building is gone; after a sale the tests use DoesNotContain instead.
    /// </summary>
    GameServer.BuildingDto Building(long clientId) { return Account.building_list.Single(b => b.iClientBuildingId == clientId); }

    // Battles of story stage 2-1 won (30 exp each, and the units of its drops) up to the level's maximum, back in the
    // town: the level-up popup.
    void WinUpToTheNextLevel()
    {
        int level = Account.user.iUserLevel;
        // Capped at 20 battles, so a level that never rises ends the loop instead of hanging it.
        for (int i = 0; i < 20 && Account.user.iUserLevel == level; i++) Session.BattleOfStoryStage21(true);
    }

    // Redesign mode (C4) as the player enters it: the level-up to 6, then the popup's Go to the level's new contents,
    // the redesign. The review was asked for and answered before, at main quest 2's finish (else the review alert, not
    // the Go button, follows the first level-up).
    void EnterRedesign()
    {
        Session.Play(Session.ReviewQuest);
        WinUpToTheNextLevel();
        Assert.Contains("m_ObjShortCutBtn", Session.Screen("m_Level_Up_Frame(Clone)"));
        Session.Play("tap ShortCut_Button", "wait 1");
        Assert.Equal(GameStateManager.GAME_STATE.MODIFY, GameStateManager.instance.GetGameState());
    }

    [Fact]
    public void EachBuildMenuTabListsAtLeastTwoBuildings()
    {
        Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1");
        foreach (string tab in new[] { "HOUSE_FARM_BUILDING", "BUSINESS_BUILDING", "ARMY_BUILDING", "MAGIC_BUILDING", "DECORATION_BUILDING", "MAP_EXPANSION_BUILDING" })
        {
            Session.Play("tap Build_TabBar_Controller TabNumber=" + tab, "wait 1");
            int cards = Total_Scroll_Manager.instance.m_Card_Array.Count;
            // The message names the tab and its card count if the check fails.
            Assert.True(cards >= 2, tab + ": " + cards + " cards");
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMageTowerUpgradeCenterAndTrainingCenterTapsReachTheirScreens()
    {
        Session.Play("tap TrainingCenter_01(Clone)", "wait 1");      // its handler is empty
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

        Session.Play("tap MageTower_01(Clone)", "wait 1");
        Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, GameStateManager.instance.GetGameState());

        Session.Play("tap Menu_Bar_Back_Button", "wait 1", "tap UpgradeCenter_01(Clone)", "wait 3");
        Assert.Contains("come_in_strengthen_unit idx=", m_log.ToString());
        Assert.Equal(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlacingABuildingPaysForItAndSendsItInAPack()
    {
        const int Fountain = 20;
        OpenBuildCard("DECORATION_BUILDING", Fountain);
        Session.Play("tap PopupOK_Move", "wait 1", "drag Corsor_Col(Clone) 3 5", "wait 1", "tap Edit_Ok_Button", "wait 3");

        // The fountain costs 40 coins: 5000 - 40 = 4960 on the HUD and on the server.
        Assert.Equal(5000 - 40, Coin);
        Assert.Contains("pack idx=", m_log.ToString());
        GameServer.BuildingDto built = Account.building_list.Single(b => b.iStaticBuildingId == Fountain);
        Assert.Equal(new[] { 13, 15 }, new[] { built.iPosX, built.iPosY });
        Assert.True(built.bBuildComplete);
        Assert.Equal(5000 - 40, Account.user.iUserCoin);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABuildingDearerThanTheCoinsIsRefused()
    {
        const int Statue = 21;
        OpenBuildCard("DECORATION_BUILDING", Statue);
        // The statue costs more than the 5000 coins, so the popup refuses it and no pack is sent.
        Session.Play("tap PopupOK_Move", "wait 3");

        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
        Assert.DoesNotContain("pack idx=", m_log.ToString());
        Assert.DoesNotContain(Account.building_list, b => b.iStaticBuildingId == Statue);
        Assert.Equal(5000, Coin);
    }

    [Fact]
    public void TappingABuildingSiteSpendsEnergyForExpAndAdvancesItsBuildSteps()
    {
        // Each site tap costs 1 energy and gives 1 exp: 20/0 goes to 19/1, and the second step to
        // 18/2 and a finished house.
        Session.Play("tap r_BuildStep1_22(Clone)", "wait 3");
        Assert.Contains("m_N_Mana_Text \"19/" + UserManager.instance.GetUserMaxEnergy() + "\"", Session.Screen("m_N_Mana_Text"));
        GameServer.BuildingDto site = Account.building_list.Single(b => b.iClientBuildingId == 10);
        Assert.Equal(1, site.iBuildStep);
        Assert.Equal(new[] { 19, 1 }, new[] { Account.user.iUserEnergy, Account.user.iUserExp });

        Session.Play("tap r_BuildStep2_22(Clone)", "wait 4");
        Assert.True(site.bBuildComplete);
        Assert.Equal(new[] { 18, 2 }, new[] { Account.user.iUserEnergy, Account.user.iUserExp });
        Assert.Equal(NormalGameManager.BUILD_STATE.WAITING, Engine.FindActive("House_01(Clone)").transform.parent.GetComponent<BaseBuildObject>().GetBuildState());
        Assert.Empty(Engine.Exceptions);
    }

    // C4, C5: in redesign mode a building goes where its cursor is dragged; the move bar's hide button leaves the mode
    [Fact]
    public void InRedesignModeABuildingIsMovedToWhereItsCursorIsDraggedAndTheMoveBarsHideButtonLeavesIt()
    {
        EnterRedesign();
        // GoldenEgg is client building 8, the account's business.
        Session.Play("tap GoldenEgg_01(Clone)", "wait 1", "drag Corsor_Col(Clone) 3.5 3.5", "wait 1", "tap Edit_Ok_Button", "wait 3");
        GameServer.BuildingDto shop = Account.building_list.Single(b => b.iClientBuildingId == 8);
        Assert.Equal(new[] { 13, 13 }, new[] { shop.iPosX, shop.iPosY });
        Assert.Contains("pack idx=", m_log.ToString());
        Session.Play("tap m_N_MoveBar_Hiden_Button", "wait 1");
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }

    // C6
    [Fact]
    public void InRedesignModeSellingABuildingGivesItsPriceBack()
    {
        EnterRedesign();
        int coin = Coin;
        Session.Play("tap GoldenEgg_01(Clone)", "wait 1", "tap Edit_Sell_Button", "wait 3");
        // Selling the business gives back 50 coins.
        Assert.Equal(coin + 50, Coin);
        Assert.DoesNotContain(Account.building_list, b => b.iClientBuildingId == 8);
        Assert.Equal(coin + 50, Account.user.iUserCoin);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMapTabsLandCardBuysTheNextLandAndTheMapGrows()
    {
        // Card #1 is the next land: 500 coins, and the map grows to size 14.
        Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1",
                     "tap Build_TabBar_Controller TabNumber=MAP_EXPANSION_BUILDING", "wait 1", "tap [Card]45_Map(Clone)#1", "wait 1",
                     "tap PopupOK_Move", "wait 3");

        Assert.Contains("expansion_field idx=", m_log.ToString());
        Assert.Equal(1, Account.user.iUserExpansionCount);
        Assert.Equal(5000 - 500, Account.user.iUserCoin);
        Assert.Equal(5000 - 500, Coin);
        Assert.Equal(14, WorldManager.instance.GetMapInfo().iMapSize);
        Assert.Empty(Engine.Exceptions);
    }

    // D1, D2: a crop on an idle farm; a tap on the other farm within 1.5 s plants the same crop again.
    [Fact]
    public void ACropIsPlantedOnAnIdleFarmAndRepeatedOnTheNextFarmTapped()
    {
        TapBuilding(6);
        Session.Play("wait 1", "tap [Card]32_Corp(Clone)#1", "wait 1", "tap PopupOK_Move", "wait 1");
        // Tapped straight after the popup's one-second wait, inside the 1.5 s window, so the same
        // crop is planted without a menu.
        TapBuilding(7);
        Session.Play("wait 3");

        Assert.Equal(5000 - 2 * 10, Coin);
        foreach (long farm in new long[] { 6, 7 })
        {
            // Status 3 is producing, with crop 1 and a 60 s growth on each farm; two crops cost 2
            // * 10 coins.
            Assert.Equal(new[] { 3, 1, 60 }, new[] { Building(farm).iBuildingStatus, Building(farm).iBuildingProductId, Building(farm).iBuildingEndTime - Building(farm).iBuildingBeginTime });
        }
        Assert.Equal(5000 - 2 * 10, Account.user.iUserCoin);
        Assert.Empty(Engine.Exceptions);
    }

    // D3
    [Fact]
    public void ARipeCropIsHarvestedForCoinsAndExp()
    {
        TapBuilding(6);
        // Sixty-one seconds passes the crop's 60 s growth. The harvest gives 20 coins and costs 1
        // energy for 1 exp: 5000 - 10 + 20 = 5010.
        Session.Play("wait 1", "tap [Card]32_Corp(Clone)#1", "wait 1", "tap PopupOK_Move", "wait 61");
        TapBuilding(6);
        Session.Play("wait 3");

        Assert.Equal(5000 - 10 + 20, Coin);
        Assert.Equal(new[] { 5000 - 10 + 20, 19, 1 }, new[] { Account.user.iUserCoin, Account.user.iUserEnergy, Account.user.iUserExp });
        Assert.Equal(0, Building(6).iBuildingStatus);
        Assert.Empty(Engine.Exceptions);
    }

    // D1: a crop ripens into its own art, the corn (the last crop art) into farm_02, not the wheat's farm_01
    [Fact]
    public void ARipeCropShowsItsOwnArt()
    {
        TapBuilding(6);
        // Card #2 (corn) takes 300 s, so it has ripened by 301.
        Session.Play("wait 1", "tap [Card]32_Corp(Clone)#2", "wait 1", "tap PopupOK_Move", "wait 301");

        Assert.NotNull(Engine.FindActive("farm_02(Clone)"));
        Assert.Null(Engine.FindActive("farm_01(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    // D4
    [Fact]
    public void ABusinesssIncomeIsCollectedAndItProducesAgain()
    {
        TapBuilding(8);
        Session.Play("wait 3");

        // The business pays 30 coins and starts another 60 s run at once.
        Assert.Equal(5000 + 30, Coin);
        Assert.Equal(new[] { 5000 + 30, 19, 1 }, new[] { Account.user.iUserCoin, Account.user.iUserEnergy, Account.user.iUserExp });
        Assert.Equal(new[] { 3, 60 }, new[] { Building(8).iBuildingStatus, Building(8).iBuildingEndTime - Building(8).iBuildingBeginTime });
        Assert.Empty(Engine.Exceptions);
    }

    // D5: the mana up to the energy limit (30 at level 5); past it the tower keeps its mana
    [Fact]
    public void ACrystalTowersManaIsCollectedUpToTheEnergyLimit()
    {
        TapBuilding(9);
        Session.Play("wait 3");
        // The first collect adds 5 energy: 20 + 5 = 25.
        Assert.Equal(20 + 5, Account.user.iUserEnergy);
        Session.Play("wait 121");
        TapBuilding(9);
        Session.Play("wait 3");
        Assert.Contains("m_N_Mana_Text \"30/30\"", Session.Screen("m_N_Mana_Text"));
        Assert.Equal(30, Account.user.iUserEnergy);
        // Pack count at the limit; the third collect must send none.
        int packs = Session.Logged(m_log, "pack").Length;

        Session.Play("wait 121");
        TapBuilding(9);
        Session.Play("wait 3");
        Assert.Contains("m_N_Mana_Text \"30/30\"", Session.Screen("m_N_Mana_Text"));
        Assert.Equal(packs, Session.Logged(m_log, "pack").Length);
        Assert.Equal(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE, Engine.FindActive("TowerCristal_02(Clone)").transform.parent.GetComponent<BaseBuildObject>().GetBuildState());
        Assert.Empty(Engine.Exceptions);
    }

    // D6; a card's info popup shows a copy of the card without its Make button
    [Fact]
    public void ABarracksTrainsABatchOfSoldiers()
    {
        TapBuilding(5);
        Session.Play("wait 1");
        foreach (string unit in new[] { "Swordsman", "Archer", "Wolf" }) Assert.Contains("m_Unit_Name \"" + unit + "\"", Session.Screen("Unit_Make_Scroll_Grid"));
        Session.Play("tap m_Info_Make_Unit#1", "wait 1");
        Assert.Contains("Temp_Card", Session.Screen("m_Popup_Move_Frame"));
        Assert.DoesNotContain("m_Script_Make_Unit", Session.Screen("m_Popup_Move_Frame"));
        Session.Play("tap PopupCencel_Move", "wait 2");
        // A batch of 5 swordsmen (unit 100) costs 5 * 20 = 100 coins and takes 5 * 30 = 150 s.
        TapMake(100);
        Session.Play("wait 3");

        Assert.Equal(5000 - 5 * 20, Coin);
        Assert.Equal(new[] { 3, 100, 5 * 30 }, new[] { Building(5).iBuildingStatus, Building(5).iBuildingProductId, Building(5).iBuildingEndTime - Building(5).iBuildingBeginTime });
        Assert.Equal(5000 - 5 * 20, Account.user.iUserCoin);
        Assert.Empty(Engine.Exceptions);
    }

    // D7: the soldiers join the army; a batch past the unit's own limit (10 swordsmen), or past the population limit
    // (20, which the units won in battles fill), stays in the barracks
    [Fact]
    public void TrainedSoldiersAreCollectedUpToTheUnitAndPopulationLimits()
    {
        TapBuilding(5);
        Session.Play("wait 1");
        TapMake(100);
        // 151 s outlasts the 150 s batch.
        Session.Play("wait 151");
        TapBuilding(5);
        Session.Play("wait 3");
        Assert.Contains("m_N_Human_Text \"7/20\"", Session.Screen("m_N_Human_Text"));
        // One starting swordsman plus the batch of 5 is 6; population 7 counts every unit.
        Assert.Equal(6, Account.unitInventory.unit_list.Single(u => u.iStaticUnitId == 100).iUnitNumber);
        Assert.Equal(7, Account.user.iTotalUnitsNumber);

        TapBuilding(5);
        Session.Play("wait 1");
        TapMake(100);
        Session.Play("wait 151");
        TapBuilding(5);
        Session.Play("wait 1");
        // Another 5 would make 11, past the swordsmen's limit of 10, so the batch stays in the
        // barracks.
        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_MAX_UNIT, Popup_UI_Controller.instance.GetModeStyle());

        Session.Play("tap PopupOK", "wait 1");
        WinUpToTheNextLevel();
        // the town's clock, taken again from the server's (the wall clock) at the battles' sync, is behind the test's game time
        Session.Play("tap Level_Up_Back_Button", "wait 151");
        TapBuilding(5);
        Session.Play("wait 1");
        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
        Assert.Equal(6, Account.unitInventory.unit_list.Single(u => u.iStaticUnitId == 100).iUnitNumber);
        Assert.Empty(Engine.Exceptions);
    }

    // D8, D9: a producing farm's info bar shows the time left; its gem icon finishes it for a gem a minute
    [Fact]
    public void AProducingBuildingsInfoBarShowsItsTimeAndGemsFinishItAtOnce()
    {
        TapBuilding(6);
        Session.Play("wait 1", "tap [Card]32_Corp(Clone)#1", "wait 1", "tap PopupOK_Move", "wait 3");
        TapBuilding(6);
        Session.Play("wait 1");
        // Three to four seconds into the 60 s crop, so the bar reads 00:00:5x.
        Assert.Matches("State_Text \"00:00:5\\d\"", Session.Screen("GageBar(Clone)"));

        Session.Play("tap GageBar(Clone)", "wait 1");
        // Under a minute left costs 1 gem: 100 - 1 = 99.
        Assert.Contains("text_Gem \"1\"", Session.Screen("m_Popup_Frame"));
        Assert.Matches("_Contents \"[^\"]* 5\\ds\"", Session.Screen("m_Popup_Frame"));    // the time left, in seconds
        Session.Play("tap PopupOK", "wait 3");
        Assert.Equal(100 - 1, Game_Ui_Controller.instance.GetGem());
        Assert.Equal(100 - 1, Account.user.iUserGem);
        Assert.Equal(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE, Engine.FindActive("farm_01(Clone)").transform.parent.GetComponent<BaseBuildObject>().GetBuildState());
        Assert.Empty(Engine.Exceptions);
    }

    // D9: a house's mini bar shows the population it brings
    [Fact]
    public void AHousesMiniBarShowsItsPopulation()
    {
        Session.Play("tap House_01(Clone)", "wait 1");
        Assert.Contains("Number \"+10\"", Session.Screen("MiniBar(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }
}
