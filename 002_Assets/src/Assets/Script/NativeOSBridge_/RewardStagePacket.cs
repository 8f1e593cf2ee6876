/*
 * Claims a stage mission reward. RewardStagePacketSendMessage sends the command time and static
 * stage id through NetProcManager, in JSON or object form. On success, ReceiveMessage replaces the
 * client's user, item and unit data with the server's copies, rebuilds the story stage card
 * scroll, and sets the flag that GetReceiveSuccessFlag reports. A nonzero error code skips every
 * update and goes to SysComManager.
 */
using UnityEngine;
using JsonFx.Json;

public class RewardStagePacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    static RewardStagePacket s_Instance = null;

    public static RewardStagePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(RewardStagePacket)) as RewardStagePacket;
                if (s_Instance == null)
                {
                    GameObject RewardStagePacket_obj = new GameObject("RewardStagePacket");
                    s_Instance = RewardStagePacket_obj.AddComponent(typeof(RewardStagePacket)) as RewardStagePacket;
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
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //서버전송 포맷
    private class SendPacket
    {
        public long iCommandTime = new long();
        public int iStaticStageId = new int();
    }

    //서버 수신 포맷
    private class ReceivePacket
    {
        public int iErrorCode = new int();
        public string szErrorMsg = string.Empty;
        public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
        public UserManager.UserDto user = new UserManager.UserDto();
        public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
        public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
    }

    public void RewardStagePacketSendMessage(int iStaticStageId)
    {
        RewardStagePacket.SendPacket packet = new RewardStagePacket.SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        packet.iStaticStageId = iStaticStageId;
        // The flag is not cleared here, so it keeps the previous reply's result until this
        // request's reply is processed.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_REWARD_STAGE_MISSION, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_REWARD_STAGE_MISSION, packet);
        }
    }

    public void ReceiveMessage(string strMessage)
    {

        RewardStagePacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<RewardStagePacket.ReceivePacket>(strMessage);

        
        if (receivePacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            // The whole user record is replaced with the reply's object rather than merged field
            // by field.
            UserManager.instance.UserInfoValue = receivePacket.user;

            ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);        
            // Both unit lists come from the same unitInventory: first the unit list, then the
            // equipped slot list.
            ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
            ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);

            // The existing cards are destroyed first. The story stage scroll is then recreated for
            // StoryMapManager's current node number.
            Total_Scroll_Manager.instance.Destroy_Card();
            
                                         
            Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), false, true);
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
        }
    }
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
