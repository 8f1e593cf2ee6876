/*
 * Drives the arena and ranking screens end to end: each test starts a GameServer.Server with
 * Session.Start, plays Session.Boot and then scripted tap and wait lines through Session.Play, and
 * asserts on screen text from Session.Screen, manager singletons, the account held by the server
 * and the request log. The server field and the log are per test; Boot fills server, and Done, run
 * in each finally, checks Engine.Exceptions and then stops it. Calls must run in the order Start,
 * Boot, scenario lines, assertions, Done. Session.Logged counts the log's requests by name, so one
 * request count per screen shows that the screen fetched its data exactly once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The arena and ranking jobs (jobs.md N and O) through the Player's start against the server stand-in in this
// process. The opponents and rankers are its other accounts (other_accounts.json): Aria 140 trophies, Elle 100,
// Bram 80, Cora 40, Dain 20; the new account has 50 (rank 4 of 6), in the game's test mode (level 10) 0.
[Collection("Engine")]
public class ArenaTests
{
    /// <summary>
    /// Each entry is one scripted step: a tap names the object to press, with an optional
    /// field=value the object must match, and a wait lets the game settle before the next step.
    /// </summary>
    static readonly string[] Arena = { "tap MenuMain_Controller MenuNumber=MENU_ARENA", "wait 2" };
    /// <summary>
    /// Lobby reaches the lobby only through Arena's steps; Concat and ToArray build a new array, so
    /// the shared static Arena array is never changed by tests that extend it.
    /// </summary>
    static readonly string[] Lobby = Arena.Concat(new[] { "tap [PVP]_card_list(Clone)#1", "wait 2" }).ToArray();
    static readonly string[] Ranking = { "tap MenuMain_Controller MenuNumber=MENU_RANKING", "wait 2" };

    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets an empty log and Logged
    /// counts only that test's own requests.
    /// </summary>
    StringWriter log = new StringWriter();
    /// <summary>
    /// Assigned by Boot or by the test itself before its try block, since Done and Me both read it.
    /// </summary>
    GameServer.Server server;

    /// <summary>
    /// Single throws unless the server's Accounts holds exactly one account, so the ranked
    /// opponents and rankers are not in this list and Me is always the player's own account.
    /// </summary>
    GameServer.Account Me { get { return server.Accounts.Single(); } }

    // Boots (in the game's test mode, level 10, when levelTen), then plays the lines.
    void Boot(bool levelTen, params string[] lines)
    {
        // testStage 0 gives the level-ten test mode and -1 is passed otherwise; the log writer
        // goes in so that the server's requests can be counted later.
        server = Session.Start(log, testStage: levelTen ? 0 : -1);
        // The boot lines have to finish before the scenario lines, which assume the main menu is
        // already up.
        Session.Play(Session.Boot);
        Session.Play(lines);
    }

    /// <summary>
    /// Called from finally, so it still runs when an assertion in the test body fails; the
    /// exception check comes before the server stops.
    /// </summary>
    void Done()
    {
        Assert.Empty(Engine.Exceptions);
        server.Stop();
    }

    [Fact]
    public void N1_TheArenaListsTheArenasWithTheAccountsRankThere()
    {
        Boot(true, Arena);
        try
        {
            // Screen returns the text of the named object's subtree, one object per line as name
            // plus quoted text, so the checks below are substring matches on that text.
            string cards = Session.Screen("PVP_Scroll_Grid");
            // The doubled backslash matches a literal backslash-n in the screen text, which is how
            // a line break inside a label is shown.
            Assert.Contains("_title_1 \"Ground War\\nTaren Arena\"", cards);
            // The account has 0 trophies in test mode, fewer than all five others (Dain's 20 is
            // the lowest), so it places 6 of 6.
            Assert.Contains("ranking \"6\"", cards);
            Assert.Contains("_title_1 \"Hero War\\nLorensia Arena\"", cards);
            Assert.Contains("m_Battle_Trophy \"Arena rank trophy: 0\"", Session.Screen("m_N_In_PVP_Menu"));
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA, GameStateManager.instance.GetGameState());
            // Exactly one come_in_battle request means the arena fetched its data once on entry.
            Assert.Equal(1, Session.Logged(log, "come_in_battle").Length);
        }
        finally { Done(); }
    }

    // N1: entering the arena schedules the "arena opens soon" push six hours before the week's end, also when
    // less than twice that is left
    [Fact]
    public void N1_TheArenasSoonPushIsScheduledSixHoursBeforeTheWeeksEnd()
    {
        // The server is started inline rather than through Boot because RankingWeek has to be set
        // before the boot reads it.
        server = Session.Start(log, testStage: 0);
        // 8 * 3600 makes the week 28800 seconds, eight hours, which is under twice the six-hour
        // lead, the short-week case that the test names.
        server.RankingWeek = 8 * 3600;
        Session.Play(Session.Boot);
        Session.Play(Arena);
        try
        {
            // 10001 is the id of the push that the plugin's local registry is expected to hold
            // after the arena is opened.
            Assert.True(ValrefenPushManager.instance.GetComponent<DRATADEXPushPlugin>().CheckLocalPushRegister(10001));
        }
        finally { Done(); }
    }

    [Fact]
    public void N1_BelowLevelTenTheArenaShowsTheLowLevelNotice()
    {
        // levelTen is false, so the account is below level ten when the arena is tapped.
        Boot(false, Arena);
        try
        {
            Assert.Contains("_Title_Contents \"PVP in level low\"", Session.Screen("m_Popup_Frame"));
            // Zero come_in_battle requests shows that the low-level notice stops the arena before
            // it asks for any data.
            Assert.Equal(0, Session.Logged(log, "come_in_battle").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void N2_AnArenaCardOpensItsLobbyOfOpponents()
    {
        Boot(true, Lobby);
        try
        {
            string lobby = Session.Screen("Battle_Hero_Scroll_Grid");
            // The opponents come in ascending trophy order, Dain 20, Cora 40, Bram 80, Elle 100,
            // Aria 140, and the player is left out of the list.
            Assert.Equal(new[] { "Dain", "Cora", "Bram", "Elle", "Aria" }, ArmyManager.instance.Get_Battle_Enemy_List().Select(e => e.EnemyInfo.szNickname));
            Assert.Contains("m_User_Name \"Dain\"", lobby);
            Assert.Contains("m_User_Name \"Aria\"", lobby);
            // 1000 is the spy price shown on each locked card, the same price that N4 spends.
            Assert.Contains("m_User_Info_Lock_Coin_Text \"1000\"", lobby);
            Assert.Contains("_title2 \"Taren Arena\"", Session.Screen("m_N_In_Battle_Arena"));
            // 42 is the team attack of the Knight's 30 plus the Swordsman's 12.
            Assert.Contains("_Text_(Att)_data \"42\"", Session.Screen("m_N_In_Bottom_Battle_Menu"));     // the player's team
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    [Fact]
    public void N3_TheTabsRelabelTheLobbysRecord()
    {
        // The PVP tab switches both the record label and the BattleManager's battle type; the
        // second tab's enum name is spelled as it is declared.
        Boot(true, Lobby.Concat(new[] { "tap BattleTabButton m_BattleTab=PVP_BATTLE", "wait 1" }).ToArray());
        try
        {
            Assert.Contains("_Text_(grade) \"Army attack\"", Session.Screen("m_N_In_Main_Menu"));
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP, BattleManager.instance.BattleTypeValue);
            Session.Play("tap BattleTabButton m_BattleTab=ARNEA_BATTLE", "wait 1");
            Assert.Contains("_Text_(grade) \"User battle class\"", Session.Screen("m_N_In_Main_Menu"));
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA, BattleManager.instance.BattleTypeValue);
        }
        finally { Done(); }
    }

    [Fact]
    public void N4_SpyingOnAnOpponentShowsTheirTeamsPowerForCoins()
    {
        // Lock frame #1 belongs to the first card, which is Dain, the lowest in the lobby's order.
        Boot(true, Lobby.Concat(new[] { "tap m_User_Info_Lock_Frame#1", "wait 1" }).ToArray());
        try
        {
            Assert.Contains("text_Gem \"1000\"", Session.Screen("m_Popup_Frame"));
            Assert.Contains("_Contents \"" + string.Format(Session.Text(String_Define.T_String.TB_POPUP_ADVANCED_SEARCH_CONTENTS), "Dain") + "\"", Session.Screen("m_Popup_Frame"));
            Session.Play("tap PopupOK", "wait 2");
            // After carriage returns are removed, splitting on the [Card] marker leaves the text
            // before the first card at index 0, so index 1 holds only Dain's card.
            string dain = Session.Screen("Battle_Hero_Scroll_Grid").Replace("\r", "").Split(new[] { "[Card]" }, System.StringSplitOptions.None)[1];
            // 30 + 14 = 44; the HP check below reads from the same card's text.
            Assert.Contains("m_User_Info_View_Attack_Value_Text \"44\"", dain);     // Dain's own team: the Knight's 30 and the Archers' 14
            Assert.Contains("m_User_Info_View_Hp_Value_Text \"245\"", dain);
            // 99000 is the balance the account is left with once the 1000-coin price has been
            // paid.
            Assert.Equal(99000, Me.State.user.iUserCoin);                            // level 10 x 100 coins
            Assert.Contains("\"99000\"", Session.Screen("m_N_Coin_Text"));
            // One hidden_enemy_info request shows that confirming the popup made a single server
            // call.
            Assert.Equal(1, Session.Logged(log, "hidden_enemy_info").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void N5_ChallengingAnOpponentOpensTheArenaTeamSettingAndItsBattle()
    {
        // Battle button #1 again picks Dain, which the enemy id 20004 checked below confirms.
        Boot(true, Lobby.Concat(new[] { "tap m_User_Battle_Button#1", "wait 2" }).ToArray());
        try
        {
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING, GameStateManager.instance.GetGameState());
            Assert.Equal(20004, FriendManager.instance.GetEnemyUserInfo().iEnemyUserId);    // Dain
            Assert.Contains("m_Hero_User_Name \"Aria\"", Session.Screen("Setting_Friend_Arena_Scroll_Grid"));
            // an ally, a second hero (Taren's ground war takes one) and the Battle button
            Session.Play("tap m_Script_Setting_Arena_Friend#1", "wait 1", "tap SettingTab_Button_Controller m_SettingTab=TAB_ARENA_3_Hero", "wait 1",
                "tap m_Script_Setting_Second_Arena_Hero#1", "wait 1", "tap bt_battle", "wait 60");
            // The test expects Unity's loaded level index to be 7 once the 60-step wait after
            // Battle is over.
            Assert.Equal(7, Application.loadedLevel);
            // The server's log line for the battle start is matched as raw text, not counted by
            // name.
            Assert.Contains("battle_start idx=10 -> 0", log.ToString());
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA, BattleManager.instance.BattleTypeValue);
            // Single requires exactly one enemy wave, and the static unit ids must appear in the
            // order 200 then 101.
            Assert.Equal(new[] { 200, 101 }, BattleManager.instance.GetBattleEnemyInfo().listEnemyWave.Single().enemyUnit_list.Select(e => e.unit.iStaticUnitId));   // Dain's own team
            Assert.Equal(1, Session.Logged(log, "battle_result").Length);
            // the battle won is in the account's arena record, which the arena shows again
            Session.Play(new[] { "tap Battle_Popup_OK_Button", "wait 8" }.Concat(Arena).ToArray());
            Assert.Contains("m_Battle_Season_WinLose \"Arena rank win: 1\"", Session.Screen("m_N_In_PVP_Menu"));
            Assert.Contains("m_Battle_Winning \"Arena straight win: 1\"", Session.Screen("m_N_In_PVP_Menu"));
            // The order is wins, losses, straight wins, all read from the server's account record
            // rather than the screen.
            Assert.Equal(new[] { 1, 0, 1 }, new[] { Me.iWinCountInArena, Me.iLoseCountInArena, Me.iStraightVictoriesInArena });
        }
        finally { Done(); }
    }

    [Fact]
    public void N6_RefreshClearsTheLobby()
    {
        Boot(true, Lobby.Concat(new[] { "tap BattleLobbyResearch", "wait 1" }).ToArray());
        try
        {
            // The lobby grid no longer contains the first opponent card after the refresh tap.
            Assert.DoesNotContain("[Card]51_Battle_friend", Session.Screen("Battle_Hero_Scroll_Grid"));
            // A single search_battle_enemys request is the one the refresh sends.
            Assert.Equal(1, Session.Logged(log, "search_battle_enemys").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void N7_TheOldBattleLobbyFromTheMenuOpens()
    {
        // Boot(false) keeps the account below level ten, yet this route through the side menu
        // still reaches the battle lobby state, unlike the arena's low-level notice.
        Boot(false, "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BATTLE", "wait 2");
        try
        {
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY, GameStateManager.instance.GetGameState());
            // A non-empty screen string only shows that the wait bar object exists in the scene.
            Assert.NotEqual("", Session.Screen("m_N_In_BattleWait_Bar"));
        }
        finally { Done(); }
    }

    [Fact]
    public void O1_TheRankingListsTheRankersAndTheAccount()
    {
        // Below level ten the account has its 50 trophies, which sit between Bram's 80 and Cora's
        // 40, so it ranks 4 of 6.
        Boot(false, Ranking);
        try
        {
            // Carriage returns are removed so that splitting on newline gives clean lines for the
            // exact-match checks.
            string list = Session.Screen("ObjRankingListGrid").Replace("\r", "");
            Assert.Contains("ObjRankingNumber \"1\"", list);
            // The archmage class object must appear on exactly one line, so only the top row
            // carries it.
            Assert.Single(list.Split('\n'), l => l.Trim() == "class_archmage(Clone)");     // the first of 6: rank class 1
            Assert.Contains("ObjUserNickName \"Aria\"", list);
            Assert.Contains("ObjRankingNumber \"4\"", list);
            Assert.Contains("ObjUserNickName \"Player\"", list);
            // The win number field shows the account's 50 trophies.
            Assert.Contains("ObjWinNumber \"50\"", list);
            // Exactly one row carries the highlight that marks the player's own entry.
            Assert.Single(list.Split('\n'), l => l.Trim() == "ObjMyRankBack");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_RANKING, GameStateManager.instance.GetGameState());
            Assert.Equal(1, Session.Logged(log, "ranking").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void O2_TheRankingTabsSwitchArenaAndListAndUnreleasedOnesAreComingSoon()
    {
        // Opening the team-ranking tab is expected to raise the Coming soon popup instead of
        // loading a list.
        Boot(false, Ranking.Concat(new[] { "tap RankingTopMenu RankingIdx=TEAMRANKING", "wait 1" }).ToArray());
        try
        {
            Assert.Contains("_Title_Contents \"Coming soon\"", Session.Screen("m_Popup_Frame"));
            // PopupOK closes the notice, and the second top-list entry then switches the mode to
            // the Lorensia arena.
            Session.Play("tap PopupOK", "wait 1", "tap Ranking_top_list_2(Clone)", "wait 2");
            Assert.Equal(RankingManager.MODEIDX.ARENAOFRORENSIA, RankingManager.instance.GetNowModeIdx());
            Session.Play("tap RankingBottomMenu RankingBottomIdx=GLOBALRANKING", "wait 2");
            Assert.Equal(RankingManager.RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL, RankingManager.instance.GetNowRankingRelease());
            Assert.Contains("ObjUserNickName \"Dain\"", Session.Screen("ObjRankingListGrid"));
            // Three ranking requests in total cover the opening list and the two switches; the
            // Coming soon tab is not expected to add one.
            Assert.Equal(3, Session.Logged(log, "ranking").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void O3_ARankersRowOpensTheirProfile()
    {
        // Info button #1 is on the first row, which is Aria at rank 1.
        Boot(false, Ranking.Concat(new[] { "tap ObjBtInfo#1", "wait 2" }).ToArray());
        try
        {
            string profile = Session.Screen("Popup_Friend(Clone)");
            Assert.Contains("ObjHubID \"Aria\"", profile);
            Assert.Contains("ObjTarenRank \"1\"", profile);
            // The win and loss line is built from the game's own format string with 9 wins and 4
            // losses, so the check does not depend on the wording.
            Assert.Contains("ObjTotalWinLose \"" + string.Format(Session.Text(String_Define.T_String.TB_BATTLE_USER_CARD_INFO_WIN_LOSE), 9, 4) + "\"", profile);
            Assert.Contains("ObjConturyText \"" + Session.Text(String_Define.T_String.TB_FRIEND_INFO_CONTURY) + "\"", profile);
            Assert.Contains("ObjHubIDText \"" + Session.Text(String_Define.T_String.TB_FRIEND_INFO_HUBID) + "\"", profile);
            // The profile is filled by a single battle_record request.
            Assert.Equal(1, Session.Logged(log, "battle_record").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void O4_TheRewardsListEachClasssRewardsAndTheAccountsRank()
    {
        Boot(false, Ranking.Concat(new[] { "tap RankingGoHonor_Click", "wait 2" }).ToArray());
        try
        {
            string rewards = Session.Screen("ObjRankRewardFrame_Taren");
            Assert.Contains("ObjRewardItem \"10000 coins\\n100 gems\"", rewards);
            // 2~10 is the placing range that is shown for one of the reward classes.
            Assert.Contains("ObjListPercent \"2~10\"", rewards);
            // Carriage returns are removed so that this multi-line match holds: the 5000 coins and
            // 50 gems row must be followed, at exactly this indentation, by ObjRewardMyBack, which
            // marks the account's own class.
            Assert.Contains("ObjRewardItem \"5000 coins\\n50 gems\"\n        mFont\n      ObjRewardMyBack", rewards.Replace("\r", ""));
            // The rewards view repeats the account's rank 4.
            Assert.Contains("ObjUserRank \"4\"", Session.Screen("ObjUserRank"));
            Assert.Equal(1, Session.Logged(log, "come_in_rank_reward").Length);
        }
        finally { Done(); }
    }

    [Fact]
    public void O5_LastWeeksRewardIsTakenOnceThenItIsAlreadyTaken()
    {
        // Boot runs with no scenario lines, so the ranking week can be moved between the boot and
        // opening the ranking.
        Boot(false);
        try
        {
            // Moving RankingStart back by one RankingWeek turns the week the account played into
            // last week, which makes its reward claimable.
            server.RankingStart -= server.RankingWeek;      // the week the account played has ended
            Session.Play(Ranking);
            Session.Play("tap RankingGoHonor_Click", "wait 2", "tap RankingReward_Click", "wait 2");
            Assert.Contains("_Title_Contents \"Ranking reward Taren arena: 2\"", Session.Screen("m_Popup_Frame"));   // rank 4 of 6: class 2
            // Class 2 pays 5000 coins and 50 gems: 100 starting gems + 50 = 150, and 5000 starting
            // coins + 5000 = 10000.
            Assert.Equal(150, Me.State.user.iUserGem);
            Assert.Equal(10000, Me.State.user.iUserCoin);
            // A second claim has to be refused, and the gem balance that follows confirms nothing
            // was paid twice.
            Session.Play("tap RankingReward_Click", "wait 2");
            Assert.Contains("_Title_Contents \"Ranking reward already\"", Session.Screen("m_Popup_Frame"));
            // The take_rank_reward log line is matched as raw text.
            Assert.Contains("take_rank_reward idx=9 -> 24001", log.ToString());
            Assert.Equal(150, Me.State.user.iUserGem);
        }
        finally { Done(); }
    }

    [Fact]
    public void O6_ToRankingLeavesTheRewardsAndBackLeavesTheRanking()
    {
        Boot(false, Ranking.Concat(new[] { "tap RankingGoHonor_Click", "wait 2", "tap RankingRewardGoRank_Click", "wait 2" }).ToArray());
        try
        {
            // The rank type is compared as an int because GetRankType returns the enum's numeric
            // value.
            Assert.Equal((int)RankingManager.RANKTYPE.RANKING, RankingManager.instance.GetRankType());
            Assert.Contains("ObjUserNickName \"Aria\"", Session.Screen("ObjRankingListFrame"));
            // Screen returns an empty string when the named object is not shown, which is how
            // these checks confirm that the rewards frame and later the ranking frame have closed.
            Assert.Equal("", Session.Screen("ObjRankRewardFrame_Taren"));
            Session.Play("tap RankingBack_Click", "wait 1");
            Assert.Equal("", Session.Screen("m_obj_Ranking_Frame"));
            // Back leaves the ranking and returns the game state to NORMAL.
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    [Fact]
    public void O7_TheHonorShopShowsTheAccountsRankInEachArena()
    {
        // The arena is visited first, then left through the menu bar's back button before the
        // honor shop is opened from the side menu.
        Boot(true, Arena.Concat(new[] { "tap Menu_Bar_Back_Button", "wait 2", "tap Menu_Controller m_MenuMode=MENU_1", "wait 1",
            "tap MenuLR_Controller MenuNumber=MENU_HONOR_SHOP", "wait 2" }).ToArray());
        try
        {
            string strip = Session.Screen("hornor_ranking_grid").Replace("\r", "");
            // Exactly two lines show rank 6, one for each arena, and their strips are told apart
            // by the Taren and Lorensia images checked below.
            Assert.Equal(2, strip.Split('\n').Count(l => l.Trim() == "ObjRankNumber \"6\""));
            Assert.Contains("ObjRankTarenImg", strip);
            Assert.Contains("ObjRankLonrensiaImg", strip);
        }
        finally { Done(); }
    }
}
