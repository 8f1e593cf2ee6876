/*
 * On click, switches the rank type to RANKING, hides the reward list and reopens the ranking
 * popup.
 */
using UnityEngine;

public class RankingRewardGoRank_Click : MonoBehaviour {

	void OnClick()
	{
		RankingManager.instance.SetRankType(RankingManager.RANKTYPE.RANKING);
		
		RankingManager.instance.HideRankRewardList();
		
		Total_Scroll_Manager.instance.RankingPopup();
		
	}
}
