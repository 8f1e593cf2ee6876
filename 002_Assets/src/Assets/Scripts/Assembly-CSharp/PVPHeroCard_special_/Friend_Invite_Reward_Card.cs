/*
 * Fills one invite-reward card from a reward record and the player's current invite total.
 * SetTotalInvite only stores the total, and SetFriendRewardInfo stores the record and redraws at
 * once, so the total must be set first: a later SetTotalInvite call does not refresh the check
 * mark. Redrawing hides every reward panel, then shows the one whose reward type matches and fills
 * its label, icon, frame, attribute and stars from item or unit tables. The footer label is always
 * rewritten with the localized invite-count text.
 */
using UnityEngine;

public class Friend_Invite_Reward_Card : MonoBehaviour {
	public FriendManager.InviteRewardDto m_InviteRewardDto = new FriendManager.InviteRewardDto();

	public GameObject m_Reward_Check;
	public GameObject m_Reward_Text;

	public GameObject m_Reward_FP;
	public GameObject m_Reward_FP_Text;
	public GameObject m_Reward_Coupon;
	public GameObject m_Reward_Coupon_Text;
	public GameObject m_Reward_Gem;
	public GameObject m_Reward_Gem_Text;
	public GameObject m_Reward_Mana;
	public GameObject m_Reward_Mana_Text;

	public GameObject m_Reward_Coin;
	public GameObject m_Reward_Coin_Text;

	public GameObject m_Reward_Exp;
	public GameObject m_Reward_Exp_Text;

	public GameObject m_Reward_Item;
	public GameObject m_Reward_Item_Case1;
	public GameObject m_Reward_Item_Case2;
	public GameObject m_Reward_Item_Case3;
	public GameObject m_Reward_Item_Case4;
	public GameObject m_Reward_Item_Case5;
	public GameObject m_Reward_Item_Case6;
	
	public GameObject m_Reward_Item_Img;

	public GameObject m_Reward_Unit;
	public GameObject m_Reward_Unit_Case1;
	public GameObject m_Reward_Unit_Case2;
	public GameObject m_Reward_Unit_Case3;
	public GameObject m_Reward_Unit_Case4;
	public GameObject m_Reward_Unit_Case5;
	public GameObject m_Reward_Unit_Grade_Star;
	public GameObject m_Reward_Unit_Grade_Star_Blank;
	public GameObject m_Reward_Unit_Level;
	public GameObject m_Reward_Unit_Attribute;

	public GameObject m_Reward_Unit_Img;

	/// <summary>
	/// Invite total compared against each card's required count; stays 0 until SetTotalInvite is
	/// called.
	/// </summary>
	int m_Invite_Total_Count = 0;

	/// <summary>
	/// Replaces the stored record and redraws immediately, so call SetTotalInvite before this for
	/// the check mark to be right.
	/// </summary>
	public void SetFriendRewardInfo(FriendManager.InviteRewardDto Reward_Info)
	{
		m_InviteRewardDto = Reward_Info;
		Friend_Reward_Setting ();
	}

