using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The boot through the Player's own start (Program.Start, frames, and the lines a player types, carried
// out by Program.Command), against the server stand-in in this process: level 0 to the town, and the
// HUD then shows the account's level, coin and gem as the server holds them.
[Collection("Engine")]
public class BootTests
{
    [Fact]
    public void BootReachesTheTownShowingTheServersLevelCoinAndGem()
    {
        // Started outside the try: if Start throws, there is no server to stop.
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);

            Assert.Empty(Engine.Exceptions);
            Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_INGAME, Application.loadedLevel);

            GameServer.UserDto user = server.Accounts.Single().State.user;
            string screen = Session.Screen("Game_Ui_Controller");
            // The expected values are read from the server, not fixed, so the check holds whatever
            // the new account starts with.
            Assert.Contains("m_N_Level_Text \"" + user.iUserLevel + "\"", screen);
            Assert.Contains("m_N_Coin_Text \"" + user.iUserCoin + "\"", screen);
            Assert.Contains("m_N_Gem_Text \"" + user.iUserGem + "\"", screen);
        }
        finally
        {
            server.Stop();
        }
    }

    // The POST mode: each request's body and VKEY made by SecretManager, which the server reads back.
    [Fact]
    public void BootInPostModeReachesTheTown()
    {
        GameServer.Server server = Session.Start();
        try
        {
            // Set before Boot, so every request from the first one on is made in POST mode.
            SettingManager.instance.m_bPostUse = true;
            Session.Play(Session.Boot);

            Assert.Empty(Engine.Exceptions);
            Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());
            // The client's account key equals the server's id only if the server read the POST
            // requests back.
            Assert.Equal(server.Accounts.Single().iAccountId, UserManager.instance.GetAccountKey());
        }
        finally
        {
            server.Stop();
        }
    }
}
