/*
 * Closes the gacha popup: it resets the back-button index, plays the cancel sound, destroys the
 * frame held by GaChaManager, and shows the gacha frame that GaCha_TapBar_Controller hid.
 */
using UnityEngine;

public class GaCha_Popup_Back_Button : MonoBehaviour {

	/* OnClick
	 * 팝업 닫는 버튼 누르면 팝업을 닫는다.
	 * [Parameters]
	 * 
	 */
	public void OnClick()
	{
		AndroidBackBtnManager.instance.SetBtnIdxInit();	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject Gacha_Popup_Frame = GaChaManager.instance.Get_Gacha_Popup_Frame();
		Destroy(Gacha_Popup_Frame.gameObject);
		Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(true);
	}

}
