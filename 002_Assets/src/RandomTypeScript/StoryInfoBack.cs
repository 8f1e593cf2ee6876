/*
 * Closes the stage info panel on click, restores the scenario back button and game tip, and
 * rebuilds the story or event stage list for the current stage type.
 */
using UnityEngine;

public class StoryInfoBack : MonoBehaviour
{
	public void OnClick()
    {
		AndroidBackBtnManager.instance.SetBtnIdxInit();

            Ui_Link.instance.m_Scenario_Back_Button.gameObject.SetActive(true);
            Ui_Link.instance.m_Scenario_Event_Button.gameObject.SetActive(false);
            StoryMapManager.instance.SetGameTip(true);

		// Hero mode and other types rebuild no list.
		if( StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE )
        {
            //스토리 설정
            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), false, false);
        }
		else if( StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE )
        {
            ////이벤트 스테이지 설정
            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(false);
        }

		// A registered parent object is destroyed in place of this button's object.
		if (AndroidBackBtnManager.instance.GetParentObj () != null) 
		{
			Destroy (AndroidBackBtnManager.instance.GetParentObj ());
		} 
		else 
		{
			Destroy (this.gameObject);
		}
	}
}
