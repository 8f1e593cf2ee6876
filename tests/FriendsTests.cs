using System.IO;
using System.Linq;
using C2SHub2Plugin;
using UnityEngine;
using UnityHost;
using Xunit;

// The friends and mail jobs (jobs.md J and K) through the Player's start against the server stand-in in this
// process, whose other accounts (other_accounts.json) are the new account's friends Aria and Bram, Cora and
// Dain who asked to be its friends, and Elle; each friend sent it a present.
[Collection("Engine")]
public class FriendsTests
{
    /// <summary>
    /// Only the ids that the tests compare are named. The fourth other account has no constant and
    /// is written as the literal 20004.
    /// </summary>
    const long Aria = 20001, Bram = 20002, Cora = 20003, Elle = 20005;

    /// <summary>
    /// The wait after each tap gives the screen's request and reply time to finish before the test
    /// reads the screen.
    /// </summary>
    static readonly string[] OpenFriends = { "tap Friend_Controller", "wait 3" };
    static readonly string[] OpenMail = { "tap Friend_Post_Button", "wait 3" };

    StringWriter log = new StringWriter();
    /// <summary>
    /// Set by Boot, or directly by the hub tests; Done stops it.
    /// </summary>
    GameServer.Server server;

    /// <summary>
    /// Single() throws unless the server holds exactly one account, so every use also checks that
    /// the run created only the player's account.
    /// </summary>
    GameServer.Account Me { get { return server.Accounts.Single(); } }

    /// <summary>
    /// Start must come first because it returns the server and begins the run. The boot script then
    /// has to reach the town before the test's own lines can tap anything there.
    /// </summary>
    void Boot(params string[] lines)
    {
        server = Session.Start(log);
        Session.Play(Session.Boot);
        Session.Play(lines);
    }

    /// <summary>
    /// Runs in each test's finally. It first checks that the engine recorded no exception during
    /// the test, then stops the server.
    /// </summary>
    void Done()
    {
        Assert.Empty(Engine.Exceptions);
        server.Stop();
    }

    /// <summary>
    /// Popup titles appear in this dump as _Title_Contents lines, which the tests match against.
    /// </summary>
    static string Popups() { return Session.Screen("m_Popup_Frame"); }

    /// <summary>
    /// The player's own card is listed with the friends. "2/50" counts the two friends, Aria and
    /// Bram, and opening the screen sends come_in_invite.
    /// </summary>
    [Fact]
    public void FriendsScreenListsTheAccountAndItsFriends()
    {
        Boot(OpenFriends);
        try
        {
            string list = Session.Screen("Game_Friend_Scroll_Grid");
            Assert.Contains("m_Friend_Name \"Player\"", list);
            Assert.Contains("m_Friend_Name \"Aria\"", list);
            Assert.Contains("m_Friend_Level \"@9\"", list);
            Assert.Contains("_text(Alliance) \"2/50\"", Session.Screen("m_Friend_Frame_New(Clone)"));
            Assert.Contains("come_in_invite idx=", log.ToString());
        }
        finally { Done(); }
    }

