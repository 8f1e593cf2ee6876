/*
 * Runs the hero collection and gacha screens end to end. Each test boots a fresh session with
 * Boot, plays its own tap and wait lines through Session.Play, and checks three things: the screen
 * text from Session.Screen, the account state on the returned server, and the request names
 * counted in log. The server is stopped in finally, even when an assert fails. log and the engine
 * are static and shared, so the Engine collection makes xUnit run these tests one at a time rather
 * than in parallel.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The hero collection (P) and gacha (Q) jobs through the Player's own start against the server stand-in: the boot,
// then the job's taps; each asserts on the screen and the server's state and log. The new account has the Knight and
// the Sorceress: the Elf collection (the Sorceress) is complete, the Human one (the Knight, the Paladin) is not. The
// Elf collection's reward (500 coins, 200 friendship points, a coupon) pays for the gacha's coupon and friendship draws.
[Collection("Engine")]
public class CollectionTests
{
    /// <summary>
    /// Shared openings, played after the boot script: tap lines name the object to tap, some with a
    /// field=value after it, and the waits give the screen and its request time to finish.
    /// </summary>
    static readonly string[] OpenCollection = { "tap HubWeb_Click", "wait 3" };
    static readonly string[] OpenGacha = { "tap GaCha_Open_Button", "wait 2" };
    /// <summary>
    /// Opens the collection, takes the complete Elf group's reward, and goes back to town. A test
    /// starting here has the 5500 coins, 200 friendship points and one coupon that the reward test
    /// checks, which the paid draws later spend.
    /// </summary>
    static readonly string[] TakeElfReward = { "tap HubWeb_Click", "wait 3", "tap Collection_Type_Controller m_CollectionID=2", "wait 1",
                                                "tap m_Reward_Button", "wait 2", "tap Collection_Back_Button", "wait 5" };

    /// <summary>
    /// Replaced at each Boot, so Session.Logged counts and log.ToString matches only see the
    /// requests of the current test.
    /// </summary>
    static StringWriter log;

    /// <summary>
    /// A stage of -1 boots outside the test mode, as every test but the story one does.
    /// </summary>
    static GameServer.Server Boot(params string[] lines) { return Boot(-1, lines); }

    // testStage >= 0: in the game's test mode at that story stage (as the Player's --test)
    static GameServer.Server Boot(int testStage, params string[] lines)
    {
        // The writer is made before Session.Start so it receives the requests of this boot from
        // its first one.
        log = new StringWriter();
        GameServer.Server server = Session.Start(log, testStage: testStage);
        // The common boot script runs before the test's lines, so every opening script starts from
        // the same screen.
        Session.Play(Session.Boot);
        Session.Play(lines);
        return server;
    }

    // the hero picture of the collection's hero info popup (grey: a hero not had)
    static Color Picture() { return Engine.FindActive("m_Hero_Img").GetComponent<UITexture>().color; }

    /// <summary>
    /// Human shows 50% because one of its two heroes, the Knight, is had; the complete Elf group
    /// shows MAX instead of a share.
    /// </summary>
    [Fact]
    public void TheCollectionShowsItsGroupsWithTheShareOfTheirHeroesTheAccountHas()
    {
        GameServer.Server server = Boot(OpenCollection);
        try
        {
            // Opening the screen sends exactly one come_in_collection.
            Assert.Equal(1, Session.Logged(log, "come_in_collection").Length);
            string tabs = Session.Screen("m_Collection_Tab_Grid");
            Assert.Contains("m_Icon_01_Name \"Human\"", tabs);
            Assert.Contains("m_Icon_Persent_Text \"[FFE400]50%[-]\"", tabs);
            Assert.Contains("m_Icon_02_Name \"Elf\"", tabs);
            Assert.Contains("m_Icon_Persent_Text \"[00B700]MAX[-]\"", tabs);
            Assert.Contains("m_Collection_Tab_Name \"Human Heroes\"", Session.Screen("m_Collection_Tab_Name"));
            // The account's collection units after the visit are ids 200 and 201, in that order.
            Assert.Equal(new[] { 200, 201 }, server.Accounts.Single().collectionUnit_list.Select(c => c.iStaticUnitId));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Opens on the Human group, then switches to Elf by tapping the type controller whose
    /// m_CollectionID is 2.
    /// </summary>
    [Fact]
    public void EachGroupShowsItsHeroesTheShareHadAndItsReward()
    {
        GameServer.Server server = Boot(OpenCollection);
        try
        {
            // The count reads had over total: one of Human's two heroes.
            Assert.Contains("COLLECT[-]  [ffff00]1[-] / 2", Session.Screen("m_Collection_List_Count_Text"));
            string slots = Session.Screen("m_Collection_List(Clone)");
            Assert.Contains("slot02", slots);                                   // the Knight, the Paladin
            // Only as many slots as the group has heroes are built, so a two-hero group has no
            // slot03 and the one-hero Elf group has no slot02.
            Assert.DoesNotContain("slot03", slots);
            Assert.Contains("text(gem) \"+10\"", Session.Screen("m_Reward_Slot_01"));

            Session.Play("tap Collection_Type_Controller m_CollectionID=2", "wait 1");
            Assert.Contains("m_Collection_Tab_Name \"Elf Heroes\"", Session.Screen("m_Collection_Tab_Name"));
            Assert.Contains("COLLECT[-]  [ffff00]1[-] / 1", Session.Screen("m_Collection_List_Count_Text"));
            slots = Session.Screen("m_Collection_List(Clone)");
            Assert.Contains("slot01", slots);                                   // the Sorceress
            Assert.DoesNotContain("slot02", slots);
            Assert.Contains("text(coin) \"+500\"", Session.Screen("m_Reward_Slot_01"));
            Assert.Contains("text(FP) \"+200\"", Session.Screen("m_Reward_Slot_02"));
            Assert.Contains("text(coupon) \"+1\"", Session.Screen("m_Reward_Slot_03"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Tapping the reward of the incomplete Human group sends nothing; the complete Elf group's
    /// reward is sent once and is then shown as taken.
    /// </summary>
    [Fact]
    public void ACompleteGroupsRewardIsTakenOnceAnIncompleteGroupsCannotBe()
    {
        GameServer.Server server = Boot(OpenCollection);
        try
        {
            Session.Play("tap m_Reward_Button", "wait 1");                       // the Human collection: not complete
            Assert.Equal(0, Session.Logged(log, "take_collection_reward").Length);

            Session.Play("tap Collection_Type_Controller m_CollectionID=2", "wait 1");
            // Session.Screen gives an empty string for an object that is not shown, so a non-empty
            // result means the reward's on state is up.
            Assert.NotEqual("", Session.Screen("m_Reward_On"));
            Session.Play("tap m_Reward_Button", "wait 2");
            Assert.Contains("take_collection_reward idx=", log.ToString());
            // Checks the new account's 5000 coins plus the reward's 500, with 0 plus 200
            // friendship points and 0 plus 1 coupon.
            Assert.Equal(5500, server.Accounts.Single().State.user.iUserCoin);
            Assert.Equal(200, server.Accounts.Single().State.user.iFriendshipPoint);
            Assert.Equal(1, server.Accounts.Single().State.user.iCoupon);
            Assert.Equal("", Session.Screen("m_Reward_On"));
            Assert.NotEqual("", Session.Screen("m_Reward_Complete"));

            Session.Play("tap m_Reward_Button", "wait 1");                       // done: not again
            // The second tap on a taken reward still leaves one take_collection_reward in the log.
            Assert.Equal(1, Session.Logged(log, "take_collection_reward").Length);
            Session.Play("tap Collection_Back_Button", "wait 5");
            // The town's coin label shows the new total after going back.
            Assert.Contains("m_N_Coin_Text \"5500\"", Session.Screen("m_N_Coin_Text"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// slot02 is the Paladin, who is not had, so the picture is tinted; slot01 is the Knight, who
    /// is had, so it is plain white.
    /// </summary>
    [Fact]
    public void AHerosInfoOpensFromItsSlotGreyIfNotHadAndClosesOnItsButton()
    {
        GameServer.Server server = Boot(OpenCollection);
        try
        {
            Session.Play("tap slot02", "wait 1");
            string info = Session.Screen("m_Collection_Hero_Info_Popup(Clone)");
            Assert.Contains("m_Hero_Name \"Paladin\"", info);
            Assert.Contains("The knight, evolved.", info);
            Assert.NotEqual(Color.white, Picture());                            // not had

            Session.Play("tap slot01", "wait 1");
            Assert.Contains("m_Hero_Name \"Knight\"", Session.Screen("m_Collection_Hero_Info_Popup(Clone)"));
            Assert.Equal(Color.white, Picture());

            Session.Play("tap Close_Button", "wait 1");
            // After Close_Button the popup clone no longer renders, so its screen text is empty.
            Assert.Equal("", Session.Screen("m_Collection_Hero_Info_Popup(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Back and Escape each leave for the town scene with a full_synchronize. The first count of 2
    /// is the boot's own plus the one from leaving, and Escape makes it 3.
    /// </summary>
    [Fact]
    public void BackOrEscapeLeavesTheCollectionForTheTownAfterAFullSynchronize()
    {
        GameServer.Server server = Boot(OpenCollection);
        try
        {
            Session.Play("tap Collection_Back_Button", "wait 5");
            Assert.Equal(2, Session.Logged(log, "full_synchronize").Length);
            Assert.Equal(5, Application.loadedLevel);
            // The town's level label is checked against the level the server holds for the
            // account.
            Assert.Contains("m_N_Level_Text \"" + server.Accounts.Single().State.user.iUserLevel + "\"", Session.Screen("m_N_Level_Text"));

            Session.Play(OpenCollection);
            Session.Play("key Escape", "wait 5");
            Assert.Equal(3, Session.Logged(log, "full_synchronize").Length);
            Assert.Equal(5, Application.loadedLevel);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Opening the gacha enters the VIEW_GAMBLE state. To fill the inventory, the test sets the
    /// account's slot count to its current item count before opening again.
    /// </summary>
    [Fact]
    public void TheGachaOpensWithItsNoticeAndAFullInventoryShowsItsPopupInstead()
    {
        GameServer.Server server = Boot(OpenGacha);
        try
        {
            string gacha = Session.Screen("m_GaCha_Frame");
            Assert.Contains("_Title \"Gacha\"", gacha);
            Assert.Contains("Heroes: Knight, Sorceress", gacha);
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_GAMBLE, GameStateManager.instance.GetGameState());

            Session.Play("tap GaCha_Back_Button", "wait 2");
            GameServer.ItemInventoryDto items = server.Accounts.Single().State.itemInventory;
            items.iItemSlotNumber = items.item_list.Count;
            Session.Play(OpenGacha);
            // With no free slot, the server answers come_in_gacha with 12301. The client then
            // shows the slot-max popup and does not build the gacha frame.
            Assert.Matches("come_in_gacha idx=\\d+ -> 12301", log.ToString());
            Assert.Contains("_Title_Contents \"" + Session.Text(String_Define.T_String.TB_ITEM_SLOT_MAX_TEXT) + "\"", Session.Screen("m_Popup_Normal_Frame(Clone)"));
            Assert.Equal("", Session.Screen("m_GaCha_Frame"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Starts after the Elf reward so the coupon and friendship boxes have something to pay with.
    /// The hero tab's single draw costs one coupon and its ten draw costs 270.
    /// </summary>
    [Fact]
    public void EachGachaTabOpensItsBoxesAtTheirPrices()
    {
        GameServer.Server server = Boot(TakeElfReward);
        try
        {
            Session.Play(OpenGacha);
            Session.Play("tap GaCha_TapBar_Controller GaCha_Type=GACHA_HERO_SUMMONS", "wait 1");
            string boxes = Session.Screen("m_GaCha_Popup_Frame(Clone)");
            Assert.Contains("_Title \"" + Session.Text(String_Define.T_String.TB_RARE_GACHA) + "\"\n      mFont\n    _Price \"1\"", boxes);    // a coupon
            Assert.Contains("_Title \"" + Session.Text(String_Define.T_String.TB_RARE_TEN_GACHA) + "\"\n      mFont\n    _Price \"270\"", boxes);
            // While a tab's popup is open, the main gacha frame is hidden.
            Assert.Equal("", Session.Screen("m_GaCha_Frame"));

            Session.Play("tap GaCha_Popup_Back_Button", "wait 1", "tap GaCha_TapBar_Controller GaCha_Type=GACHA_ITEM_SUMMONS", "wait 1");
            GaCha_Box_Click one = Engine.FindActive("Box_01").GetComponent<GaCha_Box_Click>();
            // The item tab's first box is checked by reading its private drop type through
            // reflection, since the screen text does not show it.
            Assert.Equal(GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_COUPON, typeof(GaCha_Box_Click).GetField("m_GaCha_Drop_Type",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(one));

            Session.Play("tap GaCha_Popup_Back_Button", "wait 1", "tap GaCha_TapBar_Controller GaCha_Type=GACHA_FP_SUMMONS", "wait 1");
            boxes = Session.Screen("m_GaCha_Popup_Frame(Clone)");
            Assert.Contains("_Title \"" + Session.Text(String_Define.T_String.TB_FB_GACHA) + "\"\n      mFont\n    _Price \"200\"", boxes);
            // The friendship tab builds only one box.
            Assert.DoesNotContain("Box_02", boxes);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Each draw is checked against what it took and what it gave. The hero draw takes the coupon
    /// and gives one of the two heroes named in the notice. The item draw adds one item and takes
    /// m_iGemGachaCost gems. The friendship draw takes m_iFriendshipGachaCost from the 200 points
    /// and gives one of three units.
    /// </summary>
    [Fact]
    public void ADrawOfEachKindIsPaidAndGivesADropOfItsGachasRowToTheInventory()
    {
        GameServer.Server server = Boot(TakeElfReward);
        try
        {
            Session.Play(OpenGacha);
            GameServer.AccountState state = server.Accounts.Single().State;
            int items = state.itemInventory.item_list.Count, gems = state.user.iUserGem;
            Session.Play("tap GaCha_TapBar_Controller GaCha_Type=GACHA_HERO_SUMMONS", "wait 1", "tap Box_01", "wait 6");    // a coupon
            // The drawn hero is the last unit in the server's inventory, and its name comes from
            // the client's unit table.
            string hero = TableManager.instance.GetUnitTableMap()[state.unitInventory.unit_list.Last().iStaticUnitId].szName;
            Assert.Contains(hero, new[] { "Knight", "Sorceress" });
            Assert.Contains("Label(unit) \"" + hero + "\"", Session.Screen("m_Popup_GaCha_Frame(Clone)"));
            Assert.Equal(0, state.user.iCoupon);

            Session.Play("tap GaCha_Popup_Back_Button", "wait 1", "tap GaCha_TapBar_Controller GaCha_Type=GACHA_ITEM_SUMMONS", "wait 1", "tap Box_01", "wait 6");
            // The drawn item is the last one in the server's item list; its name comes from the
            // client's drop item cache.
            int drawn = state.itemInventory.item_list.Last().iStaticItemId;
            string item = ItemManager.instance.FindDropItemCacheInfo(drawn).szName;
            Assert.Equal(items + 1, state.itemInventory.item_list.Count);
            Assert.Matches("Label\\(item\\) \"[^\"]*" + item + "\"", Session.Screen("m_Popup_GaCha_Frame(Clone)"));     // in its rank's colour
            Assert.Equal(gems - SettingManager.instance.m_iGemGachaCost, state.user.iUserGem);

            Session.Play("tap GaCha_Popup_Back_Button", "wait 1", "tap GaCha_TapBar_Controller GaCha_Type=GACHA_FP_SUMMONS", "wait 1", "tap Box_01", "wait 6");
            Assert.Equal(200 - SettingManager.instance.m_iFriendshipGachaCost, state.user.iFriendshipPoint);
            Assert.Matches("Label\\(unit\\) \"(Swordsman|Archer|Wolf)\"", Session.Screen("m_Popup_GaCha_Frame(Clone)"));

            // back in town (info_pack) the item is in the item inventory, one card more of its kind
            Session.Play("tap GaCha_Popup_Back_Button", "wait 1", "tap GaCha_Back_Button", "wait 2",
                         "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_ITEM", "wait 1");
            // In town, the item list must show one card for each inventory entry of the drawn id,
            // counted by name.
            Assert.Equal(state.itemInventory.item_list.Count(i => i.iStaticItemId == drawn),
                System.Text.RegularExpressions.Regex.Matches(Session.Screen("Item_Scroll_Panel"), "m_Item_Name \"[^\"]*" + item + "\"").Count);
            Assert.Contains("m_N_Gem_Text \"" + state.user.iUserGem + "\"", Session.Screen("m_N_Gem_Text"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Boots without the Elf reward, so the account has fewer than 270 gems for the ten-item box
    /// and no friendship points for the friendship box. Each tap shows its shortage popup instead.
    /// </summary>
    [Fact]
    public void TooFewGemsOrFriendPointsShowTheirPopupAndNothingIsSent()
    {
        GameServer.Server server = Boot(OpenGacha);
        try
        {
            Session.Play("tap GaCha_TapBar_Controller GaCha_Type=GACHA_ITEM_SUMMONS", "wait 1", "tap Box_02", "wait 1");    // ten: 270 gems
            Assert.Contains("_Title_Contents \"" + Session.Text(String_Define.T_String.TB_POPUP_GEM_SHORTAGE_CONTENTS) + "\"", Session.Screen("m_Popup_Normal_Frame(Clone)"));
            Session.Play("tap PopupCancel", "wait 1", "tap GaCha_Popup_Back_Button", "wait 1");
            Session.Play("tap GaCha_TapBar_Controller GaCha_Type=GACHA_FP_SUMMONS", "wait 1", "tap Box_01", "wait 1");
            Assert.Contains("_Title_Contents \"" + Session.Text(String_Define.T_String.TB_FRIEND_POINT_SHORTAGE) + "\"", Session.Screen("m_Popup_Normal_Frame(Clone)"));
            // Neither shortage sends a draw: no gacha request is in the log.
            Assert.Equal(0, Session.Logged(log, "gacha").Length);
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    /// <summary>
    /// Closing a tab's popup brings back the main frame. Leaving the gacha then sends one info_pack
    /// and returns the state to NORMAL.
    /// </summary>
    [Fact]
    public void ClosingThePopupShowsTheTabsAgainAndLeavingTakesTheTownsInventories()
    {
        GameServer.Server server = Boot(OpenGacha);
        try
        {
            Session.Play("tap GaCha_TapBar_Controller GaCha_Type=GACHA_HERO_SUMMONS", "wait 1", "tap GaCha_Popup_Back_Button", "wait 1");
            Assert.Equal("", Session.Screen("m_GaCha_Popup_Frame(Clone)"));
            Assert.Contains("_Title \"Gacha\"", Session.Screen("m_GaCha_Frame"));

            Session.Play("tap GaCha_Back_Button", "wait 2");
            Assert.Equal(1, Session.Logged(log, "info_pack").Length);
            Assert.Equal("", Session.Screen("m_GaCha_Frame"));
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }

    // The Dark Mountain's story (stage 301, a new node) calls the gacha between its lines: a free draw, then the story goes on.
    [Fact]
    public void AStoryScriptsGachaCommandOpensTheGachaAndTheStoryGoesOnAfterTheDraw()
    {
        // Test mode at stage 301 plays the story. Tapping its dialog reaches the gacha command,
        // which opens the hero popup with a free box priced 0.
        GameServer.Server server = Boot(301, "tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_Story_Dialog_Frame", "wait 1");
        try
        {
            Assert.Contains("_Price \"0\"", Session.Screen("m_GaCha_Popup_Frame(Clone)"));
            // Counts units by their iUnitNumber stacks, so the test sees the gain even if the draw
            // adds to a stack the account already has.
            int units = server.Accounts.Single().State.unitInventory.unit_list.Sum(u => u.iUnitNumber);

            Session.Play("tap Box_01", "wait 6");
            Assert.Matches("Label\\(unit\\) \"(Swordsman|Archer|Wolf)\"", Session.Screen("m_Popup_GaCha_Frame(Clone)"));
            Assert.Equal(units + 1, server.Accounts.Single().State.unitInventory.unit_list.Sum(u => u.iUnitNumber));
            // The story is still playing while the draw's result is shown.
            Assert.True(StoryManager.instance.GetStoryPlay());

            Session.Play("wait 5");                                             // the reward's time, then the popup closes
            Assert.Equal("", Session.Screen("m_GaCha_Popup_Frame(Clone)"));
            // Once the popup closes by itself, the story's next line is on the dialog frame.
            Assert.Contains("Story \"Welcome to the army!\"", Session.Screen("m_Story_Dialog_Frame"));
            Assert.Empty(Engine.Exceptions);
        }
        finally { server.Stop(); }
    }
}
