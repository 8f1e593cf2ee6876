/*
 * Click handler for a story stage card, active only in the VIEW_STORY_STAGE state. It enters
 * PUSH_MODE, then opens a STORY_INIT popup for the stage and challenge type, rejects the click for
 * lack of energy, or plays a warning when battle start is not allowed. Stage number, battle flag
 * and challenge type come from the setters.
 */
using UnityEngine;

public class Story_Soldier_Setting_Controller : MonoBehaviour 
{
	private int m_iStageNumber = 0;
	private bool m_bBattleStart = false;
	private int m_iChallengeType = 0;
	
	
	private void OnClick()
	{
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORY_STAGE)
        {
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

            if (m_bBattleStart == true)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                        Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                // Current node index from UserManager, compared with the stage number to decide
                // whether the stage is reached.
                int userstate = UserManager.instance.GetNowNodeIdx();
				int energy = UserManager.instance.UserInfoValue.iUserEnergy;

                int StoryManacost = TableManager.instance.GetStoryStageTableOnStaticId(m_iStageNumber).iManaCost;
				// Energy is checked against the stage's mana cost first; e.g. energy 4 against
				// cost 5 restores VIEW_STORY_STAGE and shows ENERGY_SHORTAGE.
				if (energy < StoryManacost)
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
					return;
				}

				// When the stage number exceeds the node index nothing opens and the state stays
				// PUSH_MODE.
				if (userstate >= m_iStageNumber)
                {
                    Popup_UI_Controller.instance.Set_New_Popup(this.gameObject,
                            Popup_UI_Controller.Popup_Mode_Style.STORY_INIT,m_iChallengeType, 0, m_iStageNumber);

					transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
                    if (Tutorial.instance.Tutorial_Mode_Flag())
                    {
                        Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.STORY_CARD);
                    }
                }
            }
            else
            {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, 
						Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            }
        }
	}
	
	public void SetStageNumber(int StageNumber)
	{
		m_iStageNumber = StageNumber;
	}
	
	public int GetStageNumber()
	{
		return m_iStageNumber;
	}
	
	public void SetBattleStartFlag(bool flag)
	{
		m_bBattleStart = flag;
	}
	
	public void SetChallengeType(int Type)
	{
		m_iChallengeType = Type;
	}
}
