/*
 * Handles a click that flips FriendManager's friend-sorting flag, shows or hides every child named
 * "color" to match, saves a value under ADVEN_SORT and rebuilds the friend card scroll.
 */
using UnityEngine;

public class AdvenSorting : MonoBehaviour {

	void OnClick ()
	{
		Transform[] all = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in all)
		{
			if(child.name == "color")
			{
				if(FriendManager.instance.GetFriendSorting() == true)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
		}

		// ADVEN_SORT gets the value the flag had before the toggle below, so this step must run
		// before SetFriendSorting. Cards are rebuilt only in the two friend unit setting states;
		// in any other state they are destroyed and not recreated.
		if(FriendManager.instance.GetFriendSorting() == true)
		{
			PlayerPrefs.SetInt("ADVEN_SORT", 1);
		}
		else
		{
			PlayerPrefs.SetInt("ADVEN_SORT", 0);
		}

		FriendManager.instance.SetFriendSorting(!FriendManager.instance.GetFriendSorting());

		Total_Scroll_Manager.instance.Destroy_Card();
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING)
		{
			Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
		}
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING)
		{
			Total_Scroll_Manager.instance.Create_Setting_Arena_Friend_Scroll_Frame();
		}
	}
}
