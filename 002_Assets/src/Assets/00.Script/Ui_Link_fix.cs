/*
 * Scene-wide access point for the UI: a lazily found singleton that holds Inspector-assigned
 * references to frames, scroll panels, grids, buttons and fonts, plus two lists of spawned card
 * objects. Other scripts register cards with Set_Card or Set_Popup_Card. They later destroy them
 * all with Destroy_Card or Destroy_Popup_Card, or drop only the newest popup card with
 * Desytory_Popup_Card_Last. Apart from those lists the class keeps no state and has no per-frame
 * logic.
 */
using UnityEngine;
using System.Collections;

public class Ui_Link : MonoBehaviour {
	
	#region ================== Main Ui

	/// <summary>
	/// Public GameObject fields are serialized by Unity and set in the Inspector; this class never
	/// assigns or reads them, and callers reach them through instance.
	/// </summary>
	public GameObject m_Game_Ui_Frame;	

	public GameObject m_Bar_Frame;
		public GameObject m_Popup_Frame;
		public GameObject m_Popup_Move_Frame;
			
		public GameObject m_Alpha_Frame;
		public GameObject m_Top_Frame;
		public GameObject m_UnderBar_Frame;
		
		public GameObject m_Line_Bar_1;
		
		/// <summary>
		/// Scrolling lists come as Panel and Grid field pairs with matching name prefixes.
		/// </summary>
		public GameObject m_Scroll_Main_Frame;
		public GameObject m_Friend_Scroll_Panel;
		public GameObject m_Friend_Scroll_Grid;
		
		public GameObject m_Friend_Invite_Scroll_Panel;
		public GameObject m_Friend_Invite_Scroll_Grid;
		
		public GameObject m_Friend_Invite_Count_Scroll_Panel;
		public GameObject m_Friend_Invite_Count_Scroll_Grid;
		
		public GameObject m_Game_Friend_Scroll_Panel;
		public GameObject m_Game_Friend_Scroll_Grid;
		
 
		public GameObject m_GaCha_Scroll_Panel;
		public GameObject m_GaCha_Scroll_Grid;
		
		public GameObject m_In_Scroll_Panel;
		public GameObject m_In_Scroll_Grid;
		
		public GameObject m_Out_Scroll_Panel;
		public GameObject m_Out_Scroll_Grid;
		
		public GameObject m_Post_Scroll_Panel;
		public GameObject m_Post_Scroll_Grid;
		
		public GameObject m_Upgrade_Hero_Scroll_Panel;
		public GameObject m_Upgrade_Hero_Scroll_Grid;
		
		public GameObject m_Upgrade_Hero_Evolve_Scroll_Panel;
		public GameObject m_Upgrade_Hero_Evolve_Scroll_Grid;
		
		public GameObject m_Upgrade_Material_Scroll_Panel;
		public GameObject m_Upgrade_Material_Scroll_Grid;
		
		public GameObject m_Upgrade_Evolve_Scroll_Panel;
		public GameObject m_Upgrade_Evolve_Scroll_Grid;
		
		public GameObject m_Setting_Second_Hero_Arena_Scroll_Panel;
		public GameObject m_Setting_Second_Hero_Arena_Scroll_Grid;
		
		public GameObject m_Setting_Friend_Arena_Scroll_Panel;
		public GameObject m_Setting_Friend_Arena_Scroll_Grid;
		
		public GameObject m_Setting_Friend_Scroll_Panel;
		public GameObject m_Setting_Friend_Scroll_Grid;

		public GameObject m_Setting_Hero_Scroll_Panel;
		public GameObject m_Setting_Hero_Scroll_Grid;
		
		public GameObject m_Setting_Unit_Scroll_Panel;
		public GameObject m_Setting_Unit_Scroll_Grid;
		
		public GameObject m_Make_Unit_Scroll_Panel;
		public GameObject m_Make_Unit_Scroll_Grid;
		
		public GameObject m_Unit_Scroll_Panel;
		public GameObject m_Unit_Scroll_Grid;
		
		public GameObject m_Hero_Scroll_Panel;
		public GameObject m_Hero_Scroll_Grid;
		
