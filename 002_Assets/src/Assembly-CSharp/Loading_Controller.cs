/*
 * Loads the game tables only when they are not yet marked complete, then starts the game loop.
 */
using UnityEngine;

public class Loading_Controller : MonoBehaviour {

	void Start () {
		SysComManager.instance.ViewDelayFrame("Loading_Controller.Start");
		if(!TableManager.instance.GetGameTableLoadComplete()) {
			TableManager.instance.LoadGameTable();
		}

		GameLoopManager.instance.StartGame();
	}
}
