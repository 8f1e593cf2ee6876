using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The options, tutorial and system jobs (jobs.md R1-R8, S1, T1-T10) through the Player's start against the
// server stand-in in this process: the boot, then the job's typed lines; each asserts on the screen, the
// server's log and state, and what the stand-ins of the device were handed.
[Collection("Engine")]
public class SystemTests
{
    /// <summary>
    /// Each test gets its own instance, so the server's request lines in this writer start empty
    /// for every test.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    GameServer.Server server;

    /// <summary>
    /// Single() throws unless the server holds exactly one account, so this only fits tests where
    /// one device has booted.
    /// </summary>
    GameServer.Account Me { get { return server.Accounts.Single(); } }

    /// <summary>
    /// The server is started before the boot lines, which log in against it.
    /// </summary>
    void Boot(params string[] lines)
    {
        server = Session.Start(log);
        Session.Play(Session.Boot);
        Session.Play(lines);
    }

    // The game's test mode (the Player's --test 0): after login the account gets the test level, 10, where no
    // event bundle is offered as the level-up popup closes, so the review is asked for.
    void BootAtTheTestLevel(params string[] lines)
    {
        server = Session.Start(log, testStage: 0);
        Session.Play(Session.Boot);
        Session.Play(lines);
    }

    /// <summary>
    /// Each test calls this from its finally, so the server is stopped even when an assertion above
    /// failed. The exception check runs after the stop.
    /// </summary>
    void Done()
    {
        server.Stop();
        Assert.Empty(Engine.Exceptions);
    }

    // What the device's stand-ins write to the console (analytics, push, review, terms) while the lines run.
    static string Console(params string[] lines)
    {
        // The name Console is taken by this method, so the class is reached as System.Console.
        TextWriter before = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try { Session.Play(lines); }
        finally { System.Console.SetOut(before); }
        return output.ToString();
    }

    static bool Checked(string box) { return Engine.FindActive(box).GetComponent<UICheckBox_Ex>().GetCheckBox(); }

    static AudioSource Music { get { return Sound_BGM_Manager_fix.instance.GetComponent<AudioSource>(); } }

