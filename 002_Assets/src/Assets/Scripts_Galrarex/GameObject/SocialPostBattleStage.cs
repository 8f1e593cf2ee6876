/*
 * On click, if SocialPostManager holds a selected post table, formats its description with the hub
 * user ID, the current story stage title and the stage info's szVSname, then shares it through
 * C2SHub2Manager.
 */
using UnityEngine;

public class SocialPostBattleStage : MonoBehaviour {
	void OnClick()
	{
		if(SocialPostManager.instance.GetNowSocialPostTable() != null)
		{
			SocialPostTable socialpostTable = SocialPostManager.instance.GetNowSocialPostTable();
			BattleManager.StageStoryInfo storyStageInfo = BattleManager.instance.GetStageStoryInfo();
			string strMessage = C2SHub2Manager.instance.SocialPostMessage(socialpostTable.szDescription, new object[] {
				C2SHub2Manager.instance.GetHubUserID(),
				TableManager.instance.GetStoryStageTableOnStaticId(storyStageInfo.iStageIndex).szTitle,
				storyStageInfo.szVSname });
			
			C2SHub2Manager.instance.SocialShareMessage(socialpostTable, strMessage);
		}
	}
}
