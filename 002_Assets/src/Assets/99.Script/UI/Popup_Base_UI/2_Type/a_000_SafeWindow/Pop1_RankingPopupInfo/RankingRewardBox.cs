/*
 * Shows a single reward kind in a box: SetRewardBox activates the icon for the given type, hides
 * the other four icons and writes the amount, prefixed with a plus sign, into that icon's label.
 */
using UnityEngine;

public class RankingRewardBox : MonoBehaviour {

	public GameObject ObjBoxReward;
	
	public GameObject ObjCoupon;
	public GameObject ObjCouponText;
	
	public GameObject ObjFP;
	public GameObject ObjFPText;
	
	public GameObject ObjGem;
	public GameObject ObjGemText;
	
	public GameObject ObjCoin;
	public GameObject ObjCoinText;
	
	public GameObject ObjMana;
	public GameObject ObjManaText;
	
	public void SetRewardBox( RankingManager.RANKREWARDTYPE type , int RewardInfo)
	{
		// Example: GOLD with 500 shows only the coin icon, labelled "+500". A type not listed here
		// leaves every icon as it was.
		switch(type)
		{
		case RankingManager.RANKREWARDTYPE.GOLD:
			ObjCoupon.SetActive(false);
			ObjFP.SetActive(false);
			ObjGem.SetActive(false);
			ObjCoin.SetActive(true);
			ObjCoinText.GetComponent<UILabel>().text = "+" + RewardInfo.ToString();
			ObjMana.SetActive(false);
				break;
		case RankingManager.RANKREWARDTYPE.FP:
			ObjCoupon.SetActive(false);
			ObjFP.SetActive(true);
			ObjFPText.GetComponent<UILabel>().text = "+" + RewardInfo.ToString();
			ObjGem.SetActive(false);
			ObjCoin.SetActive(false);
			ObjMana.SetActive(false);
				break;
		case RankingManager.RANKREWARDTYPE.MANA:
			ObjCoupon.SetActive(false);
			ObjFP.SetActive(false);
			ObjGem.SetActive(false);
			ObjCoin.SetActive(false);
			ObjMana.SetActive(true);
			ObjManaText.GetComponent<UILabel>().text = "+" + RewardInfo.ToString();
			break;
		case RankingManager.RANKREWARDTYPE.COUPON:
			ObjCoupon.SetActive(true);
			ObjFP.SetActive(false);
			ObjGem.SetActive(false);
			ObjCoin.SetActive(false);
			ObjMana.SetActive(false);
			ObjCouponText.GetComponent<UILabel>().text = "+" + RewardInfo.ToString();
			break;
		case RankingManager.RANKREWARDTYPE.GEM:
			ObjCoupon.SetActive(false);
			ObjFP.SetActive(false);
			ObjGem.SetActive(true);
			ObjCoin.SetActive(false);
			ObjMana.SetActive(false);
			ObjGemText.GetComponent<UILabel>().text = "+" + RewardInfo.ToString();
			break;
		}
	}
}
