/*
 * Drives startup and scene changes as a state machine advanced once per frame in Update. Each
 * request step sends a message through a packet singleton and moves to its wait step, which polls
 * that packet's success flag before moving on. StartGame picks the entry step from the network and
 * hub settings, and SetGameState or EndBattleScheduleLoop jump in at other steps. After the
 * in-game scenes load, LOAD_GAME fills the UI from user data, runs the first-game intro and the
 * opening popups, then parks the machine in INGAME. The object survives scene loads, so its step
 * and flags persist between town and battle.
 */
using UnityEngine;
using System.Collections;

public class GameLoopManager : MonoBehaviour
{
    /// <summary>
    /// Cast to int and passed to Application.LoadLevel as a build index, so member order must match
    /// the scene order in the build settings: GAME_LOADING is 4, GAME_INGAME 5, GAME_INGAME_UI 6
    /// and BATTLE 7.
    /// </summary>
    public enum GAME_SCENE
    {
        INTRO,
        MODULES,
        SYSTEM,
        GAME_TITLE,
        GAME_LOADING,
        GAME_INGAME,
        GAME_INGAME_UI,
        BATTLE,
        COLLECTION,
    }

    /// <summary>
    /// Each request step is followed by its _WAIT step, which checks the success flag every frame
    /// and stays put until it turns true; nothing in this class moves a wait step on otherwise.
    /// </summary>
    public enum INIT_STEP
    {
        SIMPLE_LOGIN,
        SIMPLE_LOGIN_WAIT,
        USERINFO,
        USERINFO_WAIT,
        ARMYINFO,
        ARMYINFO_WAIT,
        ITEMINFO,
        ITEMINFO_WAIT,
        BUINDINGINFO,
        BUINDINGINFO_WAIT,
        NEXTSCENE,
        LOAD_GAME,
        INGAME,
        INIT_BATTLE,
        INGAME_BATTLE,
        MAGICINFO,
        MAGICINFO_WAIT,
        SET_TEST_LEVEL,
        SET_TEST_LEVEL_WAIT,
        QUEST_INFO,
        QUEST_INFO_WAIT,
        SHOP_INFO,
        SHOP_INFO_WAIT,
        SEARCH_SUB_QUEST_INFO,
        SEARCH_SUB_QUEST_INFO_WAIT,
        FRIENDINFO,
        FRIENDINFO_WAIT,
        GAME_START_WAIT,
        MAIL_COUNT,
        MAIL_COUNT_WAIT,
        FULLSYNC_USERINFO,
        FULLSYNC_USERINFO_WAIT,
        FULLSYNC_RECOME_TOWN,
        HERO_COLLECTION
    }

    /// <summary>
    /// GAME_START_WAIT has no case in Update's switch, so the machine idles until StartGame or
    /// SetGameState assigns another step.
    /// </summary>
    INIT_STEP m_eInit_Step = INIT_STEP.GAME_START_WAIT;
    /// <summary>
    /// Sent by the emulator login; it is set here only when running in the Editor, from the test
    /// UDID in settings.
    /// </summary>
    string m_strUDID;
    /// <summary>
    /// While false, PreViewPopUpUI sends the point request on each town entry; it becomes true
    /// there for a new player, which stops later requests.
    /// </summary>
    bool m_bAccountSocialPoint;

    /// <summary>
    /// Set by GameStart and cleared by Awake; this class only stores it for GetGameLoadedFlag.
    /// </summary>
    bool m_bGameLoaded;
    bool m_bBattleLose;
    bool m_bViewStoryWorld;
    bool m_bViewStoryReBattle;
    bool m_bViewPVP;

