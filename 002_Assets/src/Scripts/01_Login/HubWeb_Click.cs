/*
 * When the hub switch is on, guests get a login popup and other users get the hub web view. When
 * it is off, the click enters the hero collection scene.
 */
using UnityEngine;



public class HubWeb_Click : MonoBehaviour {

	void OnClick()
	{
		if ( SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON )
		{
			if(C2SHub2Manager.instance.IsGuest())
			{
				// While this flag is set, guest clicks return early; the code below sets it before
				// opening the popup.
				if(Popup_UI_Controller.instance.GetHubWebClickFlag()) 
					return;
				
				Game_Ui_Controller.instance.TopBar_Up_Button(); 
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.SetPostBarView(false);
				Game_Ui_Controller.instance.SetBarView(false);
				Game_Ui_Controller.instance.MainBar_Down_Button(); 
				Game_Ui_Controller.instance.SetPushMenuBar(false);
				Popup_UI_Controller.instance.SetHubWebClickFlag(true);
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP, 0); 
			}
			else
			{
				C2SHub2Manager.instance.ShowCafeHubWeb();		
			}
		}
		else
		{
			EnterHeroCollection();
		}
	}
	
	void EnterHeroCollection()
	{
		// The game loop state is set before the scene at build index 8 is loaded.
		SysComManager.instance.ViewDelayFrame( "EnterHeroCollection()");
		GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.HERO_COLLECTION);
		Application.LoadLevel(8);		
	}
}
