/*
 * Closes the current popup card and opens a normal popup chosen by m_Type. NOW_PLAYING_DATA opens
 * the now-data selection and NOW_HUB_DATA opens the hub-data selection.
 */
using UnityEngine;

public class HUB_Guest_Login_Select_Controller : MonoBehaviour {

    public enum GUEST_LOGIN_CHANGE_TYPE { NOW_PLAYING_DATA, NOW_HUB_DATA }
	public GUEST_LOGIN_CHANGE_TYPE m_Type;
	
	void OnClick (){
		Ui_Link.instance.Destroy_Popup_Card();	
		
        if (m_Type == GUEST_LOGIN_CHANGE_TYPE.NOW_PLAYING_DATA)
        {
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA, 0);
        }
        else if(m_Type == GUEST_LOGIN_CHANGE_TYPE.NOW_HUB_DATA)
        {
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA, 0);
        }
	}
}
