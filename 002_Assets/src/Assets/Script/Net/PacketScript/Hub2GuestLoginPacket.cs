/*
 * Logs a guest account in through the hub service and reacts to the server's answer. Send methods
 * read the guest UID and device id from C2SHub2Manager and attach device login info. They queue
 * the packet on NetProcManager as JSON text or as an object depending on SettingManager's post
 * setting, then clear the success flag. The plain reply handler stores session keys in
 * UserManager, initialises the offer wall with the guest UID and starts the game loop if it has
 * not loaded yet; the check reply handler only stores the keys. Failures go to
 * SysComManager.ViewErrorCheck and leave the flag false.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public class Hub2GuestLoginPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    public Hub2GuestLoginPacket() { }

    private static Hub2GuestLoginPacket s_Instance = null;
    /// <summary>
    /// Lazily finds the scene's component or builds a new GameObject for it; OnApplicationQuit
    /// drops the cached reference.
    /// </summary>
    public static Hub2GuestLoginPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Hub2GuestLoginPacket)) as Hub2GuestLoginPacket;
                if (s_Instance == null)
                {
                    var go = new GameObject("Hub2GuestLoginPacket");
                    s_Instance = go.AddComponent(typeof(Hub2GuestLoginPacket)) as Hub2GuestLoginPacket;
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
    
    public void Hub2GuestLoginPacketSendMessage()
    {//hub2로 로그인은 최초 한번만하면 된다.
        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = 0;
        kPacket.hub_guestuid = C2SHub2Manager.instance.GetGuestUID();
        kPacket.hub_did = C2SHub2Manager.instance.GetDID();

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();
        // SetPushInfo is called first so that GetPushInfo returns the values it just prepared.
        ValrefenPushManager.instance.SetPushInfo();
        kPacket.pushInfo = ValrefenPushManager.instance.GetPushInfo();

        // bConnectToHubProductionServer is the inverse of USE_TEST_SERVER: a test build sends
        // false, otherwise true.
        if (C2SHub2Plugin.C2SHub.USE_TEST_SERVER == true)
        {
            kPacket.bConnectToHubProductionServer = false;            
        }
        else
        {
            kPacket.bConnectToHubProductionServer = true;
        }

        if( !SettingManager.instance.GetPostUse() )
        {
            string strSendPacket = JsonWriter.Serialize(kPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HUB2_GUEST_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HUB2_GUEST_LOGIN, kPacket);
        }
        
        // Reset after queuing; stays false until ReceiveMessage or CheckReceiveMessage handles a
        // success reply.
        m_bReceiveSuccessFlag = false;
    }
    
    public void ReceiveMessage(string strMessage)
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
            // The offer wall is initialised with the guest UID as text, e.g. 12345 becomes
            // "12345".
            ModuleManager.instance.CallC2SOfferWallInit(C2SHub2Manager.instance.GetGuestUID().ToString());

            // GameStart runs only when the game has not loaded yet, so a repeat login while
            // playing updates the keys without restarting the loop.
            if ( GameLoopManager.instance.GetGameLoadedFlag() == false )
                GameLoopManager.instance.GameStart();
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

    public void CheckHub2GuestLoginPacketSendMessage()
    {
        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = 0;
        kPacket.hub_guestuid = C2SHub2Manager.instance.GetGuestUID();
        kPacket.hub_did = C2SHub2Manager.instance.GetDID();

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        // The check request sets echo and never assigns push info, so the packet carries a default
        // PushInfoDto.
        kPacket.echo            = true;

        if (C2SHub2Plugin.C2SHub.USE_TEST_SERVER == true)
        {
            kPacket.bConnectToHubProductionServer = false;
        }
        else
        {
            kPacket.bConnectToHubProductionServer = true;
        }

        if( !SettingManager.instance.GetPostUse() )
        {
            string strSendPacket = JsonWriter.Serialize( kPacket );
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_HUB2_GUEST_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_HUB2_GUEST_LOGIN, kPacket);
        }
        
        m_bReceiveSuccessFlag = false;
    }

    /// <summary>
    /// Same key handling as ReceiveMessage but without the offer wall or game start steps.
    /// </summary>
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
    /// Serialised field by field; the names are the JSON keys the server sees.
    /// </summary>
    private class SendPacket
    {
        public long iCommandTime;
        public long hub_guestuid;
        public long hub_did;
        public bool echo;
        public ModuleManager.LoginInfoDto loginInfo = new ModuleManager.LoginInfoDto();
        public ValrefenPushManager.PushInfoDto pushInfo = new ValrefenPushManager.PushInfoDto();
        public bool bConnectToHubProductionServer = true;
    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg;
        public string szLoginKey;
        public long iServerTime;
        public bool echo;
        public long iUserId;
        public long iAccountId;
    }
}
