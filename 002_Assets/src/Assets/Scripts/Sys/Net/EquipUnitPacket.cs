/*
 * Sends the player's chosen equipped-unit slots to the server and follows a success with a fresh
 * unit inventory request. EquipUnitPacketSendMessage puts the caller's slot list and the command
 * time into the request and passes it to NetProcManager. It sends JSON or the object, depending on
 * SettingManager. On error code 0, ReceiveMessage calls
 * ArmiesInfoPacket.ArmiesInfoPacketSendMessage so army data is reloaded. When quests are running,
 * it also replaces all quests from the reply and refreshes the quest UI if the game is in the
 * normal state.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
public class EquipUnitPacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        /// <summary>
        /// Applied only when NetProcManager.QuestRunStateValue is true.
        /// </summary>
        public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
    }

    // 요청 패킷
    private class SendPacket 
    {
        public long iCommandTime;
        /// <summary>
        /// The default empty list is replaced at send time by the caller's list, assigned by
        /// reference.
        /// </summary>
        public List<ArmyManager.EquipUnitSlotDto> equipUnitSlot_list = new List<ArmyManager.EquipUnitSlotDto>();
    }

    private bool m_bReceiveSuccessFlag;

    //---------------------------------
    
    private static EquipUnitPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static EquipUnitPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(EquipUnitPacket)) as EquipUnitPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("EquipUnitPacket");
                    s_Instance = obj.AddComponent(typeof(EquipUnitPacket)) as EquipUnitPacket;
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

    public void EquipUnitPacketSendMessage( List<ArmyManager.EquipUnitSlotDto> stEquipUnitSlotDto) 
    {
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();

        // A null argument leaves equipUnitSlot_list null in the request.
        snd.equipUnitSlot_list = stEquipUnitSlotDto;

        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EQUIP_UNIT, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EQUIP_UNIT, snd);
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
            // Chains an inventory request. Any make-unit mode set earlier on ArmiesInfoPacket will
            // drive the UI refresh when that reply arrives.
            ArmiesInfoPacket.instance.ArmiesInfoPacketSendMessage();

            if(NetProcManager.instance.QuestRunStateValue == true)
            {
                List<QuestManager.QuestDto> quest_list = obj.quest_list;
                // Setting_AllQuest takes the whole quest list from this reply. The quest UI is
                // refreshed only in the NORMAL game state.
                QuestManager.instance.Setting_AllQuest(quest_list);

                if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
                {
                    Game_Ui_Controller.instance.RefreshQuest();
                }
            }

        }
        else
        {
            // On failure no inventory request is chained and quests are left as they were.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
