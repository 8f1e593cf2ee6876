/*
 * Starts a battle with the server for five kinds of battle and reacts to the reply. Each send
 * method fills a request with the command time, a battle type, the boost flag, the equip slot list
 * and one per-type info block; the other blocks keep their defaults. It queues the request as JSON
 * or as an object, depending on SettingManager's post setting, records a PVE play type in
 * BattleManager and resets the success flag. ReceiveMessage reads that play type back: on error
 * code 0 it passes the whole reply to BattleManager and moves the game loop to the battle init
 * step only for a first play. Slot-limit errors rebuild the pre-battle UI according to
 * BattleManager's current battle type; other errors show an alert or error view.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
/*
    パケットオブジェクトとして利用するクラスのため、
    プロパティは他クラスで使用されずとも変数名は失わないこと。
*/

public class BattleStartPacket : MonoBehaviour
{

    #region Private, protected properties

    //レシーブデータを受けたか
    bool m_bReceiveSuccessFlag;
    #endregion

    #region Public methods

    //インスタンス
    static BattleStartPacket s_Instance = null;
    /// <summary>
    /// Same lookup as the other packet singletons: cached reference, then a scene search, then a
    /// new GameObject whose Awake runs during AddComponent.
    /// </summary>
    public static BattleStartPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleStartPacket)) as BattleStartPacket;
                if (s_Instance == null)
                {
                    //シングルトンゲームオブジェクトの作成
			        GameObject singletonObj = new GameObject("BattleStartPacket");
			        s_Instance = singletonObj.AddComponent(typeof(BattleStartPacket)) as BattleStartPacket;	
                }
            }
            return s_Instance;
        }
    }
    
    void OnApplicationQuit()
    {
        // Clearing the static reference lets a later getter call search again instead of returning
        // this component.
        s_Instance = null;
    }
    //初めだけ。Startだとネストの関係で他の奴のStartが先に呼ばれてしまうので
    //特別処理を。
    void Awake()
    {
        // The component survives scene loads, so its success flag stays readable across a scene
        // change.
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //Get methodd
    public bool GetReceiveSuccessFlag()
    {
        // Reads false from the moment a send method finishes until ReceiveMessage sees error code
        // 0; an error reply sets it false again.
        return m_bReceiveSuccessFlag;
    }

    //草原パケットリクエスト 
    public void ForGroundBattleStartPacketSendMessage(long iEnemyUserId,
                                                      Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit,//自分の編成兵達
                                                     bool bDumy,
                                                      List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto)
    {
        // Ground request, typed as PVP: the enemy id and dummy flag come straight from the caller,
        // and the id is stored in the packet as an int.
        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        //どのバトルかを意味する、GROUNDタイプ
        sendData.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;

        //猛将ブースト使用
        sendData.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();

        //急襲対象のユーザID
        sendData.battleGround.iEnemyUserId = (int)iEnemyUserId;

        //自分の戦軍情報
        sendData.battleGround.alliesUnit_map = listAlliesUnit;

        //ダミーフラグ
        sendData.battleGround.bDumy = bDumy;

        // 匣Unitスロット情報
        sendData.equipUnitSlot_list = stEquipUnitSlotDto;

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                           sendData);

        }

        // Ground, arena and friend requests all record FIRST_PLAY, so a successful reply to them
        // finds FIRST_PLAY and advances the game loop.
        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

        // Cleared only after the request is queued and the play type is recorded, so a poll after
        // this call waits for the new reply.
        m_bReceiveSuccessFlag = false;
    }

    //剣聖の決闘パケットリクエスト  
    public void ForArenaBattleStartPacketSendMessage(int iArenaId,
                                                     Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit,//自分の配置兵
                                                     List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto)
    {

        // The arena opponent comes from FriendManager rather than from a parameter. Its inflow
        // type sets the dummy flag and its id fills iEnemyUserId.
        ArmyManager.EnemyDto enemyDto = FriendManager.instance.GetEnemyUserInfo();

        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        //どのバトルかを意味する、ARENAタイプ
        sendData.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;

        //猛将ブースト使用
        sendData.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();

        //闘技場ID
        sendData.battleArena.iArenaId = iArenaId;

        // An enemy whose iInflowType equals INFLOW_TYPE_DUMY is sent with bDumy true; any other
        // inflow type sends false.
        if (enemyDto.iInflowType == (int)NetProcManager.INFLOW_TYPE.INFLOW_TYPE_DUMY)
        {
            //ダミーフラグ
            sendData.battleArena.bDumy = true;
        }
        else
        {
            //ダミーフラグ
            sendData.battleArena.bDumy = false;
        }
        
        sendData.battleArena.iEnemyUserId = (int)enemyDto.iEnemyUserId;

        //自分の配置兵情報
        sendData.battleArena.alliesUnit_map = listAlliesUnit;

        // 匣Unitスロット情報
        sendData.equipUnitSlot_list = stEquipUnitSlotDto;

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                           sendData);

        }

        // Same FIRST_PLAY record as the ground request, so the arena reply also leads to
        // INIT_BATTLE on success.
        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

        m_bReceiveSuccessFlag = false;
    }

    //シナリオパケットリクエスト
    public void ForScenarioBattleStartPacketSendMessage(int iStaticStageId,
                                                        List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto,
                                                       Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit,
                                                        BattleManager.PVE_TYPE ePvePlayType = BattleManager.PVE_TYPE.FIRST_PLAY)
    {

        // Scenario request: the caller picks the PVE play type, with FIRST_PLAY as the default. It
        // is recorded after queuing and later decides whether the reply starts the battle phase.
        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        //どのバトルかを意味する、SCENARIOタイプ
        sendData.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;

        //猛将ブースト使用
        sendData.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();

        //ステージID
        sendData.battleScenario.iStaticStageId = iStaticStageId;

        // 配置兵
        sendData.battleScenario.alliesUnit_map = listAlliesUnit;

        // 匣Unitスロット情報
        sendData.equipUnitSlot_list = stEquipUnitSlotDto;

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                           sendData);

        }

        // With any play type other than FIRST_PLAY, ReceiveMessage stores the enemy info but does
        // not switch the game loop to INIT_BATTLE.
        BattleManager.instance.PveBattleInfoValue.ePveType = ePvePlayType;

        //サブシナリオの為の保存
        if (ePvePlayType == BattleManager.PVE_TYPE.FIRST_PLAY)
        {
            // Only a first play overwrites the saved stage id and formation; other play types
            // leave the values from the last first play. The dictionary is stored by reference, so
            // later edits to the caller's map show up here too.
            BattleManager.instance.PveBattleInfoValue.iStageId = iStaticStageId;
            BattleManager.instance.PveBattleInfoValue.listUnitInfo = listAlliesUnit;
        }
        
        m_bReceiveSuccessFlag = false;
    }

    //ステージイベントパケットリクエスト
    public void ForStageEventBattleStartPacketSendMessage(int iStaticStageId,
                                                     List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto,
                                                     Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit,
                                                          BattleManager.PVE_TYPE ePvePlayType = BattleManager.PVE_TYPE.FIRST_PLAY)
    {

        // Same flow as the scenario request, but typed BATTLE_TYPE_STAGE_EVENT and filling
        // battleStageEvent instead of battleScenario.
        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        //どのバトルかを意味する、BATTLE_TYPE_STAGE_EVENTタイプ
        sendData.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT;

        //猛将ブースト使用
        sendData.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();

        //ステージID
        sendData.battleStageEvent.iStaticStageEventId = iStaticStageId;

        // 配置兵
        sendData.battleStageEvent.alliesUnit_map = listAlliesUnit;

        // 匣Unitスロット情報
        sendData.equipUnitSlot_list = stEquipUnitSlotDto;

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                           sendData);

        }

        BattleManager.instance.PveBattleInfoValue.ePveType = ePvePlayType;

        //サブシナリオの為の保存
        if (ePvePlayType == BattleManager.PVE_TYPE.FIRST_PLAY)
        {
            // The event id is saved into the same iStageId field the scenario request uses, so the
            // two request types share one saved stage slot.
            BattleManager.instance.PveBattleInfoValue.iStageId = iStaticStageId;
            BattleManager.instance.PveBattleInfoValue.listUnitInfo = listAlliesUnit;
        }
        
        m_bReceiveSuccessFlag = false;
    }


    //決闘リクエスト
    public void ForFriendBattleStartPacketSendMessage(long iFriendUserId,
                                                      List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto,
                                                      Dictionary<int, ArmyManager.AlliesUnitDto> listAlliesUnit)
    {

        // Friend duel request. Before queuing, the friend's id is registered with the push
        // manager, and the id is stored in the packet as an int.
        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        //どのバトルかを意味する、FRIENDタイプ
        sendData.iBattleType = (int)BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND;

        //猛将ブースト使用
        sendData.bBattleBoostEnable = Boost_Item_Manager.instance.GetUseBoostCheck();

        //友好度上げ対象のユーザID
        sendData.battleFriend.iFriendUserId = (int)iFriendUserId;

        // 配置兵
        sendData.battleFriend.alliesUnit_map = listAlliesUnit;

        // 匣Unitスロット情報
        sendData.equipUnitSlot_list = stEquipUnitSlotDto;

        //フレンドの決闘ステータスが送られたことを確認するために
        ValrefenPushManager.instance.CallDRATADEXSetServerPushFriendId(iFriendUserId);

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_START,
                                                           sendData);

        }

        // A friend duel also records FIRST_PLAY, so a successful reply starts the battle phase.
        BattleManager.instance.PveBattleInfoValue.ePveType = BattleManager.PVE_TYPE.FIRST_PLAY;

        m_bReceiveSuccessFlag = false;
    }

    //メッセージを受け取り
    public void ReceiveMessage(string strMessage)
    {
        //解析
        ReceivePacket receiveData = JsonReader.Deserialize<ReceivePacket>(strMessage);

        //エラー判定
        if (receiveData.iErrorCode == 0)
        {
            // The flag is raised before BattleManager takes the reply, then the play type recorded
            // by the last send decides the game-loop change; a FIRST_PLAY record leads to
            // INIT_BATTLE.
            m_bReceiveSuccessFlag = true;

            //相手の情報を保存しておく
            BattleManager.instance.SetBattleEnemyInfo(receiveData);

            //PvEの2回目でない時だけ
            if (BattleManager.instance.PveBattleInfoValue.ePveType == BattleManager.PVE_TYPE.FIRST_PLAY)
            {
                //バトルフェーズへ
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.INIT_BATTLE);
            }

        }
        else
        {
            // Item and unit slot-limit codes come from ModuleManager. The UI restored depends on
            // BattleManager's current battle type: the three NPC types rebuild their stage list,
            // NONE and ARENA return to the lobby with the main BGM, and every other type returns
            // to the lobby and also clears the unit-setting equip images. The later branches set
            // NORMAL and then NORMAL_POPUP, so the popup opens with the popup state active.
            if((receiveData.iErrorCode == ModuleManager.instance.GetItemLimitError()) ||
                (receiveData.iErrorCode == ModuleManager.instance.GetUnitLimitError()))
            {
                //アイテムスロット　又は　ユニットスロット上限エラーはそちらに飛ばす
                if ((BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE) ||
                    (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
                    (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE))
                {
                    //1		NPC戦

                    //UIの処理------------------------------------
                    //ステージとスクロールを削除
                    Total_Scroll_Manager.instance.Destroy_Card();

                    //外側のメインフレームを非表示
                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                    //ステートを変更
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);

                    // Each NPC type rebuilds its own scroll: story stages at the story map's
                    // current node, event stages, or hero stages. The popup then uses the
                    // BATTLE_LIMIT style variant, unlike the ITEM_LIMIT and UNIT_LIMIT styles in
                    // the other two branches.
                    if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                    {
                        //ステージを再生成
                        Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), true, true);
                    }
                    else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                    {
                        //ステージを再生成
                        Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
                    }
                    else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    {
                        //ステージを再生成
                        Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();

                    }                         
                    
                    // The scenario back view and back button are re-enabled for all three NPC
                    // types after the scroll rebuild.
                    Ui_Link.instance.m_Scenario_Scroll_Back.gameObject.SetActive(true);
                    Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
                                       
                    //初めて開いた際の対応
                    StoryMapManager.instance.SetGameTip(true);

                    //ポップアップを開く
                    if(receiveData.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {
                        //アイテムがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT);
                    }
                    else if(receiveData.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {
                        //アームドコアがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT);
                    }
                }
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE ||
                    BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
                {
                    //通常パック BATTLE_TYPE_NONE  剣聖祭 BATTLE_TYPE_ARENA

                    //ステージとスクロールを削除
                    Total_Scroll_Manager.instance.Destroy_Card();

                    //ポップアップのカードを削除
                    Ui_Link.instance.Destroy_Popup_Card();

                    //メインラウンジBGMを流す
                    Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY,
                                                             Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

                    //戦斗前PVPメニューを非表示にします
                    Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);

                    //戦闘前メニューを非表示にします
                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                    //戦闘後からのバックの時対策 通常状態に戻す
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                    //メインバー下を開く
                    Game_Ui_Controller.instance.MainBar_Down_Button();

                    //トップバーを開く
                    Game_Ui_Controller.instance.TopBar_Up_Button();

                    //ミニマップボタンを無表示
                    Game_Ui_Controller.instance.LMainBar_Hide();

                    //念のためポップアップ状態に戻しておく
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                    //ポップアップを開く
                    if (receiveData.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {
                        //アイテムがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT);
                    }
                    else if (receiveData.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {
                        //アームドコアがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT);
                    }

                }
                else
                {
                    //草原、決闘

                    //全消し
                    Total_Scroll_Manager.instance.Destroy_Card();

                    //Unit設定画面のハッチ　ビットも全消しする
                    Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();


                    //戦斗前メニューを非表示にします
                    Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);

                    //戦闘後からのバックの時対策
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                    //メインバー下を開く
                    Game_Ui_Controller.instance.MainBar_Down_Button();

                    //トップバーを開く
                    Game_Ui_Controller.instance.TopBar_Up_Button();

                    //ミニマップボタンを無表示
                    Game_Ui_Controller.instance.LMainBar_Hide();

                    //念のためポップアップ状態に戻しておく
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                    //ポップアップを開く
                    if (receiveData.iErrorCode == ModuleManager.instance.GetItemLimitError())
                    {
                        //アイテムがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT);
                    }
                    else if (receiveData.iErrorCode == ModuleManager.instance.GetUnitLimitError())
                    {
                        //アームドコアがいっぱいです
                        Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT);
                    }
                }
            }
            else
            {
                //何故か暗転したままフリーズする事があるので対策
                AndroidBackBtnManager.instance.SetBattleStartFlag(false);

                //デッキ不備エラー
                if (receiveData.iErrorCode == 16009 ||
                    receiveData.iErrorCode == 16010 ||
                    receiveData.iErrorCode == 16011 ||
                    receiveData.iErrorCode == 16012 ||
                    receiveData.iErrorCode == 16013)
                {
                    // The listed deck error codes get the story-battle alert only for the three
                    // NPC battle types; for any other type they go to the generic error view like
                    // other codes. For these codes the Android back-button battle-start flag has
                    // already been cleared.
                    if ((BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE) ||
                        (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
                        (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE))
                    { //1		NPC戦
                        // After the one-button alert, the delayed frame is hidden with a null
                        // argument.
                        SysComManager.instance.ViewAlertFrame((int)SysComManager.ALERTMESSAGE_TYPE.STORY_BATTLE_START_ERROR, 
                                                              SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
                                                              SysComManager.ALERTERROR_TYPE.INGAMEERROR);

                        //アラートの閉じるボタンを押した時の為に遅れてエラーの出る可能性のあるデッキ不備エラーの場合
                        //ブロックしてあるアラートの表示OKボタン(Receive Delay Buttonの削除
                        SysComManager.instance.HideDelayFrame(null);
                    }
                    else
                    {
                        // Deck error codes outside NPC battle types take the same generic path as
                        // unrelated codes.
                        SysComManager.instance.ViewErrorCheck(receiveData.iErrorCode);
                    }
                }
                else
                {
                    // Codes that are neither slot-limit nor deck errors go to the generic error
                    // check, after the back-button flag is cleared.
                    SysComManager.instance.ViewErrorCheck(receiveData.iErrorCode);
                }
            }
            // Every error path ends with the flag false, after all UI changes in the branches
            // above.
            m_bReceiveSuccessFlag = false;
        }
    }
    #endregion

    #region SendPacket
    /// <summary>
    /// Each of the five info blocks is created up front, and only the block matching iBattleType is
    /// filled. The rest go out with their defaults: zero ids, false flags and empty maps.
    /// </summary>
    private class SendPacket
    {
        /// <summary>
        /// Taken from UserManager at send time, for each battle type.
        /// </summary>
        public long iCommandTime;

        //0 : 草原
        //1 : 剣聖
        //2 : シナリオ
        //3 : 決闘
        //4 : ステージイベント
        public int iBattleType;

        //猛将ブーストを使うフラグ
        public bool bBattleBoostEnable;

        // 匣スロットIndex 一覧リスト（ハードデータへマッピングされる）
        public List<ArmyManager.EquipUnitSlotDto> equipUnitSlot_list = new List<ArmyManager.EquipUnitSlotDto>();

        // 草原情報
        public BattleGroundInfo battleGround = new BattleGroundInfo();

        // 闘技場情報
        public BattleArenaInfo battleArena = new BattleArenaInfo();

        // シナリオ情報
        public BattleScenarioInfo battleScenario = new BattleScenarioInfo();

        // 決闘情報
        public BattleFriendInfo battleFriend = new BattleFriendInfo();

        //ステージイベント情報
        public BattleStageEventInfo battleStageEvent = new BattleStageEventInfo();
    }

    //草原情報
    public class BattleGroundInfo
    {
        //急襲対象のユーザID
        public int iEnemyUserId;

        //ダミー対象のフラグ
        public bool bDumy;

        //5つの白と黒の配置武将情報
        public Dictionary<int, ArmyManager.AlliesUnitDto> alliesUnit_map = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

    // 闘技場情報
    private class BattleArenaInfo
    {
        /// <summary>
        /// Set by the arena request from its own parameter, unlike the enemy id and dummy flag,
        /// which come from FriendManager's enemy data.
        /// </summary>
        public int iArenaId;
        public bool bDumy;
        public int iEnemyUserId;
        //5つの白と黒の配置武将情報
        public Dictionary<int, ArmyManager.AlliesUnitDto> alliesUnit_map = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

    //シナリオ情報
    private class BattleScenarioInfo
    {
        //ステージID
        public int iStaticStageId;

        //5つの白と黒の配置武将情報
        public Dictionary<int, ArmyManager.AlliesUnitDto> alliesUnit_map = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

    //決闘情報
    private class BattleFriendInfo
    {
        //友好度あげ対象のユーザID
        public int iFriendUserId;

        //自分の先鋒リスト
        public Dictionary<int, ArmyManager.AlliesUnitDto> alliesUnit_map = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }

    //ステージイベント情報
    private class BattleStageEventInfo
    {
        //ステージイベントID
        public int iStaticStageEventId;

        //5つの白と黒の配置武将情報
        public Dictionary<int, ArmyManager.AlliesUnitDto> alliesUnit_map = new Dictionary<int, ArmyManager.AlliesUnitDto>();
    }
    #endregion

    #region ReceivePacket
    /// <summary>
    /// Public because the parsed instance is handed to BattleManager.SetBattleEnemyInfo outside
    /// this class.
    /// </summary>
    public class ReceivePacket
    {
        /// <summary>
        /// Zero means success. Nonzero values are compared with ModuleManager's slot-limit codes
        /// and then with the listed deck error codes.
        /// </summary>
        public int iErrorCode;
        public string szErrorMsg = string.Empty;

        /// <summary>
        /// Each nested object starts as an empty instance, so a parsed reply carries empty objects
        /// and lists rather than null where the JSON supplies nothing.
        /// </summary>
        public ArmyManager.EnemyDto enemy = new ArmyManager.EnemyDto();

        //waveのリスト
        public List<BattleManager.WaveDto> wave_list = new List<BattleManager.WaveDto>();

        //対シナリオの報酬テーブル情報
        public rewardListForEachWaveInfo resBattleScenario = new rewardListForEachWaveInfo();

        //対草原の情報
        public resBattleGroundInfo resBattleGround = new resBattleGroundInfo();

        //対ステージイベントの報酬テーブル情報
        public rewardListForEachWaveInfo resBattleStageEvent = new rewardListForEachWaveInfo();
    }

    //報酬テーブル
    public class rewardListForEachWaveInfo
    {
        //waveから報酬のScriptリスト
        public List<List<TreasureManager.RewardDto>> rewardListForEachWave = new List<List<TreasureManager.RewardDto>>();
    }

    //草原の情報
    public class resBattleGroundInfo
    {
        //クリアした時に発生させる魔鉱石のタイプ
        public int iBirthstoneType;

        //戦闘終了時に通常箱が出るかの優待度
        public int iNormalDropRate;

        //戦闘終了時に特殊箱が出るかの優待度
        public int iHeroDropRate;
    }
    #endregion

}
