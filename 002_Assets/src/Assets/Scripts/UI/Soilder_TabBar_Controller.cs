/*
 * Switches the soldier panel between the hero list and the unit list. It clears current cards,
 * rebuilds the chosen list and toggles the two select highlights. Afterwards it resets the scroll
 * and refreshes the tab buttons for the clicked tab.
 */
using UnityEngine;

public class Soilder_TabBar_Controller : MonoBehaviour 
{
	public Game_Ui_Controller.UNIT_TAB TabNumber;
	public GameObject m_Hero_Select;
	public GameObject m_Unit_Select;

	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK , 
			                        			 			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );			
		
		
		Total_Scroll_Manager.instance.Destroy_Card();		
		
		// Only HERO_6_TAB gets the hero list; every other tab value is treated as a unit tab and
		// passed on as its int value.
		if( TabNumber == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB )
		{
			Game_Ui_Controller.instance.Reset_Hero_Scroll();
			
			Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame( Game_Ui_Controller.UNIT_TAB.HERO_6_TAB );	
			
			// Hides the label object and all its children for the hero list only; the unit branch
			// leaves it unchanged.
			Game_Ui_Controller.instance.GetComponet_NotHave_Label().gameObject.SetActiveRecursively(false);
			
			m_Hero_Select.gameObject.SetActive(true);	
			m_Unit_Select.gameObject.SetActive(false);
		}
		
		else 
		{
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
			
			Total_Scroll_Manager.instance.Create_Inven_Unit_Scroll_Frame( (int)TabNumber );	
			
			m_Hero_Select.gameObject.SetActive(false);	
			m_Unit_Select.gameObject.SetActive(true);					
		}
		
		// Runs for both branches after the list is built.
		Game_Ui_Controller.instance.In_ScrollReset();
	    Game_Ui_Controller.instance.Set_Unit_Button_Setting( TabNumber );		
	}
}
