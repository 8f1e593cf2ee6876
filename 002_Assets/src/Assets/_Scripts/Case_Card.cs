using UnityEngine;

public class Case_Card : MonoBehaviour
{
	public GameObject m_Equip_Item;
	public GameObject m_Equip_Line_0;
	public GameObject m_Equip_Line_1;
	public GameObject m_Equip_Line_2;
	public GameObject m_Equip_Line_3;
	public GameObject m_Equip_Line_Unit;
	
	public GameObject m_Case_Line_0;
	public GameObject m_Case_Line_1;
	public GameObject m_Case_Line_2;
	public GameObject m_Case_Line_3;
	public GameObject m_Case_Line_Unit;
	
	public GameObject m_Case_Back;
	public GameObject m_Case_Back_Unit;		
	
	public void Card_Case_Setting(Total_Scroll_Manager.CARD_CARD_TYPE Case, int HeroGrade=0)
	{
		if(Case == default(Total_Scroll_Manager.CARD_CARD_TYPE))
		{
			Destroy(m_Equip_Item);
			Destroy(m_Equip_Line_0);
			Destroy(m_Equip_Line_1);
			Destroy(m_Equip_Line_2);
			Destroy(m_Equip_Line_3);
			Destroy(m_Equip_Line_Unit);	
			
			Destroy(m_Case_Line_1);
			Destroy(m_Case_Line_2);
			Destroy(m_Case_Line_3);	
			Destroy(m_Case_Line_Unit);	
			Destroy(m_Case_Back_Unit);	
		}
		
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.ITEM_CARD)
		{
			Destroy(m_Equip_Line_0);
			Destroy(m_Equip_Line_1);
			Destroy(m_Equip_Line_2);
			Destroy(m_Equip_Line_3);
			Destroy(m_Equip_Line_Unit);	
			
			Destroy(m_Case_Line_1);
			Destroy(m_Case_Line_2);
			Destroy(m_Case_Line_3);	
			Destroy(m_Case_Line_Unit);	
			Destroy(m_Case_Back_Unit);	
		}
		
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.HERO_CARD)
		{
			Destroy(m_Equip_Item);
			Destroy(m_Equip_Line_0);
			Destroy(m_Equip_Line_Unit);	
			
			Destroy(m_Case_Line_0);
			Destroy(m_Case_Line_Unit);	
			Destroy(m_Case_Back_Unit);	
			if(HeroGrade == 1)
			{		
				Destroy(m_Case_Line_2);
				Destroy(m_Case_Line_3);		
			}
			else if(HeroGrade == 2)
			{
				Destroy(m_Case_Line_1);
				Destroy(m_Case_Line_3);		
			}
			else if(HeroGrade == 3)
			{
				Destroy(m_Case_Line_1);
				Destroy(m_Case_Line_2);		
			}
		}		
		
		// Unit cards keep only the unit variants: the unit equip line, the unit case line and the
		// unit back.
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.UNIT_CARD)
		{
			Destroy(m_Equip_Item);
			Destroy(m_Equip_Line_0);
			Destroy(m_Equip_Line_1);
			Destroy(m_Equip_Line_2);	
			Destroy(m_Equip_Line_3);	

			Destroy(m_Case_Line_0);
			Destroy(m_Case_Line_1);
			Destroy(m_Case_Line_2);	
			Destroy(m_Case_Line_3);	
			Destroy(m_Case_Back);
		}		
	}
	
	public void EquipFlag(Total_Scroll_Manager.CARD_CARD_TYPE Case, bool flag, int HeroGrade=0)
	{
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.ITEM_CARD)
		{
			if(flag)
				m_Equip_Item.gameObject.SetActive(true);
			else
				m_Equip_Item.gameObject.SetActive(false);
		}		
		
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.HERO_CARD)
		{
			if(flag)
			{
				// When equipped, exactly one grade line is shown. With a grade outside 1 to 3 the
				// lines keep their current state, whereas clearing the flag hides all three.
				if(HeroGrade == 1)
				{
					m_Equip_Line_1.gameObject.SetActive(true);	
					m_Equip_Line_2.gameObject.SetActive(false);	
					m_Equip_Line_3.gameObject.SetActive(false);		
				}
				else if(HeroGrade == 2)
				{	
					m_Equip_Line_1.gameObject.SetActive(false);	
					m_Equip_Line_2.gameObject.SetActive(true);	
					m_Equip_Line_3.gameObject.SetActive(false);		
				}
				else if(HeroGrade == 3)
				{
					m_Equip_Line_1.gameObject.SetActive(false);	
					m_Equip_Line_2.gameObject.SetActive(false);	
					m_Equip_Line_3.gameObject.SetActive(true);	
				}
			}
			else
			{
				m_Equip_Line_1.gameObject.SetActive(false);	
				m_Equip_Line_2.gameObject.SetActive(false);	
				m_Equip_Line_3.gameObject.SetActive(false);	
			}
		}	
		
		if(Case == Total_Scroll_Manager.CARD_CARD_TYPE.UNIT_CARD)
		{
			if(flag)
				m_Equip_Line_Unit.gameObject.SetActive(true);
			else
				m_Equip_Line_Unit.gameObject.SetActive(false);
		}		
	}	
}
