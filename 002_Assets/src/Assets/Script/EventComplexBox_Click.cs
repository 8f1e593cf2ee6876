/*
 * Keeps the cash product passed to Set_EventComplexBox_Info. On click, it plays the OK sound and
 * opens the purchase confirmation popup for that product.
 */
using UnityEngine;

public class EventComplexBox_Click : MonoBehaviour {

	private CashManager.CashProductDto m_CashInfo;

	public void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );

		// 구매 확인 팝업 (확인은 PopupOK 의 EVENT_COMPLEXBOX_PURCHASE)
		Popup_UI_Controller.instance.Set_EventPopup_ComplexBox_Purchase(m_CashInfo);
	}

	public void Set_EventComplexBox_Info(CashManager.CashProductDto CashInfo)
	{
		m_CashInfo = CashInfo;
	}
}
