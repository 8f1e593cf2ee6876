/*
 * Tab for the gacha type set in the inspector. GaChaManager.Set_GaCha_Button decides whether the
 * popup opens, and only when it returns true are the back state set to GACHAPOPUP and the gacha
 * frame hidden.
 */
using UnityEngine;

public class GaCha_TapBar_Controller : MonoBehaviour {
		
	public GaChaManager.GACHA_TYPE GaCha_Type;

	/* OnClick
	 * 탭바 누르면 가차팝업을 연다.
	 * [Parameters]
	 * 
	 */
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK,
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		bool bIsOk = GaChaManager.instance.Set_GaCha_Button(GaCha_Type);
		if(bIsOk == true)
		{
			AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.GACHAPOPUP);

			Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);
		}
	}
}