    // R1: the options show the account's push options (push_option_info) and the device's sound settings.
    [Fact]
    public void OptionsShowTheAccountsPushOptionsAndTheSoundSettings()
    {
        Boot();
        try
        {
            // The server's flag is changed before the options open, so the battle box can only be
            // off if the options read push_option_info.
            Me.pushOption.bAbleToBattleMessage = false;
            Session.Play(Session.Options);

            string screen = Session.Screen("m_Popup_Frame");
            Assert.Contains("m_LabelOptionTitle \"Option\"", screen);
            Assert.Contains("m_LabelAllPushText \"Option all push\"", screen);
            Assert.Contains("m_ObjAllPushOn", screen);
            Assert.False(Checked("m_ObjCheckBattle"));
            Assert.True(Checked("m_ObjCheckPreset") && Checked("m_CheckEffect") && Checked("m_CheckBGM"));
            Assert.Equal(1f, Engine.FindActive("m_objMusicVolume").GetComponent<UISlider>().sliderValue);
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_OPTION, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    // R2: the effect check box mutes the effects, the music slider sets the music's volume; both are kept in
    // PlayerPrefs and the options show them again.
    [Fact]
    public void SoundCheckBoxAndSliderSetTheVolumesAndAreKept()
    {
        Boot(Session.Options);
        try
        {
            // The wait after Back lets the close finish before the volumes and PlayerPrefs are
            // read.
            Session.Play("tap m_CheckEffect", "slide m_objMusicVolume 0.4", "tap m_ObjBackBtn", "wait 1");

            Assert.All(Sound_Effect_Manager_fix.instance.gameObject.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
            Assert.Equal(0.4f, Music.volume);
            // 0 is the effect box's off state as kept.
            Assert.Equal(0, PlayerPrefs.GetInt("Check_Effect"));
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVolume"));
            Session.Play(Session.Options);
            Assert.False(Checked("m_CheckEffect"));
            Assert.Equal(0.4f, Engine.FindActive("m_objMusicVolume").GetComponent<UISlider>().sliderValue);
        }
        finally { Done(); }
    }

    // R3, R8 (R7): closing the options sends the push options with change_option when one changed ("all" off
    // turns every box off), and only then; either way the town is back. File check only plays a sound.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ClosingTheOptionsSendsChangedPushOptions(bool allOff)
    {
        Boot(Session.Options);
        try
        {
            // File check changes no push option, so that case must send no change_option.
            Session.Play(allOff ? "tap m_ObjSwitchPush" : "tap FileCheck_Button");
            if (allOff) Assert.Contains("m_ObjAllPushOff", Session.Screen("m_Popup_Frame"));
            Session.Play("tap m_ObjBackBtn", "wait 3");

            Assert.Equal(allOff, log.ToString().Contains("change_option idx="));
            // With "all" off every flag is off. Otherwise at least one stays on.
            Assert.Equal(!allOff, Me.pushOption.bAbleToGiftMessage || Me.pushOption.bAbleToBattleMessage || Me.pushOption.bAbleToFriendMessage || Me.pushOption.bAbleToEtcMessage);
            // The push manager's own copy follows the server's.
            Assert.Equal(!allOff, ValrefenPushManager.instance.GetBattleOption());
            Assert.DoesNotContain("m_Popup_Option(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    // R4: the language button cycles the languages the code lists (codes 1, 2, 5, 6, 0 and back to 1): the labels
    // change at once, and the tables reload in each when the options close (the item card's name).
    [Fact]
    public void LanguageButtonCyclesEveryLanguageAndItsTablesBackToTheFirst()
    {
        Boot();
        try
        {
            // Each tap moves one step, so this array's order is the cycle: JPN first, ENG last,
            // back where the boot started.
            foreach (string[] language in new[] {
                new[] { "JPN", "オプション", "日本語", "鉄の剣" }, new[] { "ZHO", "選項", "繁體中文", "鐵劍" },
                new[] { "CHI", "选项", "简体中文", "铁剑" }, new[] { "KOR", "옵션", "한국어", "철검" },
                new[] { "ENG", "Option", "English", "Iron Sword" } })
            {
                Session.Play(Session.Options);
                Session.Play("tap m_objLanguage", "wait 1");
                Assert.Equal(language[0], PlayerPrefs.GetString("Languages"));
                Assert.Contains("m_LabelOptionTitle \"" + language[1] + "\"", Session.Screen("m_Popup_Frame"));
                Assert.Contains("m_LabelOptionMultiLanguage \"" + language[2] + "\"", Session.Screen("m_Popup_Frame"));

                // The tables reload only when the options close, so the item card is checked after
                // Back, in the item menu.
                Session.Play("tap m_ObjBackBtn", "wait 2", "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_ITEM", "wait 2");
                Assert.Contains("m_Item_Name \"" + language[3] + "\"", Session.Screen("Item_Scroll_Panel"));
                // Back to the town so the next round can open the options again.
                Session.Play("tap Menu_Bar_Back_Button", "wait 3");
            }
        }
        finally { Done(); }
    }

    // R5: the credits open over the options (hidden meanwhile) and their back button shows the options again.
    [Fact]
    public void CreditsOpenOverTheOptionsAndCloseBackToThem()
    {
        Boot(Session.Options);
        try
        {
            Session.Play("tap m_objCreditBtn", "wait 1");
            string screen = Session.Screen("m_Popup_Frame");
            Assert.Contains("objCreditTitle \"Option credit\"", screen);
            Assert.Contains("objCreditText \"Option credit people\"", screen);
            Assert.DoesNotContain("m_Popup_Option(Clone)", screen);

            Session.Play("tap objBackBtn", "wait 1");
            Assert.DoesNotContain("m_Popup_Credit(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Contains("m_Popup_Option(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_OPTION, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    // R6: the terms open through the module plug-in.
    [Fact]
    public void TermsOpenThroughTheModulePlugin()
    {
        Boot(Session.Options);
        try
        {
            Assert.Contains("[Module] the terms and conditions page", Console("tap Terms_Conditions_Button", "wait 1"));
        }
        finally { Done(); }
    }

    // S1: the new account's main quest (2, build a farm): before it starts the arrow is on the HUD's quest icon;
    // started (the icon's story frame, then its start popup's OK), the arrow goes from the menu button to Build, the
    // first tab and the farm's card, each tap moving it on, and after the last row there is none.
    [Fact]
    public void TutorialLeadsThroughItsRowsForTheNewAccountsMainQuest()
    {
        Boot();
        try
        {
            Assert.Contains("tutorial_point(Clone)", Session.Screen("m_Quest_Main"));
            Session.Play("tap m_Quest_Main", "wait 1", "tap StoryTouch", "wait 1", "tap PopupOK", "wait 2");
            // Step 1 of the category-0 quest means the main quest has started.
            Assert.Equal(1, Me.State.quest_list.Single(q => q.iQuestCategory == 0).iQuestStep);
            Assert.DoesNotContain("tutorial_point(Clone)", Session.Screen("m_Quest_Main"));
            Assert.Contains("tutorial_point(Clone)", Session.Screen("m_R_Menu_1_Button"));

            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1");
            Assert.Contains("tutorial_point(Clone)", Session.Screen("m_R_1_Build_Button"));
            Session.Play("tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1");
            Assert.Contains("tutorial_point(Clone)", Session.Screen("m_Build_Tab1_Button"));
            Session.Play("tap Build_TabBar_Controller TabNumber=HOUSE_FARM_BUILDING", "wait 1");
            // Exactly one arrow, on the card whose static building number is 4.
            Assert.Equal(new[] { 4 }, Arrows().Select(a => a.transform.parent.GetComponent<Build_Controller>().Get_Static_Building_Number()));

            Session.Play("tap Tutorial_Play m_Static_Number=4", "wait 1");
            Assert.Empty(Arrows());
        }
        finally { Done(); }
    }

    /// <summary>
    /// Matched by clone name, so every arrow that was instantiated counts.
    /// </summary>
    static GameObject[] Arrows() { return Engine.AllObjects.Where(o => o.name == "tutorial_point(Clone)").ToArray(); }

    // T1: another device logs into the account; this one's next command gets error 13, whose popup's OK quits.
    [Fact]
    public void ASecondLoginGivesTheErrorPopupWhoseOkQuits()
    {
        Boot();
        try
        {
            // Another login with this device's id from outside the game. Its command_idx is 0. The
            // server then refuses this session's next command.
            using (System.Net.Http.HttpClient other = new System.Net.Http.HttpClient())
                other.GetStringAsync("http://127.0.0.1:" + server.Port + "/?command=emulator_login&command_idx=0&command_jsondata="
                    + Uri.EscapeDataString("{\"emulator_udid\":\"" + SettingManager.instance.m_strTestUDID + "\"}")).Wait();
            Session.Play(Session.Options);
            // push_option_info is the first command after that login, so it is the one answered
            // with 13.
            Assert.Contains("push_option_info idx=6 -> 13", log.ToString());
            Assert.Contains("error_code \"13\"", Session.Screen("m_AlertFrame"));

            Session.Play("tap OK_Button", "wait 1");
            Assert.True(Engine.QuitRequested);
        }
        finally { Done(); }
    }

    // T2: the review alert (closing the level-up popup at level 10) has OK and Cancel; either closes it, and the review
    // plug-in asks no more (OK opened the store's review page).
    [Theory]
    [InlineData("Two_OK_Button")]
    [InlineData("Two_Cancel_Button")]
    public void ReviewAlertsOkAndCancelCloseItAndItIsAskedNoMore(string button)
    {
        BootAtTheTestLevel("tap Level_Up_Back_Button", "wait 1");
        try
        {
            Assert.Contains("_Title_Contents \"Review\"", Session.Screen("m_AlertFrame"));
            Assert.Contains("Two_Button", Session.Screen("m_AlertFrame"));
            // Only OK writes the review page line. Cancel writes nothing.
            Assert.Equal(button == "Two_OK_Button", Console("tap " + button, "wait 1").Contains("[Review] the store's review page"));
            Assert.Equal("", Session.Screen("m_AlertFrame"));

            // Closing the level-up popup again shows no alert: the review is not asked twice.
            Session.Play("tap Level_Up_Back_Button", "wait 1");
            Assert.Equal("", Session.Screen("m_AlertFrame"));
        }
        finally { Done(); }
    }

    // T3: back from a short pause the game resyncs (simple_synchronize); after a long one it loads again from
    // the loading level: login, full_synchronize, the town. Either way the energy's recovery time has not come: no point.
    [Theory]
    [InlineData(5, "simple_synchronize idx=6")]
    [InlineData(70, "full_synchronize idx=7")]
    public void BackFromAPauseTheGameResyncs(int seconds, string request)
    {
        Boot();
        try
        {
            // 60 seconds divides the two cases. 5 gives only simple_synchronize; 70 gives
            // emulator_login, then full_synchronize.
            Session.Play("pause " + seconds, "wait 10");
            Assert.Contains(request, log.ToString());
            Assert.Equal(seconds > 60, log.ToString().Contains("emulator_login idx=6"));
            Assert.Equal((int)GameLoopManager.GAME_SCENE.GAME_INGAME, Application.loadedLevel);
            Assert.Equal(GameLoopManager.INIT_STEP.INGAME, GameLoopManager.instance.GetGameState());
            // No add_turn and the energy still 20: no recovery point was given during the pause.
            Assert.Empty(Session.Logged(log, "add_turn"));
            Assert.Equal(20, Me.State.user.iUserEnergy);
        }
        finally { Done(); }
    }

    // T4: going to the background (and quitting) schedules the "come back" local push on the push plug-in;
    // coming back takes it away. (The server push, send_push, goes with a friend's present: FriendsTests.)
    [Fact]
    public void LeavingTheGameSchedulesTheComeBackLocalPush()
    {
        Boot();
        try
        {
            DRATADEXPushPlugin push = ValrefenPushManager.instance.GetComponent<DRATADEXPushPlugin>();
            // a week on; where that falls in the night (01:00 to 07:59 on the device's clock), at 08:00
            string text = Console("pause 5");
            // The delay is read from the push plug-in's console line.
            int seconds = int.Parse(System.Text.RegularExpressions.Regex.Match(text, @"\[Push\] local push 10003 in (\d+) s: Town:").Groups[1].Value);
            DateTime at = DateTime.Now.AddSeconds(seconds);
            // 604800 s is 7 days. If that lands between 01:00 and 07:59 the push moves to 08:00,
            // so the delay is longer. The console text is the failure message.
            Assert.True(seconds == 604800 ? at.Hour < 1 || at.Hour > 7 : seconds > 604800 && at.Hour == 8 && at.Minute == 0, text);
            // The pause ended, so coming back took the push away. Shutdown, quitting, schedules it
            // again.
            Assert.False(push.CheckLocalPushRegister(10003));
            Engine.Shutdown();
            Assert.True(push.CheckLocalPushRegister(10003));
        }
        finally { Done(); }
    }

    // T5: every localized label of the town and the options shows its string from the table, not its key.
    [Fact]
    public void EveryLocalizedLabelShowsItsString()
    {
        Boot(Session.Options);
        try
        {
            // Only active objects are taken.
            UILocalize_ex[] labels = Engine.AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<UILocalize_ex>()).ToArray();
            // Assert.All passes on an empty array, so this check keeps the test from passing with
            // no labels.
            Assert.NotEmpty(labels);
            Assert.All(labels, l => Assert.NotEqual(l.key, l.GetComponent<UILabel>().text));
        }
        finally { Done(); }
    }

    // T6: a gem spent on unit slots is an analytics event, written by the analytics plug-in.
    [Fact]
    public void SpendingGemsIsAnAnalyticsEvent()
    {
        Boot("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_SOILDER", "wait 4");
        try
        {
            // The slot's plus only asks. The popup's OK spends the gems and writes the event.
            Assert.Contains("[Kontagent] evt n=25 st1=Gem_Sink st2=Slot_Expand", Console("tap Unit_Slot_Plus", "wait 1", "tap PopupOK", "wait 4"));
        }
        finally { Done(); }
    }

    // T7: after the review page, coming back to the game asks the server for the review reward (complete_review).
    [Fact]
    public void BackFromTheReviewPageTheReviewIsRewarded()
    {
        // OK on the review alert during the boot opens the store page. The pause that follows is
        // the trip to it.
        BootAtTheTestLevel("tap Level_Up_Back_Button", "wait 1", "tap Two_OK_Button", "wait 1");
        try
        {
            Session.Play("pause 5", "wait 3");
            Assert.Contains("complete_review idx=7 -> 0", log.ToString());
            Assert.True(Me.State.bReview);
        }
        finally { Done(); }
    }

    // T8: the Back key does nothing in the town (AndroidBackBtnManager's handling is empty): the options stay open.
    [Fact]
    public void TheBackKeyDoesNothingInTheTown()
    {
        Boot(Session.Options);
        try
        {
            Session.Play("key Escape", "wait 1");
            Assert.Contains("m_Popup_Option(Clone)", Session.Screen("m_Popup_Frame"));
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_OPTION, GameStateManager.instance.GetGameState());
        }
        finally { Done(); }
    }

    // T9: on a 4:3 screen the town's UI roots are made taller as the level loads.
    [Fact]
    public void TheTownsUiIsScaledToTheScreen()
    {
        server = Session.Start(log);
        try
        {
            // The screen size is set after the start but before the boot, so the level reads
            // 1024x768 (4:3) as it loads.
            SettingManager.instance.m_fScreen_Width = 1024;
            SettingManager.instance.m_fScreen_Height = 768;
            Session.Play(Session.Boot);
            Assert.Equal(810, UI_Scale_Setting.instance.m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight);
            Assert.Equal(810, Main_Scale_Setting.instance.m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight);
        }
        finally { Done(); }
    }

    // T10: the title's music plays on the music manager's channel, at the volume the options keep.
    [Fact]
    public void TheTitlesMusicPlaysThroughTheMusicManager()
    {
        server = Session.Start(log);
        try
        {
            // Set before the title's music starts within the wait, so it plays at 0.5.
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);
            Session.Play("wait 5");
            Assert.Equal("BGM_01_Title", Music.clip.name);
            Assert.True(Music.isPlaying && Music.loop);
            Assert.Equal(0.5f, Music.volume);
        }
        finally { Done(); }
    }
}
