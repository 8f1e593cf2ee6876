/*
 * Handles the cancel button of the shared alert popup. It plays a click sound and, only for
 * two-button alerts, runs cleanup for the error type stored on SysComManager. It then hides the
 * frame and resets SysComManager's popup state.
 */
using UnityEngine;

public class Popup_AlertCancel : MonoBehaviour 
{

	public GameObject m_AlertFrame; 

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// With no frame assigned the click sound still plays, but SysComManager's popup state is
		// left as it was.
		if(!m_AlertFrame)
		{
			return;
		}

		if(SysComManager.instance.m_PopupType == SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON)
		{
			switch(SysComManager.instance.m_ErrorType)
			{
			case SysComManager.ALERTERROR_TYPE.INAPPERROR:
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				break;
			case SysComManager.ALERTERROR_TYPE.REVIEWTYPE:
				ModuleManager.instance.CallC2SRevieRepeatCheck(1);
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				break;
			case SysComManager.ALERTERROR_TYPE.GAMEEXIT:
				// On the game-exit alert, cancelling from the login-select screen goes back to
				// login select instead of resetting the back-button index.
				if(AndroidBackBtnManager.instance.GetAndroidBackState() == AndroidBackBtnManager.ANDROIDBACKINDEX.LOGINSELECT)
				{
					MainTitle_Controller.instance.LoginSelect();
				}
				else
				{
					AndroidBackBtnManager.instance.SetBtnIdxInit();
				}
				AndroidBackBtnManager.instance.SetTitleExit(false);
				MainTitle_Controller.instance.DestoryGameExitPopup();
				break;
			case SysComManager.ALERTERROR_TYPE.RANKSHOP:
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);
				break;
			}
		}

		m_AlertFrame.SetActive(false);

		// The popup type and error type are cleared only after the switch has read them, so the
		// next alert starts from the defaults.
		SysComManager.instance.m_PopupType = SysComManager.ALERTPOPUP_TYPE.ALERTPOPUPINIT; 
		SysComManager.instance.m_ErrorType = SysComManager.ALERTERROR_TYPE.DEFAULT; 
		SysComManager.instance.SetPopupBackStyle(SysComManager.POPUPBACKSTYLE.NONE);

	}	
}
