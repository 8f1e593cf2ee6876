using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The title, login and account jobs (jobs.md A2-A16, R9-R11) through the Player's start against the
// server stand-in in this process: the boot, then the taps of each job.
[Collection("Engine")]
public class TitleTests
{
    private static void AssertAtTheTitleWithItsNotice()
    {
        Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_TITLE, Application.loadedLevel);
        // The title's notice text begins with "Notice" and a new line.
        Assert.Contains("m_Notice_Text \"Notice\\n", Session.Screen("MainTitle_Controller"));
    }

    private static void AssertInTown()
    {
        // The engine's exceptions are checked first, so a failed login shows its exception rather
        // than the wrong level.
        Assert.Empty(Engine.Exceptions);
        Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());
        Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_INGAME, Application.loadedLevel);
    }

    // R9: Exit in the options goes back to the title (its notice again); a second login reaches the town.
    // With a push option changed, change_option goes first and its answer loads the title.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ExitFromTheOptionsGoesBackToTheTitleAndASecondLoginReachesTheTown(bool pushChanged)
    {
        // A writer of its own per test, read for change_option and full_synchronize.
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(Session.Options);
            // The battle box starts on, so one tap turns it off. The server's flag is then the
            // opposite of pushChanged.
            if (pushChanged) Session.Play("tap m_ObjCheckBattle");
            Session.Play("tap Exit_Button", "wait 3");

            AssertAtTheTitleWithItsNotice();
            Assert.Equal(pushChanged, log.ToString().Contains("change_option idx="));
            Assert.Equal(!pushChanged, server.Accounts.Single().pushOption.bAbleToBattleMessage);
            Session.Play(Session.Boot);
            AssertInTown();
            // One full_synchronize for each of the two logins.
            Assert.Equal(2, Session.Logged(log, "full_synchronize").Length);
        }
        finally
        {
            server.Stop();
        }
    }

    // Session expiry: the server restarted (it knows no session), so the next command gets error 14; the
    // error popup's OK goes back to the title, and logging in again reaches the town.
    [Fact]
    public void ExpiredSessionGivesTheErrorPopupWhoseOkGoesBackToTheTitleAndLoginWorksAgain()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            // The new server listens on the same port, so the game keeps its address but finds no
            // session, hence error 14.
            int port = server.Port;
            server.Stop();
            // The same writer again, so the lines after the restart land in the log read below.
            server = new GameServer.Server { Log = log };
            server.Start(port);
            Session.Play(Session.Options);

            Assert.Matches("push_option_info idx=\\d+ -> 14", log.ToString());
            Assert.Contains("error_code \"14\"", Session.Screen("m_AlertFrame"));
            Session.Play("tap OK_Button", "wait 3");
            AssertAtTheTitleWithItsNotice();
            Session.Play(Session.Boot);
            AssertInTown();
            // The restarted server holds only the account made by the login after it.
            Assert.Single(server.Accounts);
        }
        finally
        {
            server.Stop();
        }
    }

    // A2: a server whose latest version is newer asks for the update; the new-version window's OK opens the
    // address check_ver gave, then quits.
    [Fact]
    public void ForcedUpdateShowsTheNewVersionWindowWhoseOkOpensTheDownloadAddressAndQuits()
    {
        StringWriter log = new StringWriter();
        // Started without a log; the engine's log is captured instead, as it holds the OpenURL
        // line.
        GameServer.Server server = Session.Start();
        // Set before the first wait so check_ver answers with it.
        server.LatestVersion = "9.9.9";
        try
        {
            Engine.Log = log;
            Session.Play("wait 3");
            Assert.Contains("objTitle \"" + Session.Text(String_Define.T_String.TB_NEWVERSION_TITLE) + "\"", Session.Screen("m_ObjNewVersionUI"));
            // Level 0 stays: the update window stops the boot before the title loads.
            Assert.Equal(0, Application.loadedLevel);
            Session.Play("tap PopupOK_New", "wait 2");

            Assert.True(Engine.QuitRequested);
            Assert.Contains("OpenURL: " + CheckVerPacket.instance.GetNewAppDownURL(), log.ToString());
            // The download address is one this server gave.
            Assert.StartsWith("http://127.0.0.1:" + server.Port + "/", CheckVerPacket.instance.GetNewAppDownURL());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // Restored so later tests log to the console again.
            Engine.Log = System.Console.Out;
            server.Stop();
        }
    }

    // A3: with the CDN switch on, CDNManager reads the list and the bundles at check_ver's address, the
    // download prompt's OK starts the download, and the tables load from the "script" bundle, not Resources.
    [Fact]
    public void CdnDownloadAfterItsPromptLoadsTheTablesFromTheScriptBundleAndReachesTheTown()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            // Set before the first wait so the check after check_ver reads it.
            SettingManager.instance.m_eAllowCDN = SettingManager.SWITCH.ON;
            Session.Play("wait 3");
            Assert.Contains("objTitle \"" + Session.Text(String_Define.T_String.TB_CDN_TITLE) + "\"", Session.Screen("m_objDownEnableUI"));
            Session.Play("tap PopupOK_CDN", "wait 2");
            Session.Play(Session.Boot);

            AssertInTown();
            // The list file is named by the QA version.
            Assert.Contains("cdn/list_" + SettingManager.instance.m_szQAVersion + ".txt -> 200", log.ToString());
            Assert.Contains("cdn/script.unity3d -> 200", log.ToString());
            Assert.NotNull(AssetManager.instance.GetAssetBundle("script"));
            // Object is UnityEngine.Object here, as this file has no using System. The non-public
            // static "cache" of Resources holds what was loaded through it.
            var cache = (System.Collections.Generic.Dictionary<string, Object>)typeof(Resources)
                .GetField("cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            // No key under assetbundle/script/ means no table came through Resources.
            Assert.DoesNotContain(cache.Keys, k => k.StartsWith("assetbundle/script/"));
            Assert.Equal(server.Accounts.Single().State.user.iUserLevel, UserManager.instance.UserInfoValue.iUserLevel);
        }
        finally
        {
            server.Stop();
        }
    }

    // A13: a guest in the town binds to a hub account (HUB_LOGIN_POPUP's OK: check_bind_hub2, bind_hub2, the
    // sign-in stand-in's GuestBind; HUB_LOGIN_SUCCESS's OK: hub2_login) and gets the hub-login gem bonus. A
    // second device's guest signing into that same hub account is asked which data to keep, and keeps the hub's.
    [Fact]
    public void GuestBindsToAHubAccountWithTheBonusAndASecondGuestSigningIntoItKeepsTheHubsData()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log, new C2SHub2Plugin.C2SHub());
        // The same taps bind both devices, so they are kept once.
        string[] bind = { "tap HubWeb_Click", "wait 1", "tap PopupOK", "wait 3" };
        string[] success = { "tap PopupOK", "wait 5" };
        try
        {
            Session.Play(Session.Boot);
            long guest = C2SHub2Manager.instance.GetGuestUID();
            // Read before the bind, to compare after the bonus.
            int gems = server.FindAccount(guest).State.user.iUserGem;
            Session.Play(bind);
            Session.Play(success);

            AssertInTown();
            long hub = C2SHub2Manager.instance.GetHubUID();
            Assert.False(C2SHub2Manager.instance.IsGuest());
            GameServer.Account account = server.FindAccount(hub);
            // After the bind the guest's account is gone from the server.
            Assert.Null(server.FindAccount(guest));
            Assert.Equal(gems + GameServer.Server.HubLoginBonus, account.State.user.iUserGem);
            Assert.Contains("m_N_Gem_Text \"" + account.State.user.iUserGem + "\"", Session.Screen("Game_Ui_Controller"));
            // The three requests must come in this order, each answered 0.
            Assert.Matches("check_bind_hub2 idx=\\d+ -> 0\\s+bind_hub2 idx=\\d+ -> 0\\s+hub2_login idx=\\d+ -> 0", log.ToString());

            // The same server, so the hub account from above is what the second guest signs into.
            Session.StartOn(server, new C2SHub2Plugin.C2SHub());     // a second device, the same server
            Session.Play(Session.Boot);
            long secondGuest = C2SHub2Manager.instance.GetGuestUID();
            Session.Play(bind);
            Assert.Contains("m_Popup_GuestLogin_Select_Frame", Session.Screen("m_Popup_Frame"));
            // NOW_HUB_DATA picks the hub's data over the second guest's.
            Session.Play("tap HUB_Guest_Login_Select_Controller m_Type=NOW_HUB_DATA", "wait 1", "tap PopupOK", "wait 3");
            Session.Play(success);

            AssertInTown();
            Assert.Equal(hub, C2SHub2Manager.instance.GetHubUID());
            // The same object: keeping the hub's data doesn't replace the account.
            Assert.Same(account, server.FindAccount(hub));
            // The second guest's own account stays on the server.
            Assert.NotNull(server.FindAccount(secondGuest));
            Assert.Equal(account.iAccountId, UserManager.instance.GetAccountKey());
        }
        finally
        {
            server.Stop();
        }
    }

    // A16, R11: the hub's cafe (HubWeb_Click, a hub member), more games and the hub's home page (in the
    // options) open their pages in the sign-in stand-in.
    [Fact]
    public void HubCafeMoreGamesAndHomeButtonsOpenTheirHubPages()
    {
        GameServer.Server server = Session.Start(hub: new C2SHub2Plugin.C2SHub());
        try
        {
            Session.Play(Session.Boot);
            Session.Play("tap HubWeb_Click", "wait 1", "tap PopupOK", "wait 3", "tap PopupOK", "wait 5");   // now a hub member
            Session.Play("tap HubWeb_Click", "wait 1", "tap MoreGame_Button", "wait 1");
            Session.Play(Session.Options);
            Session.Play("tap GALRAREX_HUB_Button", "wait 1");

            // The pages in the order the buttons were tapped.
            Assert.Equal(new[] { "cafe", "game", "home" }, C2SHub2Plugin.C2SHub.plugin.pagesShown);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // A7 with the hub on, after a hub member logged out (A12) to the login frame: the guest frame opens and
    // its No goes back to the login frame; its Yes closes it and waits (the delay frame).
    [Fact]
    public void GuestLoginFrameOpensItsNoGoesBackToTheLoginFrameAndItsYesCloses()
    {
        GameServer.Server server = Session.Start(hub: new C2SHub2Plugin.C2SHub());
        try
        {
            Session.Play(Session.Boot);
            Session.Play("tap HubWeb_Click", "wait 1", "tap PopupOK", "wait 3", "tap PopupOK", "wait 5");   // now a hub member
            Session.Play(Session.Options);
            // Exit to the title, close its notice, then log out of the hub to reach the login
            // frame.
            Session.Play("tap Exit_Button", "wait 3", "tap Notice_OK_Button", "wait 1", "tap HUB_LogOut_Controller", "wait 1");
            MainTitle_Controller title = MainTitle_Controller.instance;
            Assert.True(title.m_Login_Frame.activeSelf);

            Session.Play("tap Guest_Login_Open_Button", "wait 1");
            Assert.True(title.m_Guest_Login_Frame.activeSelf);
            Session.Play("tap Guest_Login_No_Button", "wait 1");
            Assert.False(title.m_Guest_Login_Frame.activeSelf);
            Assert.True(title.m_Login_Frame.activeSelf);
            Session.Play("tap Guest_Login_Open_Button", "wait 1", "tap Guest_Login_Yes_Button", "wait 1");
            Assert.False(title.m_Guest_Login_Frame.activeSelf);
            Assert.True(SysComManager.instance.m_DelayFrame.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // R10: reset from the options (an account of the reset level: the game's test mode gives it at login):
    // the first popup's Next, a wrong word refused, Cancel back to the options; then the right word: the
    // check login (echo true), reset_account and the title; the next login gets a fresh account.
    [Fact]
    public void ResetRefusesAWrongWordCancelGoesBackAndTheRightWordGivesAFreshAccountAtTheNextLogin()
    {
        StringWriter log = new StringWriter();
        // testStage 0 gives the account the reset level at login.
        GameServer.Server server = Session.Start(log, testStage: 0);
        try
        {
            Session.Play(Session.Boot);
            GameServer.Account before = server.Accounts.Single();
            Session.Play(Session.Options);
            Session.Play("tap Reset_Button", "wait 1", "tap Reset_Next_Button", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.RESET_POPUP, GameStateManager.instance.GetGameState());
            // The wrong word is refused before any reset_account is sent.
            Session.Play("tap Reset_OK_Button m_Wizard_Text=WRONG", "wait 2");     // the word typed, then OK
            Assert.DoesNotContain("reset_account", log.ToString());
            Session.Play("tap Reset_Out_Button", "wait 2");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_OPTION, GameStateManager.instance.GetGameState());

            Session.Play("tap Reset_Button", "wait 1", "tap Reset_Next_Button", "wait 1");
            Session.Play("tap Reset_OK_Button m_Wizard_Text=wizard", "wait 3");
            AssertAtTheTitleWithItsNotice();
            string[] lines = log.ToString().Split('\n');
            // The reset_account line answered 0.
            int reset = System.Array.FindIndex(lines, l => l.StartsWith("reset_account ") && l.EndsWith("-> 0"));
            // The line before it must be the check login.
            Assert.StartsWith("emulator_login ", lines[reset - 1]);     // the check login (echo true)
            Session.Play(Session.Boot);

            AssertInTown();
            GameServer.Account after = server.Accounts.Single();
            Assert.NotEqual(before.iAccountId, after.iAccountId);
            // The fresh account keeps the hub uid.
            Assert.Equal(before.lHubUid, after.lHubUid);
            Assert.Equal(after.iAccountId, UserManager.instance.GetAccountKey());
        }
        finally
        {
            server.Stop();
        }
    }

    // A11: another device's account takes this account's hero as its ally (the adventurer slot of the team setting)
    // and starts the battle; at this account's next login the first-login popup tells what that brought it (one
    // use, the hire and honor points), and its OK opens the gacha (come_in_gacha). A device id holds for a run
    // (GameLoopManager reads it when made), so each login is a start of its own against the same server.
    [Fact]
    public void AnotherAccountsUseOfTheHeroShowsInTheFirstLoginPopupWhoseOkOpensTheGacha()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            GameServer.Account account = server.Accounts.Single();
            // A second device id, so this start logs in as another account on the same server.
            Session.StartOn(server, udid: "67890");
            Session.Play(Session.Boot);
            Session.Play("tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1", "tap StorySelectStage", "wait 3",
                         "tap m_Script_Setting_Friend#5", "wait 1");
            // The ally taken is the first account's hero.
            Assert.Equal(account.iUserId, Total_Scroll_Manager.instance.GetAllianceEquipInfo().lAllies_User_Id);
            Session.Play("tap bt_battle", "wait 3");
            // The first account's device again, as a start of its own, since the id is read when
            // GameLoopManager is made.
            Session.StartOn(server, udid: "12345");
            Session.Play(Session.Boot);

            Assert.Equal(GameStateManager.GAME_STATE.VIEW_FIRST_FRIEND_POINT, GameStateManager.instance.GetGameState());
            string popup = Session.Screen("m_Popup_First_Frame(Clone)");
            // No hire, one use, 5 hire points and 5 honor points.
            foreach (string count in new[] { "_info1_2 \"0\"", "_info2_2 \"1\"", "_FP \"5\"", "_Trophy \"5\"" }) Assert.Contains(count, popup);
            Session.Play("tap PopupOK", "wait 2");
            Assert.Contains("come_in_gacha idx=", log.ToString());
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_GAMBLE, GameStateManager.instance.GetGameState());
            // The server kept the 5 points the popup showed.
            Assert.Equal(5, account.State.user.iFriendshipPoint);
            AssertInTown();
        }
        finally
        {
            server.Stop();
        }
    }
}
