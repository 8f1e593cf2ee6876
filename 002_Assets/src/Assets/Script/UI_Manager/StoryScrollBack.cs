/*
 * Returns from the story map's stage scroll to the map view when pressed down, clearing the cards
 * and resetting colliders; in any other state a press does nothing.
 */
using UnityEngine;

public class StoryScrollBack : MonoBehaviour
{
	void OnPress(bool isPessed)
    {
		if (isPessed == true)
		{
			if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE)
			{
				Total_Scroll_Manager.instance.Destroy_Card();
				StoryMapManager.instance.Setting_Collider_ViewSetting();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
			}
		}
	}
}
