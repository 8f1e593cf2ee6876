/*
 * Shows the single decoration that matches a SHOPTOP value on a shop card, plus an optional text
 * label.
 */
using UnityEngine;

public class ShoppingHotInfo : MonoBehaviour
{
	// 상품 / 건물의 이벤트 표시 (CashProductDto.iEventType, BuildTable.iEvent 값과 같다)
	public enum SHOPTOP
	{
		NONE = 0,
		SALE = 1,
		BONUS = 2,
		LIMITIED = 3,
		FREE = 4,
		EVENT = 5,
	}

	public GameObject m_Deco_Sale;
	public GameObject m_Deco_Bonus;
	public GameObject m_Deco_Limited;
	public GameObject m_Deco_Free;
	public GameObject m_Deco_Event;
	public GameObject m_LabelDeco;

	public void SetCashDeco(SHOPTOP ShopTop, string szText)
	{
		m_Deco_Sale.SetActive(ShopTop == SHOPTOP.SALE);
		m_Deco_Bonus.SetActive(ShopTop == SHOPTOP.BONUS);
		m_Deco_Limited.SetActive(ShopTop == SHOPTOP.LIMITIED);
		m_Deco_Free.SetActive(ShopTop == SHOPTOP.FREE);
		m_Deco_Event.SetActive(ShopTop == SHOPTOP.EVENT);

		// 할인 가격, 보너스 % 등 (없으면 끈다)
		if(ShopTop == SHOPTOP.NONE || szText == null || szText == string.Empty)
		{
			m_LabelDeco.SetActive(false);
		}
		else
		{
			m_LabelDeco.SetActive(true);
			m_LabelDeco.GetComponent<UILabel>().text = szText;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelDeco.gameObject);
		}
	}
}
