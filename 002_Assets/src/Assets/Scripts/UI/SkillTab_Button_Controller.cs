/*
 * Opens a skill tab only while the game is in the skill select view, gating some tabs by user
 * level. The level thresholds come from a semicolon-separated setting string. The state is
 * switched to PUSH_MODE while the tab is handled and set back to VIEW_SKILL_PRODUCE_SELECT
 * afterwards, whether the tab opened or a notice was shown.
 */
using UnityEngine;

public class SkillTab_Button_Controller : MonoBehaviour
{ 
	/// <summary>
	/// Tab to open. Only SKILL_TAB_UNIT_TEAM and SKILL_TAB_HERO have a level requirement; any other
	/// tab opens directly.
	/// </summary>
	public Game_Ui_Controller.SKILL_TAB TabNumber;
	
	void OnClick()	
	{		
		int UserLevel = Game_Ui_Controller.instance.GetLevel(); 
			
		// Clicks in any other state are ignored entirely, with no sound and no state change.
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT )
		{		
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK , 
				                        			 			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );	
			
			string Value = SettingManager.instance.m_iMasteryPossibleLv;
			// Field 1 holds the hero tab level and field 2 the unit team level. For example,
			// "0;10;20" with user level 15 opens the hero tab but shows a notice naming level 20
			// for the unit team tab. The string needs at least three fields, and the used ones
			// must parse as integers, or indexing or Convert.ToInt32 throws.
			string[] SplitArray = Value.Split(';');
			
			if( TabNumber == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_UNIT_TEAM )
			{				
				if( UserLevel >= System.Convert.ToInt32(SplitArray[2].ToString()) )
				{
					// Button state is set before the skill tree is created for the same tab.
					Game_Ui_Controller.instance.Set_Skill_Button_Setting( TabNumber );
					SkillTreeManager.instance.Create_Skill_System( TabNumber );
				}
				else
				{
					 Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL, 
					                                              System.Convert.ToInt32(SplitArray[2].ToString()) );
				}
			}
			else if( TabNumber == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_HERO )
			{
				if( UserLevel >= System.Convert.ToInt32(SplitArray[1].ToString()) )
				{
					Game_Ui_Controller.instance.Set_Skill_Button_Setting( TabNumber );
					SkillTreeManager.instance.Create_Skill_System( TabNumber );
				}
				else
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL, 
					                                             System.Convert.ToInt32(SplitArray[1].ToString()) );
				}
			}
			else
			{
				Game_Ui_Controller.instance.Set_Skill_Button_Setting( TabNumber );
				SkillTreeManager.instance.Create_Skill_System( TabNumber );				
			}	
						
			// Restores the select state so the next tab click passes the gate above.
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT);
		}	
	}
}
