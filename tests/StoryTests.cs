using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The story map jobs (L1-L9) through the Player's start against the server stand-in: the boot, then the
// lines a player types; the screen as `look` prints it and the server's log and state.
[Collection("Engine")]
public class StoryTests
{
    /// <summary>
    /// Taps the story entry of the main menu, then waits so the map and its first server request
    /// are done before the test's lines run.
    /// </summary>
    static readonly string[] OpenMap = { "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3" };

    // Boots (in the game's test mode at that stage when testStage >= 0), opens the story map, then plays lines.
    static void Run(StringWriter log, int testStage, string[] lines, Action<GameServer.Server> check)
    {
        GameServer.Server server = Session.Start(log, testStage: testStage);
        try
        {
            // The boot lines must come first: the test's lines expect the game to be past login
            // and in the town.
            Session.Play(Session.Boot);
            Session.Play(lines);
            // Engine exceptions are checked before the test's own check, so an error in the game
            // fails here and not as a puzzling screen mismatch.
            Assert.Empty(Engine.Exceptions);
            check(server);
        }
        finally
        {
            // Stopped in finally so a failed assertion does not leave the server running into the
            // next test.
            server.Stop();
        }
    }

    /// <summary>
    /// With no arguments this returns OpenMap alone; Then("tap x", "wait 1") gives four lines, the
    /// map's two first.
    /// </summary>
    static string[] Then(params string[] lines) { return OpenMap.Concat(lines).ToArray(); }

