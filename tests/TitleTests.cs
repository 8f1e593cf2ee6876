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
    private static readonly string[] Options = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_OPTION", "wait 2" };

    private static void AssertAtTheTitleWithItsNotice()
    {
        Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_TITLE, Application.loadedLevel);
        Assert.Contains("m_Notice_Text \"Notice\\n", Session.Screen("MainTitle_Controller"));
    }

    private static void AssertInTown()
    {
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
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(Options);
            if (pushChanged) Session.Play("tap m_ObjCheckBattle");
            Session.Play("tap Exit_Button", "wait 3");

            AssertAtTheTitleWithItsNotice();
            Assert.Equal(pushChanged, log.ToString().Contains("change_option idx="));
            Assert.Equal(!pushChanged, server.Accounts.Single().pushOption.bAbleToBattleMessage);
            Session.Play(Session.Boot);
            AssertInTown();
            Assert.Equal(2, log.ToString().Split('\n').Count(l => l.StartsWith("full_synchronize ")));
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
            int port = server.Port;
            server.Stop();
            server = new GameServer.Server { Log = log };
            server.Start(port);
            Session.Play(Options);

            Assert.Contains("push_option_info idx=6 -> 14", log.ToString());
            Assert.Contains("error_code \"14\"", Session.Screen("m_AlertFrame"));
            Session.Play("tap OK_Button", "wait 3");
            AssertAtTheTitleWithItsNotice();
            Session.Play(Session.Boot);
            AssertInTown();
            Assert.Single(server.Accounts);
        }
        finally
        {
            server.Stop();
        }
    }
}
