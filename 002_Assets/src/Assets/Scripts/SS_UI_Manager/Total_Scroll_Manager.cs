/*
 * Builds and fills the scrollable card lists of the game UI: building cards for a shop tab, hero
 * cards for the upgrade and evolve screens, and material rows for their popups. It also opens the
 * ranking popups, lays out the honor-menu rank cards, and offers helpers for building caps and
 * localized skill text. The building, upgrade, evolve and material builders first call Hide_Panel
 * and activate one frame. They then create or reuse card objects, parent them under a grid, link
 * each card to the frame's UIPanel for dragging, and hand it its data. Created cards go into the
 * shared m_Card_Array or m_Temp_Array lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// 모든 스크롤을 관리한다.
public partial class Total_Scroll_Manager : MonoBehaviour
{
    // Cash 상품 타임
    public class CashTimer
    {
        public int iStaticProductID = 0;            // 상품의 Static ID다.
        public int timer = 0;                                // 타이머다.
    }

    // 유닛의 장착 정보
    public class EquipUnitSlot
    {
        public int iUnitEquipSlotIdx = 0;                      // 유저의 보유 유닛 List의 아이디다. (Index로 사용)
        public long lAllies_User_Id = 0;                        // 동맹의 유저 넘버다. (로컬일경우 0)
        public bool bAllies = false;
        public int iAlliesUserType = 0;
        public ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();        // 유닛의 정보다.
    }

    // 도움말 용도
    public enum HELP_TYPE
    {
        HELP_SKILL_TYPE                             = 0,
        HELP_ITEM_TYPE                              = 1,
        HELP_UNIT_TYPE                              = 2,
    };

    // 건물 종류
    public enum BUILDING_TYPE
    {
        Mage_Tower = 1,
        Popul_House = 2,
        Business_Building = 3,
        Farm_Building = 4,
        Mana_Building = 5,
        Military_Building = 6,
        ManaCrystal = 7,
        Training_Center = 8,
        Strategy_Laboratory = 9,
        Doomsday_Observatory = 10,
        Magic_Laboratory = 11,
        Doomsday_Tower = 12,
        Hall_of_Honor = 13,
        Alchemy_Building = 14,
        Road_Tile = 15,
        Battle_Tent = 16,
        Decoration = 17,
        Meteo_Port = 18,
        
        UpgradeCenter = 19,
        MeteoPortDark = 20,
    };

    // 공격 지역 건물 핸들링 용도
    public enum CARD_CARD_TYPE
    {
        NORMAL_CARD                                    = 0,                    // 건물
        HERO_CARD                                          = 1,                   // 영웅
        UNIT_CARD                                          = 2,                    // 유닛
        ITEM_CARD                                          = 3,                    // 아이템
    };

    // 영웅 스킬 타입
    public enum HERO_SKILL_TYPE
    {
        ALL                                                        = 0,
        HERO                                                       = 1,
        ARMY                                                       = 2,

    };


    // 데코 건물 테이블을 정렬한다.
	public void DecoBuildingTableSort()
	{
		// Sorts m_BuildTableDeco in place. Create_Building_Scroll_Frame with tab 15 reads this
		// list, so its non-event cards follow whatever order the last call here produced.
		m_BuildTableDeco.Sort(SortingManager.instance.BuildSort);
	}

		
    // 창고의 Scroll Frame 을 만든다.
    public void Create_Building_Scroll_Frame( Int32 TapType )     
    {
        // The gold and gem values read below are fetched here; only the level and the bonus level
        // shape the result.
        Hide_Panel();

        m_obj_In_Frame.gameObject.SetActive(true);
        
        int icount = 0;
        int iLevel = Game_Ui_Controller.instance.GetLevel();
        int iCoin = Game_Ui_Controller.instance.GetCoin();
        int iGem = Game_Ui_Controller.instance.GetGem();
        // The bonus level raises the level limit on cards. At level 10 with a bonus of 2,
        // buildings with iBuildLevel up to 12 are shown.
        int EventCount = SettingManager.instance.m_iCard_View_Plus_Level;

        // 시간 제한이 되어 있는경우 시간 제한 Event가 있는 경우에는 시간제한 Evnet를
        if (TapType == 15)
        {
            // 이벤트 데코만 모아 둔다.
            List<BuildTable> DecoBuildingTableTime = new List<BuildTable>();

            // Tab 15 draws only from m_BuildTableDeco. Released entries with event code 5 are
            // collected first and sorted by BuildEventSort, so they lead the list.
            for ( int i =0 ; i < m_BuildTableDeco.Count ; i++)
            {
                if ( m_BuildTableDeco[i].bRelease == 1 && m_BuildTableDeco[i].iEvent == 5 )
                {
                    DecoBuildingTableTime.Add(m_BuildTableDeco[i]);
                }
            }

            DecoBuildingTableTime.Sort(SortingManager.instance.BuildEventSort);

            // The other released deco entries are then appended in their current list order,
            // unsorted.
            for (int i = 0; i < m_BuildTableDeco.Count; i++)
            {
                if (m_BuildTableDeco[i].bRelease == 1 && m_BuildTableDeco[i].iEvent != 5)
                {
                    DecoBuildingTableTime.Add(m_BuildTableDeco[i]);
                }

            }

            for( int i =0 ; i < DecoBuildingTableTime.Count ; i++)
            {
                if (DecoBuildingTableTime[i].bRelease == 1  )
                {

                    int iNelLevel = DecoBuildingTableTime[i].iBuildLevel;
                    int iType = DecoBuildingTableTime[i].iTapType;

                    //   그랜드 타워 제휴 / 데코 건물 그룹
                    if ( iNelLevel <= iLevel + EventCount  && iType == TapType )
                    {
                        GameObject Build_Card;
                        // Cards sit in one row, each shifted by In_Scroll_Distance. With a
                        // distance of 200, the third accepted card lands at x = 400. Skipped
                        // entries leave no gap, because icount grows only for accepted cards.
                        Vector3 Pos = new Vector3((float)(icount * In_Scroll_Distance), 0f, 0f);

                        // The prefab is spawned with a tiny z offset and rotation. Its parent,
                        // scale and local position are then set explicitly, so the final placement
                        // comes from Pos.
                        Build_Card = Instantiate(r_Build_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                        Build_Card.transform.parent = m_obj_In_Grid.transform;
                        Build_Card.transform.localScale = new Vector3(1, 1, 1);
                        Build_Card.transform.localPosition = Pos;
                        // Each card's drag contents point at the frame's UIPanel, so dragging a
                        // card scrolls the whole frame.
                        Build_Card.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
                        // The same building id goes to the controller, the tutorial hook and the
                        // card display, keeping all three in step.
                        Build_Card.GetComponent<Build_Controller>().Set_Static_Building_Number(DecoBuildingTableTime[i].iID);
                        Build_Card.GetComponent<Tutorial_Play>().Set_Tutorial_Static_Number(DecoBuildingTableTime[i].iID);
                        Build_Card.GetComponent<global::Build_Card>().SetBuildInfo(DecoBuildingTableTime[i].iID);

                        icount++;

                        m_Card_Array.Add(Build_Card);
                    }
                }
            }
        }
        else
        {
            // 이벤트 데코만 모아 둔다.
            List<BuildTable> DecoBuildingTableTime = new List<BuildTable>();

            // Every other tab draws from the full build table map instead of the deco list.
            // Event-5 entries are gathered and sorted first, then the rest are appended in the
            // map's enumeration order.
            foreach (BuildTable table in TableManager.instance.GetBuildTableMap().Values)
            {
                if (table.bRelease == 1 && table.iEvent == 5)
                {
                    DecoBuildingTableTime.Add(table);
                }
            }

            DecoBuildingTableTime.Sort(SortingManager.instance.BuildEventSort);

            foreach (BuildTable table in TableManager.instance.GetBuildTableMap().Values)
            {
                if (table.bRelease == 1 && table.iEvent != 5)
                {
                    DecoBuildingTableTime.Add(table);
                }

            }

            for (int i = 0; i < DecoBuildingTableTime.Count; i++)
            {
                if (DecoBuildingTableTime[i].bRelease == 1)
                {

                    int iNelLevel = DecoBuildingTableTime[i].iBuildLevel;
                    int iType = DecoBuildingTableTime[i].iTapType;

                    // The filter matches the tab-15 branch: a card needs a level within the
                    // bonus-adjusted limit and an iTapType equal to the requested tab.
                    if (iNelLevel <= iLevel + EventCount && iType == TapType)
                    {
                        GameObject Build_Card;
                        Vector3 Pos = new Vector3((float)(icount * In_Scroll_Distance), 0f, 0f);

                        Build_Card = Instantiate(r_Build_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                        Build_Card.transform.parent = m_obj_In_Grid.transform;
                        Build_Card.transform.localScale = new Vector3(1, 1, 1);
                        Build_Card.transform.localPosition = Pos;
                        Build_Card.GetComponent<UIDragPanelContents>().panel = m_obj_In_Frame.GetComponent<UIPanel>();
                        Build_Card.GetComponent<Build_Controller>().Set_Static_Building_Number(DecoBuildingTableTime[i].iID);
                        Build_Card.GetComponent<Tutorial_Play>().Set_Tutorial_Static_Number(DecoBuildingTableTime[i].iID);
                        Build_Card.GetComponent<global::Build_Card>().SetBuildInfo(DecoBuildingTableTime[i].iID);
                        icount++;

                        m_Card_Array.Add(Build_Card);
                    }
                }
            }
        }
        
        // Dragging is turned on only when the count is strictly greater than the threshold. If the
        // threshold is 5, five cards stay fixed and six can scroll.
        if (icount > m_iScroll_Drag_Enable_Count)
        {
            m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = true;
        }
        else
        {
            m_obj_In_Frame.GetComponent<UIDraggablePanel>().enabled = false;
        }
    }

    // Building Card Lcok
    public void Set_Building_Icon_Lock(GameObject IconImage, GameObject objImage)
    {
        // 스케일에 따른 처리를 다르게 해 준다.
        if (IconImage.transform.localScale.x < 5f)
        {
            // At small icon scales, the tint goes to every child named "img" under objImage. The
            // lookup skips inactive children.
            Transform[] obj = objImage.GetComponentsInChildren<Transform>();
            foreach (Transform comObj in obj)
            {
                if (comObj.name == "img")
                {
                    Color tempColor = comObj.gameObject.GetComponent<UISprite>().color;
                    // The new Color gets no alpha argument, so alpha becomes 1. Each RGB channel
                    // is multiplied by m_Card_Alpha. With a factor of 0.5, white (1,1,1) becomes
                    // (0.5,0.5,0.5). Calling this again on the same sprite darkens it further.
                    comObj.gameObject.GetComponent<UISprite>().color = new Color(tempColor.r * m_Card_Alpha, tempColor.g * m_Card_Alpha, tempColor.b * m_Card_Alpha);
                }
            }
        }
        else
        {
            // At larger scales, only objImage's own sprite is tinted.
            Color tempColor = objImage.gameObject.GetComponent<UISprite>().color;
            objImage.gameObject.GetComponent<UISprite>().color = new Color(tempColor.r * m_Card_Alpha, tempColor.g * m_Card_Alpha, tempColor.b * m_Card_Alpha);
        }
    }

    // 레벨, 경험치 업 테이블에서 건물 최대값 찾기 - 농사
    public int Max_LevelUp_Table_Max_Farm()
    {
        // Returns the first user level whose farm cap exceeds the current farm count, as index +
        // 1. If the count is 3 and the caps are [2, 3, 4], the loop stops at index 2 and returns
        // level 3. It returns 0 when no level raises the cap.
        int My_Max = UserManager.instance.UserInfoValue.iFarmBuildingCount;

        for ( int i =0 ; i < TableManager.instance.GetUserLevelTableList().Count ; i++)
        {
            if ( My_Max < TableManager.instance.GetUserLevelTableList()[i].iFarmMax )
            {
                return i + 1;

            }

        }

        return 0;
    }

    // 레벨, 경험치 업 테이블에서 건물 최대값 찾기 - 마나크리스탈
    public int Max_LevelUp_Table_Max_Circle()
    {
        // Same search as the farm version, using the mana-crystal count and iManaCrystalMax.
        int My_Max = UserManager.instance.UserInfoValue.iManaCrystalBuildingCount;

        for (int i = 0; i < TableManager.instance.GetUserLevelTableList().Count; i++)
        {
            if (My_Max < TableManager.instance.GetUserLevelTableList()[i].iManaCrystalMax)
            {
                return i + 1;

            }

        }

        return 0;
    }

    // 레벨, 경험치 업 테이블에서 건물 최대값 찾기 - 상업건물
    public int Max_LevelUp_Table_Max_Business()
    {
        // Same search as the farm version, using the business count and iComBDMax.
        int My_Max = UserManager.instance.UserInfoValue.iBusinessBuildingCount;

        for (int i = 0; i < TableManager.instance.GetUserLevelTableList().Count; i++)
        {
            if (My_Max < TableManager.instance.GetUserLevelTableList()[i].iComBDMax)
            {
                return i + 1;

            }

        }

        return 0;
    }

    // 레벨, 경험치 업 테이블에서 건물 최대값 찾기 - 인구 건물
    public int Max_LevelUp_Table_Max_Popul()
    {
        // Same search as the farm version, using the population count and iPopupMax.
        int My_Max = UserManager.instance.UserInfoValue.iPopulBuildingCount;

        for (int i = 0; i < TableManager.instance.GetUserLevelTableList().Count; i++)
        {
            if (My_Max < TableManager.instance.GetUserLevelTableList()[i].iPopupMax)
            {
                return i + 1;

            }

        }

        return 0;
    }

    // 테이블에 있는 건물 최대값 찾기
    public int Max_Table_Build_Count(int BuildID)
    {
        int icount = 0;

        GameObject Build = BuildResourceManager.instance.m_objWorldBuild;
        // The scan covers the world-build root and its active descendants. Only objects named
        // exactly "BaseBuild(Clone)" whose table id equals BuildID are counted, so 0 means no such
        // building is placed.
        Transform[] Finder = Build.GetComponentsInChildren<Transform>();
        foreach (Transform ComObj in Finder)
        {
            if (ComObj.name == "BaseBuild(Clone)" && BuildID == ComObj.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID)
            {
                icount++;
            }
        }

        return icount;
    }

    // 유닛 강화에 필요한 정보를 받아와서 유닛에 정보를 넣어준다.
    public void Create_Upgrade_Center_Upgrade_Scroll_Frame()
    {
        int icount = 0;

        Hide_Panel();

        m_obj_Upgrade_Hero_Frame.gameObject.SetActive(true);       // 유닛 강화 화면
            
        // Unlike the material popups, this screen reuses pooled cards from m_Upgrade_Hero_Array
        // and creates nothing new.
        List<ArmyManager.UnitDto> temp = ArmyManager.instance.GetUpgradeHeroList();

        int iMax = temp.Count;

        // Each card covers three heroes, starting at index i. The cap of 27 limits the screen to 9
        // cards. With 10 heroes, i takes 0, 3, 6 and 9, so 4 cards are filled.
        if (iMax > 27) 
            iMax = 27;

        for (int i = 0; i < iMax; i += 3)
        {
            GameObject Upgrade_Hero_Card;

            Upgrade_Hero_Card = (GameObject)m_Upgrade_Hero_Array[icount];

            Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Hero_Frame.GetComponent<UIPanel>();
            Upgrade_Hero_Card.GetComponent<global::Upgrade_Hero_Card>().SetUpgradeUnit_Info(temp, i , UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);

            icount++;
        }

        // The grid gets the full hero list, not the capped count.
        m_obj_Upgrade_Hero_Grid.GetComponent<Upgrade_Hero_Scroll_Grid>().Upgrade_Hero_Setting(temp);
        m_obj_Upgrade_Hero_Grid.GetComponent<Upgrade_Hero_Scroll_Grid>().SetEvolve(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);

        // Pool slots after the filled ones are reset to the empty state, so all 9 slots are set
        // every time. In the 10-hero case, slots 4 to 8 become empty cards.
        if ( icount < 9)
        {
            for ( int i =icount ; i < 9 ;i ++)
            {
                GameObject Upgrade_Hero_Card;

                Upgrade_Hero_Card = (GameObject)m_Upgrade_Hero_Array[icount];
                Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Hero_Frame.GetComponent<UIPanel>();
                Upgrade_Hero_Card.GetComponent<global::Upgrade_Hero_Card>().SetNoHeroSetting();


                icount ++;
            }
        }

    }

    // 유닛 진화에 필요한 정보를 받아와서 유닛에 정보를 넣어준다.
    public void Create_Upgrade_Center_Evolve_Scroll_Frame()
    {
        int icount = 0;

        Hide_Panel();

        m_obj_Upgrade_Hero_Evolve_Frame.gameObject.SetActive(true);       // 유닛 진화 화면

        // Mirrors the upgrade builder, but uses the evolve hero list, the evolve pool, the evolve
        // grid and HERO_EVOLVE mode, with the same 27-entry, 9-card limits.
        List<ArmyManager.UnitDto> temp = ArmyManager.instance.GetEvolveHeroList();

        int iMax = temp.Count;

        if (iMax > 27)
            iMax = 27;

        for (int i = 0; i < iMax; i += 3)
        {
            GameObject Upgrade_Hero_Card;

            Upgrade_Hero_Card = (GameObject)m_Upgrade_Hero_Evolve_Array[icount];

            Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Hero_Evolve_Frame.GetComponent<UIPanel>();
            Upgrade_Hero_Card.GetComponent<global::Upgrade_Hero_Card>().SetUpgradeUnit_Info(temp, i, UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);

            icount++;
        }

        m_obj_Upgrade_Hero_Evolve_Grid.GetComponent<Upgrade_Hero_Evolve_Scroll_Grid>().Upgrade_Hero_Setting(temp);
        m_obj_Upgrade_Hero_Evolve_Grid.GetComponent<Upgrade_Hero_Evolve_Scroll_Grid>().SetEvolve(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);

        // Leftover evolve pool slots up to 9 are reset to the empty state.
        if (icount < 9)
        {
            for (int i = icount; i < 9; i++)
            {
                GameObject Upgrade_Hero_Card;

                Upgrade_Hero_Card = (GameObject)m_Upgrade_Hero_Evolve_Array[icount];
                Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Hero_Evolve_Frame.GetComponent<UIPanel>();
                Upgrade_Hero_Card.GetComponent<global::Upgrade_Hero_Card>().SetNoHeroSetting();

                icount++;
            }
        }
    }
    
    // 강화용 재료가 되는 정보 List
    public List<UnitUpgradeManager.EvolveList> GetTotalUpgradeList()
    {
        List<UnitUpgradeManager.EvolveList> MatrialList = new List<UnitUpgradeManager.EvolveList>();

        // These lists are sorted in place below. m_AllItemInfoList is the item manager's own list,
        // so its order changes for every other reader.
        List<ItemManager.ItemDto> Item_DTO = ItemManager.instance.m_AllItemInfoList;
        List<ArmyManager.UnitDto> Unit_DTO = ArmyManager.instance.GetHeroList();

        ArmyManager.UnitDto Equip_Unit = UnitUpgradeManager.instance.Get_Equip_Hero_Info();

        // 소팅용
        Item_DTO.Sort(SortingManager.instance.UC_ItemSort);
        Unit_DTO.Sort(SortingManager.instance.UC_HeroSort);

        for (int i = 0; i < Item_DTO.Count; i++)
        {
            UnitUpgradeManager.EvolveList Material_List = new UnitUpgradeManager.EvolveList();

            // 컷 넘버보다 높고, 장비 안한걸로 조정한다.
            if ( Item_DTO[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber && Item_DTO[i].bItemEquip == false )
            {
                Material_List.Matrial_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM;
                Material_List.Material_ItemInfo = Item_DTO[i];
                Material_List.EquipFlag = Item_DTO[i].bItemEquip;

                // Items are added before heroes, so the result lists all qualifying items first,
                // each group in its sorted order.
                MatrialList.Add(Material_List);
            }
        }

        // 본체 유닛, 장착하고 있는 유닛은 재료에서 빼버린다.
        for (int i = 0; i < Unit_DTO.Count; i++)
        {
            // 본체 유닛 , 장착 유닛과 동일한지 체크해서 넣는다.
            if (( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == Unit_DTO[i].iStaticUnitId && m_Hero_Equip_Info.UnitInfo.iUnitId == Unit_DTO[i].iUnitId ) ||
                 ( Equip_Unit.iStaticUnitId == Unit_DTO[i].iStaticUnitId && Equip_Unit.iUnitId == Unit_DTO[i].iUnitId ))
            {

            }
            else
            {
                UnitUpgradeManager.EvolveList Material_List = new UnitUpgradeManager.EvolveList();

                Material_List.Matrial_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT;
                Material_List.Material_HeroInfo = Unit_DTO[i];

                MatrialList.Add(Material_List);
            }
        }

        return MatrialList;
    }

    // 진화용 재료가 되는 정보 List
	public List<UnitUpgradeManager.EvolveList> GetTotalEvolveList()
    {
        List<UnitUpgradeManager.EvolveList> MatrialList = new List<UnitUpgradeManager.EvolveList>();

        List<ItemManager.ItemDto> Item_DTO = ItemManager.instance.m_AllItemInfoList;
        ArmyManager.UnitDto Equip_Unit = UnitUpgradeManager.instance.Get_Equip_Hero_Info();

        // Every item in the item manager's list becomes an evolve material, unfiltered and
        // unsorted; no heroes are added.
        for (int i = 0; i < Item_DTO.Count; i++)
        {
            UnitUpgradeManager.EvolveList Material_List = new UnitUpgradeManager.EvolveList();

            Material_List.Matrial_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM;
            Material_List.Material_ItemInfo = Item_DTO[i];

            MatrialList.Add(Material_List);
        }

        return MatrialList;
    }

    // 유닛 진화에 필요한 재료 정보를 받아와서 넣어준다.
    public void Create_Upgrade_Center_Evolve_Material_Scroll_Frame()
    {
        Hide_Panel();

        m_obj_Upgrade_Evolve_Frame.gameObject.SetActive(true);     // Popup 창

        int icount = 0;

        List<UnitUpgradeManager.EvolveList> TempList = GetTotalEvolveList();

        int iMax = TempList.Count;

        // Each row holds three entries, and the cap of 30 allows at most 10 rows. Rows are stacked
        // downward 135 units apart.
        if (iMax > 30)
            iMax = 30;


        for (int i = 0; i < iMax; i += 3)
        {
            Vector3 Pos = new Vector3(0f, icount * (-135f), 0f);

            GameObject Upgrade_Hero_Card;

            Upgrade_Hero_Card = Instantiate(r_Upgrade_Center_Evolve_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            Upgrade_Hero_Card.transform.parent = m_obj_Upgrade_Evolve_Grid.transform;
            Upgrade_Hero_Card.transform.localPosition = Pos;
            Upgrade_Hero_Card.transform.localScale = new Vector3(1, 1, 1);
            Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Evolve_Frame.GetComponent<UIPanel>();
            // Each row receives the whole list plus its starting index, and reads its three
            // entries from there.
            Upgrade_Hero_Card.GetComponent<Upgrade_Evolve_Card>().SetUpgradeUnitItem_Info(TempList, i );

            icount++;

            m_Card_Array.Add(Upgrade_Hero_Card);
        }

        // The grid gets m_Card_Array before the placeholder rows are appended, together with the
        // full material list.
        m_obj_Upgrade_Evolve_Grid.GetComponent<Upgrade_Evolve_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Upgrade_Evolve_Grid.GetComponent<Upgrade_Evolve_Scroll_Grid>().Upgrade_HeroItem_Setting(TempList);


        // 부족분 만큼 +  자리를 채워준다.
        if ( icount < 5)
        {
            for (int i = icount ; i < 5 ;i++)
            {
                Vector3 Pos = new Vector3(0f, icount * (-135f), 0f);

                GameObject Upgrade_Hero_Card;

                Upgrade_Hero_Card = Instantiate(r_Upgrade_Center_Evolve_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Upgrade_Hero_Card.transform.parent = m_obj_Upgrade_Evolve_Grid.transform;
                Upgrade_Hero_Card.transform.localPosition = Pos;
                Upgrade_Hero_Card.transform.localScale = new Vector3(1, 1, 1);
                Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Evolve_Frame.GetComponent<UIPanel>();
                Upgrade_Hero_Card.GetComponent<Upgrade_Evolve_Card>().SetNoHeroItemSetting();

                icount++;

                m_Card_Array.Add(Upgrade_Hero_Card);
            }
        }
    }

    // 유닛 강화에 필요한 정보를 받아와서 유닛에 정보를 넣어준다.
    public void Create_Upgrade_Center_Hero_Item_Scroll_Frame()
    {
        Hide_Panel();

        m_obj_Upgrade_Material_Frame.gameObject.SetActive(true);     // Popup 창

        int icount = 0;

        // Same layout as the evolve popup: 30-entry cap, 3 entries per row, rows 135 units apart.
        // The rows come from the upgrade material list and use the material prefab and grid.
        List<UnitUpgradeManager.EvolveList> TempList = GetTotalUpgradeList();

        int iMax = TempList.Count;

        if (iMax > 30)
            iMax = 30;


        for (int i = 0; i < iMax; i += 3)
        {
            Vector3 Pos = new Vector3(0f, icount * (-135f), 0f);

            GameObject Upgrade_Hero_Card;

            Upgrade_Hero_Card = Instantiate(r_Upgrede_Center_Material_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            Upgrade_Hero_Card.transform.parent = m_obj_Upgrade_Material_Grid.transform;
            Upgrade_Hero_Card.transform.localPosition = Pos;
            Upgrade_Hero_Card.transform.localScale = new Vector3(1, 1, 1);
            Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Material_Frame.GetComponent<UIPanel>();
            Upgrade_Hero_Card.GetComponent<Upgrade_Meterial_Card>().SetUpgradeUnitItem_Info(TempList, i);

            icount++;

            m_Card_Array.Add(Upgrade_Hero_Card);
        }

        m_obj_Upgrade_Material_Grid.GetComponent<Upgrade_Material_Scroll_Grid>().SetArray(m_Card_Array);
        m_obj_Upgrade_Material_Grid.GetComponent<Upgrade_Material_Scroll_Grid>().Upgrade_HeroItem_Setting(TempList);


        // 부족분 만큼 +  자리를 채워준다.
        if (icount < 5)
        {
            for (int i = icount; i < 5; i++)
            {
                Vector3 Pos = new Vector3(0f, icount * (-135f), 0f);

                GameObject Upgrade_Hero_Card;

                Upgrade_Hero_Card = Instantiate(r_Upgrede_Center_Material_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Upgrade_Hero_Card.transform.parent = m_obj_Upgrade_Material_Grid.transform;
                Upgrade_Hero_Card.transform.localPosition = Pos;
                Upgrade_Hero_Card.transform.localScale = new Vector3(1, 1, 1);
                Upgrade_Hero_Card.GetComponent<UIDragPanelContents>().panel = m_obj_Upgrade_Material_Frame.GetComponent<UIPanel>();
                Upgrade_Hero_Card.GetComponent<Upgrade_Meterial_Card>().SetNoHeroItemSetting();

                icount++;

                m_Card_Array.Add(Upgrade_Hero_Card);
            }
        }
    }
    
    // 유닛 장착 초기화
    private void TC_Unit_Init(GameObject objectFrame, ArmyManager.UnitDto UnitInfo)
    {
        ArmyManager.UnitDto tempEquip = UnitUpgradeManager.instance.Get_Equip_Hero_Info();

        UnitTable tempStatic = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);

        // The select mark is added only when the unit matches the equipped hero's unit id, and
        // that id is positive. An unset id of 0 therefore never marks a frame.
        if ( tempEquip.iUnitId == UnitInfo.iUnitId && tempEquip.iUnitId > 0)
        {
            GameObject obj_Mark = Ui_Link.instance.m_Material_Select_Mark;

            // A copy of the shared mark template goes under the frame, reusing the template's
            // local position and scale.
            GameObject objMark = Instantiate(obj_Mark, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

            objMark.transform.parent = objectFrame.transform;
            objMark.transform.localPosition = obj_Mark.gameObject.transform.localPosition;
            objMark.transform.localScale = obj_Mark.gameObject.transform.localScale;


            // The search includes inactive children, so "_text_select" labels are cleared even
            // while hidden.
            Transform[] tempSelect = objMark.GetComponentsInChildren<Transform>(true);

            foreach (Transform comObj in tempSelect)
            {
                if ( comObj.name == "_text_select")
                {
                    comObj.GetComponent<UILabel>().text = string.Empty;
                }
            }
        }


        // Every descendant named "case", including inactive ones, gets the unit's equip-case
        // display.
        Transform[] Finder = objectFrame.GetComponentsInChildren<Transform>(true);

        foreach ( Transform comObj in Finder)
        {
            if ( comObj.name == "case")
            {
                ArmyManager.instance.Set_Unit_Equip_Case_Setting(comObj.gameObject, UnitInfo, false, true ,false);
            }
            
        }

    }

    // 아이템 장착 초기화
    private void TC_Item_Init(GameObject objectFrame, ItemManager.ItemDto ItemInfo)
    {

        List<UnitUpgradeManager.MaterialList> tempEquip = UnitUpgradeManager.instance.Get_Equip_Material_List();

        int itemSelect = 0;
        bool TrureFlag = false;

        // Matches on both static id and item id. If more than one material matches, the index of
        // the last match is kept.
        for (int i =0 ; i < tempEquip.Count ; i++)
        {
            if ( tempEquip[i].Material_ItemInfo.iStaticItemId == ItemInfo.iStaticItemId && tempEquip[i].Material_ItemInfo.iItemId == ItemInfo.iItemId)
            {
                itemSelect = i;
                TrureFlag  = true;
            }
        }
        

        Transform[] Finder = objectFrame.GetComponentsInChildren<Transform>(true);

        foreach ( Transform comObj in Finder)
        {
            // 주문서의 갯수만 보인다.
            if ( comObj.name == "_text_spirit")
            {
                // The "_text_spirit" label is activated and shows the item's iItemNumber.
                comObj.gameObject.SetActive(true);
                comObj.GetComponent<UILabel>().text = ItemInfo.iItemNumber.ToString();
            }

            if ( comObj.name == "case")
            {
                // 만약에 주문서 타입의 경우에는 케이스 만들지 않는다~~
                if ( ItemInfo.iStaticItemId > 4000000 )
                    continue;

                ItemManager.instance.UseItemInfoView(comObj, ItemInfo.iStaticItemId);
            }

        }

    }
    
    // 랭킹 팝업 창 여는거
    public void RankingPopup()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);     // 오픈 사운드 처리

        m_obj_Ranking_Frame.SetActive(true);

        // The rank type and menu indexes are set before InitRanking, so initialization sees the
        // personal-ranking tab in ARENAOFTAREN mode.
        RankingManager.instance.SetRankType(RankingManager.RANKTYPE.RANKING);
        RankingManager.instance.SetNowRankMenuIdx(RankingManager.RANKINGTOPIDX.MYRANKING, RankingManager.MODEIDX.ARENAOFTAREN, RankingManager.RANKINGBOTTOMIDX.MYRANKING);
        RankingManager.instance.InitRanking();
    }

    // 랭킹 보상팝업창 여는거
    public void RankingRewardPopup(RankingManager.RANKINGTOPIDX TopMenu, RankingManager.MODEIDX ArenaType)
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);     // 오픈 사운드 처리
        {
            // Activates the ranking frame only when it is hidden, so this call works both from a
            // closed frame and from an open ranking view.
            if (m_obj_Ranking_Frame.activeSelf == false)
                m_obj_Ranking_Frame.SetActive(true);
        }
        RankingManager.instance.SetRankType(RankingManager.RANKTYPE.RANKREWARD);
        // The bottom menu is set to NONE for rewards, and RarnkingRewardScrollInit runs only after
        // type and indexes are set.
        RankingManager.instance.SetNowRankMenuIdx(TopMenu, ArenaType, RankingManager.RANKINGBOTTOMIDX.NONE);
        RankingManager.instance.RarnkingRewardScrollInit();
    }

    //우상단 명예의 전당 메뉴 버튼
	public void CreateHonorMenuBotRankScroll()
	{
        // Convert.ToInt32 rounds the float cell width to an integer, and that integer becomes the
        // horizontal step between cards.
        int icellWidth = Convert.ToInt32(m_obj_Menu_Bot_Hornor_Rank_Grid.GetComponent<UIGrid>().cellWidth);

        // Makes two cards, for i = 1 and 2, placed at x = 0 and x = cellWidth. Each card is
        // initialized with i cast to MODEIDX, so it shows those two mode values. The cards go into
        // m_Temp_Array.
        for (int i = 1; i < 3; ++i)
        {
            Vector3 Pos = new Vector3((i - 1) * icellWidth, 0f, 0f);
            GameObject ItemCard;
            ItemCard = Instantiate(m_obj_Honor_Menu_bot_RankItem, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            ItemCard.transform.parent = m_obj_Menu_Bot_Hornor_Rank_Grid.transform;
            ItemCard.transform.localPosition = Pos;
            ItemCard.transform.localScale = new Vector3(1, 1, 1);
            ItemCard.GetComponent<UIDragPanelContents>().panel = m_obj_Menu_Bot_Hornor_Rank_Frame.GetComponent<UIPanel>();
            ItemCard.GetComponent<RankingHonorMenuInfo>().SetInitMenuInfo((RankingManager.MODEIDX)i);
            m_Temp_Array.Add(ItemCard);
        }
	}

    // 영웅 스킬 대상 타입 문자열
    public string Get_Hero_SkillObjetType(int ObjectType, bool flag = true)
    {
        switch (ObjectType)
        {
            case (int)HERO_SKILL_TYPE.ALL:
                // For ALL, the localized text is returned only when flag is true, which is the
                // default; otherwise the result is empty. Unknown types also give an empty string.
                if (flag)
                {
                    return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_SKILL_TYPE_ALL);
                }
                return string.Empty;

            case (int)HERO_SKILL_TYPE.HERO:
                return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_SKILL_TYPE_HERO);

            case (int)HERO_SKILL_TYPE.ARMY:
                return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_SKILL_TYPE_ARMY);

            default:
                return string.Empty;
        }
    }

    // 영웅 리더 스킬 문자열
    public string Get_Hero_Leader_Skill(string baseString, int iOptionNum, params object[] AddEffect)
    {
        object[] ConvertEffect = new object[AddEffect.Length];

        // 옵션 2번은 백분율로 표시한다.
        if (iOptionNum == 2)
        {
            for (int i = 0; i < AddEffect.Length; i++)
            {
                // Convert.ToInt32 rounds a fractional value before the division, so 249.6 becomes
                // 250 and then 2.5.
                ConvertEffect[i] = Convert.ToInt32(AddEffect[i]) / 100f;
            }

            return string.Format(baseString, ConvertEffect);
        }

        return string.Format(baseString, AddEffect);
    }
}
