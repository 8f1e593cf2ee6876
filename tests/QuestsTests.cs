using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The quest jobs (jobs.md H1-H8) through the Player's start against the server stand-in: the HUD's quest icons and
// their popups, starting and finishing quests, the sub-quest board; each asserts on the screen and on the server's
// account and log. The new account offers main quest 2 (build a farm), level quest 1001 and a board of sub quests
// 5001-5003.
[Collection("Engine")]
public class QuestsTests : IDisposable
{
    readonly StringWriter m_log = new StringWriter();
    readonly GameServer.Server m_server;

    /// <summary>
    /// xUnit builds a new instance for each fact, so every test gets its own server and a freshly
    /// booted game, and Dispose stops that server afterwards.
    /// </summary>
    public QuestsTests()
    {
        m_server = Session.Start(m_log);
        Session.Play(Session.Boot);
    }

    public void Dispose() { m_server.Stop(); }

    /// <summary>
    /// Single throws unless the server holds exactly one account, the one the boot created.
    /// </summary>
    GameServer.AccountState Account { get { return m_server.Accounts.Single().State; } }

    /// <summary>
    /// Null when the account has no quest with that id; H8 relies on this after the cancel.
    /// </summary>
    GameServer.QuestDto Quest(int id) { return Account.quest_list.SingleOrDefault(q => q.iStaticQuestId == id); }

    static readonly string[] Board = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_QUEST", "wait 2" };

    // The board's first card bought: its popup's OK, then the "bought" popup's OK.
    static readonly string[] BuyFirst = { "tap [Card]35_Quest(Clone)#1", "wait 1", "tap PopupOK", "wait 2", "tap PopupOK", "wait 1" };

    /// <summary>
    /// This taps the HUD slot that a bought sub quest fills, so it only works after BuyFirst and
    /// leaving the board.
    /// </summary>
    static readonly string[] StartFirstSubQuest = { "tap m_Quest_Sub_01", "wait 1", "tap PopupOK", "wait 2" };

