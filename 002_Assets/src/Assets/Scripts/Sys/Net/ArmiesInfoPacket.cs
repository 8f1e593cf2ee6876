/*
 * Fetches the player's unit inventory from the server and applies the reply to ArmyManager.
 * ArmiesInfoPacketSendMessage stamps a request with the user's command time and hands it to
 * NetProcManager. It sends a JSON string or the raw object, depending on SettingManager's post
 * setting. ReceiveMessage deserializes the reply and replaces ArmyManager's unit list and
 * equipped-slot list. If SetMakeSoldierModeFlag(true, ...) was called first, it also rebuilds the
 * screen for the current game state and then clears that mode. The instance getter keeps one
 * persistent component, so every caller shares these flags.
 */
using UnityEngine;
using JsonFx.Json;
public class ArmiesInfoPacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        /// <summary>
        /// Zero means success; any other value is passed to SysComManager.ViewErrorCheck.
        /// </summary>
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        /// <summary>
        /// Initialized so a fresh packet holds an empty inventory object rather than null before
        /// deserialization fills it.
        /// </summary>
        public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
    }

    // 요청 패킷
    private class SendPacket 
    {
        /// <summary>
        /// Read from UserManager.GetCommandTime at send time; it is the only request field.
        /// </summary>
        public long iCommandTime;

    }

    /// <summary>
    /// True only after a reply with error code 0. It is reset in Awake, on each send and on each
    /// error reply, so it reflects the latest exchange.
    /// </summary>
    private bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Set through SetMakeSoldierModeFlag. When true, a successful reply also rebuilds the UI for
    /// the current state and then clears it.
    /// </summary>
    private bool m_bMakeUnitModeFlag;
    /// <summary>
    /// Building index handed to Create_Make_Soldier_Scroll_Frame on the produce-select screen.
    /// </summary>
    private int m_iMakeUnitBuildingIndex;

    //---------------------------------

    private static ArmiesInfoPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: reuses a component already in the scene if there is one; otherwise it
    /// creates a GameObject named after the class and attaches one.
    /// </summary>
    public static ArmiesInfoPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ArmiesInfoPacket)) as ArmiesInfoPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("ArmiesInfoPacket");
                    s_Instance = obj.AddComponent(typeof(ArmiesInfoPacket)) as ArmiesInfoPacket;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Drops the cached reference on quit, so a later access searches or creates again instead
        // of returning the old one.
        s_Instance = null;
    }

    //---------------------------------
    void Awake()
    {
        // Keeps the object across scene loads so the cached singleton and its flags survive.
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }

    public void ArmiesInfoPacketSendMessage() 
    {
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();

        // With post use off, the request is serialized to JSON here; with it on, the object itself
        // goes to addInterruptPostPacket.
        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ARMIESINFO, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ARMIESINFO, snd);
        }
        
        // Cleared after the hand-off, so GetReceiveSuccessFlag reads false until a successful
        // reply arrives.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;
            // 병력 정보 받아오기
            ArmyManager.instance.SetArmyUnitInfoReceiveOnServer( obj.unitInventory.unit_list );
            // Both lists come from the same reply. The inventory and lobby branches below read the
            // equipped list back through GetUnitInfoEquipList, so this must run first.
            ArmyManager.instance.SetUnitInfoReceiveOnServer( obj.unitInventory.equipUnitSlot_list );

            // The three state checks are separate ifs, and each one reads the game state again.
            if( m_bMakeUnitModeFlag == true)
            {
                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT)
                {
                    Total_Scroll_Manager.instance.Create_Make_Soldier_Scroll_Frame(m_iMakeUnitBuildingIndex,false);

                    if(Tutorial.instance.Tutorial_Mode_Flag() == true)
                    {
                        Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.W_MILITARY,false,0);
                    }
                }

                //장착중인 유닛 수갱신
                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY)
                {
                    // Inventory rebuild order: reset the hero scroll, select the six-hero tab,
                    // load the fresh equip list, then build the equip frame with 4 and the hero
                    // scroll for the same tab.
                    Game_Ui_Controller.instance.Reset_Hero_Scroll();
                    Game_Ui_Controller.instance.Set_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
                    Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                    Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
                    Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);

                    // 추가훈련후 인벤토리 보기시 상태변경 정보를 받아오기
                    UserInfoPacket.instance.UserInfoPacketSendMessage();

                    // In tutorial mode the tutorial is refreshed after the inventory screen is
                    // rebuilt.
                    if(Tutorial.instance.Tutorial_Mode_Flag() == true)
                    {
                        Tutorial.instance.RefreshTutorialMode();
                    }
                }
                
                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_LOBBY)
                {
                    // Battle lobby: the equip list is reloaded and the existing equip images
                    // destroyed before the frame is built again.
                    Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
                    Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
                    Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4);
                }

                // Cleared only on a successful reply, after the refresh, so one
                // SetMakeSoldierModeFlag call drives one refresh.
                m_bMakeUnitModeFlag = false;
            }
        }
        else
        {
            // On failure the error is shown and no ArmyManager data is touched.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    /// <summary>
    /// Call this before ArmiesInfoPacketSendMessage so the reply performs the UI refresh; the index
    /// is kept for the produce-select screen.
    /// </summary>
    public void SetMakeSoldierModeFlag( bool flag, int BuildingIndex)
    {
        m_bMakeUnitModeFlag = flag;
        m_iMakeUnitBuildingIndex = BuildingIndex;
    }
}
