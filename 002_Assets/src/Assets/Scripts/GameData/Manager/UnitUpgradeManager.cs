/*
 * Drives the upgrade center screen. It keeps one hero chosen for upgrade, a numbered list of
 * material slots the player toggles on and off, and a parsed list of evolve requirements, and it
 * turns them into slot widgets, cost and exp labels, and strengthen or evolve packets.
 * Set_Open_Upgrade_Center_Frame has to run first, because nearly every other method reaches the
 * UpGrade_Frame component through m_Upgrade_Center_Frame. For upgrading, Select_Upgrade_Unit_Info
 * copies the hero in, the two Select_Material_*_Setting methods toggle entries in
 * m_Material_Item_List, Refresh_Matalrial redraws, Hero_Upgrade_Button checks coin and sends, and
 * Hero_UpGrade_After_Setting clears the list. For evolving, HeroGrowthSetting parses the hero's
 * growth row, Refresh_HeroGrowth_Matalrial measures owned items against it, Select_Evolve_Unit
 * assigns units and Check_HeroGrowth sends; widgets spawned along the way stay in m_Upgarde_Array
 * until Destroy_Card removes them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UnitUpgradeManager : MonoBehaviour
{
    private static UnitUpgradeManager s_Instance = null;
    /// <summary>
    /// Lazily resolves the single instance. The first read looks for an existing UnitUpgradeManager
    /// in the scene and, if none is found, creates a new GameObject carrying one; later reads
    /// return the cached reference.
    /// </summary>
    public static UnitUpgradeManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UnitUpgradeManager)) as UnitUpgradeManager;
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("UnitUpgradeManager");
                    s_Instance = go.AddComponent(typeof(UnitUpgradeManager)) as UnitUpgradeManager;
                }
            }
            return s_Instance;
        }
    }
	
	private void OnApplicationQuit()
	{
		// Clears the static reference when the application quits, so nothing keeps pointing at
		// this component afterwards.
		s_Instance = null;
	}
	
	/// <summary>
	/// Instance of the upgrade center prefab created by Set_Open_Upgrade_Center_Frame; it is null
	/// until then, and every method that calls GetComponent&lt;UpGrade_Frame&gt;() on it depends on
	/// it being set.
	/// </summary>
	private GameObject m_Upgrade_Center_Frame	= null;
	private GameObject m_Material_Item_Slot = null;
	
	private bool		b_ProgressBar			= false;
	private float		m_ProgressBar_Time		= 0f;
	private float		m_ProgressBar_SoundTime	= 0f;
	/// <summary>
	/// These two are taken from the frame's exp bar and level widgets each time the frame is
	/// opened.
	/// </summary>
	private GameObject	m_ProgressBar_Obj		= null;
	private GameObject	m_ProgressBar_Level		= null;
	private int			m_ProgressBar_Diff_Count	= 0;
	
	/// <summary>
	/// Icon cases, item images, unit cards and selection marks that Refresh_Matalrial and
	/// Refresh_HeroGrowth_Matalrial spawn into slots are added here, so Destroy_Card can remove
	/// them in one sweep; the frame and popup instances are not tracked here.
	/// </summary>
	private ArrayList	m_Upgarde_Array	= new ArrayList();
	private ArrayList	m_Effect_Array	= new ArrayList();
	
	/// <summary>
	/// Result grade of a strengthen; Hero_UpGrade_After_Setting passes it unchanged to the frame's
	/// EffectSetting.
	/// </summary>
	public enum STRENGTH_TYPE
	{
		SUCCESS					= 0,
		BIG_SUCCESS				= 1,
		GREATE_SUCCESS			= 2,
		EXCELLENT_SUCCESS		= 3,
	};
	
	/// <summary>
	/// The numeric values travel in packets: GetUpgradeMaterialList and Check_HeroGrowth cast them
	/// to int for MaterialDto.iMaterialType. MAT_NONT marks an empty evolve slot or an unfilled
	/// upgrade slot.
	/// </summary>
	public enum MATERIAL_TYPE
	{
		MAT_NONT   	= 1,	// 빈 슬롯
		MAT_UNIT		= 2,	// 캐릭터
		MAT_ITEM		= 4,	// 아이템
	}
	
	/// <summary>
	/// Selects between the strengthen tab and the evolve tab; it is stored in m_UC_Type and passed
	/// to the frame when switching tabs or playing effects.
	/// </summary>
	public enum UPGRADE_TYPE
	{
		HERO_NONE				= 0,   // None
		HERO_UPGRADE			= 1,   // 유닛 업글
		HERO_EVOLVE				= 2,	// 유닛 진화
	};
	
	/// <summary>
	/// One chosen upgrade material. Matrial_Type decides whether Material_ItemInfo or
	/// Material_HeroInfo is meaningful, and Material_Slot_Object is the scroll entry that was
	/// clicked, used later to toggle its Select_Mark and number label.
	/// </summary>
	public class MaterialList
	{
		public MATERIAL_TYPE 		Matrial_Type;				// 재료 슬롯 타입 
		public GameObject			Material_Slot_Object;		// 재료 슬롯 그래픽
		public ItemManager.ItemDto 	Material_ItemInfo = new ItemManager.ItemDto();		// 재료 아이템 정보
		public ArmyManager.UnitDto  Material_HeroInfo = new ArmyManager.UnitDto();			// 재료 히어로 정보
	}
	
	public class EvolveList
	{
		public MATERIAL_TYPE 		Matrial_Type;				// 재료 슬롯 타입 
		public bool                 EquipFlag = false;          // 장착되었는지 체크 합시다.
		public ItemManager.ItemDto 	Material_ItemInfo = new ItemManager.ItemDto();		// 재료 아이템 정보
		public ArmyManager.UnitDto  Material_HeroInfo = new ArmyManager.UnitDto();			// 재료 히어로 정보
	}
	
	public class ProgressInfo
	{
		public int Hero_Before_Level		 	    = 0;		// 원래 레벨
		public int Hero_Before_Exp				    = 0;		// 원래 경험치
		public int Hero_Upgrade_Level		  	     = 0;		// 강화후 레벨
		public int Hero_Upgrade_Exp				    = 0;		// 강화후 경험치
		public int Hero_Upgrade_Finish_Exp		    = 0;		  // 다음 레벨까지 경험치
	}
	
	/// <summary>
	/// Order matters: entry i is drawn into the widget named slot_0 followed by i+1 and labelled
	/// i+1 on its scroll entry. The select methods add only while the count is below the user's
	/// iMaterialSlotNumber.
	/// </summary>
	private List<MaterialList> m_Material_Item_List = new List<MaterialList>();
	/// <summary>
	/// Evolve requirements parsed from the hero's growth table; index i maps to slot_0 followed by
	/// i+1 in the frame, the same way as for upgrade materials.
	/// </summary>
	private List<HeroGrowthList>	m_HeroGrowthList = new List<HeroGrowthList>();
	
	/// <summary>
	/// Held hero being upgraded or evolved. An iStaticUnitId above zero is the test
	/// Refresh_Matalrial and Hero_Upgrade_Button use to decide whether a hero is selected, and
	/// UpGrade_Data_Clear resets it to zero.
	/// </summary>
	private ArmyManager.UnitDto 		m_Upgrade_Hero_Info = new ArmyManager.UnitDto();
	/// <summary>
	/// Result of the last Next_Level call, read back by GetNextLevel without recomputing.
	/// </summary>
	private int 						m_Next_Level = 0;
	
	/// <summary>
	/// Predicts the level the hero would reach after consuming the current materials. It sums the
	/// exp of all materials, turns the hero's position into a cumulative exp total using the hero's
	/// exp table rows, and then finds the row pair that brackets the combined total. Example:
	/// mastery 3, row 2 sum 300 and current exp 50 give 350; materials worth 200 make 550; with row
	/// 3 sum 500 and row 4 sum 800, the loop matches at i = 3 and returns 4. If no row pair
	/// brackets the total, the result stays 0.
	/// </summary>
	public int Next_Level()
	{
		// MY_LV holds the hero's current exp, not its level; it is added to the cumulative sum
		// below.
		int MY_LV 	= (int)m_Upgrade_Hero_Info.iUnitExp;
		int ADD_EXP = 0;
		// Reset first, so an earlier result is not returned when no row matches.
		m_Next_Level = 0;
		
		// Item materials add iItemExp from the drop item table and unit materials add iUnitExp
		// from their unit table; entries of any other type add nothing.
		for(int i = 0 ; i < m_Material_Item_List.Count ; i++)
		{
			// 아이템 경험치 계산
			if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
			{
				ItemManager.DropItemTable tmptable = ItemManager.instance.FindDropItemCacheInfo(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId);
				ADD_EXP += tmptable.iItemExp;
			}
			// 영웅 경험치 계산
			else if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
			{
				UnitTable 	HeroTable = null;
					
				HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Material_Item_List[i].Material_HeroInfo.iStaticUnitId);
					
				ADD_EXP += HeroTable.iUnitExp;

			}
		}
		
		UnitTable 	Upgrade_HeroTable = null;
		int LEVEL_CAP = 0;
		
		Upgrade_HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Upgrade_Hero_Info.iStaticUnitId);
		
		// At mastery 1 the cumulative base is the hero's exp alone. At higher mastery it is the
		// iLVupEXPSum of row mastery-1 plus the exp already earned in the current level.
		if(m_Upgrade_Hero_Info.iUnitMastery == 1)
			LEVEL_CAP = m_Upgrade_Hero_Info.iUnitExp;
		else
			LEVEL_CAP = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType,m_Upgrade_Hero_Info.iUnitMastery-1).iLVupEXPSum + MY_LV;
		
		int tmpExp = LEVEL_CAP + ADD_EXP;
		
		// Row iMaxLv-1 holds the cumulative exp at the level cap, and reaching it sets the result
		// straight to iMaxLv.
		HeroExpTable	HeroLimitExp = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType,Upgrade_HeroTable.iMaxLv-1);
		
		if(HeroLimitExp.iLVupEXPSum <= tmpExp)
		{
			m_Next_Level = Upgrade_HeroTable.iMaxLv;
		}
		else
		{
			int start = 0;
			
			// The scan starts at row mastery-1, except at mastery 1, where it starts at row 1.
			// Each step reads rows i and i+1, so the last step reads row iMaxLv.
			if(m_Upgrade_Hero_Info.iUnitMastery == 1 )
			start = m_Upgrade_Hero_Info.iUnitMastery;
			else
			start = m_Upgrade_Hero_Info.iUnitMastery - 1;
				
			for(int i = start ; i < Upgrade_HeroTable.iMaxLv ; i++)
			{
				HeroExpTable	ExpHeroTable = null;
					
				ExpHeroTable = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType,i);
				HeroExpTable	ExpHeroTableNext = null;
					
				ExpHeroTableNext = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType,i+1);
					
				// 경험치 산출★
				if(ExpHeroTable.iLVupEXPSum <= tmpExp && ExpHeroTableNext.iLVupEXPSum > tmpExp )
				{
					// A later matching pair overwrites an earlier one, so the last bracketing row
					// decides the result.
					m_Next_Level = i+1 ;
				}
			}
		}
		
		return m_Next_Level;
	}
	 
	// UpGrade_Frame을 불러옵니다.
	public void Set_Open_Upgrade_Center_Frame()
	{
		GameObject BarFrame 			= Ui_Link.instance.m_Bar_Frame;
		GameObject Upgrade_Center_Frame = Ui_Link.instance.m_UpgradeCenter_Frame;

		// Setting transform.parent keeps the world position, so the prefab's own local position
		// and scale are copied back afterwards to lay the copy out under the bar frame as
		// authored.
		m_Upgrade_Center_Frame = Instantiate(Upgrade_Center_Frame, new Vector3( 0,0, 0.0001f),Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		
		m_Upgrade_Center_Frame.transform.parent 		  = BarFrame.transform;
		m_Upgrade_Center_Frame.transform.localPosition  = Upgrade_Center_Frame.gameObject.transform.localPosition;
		m_Upgrade_Center_Frame.transform.localScale 	= Upgrade_Center_Frame.gameObject.transform.localScale;
		
		// The frame runs its own opening setup before its exp bar and level widgets are cached
		// here.
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Set_Open_Upgrade_Center_Frame();
		
		m_ProgressBar_Obj = m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().m_Upgrade_Exp_Bar;
	    m_ProgressBar_Level = m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().m_Upgrade_Level;
		
		// Once the frame is built it is registered with Ui_Link, and the upgrade scroll is reset
		// and then created for the upgrade center.
		Ui_Link.instance.Set_Card(m_Upgrade_Center_Frame);
		Game_Ui_Controller.instance.Reset_Upgrade_Scroll();
		
		
		Total_Scroll_Manager.instance.Create_Upgrade_Center_Upgrade_Scroll_Frame();
		
	}

	// 유닛 와꾸 슬롯 클릭시 강화 유닛으로 지정합니다.
	public void Select_Upgrade_Unit_Info(ArmyManager.UnitDto Unit_Info, UPGRADE_TYPE UG_TYPE = UPGRADE_TYPE.HERO_UPGRADE)
	{
		// Widgets drawn for the previous hero's materials are destroyed before the new hero's data
		// replaces it.
		Destroy_Card();
		
		// Fields are copied one by one into the held DTO instead of keeping the caller's object,
		// so only the fields listed here change; any other field keeps whatever value it had
		// before.
		m_Upgrade_Hero_Info.iStaticUnitId     = Unit_Info.iStaticUnitId;
		m_Upgrade_Hero_Info.iUnitNumber 	  = Unit_Info.iUnitNumber;
		m_Upgrade_Hero_Info.iUnitMastery      = Unit_Info.iUnitMastery;
		
		m_Upgrade_Hero_Info.iUnitId           = Unit_Info.iUnitId;
		m_Upgrade_Hero_Info.iUnitExp          = Unit_Info.iUnitExp;
		m_Upgrade_Hero_Info.iUnitAddAtt       = Unit_Info.iUnitAddAtt;
		m_Upgrade_Hero_Info.iUnitAddSpell     = Unit_Info.iUnitAddSpell;
		m_Upgrade_Hero_Info.iUnitAddHp        = Unit_Info.iUnitAddHp;
		m_Upgrade_Hero_Info.iUnitAddSpd       = Unit_Info.iUnitAddSpd;

		// The tab type defaults to HERO_UPGRADE and is forwarded to the frame's Set_Select_Hero.
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Set_Select_Hero(UG_TYPE);
	}
	
	/// <summary>
	/// Parsing has to come before the refresh, which walks m_HeroGrowthList. The result is true
	/// when the refresh finds an item requirement that owned items do not cover; unit requirements
	/// never affect it.
	/// </summary>
	public bool Set_Select_Hero_Evolve_Item_Setting()
	{
		HeroGrowthSetting();
		return Refresh_HeroGrowth_Matalrial();
	}
	
	
	public void Select_Hero_View_Material()
	{
		// Running effects are cleared before the frame switches to the material selection view.
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Destroy_Effect();	
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Set_Select_Upgrade();
	}
	
	
	// 유닛 와꾸 슬롯 클릭시 강화 유닛으로 지정하기로 한 것 취소합니다. 
	public void Select_Hero_Cancel(UPGRADE_TYPE UC_Type)
	{
		// Same order as above: effects are cleared before the frame undoes the selection for the
		// given tab.
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Destroy_Effect();
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Set_Select_Hero_Cancel(UC_Type);
	}
	
	
	// 강화유닛에 넣는 재료 슬롯 장비 리스트
	public List<MaterialList> Get_Equip_Material_List()
	{
		// Returns the live list, so changes made by the caller change this manager's material
		// state too.
		return m_Material_Item_List;
	}
	
	// 유닛중 재료가 될 유닛을 선택하였어요
	public void Select_Material_Unit_Setting(GameObject obj, ArmyManager.UnitDto UnitInfo) 
	{
		// Toggles a unit as material. A unit already in the list, matched by both static id and
		// unique id, is removed and its Select_Mark hidden. Otherwise it is appended with its mark
		// shown, but only while the list is shorter than the user's slot count, so a click on a
		// full list changes nothing. If several entries matched, the last one found would be
		// removed.
		int count  = 0;
		bool hit_flag = false;
		int maxslot = UserManager.instance.UserInfoValue.iMaterialSlotNumber;
		
		for(int i = 0; i < m_Material_Item_List.Count; i++)
		{
			if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
			{
				// Matching needs both ids, so two copies of the same unit type stay separate
				// materials.
				if(m_Material_Item_List[i].Material_HeroInfo.iStaticUnitId == UnitInfo.iStaticUnitId && 
		           m_Material_Item_List[i].Material_HeroInfo.iUnitId == UnitInfo.iUnitId)
				{ 
					count = i;
					hit_flag = true;
				}
			}
		}
		
		// 히트가 됬어요
		if(hit_flag)
		{
			// The mark is hidden on the slot object stored with the entry, not on the obj passed
			// in.
			Transform[]  child = m_Material_Item_List[count].Material_Slot_Object.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				if(obj_child.name == "Select_Mark")
				{
				  obj_child.gameObject.SetActive(false);
				}
			}

			// Removing shifts later entries down one index, which is why every number label is
			// rewritten below.
			m_Material_Item_List.RemoveAt(count);
			
			m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
		}
		else
		{
			// 히트 안됬어 추가 합니당
			if(maxslot > m_Material_Item_List.Count)
			{
				// 추가해 주자규 ㅎㅎ
				MaterialList _Slot = new MaterialList();
				
				_Slot.Material_Slot_Object = obj;
				_Slot.Material_HeroInfo    = UnitInfo;
				_Slot.Matrial_Type  	   = MATERIAL_TYPE.MAT_UNIT;
	
			    m_Material_Item_List.Add(_Slot);
				
				m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
				
				Transform[]  child = obj.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform obj_child in child)
				{
					if(obj_child.name == "Select_Mark")
					{
					  obj_child.gameObject.SetActive(true);
					}
				}
			}
		}
		
		// Renumbers the _text_select label of each remaining entry from 1 in list order; for
		// example, removing the second of three materials changes the former third entry's label
		// from 3 to 2.
		for(int i = 0; i < m_Material_Item_List.Count; i++)
		{
			Transform[]  child = m_Material_Item_List[i].Material_Slot_Object.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				if(obj_child.name == "_text_select")
				{
				 obj_child.GetComponent<UILabel>().text = (i+1).ToString();
				}
			}
		}
	}
	
	// 아이템 중 재료가 될 아이템을 선택하였어요.
	public void Select_Material_Item_Setting(GameObject obj, ItemManager.ItemDto ItemInfo)
	{
		// Same toggle as Select_Material_Unit_Setting, but for items. Entries are matched on
		// iStaticItemId and iItemId. A matched entry is removed with its Select_Mark hidden, or a
		// new one is added with the mark shown while fewer than iMaterialSlotNumber entries exist,
		// and the number labels are rewritten afterwards.
		int count  = 0;
		bool hit_flag = false;
		int maxslot = UserManager.instance.UserInfoValue.iMaterialSlotNumber;
		
		for(int i = 0; i < m_Material_Item_List.Count; i++)
		{
			if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
			{
				if(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId == ItemInfo.iStaticItemId &&
				   m_Material_Item_List[i].Material_ItemInfo.iItemId == ItemInfo.iItemId)
				{
					count = i;
					hit_flag = true;
				}
			}
		}
		
		// 히트가 됬어요
		if(hit_flag)
		{
			Transform[]  child = m_Material_Item_List[count].Material_Slot_Object.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				if(obj_child.name == "Select_Mark")
				{
				  obj_child.gameObject.SetActive(false);
				}
			}

			// As with units, removal shifts later entries, and the renumbering loop below keeps
			// the labels contiguous.
			m_Material_Item_List.RemoveAt(count);
			
			m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
		}
		else
		{
			// 히트 안됬어 추가 합니당
			if(maxslot > m_Material_Item_List.Count)
			{
				// 추가해 주자규 ㅎㅎ
				MaterialList _Slot = new MaterialList();
				
				_Slot.Material_Slot_Object = obj;
				_Slot.Material_ItemInfo    = ItemInfo;
				_Slot.Matrial_Type  	   = MATERIAL_TYPE.MAT_ITEM;
	
			    m_Material_Item_List.Add(_Slot);
				
				m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
				
				Transform[]  child = obj.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform obj_child in child)
				{
					if(obj_child.name == "Select_Mark")
					{
					  obj_child.gameObject.SetActive(true);
					}
				}
			}
		}
		
		for(int i = 0; i < m_Material_Item_List.Count; i++)
		{
			Transform[]  child = m_Material_Item_List[i].Material_Slot_Object.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				if(obj_child.name == "_text_select")
				{
				 obj_child.GetComponent<UILabel>().text = (i+1).ToString();
				}
			}
		}
	}
	

	
	// 강화재료 슬롯 정보를 갱신합니다
	public void Refresh_Matalrial()
	{
		// Redraws the material slots and, when a hero is held, the hero's level, cost and exp
		// widgets. The slot layout has eight positions: those up to iMaterialSlotNumber are open,
		// and the rest show the level from UpgradeCenterSlotTable needed to open them. This method
		// does not destroy earlier spawned widgets; they stay until Destroy_Card runs.
		int MATERIAL_SLOT_MAX 		= UserManager.instance.UserInfoValue.iMaterialSlotNumber;
		// HERO_LEVEL is the level Game_Ui_Controller reports, compared against each locked slot's
		// iOpenSlotLv.
		int HERO_LEVEL 				= Game_Ui_Controller.instance.GetLevel();
		int User_Coin 				= (int)Game_Ui_Controller.instance.GetCoin();

		//----------------------------------------------
		{
			// This first pass runs even when no hero is held. Example with 4 open slots and 1
			// material: positions 2 to 4 lose their lock icon and show the spend text, and
			// positions 5 to 8 show the spend text if HERO_LEVEL reaches their iOpenSlotLv,
			// otherwise a red Lv label with that level.
			Transform[]  child = m_Upgrade_Center_Frame.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				// 재료 가 등록되어있지 않는 슬롯을 빈칸으로 만들어 줍니다.
				for(int i = m_Material_Item_List.Count ; i < MATERIAL_SLOT_MAX ; i+=1)
				{
					if(obj_child.name == "_icon_lock_0" + (i+1).ToString())
					{
						obj_child.gameObject.SetActive(false);
					}
					
					if(obj_child.name == "_text_info_0" + (i+1).ToString())
					{
					     obj_child.gameObject.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(obj_child.gameObject);
					}
					
				}
				
				// 장착하지 않는 슬롯은 잠그고 슬롯 오픈 조건을 넣어줍니다.
				for(int i = MATERIAL_SLOT_MAX ; i < 8 ; i+=1)
				{
					if(obj_child.name == "_text_info_0" + (i+1).ToString())
					{
						// Slot table rows are looked up by zero-based position, so position 5 in
						// the UI reads row 4.
						UpgradeCenterSlotTable Slot_Info =  TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
						
						if(HERO_LEVEL >= Slot_Info.iOpenSlotLv)
						{
							obj_child.gameObject.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
							LocalizeManager.instance.SetLaocalizeFont(obj_child.gameObject);
						}
						else
						{
							obj_child.gameObject.GetComponent<UILabel>().text = "[C00000]Lv" + Slot_Info.iOpenSlotLv;
						}
						
					}
					
				}
				
			}
		}
		
		
		//----------------------------------------------
		if(m_Upgrade_Hero_Info.iStaticUnitId > 0)
		{
			// Everything from here needs a hero; with iStaticUnitId 0, only the slot labels above
			// are updated.
			UnitTable 		Upgrade_HeroTable = null;
			
			Upgrade_HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Upgrade_Hero_Info.iStaticUnitId);
			// The exp table row at the hero's current mastery supplies both iLVupEXP, shown as the
			// exp goal for this level, and iCost, the coin charged per material.
			HeroExpTable 	Upgrade_ExpTable  = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType,(int)m_Upgrade_Hero_Info.iUnitMastery);
			
			// tmpExp is the raw sum of material exp; the slot bonus from iSlotExpSum is only
			// displayed as a percentage and is not added here.
			int tmpExp = 0;
			
			for(int i = 0 ; i < m_Material_Item_List.Count ; i++)
			{
				// 아이템 경험치 계산
				if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
				{
					ItemManager.DropItemTable tmptable = ItemManager.instance.FindDropItemCacheInfo(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId);
					tmpExp += (int)tmptable.iItemExp;
				}
				// 영웅 경험치 계산
				if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
				{
					UnitTable 	HeroTable = null;
					
					HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Material_Item_List[i].Material_HeroInfo.iStaticUnitId);
					
					tmpExp += (int)HeroTable.iUnitExp;

				}
			}
			
			
			// Upgrade_Center_Frame UI를 놓고있는 곳에서 Child를 돌려요!
			Transform[]  child = m_Upgrade_Center_Frame.GetComponentsInChildren<Transform>(true);
			
			// The second pass repeats the slot labelling and then fills the hero widgets it finds
			// by child name.
			foreach(Transform obj_child in child)
			{
				
				// 재료 슬롯 까기
				for(int i = m_Material_Item_List.Count ; i < MATERIAL_SLOT_MAX ; i+=1)
				{
					if(obj_child.name == "_icon_lock_0" + (i+1).ToString())
					{
						obj_child.gameObject.SetActive(false);
					}
					
					if(obj_child.name == "_text_info_0" + (i+1).ToString())
					{
					     obj_child.gameObject.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
						LocalizeManager.instance.SetLaocalizeFont(obj_child.gameObject);
					}
					
				}
				
				// 장착하지 않는 슬롯은 잠그고 슬롯 오픈 조건을 넣어줍니다.
				for(int i = MATERIAL_SLOT_MAX ; i < 8 ; i+=1)
				{
					if(obj_child.name == "_text_info_0" + (i+1).ToString())
					{
						UpgradeCenterSlotTable Slot_Info =  TableManager.instance.GetUpgradeCenterSlotTableStaticID(i);
						
						if(HERO_LEVEL >= Slot_Info.iOpenSlotLv)
						{
							 obj_child.gameObject.GetComponent<UILabel>().text = "[686146]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_ITEM_SPEND);
							LocalizeManager.instance.SetLaocalizeFont(obj_child.gameObject);
						}
						else
						{
								obj_child.gameObject.GetComponent<UILabel>().text = "[C00000]Lv" + Slot_Info.iOpenSlotLv;
						}
						
					}
					
				}	
				
				if(obj_child.name == "_text_level")
				{
					obj_child.GetComponent<UILabel>().text = m_Upgrade_Hero_Info.iUnitMastery.ToString();

				}
				
				if(obj_child.name == "_text_state_info4")
				{
					// Cost is iCost times the number of materials, e.g. iCost 100 with 3 materials
					// gives 300; the number turns red unless the player's coin is greater than it.
					int Add_Cost = (int)Upgrade_ExpTable.iCost * m_Material_Item_List.Count;
					
					if(User_Coin > Add_Cost)
					{
						obj_child.GetComponent<UILabel>().text = Add_Cost.ToString();
					}
					else
					{
						obj_child.GetComponent<UILabel>().text = "[FF0000]" + Add_Cost.ToString();
					}
				}
				
				if(obj_child.name == "_text_exp")
				{
				   // Shown as current exp over the level's iLVupEXP, with the material exp in
				   // parentheses, e.g. "50 / 200(+300)".
				   obj_child.GetComponent<UILabel>().text = m_Upgrade_Hero_Info.iUnitExp.ToString() + " / " + Upgrade_ExpTable.iLVupEXP.ToString() + "(+" + tmpExp.ToString() + ")";
				}
				
				if(obj_child.name == "EXP_bar")
				{
					// The front bar shows current progress only. The back bar adds the material
					// exp and is capped at 1, so 50 current plus 300 added over 200 needed gives
					// 1.75, which is drawn as a full bar.
					float hero_exp = (float)m_Upgrade_Hero_Info.iUnitExp/(float)Upgrade_ExpTable.iLVupEXP;
					obj_child.GetComponent<UISlider>().sliderValue = hero_exp;
				}
				if(obj_child.name == "EXP_bar_Back")
				{
					float tmp_exp = (float)((int)m_Upgrade_Hero_Info.iUnitExp + (int)tmpExp)/(float)Upgrade_ExpTable.iLVupEXP;
					if(tmp_exp > 1.0f){
						tmp_exp = 1.0f;
					}
					obj_child.GetComponent<UISlider>().sliderValue = tmp_exp;
				}
				
				if(m_Material_Item_List.Count > 0)
				{
						
					if(obj_child.name == "Upgrade_text_info")
					{
						// Row count-1 of the slot table holds the bonus for using that many
						// materials. iSlotExpSum is a fraction, so 0.1 is shown as "(+10%)", and a
						// value of zero or less leaves the bonus out.
						UpgradeCenterSlotTable Slot_Info =  TableManager.instance.GetUpgradeCenterSlotTableStaticID(m_Material_Item_List.Count-1);
						
						if(Slot_Info.iSlotExpSum > 0.0f)
						{
							 obj_child.GetComponent<UILabel>().text = "Exp Up +" + tmpExp.ToString() + " (+" + Slot_Info.iSlotExpSum * 100.0f + "%)";
						}
						else
						{
							 obj_child.GetComponent<UILabel>().text = "Exp Up +" + tmpExp.ToString();
						}
					}
				}
				else
				{
					if(obj_child.name == "Upgrade_text_info")
					{
						obj_child.GetComponent<UILabel>().text = "Select Material Item";
						LocalizeManager.instance.SetLaocalizeFont(obj_child.gameObject);
					}
				}
			}
			
			
			// For each filled position, the matching slot widget is given its type and data. A
			// rank case plus item image, or a unit card, is then spawned under its case child and
			// tracked in m_Upgarde_Array.
			for(int i = 0; i < m_Material_Item_List.Count; i++)
			{
				Transform[]  child2 = m_Upgrade_Center_Frame.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform obj_child in child2)
				{
					if(obj_child.name == "slot_0" + (i+1).ToString())
					{
						obj_child.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Type(m_Material_Item_List[i].Matrial_Type);
						
						if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
						{
							obj_child.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Material_Item(m_Material_Item_List[i].Material_ItemInfo);
						}
						else if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
						{
							obj_child.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Material_Unit(m_Material_Item_List[i].Material_HeroInfo);
						}
						
						
						Transform[]  child2_1 = obj_child.gameObject.GetComponentsInChildren<Transform>(true);
					
						foreach(Transform obj_child_1 in child2_1)
						{
							// 슬롯 까주자규
							if(obj_child_1.name == "case")
							{
								// 아이템이면 등급별 케이스를 엮어줍시다.
								if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
								{
									ItemManager.DropItemTable itemtable = ItemManager.instance.FindDropItemCacheInfo(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId);
									int ITEM_RANK = (int)itemtable.iItemRank;
									int ITEM_LEVEL = (int)itemtable.iLevel;
						
									// The case prefab is chosen by item rank from Resources; a
									// rank with no prefab under that path yields null from
									// Resources.Load.
									GameObject go = Resources.Load( "Prefab/UI/ItemRank/" + ITEM_RANK + "_Item_case") as GameObject;
									GameObject info_frame = Instantiate(go, new Vector3( 0,0,0.0001f),Quaternion.Euler( 0,0, 0.0001f)) as GameObject;
						
									info_frame.transform.parent 			= obj_child_1.transform;
									info_frame.transform.localPosition 	= go.gameObject.transform.localPosition;
									info_frame.transform.localScale 		= go.gameObject.transform.localScale;

									Transform[] child_item = info_frame.GetComponentsInChildren<Transform>(true);
						
									foreach(Transform tmpobj in child_item)
									{
										// Static ids above SettingManager's m_ItemCutNumber show
										// their level as an "@" label; others hide the info_level
										// child.
										if(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
										{
											if(tmpobj.name == "_Level")
											{ 
												tmpobj.GetComponent<UILabel>().text = "@" + ITEM_LEVEL.ToString();
											}
										}
										else
										{
											if(tmpobj.name == "info_level")
											{ 
												tmpobj.gameObject.SetActive(false);
											}		
										}
									}
						
									GameObject item_use = ItemManager.instance.SetDropItemImage(obj_child_1,  m_Material_Item_List[i].Material_ItemInfo.iStaticItemId, -15);
									item_use.transform.localPosition = new Vector2(0, 0);
						
									m_Upgarde_Array.Add(info_frame);
									m_Upgarde_Array.Add(item_use);
								}
								else if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
								{
									GameObject card = ArmyManager.instance.Set_Unit_Equip_Case_Setting(obj_child_1.gameObject, m_Material_Item_List[i].Material_HeroInfo, false, true);
									
									m_Upgarde_Array.Add(card);
									
								}
							}
							
							if(obj_child_1.name == "_text_info_0" + (i+1).ToString())
							{
								obj_child_1.gameObject.GetComponent<UILabel>().text = string.Empty;
							}
							
							if(obj_child_1.name == "_text_info_b_0" + (i+1).ToString())
							{
								obj_child_1.gameObject.GetComponent<UILabel>().text = string.Empty;
							}

						}
					}
				}
			}
			
			// 슬롯 오픈 상태 정리
			if(MATERIAL_SLOT_MAX > m_Material_Item_List.Count)
			{
				// Open positions beyond the last material are reset to MAT_NONT, so their slot
				// widgets show as empty.
				Transform[]  child2 = m_Upgrade_Center_Frame.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform obj_child in child2)
				{
					for(int i = m_Material_Item_List.Count ; i < MATERIAL_SLOT_MAX; i+=1)
					{
						if(obj_child.name == "slot_0" + (i+1).ToString())
						{
							obj_child.gameObject.GetComponent<UpGrade_Material_UnEquip>().Setting_Type(MATERIAL_TYPE.MAT_NONT);
						}
					}
				}
			}
		
		
		}
		
		
		
	}
	
	
	// 아이콘 리스트 상태 갱신
	public void Destroy_Card()
	{
		// Destroys each tracked widget and then empties the list, so a second call does not touch
		// the same objects again; Unity removes destroyed objects only at the end of the frame.
		foreach(GameObject each_list in m_Upgarde_Array)
		{
			Destroy(each_list);
		}
		
		m_Upgarde_Array.Clear();
	}
	
	
	// 강화 프레임이 종료될때 임시로 들고 있던 정보를 지워줍니다.
	public void UpGrade_Data_Clear()
	{
		// Only the two ids are reset. Mastery, exp and stat fields keep their values, but a zero
		// iStaticUnitId is what later checks read as no hero selected. Evolve requirements and
		// spawned widgets are not touched here.
		m_Upgrade_Hero_Info.iStaticUnitId = 0;
		m_Upgrade_Hero_Info.iUnitId       = 0;
	
		m_Material_Item_List.Clear();
	}
		
	// 강화할 대상의 정보를 리턴합니다.
	public ArmyManager.UnitDto Get_Equip_Hero_Info()
	{
		// Returns the held object itself, not a copy.
		return m_Upgrade_Hero_Info;
	}
	
	
	// 강화 유닛에 강화재료를 합쳐서 강화 시도합니다.
	public void Hero_Upgrade_Button()
	{
		// The coin check comes before the material check. Cost is the iCost of the hero's current
		// exp row times the material count, so with no materials the cost is 0, the coin check
		// passes and the inner check then does nothing. When any material is an item of rank 4 or
		// higher, or a unit whose iHeroGradeMax is 4 or higher, a warning popup carrying the cost
		// opens instead; otherwise the strengthen packet goes out directly.
		UnitTable 		Upgrade_HeroTable = null;
		
		Upgrade_HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Upgrade_Hero_Info.iStaticUnitId);
		HeroExpTable 	Upgrade_ExpTable = TableManager.instance.FindHeroExpCSVTable(Upgrade_HeroTable.iHeroExpType, (int)m_Upgrade_Hero_Info.iUnitMastery);
		int User_Coin = (int)Game_Ui_Controller.instance.GetCoin();
		int Cost = Upgrade_ExpTable.iCost * m_Material_Item_List.Count;
					
		if(User_Coin >= Cost)
		{
			if(m_Material_Item_List.Count > 0 &&  m_Upgrade_Hero_Info.iStaticUnitId > 0)
			{
				int UpgradeCount = 0;
				
				for(int i = 0 ; i < m_Material_Item_List.Count ; i++)
				{
					if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
					{
						ItemManager.DropItemTable itemtable = ItemManager.instance.FindDropItemCacheInfo(m_Material_Item_List[i].Material_ItemInfo.iStaticItemId);
						// Example: materials of item rank 2 and item rank 5 give UpgradeCount 1,
						// so the warning popup opens and no packet is sent from here.
						if(itemtable.iItemRank >= 4)
						{
							UpgradeCount ++;
						}
					}
					else if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
					{
						UnitTable tempTable = TableManager.instance.GetUnitTableOnStaticId(m_Material_Item_List[i].Material_HeroInfo.iStaticUnitId);
						if(tempTable.iHeroGradeMax >= 4)
						{
							UpgradeCount ++;
						}
					}
				}
				
				if(UpgradeCount > 0)
				{
					SetUnitUpgrade_Popup(Cost);
				}
				else
				{
					StrengthUnitPacket.instance.StrengthUnitPacketSendMessage(m_Upgrade_Hero_Info.iUnitId, GetUpgradeMaterialList(), Cost);
						
					// The spend is logged as a negative amount under the strengthen gold sink.
					KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Strengthen_Hero, KontagentManager.instance.GetHeroGrade(Upgrade_HeroTable), KontagentManager.instance.GetHeroName(Upgrade_HeroTable), Cost*-1);
				}
			}
		}
		else
		{
			// 코인이 부족해요 마챠
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
		}
	}
	
	/// <summary>
	/// Converts the upgrade materials, in list order, to packet entries. Items send iItemId and
	/// iItemNumber, units send iUnitId and iUnitNumber, each with the int value of its material
	/// type.
	/// </summary>
	public List<MaterialDto> GetUpgradeMaterialList()
	{
		List<MaterialDto> MaterialList = new List<MaterialDto>();
		
		for(int i = 0 ; i < m_Material_Item_List.Count ; i++)
		{
			MaterialDto MaterialInfo = new MaterialDto();
					
			if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_ITEM)
			{
				MaterialInfo.iMaterialObjId = m_Material_Item_List[i].Material_ItemInfo.iItemId;
				MaterialInfo.iMaterialObjNumber = m_Material_Item_List[i].Material_ItemInfo.iItemNumber;
				MaterialInfo.iMaterialType = (int)MATERIAL_TYPE.MAT_ITEM;
			}
			else if(m_Material_Item_List[i].Matrial_Type == MATERIAL_TYPE.MAT_UNIT)
			{
				MaterialInfo.iMaterialObjId = m_Material_Item_List[i].Material_HeroInfo.iUnitId;
				MaterialInfo.iMaterialObjNumber = m_Material_Item_List[i].Material_HeroInfo.iUnitNumber;
				MaterialInfo.iMaterialType = (int)MATERIAL_TYPE.MAT_UNIT;
			}
				
			MaterialList.Add(MaterialInfo);
		}
		
		return MaterialList;
		
	}
	
	private void SetUnitUpgrade_Popup(int CostCoin)
	{
		// Opens the high level warning popup for a strengthen; the cost is handed to
		// Popup_UI_Controller through SetStaticNumber along with the popup mode.
		GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		GameObject Popup_Upgrade = Ui_Link.instance.m_UpgradeCenter_Popup;

		// Same reparenting pattern as the upgrade frame: parenting keeps the world position, so
		// the prefab's local position and scale are copied back.
		GameObject Popup_Upgrade_Frame = Instantiate(Popup_Upgrade, new Vector3( 0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
		
		Popup_Upgrade_Frame.transform.parent 		    = Popup_Frame.transform;
		Popup_Upgrade_Frame.transform.localPosition     = Popup_Upgrade.gameObject.transform.localPosition;
		Popup_Upgrade_Frame.transform.localScale 	    = Popup_Upgrade.gameObject.transform.localScale;

		Ui_Link.instance.Set_Popup_Card(Popup_Upgrade_Frame);
						
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.UC_HIGH_LEVEL_WARNING_POPUP);
		Popup_UI_Controller.instance.SetStaticNumber(CostCoin);
		Transform[]  child = Popup_Upgrade_Frame.GetComponentsInChildren<Transform>(true);
		foreach(Transform tmpobj in child)
		{
			if(tmpobj.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(tmpobj.gameObject,String_Define.T_String.TB_UPGRADECENTER_WARNING);
			}
		    if(tmpobj.name == "_info")
			{
			
				LocalizeManager.instance.SetLocalTextKey(tmpobj.gameObject,String_Define.T_String.TB_UC_UPGRADE_WARNING_TEXT);
			}
			if(tmpobj.name == "_info2")
			{
		          tmpobj.GetComponent<UILabel>().text = string.Empty;
			}
		}
		
		
		
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
	}
	
	
	/// <summary>
	/// Rebuilds m_HeroGrowthList from the hero's growth table. iSlot is a ';'-separated list of
	/// tokens whose first character gives the kind (i for item, u for unit, n for empty), followed
	/// by the static id. iNum holds the required counts at the same positions. Example: iSlot
	/// "i101;u2005;n" with iNum "3;1;0" gives item 101 needing 3, unit 2005 needing 1, and an empty
	/// slot. Tokens starting with any other character are skipped, which shifts later requirements
	/// to lower indexes.
	/// </summary>
	public void HeroGrowthSetting()
	{
		// Cleared first, so requirements from a previously selected hero do not remain.
		m_HeroGrowthList.Clear();
		
		HeroGrowthTable heroGrowTable = TableManager.instance.GetHeroGrowthTableStaticID(m_Upgrade_Hero_Info.iStaticUnitId);
		
		List<ItemManager.ItemDto> ItemInfo_List = ItemManager.instance.m_AllItemInfoList;
		
		string Match_slot 		= heroGrowTable.iSlot;
		string Match_count 		= heroGrowTable.iNum;
		
		string[] slot = Match_slot.Split(';');
		string[] count = Match_count.Split(';');
		
		for(int i = 0 ; i < slot.Length ; i++)
		{
			if(slot[i].ToString().Substring (0, 1)== "i")
			{
			   int ITEM_LENGTH = slot[i].ToString().Length;
			   // Everything after the first character is parsed as the id; Convert.ToInt32 throws
			   // on a non-numeric remainder.
			   int MATCH_ITEM_ID = Convert.ToInt32(slot[i].ToString().Substring (1,( ITEM_LENGTH-1)));
			
				HeroGrowthList Slot = new HeroGrowthList();
				
				// For items, the unique id of the last owned item with the same static id is kept,
				// or 0 if none is owned.
				for(int j = 0; j < ItemInfo_List.Count ; j++)
				{
					if(ItemInfo_List[j].iStaticItemId == MATCH_ITEM_ID) 
					{
						Slot.iUniqueID = ItemInfo_List[j].iItemId;
					}
				}
				
				Slot.iStaticID			= MATCH_ITEM_ID;
				Slot.iMaterial_Type 	= MATERIAL_TYPE.MAT_ITEM;
				// The count is read from the same position of iNum, so iNum needs at least as many
				// tokens as iSlot up to this slot.
				Slot.iCount 				= Convert.ToInt32(count[i].ToString());
					
				m_HeroGrowthList.Add(Slot);
			}
			
			if(slot[i].ToString().Substring (0, 1) == "u")
			{
			   int UNIT_LENGTH = slot[i].ToString().Length;
			   int MATCH_UNIT = Convert.ToInt32(slot[i].ToString().Substring (1,( UNIT_LENGTH-1)));
			   
				HeroGrowthList Slot = new HeroGrowthList();
				
				Slot.iMaterial_Type 	= MATERIAL_TYPE.MAT_UNIT;
				Slot.iStaticID			= MATCH_UNIT;
				Slot.iCount			= Convert.ToInt32(count[i].ToString());
					
				m_HeroGrowthList.Add(Slot);
			}
			
			if(slot[i].ToString().Substring (0, 1) == "n")
			{
				HeroGrowthList Slot = new HeroGrowthList();
				
				// Empty slots take count 0 and never read iNum.
				Slot.iMaterial_Type 	= MATERIAL_TYPE.MAT_NONT;
				Slot.iStaticID			= 0;
				Slot.iCount	 			= 0;
					
				m_HeroGrowthList.Add(Slot);
			}
		}
		
	}
	
	
	public bool Refresh_HeroGrowth_Matalrial()
	{
		// Compares each requirement with what the player owns and draws the evolve slots. For an
		// item requirement, owning at least iCount clears lock_check and sets iUseCount to iCount,
		// owning fewer sets iUseCount to the owned number, and owning none leaves iUseCount
		// unchanged with hitcount 0. Unit requirements keep lock_check true here. The result turns
		// true when an item slot stays locked and its slot widget is found.
		bool go_on = false;
		
		
		for(int i = 0; i < m_HeroGrowthList.Count; i++)
		{
			int hitcount = 0;
			bool lock_check = true;
			
			// 갯수 맞추자규 아이템 일때만
			if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_ITEM)
			{
				List<ItemManager.ItemDto> ItemInfo_List = ItemManager.instance.m_AllItemInfoList;
				
				// If several stacks share the static id, the last one in the owned list decides.
				for(int j = 0 ; j < ItemInfo_List.Count; j++)
				{
					if(ItemInfo_List[j].iStaticItemId == m_HeroGrowthList[i].iStaticID)
					{
						if(ItemInfo_List[j].iItemNumber >= m_HeroGrowthList[i].iCount)
						{
							lock_check = false;
							m_HeroGrowthList[i].iUseCount = m_HeroGrowthList[i].iCount;
							hitcount = m_HeroGrowthList[i].iCount;
						}
						else
						{
							hitcount = ItemInfo_List[j].iItemNumber;
							m_HeroGrowthList[i].iUseCount = ItemInfo_List[j].iItemNumber;
						}
					}
				}
			}
			
			
			Transform[]  child = m_Upgrade_Center_Frame.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				
				// The info panel is hidden for empty slots; for others it is shown only while
				// lock_check is true, which for unit slots holds in every call.
				if(obj_child.name == "info_0" + (i+1).ToString())
				{
					if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_NONT)
					{
						obj_child.gameObject.SetActive(false);
					}
					else
					{
						obj_child.gameObject.SetActive(lock_check);
						obj_child.gameObject.GetComponent<Upgrade_Meterial_Info_Controller>().SetMeterialID(m_HeroGrowthList[i].iStaticID);
					}
				}
				
				if(obj_child.name == "_icon_lock_0" + (i+1).ToString())
				{
					obj_child.gameObject.SetActive(false);
				}
				
				if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_NONT)
				{
					if(obj_child.name == "_text_info_0" + (i+1).ToString())
					{
						obj_child.gameObject.GetComponent<UILabel>().text = string.Empty;
					}
					if(obj_child.name == "_text_info_b_0" + (i+1).ToString())
					{
						obj_child.gameObject.GetComponent<UILabel>().text = string.Empty;
					}
					if(obj_child.name == "_text_count_0" + (i+1).ToString())
					{
						obj_child.gameObject.GetComponent<UILabel>().text = string.Empty;
					}
				}
				
				if(obj_child.name == "slot_0" + (i+1).ToString())
				{
					if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_ITEM)
					{
						// A lacking item slot gets a selection mark overlay with a blank number
						// and makes the result true.
						if(lock_check)
						{
					        go_on = true;
							// 처음 클릭한 정보임메
							GameObject go = Ui_Link.instance.m_Material_Select_Mark;
						
							GameObject info_frame = Instantiate(go, new Vector3( 0,0,0.0001f),Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
						
							info_frame.transform.parent 		 	 = obj_child.gameObject.transform;
							info_frame.transform.localPosition 	 = go.gameObject.transform.localPosition;
							info_frame.transform.localScale 		 = go.gameObject.transform.localScale;

							Transform[] obj = info_frame.GetComponentsInChildren<Transform>(true);
							
							foreach(Transform obj_child2 in obj)
							{
								if(obj_child2.name == "_text_select")
								{
									obj_child2.GetComponent<UILabel>().text = string.Empty;
								}
							}
							
							m_Upgarde_Array.Add(info_frame);
						}
						
						Transform[]  child2 = obj_child.gameObject.GetComponentsInChildren<Transform>(true);
				
						foreach(Transform obj_child2 in child2)
						{
							// 슬롯 까주자규
							if(obj_child2.name == "_text_count_0" + (i+1).ToString())
							{
								// Shows owned over required, e.g. owning 3 of 5 gives "3/5";
								// hitcount is capped at iCount when enough are owned.
								obj_child2.gameObject.GetComponent<UILabel>().text = hitcount.ToString() + "/" + m_HeroGrowthList[i].iCount.ToString();
							}
							
							if(obj_child2.name == "_text_info_b_0" + (i+1).ToString())
							{
								if(hitcount > m_HeroGrowthList[i].iCount)
								{
									obj_child2.gameObject.GetComponent<UILabel>().text = m_HeroGrowthList[i].iCount.ToString() + "/" + m_HeroGrowthList[i].iCount.ToString();
								}
								else
								{
									obj_child2.gameObject.GetComponent<UILabel>().text = hitcount.ToString() + "/" + m_HeroGrowthList[i].iCount.ToString();
								}
							}
							
							
						
							if(obj_child2.name == "case_0" + (i+1).ToString())
							{
								int ITEM_RANK = 0;
								int ITEM_LEVEL = 0;
								
								// Static ids above m_ItemCutNumber read rank and level from the
								// drop item table, others from the use item table, and only the
								// former show an "@" level label.
								if(m_HeroGrowthList[i].iStaticID > SettingManager.instance.m_ItemCutNumber)
								{
									ItemManager.DropItemTable itemtable = ItemManager.instance.FindDropItemCacheInfo(m_HeroGrowthList[i].iStaticID);
									ITEM_RANK = itemtable.iItemRank;
									ITEM_LEVEL = itemtable.iLevel;
								}
								else
								{
									UseItemTable Consume = TableManager.instance.GetUseItemTableOnStaticId(m_HeroGrowthList[i].iStaticID);
									ITEM_RANK = Consume.iItemRank;
									ITEM_LEVEL = Consume.iLevel;
								}
								
								
								GameObject go = Resources.Load( "Prefab/UI/ItemRank/" + ITEM_RANK + "_Item_case") as GameObject;
								GameObject info_frame = Instantiate(go, new Vector3( 0,0, 0.0001f),Quaternion.Euler(0,0, 0.0001f)) as GameObject;
						
								info_frame.transform.parent 			= obj_child2.transform;
								info_frame.transform.localPosition 	= go.gameObject.transform.localPosition;
								info_frame.transform.localScale 		= go.gameObject.transform.localScale;

								Transform[] child_item = info_frame.GetComponentsInChildren<Transform>(true);
						
								foreach(Transform tmpobj in child_item)
								{
									if(m_HeroGrowthList[i].iStaticID > SettingManager.instance.m_ItemCutNumber)
									{
										if(tmpobj.name == "_Level")
										{ 
											tmpobj.GetComponent<UILabel>().text = "@" + ITEM_LEVEL.ToString();
										}
									}
									else
									{
										if(tmpobj.name == "info_level")
										{ 
											tmpobj.gameObject.SetActive(false);
										}		
									}
								}
						
								GameObject item_use = ItemManager.instance.SetDropItemImage(obj_child2,  m_HeroGrowthList[i].iStaticID, -15);
								item_use.transform.localPosition = new Vector2(0, 0);
						
								m_Upgarde_Array.Add(info_frame);
								m_Upgarde_Array.Add(item_use);
							}
							
							if(obj_child2.name == "_text_info_0" + (i+1).ToString())
							{
								obj_child2.gameObject.GetComponent<UILabel>().text = string.Empty;
							}
	
						}
					}
					
					
					else if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_UNIT)
					{
						// 0개 맞쳤다면
						if(m_HeroGrowthList[i].iUseCount == 0)
						{
							// 처음 클릭한 정보임메
							GameObject go = Ui_Link.instance.m_Material_Select_Mark;
						
							// A unit slot with no unit assigned yet gets a selection mark overlay.
							GameObject info_frame = Instantiate(go, new Vector3( 0,0,0.0001f),Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
						
							info_frame.transform.parent 		 	 = obj_child.gameObject.transform;
							info_frame.transform.localPosition 	 = go.gameObject.transform.localPosition;
							info_frame.transform.localScale 		 = go.gameObject.transform.localScale;

							Transform[] obj = info_frame.GetComponentsInChildren<Transform>(true);
							
							foreach(Transform obj_child2 in obj)
							{
								if(obj_child2.name == "_text_select")
								{
									obj_child2.GetComponent<UILabel>().text = string.Empty;
								}
							}
							
							m_Upgarde_Array.Add(info_frame);
						}
						
						
						Transform[]  child2 = obj_child.gameObject.GetComponentsInChildren<Transform>(true);
				
						foreach(Transform obj_child2 in child2)
						{
							// 슬롯 까주자규
							if(obj_child2.name == "case")
							{
								// The card is built from a temporary DTO holding the required
								// static id, the assigned unique id (0 until a unit is chosen) and
								// the required count.
								ArmyManager.UnitDto tmpUnitInfo = new ArmyManager.UnitDto();
								
								tmpUnitInfo.iStaticUnitId = m_HeroGrowthList[i].iStaticID;
								tmpUnitInfo.iUnitId = m_HeroGrowthList[i].iUniqueID;
								tmpUnitInfo.iUnitNumber = m_HeroGrowthList[i].iCount;
								
								GameObject card = ArmyManager.instance.Set_Unit_Equip_Case_Setting(obj_child2.gameObject, tmpUnitInfo, false, true);
								
								m_Upgarde_Array.Add(card);
							}
							
							if(obj_child2.name == "_text_info_0" + (i+1).ToString())
							{
								obj_child2.gameObject.GetComponent<UILabel>().text = string.Empty;
							}

							if(obj_child2.name == "_text_info_b_0" + (i+1).ToString())
							{
								obj_child2.gameObject.GetComponent<UILabel>().text = string.Empty;
							}
						}
					}
				}
			}
		}
		
		return go_on;
	}
	
	public void Select_Evolve_Unit(GameObject obj, ArmyManager.UnitDto UnitInfo)
	{
		// Toggles a unit as an evolve material. A unit already assigned, matched by unique id on a
		// unit requirement with iUseCount 1, is released: its scroll mark is hidden, the
		// requirement is reset to unassigned, and all spawned widgets are destroyed. Otherwise the
		// unit fills the first unassigned unit requirement with the same static id, so two
		// requirements for the same unit type need two different units; with no free match nothing
		// changes.
		int count = 0;
		bool hit_flag = false;
		
		for(int i = 0; i < m_HeroGrowthList.Count; i++)
		{
			if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_UNIT && 
				m_HeroGrowthList[i].iUniqueID == UnitInfo.iUnitId && 
				m_HeroGrowthList[i].iUseCount == 1)
			{
				count 		       = i;
				hit_flag 	       = true;
			}
		}
		
		if(hit_flag)
		{
			// The mark is hidden on the slot object stored at assignment time.
			Transform[]  child = m_HeroGrowthList[count].Evolve_Slot_Object.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform obj_child in child)
			{
				if(obj_child.name == "Select_Mark")
				{
				  obj_child.gameObject.SetActive(false);
				}
			}
			
			m_HeroGrowthList[count].iUseCount = 0;
			m_HeroGrowthList[count].iUniqueID = 0;
			
			Destroy_Card();
			 
		}
		else
		{
			int hit_check = 0;
			
			for(int i = 0; i < m_HeroGrowthList.Count; i++)
			{
				if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_UNIT && 
					m_HeroGrowthList[i].iUniqueID == 0 && 
					m_HeroGrowthList[i].iStaticID == UnitInfo.iStaticUnitId)
				{
					// Assigning sets iUseCount to 1 even when the requirement's iCount is larger,
					// so such a requirement still counts as short in Check_HeroGrowth.
					m_HeroGrowthList[i].iUseCount = 1;
					m_HeroGrowthList[i].iUniqueID = UnitInfo.iUnitId;
					m_HeroGrowthList[i].Evolve_Slot_Object = obj;
					hit_check ++;
					
					// The break keeps one click from filling more than one requirement.
					break;
				}
			}
			
			if(hit_check > 0)
			{
				// Widgets are destroyed here as well; nothing in this method redraws them.
				Destroy_Card();

				Transform[]  child = obj.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform obj_child in child)
				{
					if(obj_child.name == "Select_Mark")
					{
					  obj_child.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	public void Check_HeroGrowth()
	{
		// Sends the evolve request only when three checks pass in this order: the hero's mastery
		// is at least iMaxLv, no requirement has iUseCount below iCount, and coin covers the
		// growth table's iCost. Each failed check shows its own popup instead.
		int User_Coin = (int)Game_Ui_Controller.instance.GetCoin();
		int ItemNumberCheck = 0;
		
		// iUseCount comes from Refresh_HeroGrowth_Matalrial for items and from Select_Evolve_Unit
		// for units, so those must have run first; empty slots have 0 of 0 and never count as
		// short. Example: a unit requirement with iCount 2 and one assigned unit has 1 of 2 and
		// blocks the request.
		for(int i = 0; i < m_HeroGrowthList.Count; i++)
		{
			if(m_HeroGrowthList[i].iCount > m_HeroGrowthList[i].iUseCount)
			{
				ItemNumberCheck ++;
			}
		}
		
		UnitTable Upgrade_HeroTable = TableManager.instance.GetUnitTableOnStaticId(m_Upgrade_Hero_Info.iStaticUnitId);
		HeroGrowthTable heroGrowTable = TableManager.instance.GetHeroGrowthTableStaticID(m_Upgrade_Hero_Info.iStaticUnitId);
		
		if(Upgrade_HeroTable.iMaxLv <= m_Upgrade_Hero_Info.iUnitMastery)
		{
		if(ItemNumberCheck == 0)
		{
			List<MaterialDto> MaterialList = new List<MaterialDto>();
			
			// Every requirement is sent, empty ones included as type 1 with id 0 and count 0; the
			// count sent is the required iCount, not iUseCount.
			for(int i = 0 ; i < m_HeroGrowthList.Count ; i++)
			{
				MaterialDto MaterialInfo = new MaterialDto();
					
				MaterialInfo.iMaterialObjId = m_HeroGrowthList[i].iUniqueID;
				MaterialInfo.iMaterialObjNumber = m_HeroGrowthList[i].iCount;
				MaterialInfo.iMaterialType = (int)m_HeroGrowthList[i].iMaterial_Type;
				
				MaterialList.Add(MaterialInfo);
			}
			
			// 오케이끄장
			if(User_Coin >= heroGrowTable.iCost)
			{
				// The spend is logged before the packet is sent, as a negative amount under the
				// evolve gold sink.
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Evolve_Hero, KontagentManager.instance.GetHeroGrade(Upgrade_HeroTable), KontagentManager.instance.GetHeroName(Upgrade_HeroTable), heroGrowTable.iCost*-1);
				EvolveUnitPacket.instance.EvolveUnitPacketSendMessage(m_Upgrade_Hero_Info.iUnitId, MaterialList);
			}
			else
			{
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
			}
			
		}
		else
		{
			//모자라여
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_ITEM_SHORTAGE, 0);
		}
		}
		else
		{
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.UC_EVOLVE_LEVEL_SHORTAGE, 0);	
		}
	}
	
	
	public void Hero_UpGrade_After_Setting(STRENGTH_TYPE type)
	{
		// The material count has to be read before the list is cleared, since clearing would make
		// it 0. The scroll cards are then removed, the frame refreshed, and the effect played with
		// that count and the result grade.
		int MaterialCount = GetMaterial_Count_Check(UPGRADE_TYPE.HERO_UPGRADE);
		m_Material_Item_List.Clear();
		
		Total_Scroll_Manager.instance.Destroy_Card();

		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Refresh_Matalrial();
	
		// 이펙트!!
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().EffectSetting(UPGRADE_TYPE.HERO_UPGRADE, MaterialCount, type, false);
		
	}
	
	public void Hero_Evolve_After_Setting()
	{
		// Same order for evolve: the count of item and unit requirements is taken first, then
		// requirements and spawned widgets are cleared, the scroll panel is hidden, and the effect
		// starts with SUCCESS.
		int MaterialCount = GetMaterial_Count_Check(UPGRADE_TYPE.HERO_EVOLVE);
		m_HeroGrowthList.Clear();
		Destroy_Card();
		
		Total_Scroll_Manager.instance.Hide_Panel();
		
		// 이펙트!!
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().EffectSetting(UPGRADE_TYPE.HERO_EVOLVE, MaterialCount, STRENGTH_TYPE.SUCCESS, true);
	}
	
	/// <summary>
	/// Upgrade counts every list entry; evolve counts only item and unit requirements, skipping
	/// empty slots; any other type gives 0.
	/// </summary>
	private int GetMaterial_Count_Check(UPGRADE_TYPE UC_Type)
	{
		int count = 0;
		
		if(UC_Type == UPGRADE_TYPE.HERO_UPGRADE)
		{
			count = m_Material_Item_List.Count;
		}
		else if(UC_Type == UPGRADE_TYPE.HERO_EVOLVE)
		{
			int hit_count = 0;
			
			for(int i = 0; i < m_HeroGrowthList.Count; i++)
			{
				if(m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_ITEM ||
					m_HeroGrowthList[i].iMaterial_Type == MATERIAL_TYPE.MAT_UNIT)
				{
					hit_count ++;
				}
			}
			
			count = hit_count;
		}
		
		return count;
	}
	
	
	// 지정한 강화,  진화 탭 UI셋팅
	private UPGRADE_TYPE m_UC_Type;
	
	/// <summary>
	/// Stores the tab type and tells the frame to switch to it; Set_Upgrade_Type below stores it
	/// without touching the UI.
	/// </summary>
	public void Set_Select_Tab_Type(UPGRADE_TYPE UC_Type)
	{
		m_UC_Type = UC_Type;
		m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().Set_Select_Tab(UC_Type);
	}
	
	public bool Get_Effect_Start_Flag()
	{
		// Asks the frame whether its upgrade or evolve effect is still playing.
		return m_Upgrade_Center_Frame.GetComponent<UpGrade_Frame>().GetEffectPlaying();
	}
	
	public UPGRADE_TYPE Get_Upgrade_Type()
	{
		return m_UC_Type;
	}
	
	public void Set_Upgrade_Type(UPGRADE_TYPE UC_Type)
	{
		m_UC_Type = UC_Type;
	}
	
	public int GetNextLevel()
	{
		return m_Next_Level;
	}
	
	public GameObject GetUpgradeCenterFrame()
	{
		return m_Upgrade_Center_Frame;
	}
	
	private void Destroy()
	{
	}
	
	// 진화에 쓰이는 정보리턴
	public List<HeroGrowthList> GetHeroGrowthInfo()
	{
		// Returns the live requirement list, so callers see and change the same entries.
		return m_HeroGrowthList;
	}
	
	public HeroGrowthList GetHeroGrowthInfo(int StaticID)
	{
		// Returns the last requirement whose static id matches. When none matches it falls back to
		// the entry at index 0, and an empty list throws ArgumentOutOfRangeException.
		int hit_count = 0;
			
		for(int i = 0; i < m_HeroGrowthList.Count; i++)
		{
			if(m_HeroGrowthList[i].iStaticID == StaticID)
			{
				hit_count = i;
			}
		}
		
		return m_HeroGrowthList[hit_count];
	}
	
	// 진화가 아직 불가능하면 true 를 리턴합니다.
	public bool HeroGrowthCheck(ArmyManager.UnitDto UnitInfo)
	{
		// Works on a local list of parsed requirements, so m_HeroGrowthList is left untouched. The
		// result is true whenever mastery is below iMaxLv; otherwise it is true when any item
		// requirement has no owned stack or has a matching stack below iCount. Unit requirements
		// and the coin cost are not checked. Example: mastery 29 with iMaxLv 30 gives true without
		// looking at items.
		UnitTable HeroTable = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
		HeroGrowthTable heroGrowTable = TableManager.instance.GetHeroGrowthTableStaticID(UnitInfo.iStaticUnitId);
		
		List<HeroGrowthList> GrowthList = new List<HeroGrowthList>();
		List<ItemManager.ItemDto> ItemInfo_List = ItemManager.instance.m_AllItemInfoList;
		
		string[] slot = heroGrowTable.iSlot.Split(';');
		string[] count = heroGrowTable.iNum.Split(';');
		
		for(int i = 0 ; i < slot.Length ; i++)
		{
			// Same token format as in HeroGrowthSetting: the first character gives the kind, the
			// rest gives the static id, and counts come from iNum at the same position.
			string head = slot[i].ToString().Substring(0, 1);
			
			if(head == "i")
			{
				int MATCH_ITEM_ID = Convert.ToInt32(slot[i].ToString().Substring(1, slot[i].ToString().Length - 1));
				
				HeroGrowthList Slot = new HeroGrowthList();
				
				foreach(ItemManager.ItemDto each_item in ItemInfo_List)
				{
					if(each_item.iStaticItemId == MATCH_ITEM_ID)
					{
						Slot.iUniqueID = each_item.iItemId;
					}
				}
				
				Slot.iStaticID		= MATCH_ITEM_ID;
				Slot.iMaterial_Type	= MATERIAL_TYPE.MAT_ITEM;
				Slot.iCount			= Convert.ToInt32(count[i].ToString());
				
				GrowthList.Add(Slot);
			}
			
			if(head == "u")
			{
				HeroGrowthList Slot = new HeroGrowthList();
				
				Slot.iMaterial_Type	= MATERIAL_TYPE.MAT_UNIT;
				Slot.iStaticID		= Convert.ToInt32(slot[i].ToString().Substring(1, slot[i].ToString().Length - 1));
				Slot.iCount			= Convert.ToInt32(count[i].ToString());
				
				GrowthList.Add(Slot);
			}
			
			if(head == "n")
			{
				HeroGrowthList Slot = new HeroGrowthList();
				
				Slot.iMaterial_Type	= MATERIAL_TYPE.MAT_NONT;
				Slot.iStaticID		= 0;
				Slot.iCount			= 0;
				
				GrowthList.Add(Slot);
			}
		}
		
		bool lack_flag = false;
		
		// 최대 레벨이 아니면 진화 불가
		if(UnitInfo.iUnitMastery < HeroTable.iMaxLv)
		{
			lack_flag = true;
		}
		else
		{
			foreach(HeroGrowthList growth in GrowthList)
			{
				if(growth.iMaterial_Type != MATERIAL_TYPE.MAT_ITEM)
					continue;
				
				bool found = false;
				
				foreach(ItemManager.ItemDto each_item in ItemInfo_List)
				{
					if(each_item.iStaticItemId == growth.iStaticID)
					{
						found = true;
						
						// With several stacks of the same item, any one below iCount marks the
						// requirement short, even if another stack would cover it.
						if(each_item.iItemNumber < growth.iCount)
						{
							lack_flag = true;
						}
					}
				}
				
				if(!found)
				{
					lack_flag = true;
				}
			}
		}
		
		return lack_flag;
	}
	
	
	/// <summary>
	/// One evolve requirement: iStaticID is the table id, iCount the required amount and iUseCount
	/// how much of it is currently covered. iUniqueID is set at parse time for items to an owned
	/// instance, and for units only when the player assigns one, where 0 means unassigned;
	/// Evolve_Slot_Object is the scroll entry clicked to assign the unit.
	/// </summary>
	public class HeroGrowthList
	{
		public int				     	iStaticID			= 0;
		public long					iUniqueID			= 0;
		public int					iCount				= 0;
		public int					iUseCount			= 0;
		public MATERIAL_TYPE 		iMaterial_Type;
		public GameObject			Evolve_Slot_Object	= null; 
	}
	
	
	/// <summary>
	/// Packet entry shared by strengthen and evolve requests; for strengthen, iMaterialObjNumber
	/// carries the item's or unit's own number field, and for evolve it carries the required count.
	/// </summary>
	public class MaterialDto
	{
		public int	iMaterialType		   = 0;		// 재료의 타입		2 : Unit 4 : Item
		public long	iMaterialObjId	   		= 0;		// 재료의 유니크 아이디
		public int	iMaterialObjNumber		= 0;		// 재료의 갯수(진화)
	}
	
}
