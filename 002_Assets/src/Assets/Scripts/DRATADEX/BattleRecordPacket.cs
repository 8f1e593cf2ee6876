/*
 * Requests another user's battle record and opens the friend-info popup from the reply.
 * BattleRecordPacketSendMessage sends the command time, target user id and friend flag, and keeps
 * the friend flag, mail id and ranking-view flag in fields because ReceiveMessage needs them to
 * build the popup data. A second send before the reply arrives replaces those saved values. On
 * error code 0 the reply is copied into a FriendManager.Friend_Detail_Info, the popup coroutine is
 * started on this component and the popup mode is switched; on any other code the error is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRecordPacket : MonoBehaviour
{
    private static BattleRecordPacket s_Instance = null;

    private class SendPacket
    {
        public long iCommandTime;
        public long iRequestUserId;
        public bool bFromFriend;
    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public long iUserId;
        public string szNickname = string.Empty;
        public int iUserLevel;
        public string szCountry = string.Empty;
        public int iInflowType;
        public long hub_uid;
        public int iHighestWinningPointInArena;
        public int iWinCountInArena;
        public int iLoseCountInArena;

        public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
        public List<BattleManager.EnemyItemDto> enemyItem_list = new List<BattleManager.EnemyItemDto>();
        public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();
    }

    private bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Written by each send and read by the next ReceiveMessage, so these fields always describe
    /// the most recent request.
    /// </summary>
    private bool m_bFriend;
    private bool m_bViewRank;
    private long m_iMailId;

    public static BattleRecordPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleRecordPacket)) as BattleRecordPacket;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("BattleRecordPacket");
                    s_Instance = obj.AddComponent(typeof(BattleRecordPacket)) as BattleRecordPacket;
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

    /// <summary>
    /// iID defaults to 0 and bViewRanking to false; both are only stored here and used when the
    /// reply is turned into popup data.
    /// </summary>
    public void BattleRecordPacketSendMessage(bool bFromFriend, long RequestUserID, long iID = 0, bool bViewRanking = false)
    {
        SendPacket oPacket = new SendPacket();

        oPacket.iCommandTime = UserManager.instance.GetCommandTime();
        oPacket.bFromFriend = bFromFriend;
        oPacket.iRequestUserId = RequestUserID;
        m_bFriend = bFromFriend;
        m_iMailId = iID;
        m_bViewRank = bViewRanking;

        // Same transport choice as the other packets: JSON string when POST is off, packet object
        // when it is on.
        if (SettingManager.instance.GetPostUse() == false)
        {  
            string data = JsonFx.Json.JsonWriter.Serialize(oPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLE_RECORD, data);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLE_RECORD, oPacket);
        }
        
        // The flag stays false until a reply with error code 0 arrives.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket oPacket = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (0 == oPacket.iErrorCode)
        {
            m_bReceiveSuccessFlag = true;

            foreach (BattleManager.EnemyItemDto _Enemy in oPacket.enemyItem_list)
            {
                
            }

            // Scalar fields are copied one by one, while the unit and both lists are assigned by
            // reference from the deserialized reply.
            FriendManager.Friend_Detail_Info sIfInfo = new FriendManager.Friend_Detail_Info();

            sIfInfo.iUserId = oPacket.iUserId;
            sIfInfo.szNickname = oPacket.szNickname;
            sIfInfo.iUserLevel = oPacket.iUserLevel;
            sIfInfo.szCountry = oPacket.szCountry;
            sIfInfo.iInflowType = oPacket.iInflowType;
            sIfInfo.hub_uid = oPacket.hub_uid;
            sIfInfo.iHighestWinningPointInArena = oPacket.iHighestWinningPointInArena;
            sIfInfo.iWinCountInArena = oPacket.iWinCountInArena;
            sIfInfo.iLoseCountInArena = oPacket.iLoseCountInArena;

            sIfInfo.UnitInfo = oPacket.unit;
            sIfInfo.enemyItem_list = oPacket.enemyItem_list;
            sIfInfo.userRanking_list = oPacket.userRanking_list;

            // These two come from the values saved at send time, not from the reply.
            sIfInfo.bFriend = m_bFriend;
            sIfInfo.lMailID = m_iMailId;

            // The coroutine runs on this persistent component, and the popup mode is switched
            // right after it starts, before the coroutine has necessarily finished.
            StartCoroutine(FriendManager.instance.Set_Friend_UserInfo_Popup(sIfInfo, m_bViewRank));
            Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.FRIEND_INFO);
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
