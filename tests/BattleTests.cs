using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The battle jobs (M1-M15) through the Player's start against the server stand-in: town, story map, stage 2-1,
// the team setting, the Battle button, level 7 and its result; the screen as `look` prints it, the server's
// log and the account. With its leader and the first ally only the team loses stage 2-1; with the archers and
// spearmen added it wins.
[Collection("Engine")]
public class BattleTests
{
    /// <summary>
    /// Opens the story map, selects stage 2-1 and then picks the ally;
    /// M2_WithoutAnAllyTheBattleButtonAsksForOne drops the last two entries to leave the ally slot
    /// empty.
    /// </summary>
    static readonly string[] Team = { "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1",
                                      "tap StorySelectStage", "wait 3", "tap m_Script_Setting_Friend", "wait 1" };
    /// <summary>
    /// The same equip tap is played twice; after these lines M1 expects units 100, 101 and 104 in
    /// the unit equip list.
    /// </summary>
    static readonly string[] Units = { "tap SettingTab_Button_Controller m_SettingTab=TAB_UNIT", "wait 1",
                                       "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1",
                                       "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1" };
    /// <summary>
    /// The 60 seconds of game time let the stage's waves play out, so the checks that follow see
    /// the result frame.
    /// </summary>
    static readonly string[] Fight = { "tap bt_battle", "wait 60" };
    /// <summary>
    /// With the units added the team wins stage 2-1 (M3); without them it loses, so Lose is the
    /// starting point for the continue and decline tests.
    /// </summary>
    static readonly string[] Win = Lines(Team, Units, Fight);
    static readonly string[] Lose = Lines(Team, Fight);
    /// <summary>
    /// Closes the result popup; after the 10 seconds M10 and E16 find the reward boxes and the
    /// new-unit popups.
    /// </summary>
    static readonly string[] Boxes = { "tap Battle_Popup_OK_Button", "wait 10" };
    // the cash shop's gem products: a coin pack for 50 gems twice spends the new account's 100; the boost pack (1 hour)
    static readonly string[] SpendGems = Lines(Session.CashShop, new[] { "tap GoodTab_Button_Controller TabNumber=COIN_PACK", "wait 1",
        "tap Cash_Controller m_iCash_Static_Product=6", "wait 1", "tap PopupOK_Move", "wait 2", "tap OK_Button", "wait 1",
        "tap Cash_Controller m_iCash_Static_Product=6", "wait 1", "tap PopupOK_Move", "wait 2", "tap OK_Button", "wait 1", "tap Menu_Bar_Back_Button", "wait 1" });
    /// <summary>
    /// Buys product 4 from the boost tab; the M5 test prepends this so that Skip finds a boost
    /// item, unlike the test without it, which gets the tip.
    /// </summary>
    static readonly string[] Boost = Lines(Session.CashShop, new[] { "tap GoodTab_Button_Controller TabNumber=BOOST_PACK", "wait 1",
        "tap Cash_Controller m_iCash_Static_Product=4", "wait 1", "tap PopupOK_Move", "wait 2", "tap OK_Button", "wait 1", "tap Menu_Bar_Back_Button", "wait 1" });

