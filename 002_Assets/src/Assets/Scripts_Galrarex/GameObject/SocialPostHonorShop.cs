/*
 * On click, if SocialPostManager holds a selected post table, formats its description with the hub
 * user ID and the stored honor item name, then shares it through C2SHub2Manager.
 */
using UnityEngine;

public class SocialPostHonorShop : MonoBehaviour {
	void OnClick()
	{
		if(SocialPostManager.instance.GetNowSocialPostTable() != null)
		{
			SocialPostTable socialpostTable = SocialPostManager.instance.GetNowSocialPostTable();
			BattleManager.StageStoryInfo storyStageInfo = BattleManager.instance.GetStageStoryInfo();
			string strMessage = C2SHub2Manager.instance.SocialPostMessage(socialpostTable.szDescription, new object[] {
				C2SHub2Manager.instance.GetHubUserID(),
				SocialPostManager.instance.GetHonorItemName()});
				
			C2SHub2Manager.instance.SocialShareMessage(socialpostTable, strMessage);
		}
	}
}
