/*
 * Leaves the story map. It does nothing while a story is playing; otherwise it restores the town
 * bars, hides the scroll panel, exits story map mode, removes the balloon and sets NORMAL.
 */
using UnityEngine;

public class Story_Map_Back_Button : MonoBehaviour 
{
	public void OnClick()
	{
		if( StoryManager.instance.GetStoryPlay() ) return;
		
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );		

		Game_Ui_Controller.instance.SetPushMenuBar( false );
		Game_Ui_Controller.instance.MainBar_Up_Button();		
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		Total_Scroll_Manager.instance.Hide_Panel();
		
		StoryMapManager.instance.ExitStoryMapMode();
		StoryMapManager.instance.DestroyBalloon();
		StoryMapManager.instance.Setting_Collider_ViewSetting();
		GameLoopManager.instance.SetViewStoryWorld( false );
		// Resets the battle type to PVP, so the stage, stage-event and hero checks in
		// Menu_Bar_Back_Button stop matching after the story map is left.
		BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
		
	} // OnClick
} // Story_Map_Back_Button class
