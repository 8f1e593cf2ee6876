/*
 * Requests the player's ranking reward data from the server and acts on the reply.
 * ComeInRankRwardSendMessage records whether the request came from the honor shop and queues the
 * packet. ReceiveMessage later passes the reply to RankingManager and decides which popup to open.
 * HonorShopDestory reads that recorded flag again, so each send must come before its matching
 * receive. The component is a lazily created singleton kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

using RANKING = RankingManager;

public class Come_In_Rank_Reward_Packet : MonoBehaviour {

    private class SendPacket {
        public long iCommandTime;
    }

    /// <summary>
    /// The reward maps in the reply are keyed by the arena mode's integer value written as a
    /// string.
    /// </summary>
    private class ReceivePacket {
        public int iErrorCode;
        public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();

        public Dictionary<string, RANKING.RankReward[]> lastWeekRankReward_list_map = new Dictionary<string, RANKING.RankReward[]>();
        public Dictionary<string, RANKING.RankReward[]> weekRankReward_list_map = new Dictionary<string, RANKING.RankReward[]>();
        public List<RANKING.UserArenaRanking> lastWeekUserRanking_list = new List<RANKING.UserArenaRanking>();
        public List<RANKING.UserArenaRanking> userRanking_list = new List<RANKING.UserArenaRanking>();
        public List<RANKING.RankRewardStatus> rankRewardStatus_list = new List<RANKING.RankRewardStatus>();
    }

    #region Singleton
    private static Come_In_Rank_Reward_Packet s_Instance = null;

    public static Come_In_Rank_Reward_Packet instance
     {
         get
         {
             // Reuses a component already present in the scene before creating a new GameObject to
             // host one.
             if (s_Instance == null)
             {
                 s_Instance = FindObjectOfType(typeof(Come_In_Rank_Reward_Packet)) as Come_In_Rank_Reward_Packet;
                 if (s_Instance == null)
                 {
                     GameObject go = new GameObject("Come_In_Rank_Reward_Packet");
                     s_Instance = go.AddComponent(typeof(Come_In_Rank_Reward_Packet)) as Come_In_Rank_Reward_Packet;
                 }
             }

             return s_Instance;
         }
     }
    #endregion

    void OnApplicationQuit()
    {
        // Clears the cached reference on quit; any later access searches for or creates the
        // component again.
        s_Instance = null;
    }

    void Awake()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(this);
    }

    bool m_bHonorShop;

    /// <summary>
    /// bHonorShop is stored for the reply, and when it is true HonorShopDestory leaves the current
    /// screen in place. GetPostUse chooses between sending a JSON string and passing the packet
    /// object as is.
    /// </summary>
    public void ComeInRankRwardSendMessage( bool bHonorShop = false ) {
        SendPacket packet = new SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();

        m_bHonorShop = bHonorShop;
		
		if (!SettingManager.instance.GetPostUse()) 
		{
            string jsonTemp = JsonWriter.Serialize(packet);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_RANK_REWARD, jsonTemp);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_RANK_REWARD, packet);
		}

    }

    public void ReceiveMessage(string strMessage) {
        ReceivePacket receive = JsonReader.Deserialize<ReceivePacket>(strMessage);
        
        // On success, the ranking timer and all reward data are stored in RankingManager before
        // any popup is chosen.
        if ( receive.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS ) {

			SysComManager.instance.ViewDelayFrame( "ComeInRankRwardSendMessage" );

            //랭킹 기간 저장
            RANKING.instance.ResetRankTimerText(receive.rankingTimer.iRankingDateTo);
            RANKING.instance.SetLoadingCheck(true);


            //보상 보관하는 DData 생성
            RANKING.instance.SetRankRewardSetting( receive.lastWeekRankReward_list_map, receive.weekRankReward_list_map , receive.lastWeekUserRanking_list ,receive.userRanking_list ,receive.rankRewardStatus_list );


            bool bCheckPopup = false;
            // Both arena keys must be present in each map, or the dictionary indexer throws. When
            // there are last-week rewards, the first status entry still marked NOTREWARD opens the
            // reward popup for its arena and returns, which leaves the delay frame shown.
            if (receive.lastWeekRankReward_list_map[ ((int)RankingManager.MODEIDX.ARENAOFTAREN).ToString() ].Length > 0 || receive.lastWeekRankReward_list_map[ ((int)RankingManager.MODEIDX.ARENAOFRORENSIA).ToString() ].Length > 0)
            {

                for (int i = 0; i < receive.rankRewardStatus_list.Count; i++)
                {
                    if (receive.rankRewardStatus_list[i].iStatus == (int)RANKING.RANKRWARDSTATUS.NOTREWARD && bCheckPopup == false)
                    {
                        HonorShopDestory();
                        GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_RANKING );
                        Total_Scroll_Manager.instance.RankingRewardPopup(RankingManager.RANKINGTOPIDX.MYREWARD, ( RankingManager.MODEIDX )receive.rankRewardStatus_list[i].iArenaId  );
                        bCheckPopup = true;
                        return;
                    }
                }
            }

            // Otherwise, any entry in this week's map for either arena opens the reward popup on
            // the Taren arena.
            if( bCheckPopup == false && receive.weekRankReward_list_map[((int)RankingManager.MODEIDX.ARENAOFTAREN).ToString()].Length > 0 || receive.weekRankReward_list_map[((int)RankingManager.MODEIDX.ARENAOFRORENSIA).ToString()].Length > 0 )
            {
                HonorShopDestory();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_RANKING);
                Total_Scroll_Manager.instance.RankingRewardPopup(RankingManager.RANKINGTOPIDX.MYREWARD, RankingManager.MODEIDX.ARENAOFTAREN);
                return;
            }

            // When there is no reward at all, the delay frame is hidden and a coming-soon notice
            // is shown.
            SysComManager.instance.HideDelayFrame("ComeInRankRwardSendMessage");

            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
        } else {
            // Any failing error code is passed to SysComManager for display.
            SysComManager.instance.ViewErrorCheck( receive.iErrorCode );
        }
    }

    public void HonorShopDestory()
    {
        // Skipped for requests from the honor shop. Otherwise the main screen's cards and frames
        // are torn down, item info is requested again, and the main BGM restarts before the
        // ranking popup opens.
        if (!m_bHonorShop)
        {
            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Destroy_Temp_Card();


            ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
            Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

            Game_Ui_Controller.instance.m_N_In_Main_Frame.SetActive(false);
            Game_Ui_Controller.instance.m_N_Out_Main_Frame.SetActive(false);
        }
    }
}
