/*
 * Drives the unit-setting screen's tab bar, covering normal friend/hero/unit tabs and arena 3/5
 * variants. Each click first returns every tab to its unselected look: all tab objects are shown
 * and all select highlights hidden. It also hides the friend sort button, destroys existing cards
 * and resets the setting scroll. Then the branch for m_SettingTab builds the matching scroll list
 * and hides tabs that don't belong to that mode. It also swaps the clicked tab's plain object for
 * its highlight and sets the matching GameStateManager view state.
 */
using UnityEngine;

public class SettingTab_Button_Controller: MonoBehaviour 
{
	/// <summary>
	/// Values are distinct, so exactly one of the if blocks in OnClick runs for any defined value.
	/// </summary>
	public enum SETTING_TAB
	{
		TAB_FRIEND = 0,
		TAB_HERO,
		TAB_UNIT,
		TAB_ARENA_3_Friend,
		TAB_ARENA_5_Friend,
		TAB_ARENA_HERO,
		TAB_ARENA_3_Hero,
		TAB_ARENA_5_Hero
	}
	
	/// <summary>
	/// Chosen in the Inspector; decides which branch of OnClick runs.
	/// </summary>
	public SETTING_TAB m_SettingTab;
	
	/// <summary>
	/// Each tab has a plain object and a Select highlight. The selected tab shows its highlight and
	/// hides its plain object.
	/// </summary>
	public GameObject m_Friend_Tab;
	public GameObject m_Friend_Select;
	
	public GameObject m_Hero_Tab;
	public GameObject m_Hero_Select;
	
	public GameObject m_Unit_Tab;
	public GameObject m_Unit_Select;
	
	public GameObject m_Arena_Hero_3_Tab;
	public GameObject m_Arena_Hero_5_Tab;
	public GameObject m_Arena_Friend_3_Tab;
	public GameObject m_Arena_Friend_5_Tab;
	
	public GameObject m_Arena_Friend_Hero_Tab;
	public GameObject m_Arena_Hero_3_Select;
	public GameObject m_Arena_Hero_5_Select;
	public GameObject m_Arena_Friend_3_Select;
	public GameObject m_Arena_Friend_5_Select;
	public GameObject m_Arena_Friend_Hero_Select;
	
	void OnClick()
	{			
		// Reset pass: later branches only switch off or on what differs from this baseline.
		// Skipping it would leave the previous tab's highlights and visibility in place.
		m_Friend_Tab.gameObject.SetActive(true);
		m_Hero_Tab.gameObject.SetActive(true);
		m_Unit_Tab.gameObject.SetActive(true);
		m_Arena_Hero_3_Tab.gameObject.SetActive(true);
		m_Arena_Hero_5_Tab.gameObject.SetActive(true);
		m_Arena_Friend_3_Tab.gameObject.SetActive(true);
		m_Arena_Friend_5_Tab.gameObject.SetActive(true);
		m_Arena_Friend_Hero_Tab.gameObject.SetActive(true);

		
		m_Friend_Select.gameObject.SetActive(false);
		m_Hero_Select.gameObject.SetActive(false);
		m_Unit_Select.gameObject.SetActive(false);
		m_Arena_Hero_3_Select.gameObject.SetActive(false);
		m_Arena_Hero_5_Select.gameObject.SetActive(false);
		m_Arena_Friend_3_Select.gameObject.SetActive(false);
		m_Arena_Friend_5_Select.gameObject.SetActive(false);
		m_Arena_Friend_Hero_Select.gameObject.SetActive(false);
		
		// Hidden here and turned back on only by the friend and arena-friend branches.
		Game_Ui_Controller.instance.m_Friend_Sort_Button.gameObject.SetActive(false);
				
		// Old cards are destroyed and the scroll reset before any branch creates a new frame.
		Total_Scroll_Manager.instance.Destroy_Card();
		Game_Ui_Controller.instance.Reset_Setting_Scroll();
		
		// The three non-arena branches hide all five arena tab objects so only friend, hero and
		// unit remain.
		if( m_SettingTab == SETTING_TAB.TAB_FRIEND )
		{
			Total_Scroll_Manager.instance.Create_Setting_Friend_Scroll_Frame();
			m_Arena_Hero_3_Tab.gameObject.SetActive(false);
			m_Arena_Hero_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_3_Tab.gameObject.SetActive(false);
			m_Arena_Friend_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(false);
							
			m_Friend_Tab.gameObject.SetActive(false);
			m_Friend_Select.gameObject.SetActive(true);	
			
			// The friend list is the only non-arena view that shows the sort button.
			Game_Ui_Controller.instance.m_Friend_Sort_Button.gameObject.SetActive(true);
			
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING);
		}
		