	void Friend_Reward_Setting()
	{
		// The check shows once the total reaches the requirement, e.g. total 3 against
		// iInviteCount 5 gives 3 >= 5 false and a hidden check; with the default total of 0, a
		// requirement of 0 or less already shows it.
		if (m_Invite_Total_Count >= m_InviteRewardDto.iInviteCount) 
		{
			m_Reward_Check.gameObject.SetActive(true);
		}
		else 
		{
			m_Reward_Check.gameObject.SetActive(false);
		}

		// Every panel is hidden first so a reused card never keeps the previous reward's panel; a
		// reward type matching none of the branches below leaves all of them hidden.
		m_Reward_FP.gameObject.SetActive (false);
		m_Reward_Coupon.gameObject.SetActive (false);
		m_Reward_Gem.gameObject.SetActive (false);
		m_Reward_Mana.gameObject.SetActive (false);

		m_Reward_Coin.gameObject.SetActive (false);

		m_Reward_Exp.gameObject.SetActive (false);

		m_Reward_Item.gameObject.SetActive (false);

		m_Reward_Unit.gameObject.SetActive (false);
	
		// The type checks are separate ifs on distinct values, so at most one panel is turned on.
		if (m_InviteRewardDto.reward.iRewardType == 11) 
		{
			m_Reward_FP.gameObject.SetActive (true);
			m_Reward_FP_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iFriendshipPoint.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 10) 
		{
			m_Reward_Coupon.gameObject.SetActive (true);
			m_Reward_Coupon_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iCoupon.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 2) 
		{
			m_Reward_Gem.gameObject.SetActive (true);
			m_Reward_Gem_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iGem.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 3) 
		{
			m_Reward_Mana.gameObject.SetActive (true);
			m_Reward_Mana_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iMana.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 1) 
		{
			m_Reward_Coin.gameObject.SetActive (true);
			m_Reward_Coin_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iCoin.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 4) 
		{
			m_Reward_Exp.gameObject.SetActive (true);
			m_Reward_Exp_Text.GetComponent<UILabel> ().text = m_InviteRewardDto.reward.iExp.ToString ();
		}
		if (m_InviteRewardDto.reward.iRewardType == 20) 
		{
			// Stays 0 if neither table sets it, which leaves every rarity frame hidden.
			int iRareNum = 0;

			// Static IDs above the cut number are looked up in the drop-item cache and use
			// SetItemImage; IDs at or below it use the use-item table and SetUseItemImage.
			if (m_InviteRewardDto.reward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber) 
			{
				ItemManager.DropItemTable DropItemSelInfo = ItemManager.instance.FindDropItemCacheInfo (m_InviteRewardDto.reward.item.iStaticItemId);
				iRareNum = DropItemSelInfo.iItemRank;

				ItemManager.instance.SetItemImage (m_Reward_Item_Img.transform, m_InviteRewardDto.reward.item.iStaticItemId, -10f);

			} else 
			{
				UseItemTable DropItemSelInfo = TableManager.instance.GetUseItemTableOnStaticId (m_InviteRewardDto.reward.item.iStaticItemId);
				iRareNum = DropItemSelInfo.iItemRank;

				ItemManager.instance.SetUseItemImage (m_Reward_Item_Img.transform, m_InviteRewardDto.reward.item.iStaticItemId, -10f);
			}

			m_Reward_Item.gameObject.SetActive (true);

			// All six frames are cleared before one is picked, so only ranks 1 to 6 light a frame;
			// any other rank shows the item with no frame.
			m_Reward_Item_Case1.gameObject.SetActive(false);
			m_Reward_Item_Case2.gameObject.SetActive(false);
			m_Reward_Item_Case3.gameObject.SetActive(false);
			m_Reward_Item_Case4.gameObject.SetActive(false);
			m_Reward_Item_Case5.gameObject.SetActive(false);
			m_Reward_Item_Case6.gameObject.SetActive(false);
			
			if( iRareNum == 1)
			{
				m_Reward_Item_Case1.gameObject.SetActive(true);
			}
			else if(iRareNum == 2)
			{
				m_Reward_Item_Case2.gameObject.SetActive(true);
			}
			else if(iRareNum == 3)
			{
				m_Reward_Item_Case3.gameObject.SetActive(true);
			}
			else if(iRareNum == 4)
			{
				m_Reward_Item_Case4.gameObject.SetActive(true);
			}
			else if(iRareNum == 5)
			{
				m_Reward_Item_Case5.gameObject.SetActive(true);
			}
			else if(iRareNum == 6)
			{
				m_Reward_Item_Case6.gameObject.SetActive(true);
			}
		}

		if (m_InviteRewardDto.reward.iRewardType == 21) 
		{
			m_Reward_Unit.gameObject.SetActive (true);

			// Frames are cleared first; an iFrameColor outside 1 to 5 leaves the unit unframed.
			m_Reward_Unit_Case1.gameObject.SetActive(false);
			m_Reward_Unit_Case2.gameObject.SetActive(false);
			m_Reward_Unit_Case3.gameObject.SetActive(false);
			m_Reward_Unit_Case4.gameObject.SetActive(false);
			m_Reward_Unit_Case5.gameObject.SetActive(false);

			UnitTable kTable = TableManager.instance.GetUnitTableOnStaticId(m_InviteRewardDto.reward.unit.iStaticUnitId);
			// The label shows the unit's iUnitNumber followed by "&", not a value from the unit
			// table.
			m_Reward_Unit_Level.GetComponent<UILabel>().text = m_InviteRewardDto.reward.unit.iUnitNumber.ToString()+"&";

			ArmyManager.instance.SetUnitImage(m_Reward_Unit_Img.transform, kTable.iID, false); 

			if(kTable.iFrameColor == 1)
			{
				m_Reward_Unit_Case1.gameObject.SetActive(true);
			}
			else if(kTable.iFrameColor == 2)
			{
				m_Reward_Unit_Case2.gameObject.SetActive(true);
			}
			else if(kTable.iFrameColor == 3)
			{
				m_Reward_Unit_Case3.gameObject.SetActive(true);
			}
			else if(kTable.iFrameColor == 4)
			{
				m_Reward_Unit_Case4.gameObject.SetActive(true);
			}
			else if(kTable.iFrameColor == 5)
			{
				m_Reward_Unit_Case5.gameObject.SetActive(true);
			} 

			// Passing true includes inactive children, so icons hidden by an earlier redraw are
			// still found; the array also holds the container's own transform, which matches none
			// of the names.
			Transform[] m_arTempAttribute = m_Reward_Unit_Attribute.GetComponentsInChildren<Transform>(true);
			foreach (Transform m_tran in m_arTempAttribute) 
			{
				// Species type n (1 to 5) shows only icon_attribute(n-1) and hides the other four;
				// any other species type leaves every icon as the last redraw left it.
				if(kTable.iSpeciesType == 1)
				{
					if(m_tran.name == "icon_attribute0")
						m_tran.gameObject.SetActive(true);

					if(m_tran.name == "icon_attribute1")
						m_tran.gameObject.SetActive(false);

					if(m_tran.name == "icon_attribute2")
						m_tran.gameObject.SetActive(false);

					if(m_tran.name == "icon_attribute3")
						m_tran.gameObject.SetActive(false);

					if(m_tran.name == "icon_attribute4")
						m_tran.gameObject.SetActive(false);
				}
				else if(kTable.iSpeciesType == 2)
				{
					if(m_tran.name == "icon_attribute0")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute1")
						m_tran.gameObject.SetActive(true);
					
					if(m_tran.name == "icon_attribute2")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute3")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute4")
						m_tran.gameObject.SetActive(false);
				}
				else if(kTable.iSpeciesType == 3)
				{
					if(m_tran.name == "icon_attribute0")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute1")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute2")
						m_tran.gameObject.SetActive(true);
					
					if(m_tran.name == "icon_attribute3")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute4")
						m_tran.gameObject.SetActive(false);
				}
				else if(kTable.iSpeciesType == 4)
				{
					if(m_tran.name == "icon_attribute0")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute1")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute2")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute3")
						m_tran.gameObject.SetActive(true);
					
					if(m_tran.name == "icon_attribute4")
						m_tran.gameObject.SetActive(false);
				}
				else if(kTable.iSpeciesType == 5)
				{
					if(m_tran.name == "icon_attribute0")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute1")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute2")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute3")
						m_tran.gameObject.SetActive(false);
					