		public GameObject m_Item_Scroll_Panel;
		public GameObject m_Item_Scroll_Grid;
		
		/// <summary>
		/// The five honor lists declare all the panels first and all the grids second, so
		/// Honor_n_Scroll_Panel pairs with Honor_n_Scroll_Grid by number.
		/// </summary>
		public GameObject m_Honor_1_Scroll_Panel;
		public GameObject m_Honor_2_Scroll_Panel;
		public GameObject m_Honor_3_Scroll_Panel;
		public GameObject m_Honor_4_Scroll_Panel;
		public GameObject m_Honor_5_Scroll_Panel;
		
		public GameObject m_Honor_1_Scroll_Grid;
		public GameObject m_Honor_2_Scroll_Grid;
		public GameObject m_Honor_3_Scroll_Grid;
		public GameObject m_Honor_4_Scroll_Grid;
		public GameObject m_Honor_5_Scroll_Grid;
		
		public GameObject m_Story_Scroll_Panel;
		public GameObject m_Story_Scroll_Grid;
		

		public GameObject m_Help_Scroll_Panel;
		public GameObject m_Help_Scroll_Grid;
		
		public GameObject m_Arena_Scroll_Panel;
		public GameObject m_Arena_Scroll_Grid;
 
		
		public GameObject m_Line_Bar_2;
			public GameObject m_Friend_Frame;			
			public GameObject m_Friend_Frame_New;	
			
			public GameObject m_Friend_Back_Frame;
			public GameObject m_Friend_Add_Back_Frame;
			
			public GameObject m_Post_Frame;
			public GameObject m_Post_Back_Frame;
						
			public GameObject m_Help_Skill;
			public GameObject m_Help_Unit;
		public GameObject m_Help_Back;
		
		public GameObject m_Friend_Find_Frame;
		
		public GameObject m_Line_Bar_3;
			public GameObject m_GaCha_Frame;
			public GameObject m_GaCha_Popup_Frame;
			public GameObject m_GaCha_Resources_Frame;  
			
		public GameObject m_Line_Bar_4;
			
		public GameObject m_Popup_Back_Frame;
		
			public GameObject m_Popup_Main_Back_Frame;
			public GameObject m_Popup_Info_Back_Frame;
			public GameObject m_Popup_Quest_Back_Frame;
			
			public GameObject m_Popup_Present_Frame;	
			public GameObject m_Popup_Notice_Frame;	
			public GameObject m_Popup_Info_Frame;	
			public GameObject m_Popup_UseGem_Frame;	
			public GameObject m_Popup_Normal_Frame;
			public GameObject m_Popup_GaCha_Frame;
			
			public GameObject m_Popup_Training_Frame;	
			public GameObject m_Popup_Quest_Frame;
			public GameObject m_Popup_Other_Frame;

			public GameObject m_Level_Up_Frame;
			public GameObject m_Popup_Complete_Frame;	
			public GameObject m_Popup_Skill_Master_Frame;
			
			public GameObject m_Popup_Hub_Login_Frame;			
			public GameObject m_Popup_Notice_Info_Frame;	
			public GameObject m_Popup_Break_Frame;	
			
			public GameObject m_Popup_Ranking_Frame;
			public GameObject m_Popup_Info_Time_Frame;
			
			
			public GameObject m_Popup_GuestLogin_Select_Frame;
			public GameObject m_Popup_Power_Up_Frame;
			public GameObject m_Popup_First_Frame;			
			public GameObject m_Popup_EventComplexBox;
			
			public GameObject m_Popup_Option;			
			public GameObject m_Popup_Credit;	
 
			public GameObject m_Popup_Reset;	
 		
		public GameObject m_GoHome_btn;
		
		public GameObject m_SenarioTop_Story;
		public GameObject m_SenarioTop_Hero;
		public GameObject m_SenarioTop_Event;
		
		public GameObject m_Line_Bar_5;
		
			public GameObject m_OK_Button;
			public GameObject m_Cancel_Button;	
 
		public GameObject m_Only_OK_Button;	
		public GameObject m_Quest_Finish_Button;
		public GameObject m_Quest_Delete_Button;
 
		public GameObject m_Line_Bar_6;
 
