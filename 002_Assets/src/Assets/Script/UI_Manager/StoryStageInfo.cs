/*
 * Opens the info panel for this stage on click, swaps the button's two info children and hides the
 * scenario back and event buttons and the game tip.
 */
using UnityEngine;

public class StoryStageInfo : MonoBehaviour
{
    private StoryMapManager.STORY_STAGE_TYPE m_StageType;
    private int m_StageNum;
    private StoryManager.StageEventDto m_StageEventDto;

	void OnClick()
    {
        // A stage number of 0 or less, the default, makes the click do nothing.
        if (m_StageNum > 0)
        {
        	Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.STAGEINFO);
            
            // Story stages are looked up by number, event stages use the stored event DTO; other
            // types open no panel but still do the steps below.
            if (m_StageType == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
            {
                StoryMapManager.instance.Create_Stage_Info(m_StageNum);
            }
            else if (m_StageType == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
            {
                StoryMapManager.instance.Create_Event_Stage_Info(m_StageEventDto);
            }

            // Passing true includes inactive children, so bt_info0 is found and shown even while
            // hidden; the search also covers this object itself.
            Transform[] StageSender = this.gameObject.GetComponentsInChildren<Transform>(true);

            foreach (Transform tf in StageSender)
            {
                if (tf.name == "bt_info0")
                {
                    tf.gameObject.SetActive(true);
                }
                if (tf.name == "bt_info1")
                {
                    tf.gameObject.SetActive(false);
                }
            }

			Ui_Link.instance.m_Scenario_Back_Button.SetActive (false);
			Ui_Link.instance.m_Scenario_Event_Button.SetActive (false);

				StoryMapManager.instance.SetGameTip(false);
		}
	}

    public void SetStageNum( int StageNum )
    {
        m_StageNum = StageNum;
    }

    public void SetStageType( StoryMapManager.STORY_STAGE_TYPE type )
    {
        m_StageType = type;
    }

    public void SetEventDto(StoryManager.StageEventDto EventDto)
    {
        m_StageEventDto = EventDto;
    }
}
