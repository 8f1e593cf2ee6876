/*
 * On click, forwards to the battle player manager's end-of-battle "OK" handler.
 */
using UnityEngine;

public class Test_OK_Button : MonoBehaviour {

	void OnClick(){

		BattlePlayerManager.instance.BattleEndOKBtnProcess();

	}
}
