/*
 * On click, sends a reward-claim request built from last week's ranking timer, arena id and class,
 * as read from RankingManager.
 */
using UnityEngine;

public class RankingReward_Click : MonoBehaviour {

	void OnClick()
	{
		Take_Rank_Reward_Packet.instance.TakeRankRwardSendMessage( RankingManager.instance.GetLastWeekRankingTimer(),
		                                                          RankingManager.instance.GetLastWeekArenaId(),
		                                                          RankingManager.instance.GetLastWeekClass());
	}
}