    private static GameLoopManager s_Instance = null;
    /// <summary>
    /// Lazy lookup: reuses a GameLoopManager already in the scene, otherwise creates a new
    /// GameObject carrying one, and caches the result.
    /// </summary>
    public static GameLoopManager instance
    {
        get
        {
            if( s_Instance == null )
            {  
                s_Instance = FindObjectOfType(typeof(GameLoopManager)) as GameLoopManager;
                if( s_Instance == null )
                {
                    GameObject create = new GameObject("GameLoopManager");
                    s_Instance = create.AddComponent(typeof(GameLoopManager)) as GameLoopManager;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake() 
    {
        // Keeps this manager, with its step and flags, alive through the non-additive LoadLevel
        // calls it makes itself; without it those loads would destroy it.
        DontDestroyOnLoad(this);
        m_bGameLoaded = false;
        m_bAccountSocialPoint = false;
        if(Application.isEditor)
        {
            m_strUDID = SettingManager.instance.m_strTestUDID;
        }
    }

    /// <summary>
    /// Offline goes straight to NEXTSCENE and skips every server request; with the hub switch on,
    /// login is skipped for a full sync; otherwise login comes first. The chosen step runs from the
    /// next Update.
    /// </summary>
    public void StartGame()
    {
        if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
        {
            m_eInit_Step = INIT_STEP.NEXTSCENE;
        }
        else if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
            m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
        }
        else
        {
            m_eInit_Step = INIT_STEP.SIMPLE_LOGIN;
        }
    }
    //--------------------------------------
    // Update
    //--------------------------------------

    void Update()
    {
        switch( m_eInit_Step )
        {
            case INIT_STEP.SIMPLE_LOGIN:
                // With no pass ID the emulator login sends the UDID; otherwise the pass ID's
                // integer value indexes m_lHubUid, so that enum and the array layout must agree.
                if( SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE )
                {
                    EmulatorLoginPacket.instance.EmulatorLoginPacketSendMessage(m_strUDID);
                }
                else
                {
                    PassHubLoginPacket.instance.PassHubLoginPacketSendMessage(
                        SettingManager.instance.m_lHubUid[(int)SettingManager.instance.m_eDRATADEXPassID]
                        , 0L
                        , "0");
                }
                m_eInit_Step = INIT_STEP.SIMPLE_LOGIN_WAIT;                
                break;
            case INIT_STEP.SIMPLE_LOGIN_WAIT:
                // The flag checked must come from the packet SIMPLE_LOGIN used, so the pass ID
                // must not change between the two steps.
                if( (SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE && EmulatorLoginPacket.instance.GetReceiveSuccessFlag())
                    || (SettingManager.instance.m_eDRATADEXPassID != SettingManager.C2SHUB_PASS_ID.NONE && PassHubLoginPacket.instance.GetReceiveSuccessFlag()))
                {
                    // The test-level switch inserts one extra request pushing the configured test
                    // values; both paths end in FULLSYNC_USERINFO.
                    if(SettingManager.instance.m_eLevelTest == SettingManager.SWITCH.ON)
                    {
                        m_eInit_Step = INIT_STEP.SET_TEST_LEVEL;
                    }    
                    else
                    {
                        m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
                    }
                }                
                break;
            case INIT_STEP.SET_TEST_LEVEL:
                TestModePacket.instance.TestModePacketSendMessage(
                SettingManager.instance.m_iTestLevel,SettingManager.instance.m_iUserCoin,
                SettingManager.instance.m_iUserGem,SettingManager.instance.m_iUserTurn,
                SettingManager.instance.m_iStaticQuestId,SettingManager.instance.m_iStaticLevelQuestId,
                SettingManager.instance.m_bInitPresentRecord,SettingManager.instance.m_iStaticStageId,
                SettingManager.instance.m_bAcceptAllianceFromFriends,SettingManager.instance.m_iUserCoupon,
                SettingManager.instance.m_iUserFriendShipPoint,SettingManager.instance.m_iUserTrophyPoint,
                SettingManager.instance.m_iUserMatchPoint);
            
                m_eInit_Step = INIT_STEP.SET_TEST_LEVEL_WAIT;
                break;
            case INIT_STEP.SET_TEST_LEVEL_WAIT:
                if( TestModePacket.instance.GetReceiveSuccessFlag() )
                {
                    m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO;
                }
                break;
            // First entry syncs with true; FULLSYNC_RECOME_TOWN, set after a battle, syncs with
            // false. Both share one wait step and so both end by reloading the town at NEXTSCENE.
            case INIT_STEP.FULLSYNC_USERINFO:
                FullSyncPacket.instance.FullSyncPacketSendMessage(true);
                m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO_WAIT;
                break;
            case INIT_STEP.FULLSYNC_RECOME_TOWN:
                FullSyncPacket.instance.FullSyncPacketSendMessage(false);
                m_eInit_Step = INIT_STEP.FULLSYNC_USERINFO_WAIT;
                break;
            case INIT_STEP.FULLSYNC_USERINFO_WAIT:
                if( FullSyncPacket.instance.GetReceiveSuccessFlag() )
                {
                    m_eInit_Step = INIT_STEP.NEXTSCENE;
                }            
                break;
            case INIT_STEP.NEXTSCENE:
                SysComManager.instance.ViewDelayFrame("GameLoopManager.NEXTSCENE");
                // LoadLevel replaces the current scenes with the in-game scene and
                // LoadLevelAdditive layers the UI on top; reversing them would unload the UI.
                Application.LoadLevel((int)GAME_SCENE.GAME_INGAME);
                Application.LoadLevelAdditive((int)GAME_SCENE.GAME_INGAME_UI);

                C2SHub2Manager.instance.ClearFaceImageObjectList();
                // Forced back to 1 so the town runs at normal speed whatever the previous scene
                // left.
                Time.timeScale = 1f;               

                // Splitting the load from LOAD_GAME puts the UI setup on a later frame than the
                // load request.
                m_eInit_Step = INIT_STEP.LOAD_GAME;
                break;

            case INIT_STEP.LOAD_GAME:                
                WorldManager.instance.Initialize();
                // Online, the header values come from the synced user info and building data is
                // loaded; offline, fixed numbers are shown and no buildings are loaded.
                if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.ON_LINE)
                {
                    Game_Ui_Controller.instance.SetCoin(UserManager.instance.UserInfoValue.iUserCoin);
                    Game_Ui_Controller.instance.SetGem(UserManager.instance.UserInfoValue.iUserGem);
                    Game_Ui_Controller.instance.SetLevel(UserManager.instance.UserInfoValue.iUserLevel);
                    Game_Ui_Controller.instance.SetCircle(UserManager.instance.UserInfoValue.iManaCrystalBuildingCount);
                    Game_Ui_Controller.instance.SetExp(UserManager.instance.UserInfoValue.iUserExp);
                    Game_Ui_Controller.instance.SetMana(UserManager.instance.UserInfoValue.iUserEnergy);
                    Game_Ui_Controller.instance.SetFarm(UserManager.instance.UserInfoValue.iFarmBuildingCount);
                    Game_Ui_Controller.instance.SetHuman(UserManager.instance.UserInfoValue.iTotalUnitsNumber);
                    Game_Ui_Controller.instance.SetMaxHuman(UserManager.instance.UserInfoValue.iMaxUnitsNumber);
                    Game_Ui_Controller.instance.SetBusiness(UserManager.instance.UserInfoValue.iBusinessBuildingCount);
                    Game_Ui_Controller.instance.Game_Start_Setting();

                    WorldManager.instance.LoadBuildingInfo();
                }
                else
                {
                    Game_Ui_Controller.instance.SetCoin(123456);
                    Game_Ui_Controller.instance.SetGem(100);
                    Game_Ui_Controller.instance.SetLevel(99);
                    Game_Ui_Controller.instance.SetExp(12345);
                    Game_Ui_Controller.instance.SetMana(123);
                    Game_Ui_Controller.instance.SetCircle(99);
                }

                if(SettingManager.instance.GetTitleImageFlag())
                {
                    IntroManager.instance.DeleteInstance();
                }
                ModuleManager.instance.CallDRATADEXMercurySetUID();
               
                // Pairs with the delay frame shown at NEXTSCENE, closing the wait indicator that
                // spans the load.
                SysComManager.instance.HideDelayFrame("GameLoopManager.INIT_STEP.LOAD_GAME");
                // PlayIntro runs before PreViewPopUpUI, so a first-time player's story starts
                // before the notice and popup calls.
                PlayIntro();
                PreViewPopUpUI();
                // INGAME does no work, so the machine stays here until a caller sets another step,
                // such as INIT_BATTLE or FULLSYNC_RECOME_TOWN.
                m_eInit_Step = INIT_STEP.INGAME;
                Boost_Item_Manager.instance.BoostTimerAnimationOnOff(); //부스트 되고있는 루프 애니메이션
                break;

            case INIT_STEP.INGAME:
                break;

            case INIT_STEP.INIT_BATTLE:
                // The non-additive battle load replaces both town scenes; this manager survives
                // through DontDestroyOnLoad.
                Application.LoadLevel((int)GAME_SCENE.BATTLE);
                m_eInit_Step = INIT_STEP.INGAME_BATTLE;
                break;

            case INIT_STEP.INGAME_BATTLE:
                break;

            case INIT_STEP.HERO_COLLECTION:
                break;
        }
    }

    /// <summary>
    /// Called once per town entry from LOAD_GAME, in order: push registration, notices, local push,
    /// review reward, the guest popup, the point request, then achievement checks.
    /// </summary>
    void PreViewPopUpUI()
    {
        //푸시등록 체크
        if (ValrefenPushManager.instance.CallDRATADEXFirstRun (UserManager.instance.GetUserKey ()))
        {			
            // When the first-run check returns true for this user key, option info is sent with
            // both flags false.
            OptionInfoSync.instance.OptionInfoSendMessage (false, false);					
        }
			
        //홍보물 창
        ModuleManager.instance.CallDRATADEXMercuryShowForNotice();
	
        ValrefenPushManager.instance.SetModuleLocalPushCheck(true);
        //숏배너 끝났을때 로컬푸시 종료
        if(ValrefenPushManager.instance.GetModuleLocalPushCheck() && ValrefenPushManager.instance.GetLocalPushComplete())
        {
            ValrefenPushManager.instance.CallDRATADEXUnRegisterLocalPush(10000);
        }

        //업데이트 이벤트 체크
        ModuleManager.instance.CallC2SReviewReward();

        // The module flag is cleared before the bars are hidden and the popup opens, so later town
        // entries skip this popup.
        if(ModuleManager.instance.GetLebiGuestToHubVillage() && C2SHub2Manager.instance.IsGuest())
        {
            ModuleManager.instance.SetLebiGuestToHubVillage(false);
            //허브게스트유저 최초 접속팝업
            Game_Ui_Controller.instance.TopBar_Up_Button();
            Game_Ui_Controller.instance.LMainBar_Hide();
            Game_Ui_Controller.instance.SetPostBarView(false);
            Game_Ui_Controller.instance.SetBarView(false);
            Game_Ui_Controller.instance.MainBar_Down_Button();
            
            SysComManager.instance.HideAlertFrame();
            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP,0);
       }
     
        if(m_bAccountSocialPoint == false)
        {
            QuestManager.QuestDto stepCheck = QuestManager.instance.GetMainQuestInfo();
            // Node index 0, or main quest 1 at step 0, marks a new player; the flag is set before
            // the request so later entries skip it. Other players get the request on every entry
            // until SetAccountSocialPoint(true) is called.
            if(UserManager.instance.GetNowNodeIdx() == 0 || (stepCheck.iStaticQuestId == 1 && stepCheck.iQuestStep == 0))
            {
                GameLoopManager.instance.SetAccountSocialPoint(true);
            }
            TakePointPacket.instance.TakePointPacketSendMessage();
		}
        ValrefenGameCenterManager.instance.CallC2SSoilderMasterAchievement();
        ValrefenGameCenterManager.instance.CheckCompleteLVAchivement();
    }

    void PlayIntro()
    {
        //인트로:첫게임이면)(인트로 종료 후 기본 블락 깔아줌(oncomplete 이용))
        if(UserManager.instance.GetNowNodeIdx() == 0)//인트로
        {
            Game_Ui_Controller.instance.SetStoryBackBarView(false);
            Game_Ui_Controller.instance.SetBarView(false);
            Game_Ui_Controller.instance.SetPostBarView(false);
            Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive(false);
            Ui_Link.instance.m_Top_Frame.gameObject.SetActive(false);
            StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_NORMAL);
            StoryManager.instance.EnterStory(1);
        }
    }

