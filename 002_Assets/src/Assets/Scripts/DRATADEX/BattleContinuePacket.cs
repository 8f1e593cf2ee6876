/*
 * Sends a battle-continue request carrying the user's command time and records whether the
 * server's reply reported success. BattleContinuePacketSendMessage queues the request with the
 * network manager and clears the success flag. ReceiveMessage takes the reply text and sets or
 * clears that flag, and callers poll GetReceiveSuccessFlag to learn the outcome. The instance
 * property returns the existing scene object or creates one, and Awake keeps it alive across scene
 * loads.
 */
using UnityEngine;

public class BattleContinuePacket : MonoBehaviour
{
    private static BattleContinuePacket s_Instance = null;

    private class SendPacket
    {
        public long iCommandTime;
    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
    }

    private bool m_bReceiveSuccessFlag;

    /// <summary>
    /// Returns the scene object if one exists, otherwise creates a GameObject carrying this
    /// component; OnApplicationQuit clears the cached reference.
    /// </summary>
    public static BattleContinuePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleContinuePacket)) as BattleContinuePacket;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("BattleContinuePacket");
                    s_Instance = obj.AddComponent(typeof(BattleContinuePacket)) as BattleContinuePacket;
                }
            }
            return s_Instance;
        }
    }

    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        
        m_bReceiveSuccessFlag = false;
    }

    public void BattleContinuePacketSendMessage()
    {
        SendPacket oPacket = new SendPacket();

        oPacket.iCommandTime = UserManager.instance.GetCommandTime();

        // With POST off the packet is queued as a JSON string; with POST on the packet object
        // itself is queued.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string data = JsonFx.Json.JsonWriter.Serialize(oPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_CONTINUE, data);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_CONTINUE, oPacket);
        }
        
        // Cleared after queuing, so the flag reads false until ReceiveMessage sees error code 0.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket oPacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);        
        
        // Zero is the only success code; any other value clears the flag and is passed to the
        // shared error display.
        if (0 == oPacket.iErrorCode)
        {
            m_bReceiveSuccessFlag = true;
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(oPacket.iErrorCode);
        }        
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
