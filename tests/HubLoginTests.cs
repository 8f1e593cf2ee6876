using System.IO;
using System.Linq;
using C2SHub2Plugin;
using UnityEngine;
using UnityHost;
using Xunit;

// The title with SettingManager's hub switch on (the Player's --hub): the login goes through the hub
// sign-in stand-in (C2SHub2Plugin: device/registered, guest/create, or Auth and user/me), then through
// hub2_guest_login or hub2_login at the server stand-in in this process, into the same town.
[Collection("Engine")]
public class HubLoginTests
{
    // Close the title notice (that starts the hub sign-in), look at the start frame, start the game.
    private static readonly string[] Title = { "wait 5", "tap Notice_OK_Button", "wait 1" };
    /// <summary>
    /// Starts the game from the start frame and leaves time to reach the town.
    /// </summary>
    private static readonly string[] GameStart = { "tap Game_Start_Controller", "wait 5" };

    /// <summary>
    /// The HUD must show the level, coins and gems from the server's own account state, not values
    /// made up on the client.
    /// </summary>
    private static void AssertInTownWithTheAccountsValues(GameServer.Account account)
    {
        Assert.Empty(Engine.Exceptions);
        Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());
        Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_INGAME, Application.loadedLevel);
        string hud = Session.Screen("Game_Ui_Controller");
        Assert.Contains("m_N_Level_Text \"" + account.State.user.iUserLevel + "\"", hud);
        Assert.Contains("m_N_Coin_Text \"" + account.State.user.iUserCoin + "\"", hud);
        Assert.Contains("m_N_Gem_Text \"" + account.State.user.iUserGem + "\"", hud);
    }

    [Fact]
    public void GuestOnANewDeviceIsCreatedByTheHubAndLogsInWithHub2GuestLoginToTheTown()
    {
        // Collects the server's log so the test can tell which login message it received.
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log, new C2SHub());
        try
        {
            Session.Play(Title);

            // device/registered: no; guest/create made a guest, which the game keeps and shows on the start frame
            Assert.True(C2SHub2Manager.instance.IsGuest());
            Assert.True(C2SHub2Manager.instance.GetHubLoggedIn());
            // The game keeps the guest uid in PlayerPrefs under this key. The returning-guest test
            // sets it beforehand.
            string guest = PlayerPrefs.GetString("Hub20_guestuid");
            Assert.NotEqual("", guest);
            Assert.Contains("m_Start_ID \"" + guest + "\"", Session.Screen("MainTitle_Controller"));

            Session.Play(GameStart);

            GameServer.Account account = server.Accounts.Single();
            // The server account's hub uid must be the guest uid that the hub gave out.
            Assert.Equal(long.Parse(guest), account.lHubUid);
            Assert.Contains("hub2_guest_login idx=", log.ToString());
            // Neither login path may fall back to emulator_login.
            Assert.DoesNotContain("emulator_login", log.ToString());
            AssertInTownWithTheAccountsValues(account);
        }
        finally
        {
            // The server is stopped even when an assertion fails, so the next test in the
            // collection can start its own.
            server.Stop();
        }
    }

    [Fact]
    public void ReturningGuestIsSignedInWithGuestAuthAndLogsIntoTheSameAccount()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log, new C2SHub());
        try
        {
            // This is set before the title so that the title's sign-in takes the returning-guest
            // path.
            PlayerPrefs.SetString("Hub20_guestuid", "5000042");     // kept from an earlier run
            Session.Play(Title);
            Assert.True(C2SHub2Manager.instance.IsGuest());
            Assert.Equal(5000042L, C2SHub2Manager.instance.GetGuestUID());
            Assert.Contains("m_Start_ID \"5000042\"", Session.Screen("MainTitle_Controller"));
            Session.Play(GameStart);

            Assert.Equal(5000042L, server.Accounts.Single().lHubUid);
            AssertInTownWithTheAccountsValues(server.Accounts.Single());
        }
        finally
        {
            server.Stop();
        }
    }

    // A device that an earlier run bound to a hub account (GuestAcquireUid, then GuestBind, as the in-game
    // bind does); the plug-in answers through SendMessage, here to a recorder. Returns the hub uid.
    private static string BindDevice(C2SHub device)
    {
        Engine.Reset();
        HubReply reply = new GameObject("HubReply").AddComponent<HubReply>();
        device.GuestAcquireUid(reply.gameObject, "Answer");
        // json is read straight after the call, so this relies on the answer arriving during the
        // call.
        string uid = new JSONObject(reply.json).GetField("uid").str;
        device.GuestBind("0", uid, reply.gameObject, "Answer");
        return uid;
    }

    private static void AssertSignedInAsHubMember(string uid)
    {
        // Auth gave the hub uid and a session, user/me the user id the start frame shows
        Assert.False(C2SHub2Manager.instance.IsGuest());
        Assert.True(C2SHub2Manager.instance.GetHubLoggedIn());
        Assert.Equal(long.Parse(uid), C2SHub2Manager.instance.GetHubUID());
        Assert.NotNull(C2SHub2Manager.instance.GetSessionKey());
        Assert.Contains("m_Start_ID \"" + C2SHub2Manager.instance.GetHubUserID() + "\"", Session.Screen("MainTitle_Controller"));
    }

    private static void AssertHub2LoginToTheTown(GameServer.Server server, StringWriter log, string uid)
    {
        GameServer.Account account = server.Accounts.Single();
        Assert.Equal(long.Parse(uid), account.lHubUid);
        Assert.Contains("hub2_login idx=", log.ToString());
        // A bound hub member must never go through the guest login.
        Assert.DoesNotContain("hub2_guest_login", log.ToString());
        AssertInTownWithTheAccountsValues(account);
    }

    [Fact]
    public void HubMemberOnADeviceBoundToTheHubSignsInAndLogsInWithHub2LoginToTheTown()
    {
        // The same device object goes to Session.Start, so the binding made here is what the title
        // sees.
        C2SHub device = new C2SHub();
        string uid = BindDevice(device);
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log, device);
        try
        {
            Session.Play(Title);        // device/registered: yes, so Auth and user/me
            AssertSignedInAsHubMember(uid);
            Session.Play(GameStart);
            AssertHub2LoginToTheTown(server, log, uid);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void HubMemberLoggedOutAtTheTitleSignsInAgainWithTheHubLoginButton()
    {
        C2SHub device = new C2SHub();
        string uid = BindDevice(device);
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log, device);
        try
        {
            Session.Play(Title);
            Session.Play("tap HUB_LogOut_Controller", "wait 1");
            Assert.False(C2SHub2Manager.instance.GetHubLoggedIn());
            // The login frame shows the plain "ID" text instead of a user id.
            Assert.Contains("m_ID_Text \"ID\"", Session.Screen("MainTitle_Controller"));     // the login frame (LoginSelect)
            Session.Play("tap HUB_Login_Controller", "wait 1");
            AssertSignedInAsHubMember(uid);
            Session.Play(GameStart);
            AssertHub2LoginToTheTown(server, log, uid);
        }
        finally
        {
            server.Stop();
        }
    }
}

// Receives a hub plug-in answer, as the game's C2SHub2Manager does.
public class HubReply : MonoBehaviour
{
    public string json;
    /// <summary>
    /// Unity's SendMessage calls a method by its name, so Answer can stay private.
    /// </summary>
    void Answer(string reply) { json = reply; }
}