    /// <summary>
    /// The recommended list is checked through FriendManager rather than the screen, so its order
    /// is pinned. The existing friends are not in it, and the last tab switch lists the friends
    /// again.
    /// </summary>
    [Fact]
    public void FriendTabsShowTheInviteRewardsTheRecommendedAndTheFriendsAgain()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_2_INVITE_FRIEND", "wait 2");
            string rewards = Session.Screen("Friend_Invite_Count_Scroll_Grid");
            Assert.Contains("m_Reward_Text \"Friend invite total count: 1\"", rewards);
            Assert.Contains("m_Reward_Gem_Text \"30\"", rewards);
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_3_FIND_FRIEND", "wait 2");
            Assert.Equal(new[] { Cora, 20004, Elle }, FriendManager.instance.GetRecomFriendList().Select(u => u.iUserId));
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_1_MY_FRIEND", "wait 2");
            Assert.Contains("m_Friend_Name \"Bram\"", Session.Screen("Game_Friend_Scroll_Grid"));
        }
        finally { Done(); }
    }

    /// <summary>
    /// Starts with a C2SHub device instead of Boot, so the player signs in as a hub guest. On the
    /// invite tab that leaves the game in HUB_POPUP_FRIEND_MODE behind the hub-login popup.
    /// </summary>
    [Fact]
    public void InviteTabAsAHubGuestShowsTheHubLoginPopup()
    {
        server = Session.Start(log, new C2SHub());
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenFriends);
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_2_INVITE_FRIEND", "wait 2");
            Assert.Contains("m_Popup_Hub_Login_Frame(Clone)", Popups());
            Assert.Equal(GameStateManager.GAME_STATE.HUB_POPUP_FRIEND_MODE, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    /// <summary>
    /// The search result's card sends the request. Elle's mail_list on the server must then hold
    /// exactly that one friend-request mail from the player. An unknown name and an existing friend
    /// each give their own popup title.
    /// </summary>
    [Fact]
    public void FindAUserAndAskThemToBeAFriendAnUnknownOrAFriendGetTheirPopups()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap Friend_Add_FInd_Button m_User_Name=Elle", "wait 2");
            Assert.Contains("Search_id \"Elle\"", Session.Screen("m_Friend_Frame_New(Clone)"));
            Session.Play("tap Search_Friend_Card", "wait 2");
            Assert.Contains("_Title_Contents \"Friend invite send: Elle\"", Popups());
            GameServer.MailDto request = server.FindUser(Elle).mail_list.Single();
            Assert.Equal(GameServer.Server.MAIL_FRIEND_REQUEST, request.iMailType);
            Assert.Equal(Me.iUserId, request.iFromUserId);

            Session.Play("tap Friend_Add_FInd_Button m_User_Name=Nobody", "wait 2");
            Assert.Contains("_Title_Contents \"Friend not find\"", Popups());
            Session.Play("tap Friend_Add_FInd_Button m_User_Name=Aria", "wait 2");
            Assert.Contains("_Title_Contents \"Friend have friend\"", Popups());
        }
        finally { Done(); }
    }

    /// <summary>
    /// The tapped card is not fixed by the test, so the asked account is found on the server
    /// through the mail the player sent it. The recommended list then drops from three to two and
    /// no longer holds that account.
    /// </summary>
    [Fact]
    public void AddARecommendedUser()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_3_FIND_FRIEND", "wait 2");
            foreach (string name in new[] { "Cora", "Dain", "Elle" }) Assert.Contains("_id \"" + name + "\"", Session.Screen("[Card]62_Friend_invite_card(Clone)"));
            Session.Play("tap [Card]62_Friend_invite_card(Clone)", "wait 2");
            Assert.Contains("request_friend idx=", log.ToString());
            long asked = server.OtherAccounts.Single(a => a.mail_list.Any(m => m.iFromUserId == Me.iUserId)).iUserId;
            Assert.Equal(2, FriendManager.instance.GetRecomFriendList().Count);
            Assert.DoesNotContain(asked, FriendManager.instance.GetRecomFriendList().Select(u => u.iUserId));
        }
        finally { Done(); }
    }

    // The hub friends come from the sign-in stand-in; the guest binds to a hub account in the town (HubWeb_Click,
    // the hub-login popup's OK, then the success popup's), so the invite tab lists them.
    [Fact]
    public void InviteHubFriendsAndGetTheInviteReward()
    {
        // Rewards are checked on both sides: the client's invite reward list holds one entry of 10
        // gems, and the player's newest mail on the server is the invite present.
        server = Session.Start(log, new C2SHub());
        try
        {
            Session.Play(Session.Boot);
            Session.Play("tap HubWeb_Click", "wait 1", "tap PopupOK", "wait 3", "tap PopupOK", "wait 5");
            Session.Play(OpenFriends);
            Session.Play("tap Friend_Tab m_Friend_Tab=TAB_2_INVITE_FRIEND", "wait 2", "tap m_Friend_Slot1", "tap m_Friend_Slot2",
                "tap Friend_Add_List_Button", "wait 3");
            // The server keeps the invited hub uids in the order the two slots were tapped.
            Assert.Equal(new[] { "7100001", "7100002" }, Me.invitedFriend_list.Select(f => f.szInviteFriendUid));
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INVITE_SUCCESS, Popup_UI_Controller.instance.GetModeStyle());
            Session.Play("tap PopupOK", "wait 1");
            Assert.Contains("_Title_Contents \"Friend invite reward\"", Popups());
            Assert.Equal(10, FriendManager.instance.GetInviteSuccessRewardList().Single().iGem);
            Assert.Equal(GameServer.Server.MAIL_PRESENT_FRIEND_INVITE, Me.mail_list.Last().iMailType);
        }
        finally { Done(); }
    }

    /// <summary>
    /// The tap reaches Bram's card, as the asserts show. The win/lose text is built from the game's
    /// own string template with 3 wins and 6 losses, so the test follows whatever that string table
    /// entry says.
    /// </summary>
    [Fact]
    public void FriendsProfileShowsTheirRecordAndHero()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap m_Friend_Info", "wait 2");
            string profile = Session.Screen("Popup_Friend(Clone)");
            Assert.Contains("ObjHubID \"Bram\"", profile);
            Assert.Contains("ObjLevel \"9\"", profile);
            Assert.Contains("ObjTotalWinLose \"" + string.Format(Session.Text(String_Define.T_String.TB_BATTLE_USER_CARD_INFO_WIN_LOSE), 3, 6) + "\"", profile);
            Assert.Contains("m_Hero_Name \"Sorceress\"", profile);
            Assert.Contains("battle_record idx=", log.ToString());
        }
        finally { Done(); }
    }

    /// <summary>
    /// Deleting goes through the profile's button and the confirm popup's OK. Afterwards the
    /// friendship is gone from both accounts on the server, and the counter falls from "2/50" to
    /// "1/50".
    /// </summary>
    [Fact]
    public void DeleteAFriendFromTheirProfile()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap m_Friend_Info", "wait 2", "tap ObjDeletFriend", "wait 1", "tap PopupOK", "wait 2");
            Assert.DoesNotContain(Bram, Me.friends);
            Assert.DoesNotContain(Me.iUserId, server.FindUser(Bram).friends);
            Assert.DoesNotContain("\"Bram\"", Session.Screen("Game_Friend_Scroll_Grid"));
            Assert.Contains("_text(Alliance) \"1/50\"", Session.Screen("m_Friend_Frame_New(Clone)"));
        }
        finally { Done(); }
    }

    /// <summary>
    /// Bram's only mail is the present, worth 10 friendship points. The regex accepts 23h 59m or
    /// 24h 0m because the seconds already elapsed may or may not push the shown minute below 24h
    /// 0m.
    /// </summary>
    [Fact]
    public void SendAPresentToAFriendWhoseCardThenShowsTheCooldown()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap m_Friend_Present", "wait 2");
            Assert.Contains("_Title_Contents \"Friend present send success\"", Popups());
            GameServer.MailDto present = server.FindUser(Bram).mail_list.Single();
            Assert.Equal(Me.iUserId, present.iFromUserId);
            Assert.Equal(10, present.reward.iFriendshipPoint);
            Assert.Contains("send_push idx=", log.ToString());
            Assert.Matches(@"m_Friend_Present_Time_Text ""(23h 59|24h 0)m""", Session.Screen("Game_Friend_Scroll_Grid"));
        }
        finally { Done(); }
    }

    /// <summary>
    /// The clock popup opens from the cooldown frame that the present left on the card, and shows
    /// the same time as the card.
    /// </summary>
    [Fact]
    public void ThePresentClockShowsTheTimeLeft()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap m_Friend_Present", "wait 2", "tap m_Friend_Present_Time_Frame", "wait 1");
            Assert.Matches(@"_Label\(Time\)2 ""(23h 59|24h 0)m""", Session.Screen("Friend_Time(Clone)"));
        }
        finally { Done(); }
    }

    // J11 from the friend's card through the battle: the team setting lists friends and adventurers (the sort turns
    // them), the battle against the friend's team is won for friendship points, and leaving the result (the
    // adventurer ally's popup declined) goes back to the town.
    [Fact]
    public void BattleAFriendFromTheTeamSettingThroughTheBattleAndItsResultBackToTheTown()
    {
        Boot(OpenFriends);
        try
        {
            // Two battle buttons match the two friends, Aria and Bram.
            Assert.Equal(2, Session.Screen("Game_Friend_Scroll_Grid").Split('\n').Count(l => l.Trim() == "m_Friend_Battle"));   // not on the player's own card
            Session.Play("tap m_Friend_Battle", "wait 2");
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING, GameStateManager.instance.GetGameState());
            Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND, BattleManager.instance.BattleTypeValue);
            Assert.Equal(Bram, FriendManager.instance.GetEnemyUserInfo().iEnemyUserId);
            string[] allies = { "Aria", "Bram", "Cora", "Dain", "Elle" };
            Assert.Equal(allies, Allies());
            Session.Play("tap m_Script_Setting_Friend", "wait 1");
            Assert.Contains("m_Hero_Equip", Session.Screen("Setting_Friend_Scroll_Grid"));

            Session.Play("tap AdvenSorting", "wait 1");
            Assert.Equal(new[] { "Cora", "Dain", "Elle", "Aria", "Bram" }, Allies());

            // The 60-second wait lets the battle run to its result frame. The win gives the player
            // 5 friendship points on the server.
            Session.Play("tap bt_battle", "wait 60");
            // The enemy wave is a single wave whose units, in order, have static ids 201 and 100.
            Assert.Equal(new[] { 201, 100 }, BattleManager.instance.GetBattleEnemyInfo().listEnemyWave.Single().enemyUnit_list.Select(e => e.unit.iStaticUnitId));   // Bram's own team
            Assert.Contains("m_Battle_Battle_Info_Text \"Friend battle win: Bram\"", Session.Screen("m_Battle_Result_Frame"));
            Assert.Equal(5, Me.State.user.iFriendshipPoint);
            Session.Play("tap Battle_Popup_OK_Button", "wait 2");
            Assert.Contains("m_Hero_User_Name \"Elle\"", Session.Screen("m_Adverture_Init_Frame"));
            Session.Play("tap Battle_Alliance_Cancel_Button", "wait 8");
            Assert.Equal(5, Application.loadedLevel);
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Equal(5, UserManager.instance.UserInfoValue.iFriendshipPoint);     // from full_synchronize
        }
        finally { Done(); }
    }

    /// <summary>
    /// Returns the names in screen order. Split('"')[1] is the text between the first pair of
    /// quotes, so m_Hero_User_Name "Cora" gives Cora.
    /// </summary>
    static string[] Allies()
    {
        return Session.Screen("Setting_Friend_Scroll_Grid").Split('\n').Where(l => l.Contains("m_Hero_User_Name"))
            .Select(l => l.Split('"')[1]).ToArray();
    }

    /// <summary>
    /// Leaving the screen clears the client's friend list. The regex also checks that info_pack was
    /// sent and logged with reply 0.
    /// </summary>
    [Fact]
    public void BackFromTheFriendsScreenToTheTown()
    {
        Boot(OpenFriends);
        try
        {
            Session.Play("tap Friend_Back_Button", "wait 2");
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Empty(FriendManager.instance.GetFriendList());
            Assert.Matches(@"info_pack idx=\d+ -> 0", log.ToString());
        }
        finally { Done(); }
    }

    /// <summary>
    /// Both tabs read the same Post_Scroll_Grid, and each shows only its own kind of mail. The
    /// presents tab has the two gifts and a count of 2, the message tab the two friend requests.
    /// </summary>
    [Fact]
    public void MailBoxListsThePresentsAndOnItsOtherTabTheFriendRequests()
    {
        Boot(OpenMail);
        try
        {
            string presents = Session.Screen("Post_Scroll_Grid");
            Assert.Contains("m_Log \"A gift from Aria.\"", presents);
            Assert.Contains("m_Log \"A gift from Bram.\"", presents);
            Assert.Contains("_text(Count_Post) \"2\"", Session.Screen("m_Post_Frame(Clone)"));
            Session.Play("tap Post_Tab_Controller m_Post_Tab=POST_MESSAGE", "wait 1");
            string messages = Session.Screen("Post_Scroll_Grid");
            Assert.Contains("m_Post_Log \"Cora wants to be your friend.\"", messages);
            Assert.Contains("m_Post_Log \"Dain wants to be your friend.\"", messages);
            Assert.DoesNotContain("A gift", messages);
        }
        finally { Done(); }
    }

    /// <summary>
    /// Taking the first present gives 10 points on the server, and the client learns them too. One
    /// present mail remains, so the present count goes from 2 to 1.
    /// </summary>
    [Fact]
    public void ReceiveOnePresent()
    {
        Boot(OpenMail);
        try
        {
            Session.Play("tap m_Accept_Button", "wait 3");
            Assert.Equal(10, Me.State.user.iFriendshipPoint);
            Assert.Equal(10, UserManager.instance.UserInfoValue.iFriendshipPoint);     // from simple_synchronize
            Assert.Single(Me.mail_list, m => m.iMailType == GameServer.Server.MAIL_PRESENT_FRIEND_POINT);
            Assert.Contains("_text(Count_Present) \"1\"", Session.Screen("m_Post_Frame(Clone)"));
        }
        finally { Done(); }
    }

    /// <summary>
    /// 20 is the two presents at 10 points each. Only friend-request mails stay on the server, and
    /// the client's present list is empty.
    /// </summary>
    [Fact]
    public void ReceiveAllPresents()
    {
        Boot(OpenMail);
        try
        {
            Session.Play("tap Post_All_Read_Button", "wait 3");
            Assert.Equal(20, UserManager.instance.UserInfoValue.iFriendshipPoint);
            Assert.All(Me.mail_list, m => Assert.Equal(GameServer.Server.MAIL_FRIEND_REQUEST, m.iMailType));
            Assert.Empty(MailManager.instance.GetPresentMailList());
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ALL_GET_PRESENT_POST, Popup_UI_Controller.instance.GetModeStyle());
        }
        finally { Done(); }
    }

    /// <summary>
    /// YES accepts the first request (Cora), and NO on the remaining one rejects 20004. Both
    /// accounts list each other, and the client's message list empties. Reopening the friends
    /// screen shows Cora as a friend.
    /// </summary>
    [Fact]
    public void AcceptOneFriendRequestAndRejectTheOther()
    {
        Boot(OpenMail);
        try
        {
            Session.Play("tap Post_Tab_Controller m_Post_Tab=POST_MESSAGE", "wait 1", "tap m_Post_Bt_YES", "wait 2");
            Assert.Contains("_Title_Contents \"Friend invite accept: Cora\"", Popups());
            Session.Play("tap m_Post_Bt_NO", "wait 2");
            Assert.Contains(Cora, Me.friends);
            Assert.Contains(Me.iUserId, server.FindUser(Cora).friends);
            Assert.DoesNotContain(20004L, Me.friends);
            Assert.Empty(MailManager.instance.GetPostMailList());

            Session.Play("tap Friend_Back_Button", "wait 2");
            Session.Play(OpenFriends);
            Assert.Contains("m_Friend_Name \"Cora\"", Session.Screen("Game_Friend_Scroll_Grid"));
        }
        finally { Done(); }
    }

    /// <summary>
    /// The delete removes the mail from the client's list and the screen only. The server still
    /// holds all four mails: two presents and two requests.
    /// </summary>
    [Fact]
    public void DeleteAMessageMailHereOnly()
    {
        Boot(OpenMail);
        try
        {
            Session.Play("tap Post_Tab_Controller m_Post_Tab=POST_MESSAGE", "wait 1", "tap m_Post_Bt_Delete", "wait 1");
            Assert.Single(MailManager.instance.GetPostMailList());
            Assert.Single(Session.Screen("Post_Scroll_Grid").Split('\n'), l => l.Contains("wants to be your friend"));
            Assert.Equal(4, Me.mail_list.Count);
        }
        finally { Done(); }
    }
}
