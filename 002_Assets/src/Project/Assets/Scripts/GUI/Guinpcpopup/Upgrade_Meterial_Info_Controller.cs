/*
 * On click, plays the menu sound and opens the upgrade material info popup. The popup gets the ID
 * stored by SetMeterialID, which stays 0 if SetMeterialID was never called.
 */
using UnityEngine;

public class Upgrade_Meterial_Info_Controller : MonoBehaviour {

	private int m_iMeterialID;

	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );

		// 강화 재료 정보 팝업
		Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.UC_METERIAL_INFO, m_iMeterialID );
	}

	public void SetMeterialID( int MeterialID )
	{
		m_iMeterialID = MeterialID;
	}
}