    /// <summary>
    /// Flattens the parts in the order given; that order is the order in which the lines are
    /// played.
    /// </summary>
    static string[] Lines(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

    // Boots, plays the lines, then checks; no script may throw.
    static void Run(StringWriter log, string[] lines, Action<GameServer.Server, GameServer.Account> check)
    {
        // Started outside the try, so the finally only stops a server that exists.
        GameServer.Server server = Session.Start(log);
        try
        {
            // Boot brings the client to the town before the test's own lines run.
            Session.Play(Session.Boot);
            Session.Play(lines);
            // Single fails unless the boot made exactly one account.
            check(server, server.Accounts.Single());
            // Checked after the test's checks, so exceptions raised by lines the checks play
            // themselves also fail the test.
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // Stopped even when an assertion fails, so the next test in the Engine collection can
            // start its own server.
            server.Stop();
        }
    }

    /// <summary>
    /// Counts unit_list entries with static id 200, not their iUnitNumber; a new account has one,
    /// and a win adds the Knight dropped by stage 2-1.
    /// </summary>
    static int Knights(GameServer.Account acc) { return acc.State.unitInventory.unit_list.Count(u => u.iStaticUnitId == 200); }

    // An ally, two more units and another leader; leaving the team setting keeps the team (equip_unit).
    [Fact]
    public void M1_TheTeamSettingTakesAnAllyUnitsAndALeaderAndKeepsThem()
    {
        StringWriter log = new StringWriter();
        // Besides the units, switches to the hero tab and picks the second hero card as leader.
        Run(log, Lines(Team, Units, new[] { "tap SettingTab_Button_Controller m_SettingTab=TAB_HERO", "wait 1", "tap m_Script_Setting_Hero#2", "wait 1" }), (server, acc) =>
        {
            // 20005 is the ally chosen by Team's friend tap.
            Assert.Equal(20005, Total_Scroll_Manager.instance.GetAllianceEquipInfo().lAllies_User_Id);
            Assert.Equal(201, Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iStaticUnitId);
            Assert.Equal(new[] { 100, 101, 104 }, Total_Scroll_Manager.instance.GetUnitEquipList().Select(u => u.UnitInfo.iStaticUnitId));
            // Splits the grid's screen text at each card and keeps the one card that names the
            // Sorceress; Single fails if none or several do.
            string sorceress = Session.Screen("Setting_Hero_Scroll_Grid").Split(new[] { "[Card]" }, StringSplitOptions.None).Single(c => c.Contains("Sorceress"));
            Assert.Contains("m_Hero_Equip", sorceress);

            // Leaving the team setting is what sends equip_unit, so exactly one success is
            // expected only after this back tap.
            Session.Play("tap Menu_Bar_Back_Button", "wait 3");
            Assert.Equal(1, Session.Succeeded(log, "equip_unit"));
            // The server stores the leader first, then the units in the order shown in the
            // client's list.
            Assert.Equal(new[] { 201, 100, 101, 104 }, acc.State.unitInventory.equipUnitSlot_list.Select(u => u.iStaticUnitId));
        });
    }

    [Fact]
    public void M2_TheBattleButtonStartsTheStageBattleInLevel7()
    {
        StringWriter log = new StringWriter();
        Run(log, Lines(Team, new[] { "tap bt_battle", "wait 3" }), (server, acc) =>
        {
            Assert.Equal(1, Session.Succeeded(log, "battle_start"));
            Assert.Equal(7, Application.loadedLevel);
            Assert.Equal(3, BattleManager.instance.GetBattleEnemyInfo().iTotalWave);
            // The new account starts with 20 energy, so 20 − 2 = 18.
            Assert.Equal(18, acc.State.user.iUserEnergy);      // stage 2-1 costs 2
            Assert.Contains("EnemyCard103", Session.Screen("BattlePlayerManager"));
        });
    }

    [Fact]
    public void M3_TheFullTeamWinsTheStageAndTheResultShowsItsRewards()
    {
        StringWriter log = new StringWriter();
        Run(log, Lines(Team, Units, Fight), (server, acc) =>
        {
            Assert.True(BattleManager.instance.GetBattleWin());
            Assert.Equal(3, Session.Succeeded(log, "alive"));
            string result = Session.Screen("m_Battle_Result_Frame");
            Assert.Contains("m_Battle_Win_Frame", result);
            Assert.Contains("m_Battle_Scenario_Coin_Text \"60\"", result);
            Assert.Contains("m_Battle_Scenario_Exp_Text \"30\"", result);
            // The 5000 coins of a new account plus the 60 shown on the result.
            Assert.Equal(5060, acc.State.user.iUserCoin);
            Assert.Equal(2, Knights(acc));        // stage 2-1's drop list: a Ruby Ring and a Knight
        });
    }

    [Fact]
    public void M3_TheLeaderAndAllyAloneLoseTheSameStage()
    {
        StringWriter log = new StringWriter();
        Run(log, Lines(Team, Fight), (server, acc) =>
        {
            Assert.False(BattleManager.instance.GetBattleWin());
            Assert.Equal(1, Session.Succeeded(log, "battle_result"));
            string result = Session.Screen("m_Battle_Result_Frame");
            Assert.Contains("m_Battle_Lose_Frame", result);
            // The continue price of 5 gems; M7 pays it and goes from 100 to 95.
            Assert.Contains("m_Battle_Lose_ReStart_Gem \"*5\"", result);
            // A loss adds no coins to the new account's 5000.
            Assert.Equal(5000, acc.State.user.iUserCoin);
            Assert.Equal(1, Knights(acc));
        });
    }

    [Fact]
    public void M4_TheSpeedButtonStepsTheBattleSpeed()
    {
        Run(new StringWriter(), Lines(Team, new[] { "tap bt_battle", "wait 8" }), (server, acc) =>
        {
            Assert.Contains("Speed_number \"*1\"", Session.Screen("m_Life_Frame"));
            // A tenth of a second is enough for the label to show the new step.
            Session.Play("tap BattleSpeedClick", "wait 0.1");
            Assert.Contains("Speed_number \"*2\"", Session.Screen("m_Life_Frame"));
            Assert.Equal(1, PlayerPrefs.GetInt("BattleSpeedStep"));
        });
    }

    [Fact]
    public void M5_SkipWithoutABoostItemShowsTheTip()
    {
        Run(new StringWriter(), Lines(Team, new[] { "tap bt_battle", "wait 8", "tap BattleSkipClick", "wait 0.1" }), (server, acc) =>
        {
            Assert.Contains("objTipText \"Battle boost item tip\"", Session.Screen("m_Popup_Skip_Button"));
            Assert.False(Boost_Item_Manager.instance.GetUseBoostItemSwitch());
        });
    }

    [Fact]
    public void M5_SkipWithTheBoostBoughtSpeedsTheBattleUp()
    {
        Run(new StringWriter(), Lines(Boost, Team, new[] { "tap bt_battle", "wait 8", "tap BattleSkipClick", "wait 0.1" }), (server, acc) =>
        {
            Assert.True(Boost_Item_Manager.instance.GetUseBoostItemSwitch());
            // Skipping with a boost sets the engine's time scale to the setting's skip speed.
            Assert.Equal(SettingManager.instance.m_fSkipBattleSpeed, Time.timeScale);
            // An empty Screen result, as in M8 and E16, means the object is not on the screen.
            Assert.Equal("", Session.Screen("m_BoostOnOff"));
            Assert.DoesNotContain("objTip", Session.Screen("m_Popup_Skip_Button"));
        });
    }

    [Fact]
    public void M7_ContinueForGemsReplaysTheLastWaveAndWins()
    {
        StringWriter log = new StringWriter();
        // The reset button pays gems to continue the lost battle, which then gets another 60
        // seconds to finish.
        Run(log, Lines(Lose, new[] { "tap Battle_Reset_Button", "wait 60" }), (server, acc) =>
        {
            Assert.Equal(1, Session.Succeeded(log, "scenario_battle_continue"));
            Assert.Equal(95, acc.State.user.iUserGem);
            // One result for the lost battle and one for the continued battle that wins.
            Assert.Equal(2, Session.Succeeded(log, "battle_result"));
            Assert.Contains("m_Battle_Win_Frame", Session.Screen("m_Battle_Result_Frame"));
            Assert.Contains("m_User_Gem_Text \"95\"", Session.Screen("m_User_Gem_Text"));
        });
    }

    [Fact]
    public void M8_DeclineShowsTheLossThenTheAdventurerPopup()
    {
        Run(new StringWriter(), Lines(Lose, new[] { "tap Battle_NoReset_Button", "wait 1" }), (server, acc) =>
        {
            Assert.Contains("Label_(info) \"Battle lose timer title\"", Session.Screen("m_Result_Lose_Frame"));
            Assert.Equal("", Session.Screen("m_Battle_Result_Frame"));
            Session.Play("wait 12");
            Assert.Contains("m_Hero_User_Name \"Elle\"", Session.Screen("m_Adverture_Init_Frame"));
        });
    }

    // Too few gems to continue: the battle gem shop lists the shop's gem packs; buying one asks the billing
    // stand-in, which answers not paid.
    [Fact]
    public void M9_TheBattleGemShopSellsGemPacksAndThePurchaseIsNotPaid()
    {
        StringWriter log = new StringWriter();
        // SpendGems leaves the account with 0 gems, so the reset button cannot pay the 5 gems and
        // opens the gem shop.
        Run(log, Lines(SpendGems, Lose, new[] { "tap Battle_Reset_Button", "wait 2" }), (server, acc) =>
        {
            string shop = Session.Screen("m_Battle_Cash_Frame");
            Assert.Contains("PriceInfo \"55Menu gem\"", shop);
            Assert.Contains("PriceInfo \"10Menu gem\"", shop);

            Session.Play("tap Battle_Buy_Gem_Controller", "wait 1");
            Assert.Contains("$0.99", Session.Screen("m_Battle_Cash_Popup_Frame"));
            Session.Play("tap Battle_Cash_Buy_Button", "wait 3");
            Assert.Equal(1, Session.Succeeded(log, "ready_buy_cash_product"));
            // Only the preparation request succeeds; the purchase itself never reaches the server.
            Assert.Equal(0, Session.Succeeded(log, "buy_cash_product"));
            Assert.Contains("_Title_Contents \"The purchase failed.\"", Session.Screen("m_AlertFrame"));
            // 100 − 2 × 50 = 0 gems, unchanged by the purchase that was not paid.
            Assert.Equal(0, acc.State.user.iUserGem);
            Assert.Equal(0, Session.Succeeded(log, "scenario_battle_continue"));
        });
    }

    [Fact]
    public void M10_TheBoxesShowTheRewardsThatAreInTheAccountBackInTown()
    {
        Run(new StringWriter(), Lines(Win, Boxes), (server, acc) =>
        {
            string boxes = Session.Screen("m_Battle_Reward_Box");
            Assert.Contains("Label(item) \"[09B600]Ruby Ring\"", boxes);
            Assert.Contains("Label(unit) \"Knight\"", boxes);
            Assert.Contains("Label(unit) \"Wolf\"", boxes);

            // Two OK taps close the two new-unit popups that E16 steps through, then the player
            // goes home and declines the adventurer ally.
            Session.Play("tap PopupOK_Battle", "wait 1", "tap PopupOK_Battle", "wait 1", "tap Battle_Out_Go_Home", "wait 2",
                         "tap Battle_Alliance_Cancel_Button", "wait 8");
            // Level 5 is the town, the same level the prologue test expects after its win.
            Assert.Equal(5, Application.loadedLevel);
            Assert.Contains("m_N_Coin_Text \"5060\"", Session.Screen("m_N_Coin_Text"));
            // The client's hero list agrees with the server's two Knights counted in M3.
            Assert.Equal(2, ArmyManager.instance.GetHeroList().Count(u => u.iStaticUnitId == 200));
        });
    }

    [Fact]
    public void E16_TheNewUnitsPopupsStepThroughTheUnitsWon()
    {
        Run(new StringWriter(), Lines(Win, Boxes), (server, acc) =>
        {
            // The Knight is shown as +1 because the account already has one; the Wolf is new.
            Assert.Contains("[Info]_Label_(Name) \"+1 Knight\"", Session.Screen("m_Popup_Info"));
            Session.Play("tap PopupOK_Battle", "wait 1");
            Assert.Contains("[Info]_Label_(Name) \"Wolf\"", Session.Screen("m_Popup_Info"));
            Session.Play("tap PopupOK_Battle", "wait 1");
            Assert.Equal("", Session.Screen("m_Popup_Info"));
        });
    }

    // Leaving through the result asks to add the adventurer ally; joining sends the friend request.
    [Fact]
    public void M11_JoiningTheAdventurerSendsAFriendRequest()
    {
        StringWriter log = new StringWriter();
        // The 12 seconds are the wait after which M8 finds the adventurer popup.
        Run(log, Lines(Lose, new[] { "tap Battle_NoReset_Button", "wait 12", "tap Battle_Alliance_Join_Button", "wait 3" }), (server, acc) =>
        {
            Assert.Equal(1, Session.Succeeded(log, "request_friend"));
            Assert.Contains("_Title_Contents \"Alliance join success\"", Session.Screen("m_Adverture_Popup_Frame"));
            Session.Play("tap Battle_Alliance_Cancel_Button", "wait 8");
            Assert.Equal(5, Application.loadedLevel);
        });
    }

    [Fact]
    public void M12_LeavingToTheStoryMapOpensItInTown()
    {
        Run(new StringWriter(), Lines(Win, Boxes, new[] { "tap PopupOK_Battle", "wait 1", "tap PopupOK_Battle", "wait 1",
                                                          "tap Battle_Out_Go_Story", "wait 2", "tap Battle_Alliance_Cancel_Button", "wait 8" }), (server, acc) =>
        {
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());
            // The second node of the map is shown after the win of stage 2-1.
            Assert.Contains("Node_2", Session.Screen("m_objStoryMap"));
        });
    }

