using UnityEngine;

public class Cash_Controller : MonoBehaviour {

	int		m_iCash_Static_Product;		// 캐쉬 상품 아이디
	int		m_iGem;						// 젬 가격 (0 이면 현금 상품)

	void OnClick()
	{
		ModuleManager.instance.CallC2SMopubHiddenSize();

		if(m_iGem > 0)
		{
			// 젬 상품 - 젬이 모자라면 젬 부족 팝업.
			if(Game_Ui_Controller.instance.GetGem() < m_iGem)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE,0);
				return;
			}

			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			Popup_UI_Controller.instance.Set_New_Popup(this.gameObject, Popup_UI_Controller.Popup_Mode_Style.BUY_GEM, m_iCash_Static_Product);
		}
		else
		{
			// 현금 상품 - 구매는 팝업의 확인 버튼(PopupOK_Move)에서 ReadyCashPodPacket -> 마켓 결제로 진행된다.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			Popup_UI_Controller.instance.Set_New_Popup(this.gameObject, Popup_UI_Controller.Popup_Mode_Style.BUY_CASH, m_iCash_Static_Product);
		}

		// 팝업이 떠 있는 동안 상점 카드의 가격은 숨긴다. (PopupOK_Move 에서 다시 보여줌)
		Total_Scroll_Manager.instance.Hide_Cash_Scroll_Price();

		this.transform.localScale = new Vector3(0.0001f,0.0001f,1f);
	}

	public	void	Set_Cash_Static_Product(int iStaticCashProductId)
	{
		m_iCash_Static_Product = iStaticCashProductId;
	}

	public	void	Set_Gem(int iGem)
	{
		m_iGem = iGem;
	}
}
