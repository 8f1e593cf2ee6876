/*
 * Rebuilds the build menu's card list for this tab when clicked, but only while the build/produce
 * selection view is active.
 */
using UnityEngine;

public class Build_TabBar_Controller : MonoBehaviour
{
    public Game_Ui_Controller.BUILD_TAB TabNumber;

	void OnClick()
    {
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)
        {
            // Holding push mode during the rebuild and restoring the selection view at the end
            // keeps the guard above passing for the next click.
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            
			Total_Scroll_Manager.instance.Destroy_Card();

            // Map expansion has its own builder; other tabs pass their enum value as an int.
            if (TabNumber == Game_Ui_Controller.BUILD_TAB.MAP_EXPANSION_BUILDING)
            {
				Total_Scroll_Manager.instance.Create_Map_Extend_Scroll_Frame();
            }
            else
            {
                Total_Scroll_Manager.instance.Create_Building_Scroll_Frame((int)TabNumber);
            }

            Game_Ui_Controller.instance.Set_Build_Button_Setting(TabNumber);
            Game_Ui_Controller.instance.In_ScrollReset();

            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT);     
		}
	}
}
