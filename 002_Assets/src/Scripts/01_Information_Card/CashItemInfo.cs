/*
 * Fills a cash shop card: name and summary, a price with one currency icon, a product image and an
 * optional bonus badge. Each setter works on its own, and each one reapplies the localized font
 * after changing its label.
 */
using UnityEngine;

public class CashItemInfo : MonoBehaviour
{
	public enum CASHICONINDEX
	{
		WON = 0,
		YEN = 1,
		DOLLAR = 2,
		LEBI = 3,
		TAPJOY = 4,
		GEM = 5,
	}

	public GameObject m_LabelName;
	public GameObject m_LabelSummary;
	public GameObject m_LabelPrice;
	public GameObject m_ItemImage;

	public GameObject m_Bonus;
	public GameObject m_LabelBonus;

	public GameObject m_PriceWon;
	public GameObject m_PriceYen;
	public GameObject m_PriceDollar;
	public GameObject m_PriceLebi;
	public GameObject m_PriceTapjoy;
	public GameObject m_PriceGem;

	// 상품 이름과 설명
	public void SetCashItemInfo(string szName, string szSummary)
	{
		m_LabelName.GetComponent<UILabel>().text = szName;
		LocalizeManager.instance.SetLaocalizeFont(m_LabelName.gameObject);

		m_LabelSummary.GetComponent<UILabel>().text = szSummary;
		LocalizeManager.instance.SetLaocalizeFont(m_LabelSummary.gameObject);
	}

	// 가격과 통화 아이콘
	public void SetCashItemPrice(CASHICONINDEX IconIndex, string szPrice, string szPid)
	{
		// Each call turns on the one icon matching IconIndex and turns the other five off.
		m_PriceWon.SetActive(IconIndex == CASHICONINDEX.WON);
		m_PriceYen.SetActive(IconIndex == CASHICONINDEX.YEN);
		m_PriceDollar.SetActive(IconIndex == CASHICONINDEX.DOLLAR);
		m_PriceLebi.SetActive(IconIndex == CASHICONINDEX.LEBI);
		m_PriceTapjoy.SetActive(IconIndex == CASHICONINDEX.TAPJOY);
		m_PriceGem.SetActive(IconIndex == CASHICONINDEX.GEM);

		// Gem and Tapjoy prices show szPrice as given. Real-money prices prefer ModuleManager's
		// store price string for szPid and fall back to szPrice when that returns null.
		if(IconIndex == CASHICONINDEX.GEM || IconIndex == CASHICONINDEX.TAPJOY)
		{
			m_LabelPrice.GetComponent<UILabel>().text = szPrice;
		}
		else
		{
			// 마켓에서 받은 현지화 가격이 있으면 그것을 표시
			if (ModuleManager.instance.GetPriceInfo(szPid) != null)
			{
				m_LabelPrice.GetComponent<UILabel>().text = ModuleManager.instance.GetPriceInfo(szPid);
			}
			else
			{
				m_LabelPrice.GetComponent<UILabel>().text = szPrice;
			}
		}
		LocalizeManager.instance.SetLaocalizeFont(m_LabelPrice.gameObject);
	}

	// 상품 이미지 (Card_Goods 프리팹)
	public void SetCashItemImage(string szItemIcon)
	{
		// Loads the prefab named szItemIcon from the Card_Goods resources folder and parents a
		// clone under m_ItemImage.
		GameObject objectUseItem = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/" + szItemIcon) as GameObject;
		GameObject _CloneObject = Instantiate(objectUseItem, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		_CloneObject.transform.parent = m_ItemImage.transform;
		// Reparenting keeps world placement, so the prefab's local position and scale are copied
		// back onto the clone.
		_CloneObject.transform.localPosition = objectUseItem.gameObject.transform.localPosition;
		_CloneObject.transform.localScale = objectUseItem.gameObject.transform.localScale;
	}

	// 보너스 표시 (없으면 끈다)
	public void SetBonusInfo(string szBonus)
	{
		// Null or empty bonus text hides the whole bonus badge.
		if(szBonus == null || szBonus == string.Empty)
		{
			m_Bonus.SetActive(false);
		}
		else
		{
			m_Bonus.SetActive(true);
			m_LabelBonus.GetComponent<UILabel>().text = szBonus;
			LocalizeManager.instance.SetLaocalizeFont(m_LabelBonus.gameObject);
		}
	}
}
