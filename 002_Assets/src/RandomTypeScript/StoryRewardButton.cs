/*
 * Opens the reward popup for the stored story index and mission strings on click, after clearing
 * the cards and setting the story reward back state.
 */
using UnityEngine;

public class StoryRewardButton : MonoBehaviour
{
    private int StoryIdx = 0;
    /// <summary>
    /// Null until SetStoryMissionInfo is called; passed on as is.
    /// </summary>
    private string[] StoryMission = null;

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Total_Scroll_Manager.instance.Destroy_Card();
        AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.STRORYREWARD);
        StoryMapManager.instance.RewardPopup(StoryIdx, StoryMission);
    }

    public void SetStoryMissionInfo(string[] Mission)
    {
        StoryMission = Mission;
    }

    public void SetStoryIdx(int Index)
    {
        StoryIdx = Index;
    }

}
