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
                     typeof(CDNManager), typeof(NetComManager), typeof(Sound_Effect_Manager_fix), typeof(Sound_BGM_Manager_fix), typeof(Intro_Controller) } },
        // MODULES, loaded additively: the native-module objects, and System_Controller, which goes on to the title.
        { 1, new[] { typeof(ValrefenModuleManager), typeof(C2SHub2Manager), typeof(ValrefenPushManager),
                     typeof(ValrefenGameCenterManager), typeof(System_Controller) } },
        { 2, new Type[0] },
        // GAME_TITLE
        { 3, new[] { typeof(MainTitle_Controller), typeof(Main_Title_Logo) } },
        // GAME_LOADING
        { 4, new[] { typeof(Loading_Controller) } },
        // GAME_INGAME: the town (its harvests' numbers float up through FieldNumberManager, as in battle)
        { 5, new[] { typeof(GameStateManager), typeof(WorldManager), typeof(BuildResourceManager), typeof(BuildingManager),
                     typeof(MoveManager), typeof(NormalGameManager), typeof(CameraManager), typeof(AvataManager),
                     typeof(StoryManager), typeof(StoryMapCameraManager), typeof(StoryMapManager), typeof(SuspendManager), typeof(FieldNumberManager) } },
        // GAME_INGAME_UI, loaded additively with 5: the HUD and menus
        { 6, new[] { typeof(Ui_Link), typeof(Game_Ui_Controller), typeof(Total_Scroll_Manager), typeof(Popup_UI_Controller),
                     typeof(Tutorial), typeof(RankingManager), typeof(FriendManager), typeof(UnitUpgradeManager),
                     typeof(UI_Scale_Setting), typeof(Main_Scale_Setting), typeof(BoostTimerUI), typeof(ShortCut_Controller) } },
        // BATTLE (the round computer first: its Start sets the round limit the battle's Start computes with)
        { 7, new[] { typeof(BattleCreateManager), typeof(BattlePlayerManager), typeof(WinLose_Controller), typeof(Battle_UI_Scale_Setting),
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
            Of(typeof(Sound_BGM_Manager_fix)).gameObject.AddComponent<AudioSource>();   // the music's one channel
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
            // the two-button alert (Two_Button): its OK and its Cancel
            GameObject two = new GameObject("Two_Button");
            two.transform.parent = alert;
            GameObject yes = new GameObject("Two_OK_Button"), no = new GameObject("Two_Cancel_Button");
            yes.transform.parent = no.transform.parent = two.transform;
            yes.AddComponent<Popup_AlertOK>().m_AlertFrame = no.AddComponent<Popup_AlertCancel>().m_AlertFrame = alert.gameObject;
            WireRewardBox();
            // the new-version window (Intro_Controller) and the download prompt (CDNManager): hidden until
            // shown, their text set by NewPopupInfo / CDNPopupInfo, an OK button each
            GameObject update = ((Intro_Controller)Object.FindObjectOfType(typeof(Intro_Controller))).m_ObjNewVersionUI;
            update.SetActive(false);
            NewPopupInfo updateText = update.AddComponent<NewPopupInfo>();
            updateText.objTitle.AddComponent<UILabel>();
            updateText.objSummary.AddComponent<UILabel>();
            Button(update, "OK_Button").AddComponent<PopupOK_New>();
            GameObject download = ((CDNManager)Object.FindObjectOfType(typeof(CDNManager))).m_objDownEnableUI;
            download.SetActive(false);
            CDNPopupInfo downloadText = download.AddComponent<CDNPopupInfo>();
            downloadText.objTitle.AddComponent<UILabel>();
            downloadText.objSummary.AddComponent<UILabel>();
            Button(download, "OK_Button").AddComponent<PopupOK_CDN>().m_objDownEnableUI = download;
            ((SysComManager)Object.FindObjectOfType(typeof(SysComManager))).m_camSysCamera.cullingMask = 1;
        }
        if (level == 3)
        {
            // the title image the title puts back after a game (MainTitle_Controller.AddTitleImage) holds the intro's IntroManager
            ((GameObject)Resources.Load("Prefab/UI_Prefrb/01_Main_title/IntroTitleImage")).GetComponent<IntroManager>();
        }
        if (level == 5)
        {
            // the town camera looks down on the town; the ray from its centre must meet the town's ground (its bounds)
            Of(typeof(CameraManager)).localPosition = new Vector3(0f, 10f, 0f);
            Of(typeof(CameraManager)).localRotation = Quaternion.Euler(90f, 0f, 0f);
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
            WireTown();
        }
        if (level == 6)
        {
            WireScrollManager(Of(typeof(Total_Scroll_Manager)));
            Ui_Link link = (Ui_Link)Object.FindObjectOfType(typeof(Ui_Link));
            WireOptionFrame(link.m_Popup_Option);
            WireTutorial((Tutorial)Object.FindObjectOfType(typeof(Tutorial)), link);
            // the credits popup (a hidden template, as the option frame's) shows its title and text on labels
            link.m_Popup_Credit.SetActive(false);
            CreditInfo credit = link.m_Popup_Credit.AddComponent<CreditInfo>();
            foreach (GameObject label in new[] { credit.objCreditTitle, credit.objCreditText }) label.AddComponent<UILabel>();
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
            // the gem-finish popup's title, time left and price (Set_Popup_UseGem); the priced two-button popup's gem and coin
            // parts (a slot's gems, a spy's coins: their price and question) and its map part's question (Set_Popup_Other)
            foreach (string s in new[] { "_Title", "_Contents", "text_Gem" }) Child(link.m_Popup_UseGem_Frame.transform, s).gameObject.AddComponent<UILabel>();
            foreach (string part in new[] { "Gem", "Coin", "Map" })
            {
                Transform price = Child(link.m_Popup_Other_Frame.transform, part);
                foreach (string s in part == "Map" ? new[] { "_Contents" } : new[] { "text_Gem", "_Contents" }) Child(price, s).gameObject.AddComponent<UILabel>();
            }
            // a recommended user's card shows their name; a friend's card holds its Battle button in the frame hidden on the player's own
            ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]62_Friend_invite_card")).transform.FindChild("_id").GetComponent<UILabel>();
            Friend_Card friend = ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]61_Friend_list")).GetComponent<Friend_Card>();
            friend.m_Friend_Battle.transform.parent = friend.m_Friend_Battle_Frame.transform;
            // the team-setting bar: its Battle button and the chosen stage's name
            Transform setting = ((Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller))).m_N_Out_Soldier_Setting_Bar.transform;
            Child(setting, "bt_battle").gameObject.AddComponent<BattleItemClick>();
            Child(setting, "_name").gameObject.AddComponent<UILabel>();
            WireItemsAndSkills();
            WireArena();
            // the two-button popups' OK button (Popup_UI_Controller.SetPushSetting), and the event bundle popup's product
            // labels and buy button (Set_EventPopup_ComplexBox)
            link.m_OK_Button.transform.FindChild("Popup_OK_Button").GetComponent<PopupOK>();
            foreach (string s in new[] { "_Contents_title", "_gem", "_coin", "_mana", "_coupon", "_price" })
                link.m_Popup_EventComplexBox.transform.FindChild(s).GetComponent<UILabel>();
            link.m_Popup_EventComplexBox.transform.FindChild("bt_ok").GetComponent<EventComplexBox_Click>();
            link.m_Popup_Info_Time_Frame.transform.FindChild("_time").GetComponent<UILabel>();   // the honor shop's time to its sale
            // the gacha popup's boxes: their titles are labels
            foreach (string s in new[] { "Box_01", "Box_02" }) link.m_GaCha_Popup_Frame.transform.FindChild(s + "/_Title").gameObject.AddComponent<UILabel>();
            // the first-login popup's counts, found by name (Set_Popup_First)
            foreach (string s in new[] { "_info1_2", "_info2_2", "_FP", "_Trophy" }) Child(link.m_Popup_First_Frame.transform, s).gameObject.AddComponent<UILabel>();
            Game_Ui_Controller ui = Of(typeof(Game_Ui_Controller)).GetComponent<Game_Ui_Controller>();
            ui.m_UI_Camera.cullingMask = 1;   // the UI: the default layer
            ui.m_N_MoveBar_Hiden_Button.AddComponent<MoveBar_Hiden_Button>();
            // the land card (build menu, map tab) and the crop card (a farm's menu) show their name, price, time or note
            // and level in labels they find by name
            foreach (string card in new[] { "[Card]45_Map", "[Card]32_Corp" })
                foreach (string label in new[] { "Label(Name)", "Label(Money)", "Label(info)", "Label(level)" })
                    ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/" + card)).transform.FindChild(label).gameObject.AddComponent<UILabel>();
            WireArmy();
            WireQuests();
            // the level-up popup: the labels Game_Ui_Controller.LevelUp finds by name (the gift's gems, the new level),
            // its new-contents part holding the "Go" shortcut button, and its back button, which closes it
            GameObject levelUp = link.m_Level_Up_Frame;
            foreach (string s in new[] { "Label(info)", "congratulation", "text_gem", "_num" }) Child(levelUp.transform, s).gameObject.AddComponent<UILabel>();
            PopLevelUpInfo info = levelUp.AddComponent<PopLevelUpInfo>();
            info.m_ObjShortCutBtn.AddComponent<ShortCut_Button>().transform.parent = info.m_ObjNewContents.transform;
            Child(levelUp.transform, "Level_Up_Back_Button").gameObject.AddComponent<Level_Up_Back_Button>().m_LevelUp_Back_Frame = levelUp;
        }
        if (level == 7)
        {
            // the battle card (a prefab): CardAniObject finds its frame, first-attack and HP bars and labels by name
            Transform card = ((GameObject)Resources.Load("Prefab/Battle/Battle_Card_Case")).transform;
            foreach (string s in new[] { "Card_Case_(FR)", "ProgressBar_FA", "_effect_FA", "ProgressBar", "HP_Bar", "_Name", "info_x_man" }) card.FindChild(s);
            WireBattleResult((WinLose_Controller)Object.FindObjectOfType(typeof(WinLose_Controller)));
            // the skip button (its tip hidden until tapped) and the speed button's "Speed_number"
            BattlePlayerManager battle = (BattlePlayerManager)Object.FindObjectOfType(typeof(BattlePlayerManager));
            BattleSkipClick skip = ((WinLose_Controller)Object.FindObjectOfType(typeof(WinLose_Controller))).m_Popup_Skip_Button.AddComponent<BattleSkipClick>();
            skip.objTipText.transform.parent = skip.objTip.transform;
            skip.objTipText.AddComponent<UILabel>();
            Child(battle.m_Life_Frame.transform, "Speed_number").gameObject.AddComponent<UILabel>();
            // what a fallen enemy drops (a prefab): its icon is picked by a touch ("Money_Ani" on the battle's event layer)
            Transform drop = ((GameObject)Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Battle_jump")).transform;
            foreach (string s in new[] { "harvest_icon_jump", "Rotation", "position" }) drop.FindChild(s);
            Touchable(drop.FindChild("bt_icon").gameObject, "Money_Ani", 0);
            battle.m_lEventLayer = new LayerMask { value = 1 };
        }
        if (level == 8)
        {
            HeroCollectionManager collection = (HeroCollectionManager)Object.FindObjectOfType(typeof(HeroCollectionManager));
            collection.m_Collection_Name_01.AddComponent<UILabel>();
            collection.m_Collection_Name_02.AddComponent<UILabel>();
            // a collection tab's complete and new marks start hidden
            Collection_Type_Controller tab = collection.m_Collection_Tab_Button.GetComponent<Collection_Type_Controller>();
            tab.m_Complete.SetActive(false);
            tab.m_New.SetActive(false);
            // a row of the collection list: seven hero slots (Create_Collection_Scroll_Frame finds them by name)
            for (int i = 1; i <= 7; i++) Child(collection.m_Collection_List.transform, "slot" + i.ToString("d2"));
            // the hero info popup closes on an info button of its own, which holds no hero
            Child(collection.m_Collection_Hero_Info_Popup.transform, "Close_Button").gameObject.AddComponent<Collection_Hero_Info_Button>();
        }
    }

    /// <summary>The reward box (TreasureManager.SetRewardBox, the prefab is the same object each load): the coin, gem,
    /// coupon, friendship point, item and unit parts with their labels and icons; and the hero case's picture.</summary>
    static void WireRewardBox()
    {
        Transform box = ((GameObject)Resources.Load("Prefab/UI/Other/Box_Reward")).transform;
        foreach (string s in new[] { "1_coin/text(coin)", "0_gem/text(gem)", "0_coupon/text(coupon)", "0_FP/text(FP)", "3_item/Label(item)", "4_unit/Label(unit)" })
            box.FindChild(s).gameObject.AddComponent<UILabel>();
        box.FindChild("3_item/icon");
        box.FindChild("4_unit/icon");
        ((GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/In_Menu_Bar/Equip_Soldier_case")).transform.FindChild("texture_img");
    }

    /// <summary>The battle's result screens (WinLose_Controller): the result frame holds the win, loss and continue
    /// frames, the reward boxes and the buttons that leave; each screen and popup is hidden until the battle shows it.</summary>
    static void WireBattleResult(WinLose_Controller w)
    {
        Transform result = w.m_Battle_Result_Frame.transform;
        foreach (GameObject f in new[] { w.m_Battle_Box_Open_Button, w.m_Battle_Arena_Button_Frame, w.m_Battle_Story_Button_Frame, w.m_Battle_Scenario_Info,
                                         w.m_Battle_Battle_Info, w.m_Battle_Lose_Info, w.m_Battle_Win_Frame, w.m_Battle_Lose_Frame, w.m_Battle_Reset_Frame,
                                         w.m_Battle_Reward_Box, w.m_FaceBookPost })
            f.transform.parent = result;
        foreach (GameObject f in new[] { w.m_Battle_Wind_Title_Text, w.m_Battle_Battle_Info_Text, w.m_Battle_Lose_Continue, w.m_Battle_Lose_ReStart_Text,
                                         w.m_Battle_Lose_Timer_Title })
            f.AddComponent<UILabel>();      // texts the game localizes
        foreach (GameObject f in new[] { w.m_Battle_Scenario_Coin_Text, w.m_Battle_Scenario_Exp_Text, w.m_Battle_Wind_Title_Text }) f.transform.parent = w.m_Battle_Scenario_Info.transform;
        foreach (GameObject f in new[] { w.m_Battle_Battle_Info_Text, w.m_Battle_Arena_FP_Frame }) f.transform.parent = w.m_Battle_Battle_Info.transform;
        w.m_Battle_Arena_FP_Text.transform.parent = w.m_Battle_Arena_FP_Frame.transform;
        foreach (GameObject f in new[] { w.m_Battle_Lose_Time_Text, w.m_Battle_Lose_Coin_Text, w.m_Battle_Lose_Exp_Text, w.m_Battle_Lose_Timer_Title })
            f.transform.parent = w.m_Battle_Lose_Info.transform;
        foreach (GameObject f in new[] { w.m_Battle_Lose_ReStart_Gem, w.m_Battle_Lose_Continue, w.m_Battle_Lose_ReStart_Text }) f.transform.parent = w.m_Battle_Reset_Frame.transform;
        // the results popup after a declined continue or a draw (Set_WinLose_Popup_Setting): its win and loss frames for each kind of battle
        foreach (GameObject f in new[] { w.m_Result_Win_1_PVE_Frame, w.m_Result_Win_2_PVP_Frame, w.m_Result_Win_3_Friend_Frame, w.m_Result_Win_Back_Frame })
            f.transform.parent = w.m_Result_Win_Frame.transform;
        w.m_Result_Win_1_PVE_Back_Button.transform.parent = w.m_Result_Win_1_PVE_Frame.transform;
        foreach (GameObject f in new[] { w.m_Result_Lose_1_Reset_Frame, w.m_Result_Lose_2_PVE_Frame, w.m_Result_Lose_3_Buy_Gem_Frame, w.m_Result_Lose_4_Gem_Popup_Frame })
            f.transform.parent = w.m_Result_Lose_Frame.transform;
        foreach (string s in new[] { "title_win", "title_lose" }) Child(w.m_Result_Win_Frame.transform, s);
        foreach (string s in new[] { "Lose_(Coin)", "_text_(info)1", "_text_(info)2", "Label_(info)" })
            w.m_Result_Lose_2_PVE_Frame.transform.FindChild("Result/" + s).gameObject.AddComponent<UILabel>();
        foreach (string s in new[] { "Label_(count)", "Label_(User_jewelcount)", "Label_(Jewel_Title)", "Label_(info)" })
            w.m_Result_Win_2_PVP_Frame.transform.FindChild("Result_02/" + s).gameObject.AddComponent<UILabel>();
        w.m_Result_Win_2_PVP_Frame.transform.FindChild("Result_02/jewel_icon");
        Child(w.m_Result_Win_2_PVP_Frame.transform, "bt_BirthStoneInfo").gameObject.AddComponent<Battle_BirthStoneInfo_Button>();
        foreach (string s in new[] { "Label_(point)", "Label_(info)" }) w.m_Result_Win_3_Friend_Frame.transform.FindChild("Result_03/" + s).gameObject.AddComponent<UILabel>();
        // the buttons: open the boxes; continue with gems or not; re-battle, the story map, the arena, home; share
        w.m_Battle_Box_Open_Button.AddComponent<Battle_Popup_OK_Button>();
        Child(w.m_Battle_Reset_Frame.transform, "bt_Reset").gameObject.AddComponent<Battle_Reset_Button>();
        Child(w.m_Battle_Reset_Frame.transform, "bt_NoReset").gameObject.AddComponent<Battle_NoReset_Button>();
        Button(w.m_Battle_Story_Button_Frame, "bt_ReBattle", typeof(Battle_Out_Go_Story_ReBattle), "_bt_ReBattle", "_ReBattle");
        Button(w.m_Battle_Story_Button_Frame, "bt_Scenario", typeof(Battle_Out_Go_Story), "_bt_Scenario");
        Button(w.m_Battle_Story_Button_Frame, "bt_home", typeof(Battle_Out_Go_Home), "_bt_home");
        Button(w.m_Battle_Arena_Button_Frame, "bt_Arena", typeof(Battle_Out_Go_Battle), "_bt_Arena");
        Button(w.m_Battle_Arena_Button_Frame, "bt_home", typeof(Battle_Out_Go_Home), "_bt_home");
        w.m_FaceBookPost.AddComponent<SocialPostBattleStage>();
        // the reward boxes: "position<n>" holds the places "p<n>_<i>" of n boxes (a box: WireRewardBox)
        for (int n = 1; n <= 6; n++)
        {
            Transform position = Child(w.m_Battle_Reward_Box.transform, "position" + n);
            for (int i = 1; i <= n; i++) Child(position, "p" + n + "_" + i);
            position.gameObject.SetActive(false);
        }
        // the battle gem shop: a place for each of the shop's gem packs (two), and the buy popup with its buy and cancel buttons
        w.m_Battle_Cash_Bar_Frame.transform.parent = w.m_Battle_Cash_Frame.transform;
        for (int i = 1; i <= 2; i++) Child(w.m_Battle_Cash_Bar_Frame.transform, "Gem_0" + i);
        Child(w.m_Battle_Cash_Bar_Frame.transform, "Label_(gem)").gameObject.AddComponent<UILabel>();
        Child(w.m_Battle_Cash_Popup_Frame.transform, "Gem_Popup");
        Child(w.m_Battle_Cash_Popup_Frame.transform, "_text_(info)").gameObject.AddComponent<UILabel>();
        Child(w.m_Battle_Cash_Popup_Frame.transform, "bt_1_Button").gameObject.AddComponent<Battle_Cash_Buy_Button>();
        Child(w.m_Battle_Cash_Popup_Frame.transform, "bt_Cancel").gameObject.AddComponent<Battle_Cash_Cancel_Button>();
        // the adventurer popup: the invitation (its texts, the adventurer's card, join and cancel) and the join's result
        // (its text and the OK that leaves)
        Transform invite = Child(w.m_Adverture_Init_Frame.transform, "Pop_invite_alliance");
        foreach (string s in new[] { "text_1title", "text_info", "text_info2" }) Child(invite, s).gameObject.AddComponent<UILabel>();
        Child(invite, "Card");
        Child(invite, "Join_Ok_Button").gameObject.AddComponent<Battle_Alliance_Join_Button>();
        Child(invite, "Join_Cancel_Button").gameObject.AddComponent<Battle_Alliance_Cancel_Button>();
        w.m_Adverture_Popup_Frame.transform.parent = w.m_Adverture_Init_Frame.transform;
        Child(w.m_Adverture_Popup_Frame.transform, "_Title_Contents").gameObject.AddComponent<UILabel>();
        Child(w.m_Adverture_Popup_Frame.transform, "OK_Button").gameObject.AddComponent<Battle_Alliance_Cancel_Button>();
        // the new-unit popup: the unit's name and picture, and its OK
        Child(w.m_Popup_Info.transform, "[Info]_Label_(Name)").gameObject.AddComponent<UILabel>();
        Child(w.m_Popup_Info.transform, "_Army_Icon");
        PopupOK_Battle ok = w.m_Popup_Only_Ok_Button.AddComponent<PopupOK_Battle>();
        foreach (Transform blank in ok.transform) Object.Destroy(blank.gameObject);     // its frames are the popup's own
        ok.m_Popup_Back_Frame = w.m_Popup_Main_Back;
        ok.m_Popup_Battle_Frame = w.m_Popup_Battle;
        ok.m_Popup_Button_Frame = w.m_Popup_Button_Frame;
        ok.m_Popup_Normal_Frame = w.m_Popup_Normal;
        ok.m_Popup_Info_Frame = w.m_Popup_Info;
        ok.m_Popup_Info_Back_Frame = w.m_Popup_Info_Back;
        w.m_Popup_Only_Ok_Button.transform.parent = w.m_Popup_Button_Frame.transform;
        foreach (GameObject f in new[] { w.m_Battle_Result_Frame, w.m_Battle_Cash_Frame, w.m_Battle_Cash_Popup_Frame, w.m_Result_Win_Frame, w.m_Result_Lose_Frame,
                                         w.m_Adverture_Init_Frame, w.m_Adverture_Popup_Frame, w.m_Result_Rebirth, w.m_Popup_Main_Back, w.m_Popup_Info_Back,
                                         w.m_Popup_Normal, w.m_Popup_Battle, w.m_Popup_Info, w.m_Popup_Button_Frame, w.m_Popup_OK_Button, w.m_Popup_NO_Button })
            f.SetActive(false);
    }

    // a button of that script under parent, with its labels
    static void Button(GameObject parent, string name, Type script, params string[] labels)
    {
        Transform button = Child(parent.transform, name);
        button.gameObject.AddComponent(script);
        foreach (string s in labels) Child(button, s).gameObject.AddComponent<UILabel>();
    }

    // The town's layers: the parts of a building a touch lands on, and the ground the build and move cursors are
    // dragged over. The town managers' masks point at them; the UI cameras draw the default layer only.
    public const int BuildLayer = 11, GroundLayer = 12;

    /// <summary>The town's prefabs (the building, its grid, cursor, balloons and edit buttons; the progress bars) and
    /// the ground, with the tags, layers and colliders the town managers' rays look for.</summary>
    static void WireTown()
    {
        BuildResourceManager r = (BuildResourceManager)Object.FindObjectOfType(typeof(BuildResourceManager));
        r.r_BaseObject.name = r.r_BaseObject.tag = "BaseBuild";
        foreach (GameObject grid in new[] { r.r_Grid_11, r.r_Grid_22, r.r_Grid_33 }) Touchable(grid, "Grid", BuildLayer);
        foreach (GameObject balloon in new[] { r.r_Balloon_Default, r.r_Balloon_Default_ZZZ, r.r_Farm_Finish }) Touchable(balloon, "Icon", BuildLayer);
        Touchable(r.r_Corsor_Col, "Corsor_Col", GroundLayer).name = "Corsor_Col";
        Touchable(r.r_Building_Box.transform.FindChild("Edit_Ok_Button").gameObject, "Edit_Ok", BuildLayer);
        Touchable(r.r_Building_Box.transform.FindChild("Edit_Cancel_Button").gameObject, "Edit_Cancel", BuildLayer);
        foreach (string edit in new[] { "Ok", "Sell", "Back" })
            Touchable(r.r_Move_Box.transform.FindChild("Edit_" + edit + "_Button").gameObject, "Edit_" + edit, BuildLayer);
        Touchable(((WorldManager)Object.FindObjectOfType(typeof(WorldManager))).m_objCheckCenterFloor, "Untagged", GroundLayer);
        // the info bar (its gem icon finishes the work at once), the harvest bar and the house's mini bar
        GameObject bar = Touchable((GameObject)Resources.Load("Prefab/UI/harvest_InfoBar/GageBar"), "UseGem", BuildLayer);
        foreach (GameObject b in new[] { bar, (GameObject)Resources.Load("Prefab/UI/harvest_InfoBar/GageBar_Harvest") })
        {
            b.transform.FindChild("Progress_Bar").gameObject.AddComponent<UISlider>();
            b.transform.FindChild("State_Text").gameObject.AddComponent<UILabel>();
            b.transform.FindChild("_icon");
        }
        // a crop's first growing steps: inspector fields of type Object, which blank placeholders don't fill (each crop's
        // ripe art, balloon and card are the empty .prefab files of the folders BuildResourceManager loads whole)
        r.r_Crop0 = Child(r.transform, "r_Crop0").gameObject;
        r.r_Crop1 = Child(r.transform, "r_Crop1").gameObject;
        r.r_Crop2 = Child(r.transform, "r_Crop2").gameObject;
        GameObject mini = (GameObject)Resources.Load("Prefab/UI/harvest_InfoBar/MiniBar");
        mini.transform.FindChild("Number").gameObject.AddComponent<UILabel>();
        mini.transform.FindChild("_icon");

        LayerMask build = new LayerMask { value = 1 << BuildLayer }, ground = new LayerMask { value = 1 << GroundLayer };
        ((NormalGameManager)Object.FindObjectOfType(typeof(NormalGameManager))).m_lEventLayer = build;
        BuildingManager bm = (BuildingManager)Object.FindObjectOfType(typeof(BuildingManager));
        bm.m_lEventLayer = build;
        bm.m_lCorsorLayer = bm.m_lCenterCheckLayer = ground;
        MoveManager mm = (MoveManager)Object.FindObjectOfType(typeof(MoveManager));
        mm.m_lEventLayer = build;
        mm.m_lCorsorLayer = ground;
        ((CameraManager)Object.FindObjectOfType(typeof(CameraManager))).m_lCenterCheckLayer = ground;
        ((AvataManager)Object.FindObjectOfType(typeof(AvataManager))).m_lCollisionLayer = ground;   // the avatars walk on the ground
    }

    static GameObject Touchable(GameObject go, string tag, int layer)
    {
        go.tag = tag;
        go.layer = layer;
        go.AddComponent<BoxCollider>();
        return go;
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
        // the sound check boxes: their check sprites' names are the PlayerPrefs keys the sound managers read,
        // and they are no push boxes (no option frame); the volume sliders tell the frame's OptionManager
        option.m_CheckEffect = SoundBox(option.m_CheckEffect, "Check_Effect");
        option.m_CheckBGM = SoundBox(option.m_CheckBGM, "Check_BGM");
        option.m_objSoundFXVolume.GetComponent<UISlider>().eventReceiver = frame;
        option.m_objSoundFXVolume.GetComponent<UISlider>().functionName = "SetSoundFXVolume";
        option.m_objMusicVolume.GetComponent<UISlider>().eventReceiver = frame;
        option.m_objMusicVolume.GetComponent<UISlider>().functionName = "SetMusicVolume";
        option.m_LabelAllPushText.AddComponent<UILabel>();
    }

    /// <summary>The buttons the tutorial points at (Tutorial's fields) are the scene's buttons: each holds its own
    /// script and a Tutorial_Play of its tutorial step; the main quest's is the HUD's quest icon, a building card
    /// (a prefab) tells its step too, and the cards it points at are in the scroll manager's grid.</summary>
    static void WireTutorial(Tutorial tutorial, Ui_Link link)
    {
        TutorialButton(tutorial.m_R_Menu_1_Button, Tutorial.TUTORIAL_TYPE.MENU_1, b => b.AddComponent<Menu_Controller>().m_MenuMode = Menu_Controller.MENU_MODE.MENU_1);
        TutorialButton(tutorial.m_R_1_Build_Button, Tutorial.TUTORIAL_TYPE.BUILDING, b => b.AddComponent<MenuLR_Controller>().MenuNumber = Game_Ui_Controller.SCROLL_TYPE.MENU_BUILD);
        TutorialButton(tutorial.m_Build_Tab1_Button, Tutorial.TUTORIAL_TYPE.BUILD_TAB_1, b => b.AddComponent<Build_TabBar_Controller>().TabNumber = Game_Ui_Controller.BUILD_TAB.HOUSE_FARM_BUILDING);
        Object.Destroy(tutorial.m_Main_Quest_Button);
        tutorial.m_Main_Quest_Button = ((Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller))).m_Quest_Main;
        ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building")).GetComponent<Tutorial_Play>().m_Tutorial_Type = Tutorial.TUTORIAL_TYPE.BUILDING_CARD;
        link.m_In_Scroll_Grid = Of(typeof(Total_Scroll_Manager)).FindChild("In_Scroll_Panel/In_Scroll_Grid").gameObject;
    }

    // The button's own script (set while the button is hidden, before its Awake), then its Tutorial_Play of that step.
    static void TutorialButton(GameObject button, Tutorial.TUTORIAL_TYPE step, Action<GameObject> script)
    {
        button.SetActive(false);
        script(button);
        button.AddComponent<Tutorial_Play>().m_Tutorial_Type = step;
        button.SetActive(true);
    }

    // A check box in place of the blank one, its check sprite named sprite.
    static GameObject SoundBox(GameObject blank, string sprite)
    {
        GameObject box = new GameObject(blank.name);
        box.transform.parent = blank.transform.parent;
        Object.Destroy(blank);
        box.SetActive(false);
        GameObject check = new GameObject(sprite);
        check.transform.parent = box.transform;
        box.AddComponent<UICheckBox_Ex>().m_SpriteCheck = check.AddComponent<UISprite>();
        box.SetActive(true);
        return box;
    }

    // Total_Scroll_Manager.Awake: "<name>_Scroll_Panel" holding "<name>_Scroll_Grid", and "<name>_Panel" holding "<name>_Grid"
    static readonly string[] ScrollPanels = { "In", "Out", "Friend", "Friend_Invite", "Friend_Invite_Count", "Setting_Friend_Arena",
        "Setting_Second_Hero_Arena", "Setting_Friend", "Setting_Hero", "Setting_Unit", "Post", "GaCha", "Scenario", "Unit_Inven",
        "Unit_Make", "Hero", "Item", "Game_Friend", "PVP", "Battle_Hero", "Honor_1" };
    static readonly string[] UpgradePanels = { "Upgrade_Hero", "Upgrade_Hero_Evolve", "Upgrade_Material", "Upgrade_Evolve" };

    /// <summary>The item screen's and the skill tree's scene content and the popups they open, found by name.</summary>
    static void WireItemsAndSkills()
    {
        Transform scroll = Of(typeof(Total_Scroll_Manager));
        Game_Ui_Controller ui = (Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller));
        Ui_Link link = (Ui_Link)Object.FindObjectOfType(typeof(Ui_Link));

        // Item_Equip_State_Setting: the hero's stats with the items worn, under In_Menu_Bar/02_item
        Transform stats = Child(scroll.FindChild("In_Menu_Bar"), "02_item");
        foreach (string s in new[] { "_Text_(level)", "_Text_(Att)_data", "_Text_(SPL)_data", "_Text_(DEF)_data", "_Text_(SPD)_data", "_Text_(RES)_data", "_Text_(HP)_data" })
            Child(stats, s).gameObject.AddComponent<UILabel>();
        // the item bar: its tab buttons (Item_Tab_00 all, 01-05 the equipment kinds, 06 use items) with their highlights,
        // the tab's name and the "items/slots" count (Set_Item_Button_Setting)
        int[] itemTabs = { 0, 31, 32, 33, 34, 35, 36 };
        for (int i = 0; i < itemTabs.Length; i++)
        {
            Transform tab = Child(ui.m_N_In_Item_Bar.transform, "Item_Tab_0" + i);
            tab.gameObject.AddComponent<ItemTab_Button_Controller>().TabNumber = (Game_Ui_Controller.ITEM_TAB)itemTabs[i];
            Child(tab, "Select_0" + i);
        }
        foreach (string s in new[] { "Name_02", "_slot_count" }) Child(ui.m_N_In_Item_Bar.transform, s).gameObject.AddComponent<UILabel>();
        // Ui_Link's item scroll is the scroll manager's (an equipped or sold item's card is redrawn through it)
        link.m_Item_Scroll_Panel = scroll.FindChild("Item_Scroll_Panel").gameObject;
        link.m_Item_Scroll_Grid = scroll.FindChild("Item_Scroll_Panel/Item_Scroll_Grid").gameObject;
        link.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().m_Panel = link.m_Item_Scroll_Panel.GetComponent<UIPanel>();   // its cards follow the scroll
        // the moving popup (Popup_UI_Controller.Set_Item_Popup, Set_New_Popup): the card rides on PopUp_moving_case and
        // the OK button, PopupOK_Move, sits three levels under the popup it closes. A prefab is the same object at each
        // load, and a blank one answers FindChild and GetComponent with what it lacks, made once.
        Transform moving = ((GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info")).transform;
        moving.FindChild("PopUp_moving_case");
        moving.FindChild("Pop_Buttons/Pop_OK/bt_OK").gameObject.GetComponent<PopupOK_Move>();
        // the slot "+" card (an item card) adds slots; a skill's card shows it worn with the marks Equip_Skill finds by name
        // under the equip button tapped
        ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]42_Item")).GetComponent<Item_Card>().m_Item_Slot_Plus.GetComponent<Item_Slot_Plus>();
        Skill_case skill = ((GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/In_Menu_Bar/skill_tree_case_(new)")).GetComponent<Skill_case>();
        skill.m_Skill_Equip_1.name = "Equip_1";
        skill.m_Skill_Equip_2.name = "Equip_2";
        skill.m_Skill_Equip_1.transform.parent = skill.m_Skill_Equip_2.transform.parent = skill.m_Skill_Equip_Frame.transform;

        // the skill tree (SkillTreeManager, Set_Skill_Button_Setting). Top: the tab's name, the points left and the five
        // worn skills (each tapped to take it off). Main: per tab (1 magic, 2 heroes, 3 units, 4 economy) its tree of
        // skill slots; beside it the points spent per tab or the picked skill's details and buttons; the reset button.
        // Bottom: the tab buttons (Skill_Tab_01 magic, 02 units, 03 heroes, 04 economy) with their highlights.
        Transform top = ui.m_N_In_Skill_Menu.transform, main = ui.m_N_In_Skill_Main_Menu.transform;
        foreach (string s in new[] { "Name_02", "_text_point_2" }) Child(top, s).gameObject.AddComponent<UILabel>();
        for (int i = 1; i <= 5; i++) Child(top, "texture_skill_" + i).gameObject.AddComponent<Skill_UnEquip_Button>().m_Skill_Pos = i;
        Transform all = Child(main, "about_all"), about = Child(main, "about_skill");
        for (int t = 1; t <= 4; t++)
        {
            Transform tree = Child(main, "0" + t + "_tree_slot");
            for (int i = 1; i <= 4; i++) Child(tree, t + "_slot_0" + i).gameObject.AddComponent<Skill_Select_Controller>();
            Child(all, "_text_info_skill_" + t).gameObject.AddComponent<UILabel>();
        }
        foreach (string s in new[] { "_text_info", "_text_info2", "_text_extend2" }) Child(about, s).gameObject.AddComponent<UILabel>();
        Child(about, "_bt_1point").gameObject.AddComponent<Skill_PointPlus_Button>();
        Child(Child(about, "bt_extend"), "_bt_extend").gameObject.AddComponent<Skill_Upgrade_Button>();
        Child(main, "_bt_point_reset").gameObject.AddComponent<Skill_Point_Reset_Button>();
        int[] skillTabs = { 1, 3, 2, 4 };
        for (int i = 0; i < skillTabs.Length; i++)
        {
            Transform tab = Child(ui.m_N_In_Bottom_Skill_Menu.transform, "Skill_Tab_0" + (i + 1));
            tab.gameObject.AddComponent<SkillTab_Button_Controller>().TabNumber = (Game_Ui_Controller.SKILL_TAB)skillTabs[i];
            Child(tab, "Background_Select_0" + (i + 1));
        }
        // the skill bonus popup (Create_Skill_Upgrade_Setting): its name, bonus and prices, the friend-point and gem buttons
        Transform extend = ((GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Skill_Extend")).transform;
        foreach (string s in new[] { "_text_info", "_text_reward", "_Text_FP", "_Text_Gem" }) extend.FindChild(s).gameObject.GetComponent<UILabel>();
        extend.FindChild("_bt_Use_need").gameObject.GetComponent<Skill_Up_FP_Button>();
        extend.FindChild("_bt_Use_Gem").gameObject.GetComponent<Skill_Up_Gem_Button>();
    }

    /// <summary>The arena's and the ranking's scene content and the cards they make, found by name.</summary>
    static void WireArena()
    {
        Game_Ui_Controller ui = (Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller));
        // an arena's card (Create_Battle_Arena_Scroll_Frame): its title, the player's rank there and its class
        Transform arena = ((GameObject)Resources.Load("Prefab/UI_Prefrb/05_PVP/[PVP]_card_list")).transform;
        foreach (string s in new[] { "_title_1", "ranking", "rankingtext" }) arena.FindChild(s).GetComponent<UILabel>();
        arena.FindChild("class");
        // the arena menu's record (Hero_Battle_Setting), the lobby's header (ViewArenaLobby_Manager: the arena's kind, name and
        // the player's rank there) and its tab labels (BattleTabButton), the battle bar's attack, HP and rank points
        Hero_Battle_Setting record = ui.m_N_In_PVP_Menu.GetComponent<Hero_Battle_Setting>();
        foreach (GameObject o in new[] { record.m_Battle_Season_WinLose, record.m_Battle_Trophy, record.m_Battle_Winning }) o.GetComponent<UILabel>();
        foreach (string s in new[] { "_title", "_title2", "_rank" }) Child(ui.m_N_In_Battle_Arena.transform, s).gameObject.AddComponent<UILabel>();
        foreach (string s in new[] { "_Text_(grade)", "_Text_(WinPoint)", "_Text_(Rank)", "_Text_(point)" }) Child(ui.m_N_In_Main_Menu.transform, s).gameObject.AddComponent<UILabel>();
        foreach (string s in new[] { "_Text_(Att)_data", "_Text_(HP)_data", "_Text_(RP)_data" }) Child(ui.m_N_In_Bottom_Battle_Menu.transform, s).gameObject.AddComponent<UILabel>();
        // an opponent's card in the lobby (Battle_User_Card): the spy button (the lock frame) with its price, and the
        // opponent's attack and HP under the frame the spying opens
        Battle_User_Card opponent = ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]51_Battle_friend")).GetComponent<Battle_User_Card>();
        foreach (GameObject o in new[] { opponent.m_User_Info_Lock_Info_Text, opponent.m_User_Info_Lock_Coin_Text }) o.transform.parent = opponent.m_User_Info_Lock_Frame.transform;
        foreach (GameObject o in new[] { opponent.m_User_Info_View_Attack_Text, opponent.m_User_Info_View_Attack_Value_Text, opponent.m_User_Info_View_Hp_Text, opponent.m_User_Info_View_Hp_Value_Text })
            o.transform.parent = opponent.m_User_Info_View_Frame.transform;
        foreach (GameObject o in new[] { opponent.m_User_Info_Lock_Info_Text, opponent.m_User_Info_View_Attack_Text, opponent.m_User_Info_View_Hp_Text }) o.GetComponent<UILabel>();

        // the ranking popup: RankingManager draws into the scroll manager's ranking frame (its RankingPopupInfo); the
        // ranking's time left and its notice are labels; each list's grid sits in its scroll frame
        RankingManager.instance.ObjRanking = Of(typeof(Total_Scroll_Manager)).GetComponent<Total_Scroll_Manager>().m_obj_Ranking_Frame;
        RankingPopupInfo ranking = RankingManager.instance.ObjRanking.GetComponent<RankingPopupInfo>();
        foreach (GameObject o in new[] { ranking.ObjInfoLabel, ranking.ObjRankNoticeText }) o.GetComponent<UILabel>();
        ranking.ObjRankingListGrid.transform.parent = ranking.ObjRankingListFrame.transform;
        ranking.ObjRankRewardGrid_Taren.transform.parent = ranking.ObjRankRewardFrame_Taren.transform;
        ranking.ObjRankRewardGrid_Lorensia.transform.parent = ranking.ObjRankRewardFrame_Lorensia.transform;
        // a rank class's row of the reward list: its three reward slots
        HonorListInfo honor = ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]66_honor_list")).GetComponent<HonorListInfo>();
        for (int i = 0; i < honor.m_ArrObjRewardSlot.Length; i++) honor.m_ArrObjRewardSlot[i] = honor.transform.FindChild("_slot_" + (i + 1)).gameObject;
    }

    /// <summary>The army's and the upgrade center's scene parts: the unit card's sell button, the moving popup's info part, the
    /// upgrade frame's buttons, tabs and material slots (found by name), each holding its script.</summary>
    static void WireArmy()
    {
        // the unit card (a prefab): its sell button sits in the card's inventory frame, two levels under the card that
        // Soldier_Delete_Button lifts into the dismiss popup
        Unit_Card unit = ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Unit_(fix)")).GetComponent<Unit_Card>();
        unit.m_Unit_Inven_Sell_Button.transform.parent = unit.m_Unit_Inven_Frame.transform;
        // a unit's and a hero's card hold their buttons' scripts under "_Script", which a card copied into a popup hides
        // (Set_Unit_Popup); the hero card's slot "+" adds slots
        foreach (GameObject o in new[] { unit.m_Script_Setting_Unit, unit.m_Script_Inven_Unit, unit.m_Script_Make_Unit }) o.transform.parent = unit.transform.FindChild("_Script");
        Hero_Card hero = ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)")).GetComponent<Hero_Card>();
        foreach (GameObject o in new[] { hero.m_Script_Inven_Hero, hero.m_Script_Setting_Hero, hero.m_Script_Setting_Arena_Hero, hero.m_Script_Setting_Second_Arena_Hero,
                                         hero.m_Script_Setting_Friend, hero.m_Script_Setting_Arena_Friend })
            o.transform.parent = hero.transform.FindChild("_Script");
        hero.m_Hero_Slot_Plus.GetComponent<Unit_Slot_Plus>();
        // Ui_Link's hero and unit scrolls are the scroll manager's (a help list's Out shows the army's list again)
        Ui_Link link = (Ui_Link)Object.FindObjectOfType(typeof(Ui_Link));
        link.m_Hero_Scroll_Panel = Of(typeof(Total_Scroll_Manager)).FindChild("Hero_Scroll_Panel").gameObject;
        link.m_Unit_Scroll_Panel = Of(typeof(Total_Scroll_Manager)).FindChild("Unit_Inven_Scroll_Panel").gameObject;
        // the moving popup's info part (Set_Unit_Popup): the card's tooltip, or the dismiss question and its coins
        string moving = "Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/";
        ((GameObject)Resources.Load(moving + "Popup_moving_case_Info")).transform.FindChild("Pop_Info");
        ((GameObject)Resources.Load(moving + "00_Info_scroll")).transform.FindChild("_text_(temp)").GetComponent<UILabel>();
        foreach (string s in new[] { "_text_(info2)", "_use_coin" })
            ((GameObject)Resources.Load(moving + "03_Soldier_sell")).transform.FindChild(s).GetComponent<UILabel>();

        // the upgrade center (Ui_Link's template of UpGrade_Frame): the hero's select, upgrade, evolve and OK buttons, the
        // button back to the heroes, the upgrade and evolve tabs, and the eight material slots with their lock, labels and case
        UpGrade_Frame frame = link.m_UpgradeCenter_Frame.GetComponent<UpGrade_Frame>();
        frame.m_Upgrade_Script_Select.AddComponent<UpGrade_Hero_Select_Button>();
        frame.m_Upgrade_Script_Upgrade.AddComponent<UpGrade_Button>();
        frame.m_Upgrade_Script_Evolve.AddComponent<UpGrade_Evolve_Button>();
        frame.m_Upgrade_Script_OK.AddComponent<UpGrade_Finish_Button>();
        frame.m_Upgrade_Main_Back_Button.AddComponent<UpGrade_Unit_Back>();
        frame.m_Upgrade_Tab_01.AddComponent<UpGrade_Tab>().m_Tab = UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE;
        frame.m_Upgrade_Tab_02.AddComponent<UpGrade_Tab>().m_Tab = UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE;
        for (int i = 1; i <= 8; i++)
        {
            Transform slot = Child(frame.m_Upgrade_Item_Slot.transform, "slot_0" + i);
            slot.gameObject.AddComponent<UpGrade_Material_UnEquip>().SlotNumber = i;
            foreach (string s in new[] { "_text_info_0", "_text_count_0" }) Child(slot, s + i).gameObject.AddComponent<UILabel>();
            foreach (string s in new[] { "_icon_lock_0", "_Select_Mark_0", "case_0" }) Child(slot, s + i);
        }
        // the upgrade's effect (a prefab): its success part holds the effect that shows the result and ends it
        ((GameObject)Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/Upgrade_effect")).transform.FindChild("effect_success");
    }

    /// <summary>The quests' scene content: the HUD's quest icons (each a Quest_Select_Controller of its slot of QuestManager's
    /// list: the main quest 0, the level quest 1, the sub quests 2-4), the main quest's story frame (hidden until shown; a
    /// tap on it goes on to the start popup) holding the NPC, the quest's title and words, the quest popup's labels found
    /// by name, its finish button, an active sub quest's delete button, which asks its PopupOK to cancel the quest, and
    /// the sub-quest board's cards and refresh.</summary>
    static void WireQuests()
    {
        Game_Ui_Controller ui = (Game_Ui_Controller)Object.FindObjectOfType(typeof(Game_Ui_Controller));
        GameObject[] icons = { ui.m_Quest_Main, ui.m_Quest_Level, ui.m_Quest_Sub_01, ui.m_Quest_Sub_02, ui.m_Quest_Sub_03 };
        for (int i = 0; i < icons.Length; i++) icons[i].AddComponent<Quest_Select_Controller>().QuestNumber = i;
        Popup_UI_Controller popup = (Popup_UI_Controller)Object.FindObjectOfType(typeof(Popup_UI_Controller));
        StoryTouch touch = popup.m_Story_Frame.AddComponent<StoryTouch>();
        Object.Destroy(touch.StoryFrame);
        touch.StoryFrame = popup.m_Story_Frame;
        foreach (GameObject part in new[] { popup.m_Story_Left_Frame, popup.m_Story_Center_Frame, popup.m_Story_Right_Frame }) part.transform.parent = popup.m_Story_Frame.transform;
        foreach (string s in new[] { "Name", "Story" }) Child(popup.m_Story_Center_Frame.transform, s).gameObject.AddComponent<UILabel>();
        Child(popup.m_Story_Left_Frame.transform, "_img");
        popup.m_Story_Frame.SetActive(false);
        Ui_Link link = (Ui_Link)Object.FindObjectOfType(typeof(Ui_Link));
        foreach (string s in new[] { "_Title", "_Contents", "_Count" }) Child(link.m_Popup_Quest_Frame.transform, s).gameObject.AddComponent<UILabel>();
        link.m_Quest_Finish_Button.AddComponent<PopupOK>();
        link.m_Quest_Delete_Button.AddComponent<Quest_Delete_Button>();
        link.m_Quest_Delete_Button.AddComponent<PopupOK>();
        // the sub-quest board: a card's name, price and goal, and the quest bar's refresh button
        foreach (string label in new[] { "Label(Name)", "Label(Money)", "Label(info)" })
            ((GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]35_Quest")).transform.FindChild(label).gameObject.AddComponent<UILabel>();
        Child(ui.m_N_Out_Quest_Bar.transform, "Sub_Quest_Refresh_Button").gameObject.AddComponent<Sub_Quest_Refresh_Controller>();
    }

    static Transform Of(Type component) { return ((Component)Object.FindObjectOfType(component)).transform; }

    // a button of that name under parent: a scene object whose script's inspector values the caller sets
    static GameObject Button(GameObject parent, string name)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = parent.transform;
        return button;
    }

    // a blank scene object of that name under parent (null: at the root)
    static Transform Child(Transform parent, string name)
    {
        Transform t = UnityHost.Engine.MakePlaceholder(name, null).transform;
        t.parent = parent;
        return t;
    }
}
