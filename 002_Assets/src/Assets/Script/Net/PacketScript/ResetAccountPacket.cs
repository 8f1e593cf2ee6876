/*
 * Asks the server to reset the account and applies the result. The send carries only UserManager's
 * current command time and is queued on NetProcManager as JSON text or as an object, depending on
 * SettingManager's post setting; it then clears the success flag. On a success reply the handler
 * stores the returned user key and resets the saved battle speed step.
 */
using UnityEngine;
using JsonFx.Json;

public class ResetAccountPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    public ResetAccountPacket() { }

    private static ResetAccountPacket s_Instance = null;
    public static ResetAccountPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ResetAccountPacket)) as ResetAccountPacket;
                if (s_Instance == null)
                {
                    var go = new GameObject("ResetAccountPacket");
                    s_Instance = go.AddComponent(typeof(ResetAccountPacket)) as ResetAccountPacket;
                };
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

    public void ResetAccountPacketSendMessage()
    {
        SendPacket kPacket = new SendPacket();
        // Unlike the login packets, the reset sends the current command time rather than zero.
        kPacket.iCommandTime = UserManager.instance.GetCommandTime();

        if (!SettingManager.instance.GetPostUse())
        {
            string strSendPacket = JsonWriter.Serialize(kPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RESET_ACCOUNT, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RESET_ACCOUNT, kPacket);
        }
        
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket kPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (kPacket.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = true;

            // Only the user key is updated; the account key, login key and times in UserManager
            // stay as they were.
            UserManager.instance.SetUserKey(kPacket.iUserId);

            //배속 리셋
            PlayerPrefs.SetInt("BattleSpeedStep", 0);
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(kPacket.iErrorCode);
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    /// <summary>
    /// Lets callers set or clear the flag directly, e.g. to reset it after they have acted on a
    /// success.
    /// </summary>
    public void SetReceiveSuccessFlag(bool bFlag)
    {
        m_bReceiveSuccessFlag = bFlag;
    }

    private class SendPacket
    {
        public long iCommandTime;
    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public long iUserId;
        public string szErrorMsg = string.Empty;
    }
}