					if(m_tran.name == "icon_attribute4")
						m_tran.gameObject.SetActive(true);
				}
			}


			// Filled stars follow iHeroGrade: with grade 3, grade_star_1 to grade_star_3 are shown
			// and grade_star_4 to grade_star_10 hidden. Children with other names are not touched.
			Transform[] m_arTemp = m_Reward_Unit_Grade_Star.GetComponentsInChildren<Transform>(true);
			foreach (Transform m_tran in m_arTemp) 
			{
				for(int i=0;i<10;i++)
				{
					if(m_tran.name == "grade_star_"+(i+1).ToString())
					{
						if(kTable.iHeroGrade >= (i+1))
						{
							m_tran.gameObject.SetActive(true);
						}
						else
						{
							m_tran.gameObject.SetActive(false);
						}
					}
				}
			}

			// The blank-star set uses the same name scheme but is driven by iHeroGradeMax, so it
			// marks the grade ceiling behind the filled stars.
			Transform[] m_arTemp_S = m_Reward_Unit_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);
			foreach (Transform m_tran in m_arTemp_S) 
			{
				for(int i=0;i<10;i++)
				{
					if(m_tran.name == "grade_star_"+(i+1).ToString())
					{
						if(kTable.iHeroGradeMax >= (i+1))
						{
							m_tran.gameObject.SetActive(true);
						}
						else
						{
							m_tran.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		// Runs for every reward type, including unmatched ones, and formats the localized text
		// with the required invite count rather than the player's total.
		m_Reward_Text.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_FRIEND_INVITE_TOTAL_COUNT_TEXT, m_InviteRewardDto.iInviteCount); 
		LocalizeManager.instance.SetLaocalizeFont( m_Reward_Text.gameObject);
	}
    public void SetTotalInvite(int InviteCount)
    {
	    m_Invite_Total_Count = InviteCount;
    }
}
