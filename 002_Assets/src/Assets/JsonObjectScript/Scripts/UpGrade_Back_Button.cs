/*
 * Back button for the upgrade screen: unless the upgrade effect is running, it clears the cards,
 * panel and upgrade data, restores the main and top bars, returns to NORMAL state, and reapplies
 * saved quests.
 */
using UnityEngine;

public class UpGrade_Back_Button : MonoBehaviour 
{
	public void OnClick()
	{
         Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
                 Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // The button index reset runs even when the running effect blocks the rest.
        AndroidBackBtnManager.instance.SetBtnIdxInit();
        
       if(!UnitUpgradeManager.instance.Get_Effect_Start_Flag())
       {
           Ui_Link.instance.Destroy_Card();
           Total_Scroll_Manager.instance.Destroy_Card();
           Total_Scroll_Manager.instance.Hide_Panel();
           UnitUpgradeManager.instance.UpGrade_Data_Clear();
           Game_Ui_Controller.instance.MainBar_Up_Button();
           Game_Ui_Controller.instance.TopBar_Down_Button();
           Game_Ui_Controller.instance.LMainBar_View();
           GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);


           if (NetProcManager.instance.QuestRunStateValue)
           {
               // Saved quests are applied and then cleared only when some exist; the quest display
               // refreshes either way while quests run.
               if(QuestManager.instance.GetSaveQuest().Count > 0)
               {
                   QuestManager.instance.Setting_AllQuest(QuestManager.instance.GetSaveQuest());
                   QuestManager.instance.SetSaveQuestClear();
               }
               Game_Ui_Controller.instance.RefreshQuest();
               
           }
       }
	}
}
