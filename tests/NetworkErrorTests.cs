using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The network error path (protocol.md 1.1, 1.6), through the Player's start against the server stand-in
// in this process: after the boot the server stops answering; the game resends the same request every
// GetfPacketResendTime() (10 s game time), shows its reconnect popup (3000, string 9011) from the second
// resend on, and after the fourth its network-end popup (3001, string 9012), whose OK loads the title.
[Collection("Engine")]
public class NetworkErrorTests
{
    [Fact]
    public void ServerNotAnsweringGivesResendsTheReconnectPopupThenTheNetworkEndPopupWhoseOkLoadsTheTitle()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());

            // The server goes down; the options button asks the server for the push options (an interrupt packet).
            server.Down = true;
            // The log's length when the server goes down. Logged counts only lines written from
            // this character on, so the boot's own packets are never counted.
            int down = log.ToString().Length;
            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_OPTION", "wait 5");
            SysComManager sys = SysComManager.instance;
            Assert.Single(Session.Logged(log, "push_option_info", down));
            Assert.False(sys.m_AlertFrame.activeSelf);
            Assert.True(sys.m_DelayFrameNet.activeSelf);

            // first resend (10 s later): no popup yet
            Session.Play("wait 10");
            // Each "wait 10" covers one resend interval, so every wait adds exactly one logged
            // line of the same command.
            Assert.Equal(2, Session.Logged(log, "push_option_info", down).Length);
            Assert.False(sys.m_AlertFrame.activeSelf);

            // second resend: the reconnect popup, without a button
            Session.Play("wait 10");
            Assert.Equal(3, Session.Logged(log, "push_option_info", down).Length);
            Assert.True(sys.m_AlertFrame.activeSelf);
            string popup = Session.Screen("m_AlertFrame");
            Assert.Contains("_Title_Contents \"" + Session.Text(String_Define.T_String.TB_GAMEERROR_NETWORK_RECONNECT) + "\"", popup);
            Assert.Contains("error_code \"3000\"", popup);
            Assert.Contains("Not_Button", popup);
            Assert.DoesNotContain("OK_Button", popup);

            // third and fourth resends keep it up; then the count is over: the network-end popup with its OK
            Session.Play("wait 20");
            Assert.Contains("error_code \"3000\"", Session.Screen("m_AlertFrame"));
            // One more interval without an answer after the fourth resend ends the count and
            // replaces the reconnect popup with the network-end one.
            Session.Play("wait 10");
            string[] sent = Session.Logged(log, "push_option_info", down);
            Assert.Equal(5, sent.Length);   // one send and four resends of the same command_idx
            // The second field of a logged line is "idx=<n>", so a single distinct value means
            // every resend reused the first send's command_idx.
            Assert.Single(sent.Select(l => l.Split(' ')[1]).Distinct());
            Assert.Equal(4, sent.Count(l => l.Contains(" resend ")));
            popup = Session.Screen("m_AlertFrame");
            Assert.Contains("_Title_Contents \"" + Session.Text(String_Define.T_String.TB_GAMEERROR_NETWORK_END) + "\"", popup);
            Assert.Contains("error_code \"3001\"", popup);
            Assert.Contains("OK_Button", popup);
            Assert.DoesNotContain("Not_Button", popup);

            // no further resends once the queue is cleared
            Session.Play("wait 20");
            // Still five lines after two more intervals: nothing is queued for resending any more.
            Assert.Equal(5, Session.Logged(log, "push_option_info", down).Length);
            Assert.Empty(Engine.Exceptions);

            // OK (SysComManager.ErrorProcess) closes the popup and loads the title
            Session.Play("tap OK_Button", "wait 1");
            Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_TITLE, Application.loadedLevel);
            Assert.False(sys.m_AlertFrame.activeSelf);
        }
        finally
        {
            // Stopped in finally so the server ends even when an assertion throws.
            server.Stop();
        }
    }
}