		if( m_SettingTab == SETTING_TAB.TAB_HERO )
		{
			m_Arena_Hero_3_Tab.gameObject.SetActive(false);
			m_Arena_Hero_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_3_Tab.gameObject.SetActive(false);
			m_Arena_Friend_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(false);
						
			m_Hero_Tab.gameObject.SetActive(false);
			m_Hero_Select.gameObject.SetActive(true);		
				
			Total_Scroll_Manager.instance.Create_Setting_Hero_Scroll_Frame();
			
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING);
		}
		
		if( m_SettingTab == SETTING_TAB.TAB_UNIT )
		{
			m_Arena_Hero_3_Tab.gameObject.SetActive(false);
			m_Arena_Hero_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_3_Tab.gameObject.SetActive(false);
			m_Arena_Friend_5_Tab.gameObject.SetActive(false);
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(false);
				
			m_Unit_Tab.gameObject.SetActive(false);
			m_Unit_Select.gameObject.SetActive(true);	
			
			Total_Scroll_Manager.instance.Create_Setting_Unit_Scroll_Frame();
			
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING);
		}
		
		// Arena hero view hides the three normal tabs. The 3- or 5-member arena tabs are kept
		// according to Popup_UI_Controller's second static number.
		if( m_SettingTab == SETTING_TAB.TAB_ARENA_HERO )
		{
			m_Friend_Tab.gameObject.SetActive(false);
			m_Unit_Tab.gameObject.SetActive(false);
			m_Hero_Tab.gameObject.SetActive(false);
							
			Total_Scroll_Manager.instance.Create_Setting_Arena_Hero_Scroll_Frame(); 
			
			// For example, a value of 3 keeps the Hero_3 and Friend_3 tabs and hides both 5-member
			// tabs. A value other than 3 or 5 leaves all four visible from the reset pass.
			if( Popup_UI_Controller.instance.GetSecondStaticNumber() == 3 )
			{
                    m_Arena_Hero_3_Tab.gameObject.SetActive(true);
				    m_Arena_Hero_5_Tab.gameObject.SetActive(false);
				    m_Arena_Friend_3_Tab.gameObject.SetActive(true);
				    m_Arena_Friend_5_Tab.gameObject.SetActive(false);
				
			}
			
			if( Popup_UI_Controller.instance.GetSecondStaticNumber() == 5 )
			{
                    m_Arena_Hero_3_Tab.gameObject.SetActive(false);
				    m_Arena_Hero_5_Tab.gameObject.SetActive(true);		
				    m_Arena_Friend_3_Tab.gameObject.SetActive(false);
				    m_Arena_Friend_5_Tab.gameObject.SetActive(true);		
				
			}
			
			// Here the combined friend/hero tab is the selected one, so its highlight replaces its
			// plain object.
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(false);
			m_Arena_Friend_Hero_Select.gameObject.SetActive(true);			
			
				
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING);
		}
		
		// Shared by the 3- and 5-member friend tabs: one friend scroll frame is built for both,
		// and only the visible tabs and highlights differ.
		if( m_SettingTab == SETTING_TAB.TAB_ARENA_3_Friend || m_SettingTab == SETTING_TAB.TAB_ARENA_5_Friend )
		{
			Total_Scroll_Manager.instance.Create_Setting_Arena_Friend_Scroll_Frame();
			
			m_Friend_Tab.gameObject.SetActive(false);
			m_Unit_Tab.gameObject.SetActive(false);
			m_Hero_Tab.gameObject.SetActive(false);
			
			m_Arena_Friend_3_Tab.gameObject.SetActive(false);
			m_Arena_Friend_5_Tab.gameObject.SetActive(false);
			
			// Re-shown as a tab so the user can return to the arena hero view.
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(true);	
			
			// For TAB_ARENA_3_Friend, the Hero_3 tab stays as the way back and Friend_3 gets the
			// highlight; the 5 case mirrors this.
			if( m_SettingTab == SETTING_TAB.TAB_ARENA_3_Friend )
			{
				m_Arena_Hero_3_Tab.gameObject.SetActive(true);
				m_Arena_Hero_5_Tab.gameObject.SetActive(false);
				m_Arena_Friend_3_Select.gameObject.SetActive(true);
				m_Arena_Friend_5_Select.gameObject.SetActive(false);
			}
			if( m_SettingTab == SETTING_TAB.TAB_ARENA_5_Friend )
			{
				m_Arena_Hero_3_Tab.gameObject.SetActive(false);
				m_Arena_Hero_5_Tab.gameObject.SetActive(true);		
				m_Arena_Friend_3_Select.gameObject.SetActive(false);
				m_Arena_Friend_5_Select.gameObject.SetActive(true);
			}
			
			
			Game_Ui_Controller.instance.m_Friend_Sort_Button.gameObject.SetActive(true);
			
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING);
		}
		
		// Mirror of the friend arena branch with hero and friend roles swapped. The friend tabs of
		// the same size stay visible, and the hero size tab is highlighted.
		if( m_SettingTab == SETTING_TAB.TAB_ARENA_3_Hero || m_SettingTab == SETTING_TAB.TAB_ARENA_5_Hero )
		{
			Total_Scroll_Manager.instance.Create_Setting_Arena_Second_Hero_Scroll_Frame(3); 
			
			m_Friend_Tab.gameObject.SetActive(false);
			m_Unit_Tab.gameObject.SetActive(false);
			m_Hero_Tab.gameObject.SetActive(false);
			
			m_Arena_Hero_3_Tab.gameObject.SetActive(false);
			m_Arena_Hero_5_Tab.gameObject.SetActive(false);
			
			m_Arena_Friend_Hero_Tab.gameObject.SetActive(true);	
			
			if( m_SettingTab == SETTING_TAB.TAB_ARENA_3_Hero )
			{
				m_Arena_Friend_3_Tab.gameObject.SetActive(true);
				m_Arena_Friend_5_Tab.gameObject.SetActive(false);
				m_Arena_Hero_3_Select.gameObject.SetActive(true);
				m_Arena_Hero_5_Select.gameObject.SetActive(false);
			}
			if( m_SettingTab == SETTING_TAB.TAB_ARENA_5_Hero )
			{
				m_Arena_Friend_3_Tab.gameObject.SetActive(false);
				m_Arena_Friend_5_Tab.gameObject.SetActive(true);		
				m_Arena_Hero_3_Select.gameObject.SetActive(false);
				m_Arena_Hero_5_Select.gameObject.SetActive(true);
			}
			
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING);
		}
	}
}
