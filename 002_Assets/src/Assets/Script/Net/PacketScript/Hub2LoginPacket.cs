/*
 * Logs an account in through the hub service with its UID, device id and session key from
 * C2SHub2Manager, plus device info, the game-friend UID list and push info. Send methods queue the
 * packet on NetProcManager as JSON text or as an object depending on SettingManager's post
 * setting, and clear the success flag. The plain reply handler stores the session keys in
 * UserManager and initialises the offer wall. It then either starts the game or advances the init
 * step, depending on the bind flag set by the last send. The check pair runs the same request with
 * echo set and only stores the keys.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using System.Collections.Generic;

public class Hub2LoginPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    //게스트로 로그인 중, 보드게임 로그인 위젯을 통해 바인드로그인을 할 경우
    bool m_bGuestBindLogin; 

    public Hub2LoginPacket() { }

    private static Hub2LoginPacket s_Instance = null;
    /// <summary>
    /// Lazily finds the scene's component or builds a new GameObject for it; OnApplicationQuit
    /// drops the cached reference.
    /// </summary>
    public static Hub2LoginPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Hub2LoginPacket)) as Hub2LoginPacket;
                if (s_Instance == null)
                {
                    var go = new GameObject("Hub2LoginPacket");
                    s_Instance = go.AddComponent(typeof(Hub2LoginPacket)) as Hub2LoginPacket;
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
    
    /// <summary>
    /// The optional flag is stored first and read by ReceiveMessage when the reply arrives, so it
    /// applies to the most recent send; CheckHub2LoginPacketSendMessage leaves it unchanged.
    /// </summary>
    public void Hub2LoginPacketSendMessage(bool bGuestBindLogin = false)
    {//hub2로 로그인은 최초 한번만하면 된다.
        this.m_bGuestBindLogin      = bGuestBindLogin;
        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime             = 0;
        kPacket.hub_uid                  = C2SHub2Manager.instance.GetHubUID();
        kPacket.hub_did                  = C2SHub2Manager.instance.GetDID();
        kPacket.hub_session_key          = C2SHub2Manager.instance.GetSessionKey();

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();
        // Only the plain login sends the hub game-friend UIDs; the check request leaves the list
        // empty.
        kPacket.friendUid_list = C2SHub2Manager.instance.GetListHudGameFriendUID();
        ValrefenPushManager.instance.SetPushInfo();
        kPacket.pushInfo = ValrefenPushManager.instance.GetPushInfo();

        // Test builds send false and all others true, mirroring USE_TEST_SERVER.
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
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HUB2_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HUB2_LOGIN, kPacket);
        }

        // Cleared last so the polled flag only turns true from a reply handled after this send.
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
            // Offer wall initialisation uses the hub UID converted to text.
            ModuleManager.instance.CallC2SOfferWallInit(C2SHub2Manager.instance.GetHubUID().ToString());

            //게스트 -> 계정연동 로그인
            if(this.m_bGuestBindLogin == false)
            {
                //END FLOW인 경우 여기로 들어온다.
                if (GameLoopManager.instance.GetGameLoadedFlag() == false)
                    GameLoopManager.instance.GameStart();
            }
            else//위의 경우가 아닌경우(게스트 -> 계정연동 로그인 등 ) 은 Step을 진행해 준다.
            {
                // In the bind case the game loop is moved to the FULLSYNC_USERINFO init step
                // instead of being started; with the flag false, GameStart runs only if the game
                // has not loaded.
                GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.FULLSYNC_USERINFO );
            }
            
        }
        else
        {
            // Errors are shown through ViewErrorCheck; keys stored by any earlier login stay as
            // they were.
            SysComManager.instance.ViewErrorCheck( kPacket.iErrorCode );
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

    public void CheckHub2LoginPacketSendMessage()
    {
        SendPacket kPacket = new SendPacket();

        kPacket.iCommandTime = 0;
        kPacket.hub_uid = C2SHub2Manager.instance.GetHubUID();
        kPacket.hub_did = C2SHub2Manager.instance.GetDID();
        kPacket.hub_session_key = C2SHub2Manager.instance.GetSessionKey();

        // 단말정보 Setting
        kPacket.loginInfo = ModuleManager.instance.GetLoginInfo();

        // The check request sets echo and sends default push info and an empty friend list, since
        // neither is filled here.
        kPacket.echo = true;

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
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHECK_HUB2_LOGIN, strSendPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHECK_HUB2_LOGIN, kPacket);
        }
        
        m_bReceiveSuccessFlag = false;
    }

    /// <summary>
    /// Stores the same keys as ReceiveMessage but neither starts the game nor changes the init
    /// step.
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

    private class SendPacket
    {
        public long iCommandTime;
        public long hub_uid;
        public long hub_did;
        public string hub_session_key;
        public bool echo;
        public ModuleManager.LoginInfoDto loginInfo = new ModuleManager.LoginInfoDto();
        public ValrefenPushManager.PushInfoDto pushInfo = new ValrefenPushManager.PushInfoDto();
        /// <summary>
        /// A List&lt;long&gt;, serialised as a JSON array of the UIDs.
        /// </summary>
        public List<long> friendUid_list = new List<long>();
        public bool bConnectToHubProductionServer = true;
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
