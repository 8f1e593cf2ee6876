// The levels (scenes) were not shipped: for each build index, the components its scene holds, in the
// order they are made (../shared/map/jobs.md section 3.1). Singletons that make themselves on first use
// (SettingManager, ModuleManager, the packets, ...) are not listed.
using System;
using System.Collections.Generic;

public static class LevelTable
{
    public static readonly Dictionary<int, Type[]> Levels = new Dictionary<int, Type[]>
    {
        // INTRO: SysComManager first, its frames in place before NetProcManager reads them.
        { 0, new[] { typeof(SysComManager), typeof(GlobalResourceManager), typeof(Global_Ui_Controller), typeof(IntroManager),
                     typeof(CDNManager), typeof(NetComManager), typeof(Intro_Controller) } },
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
}
