/*
 * Handles a tap on one entry of the quest list. It looks up the quest at QuestNumber in
 * QuestManager's list and opens the popup that matches its category (main, sub or event) and its
 * step (0, 1 or 2). A tap only acts when the game is in NORMAL or PUSH_MODE, and NORMAL is first
 * moved to PUSH_MODE. Once a popup opens, the state becomes QUEST_POPUP and the top and main bars
 * are moved out of the way.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_Select_Controller : MonoBehaviour
{
	/// <summary>
	/// Index into the list returned by GetQuestInfo; it is not bounds-checked here, so it must
	/// point at an existing entry.
	/// </summary>
	public int QuestNumber = 0;

	private void OnClick()
	{
		// Moving NORMAL to PUSH_MODE lets the check below pass; any other state, such as
		// QUEST_POPUP while a popup is already open, makes the tap do nothing.
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.PUSH_MODE)
		{
			List<QuestManager.QuestDto> Temp_Quest_Dto = QuestManager.instance.GetQuestInfo();
			
			if(Temp_Quest_Dto[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.MAIN_QUEST)
			{
				// A static ID of -1 marks an empty entry: no popup opens and the bars are left as
				// they are.
				if(Temp_Quest_Dto[QuestNumber].iStaticQuestId > -1)
				{
					// Step 0 of a main quest shows the story frame instead of a quest popup;
					// StoryTouch opens the QUEST_MAIN_START popup when that frame is tapped.
					if(Temp_Quest_Dto[QuestNumber].iQuestStep == 0)
					{
                        Popup_UI_Controller.instance.SetViewStoryFrame(Temp_Quest_Dto[QuestNumber].iStaticQuestId);
                        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 1)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_ING, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 2)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_FINISH, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					
					// These calls run for any valid main quest, even when the step is not 0, 1 or
					// 2. Only main quests also turn off the bar view and the post bar.
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();
					Game_Ui_Controller.instance.SetBarView(false);
					Game_Ui_Controller.instance.SetPostBarView(false);
				}
			}
			else if(Temp_Quest_Dto[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST)
			{
				if(Temp_Quest_Dto[QuestNumber].iStaticQuestId > -1)
				{
					if(Temp_Quest_Dto[QuestNumber].iQuestStep == 0)
					{		
						// Special sub-quests use the special popup, which also receives the reward
						// coin and reward item ID; for example, a special quest at step 1 opens
						// QUEST_SUB_ING with its rewards.
						if(Temp_Quest_Dto[QuestNumber].bSpecial)
						{							
							Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START, Temp_Quest_Dto[QuestNumber].iStaticQuestId, Temp_Quest_Dto[QuestNumber].iRewardCoin, Temp_Quest_Dto[QuestNumber].iRewardStaticItemId);
						}
						else
						{							
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						}
						
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}					
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 1)
					{
						if( Temp_Quest_Dto[QuestNumber].bSpecial)
						{
							Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING, Temp_Quest_Dto[QuestNumber].iStaticQuestId, Temp_Quest_Dto[QuestNumber].iRewardCoin, Temp_Quest_Dto[QuestNumber].iRewardStaticItemId);
						}
						else
						{
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_ING, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						}
						
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 2)
					{
						if( Temp_Quest_Dto[QuestNumber].bSpecial) 
						{
							Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH, Temp_Quest_Dto[QuestNumber].iStaticQuestId, Temp_Quest_Dto[QuestNumber].iRewardCoin, Temp_Quest_Dto[QuestNumber].iRewardStaticItemId);
						}
						else
						{
							Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_FINISH, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						}
						
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();
				}
			}
			else if(Temp_Quest_Dto[QuestNumber].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.EVENT_QUEST)
			{
				// Event quests map steps 0, 1 and 2 onto the QUEST_LEVEL start, in-progress and
				// finish styles, and they have no special variant.
				if(Temp_Quest_Dto[QuestNumber].iStaticQuestId > -1)
				{
					if(Temp_Quest_Dto[QuestNumber].iQuestStep == 0)
					{						
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}					
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 1)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_ING, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					else if(Temp_Quest_Dto[QuestNumber].iQuestStep == 2)
					{
						Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_FINISH, Temp_Quest_Dto[QuestNumber].iStaticQuestId);
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
					}
					
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					Game_Ui_Controller.instance.MainBar_Down_Button();
				}
			}
		}
	}

}