    [Fact]
    public void M13_ReBattleOpensTheSameStagesTeamSettingAndFightsItAgain()
    {
        StringWriter log = new StringWriter();
        // ReBattle replaces Go_Story from M12; the rest of the exit lines are the same.
        Run(log, Lines(Win, Boxes, new[] { "tap PopupOK_Battle", "wait 1", "tap PopupOK_Battle", "wait 1", "tap Battle_Out_Go_Story_ReBattle", "wait 2",
                                           "tap Battle_Alliance_Cancel_Button", "wait 8" }), (server, acc) =>
        {
            Assert.Contains("_name \"2-1  Misty Lake\"", Session.Screen("m_N_Out_Soldier_Setting_Bar"));
            // the team fought with is kept (battle_start): the Swordsman, the archers and the spearmen are marked again
            Assert.Equal(new[] { 200, 100, 101, 104 }, acc.State.unitInventory.equipUnitSlot_list.Select(s => s.iStaticUnitId));
            Session.Play("tap m_Script_Setting_Friend", "wait 1", "tap SettingTab_Button_Controller m_SettingTab=TAB_UNIT", "wait 1");
            // Counts the grid lines that are exactly the equip mark, one for each marked unit.
            Assert.Equal(3, Session.Screen("Setting_Unit_Scroll_Grid").Split('\n').Count(l => l.Trim() == "m_Unit_Equip"));
            Session.Play("tap bt_battle", "wait 3");
            Assert.Equal(2, Session.Succeeded(log, "battle_start"));
            Assert.Equal(7, Application.loadedLevel);
            // The stage restarted is 201, the same stage 2-1 (L8 picks stage 2-2 as 202).
            Assert.Equal(201, BattleManager.instance.GetReStartBattleInfo().iStaticStageId);
        });
    }

