/*
 * Sends the request tied to an upgrade-center building and, on success, has NormalGameManager
 * process that building. ComeInStrengthPacketSendMessage stores the building GameObject, stamps
 * the request with the command time and passes it to NetProcManager. Depending on SettingManager's
 * post setting, it goes as a JSON string or as the object. ReceiveMessage parses the reply and, on
 * error code 0, hands the stored object to ProcessUpgradeCenterBuild and advances the tutorial;
 * otherwise it shows the error.
 */
using UnityEngine;
using JsonFx.Json;

public class ComeInStrengthPacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public UserManager.UserDto user = new UserManager.UserDto();
        public ItemManager.ItemInventoryDto itemInventory = new ItemManager.ItemInventoryDto();
        public ArmyManager.UnitInventoryDto unitInventory = new ArmyManager.UnitInventoryDto();
    }

    // 요청 패킷
    private class SendPacket 
    {
        public long iCommandTime;

    }

    private bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Building from the most recent send, read back by ReceiveMessage. A second send before the
    /// reply arrives replaces it.
    /// </summary>
    private GameObject m_bBuildObject;

    //---------------------------------

    private static ComeInStrengthPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates a GameObject with one attached.
    /// </summary>
    public static ComeInStrengthPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ComeInStrengthPacket)) as ComeInStrengthPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("ComeInStrengthPacket");
                    s_Instance = obj.AddComponent(typeof(ComeInStrengthPacket)) as ComeInStrengthPacket;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Clears the cached reference so a later access looks the component up again.
        s_Instance = null;
    }

    //---------------------------------

    void Awake()
    {
        // Persists across scene loads so the stored building reference and flag survive them.
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }

   

    public void ComeInStrengthPacketSendMessage(GameObject objBuild) 
    {
        // Stored before sending because the reply carries no reference to the building.
        m_bBuildObject = objBuild;

        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();

        // Post use off sends serialized JSON; post use on passes the object itself.
        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_STRENGTHEN_UNIT, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_STRENGTHEN_UNIT, snd);
        }
        
        // Reads false from here until a reply with error code 0 arrives.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;
            // The building is processed only after the server accepts the request.
            NormalGameManager.instance.ProcessUpgradeCenterBuild(m_bBuildObject);

            // In tutorial mode this success advances the upgrade-center tutorial step.
            if(Tutorial.instance.Tutorial_Mode_Flag() == true)
            {
                Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.W_UPGRADECENTER,false,0);
            }

        }
        else
        {
            // On failure the error is shown and the building is left unprocessed.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
