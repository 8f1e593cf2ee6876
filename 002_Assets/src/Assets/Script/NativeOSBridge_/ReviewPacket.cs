/*
 * Asks the server for the review reward. ReviewSendMessage queues a request holding only the
 * command time, as JSON text or as the packet object depending on the post setting, and clears the
 * success flag. When the reply carries error code 0, ReceiveMessage sets the flag and calls
 * ModuleManager.CallC2SReviewCheck(0). As a result, GetReceiveSuccessFlag stays false until a
 * successful reply arrives.
 */
using UnityEngine;
using JsonFx.Json;

public class ReviewPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    static ReviewPacket s_Instance = null;

    public static ReviewPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ReviewPacket)) as ReviewPacket;
                if (s_Instance == null)
                {
                    GameObject ReviewPacket_obj = new GameObject("ReviewPacket");
                    s_Instance = ReviewPacket_obj.AddComponent(typeof(ReviewPacket)) as ReviewPacket;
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
    }

    //서버 수신 포맷
    private class ReceivePacket
    {
        public int iErrorCode = new int();
    }

    public void ReviewSendMessage()
    {
        ReviewPacket.SendPacket packet = new ReviewPacket.SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REVIEW_REWARD, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REVIEW_REWARD, packet);
        }
        // The flag is reset after queuing, so a result left from an earlier reply is not reported
        // for this request.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReviewPacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ReviewPacket.ReceivePacket>(strMessage);

        if (receivePacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            ModuleManager.instance.CallC2SReviewCheck(0);
        }
        else
        {
            // Unlike the other packet handlers here, a failure shows no error through
            // SysComManager; it only leaves the flag false.
            m_bReceiveSuccessFlag = false;
        }
    }
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