    /// <summary>
    /// The new step takes effect on the next Update, not immediately.
    /// </summary>
    public void SetGameState(GameLoopManager.INIT_STEP eInitStep)
    {
        m_eInit_Step = eInitStep;
    }

    public GameLoopManager.INIT_STEP GetGameState()
    {
        return m_eInit_Step;
    }

    /// <summary>
    /// Must be started as a coroutine after a battle. It restores time scale first so the 0.1
    /// second wait runs in real speed, then offline reloads the town directly, and online marks the
    /// battle type as PVP, turns the rank animation off and requests the resync that leads back to
    /// NEXTSCENE.
    /// </summary>
    public IEnumerator EndBattleScheduleLoop()
    {
        Time.timeScale = 1f;
        SysComManager.instance.ViewDelayFrame("GameLoopManager.EndeBattleScheduleLoop");
        yield return new WaitForSeconds(0.1f);
        if(SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
        {
            instance.SetGameState(INIT_STEP.NEXTSCENE);
        }
        else
        {
            FriendManager.instance.SetViewRankAniFlag(false);
            BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
            instance.SetGameState(INIT_STEP.FULLSYNC_RECOME_TOWN);
        }
    }

    /// <summary>
    /// This class stores these view and battle flags without reading them itself; because the
    /// object persists, values set in battle remain after returning to town.
    /// </summary>
    public void SetBattleLost(bool bFlag)
    {
        m_bBattleLose = bFlag;
    }

    public bool GetBattleLost()
    {
        return m_bBattleLose;
    }
    
    public void SetViewStoryWorld(bool bFlag)
    {
        m_bViewStoryWorld = bFlag;
    }

    public bool GetViewStoryWorld()
    {
        return m_bViewStoryWorld;
    }

    public void SetViewStoryReBattle(bool bFlag)
    {
        m_bViewStoryReBattle = bFlag;
    }
    
    public bool GetViewStoryReBattle()
    {
        return m_bViewStoryReBattle;
    }

    public void SetViewPVP(bool bFlag)
    {
        m_bViewPVP = bFlag;
    }
    
    public bool GetViewPVP()
    {
        return m_bViewPVP;
    }
    /// <summary>
    /// Sets the loaded flag before loading the loading scene at build index 4; m_eInit_Step is left
    /// unchanged.
    /// </summary>
    public void GameStart()
    {
        m_bGameLoaded = true;
        Application.LoadLevel((int)GAME_SCENE.GAME_LOADING);
    }

    public bool GetGameLoadedFlag()
    {
        return m_bGameLoaded;
    }

    public void SetGameLoadedFlag(bool bFlag)
    {
        m_bGameLoaded = bFlag;
    }

    /// <summary>
    /// True stops the point request on later town entries in PreViewPopUpUI.
    /// </summary>
    public void SetAccountSocialPoint(bool bFlag)
    {
        m_bAccountSocialPoint = bFlag;
    }

    public bool GetViewAccountSocialPoint()
    {
        return m_bAccountSocialPoint;
    }
}
