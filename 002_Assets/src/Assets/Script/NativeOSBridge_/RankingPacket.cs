/*
 * Requests one of four ranking lists from the server. RankingSendPacket maps the RANKINGRELEASE
 * choice to an arena id and a my-rank flag, then queues the request as JSON text or as the packet
 * object. On a successful reply, ReceiveMessage sorts the rankers and passes the reward
 * availability, total count, reset timer and list to RankingManager for display. Along the way,
 * the reply's reset time is compared with the value saved in PlayerPrefs to decide whether to
 * clear old ranker data and alert the player.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class RankingPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;
    public int TestRankCount = 20;

    static RankingPacket s_Instance = null;

    public static RankingPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(RankingPacket)) as RankingPacket;
                if (s_Instance == null)
                {
                    GameObject RankingPacket_obj = new GameObject("RankingPacket");
                    s_Instance = RankingPacket_obj.AddComponent(typeof(RankingPacket)) as RankingPacket;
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
    private class SendPaket
    {
        public long iCommandTime = new long();
        public int iArenaId = new int();
        public bool bMyRank = new bool();
    }

    //서버 수신 포맷
    private class ReceivePacket
    {
        public int iErrorCode = new int();
        public List<RankingManager.Ranker> ranking_list = new List<RankingManager.Ranker>();
        public int iTotalRanker = new int();
        public bool bExistRankReward = new bool();
        public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();
    }

    public void RankingSendPacket(RankingManager.RANKINGRELEASE idx)
    {
        
        RankingPacket.SendPaket packet = new RankingPacket.SendPaket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();

        // Each case picks arena 1 or 2 and whether to ask for the player's own rank. A value
        // outside these four cases leaves both fields at their defaults, 0 and false.
        switch(idx)
        {
            case RankingManager.RANKINGRELEASE.MYRANKINGTARENGLOBAL:
                packet.iArenaId = 1;
                packet.bMyRank = false;
                break;
            case RankingManager.RANKINGRELEASE.MYRANKINGTARENMY:
                packet.iArenaId = 1;
                packet.bMyRank = true;
                break;
            case RankingManager.RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL:
                packet.iArenaId = 2;
                packet.bMyRank = false;
                break;
            case RankingManager.RANKINGRELEASE.MYRANKINGRORENSIAMY:
                packet.iArenaId = 2;
                packet.bMyRank = true;
                break;
        }

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RANKING_CONNECT, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RANKING_CONNECT, packet);
        }
        
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        RankingPacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<RankingPacket.ReceivePacket>(strMessage);

        // A nonzero error code is ignored: no alert is shown and RankingManager keeps its previous
        // data.
        if (receivePacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            RankingManager.instance.GoRankRewardActive(receivePacket.bExistRankReward);

            // The list is sorted in place with SortingManager's comparer, so RankingManager
            // receives it already ordered.
            receivePacket.ranking_list.Sort(SortingManager.instance.RankerSort);

            RankingManager.instance.SetLoadingCheck(true);

            // This runs before the new list is stored, so a detected reset clears the old ranker
            // info first.
            GetRankingResetNoticeInfo(receivePacket.rankingTimer.iRankingDateTo);

            RankingManager.instance.SetNowRankTotalRanker(receivePacket.iTotalRanker);
            RankingManager.instance.ResetRankTimerText(receivePacket.rankingTimer.iRankingDateTo);
            RankingManager.instance.SetServerReceiveRankingUserList(receivePacket.ranking_list);
            RankingManager.instance.ShowRankingUserList();
        }
    }

    /// <summary>
    /// Compares the reset time saved by the previous reply with the current command time. Example:
    /// saved 1000 and command time 1200 means the saved moment has passed, so ranker info is
    /// cleared, alert 5304 is shown and RankingTime is saved. If the saved value is 1500, it is
    /// simply overwritten. A missing key reads as 0 and fails the &gt; 0 test, so the first reply
    /// only stores the value.
    /// </summary>
    private void GetRankingResetNoticeInfo(int RankingTime)
    {
        // System.Convert.ToInt32 throws an OverflowException if the long command time is outside
        // the int range.
        if (PlayerPrefs.GetInt("RankResetTime") < System.Convert.ToInt32(UserManager.instance.GetCommandTime()) && PlayerPrefs.GetInt("RankResetTime") > 0)
        {
            RankingManager.instance.RankerInfoClear();
            SysComManager.instance.ViewAlertFrame(5304, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.DEFAULT);
            PlayerPrefs.SetInt("RankResetTime", RankingTime);
        }
        else
        {
            PlayerPrefs.SetInt("RankResetTime", RankingTime);
        }
    }
}
