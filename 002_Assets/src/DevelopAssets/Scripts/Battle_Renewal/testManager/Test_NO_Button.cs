/*
 * On click, forwards to the battle player manager's end-of-battle "no" handler.
 */
using UnityEngine;

public class Test_NO_Button : MonoBehaviour {

	void OnClick(){

		BattlePlayerManager.instance.BattleEndNOBtnProcess();

	}
}
