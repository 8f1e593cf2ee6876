/*
 * Arena entry button: a click acts only while the game state is VIEW_BATTLE_ARENA, and it moves
 * the state to PUSH_MODE, so clicks after the first are ignored.
 */
using UnityEngine;

public class Battle_Arena_Controller : MonoBehaviour {
	private int Arena_ID;	
		
	void OnClick () {
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA){
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
			
			int Level = Game_Ui_Controller.instance.GetLevel();
			int Mana = Game_Ui_Controller.instance.GetMana(); 
			ArenaTable m_StageData =  TableManager.instance.GetArenaTableOnStaticID(Arena_ID);
		}
	}
	
	public void Set_Arena_ID(int ID){
		Arena_ID = ID;	
	}

	
}
