/*
 * Opens the player's ranking reward view directly from cached data when RankingManager has it, and
 * otherwise requests the data from the server with the honor-shop flag set.
 */
using UnityEngine;
using RANKING = RankingManager;

public class RankingGoHonor_Click : MonoBehaviour {
    private void OnClick()
    {
        //리워드 정보가 있으면 바로 팝업 없으면 리워드 서버 통신후 팝업
        if (RANKING.instance.GetRankRewardInfoCheck() == true)
        {
            RANKING.instance.SetRankType(RANKING.RANKTYPE.RANKREWARD);
            RANKING.instance.SetNowRankMenuIdx( RANKING.RANKINGTOPIDX.MYREWARD ,RANKING.instance.GetNowModeIdx(), RANKING.RANKINGBOTTOMIDX.NONE);
            RANKING.instance.ShowRankReward();
            return;
        }
        else
        {
            Come_In_Rank_Reward_Packet.instance.ComeInRankRwardSendMessage(true);
        }
    }
}
