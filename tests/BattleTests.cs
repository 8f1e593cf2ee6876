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
    static readonly string[] Team = { "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1",
                                      "tap StorySelectStage", "wait 3", "tap m_Script_Setting_Friend", "wait 1" };
    static readonly string[] Units = { "tap SettingTab_Button_Controller m_SettingTab=TAB_UNIT", "wait 1",
                                       "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1",
                                       "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1" };
    static readonly string[] Fight = { "tap bt_battle", "wait 60" };

    static string[] Lines(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

    // Boots, plays the lines, then checks; no script may throw.
    static void Run(StringWriter log, string[] lines, Action<GameServer.Server, GameServer.Account> check)
    {
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(lines);
            check(server, server.Accounts.Single());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    static int Count(StringWriter log, string command)
    {
        return log.ToString().Split('\n').Count(l => l.StartsWith(command + " ") && l.Trim().EndsWith("-> 0"));
    }

    static int Knights(GameServer.Account acc) { return acc.State.unitInventory.unit_list.Count(u => u.iStaticUnitId == 200); }

    [Fact]
    public void M1_TheTeamSettingTakesAnAllyAndUnitsBesideTheLeader()
    {
        Run(new StringWriter(), Lines(Team, Units), (server, acc) =>
        {
            Assert.Equal(20003, Total_Scroll_Manager.instance.GetAllianceEquipInfo().lAllies_User_Id);
            Assert.Equal(200, Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iStaticUnitId);
            Assert.Equal(new[] { 100, 101, 104 }, Total_Scroll_Manager.instance.GetUnitEquipList().Select(u => u.UnitInfo.iStaticUnitId));
            Assert.Contains("m_Unit_Equip", Session.Screen("Setting_Unit_Scroll_Grid"));
        });
    }

    [Fact]
    public void M2_TheBattleButtonStartsTheStageBattleInLevel7()
    {
        StringWriter log = new StringWriter();
        Run(log, Lines(Team, new[] { "tap bt_battle", "wait 3" }), (server, acc) =>
        {
            Assert.Equal(1, Count(log, "battle_start"));
            Assert.Equal(7, Application.loadedLevel);
            Assert.Equal(3, BattleManager.instance.GetBattleEnemyInfo().iTotalWave);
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
            Assert.Equal(3, Count(log, "alive"));
            string result = Session.Screen("m_Battle_Result_Frame");
            Assert.Contains("m_Battle_Win_Frame", result);
            Assert.Contains("m_Battle_Scenario_Coin_Text \"60\"", result);
            Assert.Contains("m_Battle_Scenario_Exp_Text \"30\"", result);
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
            Assert.Equal(1, Count(log, "battle_result"));
            string result = Session.Screen("m_Battle_Result_Frame");
            Assert.Contains("m_Battle_Lose_Frame", result);
            Assert.Contains("m_Battle_Lose_ReStart_Gem \"*5\"", result);
            Assert.Equal(5000, acc.State.user.iUserCoin);
            Assert.Equal(1, Knights(acc));
        });
    }
}
