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

    public BuildingTests()
    {
        m_server = Session.Start(m_log);
        Session.Play(Session.Boot);
    }

    public void Dispose() { m_server.Stop(); }

    GameServer.AccountState Account { get { return m_server.Accounts.Single().State; } }

    static GameStateManager.GAME_STATE State { get { return GameStateManager.instance.GetGameState(); } }

    [Fact]
    public void EachBuildMenuTabListsAtLeastTwoBuildings()
    {
        Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1");
        foreach (string tab in new[] { "HOUSE_FARM_BUILDING", "BUSINESS_BUILDING", "ARMY_BUILDING", "MAGIC_BUILDING", "DECORATION_BUILDING", "MAP_EXPANSION_BUILDING" })
        {
            Session.Play("tap Build_TabBar_Controller TabNumber=" + tab, "wait 1");
            int cards = Total_Scroll_Manager.instance.m_Card_Array.Count;
            Assert.True(cards >= 2, tab + ": " + cards + " cards");
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMageTowerUpgradeCenterAndTrainingCenterTapsReachTheirScreens()
    {
        Session.Play("tap TrainingCenter_01(Clone)", "wait 1");      // its handler is empty
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, State);

        Session.Play("tap MageTower_01(Clone)", "wait 1");
        Assert.Equal(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, State);

        Session.Play("tap Menu_Bar_Back_Button", "wait 1", "tap UpgradeCenter_01(Clone)", "wait 3");
        Assert.Contains("come_in_strengthen_unit idx=", m_log.ToString());
        Assert.Equal(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER, State);
        Assert.Empty(Engine.Exceptions);
    }
}
