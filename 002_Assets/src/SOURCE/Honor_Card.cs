/*
 * Fills one honor shop card from a TrophyProductDto. It first gives the product's item ID, product
 * ID and trophy price to the Honor_Controller on the same object, so a reused card buys the right
 * product. Then it draws name, image, level, rank marker and price. Item IDs above
 * SettingManager's m_ItemCutNumber take level and image from the drop item cache, and the rest
 * from the use item table.
 */
using UnityEngine;

public class Honor_Card : MonoBehaviour
{
	public GameObject m_Item_Name;
	public GameObject m_Item_Img;
	public GameObject m_Item_Level;

	public GameObject m_Item_Rank1;
	public GameObject m_Item_Rank2;
	public GameObject m_Item_Rank3;
	public GameObject m_Item_Rank4;
	public GameObject m_Item_Rank5;
	public GameObject m_Item_Rank6;

	public GameObject m_Honor_Price;

	CashManager.TrophyProductDto m_TrophyInfo;

	// 명예의 상점 상품 정보를 직접 넘겨준다.
	public void SetItemInfo( CashManager.TrophyProductDto TrophyInfo )
	{
		m_TrophyInfo = TrophyInfo;

		int iStaticItemId = TrophyInfo.iStaticItemId;

		// 스크롤에서 카드를 다시 쓸때도 구매 버튼 정보가 같이 바뀌어야 한다.
		GetComponent<Honor_Controller>().Set_Honor_Item_Static_ID(iStaticItemId);
		GetComponent<Honor_Controller>().Set_Honor_ID(TrophyInfo.iStaticTrophyProductId);
		GetComponent<Honor_Controller>().Set_Honor_Buy_Point(TrophyInfo.iTrophyPrice);

		int ItemRank = RankingShopManager.instance.TrophyItemGrade(iStaticItemId);
		int ItemLevel;

		// Strictly greater, so an ID equal to the cut number takes the use item branch below.
		if(iStaticItemId > SettingManager.instance.m_ItemCutNumber)
		{
			ItemLevel = ItemManager.instance.FindDropItemCacheInfo(iStaticItemId).iLevel;
			ItemManager.instance.SetItemImage(m_Item_Img.transform, iStaticItemId, -10.0f);
		}
		else
		{
			ItemLevel = TableManager.instance.GetUseItemTableOnStaticId(iStaticItemId).iLevel;
			ItemManager.instance.SetUseItemImage(m_Item_Img.transform, iStaticItemId, -10.0f);
		}

		//아이템 이름.
		m_Item_Name.GetComponent<UILabel>().text = ItemManager.instance.ItemRankColor(ItemRank, false) + RankingShopManager.instance.TrophyItemName(iStaticItemId);
		LocalizeManager.instance.SetLaocalizeFont(m_Item_Name.gameObject);

		m_Item_Level.GetComponent<UILabel>().text = "@" + ItemLevel.ToString();

		//등급.
		m_Item_Rank1.gameObject.SetActive(ItemRank == 1);
		m_Item_Rank2.gameObject.SetActive(ItemRank == 2);
		m_Item_Rank3.gameObject.SetActive(ItemRank == 3);
		m_Item_Rank4.gameObject.SetActive(ItemRank == 4);
		m_Item_Rank5.gameObject.SetActive(ItemRank == 5);
		m_Item_Rank6.gameObject.SetActive(ItemRank == 6);

		//트로피 가격 (모자라면 빨간색)
		if(UserManager.instance.UserInfoValue.iTrophy >= TrophyInfo.iTrophyPrice)
		{
			m_Honor_Price.GetComponent<UILabel>().text = TrophyInfo.iTrophyPrice.ToString();
		}
		else
		{
			m_Honor_Price.GetComponent<UILabel>().text = "[FF0000]" + TrophyInfo.iTrophyPrice.ToString();
		}
	}
}