    // H1: the HUD's icons are the account's quests; a started sub quest (train 5 swordsmen) whose goal the barracks'
    // soldiers meet opens its finish popup by itself when the collection's reply comes
    [Fact]
    public void TheHudShowsTheQuestsAndAMetGoalOpensItsFinishPopup()
    {
        Assert.Contains("quest_build(Clone)", Session.Screen("m_Quest_Main"));
        Assert.Contains("quest_coin(Clone)", Session.Screen("m_Quest_Level"));
        Assert.DoesNotContain("m_Quest_Sub_01", Session.Screen(null));

        Session.Play(Board);
        Session.Play(BuyFirst);
        Session.Play("tap Menu_Bar_Back_Button", "wait 1");
        Assert.Contains("quest_unit(Clone)", Session.Screen("m_Quest_Sub_01"));
        Session.Play(StartFirstSubQuest);
        Session.Play("tap Barracks_01(Clone)", "wait 1");
        // Only the maker with static number 100 is tapped; that is the soldier the sub quest
        // counts.
        foreach (MakeSoldier_Controller make in UnityEngine.Object.FindObjectsOfType(typeof(MakeSoldier_Controller)))
            if (make.Get_MakeSoldier_Static_Number() == 100) Engine.Tap(make.gameObject);
        // 151 s of game time pass before the barracks is tapped again for its collection, whose
        // reply opens the finish popup.
        Session.Play("wait 151", "tap Barracks_01(Clone)", "wait 3");

        // Five of five counted, and step 2 is the finished state the popup shows.
        Assert.Equal(new[] { 5, 2 }, new[] { Quest(5001).iCount, Quest(5001).iQuestStep });
        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH, Popup_UI_Controller.instance.GetModeStyle());
        string popup = Session.Screen("m_Popup_Frame");
        Assert.Contains("_Title \"Soldier Training\"", popup);
        Assert.Contains("_Count \"5 / 5\"", popup);
        Assert.Contains("quest_Complete(Clone)", Session.Screen("m_Quest_Sub_01"));
        Assert.Empty(Engine.Exceptions);
    }

    // H2: the main quest's icon, while the quest is offered, opens its story frame
    [Fact]
    public void TheMainQuestsIconOpensItsStoryFrame()
    {
        Session.Play("tap m_Quest_Main", "wait 1");
        string frame = Session.Screen("m_Story_Frame");
        Assert.Contains("Name \"A Growing Town\"", frame);
        Assert.Contains("Story \"Your people need food. Build a farm.\"", frame);
        Assert.Equal(GameStateManager.GAME_STATE.QUEST_POPUP, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }

    // H3: the level quest's start popup; its OK starts it (start_quest) and its icon loses the "new" mark
    [Fact]
    public void TheLevelQuestsStartPopupStartsIt()
    {
        Session.Play("tap m_Quest_Level", "wait 1");
        Assert.Contains("_Title \"Apprentice Lord\"", Session.Screen("m_Popup_Frame"));
        Session.Play("tap PopupOK", "wait 2");

        // idx=6 assumes the boot sent five commands before this one; a change in the boot's
        // packets moves this number.
        Assert.Contains("start_quest idx=6 -> 0", m_log.ToString());
        Assert.Equal(1, Quest(1001).iQuestStep);
        Assert.DoesNotContain("quest_new(Clone)", Session.Screen("m_Quest_Level"));
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }

    // H4 (and the quest's scene, L8): main quest 2 started from its story frame, a farm built, its finish popup from the
    // icon; its finish pays coins, exp and an item (complete_quest), offers the next quest and plays the quest's scene, and
    // (the review plug-in's review quest) asks for the review
    [Fact]
    public void FinishingTheMainQuestPaysItsRewardOffersTheNextAndPlaysItsScene()
    {
        Session.Play("tap m_Quest_Main", "wait 1", "tap StoryTouch", "wait 1", "tap PopupOK", "wait 2",
                     "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1",
                     "tap Build_TabBar_Controller TabNumber=HOUSE_FARM_BUILDING", "wait 1", "tap Build_Controller m_iStatic_Building_Number=4", "wait 1",
                     "tap PopupOK_Move", "wait 1", "drag Corsor_Col(Clone) 3 5", "wait 1", "tap Edit_Ok_Button", "wait 2", "tap Edit_Cancel_Button", "wait 2");
        Assert.Contains("quest_Complete(Clone)", Session.Screen("m_Quest_Main"));
        Session.Play("tap m_Quest_Main", "wait 1");
        Assert.Contains("_Count \"1 / 1\"", Session.Screen("m_Popup_Frame"));
        Session.Play("tap m_Quest_Finish_Button(Clone)", "wait 2");

        Assert.Contains("complete_quest idx=", m_log.ToString());
        // 5000 starting coins, minus 50 for the farm, plus the reward of 200, gives 5150; exp goes
        // from 0 to 20.
        Assert.Equal(new[] { 5000 - 50 + 200, 20 }, new[] { Account.user.iUserCoin, Account.user.iUserExp });
        Assert.Equal(5000 - 50 + 200, Game_Ui_Controller.instance.GetCoin());
        Assert.Equal(2, ItemManager.instance.m_AllItemInfoList.Count(i => i.iStaticItemId == 4000004));
        // Category 0 is the main quest: quest 3 is now offered, at step 0, in place of quest 2.
        Assert.Equal(new[] { 3, 0 }, new[] { Account.quest_list.Single(q => q.iQuestCategory == 0).iStaticQuestId, Account.quest_list.Single(q => q.iQuestCategory == 0).iQuestStep });
        Assert.Contains("quest_battle(Clone)", Session.Screen("m_Quest_Main"));
        Assert.Contains("Story \"The road leads into the Green Forest.\"", Session.Screen("m_Story_Dialog_Frame"));
        Assert.Contains("_Title_Contents \"Review\"", Session.Screen("m_AlertFrame"));     // the review plug-in's review quest
        Assert.Empty(Engine.Exceptions);
    }

    // H5: the board from the menu lists the account's sub-quest products with their names and prices
    [Fact]
    public void TheBoardListsTheSubQuestProducts()
    {
        Session.Play(Board);
        string board = Session.Screen("Out_Scroll_Grid");
        foreach (string name in new[] { "Soldier Training", "Wheat Harvest", "Shopkeeper" }) Assert.Contains("Label(Name) \"" + name + "\"", board);
        Assert.Contains("Label(Money) \"200\"", board);
        Assert.Equal(GameStateManager.GAME_STATE.QUEST_BUY, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }

    // H6: a bought sub quest costs its price and is offered on the HUD; the board's last product bought, the board is
    // filled again (search_sub_quest_product); a fourth sub quest is refused
    [Fact]
    public void BuyingSubQuestsCostsCoinsAndAFourthIsRefused()
    {
        Session.Play(Board);
        Session.Play(BuyFirst);
        // 5000 starting coins minus the first card's price of 100.
        Assert.Equal(5000 - 100, Account.user.iUserCoin);
        Assert.Equal(5000 - 100, Game_Ui_Controller.instance.GetCoin());
        Assert.Equal(0, Quest(5001).iQuestStep);

        // The third purchase takes the board's last product, so the game asks for a new board and
        // "Town Builder" appears.
        Session.Play(BuyFirst);
        Session.Play(BuyFirst);
        Assert.Contains("search_sub_quest_product idx=", m_log.ToString());
        Assert.Contains("Label(Name) \"Town Builder\"", Session.Screen("Out_Scroll_Grid"));
        // The fourth tap only gets the refusal popup. The server still saw three buy_sub_quest, so
        // the refusal happens before anything is sent.
        Session.Play("tap [Card]35_Quest(Clone)#1", "wait 1");
        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY, Popup_UI_Controller.instance.GetModeStyle());
        Assert.Equal(3, Session.Logged(m_log, "buy_sub_quest").Length);
        Assert.Equal(3, Account.quest_list.Count(q => q.iQuestCategory == 1));
        Assert.Empty(Engine.Exceptions);
    }

    // H7: a refresh costs its gems and the board offers the next sub quests
    [Fact]
    public void RefreshingTheBoardCostsGemsAndOffersTheNextSubQuests()
    {
        Session.Play(Board);
        Session.Play("tap Sub_Quest_Refresh_Controller", "wait 1", "tap Popup_OK_Button", "wait 2");

        // 100 starting gems minus the refresh's 5.
        Assert.Equal(100 - 5, Account.user.iUserGem);
        Assert.Equal(100 - 5, Game_Ui_Controller.instance.GetGem());
        // Assert.Equal compares the sequences in order, so the board's order matters as well as
        // its ids.
        Assert.Equal(new[] { 5004, 5005, 5001 }, Account.questProduct_list.Select(p => p.iStaticQuestId));
        string board = Session.Screen("Out_Scroll_Grid");
        foreach (string name in new[] { "Town Builder", "Corn Harvest", "Soldier Training" }) Assert.Contains("Label(Name) \"" + name + "\"", board);
        Assert.DoesNotContain("Shopkeeper", board);
        Assert.Empty(Engine.Exceptions);
    }

    // H8: a started sub quest's popup has a delete button, which cancels the quest (cancel_sub_quest)
    [Fact]
    public void AStartedSubQuestIsCancelledFromItsPopup()
    {
        Session.Play(Board);
        Session.Play(BuyFirst);
        Session.Play("tap Menu_Bar_Back_Button", "wait 1");
        Session.Play(StartFirstSubQuest);
        Session.Play("tap m_Quest_Sub_01", "wait 1");
        Assert.Contains("_Count \"0 / 5\"", Session.Screen("m_Popup_Frame"));
        Session.Play("tap m_Quest_Delete_Button(Clone)", "wait 2");

        Assert.Contains("cancel_sub_quest idx=", m_log.ToString());
        Assert.Null(Quest(5001));
        Assert.DoesNotContain("quest_unit(Clone)", Session.Screen(null));
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
        Assert.Empty(Engine.Exceptions);
    }
}
