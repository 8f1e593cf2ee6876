using System.IO;
using System.Linq;
using C2SHub2Plugin;
using UnityHost;

// What the tests through the Player's start share: the typed lines, carried out by Program.Command with
// frames run as fast as they come, and the screen as `look` prints it.
static class Session
{
    // The README's session: close the title notice, start the game, let the town load.
    public static readonly string[] Boot = { "wait 5", "tap Notice_OK_Button", "wait 1", "tap Game_Start_Controller", "wait 5" };

    // The main menu's Options, and its shop (the cash shop), from the town.
    public static readonly string[] Options = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_OPTION", "wait 2" };
    public static readonly string[] CashShop = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_COIN", "wait 1" };

    // Main quest 2 (build a farm), the new account's first: its finish asks for the review (the review plug-in's review
    // quest), which the player declines, and its scene is told to the end.
    public static readonly string[] ReviewQuest = { "tap m_Quest_Main", "wait 1", "tap StoryTouch", "wait 1", "tap PopupOK", "wait 2",
        "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1",
        "tap Build_TabBar_Controller TabNumber=HOUSE_FARM_BUILDING", "wait 1", "tap Build_Controller m_iStatic_Building_Number=4", "wait 1",
        "tap PopupOK_Move", "wait 1", "drag Corsor_Col(Clone) 3 5", "wait 1", "tap Edit_Ok_Button", "wait 2", "tap Edit_Cancel_Button", "wait 2",
        "tap m_Quest_Main", "wait 1", "tap m_Quest_Finish_Button(Clone)", "wait 2", "tap Two_Cancel_Button", "wait 1",
        "tap m_Story_Dialog_Frame", "wait 1", "tap m_Story_Dialog_Frame", "wait 3" };

    /// <summary>A fresh engine, the server stand-in in this process (its log to log), and the Player's start
    /// against it (hub: the device's hub sign-in stand-in, given with the hub on as the Player's --hub; testStage
    /// >= 0: in the game's test mode at that story stage, as the Player's --test); the caller stops the server.</summary>
    public static GameServer.Server Start(TextWriter log = null, C2SHub hub = null, int testStage = -1)
    {
        // Without a log the server writes to TextWriter.Null, so it always has a writer.
        GameServer.Server server = new GameServer.Server { Log = log ?? TextWriter.Null };
        // Started on port 0; the game's URL is built from server.Port afterwards, not from this
        // argument.
        server.Start(0);
        StartOn(server, hub);
        // Test mode is switched on only after Program.Start has run; any negative stage leaves it
        // off.
        if (testStage >= 0)
        {
            SettingManager.instance.m_eLevelTest = SettingManager.SWITCH.ON;
            SettingManager.instance.m_iStaticStageId = testStage;
        }
        return server;
    }

    // A fresh engine and the Player's start against a running server, as a device (its hub state as in Start, its id as --udid).
    public static void StartOn(GameServer.Server server, C2SHub hub = null, string udid = null)
    {
        Engine.Reset();
        // The static hub plugin is replaced only when one is given.
        if (hub != null) C2SHub.plugin = hub;
        Program.Start("http://127.0.0.1:" + server.Port + "/", hub != null, udid: udid);
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Command returns the game time the line asks for; zero or less runs no frames.
            double wait = Program.Command(line);
            if (wait > 0) Engine.Run((float)wait);
        }
    }

    // A battle of story stage 2-1 and back to the town (its home button, then no to the adventurer's alliance):
    // with the archers and spearmen beside the leader and the ally the team wins (30 exp), without them it loses.
    public static void BattleOfStoryStage21(bool win)
    {
        // Story stage 2-1 with the friend's settings opened; the unit tab below adds the archers
        // and spearmen only for a win.
        Play("tap MenuMain_Controller MenuNumber=MENU_STORY", "wait 3", "tap m_SenarioTop_Story", "wait 1",
             "tap StorySelectStage", "wait 3", "tap m_Script_Setting_Friend", "wait 1");
        if (win) Play("tap SettingTab_Button_Controller m_SettingTab=TAB_UNIT", "wait 1",
                      "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1", "tap Unit_Inven_Equip_Controller bSoldier_Equip=True", "wait 1");
        // 60 s is taken to be enough for the battle to end either way before going home and
        // declining the alliance.
        Play("tap bt_battle", "wait 60", "tap Battle_Out_Go_Home", "wait 2", "tap Battle_Alliance_Cancel_Button", "wait 5");
    }

    public static string Screen(string name)
    {
        StringWriter screen = new StringWriter();
        Program.Look(name, screen);
        return screen.ToString();
    }

    // The game's text of that string table key in the device's language.
    public static string Text(String_Define.T_String key) { return LocalizeManager.instance.GetLocalTextLanguage(key); }
    public static string Text(int key) { return LocalizeManager.instance.GetLocalTextLanguage(key); }

    // The server's log lines of that command ("<command> idx=<n> -> <error code>"), trimmed, from the log's character since on.
    public static string[] Logged(StringWriter log, string command, int since = 0)
    {
        // since is a character offset into the log, and Substring throws if it is past the end.
        // The trailing space keeps a command from matching longer names that share its prefix
        // (buy_sub_quest and buy_sub_quest_product), and Trim drops a "\r" left by Split.
        return log.ToString().Substring(since).Split('\n').Where(l => l.StartsWith(command + " ")).Select(l => l.Trim()).ToArray();
    }

    // How many of them the server answered with success (error code 0).
    public static int Succeeded(StringWriter log, string command) { return Logged(log, command).Count(l => l.EndsWith("-> 0")); }
}
