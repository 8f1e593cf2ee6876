/*
 * Requests opening an experience-material slot at a given gem cost and refreshes the material view
 * on success. ExpMaterialSlotPacketSendMessage sends the slot index, the gem cost and the command
 * time through NetProcManager, as JSON or as the object depending on SettingManager's post
 * setting. ReceiveMessage replaces the user info from the reply and then calls
 * UnitUpgradeManager.Refresh_Matalrial.
 */
using UnityEngine;
using JsonFx.Json;

public class ExpMaterialSlotPacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        /// <summary>
        /// Apart from the error fields, this is the only data the reply carries.
        /// </summary>
        public UserManager.UserDto user = new UserManager.UserDto();
    }

    // 요청 패킷
    private class SendPacket 
    {
        public long iCommandTime;
        /// <summary>
        /// Slot index chosen by the caller, sent unchanged.
        /// </summary>
        public int iOpenSlotIdx;
        /// <summary>
        /// Cost supplied by the caller and sent as given; nothing here checks it against the user's
        /// gems.
        /// </summary>
        public int iGemCost;
    }

    private bool m_bReceiveSuccessFlag;

    //---------------------------------
    
    private static ExpMaterialSlotPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static ExpMaterialSlotPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ExpMaterialSlotPacket)) as ExpMaterialSlotPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("ExpMaterialSlotPacket");
                    s_Instance = obj.AddComponent(typeof(ExpMaterialSlotPacket)) as ExpMaterialSlotPacket;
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
    
    public void ExpMaterialSlotPacketSendMessage( int iOpenSlotIdx, int iGemCost) 
    {
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();
        snd.iOpenSlotIdx = iOpenSlotIdx;
        snd.iGemCost = iGemCost;

        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXP_MATERIAL_SLOT, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXP_MATERIAL_SLOT, snd);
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

            // User info is replaced before the refresh so the material view reads the updated
            // values.
            UserManager.instance.UserInfoValue = obj.user;
            UnitUpgradeManager.instance.Refresh_Matalrial();
        }
        else
        {
            // On failure the user info is not replaced and the view is not refreshed.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