    [Fact]
    public void L1_TheStoryMenuOpensTheWorldMapAtTheAccountsNode()
    {
        StringWriter log = new StringWriter();
        // -1 means no test mode, so the account's own stage decides the node.
        Run(log, -1, Then(), server =>
        {
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());
            Assert.Equal(2, StoryMapManager.instance.GetNodeNumber());      // stage 202 is in node 2
            string map = Session.Screen("m_objStoryMap");
            Assert.Contains("Node_1", map);
            // Carriage returns are dropped so the check that the balloon clone is the line right
            // under Node_2, indented four spaces, works with either line ending.
            Assert.Contains("Node_2\n    r_objNodeBalloon(Clone)", map.Replace("\r", ""));
            // Opening the map asks for the event stages exactly once.
            Assert.Equal(1, Session.Succeeded(log, "stage_event_info"));
        });
    }

    [Fact]
    public void L9_ANewNodesStoryIsToldThenEnterNodeAndScenarioInfoGoOnce()
    {
        StringWriter log = new StringWriter();
        // In test mode at stage 101 the map opens on a node whose story must be told first; until
        // it ends, enter_node is not sent, as the check two lines down shows.
        Run(log, 101, Then(), server =>
        {
            Assert.Contains("The road leads into the Green Forest.", Session.Screen("m_Story_Dialog_Frame"));
            Assert.Equal(0, Session.Succeeded(log, "enter_node"));

            // Two taps run the dialogue past its last line; the map then reports the new node.
            Session.Play("tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 3");
            // Leaving the map and opening it again checks that the second entry sends nothing more
            // for the node.
            Session.Play("tap Story_Map_Back_Button", "wait 1", "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3");

            // Log lines start with the command name; keeping only these two and comparing to an
            // exact array proves both their order and that each went once across both entries.
            string[] story = log.ToString().Split('\n').Where(l => l.StartsWith("enter_node") || l.StartsWith("scenario_info")).ToArray();
            Assert.Equal(new[] { "enter_node", "scenario_info" }, story.Select(l => l.Split(' ')[0]));
            // The server clears the account's new-node flag once the node is entered.
            Assert.False(server.Accounts.Single().State.scenario.bNewNode);
            Assert.Empty(Engine.Exceptions);
        });
    }

    [Fact]
    public void L2_StoryAndEventModesListTheirStagesAndHeroModeIsLockedBelowItsLevel()
    {
        Run(new StringWriter(), -1, Then("tap m_SenarioTop_Story", "wait 1"), server =>
        {
            string story = Session.Screen("Scenario_Scroll_Grid");
            Assert.Contains("\"2-2 Sunken Ruins\"", story);
            Assert.Contains("\"2-1 Misty Lake\"", story);

            Session.Play("tap m_SenarioTop_Event", "wait 1");
            string events = Session.Screen("Scenario_Scroll_Grid");
            Assert.Contains("\"Weekend Treasure Hunt\"", events);
            Assert.Contains("\"Goblin Raid\"", events);
            Assert.DoesNotContain("Sunken Ruins", events);

            Session.Play("tap m_SenarioTop_Hero", "wait 1");
            // On a normal boot the account is below level 10, so the hero tab shows a lock popup
            // instead of a list.
            Assert.Contains("_info \"Story hero battle low level: 10\"", Session.Screen("m_Popup_Frame"));
            // The refused tap leaves the battle type at the event value.
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT, BattleManager.instance.BattleTypeValue);
        });
    }

    [Fact]
    public void L3_ClosingTheStageListGoesBackToTheMap()
    {
        Run(new StringWriter(), -1, Then("tap m_SenarioTop_Story", "wait 1", "tap StoryScrollBack", "wait 1"), server =>
        {
            Assert.DoesNotContain("Sunken Ruins", Session.Screen("Scenario_Scroll_Grid"));
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, GameStateManager.instance.GetGameState());
        });
    }

    [Fact]
    public void L4_AStagesInfoShowsItsTitleAndDropsAndCloses()
    {
        Run(new StringWriter(), -1, Then("tap m_SenarioTop_Story", "wait 1", "tap StoryStageInfo", "wait 1"), server =>
        {
            string info = Session.Screen("m_Scenario_Stage_Info_Frame");
            Assert.Contains("_text_title \"2-1 Misty Lake\"", info);
            Assert.Contains("Ruby Ring", info);

            // Tapping the info card closes it.
            Session.Play("tap r_objStageInfo(Clone)", "wait 1");
            Assert.DoesNotContain("r_objStageInfo(Clone)", Session.Screen("m_Scenario_Stage_Info_Frame"));
        });
    }

    [Fact]
    public void L5_SelectingAStoryStageOpensTheTeamSettingWithThatStage()
    {
        StringWriter log = new StringWriter();
        Run(log, -1, Then("tap m_SenarioTop_Story", "wait 1", "tap StorySelectStage", "wait 3"), server =>
        {
            Assert.Equal(1, Session.Succeeded(log, "friend_list"));
            // 201 is the stage of the first row, "2-1 Misty Lake"; the team bar shows its name
            // with two spaces.
            Assert.Equal(201, StoryManager.instance.GetSelectStageNumber());
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING, GameStateManager.instance.GetGameState());
            Assert.Contains("_name \"2-1  Misty Lake\"", Session.Screen("m_N_Out_Soldier_Setting_Bar"));
        });
    }

    // An event that has ended: alert 5009, and its OK asks for the events again and shows their list.
    [Fact]
    public void L5_AnEndedEventIsRefusedThenTheEventsAreRefreshed()
    {
        StringWriter log = new StringWriter();
        Run(log, -1, Then("tap m_SenarioTop_Event", "wait 1", "tap StorySelectStage", "wait 1"), server =>
        {
            Assert.Contains("_Title_Contents \"This stage cannot be played now.\"", Session.Screen("m_AlertFrame"));
            Assert.Equal(0, Session.Succeeded(log, "friend_list"));

            Session.Play("tap OK_Button", "wait 3");
            // Two: one when the map opened, one from the alert's OK.
            Assert.Equal(2, Session.Succeeded(log, "stage_event_info"));
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE, GameStateManager.instance.GetGameState());
            Assert.Contains("\"Goblin Raid\"", Session.Screen("Scenario_Scroll_Grid"));
        });
    }

    // The test mode's level opens the hero trials; the one that costs more energy than the account has is refused.
    [Fact]
    public void L5_AStageThatCostsMoreEnergyThanTheAccountHasShowsTheShortagePopup()
    {
        StringWriter log = new StringWriter();
        // Test mode at stage 0 gives the account level 10, which unlocks the hero tab.
        Run(log, 0, Then("tap m_SenarioTop_Hero", "wait 1"), server =>
        {
            string heroes = Session.Screen("Scenario_Scroll_Grid");
            Assert.Contains("\"Trial of the Knight\"", heroes);
            Assert.Contains("\"Trial of the Mage\"", heroes);

            Session.Play("tap StorySelectStage", "wait 1");
            Assert.Contains("_Title_Contents \"Energy shortage\"", Session.Screen("m_Popup_Frame"));
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Equal(0, Session.Succeeded(log, "friend_list"));
        });
    }

    [Fact]
    public void L6_AStageMissionRewardIsAddedAndItsChestIsGone()
    {
        // StoryIdx=201 opens the mission reward of stage 201.
        Run(new StringWriter(), -1, Then("tap m_SenarioTop_Story", "wait 1", "tap StoryRewardButton StoryIdx=201", "wait 1"), server =>
        {
            GameServer.Account acc = server.Accounts.Single();
            int gem = acc.State.user.iUserGem;
            Assert.Contains("r_objStoryReward(Clone)", Session.Screen("m_Popup_Frame"));

            Session.Play("tap r_objStoryReward(Clone)", "wait 3");
            // The reward is 5 gems, the server drops the stage's entry, and both the HUD and the
            // list are shown again.
            Assert.Equal(gem + 5, acc.State.user.iUserGem);
            Assert.False(acc.stageMissionReward_list.ContainsKey(201));
            Assert.DoesNotContain("r_objStoryReward(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Contains("m_N_Gem_Text \"" + (gem + 5) + "\"", Session.Screen("m_N_Gem_Text"));
            Assert.Contains("\"2-1 Misty Lake\"", Session.Screen("Scenario_Scroll_Grid"));
        });
    }

    [Fact]
    public void L7_BackFromTheMapReturnsToTheTown()
    {
        Run(new StringWriter(), -1, Then("tap Story_Map_Back_Button", "wait 1"), server =>
        {
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            // An empty dump means the map is no longer on screen.
            Assert.Equal("", Session.Screen("m_objStoryMap"));
        });
    }

    // The first login of an account at the prologue (node 0) tells the intro, one line a tap, to its end.
    [Fact]
    public void L8_TheFirstLoginsDialogueAdvancesOneLineATapAndEnds()
    {
        // No lines at all, not even OpenMap: the intro starts right after the boot.
        Run(new StringWriter(), 1, new string[0], server =>
        {
            Assert.True(StoryManager.instance.GetStoryPlay());
            Assert.Contains("Story \"Long ago the kingdom lived in peace.\"", Session.Screen("m_Story_Dialog_Frame"));

            Session.Play("tap m_Story_Dialog_Frame", "wait 1");
            Assert.Contains("Story \"My lord! Goblins are at the gates!\"", Session.Screen("m_Story_Dialog_Frame"));
            Assert.Contains("Right_Name \"Knight\"", Session.Screen("m_Story_Left_Frame"));

            // Two more taps run the dialogue past its last line, and the dialog frame is gone.
            Session.Play("tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 1");
            Assert.False(StoryManager.instance.GetStoryPlay());
            Assert.Equal("", Session.Screen("m_Story_Dialog_Frame"));
            Assert.Empty(Engine.Exceptions);
        });
    }
}
