/*
 * Logs in with a hub UID, device id and session key passed in by the caller, and applies the
 * server's reply to UserManager. Each send writes the UID into UserManager and builds a SendPacket
 * with device info. It queues the packet on NetProcManager as JSON text or as an object depending
 * on SettingManager's post setting, and clears the success flag. Both reply handlers store the
 * returned keys and times on success and pass any other error code to ViewErrorCheck. The check
 * pair differs only in the message type and the echo field.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using System.Collections.Generic;

public class PassHubLoginPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    public PassHubLoginPacket() { }

    private static PassHubLoginPacket s_Instance = null;
    public static PassHubLoginPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(PassHubLoginPacket)) as PassHubLoginPacket;
                if (s_Instance == null)
                {
                    var go = new GameObject("PassHubLoginPacket");
                    s_Instance = go.AddComponent(typeof(PassHubLoginPacket)) as PassHubLoginPacket;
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

    public void PassHubLoginPacketSendMessage(long lUID, long lDID, string strSessiontKey)
    {
        // Convert.ToInt32(long) throws OverflowException outside int range, e.g. lUID =
        // 3000000000, which stops the method before the packet is built or queued.
        UserManager.instance.UserUIDValue = Convert.ToInt32(lUID);

        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = 0;
        kPacket.hub_uid = lUID;
        kPacket.hub_did = lDID;
        // The session key is passed through unchanged; a null argument replaces the empty-string
        // default the field starts with.
        kPacket.hub_session_key = strSessiontKey;

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        if( !SettingManager.instance.GetPostUse() )
        {
            string strSendPacket = JsonWriter.Serialize( kPacket );
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.PASS_HUB_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.PASS_HUB_LOGIN, kPacket);
        }

        // Cleared after queuing; callers poll GetReceiveSuccessFlag until a success reply sets it.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket kPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        // Only SERVER_SUCCESS updates UserManager; on failure the previous keys are left as they
        // were.
        if (kPacket.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = true;

            UserManager.instance.SetUserKey(kPacket.iUserId);
            UserManager.instance.SetAccountKey(kPacket.iAccountId);
            UserManager.instance.SetLoginKey(kPacket.szLoginKey);
            UserManager.instance.SetStartServerTime(kPacket.iServerTime);
            // Local time is taken in the same step as the server time is stored, pairing the two
            // readings.
            UserManager.instance.SetStartTime(DateTime.Now);
        }
        else
        {
            SysComManager.instance.ViewErrorCheck( kPacket.iErrorCode );
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    public void CheckPassHubLoginPacketSendMessage(long lUID, long lDID, string strSessiontKey)
    {
        UserManager.instance.UserUIDValue = Convert.ToInt32(lUID);

        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = 0;
        kPacket.hub_uid = lUID;
        kPacket.hub_did = lDID;
        kPacket.hub_session_key = strSessiontKey;

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        // echo is the only payload difference from the plain login; both send zero command time.
        kPacket.echo = true;

        if( !SettingManager.instance.GetPostUse() )
        {
            string strSendPacket = JsonWriter.Serialize( kPacket );
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_PASS_HUB_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_PASS_HUB_LOGIN, kPacket);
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
            SysComManager.instance.ViewErrorCheck( kPacket.iErrorCode );
            m_bReceiveSuccessFlag = false;
        }
    }

    /// <summary>
    /// JsonWriter writes these fields as the request keys; friendUid_list is sent as the empty list
    /// it starts with, since nothing here fills it.
    /// </summary>
    private class SendPacket
    {
        public long iCommandTime;
        public long hub_uid;
        public long hub_did;
        public bool echo;
        public string hub_session_key = string.Empty;
        public ModuleManager.LoginInfoDto loginInfo = new ModuleManager.LoginInfoDto();
        public List<int> friendUid_list = new List<int>();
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
