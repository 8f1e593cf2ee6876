/*
 * Asks the server to evolve a target unit using a list of material units, then applies the
 * returned state. EvolveUnitPacketSendMessage fills in the target id, the material list and the
 * command time, and hands the request to NetProcManager as JSON or as the object. On error code 0,
 * ReceiveMessage replaces the user info, both ArmyManager unit lists and the item inventory from
 * the reply. It then calls UnitUpgradeManager.Hero_Evolve_After_Setting and, if quests are
 * running, saves the returned quests.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class EvolveUnitPacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public UserManager.UserDto user = new UserManager.UserDto();
        public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
        public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
        public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
    }

    // 요청 패킷
    private class SendPacket 
    {
        public long iCommandTime;
        /// <summary>
        /// Instance id of the unit being evolved, taken directly from the caller.
        /// </summary>
        public long iTargetUnitId;
        /// <summary>
        /// Replaced at send time by the caller's material list.
        /// </summary>
        public List<UnitUpgradeManager.MaterialDto> material_list = new List<UnitUpgradeManager.MaterialDto>();
    }

    private bool m_bReceiveSuccessFlag;

    //---------------------------------

    private static EvolveUnitPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static EvolveUnitPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(EvolveUnitPacket)) as EvolveUnitPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("EvolveUnitPacket");
                    s_Instance = obj.AddComponent(typeof(EvolveUnitPacket)) as EvolveUnitPacket;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    //---------------------------------

    void Awake()
    {
        // Persists across scene loads so the singleton and flag survive.
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }
    
    public void EvolveUnitPacketSendMessage( long lTargetUnitId, List<UnitUpgradeManager.MaterialDto> listMaterial) 
    {
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();
        snd.iTargetUnitId = lTargetUnitId;
        snd.material_list = listMaterial;

        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EVOLVE_UNIT, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EVOLVE_UNIT, snd);
        }
        
        // Reads false until a successful reply.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            // User, units and items are all replaced before Hero_Evolve_After_Setting runs, so
            // that step sees the post-evolve data.
            UserManager.instance.UserInfoValue = obj.user;

            ArmyManager.instance.SetArmyUnitInfoReceiveOnServer( obj.unitInventory.unit_list );
            // Units are applied before the equipped slot list, the same order ArmiesInfoPacket
            // uses.
            ArmyManager.instance.SetUnitInfoReceiveOnServer( obj.unitInventory.equipUnitSlot_list );

            ItemManager.instance.SetItemInfoReceiveOnServer(obj.itemInventory);

            UnitUpgradeManager.instance.Hero_Evolve_After_Setting();

            // 퀘스트 갱신
            if(NetProcManager.instance.QuestRunStateValue == true)
            {
                List<QuestManager.QuestDto> quest_list = obj.quest_list;
                // Stores quests through Setting_Quest_Save; no quest UI refresh happens here.
                QuestManager.instance.Setting_Quest_Save(quest_list);

            }

        }
        else
        {
            // On failure nothing from the reply is applied.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
