// The levels (scenes) were not shipped: for each build index, the components its scene holds, in the
// order they are made (../shared/map/jobs.md section 3.1). Singletons that make themselves on first use
// (SettingManager, ModuleManager, the packets, ...) are not listed.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class LevelTable
{
    public static readonly Dictionary<int, Type[]> Levels = new Dictionary<int, Type[]>
    {
        // INTRO: SysComManager first, its frames in place before NetProcManager reads them.
        { 0, new[] { typeof(SysComManager), typeof(GlobalResourceManager), typeof(Global_Ui_Controller), typeof(IntroManager),
                     typeof(CDNManager), typeof(NetComManager), typeof(Sound_Effect_Manager_fix), typeof(Intro_Controller) } },
        // MODULES, loaded additively: the native-module objects, and System_Controller, which goes on to the title.
        { 1, new[] { typeof(ValrefenModuleManager), typeof(C2SHub2Manager), typeof(ValrefenPushManager),
                     typeof(ValrefenGameCenterManager), typeof(System_Controller) } },
        { 2, new Type[0] },
        // GAME_TITLE
        { 3, new[] { typeof(MainTitle_Controller), typeof(Main_Title_Logo) } },
        // GAME_LOADING
        { 4, new[] { typeof(Loading_Controller) } },
        // GAME_INGAME: the town
        { 5, new[] { typeof(GameStateManager), typeof(WorldManager), typeof(BuildResourceManager), typeof(BuildingManager),
                     typeof(MoveManager), typeof(NormalGameManager), typeof(CameraManager), typeof(AvataManager),
                     typeof(StoryManager), typeof(StoryMapCameraManager), typeof(StoryMapManager) } },
        // GAME_INGAME_UI, loaded additively with 5: the HUD and menus
        { 6, new[] { typeof(Ui_Link), typeof(Game_Ui_Controller), typeof(Total_Scroll_Manager), typeof(Popup_UI_Controller),
                     typeof(Tutorial), typeof(RankingManager), typeof(FriendManager), typeof(UnitUpgradeManager),
                     typeof(UI_Scale_Setting), typeof(Main_Scale_Setting), typeof(BoostTimerUI), typeof(ShortCut_Controller) } },
        // BATTLE
        { 7, new[] { typeof(BattlePlayerManager), typeof(WinLose_Controller), typeof(Battle_UI_Scale_Setting),
                     typeof(BattleFieldNumberManager), typeof(FieldNumberManager), typeof(BattleNumberManager) } },
        // COLLECTION
        { 8, new[] { typeof(HeroCollectionManager), typeof(Collection_Ui_Controller) } },
    };

    /// <summary>Scene content a component type can't say: called as each level is made, before Awake.</summary>
    public static void Wire(int level)
    {
        if (level == 0)
        {
            WireSound(Of(typeof(Sound_Effect_Manager_fix)).gameObject);
            // the alert popup: SysComManager.ViewErrorCheckFrame finds its text, its error code and its buttons by name;
            // OK_Button's Popup_AlertOK hands an error popup's OK on to SysComManager.ErrorProcess
            SysComManager sys = (SysComManager)Object.FindObjectOfType(typeof(SysComManager));
            Transform alert = sys.m_AlertFrame.transform;
            sys.m_NetErrorFrame.SetActive(false);   // the scene's popups start hidden (nothing shows this one)
            alert.gameObject.SetActive(false);
            Child(alert, "_Title_Contents").gameObject.AddComponent<UILabel>();
            Child(alert, "error_code").gameObject.AddComponent<UILabel>();
            Child(alert, "Not_Button");
            GameObject ok = new GameObject("OK_Button");
            ok.transform.parent = alert;
            ok.AddComponent<Popup_AlertOK>().m_AlertFrame = alert.gameObject;
        }
        if (level == 3)
        {
            // the title image the title puts back after a game (MainTitle_Controller.AddTitleImage) holds the intro's IntroManager
            ((GameObject)Resources.Load("Prefab/UI_Prefrb/01_Main_title/IntroTitleImage")).GetComponent<IntroManager>();
        }
        if (level == 5)
        {
            // the town's and the story map's camera managers each sit on a camera under a rig (their move dummies go beside them)
            Of(typeof(CameraManager)).parent = Child(null, "World_Camera_Rig");
            Of(typeof(StoryMapCameraManager)).parent = Child(null, "StoryMap_Camera_Rig");
            // the story dialogue: StoryManager finds the portrait's place, the speaker's name and the line by name
            StoryManager story = (StoryManager)Object.FindObjectOfType(typeof(StoryManager));
            foreach (GameObject side in new[] { story.m_Story_Left_Frame, story.m_Story_Right_Frame })
            {
                Child(side.transform, "_img");
                Child(Child(side.transform, "name"), "Right_Name").gameObject.AddComponent<UILabel>();
                side.SetActive(false);
            }
            Child(story.m_Story_Dialog_Frame.transform, "Story").gameObject.AddComponent<UILabel>();
            story.m_Story_Dialog_Frame.SetActive(false);
            // the story map's stage-info and mission-reward popups close on a tap of their own
            StoryMapManager map = (StoryMapManager)Object.FindObjectOfType(typeof(StoryMapManager));
            map.r_objStageInfo.AddComponent<StoryInfoBack>();
            map.r_objStoryReward.AddComponent<StoryRewardOutButton>();
        }
        if (level == 6)
        {
            WireScrollManager(Of(typeof(Total_Scroll_Manager)));
            Ui_Link link = (Ui_Link)Object.FindObjectOfType(typeof(Ui_Link));
            WireOptionFrame(link.m_Popup_Option);
            // the help lists (Create_Help_Scroll_Frame shows the one asked for)
            foreach (string s in new[] { "skill", "unit", "item" }) Child(link.m_Help_Scroll_Grid.transform, "Popup_Help_info_" + s);
            // found by name: the notice popup's text, the friends frame's count and search card, the mail frame's
            // counts, the present clock's time (a prefab: the same blank at each load); Ui_Link's friend grid is
            // the scroll manager's (a friend's card is refreshed through it)
            link.m_Game_Friend_Scroll_Grid = Of(typeof(Total_Scroll_Manager)).FindChild("Game_Friend_Scroll_Panel/Game_Friend_Scroll_Grid").gameObject;
            Child(link.m_Popup_Notice_Frame.transform, "_Title_Contents").gameObject.AddComponent<UILabel>();
            foreach (string s in new[] { "_text(Alliance)", "Search_id" }) Child(link.m_Friend_Frame_New.transform, s).gameObject.AddComponent<UILabel>();
            Child(link.m_Friend_Frame_New.transform, "Search_Friend_Card").gameObject.SetActive(false);
            foreach (string s in new[] { "_text(Count_Present)", "_text(Count_Post)" }) Child(link.m_Post_Frame.transform, s).gameObject.AddComponent<UILabel>();
            Transform time = ((GameObject)Resources.Load("Prefab/UI/Friend/Friend_Time")).transform.FindChild("_Label(Time)2");
            if (time.GetComponent<UILabel>() == null) time.gameObject.AddComponent<UILabel>();
            // the story map's Story / Event / Hero tabs, which SetStoryButton marks
            link.m_SenarioTop_Story.AddComponent<StoryEvent>().m_Type = StoryMapManager.STORY_STAGE_TYPE.STORY_MODE;
            link.m_SenarioTop_Event.AddComponent<StoryEvent>().m_Type = StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE;
            link.m_SenarioTop_Hero.AddComponent<StoryEvent>().m_Type = StoryMapManager.STORY_STAGE_TYPE.HERO_MODE;
            Child(link.m_Popup_Notice_Frame.transform, "_info").gameObject.AddComponent<UILabel>();    // the hero trial's level notice
            Child(link.m_Popup_Normal_Frame.transform, "_Title_Contents").gameObject.AddComponent<UILabel>();   // e.g. too little energy
            // the team-setting bar: its Battle button and the chosen stage's name
            Transform setting = ((Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller))).m_N_Out_Soldier_Setting_Bar.transform;
            Child(setting, "bt_battle").gameObject.AddComponent<BattleItemClick>();
            Child(setting, "_name").gameObject.AddComponent<UILabel>();
            // the moving popup (Popup_UI_Controller.Set_New_Popup): its OK button, three levels down, closes it and goes on
            GameObject moving = (GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info");
            moving.transform.FindChild("Frame/Buttons/bt_OK").GetComponent<PopupOK_Move>();
            // the two-button popups' OK button (Popup_UI_Controller.SetPushSetting), and the event bundle popup's product
            // labels and buy button (Set_EventPopup_ComplexBox)
            link.m_OK_Button.transform.FindChild("Popup_OK_Button").GetComponent<PopupOK>();
            foreach (string s in new[] { "_Contents_title", "_gem", "_coin", "_mana", "_coupon", "_price" })
                link.m_Popup_EventComplexBox.transform.FindChild(s).GetComponent<UILabel>();
            link.m_Popup_EventComplexBox.transform.FindChild("bt_ok").GetComponent<EventComplexBox_Click>();
            link.m_Popup_Info_Time_Frame.transform.FindChild("_time").GetComponent<UILabel>();   // the honor shop's time to its sale
        }
    }

    /// <summary>The effect-sound object holds one AudioSource per channel.</summary>
    public static void WireSound(GameObject sound)
    {
        for (int i = 0; i < (int)Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAX; i++) sound.AddComponent<AudioSource>();
    }

    /// <summary>The scroll manager finds its panels, grids and menu bars among its children by name.</summary>
    public static void WireScrollManager(Transform scroll)
    {
        foreach (string s in ScrollPanels) Child(Child(scroll, s + "_Scroll_Panel"), s + "_Scroll_Grid");
        foreach (string s in UpgradePanels) Child(Child(scroll, s + "_Panel"), s + "_Grid");
        foreach (string s in new[] { "In_Menu_Bar", "Out_Menu_Bar", "Friend_Menu_Bar", "Help_Scroll_Panel" }) Child(scroll, s);
        Child(Child(scroll, "Hornor_bot_ranking_frame"), "hornor_ranking_grid");
        // the army inventory's team (Create_Inven_Unit_Setting_Equip_Frame): the leader's and three units' slots, the team's attack and HP
        Transform team = Child(scroll.FindChild("In_Menu_Bar"), "03_unit");
        for (int i = 1; i <= 4; i++)
            Child(team, "_slot_" + i).gameObject.AddComponent<Soldier_Selete_Out_Controller>().m_SoiderType =
                i == 1 ? Soldier_Selete_Out_Controller.SOIDER_EQUIP_TYPE.HERO : Soldier_Selete_Out_Controller.SOIDER_EQUIP_TYPE.UNIT;
        foreach (string s in new[] { "_Text_(Att)_data", "_Text_(HP)_data" }) Child(team, s).gameObject.AddComponent<UILabel>();
    }

    /// <summary>The option frame (Ui_Link.m_Popup_Option): its OptionManager's m_ObjOption and its push
    /// check boxes' m_ObjOptionFrame are the frame itself, set before the check boxes' Awake.</summary>
    public static void WireOptionFrame(GameObject frame)
    {
        OptionManager option = frame.GetComponent<OptionManager>();
        option.m_ObjOption = frame;
        GameObject[] boxes = { option.m_ObjCheckPreset, option.m_ObjCheckBattle, option.m_ObjFriend, option.m_objEtc };
        foreach (GameObject box in boxes) box.SetActive(false);
        foreach (GameObject box in boxes) box.AddComponent<UICheckBox_Ex>().m_ObjOptionFrame = frame;
        foreach (GameObject box in boxes) box.SetActive(true);
    }

    // Total_Scroll_Manager.Awake: "<name>_Scroll_Panel" holding "<name>_Scroll_Grid", and "<name>_Panel" holding "<name>_Grid"
    static readonly string[] ScrollPanels = { "In", "Out", "Friend", "Friend_Invite", "Friend_Invite_Count", "Setting_Friend_Arena",
        "Setting_Second_Hero_Arena", "Setting_Friend", "Setting_Hero", "Setting_Unit", "Post", "GaCha", "Scenario", "Unit_Inven",
        "Unit_Make", "Hero", "Item", "Game_Friend", "PVP", "Battle_Hero", "Honor_1" };
    static readonly string[] UpgradePanels = { "Upgrade_Hero", "Upgrade_Hero_Evolve", "Upgrade_Material", "Upgrade_Evolve" };

    static Transform Of(Type component) { return ((Component)Object.FindObjectOfType(component)).transform; }

    // a blank scene object of that name under parent (null: at the root)
    static Transform Child(Transform parent, string name)
    {
        Transform t = UnityHost.Engine.MakePlaceholder(name, null).transform;
        t.parent = parent;
        return t;
    }
}