    // The developer buttons: OK continues the lost battle, NO declines (here after the continued battle's win).
    [Fact]
    public void M15_TheDeveloperButtonsContinueAndDeclineWithoutThrowing()
    {
        StringWriter log = new StringWriter();
        Run(log, Lines(Lose, new[] { "tap Test_OK_Button", "wait 60" }), (server, acc) =>
        {
            Assert.Equal(1, Session.Succeeded(log, "scenario_battle_continue"));
            Session.Play("tap Test_NO_Button", "wait 1");
            Assert.Contains("m_Result_Lose_2_PVE_Frame", Session.Screen("m_Result_Lose_Frame"));
        });
    }

    // L8: stage 2-2 is the account's stage, at its beginning: its start scene is told in the battle,
    // and losing it tells its lose scene.
    [Fact]
    public void L8_TheStagesDialoguesAreToldBeforeAndAfterItsBattle()
    {
        // Selects stage 202 by number instead of the default card, adds the ally and starts the
        // battle without extra units.
        string[] select = { "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1",
                            "tap StorySelectStage m_StageNumber=202", "wait 3", "tap m_Script_Setting_Friend", "wait 1", "tap bt_battle", "wait 3" };
        Run(new StringWriter(), select, (server, acc) =>
        {
            Assert.Equal(7, Application.loadedLevel);
            Assert.Contains("Story \"The Drowned King waits in the ruins.\"", Session.Screen("m_Story_Dialog_Frame"));
            // Two taps end the start scene; the 60 seconds let the battle be lost before the lose
            // scene is checked.
            Session.Play("tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 60");
            Assert.Contains("Story \"The Drowned King is too strong. Fall back!\"", Session.Screen("m_Story_Dialog_Frame"));
        });
    }

