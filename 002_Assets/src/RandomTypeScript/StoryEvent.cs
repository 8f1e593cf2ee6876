/*
 * Opens the stage list for this button's story type on click. Story, event and hero types each
 * reset the story scroll, switch to the story map scroll state, set the story button and stage
 * type, rebuild the cards and set the battle type; hero mode first requires the player's level to
 * reach the gate-open setting.
 */
using UnityEngine;

public class StoryEvent : MonoBehaviour {

    /// <summary>
    /// Types other than story, event and hero give only the click sound.
    /// </summary>
    public StoryMapManager.STORY_STAGE_TYPE m_Type;

    void OnClick()
    {
       

        // Read before the sound plays, but only the hero branch uses it.
        int Level = Game_Ui_Controller.instance.GetLevel();  

        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_NODECLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        if (m_Type == StoryMapManager.STORY_STAGE_TYPE.STORY_MODE)
        {
            //UI초기화 시작 

            Game_Ui_Controller.instance.Reset_Story_Scroll();
            //스토리맵 스크롤뷰 스테이지 셋팅
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
            //말풍선 이벤트 스토리
            StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
            //이벤트 스테이지 상태를 설정합니다
            StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);

            ////스토리 설정
            Total_Scroll_Manager.instance.Destroy_Card();
            // The last argument is true here, while StoryInfoBack passes false when rebuilding the
            // same list.
            Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), false, true);
			
            // Each branch sets the battle type last, after the cards are rebuilt.
            BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
        }
        else if (m_Type == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE)
        {
            Game_Ui_Controller.instance.Reset_Story_Scroll();

            //스토리맵 스크롤뷰 스테이지 셋팅
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
            //말풍선 이벤트 스토리
            StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);
 
            //이벤트 스테이지 상태를 설정합니다
            StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);

            ////이벤트 스테이지 설정
            Total_Scroll_Manager.instance.Destroy_Card();
            // Also true here, against false in StoryInfoBack's rebuild.
            Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
            BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT;
        }
        else if (m_Type == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE)
        {
            // Level equal to the gate value is enough: with a gate of 10, level 10 opens and level
            // 9 gets the low-level notice.
            if (Level >= SettingManager.instance.m_iGateOpen)
            {
               Game_Ui_Controller.instance.Reset_Story_Scroll();

                //스토리맵 스크롤뷰 스테이지 셋팅
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
                //말풍선 이벤트 스토리
                StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);

                //이벤트 스테이지 상태를 설정합니다
                StoryMapManager.instance.SetStoryStageType(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);


                //영웅도전 스테이지 설정
                Total_Scroll_Manager.instance.Destroy_Card();
                Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
                BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE;

            }
            else
            {
                // The state and scroll are left unchanged here.
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.STORY_HERO_BATTLE_LOW_LEVEL);
            }
        }
    }
}
