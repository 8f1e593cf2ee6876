/*
 * Sends a test-mode request that sets the user's level, coins, gems, energy, quest and stage ids,
 * coupons, friendship points, trophies and match points to values chosen by the caller.
 * TestModePacketSendMessage copies every argument into the request, substituting 1 for a zero
 * level-quest id, adds the command time and passes it to NetProcManager as JSON or as the object.
 * ReceiveMessage records success or shows the error through SysComManager, and
 * GetReceiveSuccessFlag reports the outcome. No client-side state is updated from the reply.
 */
using UnityEngine;
using JsonFx.Json;

public class TestModePacket : MonoBehaviour {

    private class ReceivePacket
    {
        /// <summary>
        /// Zero means success; any other value is passed to SysComManager.ViewErrorCheck.
        /// </summary>
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
    }

    private class SendPacket 
    {
        public long iCommandTime;
        public int iUserLevel;
        public int iUserCoin;
        public int iUserGem;
        public int iUserEnergy;
        /// <summary>
        /// Defaults to 1, but the send method always overwrites both quest ids with its arguments.
        /// </summary>
        public int iStaticQuestId = 1;
        public int iStaticLevelQuestId = 1;
        public bool bInitPresentRecord;
        public int iStaticStageId;
        /// <summary>
        /// Sent exactly as the caller passes it, like the other flag.
        /// </summary>
        public bool bAcceptAllianceFromFriends;
        public int iCoupon;
        public int iFriendshipPoint;
        public int iTrophy;
        public int iMatchPoint;
    }

    private bool m_bReceiveSuccessFlag;
    
    //---------------------------------
    
    private static TestModePacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static TestModePacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(TestModePacket)) as TestModePacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("TestModePacket");
                    s_Instance = obj.AddComponent(typeof(TestModePacket)) as TestModePacket;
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
        // Persists across scene loads so the singleton and flag survive.
        DontDestroyOnLoad(this);
        
        m_bReceiveSuccessFlag = false;
    }


    public void TestModePacketSendMessage(int iSetUserLevel, int iSetUserCoin, int iSetUserGem, int iSetUserEnergy,
                                         int iStaticQuestId, int iStaticLevelQuestId , bool bInitPresentRecord, int iStaticStageId, 
                                          bool bAcceptAllianceFromFriends, int iSetUserCoupon, int iSetUserFriendShipPoint,
                                          int iSetUserTrophyPoint, int iSetMatchPoint) 
    {
        // A zero level-quest id is sent as 1 (passing 0 sends 1, passing 5 sends 5).
        // iStaticQuestId gets no such guard and goes out as given, including 0.
        if(iStaticLevelQuestId == 0)
        {
            iStaticLevelQuestId = 1;
        }

        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();
        // Each argument maps to one field, though some names differ: iSetUserCoupon goes to
        // iCoupon, iSetUserFriendShipPoint to iFriendshipPoint, iSetUserTrophyPoint to iTrophy and
        // iSetMatchPoint to iMatchPoint.
        snd.iUserLevel = iSetUserLevel;
        snd.iUserCoin = iSetUserCoin;
        snd.iUserGem = iSetUserGem;
        snd.iUserEnergy = iSetUserEnergy;
        snd.iStaticQuestId = iStaticQuestId;
        snd.iStaticLevelQuestId = iStaticLevelQuestId;
        snd.bInitPresentRecord = bInitPresentRecord;
        snd.iStaticStageId = iStaticStageId;
        snd.bAcceptAllianceFromFriends = bAcceptAllianceFromFriends;
        snd.iCoupon = iSetUserCoupon;
        snd.iFriendshipPoint = iSetUserFriendShipPoint;
        snd.iTrophy = iSetUserTrophyPoint;
        snd.iMatchPoint = iSetMatchPoint;

        // Post use off sends serialized JSON; post use on passes the object itself.
        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SET_TEST_MODE, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SET_TEST_MODE, snd);
        }
        
        // Reads false until a reply with error code 0 arrives.
        m_bReceiveSuccessFlag = false;
    }


    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);

        // The reply carries only error fields, so success changes nothing but the flag.
        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;
        }
        else
        {
            // Shows the server error and leaves the flag false.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