    [Fact]
    public void M2_WithoutAnAllyTheBattleButtonAsksForOne()
    {
        StringWriter log = new StringWriter();
        // Team without its last two entries skips the ally pick.
        Run(log, Lines(Team.Take(Team.Length - 2).ToArray(), new[] { "tap bt_battle", "wait 2" }), (server, acc) =>
        {
            Assert.Contains("_Title_Contents \"Alliance equip slot error\"", Session.Screen("m_Popup_Frame"));
            Assert.Equal(0, Session.Succeeded(log, "battle_start"));
        });
    }

    [Fact]
    public void M2_AStageEventsBattleIsFoughtAgainstItsWaves()
    {
        StringWriter log = new StringWriter();
        // The event tab instead of the story tab; the rest matches Team.
        string[] select = { "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Event", "wait 1",
                            "tap StorySelectStage m_StageNumber=1", "wait 3", "tap m_Script_Setting_Friend", "wait 1" };
        Run(log, Lines(select, Fight), (server, acc) =>
        {
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT, BattleManager.instance.BattleTypeValue);
            Assert.Equal(3, BattleManager.instance.GetBattleEnemyInfo().iTotalWave);
            Assert.Equal(18, acc.State.user.iUserEnergy);      // the Weekend Treasure Hunt costs 2
            Assert.Contains("m_Battle_Win_Frame", Session.Screen("m_Battle_Result_Frame"));
        });
    }

    // The coins a fallen enemy drops are picked by a touch.
    [Fact]
    public void M10_AnEnemysDropIsPickedDuringTheBattle()
    {
        Run(new StringWriter(), Lines(Team, Units, new[] { "tap bt_battle" }), (server, acc) =>
        {
            // Polls for up to 40 seconds until the drop icon appears; if it never does, the tap
            // finds nothing and the assertion below fails.
            for (int i = 0; i < 40 && Session.Screen("bt_icon") == ""; i++) Session.Play("wait 1");
            Session.Play("tap bt_icon", "wait 0.2");
            Assert.Contains("ef_harvest_star(Clone)", Session.Screen("bt_icon"));
            // After the pickup the battle holds 100 bonus gems.
            Assert.Equal(100, BattlePlayerManager.instance.GetBounsGem());
        });
    }

    // A hub member (Facebook linked on the hub) who clears a boss stage shares it through the sign-in stand-in.
    [Fact]
    public void M14_ABossStagesClearIsSharedThroughTheHub()
    {
        // Needs a hub plugin, which Run does not take, so it repeats Run's order and clean-up
        // here.
        GameServer.Server server = Session.Start(new StringWriter(), new C2SHub2Plugin.C2SHub());
        try
        {
            Session.Play(Session.Boot);
            // Links the account on the hub before the winning battle, so the result frame offers
            // the post.
            Session.Play("tap HubWeb_Click", "wait 1", "tap PopupOK", "wait 3", "tap PopupOK", "wait 5");
            Session.Play(Win);
            Assert.Contains("m_FaceBookPost", Session.Screen("m_Battle_Result_Frame"));
            Session.Play("tap SocialPostBattleStage", "wait 2");
            // Single fails unless the post produced exactly one share.
            Assert.Contains("I beat the Lake Spirit!", C2SHub2Plugin.C2SHub.plugin.shares.Single());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
            // The plugin is static, so a fresh one keeps this test's shares from reaching later
            // tests.
            C2SHub2Plugin.C2SHub.plugin = new C2SHub2Plugin.C2SHub();
        }
    }

    // The prologue's intro (node 0, in the game's test mode at stage 1) ends in the first stage's battle, whose win
    // goes straight back to the town with the first node open and its story to tell.
    [Fact]
    public void M2_ThePrologueEndsInTheFirstBattleWhoseWinOpensTheFirstNode()
    {
        StringWriter log = new StringWriter();
        // Test stage 1 makes the boot go into the prologue instead of the town.
        GameServer.Server server = Session.Start(log, testStage: 1);
        try
        {
            Session.Play(Session.Boot);
            // Three taps end the intro dialogue; the 60 seconds cover the first battle and the
            // return to the town.
            Session.Play("tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 60");
            Assert.Equal(1, Session.Succeeded(log, "battle_start"));
            Assert.Equal(1, Session.Succeeded(log, "battle_result"));
            Assert.Equal(5, Application.loadedLevel);
            // The account's scenario moves to stage 101 with a new node to open.
            GameServer.ScenarioDto scenario = server.Accounts.Single().State.scenario;
            Assert.Equal(101, scenario.iStaticStageId);
            Assert.True(scenario.bNewNode);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }
}
