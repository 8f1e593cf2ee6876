/*
 * Holds the item ID, honor product ID and trophy price that Honor_Card sets. On click it plays the
 * menu sound, switches to push mode, opens the honor shop popup with the item and product IDs, and
 * shrinks the card.
 */
using UnityEngine;

public class Honor_Controller : MonoBehaviour {

	int		m_iHonor_Item_Static_ID;	// 아이템 아이디
	int		m_iHonor_ID;				// 명예의 상점 상품 아이디
	int		m_iHonor_Buy_Point;			// 트로피 가격

	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// 구매는 팝업의 확인 버튼(PopupOK_Move)에서 트로피 확인 후 BuyTrophyPodPacket 으로 보낸다.
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);
		Popup_UI_Controller.instance.Set_New_Popup(this.gameObject, Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP, m_iHonor_Item_Static_ID, m_iHonor_ID);

		// Shrinking to near zero hides the card without deactivating its object while the popup is
		// open.
		this.transform.localScale = new Vector3(0.0001f,0.0001f,1f);
	}

	public	void	Set_Honor_Item_Static_ID(int iStaticItemId)
	{
		m_iHonor_Item_Static_ID = iStaticItemId;
	}

	public	void	Set_Honor_ID(int iStaticTrophyProductId)
	{
		m_iHonor_ID = iStaticTrophyProductId;
	}

	public	void	Set_Honor_Buy_Point(int iTrophyPrice)
	{
		m_iHonor_Buy_Point = iTrophyPrice;
	}
}
