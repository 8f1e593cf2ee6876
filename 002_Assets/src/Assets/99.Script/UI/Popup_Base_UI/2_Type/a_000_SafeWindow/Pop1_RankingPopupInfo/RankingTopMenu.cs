/*
 * Handles a click on a top tab: it plays a sound, then sets RankingIdx or RewardIdx as the current
 * top index, depending on the rank type. If NowChoiceReleaseCheck rejects the choice, the previous
 * index is restored and a coming-soon notice appears.
 */
using UnityEngine;

public class RankingTopMenu : MonoBehaviour {

	public RankingManager.RANKINGTOPIDX RankingIdx;
	public RankingManager.RANKINGTOPIDX RewardIdx;
	
	void OnClick()
	{
		// Captured before any change so a rejected choice can be undone.
		RankingManager.RANKINGTOPIDX nowrank = RankingManager.instance.GetNowRankTopIdx();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		if(RankingManager.instance.GetRankType() == (int)RankingManager.RANKTYPE.RANKING ) // 랭킹
		{
			RankingManager.instance.SetNowRankMenuIdx( RankingIdx , RankingManager.instance.GetNowModeIdx() , RankingManager.instance.GetNowBottomIdx() );
			
			// In ranking mode an accepted choice refreshes the menu, list, ranking and bottom
			// menu; MYRANKING also shows the top mode.
			if(RankingManager.instance.NowChoiceReleaseCheck())
			{
				RankingManager.instance.SetMenuChoice( RankingIdx );
				
				if(RankingIdx == RankingManager.RANKINGTOPIDX.MYRANKING)
				{
					RankingManager.instance.ShowRankingTopMode();
				}
				RankingManager.instance.ShowRankingListScroll();
				RankingManager.instance.ShowRanking();
				RankingManager.instance.ShowBottomMenu();
			}
			else
			{
				RankingManager.instance.SetNowRankMenuIdx( nowrank , RankingManager.instance.GetNowModeIdx() , RankingManager.instance.GetNowBottomIdx() );
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON,0);
			}
		}
		else // 보상들어왔을때
		{
			// In reward mode the choice is only validated; nothing else is refreshed.
			RankingManager.instance.SetNowRankMenuIdx(RewardIdx , RankingManager.instance.GetNowModeIdx() , RankingManager.instance.GetNowBottomIdx() );
			if(!RankingManager.instance.NowChoiceReleaseCheck())
			{
				RankingManager.instance.SetNowRankMenuIdx( nowrank , RankingManager.instance.GetNowModeIdx() , RankingManager.instance.GetNowBottomIdx() );
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON,0);
				return;
			}
		}
	} // OnClick
} // RankingTopMenu class
