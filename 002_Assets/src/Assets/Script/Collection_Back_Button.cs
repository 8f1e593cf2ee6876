/*
 * Back button for the hero collection screen. Offline it moves the game loop to NEXTSCENE; online
 * it shows a delay frame, clears unit images and requests a full sync on returning to town.
 */
using UnityEngine;

public class Collection_Back_Button : MonoBehaviour
{
	public void OnClick()
	{
		if( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE )
		{
			GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.NEXTSCENE );
		}
		else
		{
			EnterTownProcess();
		}
	} // OnClick

	private void EnterTownProcess()
	{
		SysComManager.instance.ViewDelayFrame( "HeroCollectionManager.EnterTownProcess()" );
		ArmyManager.instance.ClearUnitImage();
		// 복귀합니다.
		GameLoopManager.instance.SetGameState( GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN );
	}
} // Collection_Back_Button class
