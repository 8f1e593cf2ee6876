using UnityEngine;

public class SocialPostHonorShop : MonoBehaviour {
	void OnClick()
	{
		if(SocialPostManager.instance.GetNowSocialPostTable() != null)
		{
			SocialPostTable socialpostTable = SocialPostManager.instance.GetNowSocialPostTable();
			BattleManager.StageStoryInfo storyStageInfo = BattleManager.instance.GetStageStoryInfo();
			string strMessage = DRATADEXHub2Manager.instance.SocialPostMessage(socialpostTable.szDescription, new object[] {
				DRATADEXHub2Manager.instance.GetHubUserID(),
				SocialPostManager.instance.GetHonorItemName()});
				
			DRATADEXHub2Manager.instance.SocialShareMessage(socialpostTable, strMessage);
		}
	}
}
