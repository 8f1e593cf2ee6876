/*
 * Sends an emulator login request keyed by a numeric device id string and applies the server's
 * reply to the user session. A send method builds a SendPacket and queues it on NetProcManager as
 * an interrupt packet, either as JSON text or as the object itself depending on SettingManager's
 * post setting. It then clears the success flag. The matching receive method parses the reply,
 * stores the returned keys and times in UserManager, and sets the flag that callers poll. The
 * instance persists across scene loads and is reached through a lazily found or created singleton.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public class EmulatorLoginPacket : MonoBehaviour
{
    /// <summary>
    /// Message type for the plain login request; the check variant uses CHECK_EMULATOR_LOGIN
    /// instead.
    /// </summary>
    const NetProcManager.NetMessageType m_ePacketType = NetProcManager.NetMessageType.EMULATOR_LOGIN;
	bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Holds the last JSON text built on the non-post path; the post path leaves it as it was.
    /// </summary>
    string m_strSendMessage = null;

    public EmulatorLoginPacket() { }

    private static EmulatorLoginPacket s_Instance = null;
    /// <summary>
    /// Returns the component already in the scene, such as one NetComManager added, otherwise
    /// creates a GameObject carrying a new one.
    /// </summary>
    public static EmulatorLoginPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(EmulatorLoginPacket)) as EmulatorLoginPacket;
                if (s_Instance == null)
                {
                    var go = new GameObject("EmulatorLoginPacket");
                    s_Instance = go.AddComponent(typeof(EmulatorLoginPacket)) as EmulatorLoginPacket;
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
        m_strSendMessage = null;
    }

    public void EmulatorLoginPacketSendMessage( string strUDID )
    {
        // Convert.ToInt32 throws FormatException for non-numeric text such as "abc" and
        // OverflowException above int range, so a bad id fails here before anything is queued;
        // null converts to 0.
        UserManager.instance.UserUIDValue = Convert.ToInt32(strUDID);

        SendPacket kPacket = new SendPacket();

        // Zero command time for the first login, unlike the check request, which sends
        // UserManager's current command time.
        kPacket.iCommandTime = 0;
        kPacket.emulator_udid = strUDID;

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        if( !SettingManager.instance.GetPostUse() )
        {
            m_strSendMessage = JsonWriter.Serialize( kPacket ); 
            NetProcManager.instance.addInterruptPacket(m_ePacketType, m_strSendMessage);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(m_ePacketType, kPacket);
        }

        // Cleared after queuing so GetReceiveSuccessFlag reads false until a successful reply for
        // this request is handled.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket kPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        // Any code other than SERVER_SUCCESS counts as failure; this handler does not show the
        // error, whereas CheckReceiveMessage passes it to ViewErrorCheck.
        if (kPacket.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = true;

            UserManager.instance.SetUserKey(kPacket.iUserId);
            UserManager.instance.SetAccountKey(kPacket.iAccountId);
            UserManager.instance.SetLoginKey(kPacket.szLoginKey);
            // The server's time and the local DateTime.Now are stored in the same step, pairing
            // the two readings.
            UserManager.instance.SetStartServerTime(kPacket.iServerTime);
            UserManager.instance.SetStartTime(DateTime.Now);
        }
        else
        {
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    public void CheckEmulatorLoginPacketSendMessage( string strUDID )
    {
        UserManager.instance.UserUIDValue = Convert.ToInt32(strUDID);

        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = UserManager.instance.GetCommandTime();
        kPacket.emulator_udid = strUDID;

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        // echo marks this as the check request; apart from the command time, the payload matches
        // the login one.
        kPacket.echo = true;

        if( !SettingManager.instance.GetPostUse() )
        {
            string strSendPacket = JsonWriter.Serialize( kPacket );
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_EMULATOR_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_EMULATOR_LOGIN, kPacket);
        }
        
        m_bReceiveSuccessFlag = false;
    }
    
    public void CheckReceiveMessage(string strMessage)
    {
        ReceivePacket kPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (kPacket.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = true;

            UserManager.instance.SetUserKey(kPacket.iUserId);
            UserManager.instance.SetAccountKey(kPacket.iAccountId);
            UserManager.instance.SetLoginKey(kPacket.szLoginKey);
            UserManager.instance.SetStartServerTime(kPacket.iServerTime);
            UserManager.instance.SetStartTime(DateTime.Now);
        }
        else
        {
            m_bReceiveSuccessFlag = false;

            SysComManager.instance.ViewErrorCheck(kPacket.iErrorCode);
        }
    }

    /// <summary>
    /// JsonWriter turns these field names into the JSON keys, so renaming one changes what the
    /// server receives.
    /// </summary>
    private class SendPacket
    {
        public long iCommandTime;
        public string emulator_udid;
        public bool echo;
        public ModuleManager.LoginInfoDto loginInfo = new ModuleManager.LoginInfoDto();
    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szLoginKey;
        public long iServerTime;
        public bool echo;
        public long iUserId;
        public long iAccountId;
        public string szErrorMsg = string.Empty;
    }
}
