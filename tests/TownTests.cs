using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The town's HUD and navigation (jobs.md B1-B10) through the Player's start against the server stand-in
// in this process: the boot, then the lines a player types; what `look` shows and what the server holds
// and logged.
[Collection("Engine")]
public class TownTests
{
    // Won battles (20 at most) until the account's exp reaches its level's maximum, back in the town.
    private static void WinUpToTheNextLevel(GameServer.UserDto u)
    {
        // Levels start at 1, so row level - 1 holds the current level's need.
        int level = u.iUserLevel, need = TableManager.instance.GetUserLevelTableList()[level - 1].iNeedExp;
        // Stops as soon as the level changes or the exp reaches the need; the cap of 20 ends the
        // loop even if a battle gives no exp.
        for (int i = 0; i < 20 && u.iUserLevel == level && u.iUserExp < need; i++) Session.BattleOfStoryStage21(true);
    }

    // B1: the top bar shows the account as the server holds it; below the maximum, one energy point comes back
    // every m_iRecoveryEnergyTime of game time with add_turn, whose reply brings the account's mail count and the
    // time of the next point. The new account's recovery time runs from its start (the server's clock goes with the
    // game's time here, as the Player's frames go with the clock).
    [Fact]
    public void HudShowsTheAccountAndEnergyComesBackOnePointPerRecoveryTime()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        long start = server.Now();
        // The server's clock is pinned to game time, so waiting one recovery time in the Player
        // moves the server the same span; Time.time is cut to whole seconds by the cast.
        server.Now = () => start + (long)Time.time;
        try
        {
            Session.Play(Session.Boot);
            GameServer.Account acc = server.Accounts.Single();
            GameServer.UserDto u = acc.State.user;
            int max = UserManager.instance.GetUserMaxEnergy(), energy = u.iUserEnergy;
            string hud = Session.Screen("Game_Ui_Controller");
            Assert.Contains("m_N_Coin_Text \"" + u.iUserCoin + "\"", hud);
            Assert.Contains("m_N_Gem_Text \"" + u.iUserGem + "\"", hud);
            Assert.Contains("m_N_Level_Text \"" + u.iUserLevel + "\"", hud);
            Assert.Contains("m_N_Exp_Text \"" + u.iUserExp + "/" + TableManager.instance.GetUserLevelTableList()[u.iUserLevel - 1].iNeedExp + "\"", hud);
            Assert.Contains("m_N_Mana_Text \"" + energy + "/" + max + "\"", hud);
            Assert.Contains("m_N_Human_Text \"" + u.iTotalUnitsNumber + "/" + u.iMaxUnitsNumber + "\"", hud);
            Assert.Contains("m_Mail_Count_Text \"" + acc.State.iMailCount + "\"", hud);
            // At the maximum no point comes back, and the rest of this test would prove nothing.
            Assert.True(energy < max);
            // Only the start of the timer text is matched, since its last digits depend on how
            // much game time the boot took.
            Assert.Contains("m_N_Energy_Time_Text \"04:5", hud);
            // Taken before the wait; after one point comes back the server's value must be exactly
            // one recovery time later.
            long next = u.lNextToAddEnergyTime;

            // The mail is put straight into the server's list and count, so the HUD can only show
            // it through the add_turn reply.
            acc.mail_list.Add(new GameServer.MailDto { iMailId = 99 });   // meanwhile a mail comes into the account's box
            acc.State.iMailCount = acc.mail_list.Count;
            int recovery = SettingManager.instance.m_iRecoveryEnergyTime;
            // Exactly one recovery time, so exactly one add_turn is expected, not zero or two.
            Session.Play("wait " + recovery);
            Assert.Equal(1, Session.Logged(log, "add_turn").Length);
            Assert.Equal(energy + 1, u.iUserEnergy);
            hud = Session.Screen("Game_Ui_Controller");
            Assert.Contains("m_N_Mana_Text \"" + (energy + 1) + "/" + max + "\"", hud);
            Assert.Contains("m_Mail_Count_Text \"" + acc.mail_list.Count + "\"", hud);

            // the next point's timer starts again from the server's lNextToAddEnergyTime, a recovery time later
            Assert.Equal(next + recovery, u.lNextToAddEnergyTime);
            // The client's copy must carry the same time as the server's, or its timer would count
            // from a stale point.
            Assert.Equal(u.lNextToAddEnergyTime, UserManager.instance.UserInfoValue.lNextToAddEnergyTime);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // Stopped even when an assertion fails, so the next test in the Engine collection
            // starts a fresh server.
            server.Stop();
        }
    }

    // B2: each main-menu group opens the sub-menu over the town; MenuTouch (a tap beside it) closes it.
    [Fact]
    public void EachMainMenuGroupOpensTheSubMenuAndMenuTouchClosesIt()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            foreach (string group in new[] { "MENU_1", "MENU_2", "MENU_3", "MENU_4" })
            {
                Session.Play("tap Menu_Controller m_MenuMode=" + group, "wait 1");
                Assert.Equal(GameStateManager.GAME_STATE.SUB_MENU, GameStateManager.instance.GetGameState());
                Assert.True(Game_Ui_Controller.instance.GetPushMenuBar());
                Assert.True(Ui_Link.instance.m_Alpha_Frame.activeSelf);

                Session.Play("tap MenuTouch", "wait 1");
                Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
                Assert.False(Game_Ui_Controller.instance.GetPushMenuBar());
                Assert.False(Ui_Link.instance.m_Alpha_Frame.activeSelf);
            }
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B3: each sub-menu item (MenuLR_Controller, from the open sub-menu) and each left-bar item
    // (MenuMain_Controller, from the town) opens its screen, asking the server for what it lists.
    [Theory]
    [InlineData("MenuLR_Controller", "MENU_BUILD", GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT, null)]
    [InlineData("MenuLR_Controller", "MENU_ITEM", GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY, null)]
    [InlineData("MenuLR_Controller", "MENU_SOILDER", GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, "units_info")]
    [InlineData("MenuLR_Controller", "MENU_COIN", GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT, null)]
    [InlineData("MenuLR_Controller", "MENU_HONOR_SHOP", GameStateManager.GAME_STATE.VIEW_HONOR_SHOP, "search_trophy_product")]
    [InlineData("MenuLR_Controller", "MENU_QUEST", GameStateManager.GAME_STATE.QUEST_BUY, null)]
    [InlineData("MenuLR_Controller", "MENU_BATTLE", GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY, null)]
    [InlineData("MenuLR_Controller", "MENU_STORY", GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE, "stage_event_info")]
    [InlineData("MenuLR_Controller", "MENU_OPTION", GameStateManager.GAME_STATE.VIEW_OPTION, "push_option_info")]
    [InlineData("MenuMain_Controller", "MENU_ARENA", GameStateManager.GAME_STATE.NORMAL_POPUP, null)]
    [InlineData("MenuMain_Controller", "MENU_RANKING", GameStateManager.GAME_STATE.VIEW_RANKING, null)]
    [InlineData("MenuMain_Controller", "MENU_SKILL", GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT, null)]
    public void EachMenuItemOpensItsScreen(string button, string item, GameStateManager.GAME_STATE screen, string request)
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            // Sub-menu items exist only while the sub-menu is open, so it is opened first.
            if (button == "MenuLR_Controller") Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1");
            // Counted before the tap, so requests made during the boot or when the sub-menu opened
            // do not count; exactly one more is expected.
            int asked = request == null ? 0 : Session.Logged(log, request).Length;
            Session.Play("tap " + button + " MenuNumber=" + item, "wait 1");
            Assert.Equal(screen, GameStateManager.instance.GetGameState());
            if (request != null) Assert.Equal(asked + 1, Session.Logged(log, request).Length);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B4: a drag over the town's ground moves the town camera (the mouse held and moved, as in the editor) only as far
    // as the ray from its centre still meets the ground; the mouse wheel (the editor's pinch) zooms it between its
    // smallest and largest size.
    [Fact]
    public void DragAndWheelMoveAndZoomTheTownCameraWithinItsBounds()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            CameraManager cam = CameraManager.instance;
            Vector3 start = cam.transform.position;
            // Half the floor's x scale, the bound the camera's x must not pass.
            float edge = WorldManager.instance.m_objCheckCenterFloor.transform.localScale.x / 2f;

            // A positive drag moves the camera to negative x, the town following the pointer.
            Session.Play("drag m_objCheckCenterFloor 0.1 0", "wait 1");   // the town follows the pointer: the camera goes the other way
            Assert.True(cam.transform.position.x < start.x - 1f);

            // A drag far past the edge must still leave the camera inside the bound.
            Session.Play("drag m_objCheckCenterFloor -2 0", "wait 1");    // far past the town's edge: it stops before it
            Assert.True(cam.transform.position.x > start.x + 1f && cam.transform.position.x <= edge);

            float size = cam.camera.orthographicSize;
            Session.Play("wheel 1", "wait 1");
            // One wheel step zooms in but stays above the smallest size, so the clamp has not
            // taken over yet.
            Assert.True(cam.camera.orthographicSize < size && cam.camera.orthographicSize > cam.m_fMizZoomSize);
            // Twenty steps are more than enough to reach the clamp; sizes are compared to 3
            // decimals.
            Session.Play("wheel 20", "wait 1");
            Assert.Equal(cam.m_fMizZoomSize, cam.camera.orthographicSize, 3);
            Session.Play("wheel -20", "wait 1");
            Assert.Equal(cam.m_fMaxZoomSize, cam.camera.orthographicSize, 3);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B5: the exp of won battles reaches the level's maximum: back in the town the level-up popup shows the new level
    // and its gift, level_up gives the account the level and its rewards, and the popup's back button closes it.
    [Fact]
    public void ExpAtTheLevelsMaximumLevelsUpWithItsGift()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            GameServer.UserDto u = server.Accounts.Single().State.user;
            // Row [level] is the next level's row, whose gift comes with the level-up; it is read
            // before the battles change the level.
            int level = u.iUserLevel, gem = u.iUserGem, gift = TableManager.instance.GetUserLevelTableList()[level].iGiftGemNum;
            WinUpToTheNextLevel(u);

            Assert.Equal(GameStateManager.GAME_STATE.LEVEL_UP, GameStateManager.instance.GetGameState());
            Assert.Equal(1, Session.Logged(log, "level_up").Length);
            // Compared as arrays so one failure shows both the level and the gems.
            Assert.Equal(new[] { level + 1, gem + gift }, new[] { u.iUserLevel, u.iUserGem });
            string popup = Session.Screen("m_Level_Up_Frame(Clone)");
            Assert.Contains("text_gem \"+" + gift + "\"", popup);
            Assert.Contains("_num \"" + (level + 1) + "\"", popup);
            Assert.Contains("m_N_Level_Text \"" + (level + 1) + "\"", Session.Screen("m_N_Level_Text"));

            Session.Play("tap Level_Up_Back_Button", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            // An empty screen means no object of that name exists any more.
            Assert.Equal("", Session.Screen("m_Level_Up_Frame(Clone)"));
            Assert.Contains("m_N_Gem_Text \"" + u.iUserGem + "\"", Session.Screen("m_N_Gem_Text"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B6: the level-up popup's "Go" goes to the new contents of the level reached (the level table's shortcut): at
    // the new account's next level, redesigning the town (the move mode). The review was asked for and answered before,
    // at main quest 2's finish (else the review alert, not the shortcut, follows this level-up).
    [Fact]
    public void TheLevelUpsGoShortcutReachesTheLevelsNewContents()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            GameServer.AccountState acc = server.Accounts.Single().State;
            // Must come before the level-up: otherwise the review alert follows the level-up and
            // the shortcut button is not shown.
            Session.Play(Session.ReviewQuest);
            WinUpToTheNextLevel(acc.user);
            // The level has already gone up here, so iUserLevel - 1 indexes the row of the level
            // just reached.
            Assert.Equal(ShortCut_Controller.SHORTCUTTYPE.REDESIGN,
                         (ShortCut_Controller.SHORTCUTTYPE)TableManager.instance.GetUserLevelTableList()[acc.user.iUserLevel - 1].iShortCutType);
            Assert.Contains("m_ObjShortCutBtn", Session.Screen("m_Level_Up_Frame(Clone)"));

            Session.Play("tap ShortCut_Button", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.MODIFY, GameStateManager.instance.GetGameState());
            Assert.Equal("", Session.Screen("m_Level_Up_Frame(Clone)"));
            Session.Play("tap m_N_MoveBar_Hiden_Button", "wait 1");     // the move bar's hide button leaves the move mode
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B7: back in the town after a lost battle, the power-up popup; each of its four buttons goes to its screen,
    // its OK back to the town.
    [Theory]
    [InlineData("TYPE_GACHA", GameStateManager.GAME_STATE.VIEW_GAMBLE)]
    [InlineData("TYPE_UPGRADE", GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER)]
    [InlineData("TYPE_SKILL", GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)]
    [InlineData("TYPE_BUILDING", GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)]
    [InlineData("OK", GameStateManager.GAME_STATE.NORMAL)]
    public void AfterALostBattleThePowerUpPopupsButtonsLeadOn(string button, GameStateManager.GAME_STATE screen)
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.BattleOfStoryStage21(false);
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_POWER_UP, GameStateManager.instance.GetGameState());
            Assert.Contains("m_Popup_Power_Up_Frame(Clone)", Session.Screen("m_Popup_Frame"));

            // OK is the popup's own button; the other four are the power-up buttons, chosen by
            // their type.
            Session.Play(button == "OK" ? "tap PopupOK" : "tap PowerUp_Button_Controller m_PowerUp_Type=" + button, "wait 3");
            Assert.DoesNotContain("m_Popup_Power_Up_Frame(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Equal(screen, GameStateManager.instance.GetGameState());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B8: Back from an in or out screen goes back where the screen was opened from (the town, or the story map's
    // stage list for a story stage's team), with that screen's clean-up requests.
    const string SubMenu = "tap Menu_Controller m_MenuMode=MENU_1;wait 1;tap MenuLR_Controller MenuNumber=";

    [Theory]
    [InlineData(SubMenu + "MENU_SOILDER", GameStateManager.GAME_STATE.NORMAL, "info_pack", "equip_unit")]
    [InlineData(SubMenu + "MENU_HONOR_SHOP", GameStateManager.GAME_STATE.NORMAL, "items_info", null)]
    [InlineData(SubMenu + "MENU_SKILL", GameStateManager.GAME_STATE.NORMAL, "set_skill", null)]
    [InlineData(SubMenu + "MENU_BUILD", GameStateManager.GAME_STATE.NORMAL, null, null)]
    [InlineData(SubMenu + "MENU_BATTLE", GameStateManager.GAME_STATE.NORMAL, null, null)]
    [InlineData(SubMenu + "MENU_ARENA", GameStateManager.GAME_STATE.NORMAL, null, null)]
    [InlineData(SubMenu + "MENU_QUEST", GameStateManager.GAME_STATE.NORMAL, null, null)]
    [InlineData("tap MenuMain_Controller MenuNumber=MENU_STORY;wait 3;tap m_SenarioTop_Story;wait 1;tap StorySelectStage",
                GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE, "equip_unit", null)]
    public void BackFromAScreenGoesBackWithItsCleanUp(string open, GameStateManager.GAME_STATE back, string request1, string request2)
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            // The InlineData strings hold several Player lines joined by ';'.
            Session.Play(open.Split(';'));
            Session.Play("wait 3");
            GameStateManager.GAME_STATE screen = GameStateManager.instance.GetGameState();
            // The opening steps must have left the state Back should return to, or the Back check
            // below would pass without doing anything.
            Assert.NotEqual(back, screen);

            Session.Play("tap Menu_Bar_Back_Button", "wait 3");
            Assert.Equal(back, GameStateManager.instance.GetGameState());
            Assert.False(Game_Ui_Controller.instance.m_N_In_Main_Frame.activeSelf, screen + ": the in frame is still open");
            Assert.False(Game_Ui_Controller.instance.m_N_Out_Main_Frame.activeSelf, screen + ": the out frame is still open");
            // A null entry means that case checks no clean-up request.
            foreach (string request in new[] { request1, request2 })
                if (request != null) Assert.Equal(1, Session.Logged(log, request).Length);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B9: Exit in the sub-menu asks to quit: Cancel closes the popup and the game goes on, OK quits.
    [Fact]
    public void ExitAsksToQuitCancelStaysOkQuits()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_EXIT", "wait 1");
            Assert.Contains("m_Popup_Other_Frame(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GAME_EXIT, Popup_UI_Controller.instance.GetModeStyle());

            Session.Play("tap PopupCancel", "wait 1");
            Assert.DoesNotContain("m_Popup_Other_Frame(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.False(Engine.QuitRequested);
            // Cancel closes only the popup; the sub-menu stays open, and MenuTouch closes it back
            // to NORMAL.
            Session.Play("tap MenuTouch", "wait 1");
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());

            // The sub-menu is opened again from the town, as the first pass left it closed.
            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_EXIT", "wait 1", "tap PopupOK");
            Assert.True(Engine.QuitRequested);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // B10: with SettingManager's avatar switch on (the Player's --avatar), the town's avatar walks to where the town's
    // ground is let go of; with it off, it stays.
    [Fact]
    public void WithTheAvatarSwitchOnTheAvatarWalksToThePlaceTouched()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Transform avatar = AvataManager.instance.transform;
            // Where the drag of 2 1 is expected to let go of the ground, which is at y 0.
            Vector3 start = avatar.position, there = new Vector3(2f, 0f, 1f);
            Session.Play("drag m_objCheckCenterFloor 2 1", "wait 2");
            // Before the switch is set, the same drag must leave the avatar where it was.
            Assert.Equal(start, avatar.position);

            SettingManager.instance.m_eViewAvata = SettingManager.SWITCH.ON;
            Session.Play("drag m_objCheckCenterFloor 2 1", "wait 2");
            // Allows one frame's step of the avatar's speed, since it may not land exactly on the
            // point.
            Assert.True(Vector3.Distance(avatar.position, there) <= AvataManager.instance.m_fMoveVelocity * Time.deltaTime);   // there, to a step
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }
}
