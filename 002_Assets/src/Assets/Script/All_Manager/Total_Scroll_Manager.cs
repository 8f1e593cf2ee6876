/*
 * A scene-wide scroll manager that loads card and list prefabs and finds named scroll panels,
 * grids and menu bars under its own object, keeping them in fields for the rest of this partial
 * class. Access goes through the lazily resolved static instance, which reuses a scene object when
 * there is one and otherwise creates a bare object carrying this component. When the component
 * wakes, Awake fills the prefab fields from Resources, then makes one pass over child transforms
 * to match exact names. Last, it asks the table manager for the build list. Quitting the
 * application drops the cached static reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Total_Scroll_Manager : MonoBehaviour
{

	/// <summary>
	/// Cached singleton reference; null until the first read of instance, and set back to null on
	/// quit.
	/// </summary>
	private static Total_Scroll_Manager s_Instance = null;

	/// <summary>
	/// The first read searches loaded scene objects for an existing component. If none is found, it
	/// creates a new GameObject and adds this component, and Awake runs during AddComponent. That
	/// new object has no children, so the name search in Awake matches nothing and every frame,
	/// grid and menu field stays null, while the prefab loads and table fetch still happen.
	/// </summary>
	public static Total_Scroll_Manager instance
	{
		get 
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Total_Scroll_Manager)) as Total_Scroll_Manager;
				if(s_Instance == null)
				{
					GameObject go = new GameObject("Total_Scroll_Manager");
					s_Instance = go.AddComponent(typeof(Total_Scroll_Manager)) as Total_Scroll_Manager;
				}
			}
			
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Unity calls this as the application shuts down, and clearing the static field stops it from
	/// pointing at a component being torn down.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}






    /// <summary>
    /// Public fields are serialized by Unity, so a value set on the scene object in the Inspector
    /// replaces these initializers.
    /// </summary>
    public int m_iScroll_Drag_Enable_Count = 3;
    public int m_iFriend_Post_Scroll_Drag_Enable_Count = 4;


    private int Magic_Setting_Tab;



    
    /// <summary>
    /// The inspector or other code supplies these distance values, because they are left at 0 by
    /// default and Awake never assigns them.
    /// </summary>
    public int In_Scroll_Distance;
    public int Out_Scroll_Distance;
    public int Unit_In_Scroll_Distance;
    public int Unit_Out_Scroll_Distance;

    public int Inven_Soldier_Tab_Index = 21;
    public int Inven_Item_Tab_Index = 11;

    public int Quest_Level_Up_Down = 3;
    public int Quest_View_Count = 10;

    private float m_Card_Alpha = 0.6f;

    public int m_iIn_Scroll_Move_Count = 3;
    public int m_iOther_Scroll_Move_Count = 4;
    public int m_iOut_Scroll_Move_Count = 3;

    /// <summary>
    /// Untyped ArrayLists hold elements as object, so any code reading them must cast each element
    /// back to its real type.
    /// </summary>
    public ArrayList m_Card_Array = new ArrayList();
    public ArrayList m_Temp_Array = new ArrayList();





    /// <summary>
    /// Prefab templates filled in Awake through Resources.Load followed by an as-cast. A wrong path
    /// or a non-GameObject asset leaves the field null without raising an error, so the failure
    /// only surfaces when something tries to instantiate from it.
    /// </summary>
    GameObject r_Corp_Scroll_Item;

    GameObject r_Build_Business_Scroll_Item;
    GameObject r_Build_Barrack_Scroll_Item;
    GameObject r_Build_Circle_Scroll_Item;
    GameObject r_Build_Deco_Scroll_Item;
    GameObject r_Build_Farm_Scroll_Item;
    GameObject r_Build_Population_Scroll_Item;
    GameObject r_Build_Strategy_Scroll_Item;
    GameObject r_Build_Scroll_Item;


    GameObject r_Map_Scroll_Item;

    GameObject r_Inven_Soldier_Scroll_Item;
    GameObject r_Hero_Scroll_Item;
    GameObject r_Unit_Scroll_Item;
    GameObject r_Inven_Item_Scroll_Item;
    GameObject r_Honor_Shop_Scroll_Item;

	GameObject r_Battle_Arena_Scroll_Item;

    GameObject r_Battle_Lobby_Scroll_Item;
    GameObject r_Make_Soldier_Scroll_Item;


    GameObject r_Magic_Scroll_Item;
    GameObject r_Magic_Up_Scroll_Item;
    GameObject r_HiddenBattleArmyInfo_Scroll_Item;

    GameObject r_Magic_Setting_Scroll_Item;

	GameObject r_Army_Setting_Scroll_Item;
	GameObject r_Unit_Hero_Setting_Scroll_Item;
    GameObject r_Setting_Unit_Scroll_Item;
	

    GameObject r_Quest_Scroll_Item;
    GameObject r_Cash_Scroll_Item;

    GameObject r_Train_Center_Scroll_Item;
    GameObject r_Alliance_Scroll_Item;

	GameObject r_FriendList_Scroll_Item;
	GameObject r_Post_Scroll_Item;
	GameObject r_Post_Present_Scroll_Item;

	GameObject r_Story_Stage_Scroll_Item;

    GameObject r_GaCha_Scroll_Item;

    GameObject r_Story_Stage_Scroll_Item_2;


    GameObject r_Upgrede_Center_Unit_Scroll_Item;
    GameObject r_Upgrede_Center_Material_Scroll_Item;
	GameObject r_Upgrade_Center_Evolve_Scroll_Item;

    GameObject r_PVP_Scroll_Item;

    GameObject r_Friend_Invite_Reward_Scroll_Item;
	GameObject r_Friend_Invite_Case_Scroll_Item;
	GameObject r_Friend_Invite_Card_Scroll_Item;

    GameObject m_obj_Honor_Menu_bot_RankItem;
	
	
	
	
	
    /// <summary>
    /// Scene references filled by the child-name search in Awake. Each stays null when no active
    /// child has the exact matching name.
    /// </summary>
    GameObject m_obj_In_Frame;
    GameObject m_obj_In_Grid;
    GameObject m_obj_In_Menu;
		
	GameObject m_obj_Out_Frame;
    GameObject m_obj_Out_Grid;
    GameObject m_obj_Out_Menu;
	
	GameObject m_obj_Friend_Menu;

	GameObject m_obj_Friend_Frame;
	GameObject m_obj_Friend_Grid;
	GameObject m_obj_Friend_Add_Frame;
	GameObject m_obj_Friend_Add_Grid;
	GameObject m_obj_Friend_Invite_Frame;
	GameObject m_obj_Friend_Invite_Grid;
	
	GameObject m_obj_Friend_Invite_Count_Frame;
	GameObject m_obj_Friend_Invite_Count_Grid;
    
    GameObject m_obj_Setting_Hero_Frame;
    GameObject m_obj_Setting_Hero_Grid;
    GameObject m_obj_Setting_Second_Hero_Arena_Frame;
    GameObject m_obj_Setting_Second_Hero_Arena_Grid;
	GameObject m_obj_Setting_Friend_Arena_Frame;
	GameObject m_obj_Setting_Friend_Arena_Grid;
	GameObject m_obj_Setting_Friend_Frame;
	GameObject m_obj_Setting_Friend_Grid;
    GameObject m_obj_Setting_Unit_Frame;
    GameObject m_obj_Setting_Unit_Grid;


	GameObject m_obj_Post_Frame;
	GameObject m_obj_Post_Grid;

    GameObject m_obj_Upgrade_Hero_Frame;
    GameObject m_obj_Upgrade_Hero_Grid;
    GameObject m_obj_Upgrade_Hero_Evolve_Frame;
    GameObject m_obj_Upgrade_Hero_Evolve_Grid;
    
	GameObject m_obj_Upgrade_Material_Frame;
    GameObject m_obj_Upgrade_Material_Grid;

	GameObject m_obj_Upgrade_Evolve_Frame;
    GameObject m_obj_Upgrade_Evolve_Grid;
    
	
	
	
	
	
	GameObject m_obj_Scenario_Scroll_Frame;
    GameObject m_obj_Scenario_Scroll_Grid;

	

    GameObject m_obj_Unit_Inven_Scroll_Frame;
    GameObject m_obj_Unit_Inven_Scroll_Grid;

    GameObject m_obj_Unit_Make_Scroll_Frame;
    GameObject m_obj_Unit_Make_Scroll_Grid;


    GameObject m_obj_Hero_In_Scroll_Frame;
    GameObject m_obj_Hero_In_Scroll_Grid;

	
    GameObject m_obj_Item_Scroll_Frame;
    GameObject m_obj_Item_Scroll_Grid;




    GameObject m_obj_Game_Friend_Scroll_Frame;
    GameObject m_obj_Game_Friend_Scroll_Grid;

	GameObject m_obj_PVP_Scroll_Frame;
	GameObject m_obj_PVP_Scroll_Grid;

    GameObject m_obj_Battle_Hero_Scroll_Frame;
    GameObject m_obj_Battle_Hero_Scroll_Grid;

    GameObject m_obj_Honor_Frame;
    GameObject m_obj_Honor_Grid;

    GameObject m_obj_GaCha_Frame;
    GameObject m_obj_GaCha_Grid;

    GameObject m_obj_Help_Frame;

	/// <summary>
	/// Awake does not set this public field, so it has to be assigned in the Inspector or by other
	/// code.
	/// </summary>
	public GameObject m_obj_Ranking_Frame;
	
	
	
	
    GameObject m_obj_Menu_Bot_Hornor_Rank_Frame;
    GameObject m_obj_Menu_Bot_Hornor_Rank_Grid;

	
	
	
    /// <summary>
    /// Created at construction so callers can add to them without a null check, even before Awake
    /// has run.
    /// </summary>
    public ArrayList m_Make_Unit_Array = new ArrayList();
    public ArrayList m_Upgrade_Hero_Array = new ArrayList();
    public ArrayList m_Upgrade_Hero_Evolve_Array = new ArrayList();

    private ArrayList m_Unit_Equip_Setting_Image_Array = new ArrayList();
    private ArrayList m_UserHiddenInfo = new ArrayList();
    private ArrayList m_HiddenUserUnitSlot = new ArrayList();
    private ArrayList m_HiddenUserUnitInfoList = new ArrayList();
	
    /// <summary>
    /// Starts as NONE until other code sets a tab.
    /// </summary>
    private CashManager.CASH_TAB NowCashTap = CashManager.CASH_TAB.NONE;

    /// <summary>
    /// These slot objects and lists exist from construction onward, independent of Awake, so they
    /// are never null on a live component unless reassigned.
    /// </summary>
    private EquipUnitSlot m_Hero_Equip_Info = new EquipUnitSlot();
    private EquipUnitSlot m_Alliance_Equip_Info = new EquipUnitSlot();
    private List<EquipUnitSlot> m_Unit_Equip_InfoList = new List<EquipUnitSlot>();
    private List<EquipUnitSlot> m_Arena_Hero_Equip_InfoList = new List<EquipUnitSlot>();
    private EquipUnitSlot m_Arena_Friend_Equip_Info = new EquipUnitSlot();

	/// <summary>
	/// This empty list only matters before Awake finishes, because the last line of Awake replaces
	/// it with the table manager's result.
	/// </summary>
	private List<BuildTable> m_BuildTableDeco = new List<BuildTable> ();
	/// <summary>
	/// Unity calls this once per component, before Start; it also runs inside AddComponent when the
	/// instance getter creates the object. The order is prefab loads, then the child search, then
	/// the table fetch, so the table manager is first reached here.
	/// </summary>
	void Awake()
	{
		// Resources.Load paths are relative to a Resources folder and carry no file extension;
		// they must match the asset paths in the project exactly.
		r_Make_Soldier_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]31_Soldier") as GameObject;
		r_Corp_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]32_Corp") as GameObject;
		r_Quest_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]35_Quest") as GameObject;
		r_Cash_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]41_Goods") as GameObject;
		r_Inven_Item_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]42_Item") as GameObject;
		r_Honor_Shop_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]42_Item_honor") as GameObject;
		r_Inven_Soldier_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Inven_unit") as GameObject;
		r_Hero_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;
        r_Unit_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Unit_(fix)") as GameObject;
		r_Build_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building") as GameObject;
		r_Build_Business_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_business") as GameObject;
		r_Build_Barrack_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_barrack") as GameObject;
		r_Build_Circle_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_circle") as GameObject;
		r_Build_Deco_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_deco") as GameObject;
		r_Build_Farm_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_farm") as GameObject;
		r_Build_Population_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_population") as GameObject;
		r_Build_Strategy_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]44_Building_Strategy") as GameObject;
		r_Map_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]45_Map") as GameObject;
        r_Battle_Arena_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]50_Battle_arena") as GameObject;
		r_Battle_Lobby_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]51_Battle_friend") as GameObject;
		r_HiddenBattleArmyInfo_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]52_Battle_User_Army") as GameObject;
		r_Army_Setting_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]53_Soldier_Setting") as GameObject;
		r_Unit_Hero_Setting_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]53_Soldier_Setting_alliance") as GameObject;
		r_Setting_Unit_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]31_Soldier_(new)") as GameObject;
		r_Alliance_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]61_Alliance_list") as GameObject;
		r_FriendList_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]61_Friend_list") as GameObject;
		r_Post_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]63_Post") as GameObject;
		r_Post_Present_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]63_Present") as GameObject;
		r_Story_Stage_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]65_Story_Stage") as GameObject;
		r_GaCha_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]66_GaCha") as GameObject;
		// These loads, down to the honor list item, read from a different directory than the card
		// prefabs above, so moving one group does not affect the other.
		r_Story_Stage_Scroll_Item_2 = Resources.Load("Prefab/UI_Prefrb/scenario_list_(new)") as GameObject;
        r_Upgrede_Center_Unit_Scroll_Item = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/Upgrade_Unit_List") as GameObject;
	    r_Upgrede_Center_Material_Scroll_Item = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/Upgrade_Meterial_List") as GameObject;
	    r_Upgrade_Center_Evolve_Scroll_Item = Resources.Load("Prefab/UI_Prefrb/06_Upgrade_Center/Upgrade_Evolve_List") as GameObject;
        r_PVP_Scroll_Item = Resources.Load("Prefab/UI_Prefrb/05_PVP/[PVP]_card_list") as GameObject;
		r_Friend_Invite_Reward_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]62_Friend_invite_reward") as GameObject;
		r_Friend_Invite_Case_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]62_Friend_invite_case") as GameObject;
		r_Friend_Invite_Card_Scroll_Item = Resources.Load("Prefab/UI/Card_Prefab/[Card]62_Friend_invite_card") as GameObject;
		// This holds a loaded prefab even though it uses the m_obj_ prefix, which elsewhere marks
		// objects found in the scene.
		m_obj_Honor_Menu_bot_RankItem = Resources.Load("Prefab/UI_Prefrb/07_honor/honor_bot_list") as GameObject;
		
		// By default GetComponentsInChildren returns only active objects and includes this
		// object's own Transform. A panel that is inactive when Awake runs is not found, and its
		// field stays null.
		Transform[] _transform = GetComponentsInChildren<Transform>();
		// Each transform is tested against every name with no early exit. If two active children
		// share a name, the one later in the returned order overwrites the earlier match.
		foreach (Transform _trans in _transform)
		{
			// Comparisons use exact, case-sensitive string equality, so renaming a scene object
			// silently breaks its lookup.
			if(_trans.name == "In_Scroll_Panel"  ) { m_obj_In_Frame = _trans.gameObject; }
			if(_trans.name == "In_Scroll_Grid"   ) { m_obj_In_Grid = _trans.gameObject; }
			if(_trans.name == "In_Menu_Bar"      ) { m_obj_In_Menu = _trans.gameObject; }
			
			if(_trans.name == "Out_Scroll_Panel" ) { m_obj_Out_Frame = _trans.gameObject; }
			if(_trans.name == "Out_Scroll_Grid"  ) { m_obj_Out_Grid = _trans.gameObject; }
			if(_trans.name == "Out_Menu_Bar"     ) { m_obj_Out_Menu = _trans.gameObject; }
			
			
			
			
			// A Friend menu bar is matched here, but no child name in this loop assigns the
			// Friend_Add frame or grid fields, so those stay null after Awake.
			if(_trans.name == "Friend_Scroll_Panel"  ) { m_obj_Friend_Frame = _trans.gameObject; }
			if(_trans.name == "Friend_Scroll_Grid"  ) { m_obj_Friend_Grid = _trans.gameObject; }
			if(_trans.name == "Friend_Menu_Bar"     ) { m_obj_Friend_Menu = _trans.gameObject; }
			
	
			if(_trans.name == "Friend_Invite_Scroll_Panel"  ) { m_obj_Friend_Invite_Frame = _trans.gameObject; }
			if(_trans.name == "Friend_Invite_Scroll_Grid"  ) { m_obj_Friend_Invite_Grid = _trans.gameObject; }
			
			if(_trans.name == "Friend_Invite_Count_Scroll_Panel"  ) { m_obj_Friend_Invite_Count_Frame = _trans.gameObject; }
			if(_trans.name == "Friend_Invite_Count_Scroll_Grid"  ) { m_obj_Friend_Invite_Count_Grid = _trans.gameObject; }
			
			
			if(_trans.name == "Setting_Friend_Arena_Scroll_Panel"  ) { m_obj_Setting_Friend_Arena_Frame = _trans.gameObject; }
			if(_trans.name == "Setting_Friend_Arena_Scroll_Grid"  ) { m_obj_Setting_Friend_Arena_Grid = _trans.gameObject; }

            if (_trans.name == "Setting_Second_Hero_Arena_Scroll_Panel") { m_obj_Setting_Second_Hero_Arena_Frame = _trans.gameObject; }
            if (_trans.name == "Setting_Second_Hero_Arena_Scroll_Grid") { m_obj_Setting_Second_Hero_Arena_Grid = _trans.gameObject; }

			if(_trans.name == "Setting_Friend_Scroll_Panel"  ) { m_obj_Setting_Friend_Frame = _trans.gameObject; }
			if(_trans.name == "Setting_Friend_Scroll_Grid"  ) { m_obj_Setting_Friend_Grid = _trans.gameObject; }

            if (_trans.name == "Setting_Hero_Scroll_Panel") { m_obj_Setting_Hero_Frame = _trans.gameObject; }
            if (_trans.name == "Setting_Hero_Scroll_Grid") { m_obj_Setting_Hero_Grid = _trans.gameObject; }

            if (_trans.name == "Setting_Unit_Scroll_Panel") { m_obj_Setting_Unit_Frame = _trans.gameObject; }
            if (_trans.name == "Setting_Unit_Scroll_Grid") { m_obj_Setting_Unit_Grid = _trans.gameObject; }



			if(_trans.name == "Post_Scroll_Panel"  ) { m_obj_Post_Frame = _trans.gameObject; }
			if(_trans.name == "Post_Scroll_Grid"  ) { m_obj_Post_Grid = _trans.gameObject; }
			
			
			if(_trans.name == "GaCha_Scroll_Panel") { m_obj_GaCha_Frame = _trans.gameObject; }
			if(_trans.name == "GaCha_Scroll_Grid") { m_obj_GaCha_Grid = _trans.gameObject; }

            if(_trans.name == "Help_Scroll_Panel") { m_obj_Help_Frame = _trans.gameObject; }
			
			// Upgrade panels are matched without the Scroll_ segment the other panels use, so
			// these names must be kept exactly as written in the scene.
			if(_trans.name == "Upgrade_Hero_Panel") { m_obj_Upgrade_Hero_Frame = _trans.gameObject; }
            if (_trans.name == "Upgrade_Hero_Grid") { m_obj_Upgrade_Hero_Grid = _trans.gameObject; }
            if (_trans.name == "Upgrade_Hero_Evolve_Panel") { m_obj_Upgrade_Hero_Evolve_Frame = _trans.gameObject; }
            if (_trans.name == "Upgrade_Hero_Evolve_Grid") { m_obj_Upgrade_Hero_Evolve_Grid = _trans.gameObject; }
            
			if(_trans.name == "Upgrade_Material_Panel") { m_obj_Upgrade_Material_Frame = _trans.gameObject; }
			if(_trans.name == "Upgrade_Material_Grid") { m_obj_Upgrade_Material_Grid = _trans.gameObject; }

            if(_trans.name == "Upgrade_Evolve_Panel") { m_obj_Upgrade_Evolve_Frame = _trans.gameObject; }
			if(_trans.name == "Upgrade_Evolve_Grid") { m_obj_Upgrade_Evolve_Grid = _trans.gameObject; }
			
			
			
			if(_trans.name == "Scenario_Scroll_Panel") { m_obj_Scenario_Scroll_Frame = _trans.gameObject; }
			if(_trans.name == "Scenario_Scroll_Grid") { m_obj_Scenario_Scroll_Grid = _trans.gameObject; }




            if (_trans.name == "Unit_Inven_Scroll_Panel"  ) { m_obj_Unit_Inven_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "Unit_Inven_Scroll_Grid"   ) { m_obj_Unit_Inven_Scroll_Grid = _trans.gameObject; }

            if (_trans.name == "Unit_Make_Scroll_Panel"   ) { m_obj_Unit_Make_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "Unit_Make_Scroll_Grid"    ) { m_obj_Unit_Make_Scroll_Grid = _trans.gameObject; }




            // The Hero panel and grid names here map onto fields that carry an In_ segment, so the
            // field names and child names differ.
            if (_trans.name == "Hero_Scroll_Panel"  ) { m_obj_Hero_In_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "Hero_Scroll_Grid"   ) { m_obj_Hero_In_Scroll_Grid = _trans.gameObject; }
			
			
            if (_trans.name == "Item_Scroll_Panel"  ) { m_obj_Item_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "Item_Scroll_Grid"   ) { m_obj_Item_Scroll_Grid = _trans.gameObject; }


            
            if(_trans.name == "Game_Friend_Scroll_Panel"  ) { m_obj_Game_Friend_Scroll_Frame = _trans.gameObject; }
            if(_trans.name == "Game_Friend_Scroll_Grid"   ) { m_obj_Game_Friend_Scroll_Grid = _trans.gameObject; }

            if (_trans.name == "PVP_Scroll_Panel"  ) { m_obj_PVP_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "PVP_Scroll_Grid"   ) { m_obj_PVP_Scroll_Grid = _trans.gameObject; }
			
            if (_trans.name == "Battle_Hero_Scroll_Panel") { m_obj_Battle_Hero_Scroll_Frame = _trans.gameObject; }
            if (_trans.name == "Battle_Hero_Scroll_Grid") { m_obj_Battle_Hero_Scroll_Grid = _trans.gameObject; }

            if (_trans.name == "Honor_1_Scroll_Panel") { m_obj_Honor_Frame = _trans.gameObject; }
            if (_trans.name == "Honor_1_Scroll_Grid") { m_obj_Honor_Grid = _trans.gameObject; }

            
            
            
			// The frame name begins with an upper-case letter and the grid name with a lower-case
			// one, and both must match the scene with that casing.
			if(_trans.name == "Hornor_bot_ranking_frame")m_obj_Menu_Bot_Hornor_Rank_Frame = _trans.gameObject;
			if(_trans.name == "hornor_ranking_grid")m_obj_Menu_Bot_Hornor_Rank_Grid = _trans.gameObject;

		}
		// This runs after the child search, and it requires TableManager.instance to return a
		// usable object at Awake time; the returned reference replaces the list created at
		// construction.
		m_BuildTableDeco = TableManager.instance.GetBuildListTable ();
	}
}