		public GameObject m_Card_Back;
		public GameObject m_Card_Resize;
		public GameObject m_Card_Case_Resize;
		
		public GameObject m_Line_Bar_7;
		public GameObject m_In_Menu_Bar;
		public GameObject m_Out_Menu_Bar;
		
		public GameObject m_Main_Ranking_Button;
		public GameObject m_Main_Hero_Battle_Button;	
 
		public GameObject m_Line_Bar_8;
		
		public GameObject m_UpgradeCenter_Frame;
		public GameObject m_Material_Select_Mark;
		public GameObject m_UpgradeCenter_Popup;
 
		public GameObject m_Line_Bar_9;
		
		public GameObject m_Scenario_Main_Frame;
		public GameObject m_Scenario_UI_list_Info;	
		public GameObject m_Scenario_Scroll_Back;	
		public GameObject m_Scenario_Stage_Info_Frame;
		public GameObject m_Scenario_Event_Button;
 
		public GameObject m_Scenario_Back_Button;
		public GameObject m_Scenario_Top_Button;
  		
		public GameObject m_Scenario_Tip_Frame;  
		public GameObject m_Scenario_Tip_Text;  

   public UIFont m_Font_1;
   public UIFont m_Font_2;
	
	#endregion ==============
	
	/// <summary>
	/// Cards registered through Set_Card. The entries are GameObjects, and Destroy_Card casts each
	/// one back in its foreach.
	/// </summary>
	private ArrayList m_Card_Array = new ArrayList();
	/// <summary>
	/// Popup cards registered through Set_Popup_Card, such as the reward card that
	/// Hero_Disassemble_Info.SetItemCase builds; the last entry is the newest.
	/// </summary>
	private ArrayList m_Popup_Array = new ArrayList();
	#region ========================== Singleton
		private static Ui_Link s_Instance = null;
		/// <summary>
		/// The first access searches the scene with FindObjectOfType and caches the result. If none
		/// exists, a new GameObject named Ui_Link gets the component, and all of its Inspector
		/// fields are null.
		/// </summary>
		public static Ui_Link instance { 
			get { 
				if (s_Instance == null) { 
					s_Instance = FindObjectOfType(typeof(Ui_Link)) as Ui_Link;
					if (s_Instance == null) {
						GameObject NetController_Object = new GameObject("Ui_Link");
						s_Instance = NetController_Object.AddComponent(typeof(Ui_Link)) as Ui_Link;
					}
				} 
				return s_Instance; 
			}
		}
		/// <summary>
		/// Clearing the cached reference on quit makes the next access search again rather than
		/// return a destroyed object.
		/// </summary>
		void OnApplicationQuit(){
			s_Instance = null;
		}
	#endregion ==============


	
	/// <summary>
	/// Unity's Destroy defers removal to the end of the current frame, so the cards still exist for
	/// the rest of this frame.
	/// </summary>
	public void Destroy_Card(){
		foreach(GameObject m_Temp in m_Card_Array){
			Destroy(m_Temp);
		}
	}
	public void Set_Card(GameObject Card_Object){
		m_Card_Array.Add(Card_Object);
	}
	
	/// <summary>
	/// Both the OK and cancel buttons of the disassemble popup call this when they close it, which
	/// removes every popup card registered so far.
	/// </summary>
	public void Destroy_Popup_Card(){		
		foreach(GameObject m_Temp in m_Popup_Array){
			Destroy(m_Temp);
		}
	}
	/// <summary>
	/// Adds to the end of the list; Desytory_Popup_Card_Last relies on this order to find the
	/// newest card.
	/// </summary>
	public void Set_Popup_Card(GameObject Popup_Object){
		m_Popup_Array.Add(Popup_Object);
	}
	/// <summary>
	/// Removes only the newest card: with three entries it destroys index 2 and removes it, leaving
	/// two. An empty list does nothing.
	/// </summary>
	public void Desytory_Popup_Card_Last(){		
		if(m_Popup_Array.Count > 0){
			// The entry is cast to GameObject because ArrayList stores object.
			Destroy((GameObject)m_Popup_Array[m_Popup_Array.Count - 1]);
			m_Popup_Array.RemoveAt(m_Popup_Array.Count - 1);
		}
	}
}
