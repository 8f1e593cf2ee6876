/*
 * Sends a request to enter a node and records whether the server's reply reported success.
 * EnterNodePacketSendMessage fills a request with the command time and node index and queues it
 * with NetProcManager. It is sent as JSON text when posting is off and as the packet object when
 * it is on. ReceiveMessage later parses the reply and sets the flag that GetReceiveSuccessFlag
 * returns. A nonzero error code is passed to SysComManager.
 */
using UnityEngine;
using JsonFx.Json;

public class EnterNodePacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    static EnterNodePacket s_Instance = null;

    /// <summary>
    /// Resolved lazily: a component already in the scene is reused; otherwise a new GameObject
    /// named after the class is created to hold one.
    /// </summary>
    public static EnterNodePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(EnterNodePacket)) as EnterNodePacket;
                if (s_Instance == null)
                {
                    GameObject EnterNodePacket_obj = new GameObject("EnterNodePacket");
                    s_Instance = EnterNodePacket_obj.AddComponent(typeof(EnterNodePacket)) as EnterNodePacket;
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
        // Keeps the cached instance valid across scene loads.
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //서버전송 포맷
    private class SendPacket
    {
        public long iCommandTime = new long();
        public int iNodeIdx = new int();
    }

    //서버 수신 포맷
    private class ReceivePacket
    {
        public int iErrorCode = new int();
        public string szErrorMsg = string.Empty;
    }

    public void EnterNodePacketSendMessage(int iNodeIndex)
    {
        EnterNodePacket.SendPacket packet = new EnterNodePacket.SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        packet.iNodeIdx = iNodeIndex;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENTER_NODE, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENTER_NODE, packet);
        }
    }

    public void ReceiveMessage(string strMessage)
    {

        EnterNodePacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<EnterNodePacket.ReceivePacket>(strMessage);

        // EnterNodePacketSendMessage does not clear the flag, so until a reply is processed it
        // still reports the previous reply's outcome.
        if (receivePacket.iErrorCode == 0)
        {

            m_bReceiveSuccessFlag = true;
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
