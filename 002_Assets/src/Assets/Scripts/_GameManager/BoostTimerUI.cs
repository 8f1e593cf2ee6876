/*
 * Hands the boost timer, animation and text objects to the boost item manager on wake, then hides
 * the timer object.
 */
using UnityEngine;

public class BoostTimerUI : MonoBehaviour {
    public GameObject ObjBoostTimer;
    public GameObject ObjBoostAni;
    public GameObject ObjBoostTimerText;

	void Awake () {
        Boost_Item_Manager.instance.SetBoostTimerObj(this.ObjBoostTimer, 
            ObjBoostAni,
            ObjBoostTimerText);
        this.ObjBoostTimer.SetActive(false);
	}    
}
