/*
 * Drives the skill-tree screen by finding named children inside UI frames and setting their
 * labels, textures and visibility from the user's skill inventory (SkillTreeUserManager), static
 * tables (TableManager) and held items (ItemManager). Two pieces of client-side state sit between
 * the server data and the view: a list of pending point selections, where each entry is one point
 * on a skill ID, and a working copy of the equipped-skill slots. Create_Skill_System must run
 * first because it captures the frames every later method searches; Refresh_Skill_Slot then
 * rebuilds the slot cards, and Select_Skill fills the detail pane and, by default, refreshes the
 * slots again. Skill_Save_Button and Equip_Save send the pending state through SetSkillPacket,
 * while Create_Skill_Upgrade_Setting opens the upgrade popup and the Skill_Up_Effect coroutine
 * plays its roulette and applies the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Singleton MonoBehaviour reached through the static instance property. Nearly every method finds
/// UI elements by scanning all descendants of a frame by name, so renaming an object in the prefabs
/// silently disables the matching branch here.
/// </summary>
public class SkillTreeManager : MonoBehaviour
{
    /// <summary>
    /// The top, main and bottom frames are assigned in Create_Skill_System and the popup frame in
    /// Create_Skill_Upgrade_Setting; until then they are null, and any method that searches them
    /// throws.
    /// </summary>
    GameObject m_Skill_Top_Frame;
    GameObject m_Skill_Main_Frame;
    GameObject m_Skill_Bottom_Frame;
    GameObject m_Skill_Popup_Frame;
    GameObject m_Skill_Up_Item_Slot;

    /// <summary>
    /// Tab passed to the last Create_Skill_System call; Select_Skill, Equip_Skill and
    /// PointUp_Select_Skill_Number reuse it when they rebuild the slot cards.
    /// </summary>
    Game_Ui_Controller.SKILL_TAB m_Skill_TabType;

    /// <summary>
    /// Card GameObjects instantiated by Refresh_Skill_Slot; Destroy_Card destroys and forgets them
    /// so each rebuild starts with no cards.
    /// </summary>
    ArrayList m_Skill_Slot_List = new ArrayList();

    /// <summary>
    /// Keyed by the skill texture file name, with "_gray" appended for the grayscale variant, so
    /// each file produces at most one colored and one gray material.
    /// </summary>
    Dictionary<string, Material> m_Skill_Material_Cache = new Dictionary<string, Material>();   // 스킬 이미지 재질 캐시

    /// <summary>
    /// Skill currently shown in the detail pane; 0 means none, and Refresh_Skill_Slot redraws the
    /// pane only when this is positive.
    /// </summary>
    public int m_Select_Skill_ID = 0;

    int OpenSkillSlot = 3;

    /// <summary>
    /// Working copy of the equipped slots, loaded by Setting_Save_EquipList with positive skill IDs
    /// only, changed by Equip_Skill, and padded to five entries by Equip_Save before sending. Index
    /// in the list matches iSkillEquipSlotIdx after every Equip_Skill call.
    /// </summary>
    List<SkillTreeUserManager.EquipSkillSlotDto> m_Skill_Equip_Info_List = new List<SkillTreeUserManager.EquipSkillSlotDto>();
    /// <summary>
    /// Pending, unsaved point purchases: one entry per point, so a skill ID appearing three times
    /// means three points. Cleared when another skill is selected, on Create_Skill_System,
    /// Equip_Save and Close_Skill_Frame; every remaining-point display subtracts its Count.
    /// </summary>
    List<int> m_Select_Upgrade_Skill_Number = new List<int>();

    /// <summary>
    /// Set by Equip_Skill and reset by Close_Skill_Frame; the shown code only writes it, other code
    /// reads it through the public field.
    /// </summary>
    public bool m_bEquip_Setting = false; // 장착후 등록을 한번 Save 할수있도록 체크하는 부분

    /// <summary>
    /// Exposed through GetEffect_Playing_Flag; set to true when the upgrade popup opens and again
    /// at the end of Skill_Up_Effect.
    /// </summary>
    public bool m_bSkillUp_Effect = true;

    /// <summary>
    /// Effect value displayed before the latest roll: taken from the skill when the popup opens and
    /// replaced by each rolled value, so consecutive rolls in one popup compare against the
    /// previous roll.
    /// </summary>
    int m_Last_Add_Effect_Num = 0;  // 스킬업 그레이드 마지막 효과 숫자

    /// <summary>
    /// Server-side point totals per UI category 1 to 4, recomputed by
    /// Skill_Type_Have_Count_Setting; they exclude pending selections, which
    /// Get_Skill_Type_Have_Count adds on top.
    /// </summary>
    int m_Magic_Type_Count = 0;     // 마법 스킬 포인트 개수 표시용 
    int m_Hero_Type_Count = 0;      // 영웅 스킬 포인트 개수 표시용 
    int m_Unit_Type_Count = 0;      // 유닛 팀웍 스킬 포인트 개수 표시용 
    int m_Economy_Type_Count = 0;   // 경제 스킬 포인트 개수 표시용 


    /// <summary>
    /// Held counts of six items, recomputed by UseItem_Setting and shown by Skill_Top_Setting on
    /// every tab except magic.
    /// </summary>
    int m_HeroSprit = 0;            // 영웅의 징표 
    int m_HumanSprit = 0;           // 인간의 징표 
    int m_ElfSprit = 0;             // 엘프의 징표 
    int m_BeastSprit = 0;           // 야수의 징표 
    int m_DarknessSprit = 0;        // 암흑의 징표 
    int m_LightSprit = 0;           // 빛의 징표 

    static SkillTreeManager s_Instance = null;

#region [ Accessor & Unity Function ] //-----------------------------------------------------
    /// <summary>
    /// Lazy lookup: returns the cached instance, else the first SkillTreeManager found in the
    /// scene, else a new GameObject with the component added. A newly created instance has no
    /// frames assigned, so Create_Skill_System must still run before the screen methods.
    /// </summary>
    public static SkillTreeManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SkillTreeManager)) as SkillTreeManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("SkillTreeManager");
                    s_Instance = container.AddComponent(typeof(SkillTreeManager)) as SkillTreeManager;
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Drops the static reference on quit, so a later access through instance searches or creates
    /// again instead of returning the cached object.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

#endregion

    // Get Skill Tab Type
    public Game_Ui_Controller.SKILL_TAB GetSelectTabType()
    {
        return m_Skill_TabType;
    }

    // Create UI
    public void Create_Skill_System(Game_Ui_Controller.SKILL_TAB TabType)
    {
        // Pending selections and the detail selection are cleared first, so the remaining-point
        // label below and the cards built by Refresh_Skill_Slot show only saved server data.
        m_Select_Upgrade_Skill_Number.Clear();      // 선택된 스킬리스트 초기화
        m_Select_Skill_ID = 0;

        // Frames come from Game_Ui_Controller; storing them here is what makes every other method
        // in this class usable.
        m_Skill_Top_Frame = Game_Ui_Controller.instance.m_N_In_Skill_Menu;
        m_Skill_Main_Frame = Game_Ui_Controller.instance.m_N_In_Skill_Main_Menu;
        m_Skill_Bottom_Frame = Game_Ui_Controller.instance.m_N_In_Bottom_Skill_Menu;
        m_Skill_TabType = TabType;

        // GetComponentsInChildren with true includes inactive children, which lets hidden elements
        // be found and switched on; every frame scan in this class uses it for that reason.
        Transform[] Trans = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans)     // 우측 상단 스킬 포인트 설정 
        {           
            if (transChild.name == "_text_point_2")   // 스킬 포인트
            {
                // Remaining points = the level's allowance from the user level table minus (points
                // already spent on the server + pending count). Example: level 5 whose row gives
                // 10, with 6 spent and 0 pending, shows 4. The table is indexed at Level - 1, so
                // the level must be at least 1 and within the table.
                int Count = m_Select_Upgrade_Skill_Number.Count;
                int Level = Game_Ui_Controller.instance.GetLevel();
                int Value = SkillTreeUserManager.instance.GetSkillTotalPoint() + Count;
                int UserTableValue = TableManager.instance.GetUserLevelTableList()[Level - 1].iUserskillPoint;

                transChild.GetComponent<UILabel>().text = ((UserTableValue - Value)).ToString();
            }
        }

        Transform[] TransA = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true); // 스킬 타입 카운트 및 정보 설정 

        foreach (Transform transChild in TransA)        // 스킬 타입 카운트 및 정보 설정 
        {
            // The main frame starts in list mode: the skill detail background is hidden and the
            // overview shown; Select_Skill swaps the two.
            if (transChild.name == "about_skill")
            {
                transChild.gameObject.SetActive(false);
            }
            if (transChild.name == "about_all")
            {
                transChild.gameObject.SetActive(true);
            }
            if (transChild.name == "_bt_magic_setting") // 마법일 경우 스킬 장착쪽 버튼과 바를 보이게 한다.
            {
                if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC)
                {
                    transChild.gameObject.SetActive(true);
                }
                else
                {
                    transChild.gameObject.SetActive(false);
                }
            }
            // The point-reset button appears only when the server reports a nonzero total of spent
            // points.
            if (transChild.name == "_bt_point_reset")
            {
                if (SkillTreeUserManager.instance.GetSkillTotalPoint() == 0)
                {
                    transChild.gameObject.SetActive(false);
                }
                else
                {
                    transChild.gameObject.SetActive(true);
                }
            }
        }


        // Fills the five equipped-slot icons named texture_skill_1 to texture_skill_5. Example:
        // with two equipped entries, icons 1 and 2 get their skill textures and icons 3 to 5 are
        // cleared; an entry with a non-positive ID is also cleared.
        Transform[] Trans2 = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans2)
        {
            for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)
            {
                if (transChild.name == "texture_skill_" + (i+1).ToString())
                {
                    if (m_Skill_Equip_Info_List[i].iStaticSkillId > 0)
                    {
                        SetSkillImage(transChild, m_Skill_Equip_Info_List[i].iStaticSkillId);
                    }
                    else
                    {
                        SetSkillImage(transChild, 0, false, true);
                    }
                }
            }
            // The upper bound of 5 is the fixed number of slot icons; Equip_Skill and the save
            // methods use the same bound.
            for (int i = m_Skill_Equip_Info_List.Count; i < 5; i++)
            {
                if (transChild.name == "texture_skill_" + (i+1).ToString())
                {
                    SetSkillImage(transChild, 0, false, true);
                }
            }
        }



        // Builds the cards for the tab and then sets the top bar; Refresh_Skill_Slot also sets the
        // top bar itself.
        Refresh_Skill_Slot(TabType);
        Skill_Top_Setting(TabType); 

    }

    /// <summary>
    /// Sums the server skill points per UI category 1 to 4 and writes them into the four category
    /// labels. Skills whose table category is outside 1 to 4 add to none of the totals, and pending
    /// selections are not counted.
    /// </summary>
    public void Skill_Type_Have_Count_Setting()     // 보유중인 각 항목별 스킬 포인트 수  
    {
        m_Magic_Type_Count = 0;
        m_Hero_Type_Count = 0;
        m_Unit_Type_Count = 0;
        m_Economy_Type_Count = 0;

        List<SkillTreeUserManager.SkillDto> SkillInfo = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;   // 유저가 가지고 있는 
        for (int i = 0; i < SkillInfo.Count; i++)
        {
            UserSkillTable Table = TableManager.instance.GetUserSkillTableOnStaticId(SkillInfo[i].iStaticSkillId);  // 해당 유저 스킬의 정보(TableInfo)

            // Each inventory entry adds its own iSkillPoint, so a category total is the sum over
            // all owned skills in it. Example: magic skills with 2 and 3 points give a magic total
            // of 5.
            if (Table.iUICategory == 1)
            {
                m_Magic_Type_Count += SkillInfo[i].iSkillPoint;
            }
            else if (Table.iUICategory == 2)
            {
                m_Hero_Type_Count += SkillInfo[i].iSkillPoint;
            }
            else if (Table.iUICategory == 3)
            {
                m_Unit_Type_Count += SkillInfo[i].iSkillPoint;
            }
            else if (Table.iUICategory == 4)
            {
                m_Economy_Type_Count += SkillInfo[i].iSkillPoint;
            }
        }

        Transform[] Trans = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans)     // 스킬 포인트 설정              
        {                       
            if (transChild.name == "_text_info_skill_1") // 마법 스킬
            {
                transChild.GetComponent<UILabel>().text = m_Magic_Type_Count.ToString();
            }

            if (transChild.name == "_text_info_skill_2") // 영웅 스킬
            {
                transChild.GetComponent<UILabel>().text = m_Hero_Type_Count.ToString();
            }

            if (transChild.name == "_text_info_skill_3") // 유닛 스킬
            {
                transChild.GetComponent<UILabel>().text = m_Unit_Type_Count.ToString();
            }

            if (transChild.name == "_text_info_skill_4") // 경제 스킬
            {
                transChild.GetComponent<UILabel>().text = m_Economy_Type_Count.ToString();
            }
        }
    }

    /// <summary>
    /// Returns the points in the category of Skill_ID: the saved total from the counters plus every
    /// pending selection whose skill shares that category. Example: magic total 5 and pending [101,
    /// 101, 205], where 101 is category 1 and 205 category 2, gives 7 for any category-1 skill. A
    /// category outside 1 to 4 returns only the pending count. The counters must already be
    /// refreshed by Skill_Type_Have_Count_Setting.
    /// </summary>
    public int Get_Skill_Type_Have_Count(int Skill_ID)      // 보유중인 각 항목별 스킬 포인트 수   + 선택된 스킬 포인트
    {
        int SelectSkillPoint = 0;                           // 선택된 스킬 포인트
        UserSkillTable Find_Table = TableManager.instance.GetUserSkillTableOnStaticId(Skill_ID);

        for (int i = 0; i < m_Select_Upgrade_Skill_Number.Count; i++)    // 선택된 스킬 포인트
        {
            UserSkillTable Table = TableManager.instance.GetUserSkillTableOnStaticId(m_Select_Upgrade_Skill_Number[i]);
            if (Table.iUICategory == Find_Table.iUICategory)
            {

                SelectSkillPoint++;
            }
        }

        if (Find_Table.iUICategory == 1)
        {
            return m_Magic_Type_Count + SelectSkillPoint;
        }
        else if (Find_Table.iUICategory == 2)
        {
            return m_Hero_Type_Count + SelectSkillPoint;
        }
        else if (Find_Table.iUICategory == 3)
        {
            return m_Unit_Type_Count + SelectSkillPoint;
        }
        else if (Find_Table.iUICategory == 4)
        {
            return m_Economy_Type_Count + SelectSkillPoint;
        }
        return SelectSkillPoint;
    }

    // 유저가 가진 스킬 구조체 가져오기
    public SkillTreeUserManager.SkillDto GetSkillInfo(int StaticID)
    {
        // Merges saved and pending data for one skill: it returns the inventory entry, a new entry
        // with pending points added, or a placeholder. Callers treat iStaticSkillId > 0 in the
        // result as owned or being bought.
        List<SkillTreeUserManager.SkillDto> SkillInfo = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;   // 유저가 가지고 있는 

        int UserSkillIDtable = -1;

        // The loop has no break, so when the inventory holds the same skill twice the last entry
        // is the one used.
        for (int i = 0; i < SkillInfo.Count; i++)
        {
            if (SkillInfo[i].iStaticSkillId == StaticID)
            {
                UserSkillIDtable = i;
            }
        }
        SkillTreeUserManager.SkillDto SetSkill_List = new SkillTreeUserManager.SkillDto();
        int iSelectCount = Get_Count_Select_Skill(StaticID);

        // Not in the inventory: with pending points the result carries the ID and the pending
        // count as its points; without them the ID is -1, which marks the skill as neither owned
        // nor selected.
        if (UserSkillIDtable == -1)
        {
            if (iSelectCount > 0)
            {
                SetSkill_List.iStaticSkillId = StaticID;
                SetSkill_List.iSkillPoint = iSelectCount;
                SetSkill_List.iAddSkillEffect = 0;
            }
            else
            {
                SetSkill_List.iStaticSkillId = -1;
                SetSkill_List.iSkillPoint = 0;
                SetSkill_List.iAddSkillEffect = 0;
            }

            return SetSkill_List;
        }
        else
        {
            // Owned with pending points: a new entry combines both. Example: 2 saved points and
            // the skill pending twice gives 4 points, with the saved add effect kept.
            if (iSelectCount > 0)
            {
                SetSkill_List.iStaticSkillId = StaticID;
                SetSkill_List.iSkillPoint = SkillInfo[UserSkillIDtable].iSkillPoint + iSelectCount;
                SetSkill_List.iAddSkillEffect = SkillInfo[UserSkillIDtable].iAddSkillEffect;
                return SetSkill_List;
            }

        }
        // Owned with nothing pending: the inventory entry itself is returned rather than a new
        // one.
        return SkillInfo[UserSkillIDtable];
    }

    /// <summary>
    /// Counts how many pending entries equal SkillID, which is the number of unsaved points on that
    /// skill; 0 when none.
    /// </summary>
    public int Get_Count_Select_Skill(int SkillID)          // 선택된 스킬 포인트 값 변환
    {
        int iSelectCount = 0;

        for (int i = 0; i < m_Select_Upgrade_Skill_Number.Count; i++)
        {
            if (m_Select_Upgrade_Skill_Number[i] == SkillID)
            {
                iSelectCount++;
            }
        }
        return iSelectCount;
    }


    // Change Tap 
    public void Refresh_Skill_Slot(Game_Ui_Controller.SKILL_TAB TabType)
    {
        // Old cards are destroyed first so rebuilding does not stack a second card in each slot.
        Destroy_Card();                                     
        // Category totals are recomputed before the unlock checks below, which compare against
        // them through Get_Skill_Type_Have_Count.
        Skill_Type_Have_Count_Setting();
        Skill_Top_Setting(TabType);
        int Count = m_Select_Upgrade_Skill_Number.Count;
        int Level = Game_Ui_Controller.instance.GetLevel();
        int Value = SkillTreeUserManager.instance.GetSkillTotalPoint() + Count;
        int UserTableValue = TableManager.instance.GetUserLevelTableList()[Level - 1].iUserskillPoint;
        // Same remaining-point formula as in Create_Skill_System; a value of 0 hides every master
        // button in the card loop below.
        int LastPoint = (UserTableValue - Value);


        // Main quest gating: when the current main quest's table row has iOpenMagicTower equal to
        // 1, only the skill named by its iMagic field gets a master button. A quest ID of 0 or
        // less disables the gating.
        bool bMainQuestOpenSkill = false;
        int MainQuestOpenSkill = 0;
        QuestManager.QuestDto Maindto = QuestManager.instance.GetMainQuestInfo();

        if (Maindto.iStaticQuestId > 0)
        {
            QuestMainTable Table = TableManager.instance.GetQuestMainTableOnStaticID(Maindto.iStaticQuestId);

            MainQuestOpenSkill = Table.iMagic;
            if (Table.iOpenMagicTower == 1)
            {
                bMainQuestOpenSkill = true;
            }
        }
        

        // 우측상단 포인트 표시
        Transform[] Trans = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);  

        foreach (Transform transChild in Trans)     
        {
            if (transChild.name == "_text_point_2")
            {
                transChild.GetComponent<UILabel>().text = LastPoint.ToString();
            }
        }

        // Skills for this tab come from the table list keyed by the tab enum's integer value; the
        // list order decides which slot each skill goes into.
        List<UserSkillTable> SetList = TableManager.instance.GetUserSkillTableOnCategoryList((int)TabType);

        // Redraws the detail pane for the selected skill with bRefresh false, because Select_Skill
        // would otherwise call this method again.
        if (m_Select_Skill_ID > 0)      // 다른 타입의 스킬을 돌아볼 경우 
        {
            Select_Skill(m_Select_Skill_ID, false);
        }

        Transform[] Trans2 = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans2)    // 목록 슬롯
        {
            for (int i = 0; i < SetList.Count; i++)
            {
                // Slot names follow "<tab value>_slot_<two-digit index>", so the third skill of
                // tab value 2 goes into "2_slot_03". A card is created only where such a child
                // exists, and list entry i maps to slot i + 1.
                if (transChild.name == ((int)TabType).ToString() + "_slot_" + (i + 1).ToString("d2"))  // 선택된 탭에 해당하는 슬롯 숫자 만큼 루즈 돌린다.
                {
                    // The card prefab is loaded and instantiated per slot; after parenting, its
                    // local position and scale are reset to the prefab's own values so the card
                    // sits where the prefab layout places it inside the slot.
                    GameObject Load_Test = Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/In_Menu_Bar/skill_tree_case_(new)") as GameObject;
                    GameObject objCard = Instantiate(Load_Test, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                    objCard.transform.parent = transChild.transform;
                    objCard.transform.localPosition = Load_Test.gameObject.transform.localPosition;
                    objCard.transform.localScale = Load_Test.gameObject.transform.localScale;

                    // Marks the card when its skill is in the working equip list, including
                    // changes not yet saved.
                    bool bEquipFlag = false;
                    for (int j = 0; j < m_Skill_Equip_Info_List.Count; j++)
                    {
                        if (m_Skill_Equip_Info_List[j].iStaticSkillId == SetList[i].iID)
                        {
                            bEquipFlag = true;      // 현재 슬롯에 있는 스킬이 착용중이 스킬이면 True 
                        }
                    }
                    
                    SkillTreeUserManager.SkillDto FindSkillInfo = GetSkillInfo(SetList[i].iID); // 해당 스킬 ID의 Dto 가져온다.
                    
                    // Once the quest's skill is owned or pending, gating turns off. Since this
                    // happens inside the loop, slots handled before that skill's slot are still
                    // evaluated with gating on.
                    if (Maindto.iStaticQuestId > 0 && FindSkillInfo.iStaticSkillId == MainQuestOpenSkill)
                    {
                        bMainQuestOpenSkill = false;
                    }

                    UserSkillTable TableInfo = TableManager.instance.GetUserSkillTableOnStaticId(SetList[i].iID);

                    // The slot and the card's buttons receive the skill ID so their click handlers
                    // can call back into this class with it.
                    transChild.GetComponent<Skill_Select_Controller>().Setting_Skill_Static_Number(SetList[i].iID);

                    GameObject Case_Img = objCard.GetComponent<Skill_case>().m_Skill_Img;
                    GameObject Case_Master_Button = objCard.GetComponent<Skill_case>().m_Skill_Master_Button;
                    GameObject Case_Master_Case = objCard.GetComponent<Skill_case>().m_Skill_Master_Case;
                    GameObject Case_Equip_Frame = objCard.GetComponent<Skill_case>().m_Skill_Equip_Frame;
                    GameObject Case_Equip_1 = objCard.GetComponent<Skill_case>().m_Skill_Equip_1;
                    GameObject Case_Equip_2 = objCard.GetComponent<Skill_case>().m_Skill_Equip_2;

                    // Equip_2 is always shown; Equip_1 is added only for an equipped skill, which
                    // is how the card distinguishes the two states.
                    if (bEquipFlag)
                    {
                        Case_Equip_1.gameObject.SetActive(true);
                        Case_Equip_2.gameObject.SetActive(true);
                    }
                    else
                    {
                        Case_Equip_1.gameObject.SetActive(false);
                        Case_Equip_2.gameObject.SetActive(true);
                    }
                    

                    Case_Equip_Frame.GetComponent<Skill_Equip_Button>().Setting_SKill_Number(SetList[i].iID);  // 장착 가능하게 ID 번호 넣기
                    // The equip frame appears only for skills of table type 1 that are owned or
                    // pending; all other skills never show it.
                    if (TableInfo.iSkillType == 1)
                    {
                        if (FindSkillInfo.iStaticSkillId > 0)
                        {
                            Case_Equip_Frame.gameObject.SetActive(true);
                        }
                        else
                        {
                            Case_Equip_Frame.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Case_Equip_Frame.gameObject.SetActive(false);

                    }

                    // 접근 가능한 스킬인지 체크.
                    Case_Master_Button.GetComponent<Skill_Master_Button>().Setting_Skill_Static_Number(SetList[i].iID);
                    // Master button rules, checked in this order: no points left hides the button
                    // and shows the master case for owned or pending skills; quest gating shows
                    // the button only on the quest skill; an owned or pending skill shows the
                    // case; otherwise the category points decide.
                    if (LastPoint == 0)
                    {
                        Case_Master_Button.gameObject.SetActive(false);
                        if (FindSkillInfo.iStaticSkillId > 0)
                        {
                            Case_Master_Case.gameObject.SetActive(true);
                        }
                        else
                        {
                            Case_Master_Case.gameObject.SetActive(false);
                        }
                    }
                    else if (bMainQuestOpenSkill)
                    {
                        // Under quest gating only the button is set; the master case keeps
                        // whatever state the card prefab gave it.
                        if (MainQuestOpenSkill == SetList[i].iID)
                        {
                            Case_Master_Button.gameObject.SetActive(true);
                        }
                        else
                        {
                            Case_Master_Button.gameObject.SetActive(false);
                        }
                    }
                    else if (FindSkillInfo.iStaticSkillId > 0)
                    {
                        Case_Master_Button.gameObject.SetActive(false);
                        Case_Master_Case.gameObject.SetActive(true);
                    }
                    else if (TableInfo.iOpenConditionPoint <= Get_Skill_Type_Have_Count(SetList[i].iID))
                    {
                        // Points in the category reach the open condition. Example:
                        // iOpenConditionPoint 3 with 2 saved and 1 pending category points
                        // unlocks, since 3 <= 3. A prerequisite skill, when the table names one,
                        // must also be owned or pending before the button appears.
                        if (TableInfo.iOpenConditionSkillID > 0)
                        {
                            SkillTreeUserManager.SkillDto OpenSkillInfo = GetSkillInfo(TableInfo.iOpenConditionSkillID);
                            if (OpenSkillInfo.iStaticSkillId > 0)
                            {
                                Case_Master_Button.gameObject.SetActive(true);
                                Case_Master_Case.gameObject.SetActive(false);
                            }
                            else
                            {
                                Case_Master_Button.gameObject.SetActive(false);
                                Case_Master_Case.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            Case_Master_Button.gameObject.SetActive(true);
                            Case_Master_Case.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Category points below the open condition: both the button and the case
                        // are hidden.
                        Case_Master_Button.gameObject.SetActive(false);
                        Case_Master_Case.gameObject.SetActive(false);
                    }

                    // Card image: colored when the slot's own skill is owned or pending, gray
                    // otherwise; both branches check the slot's skill, so the prerequisite test
                    // does not change the result.
                    if (TableInfo.iOpenConditionSkillID > 0)
                    {
                        SkillTreeUserManager.SkillDto OpenSkillInfo = GetSkillInfo(SetList[i].iID);
                        if (OpenSkillInfo.iStaticSkillId > 0)
                        {
                            SetSkillImage(Case_Img.transform, SetList[i].iID);
                        }
                        else
                        {
                            SetSkillImage(Case_Img.transform, SetList[i].iID, true);
                        }
                    }
                    else if (FindSkillInfo.iStaticSkillId > 0)
                    {
                        SetSkillImage(Case_Img.transform, SetList[i].iID);
                    }
                    else
                    {
                        SetSkillImage(Case_Img.transform, SetList[i].iID, true);
                    }

                    // Tracked so the next Destroy_Card removes it.
                    m_Skill_Slot_List.Add(objCard);
                }

            }

            // Each tab shows its own background and tree layout: z_back_N and 0N_tree_slot are
            // active only for N equal to 1 (magic), 2 (hero), 3 (unit team) or 4 (economy). Any
            // other tab value leaves them as they were. This runs in the same pass over children
            // as the card creation.
            if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC)  // 마법
            {
                if (transChild.name == "z_back_1")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "z_back_2")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_3")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_4")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }

                if (transChild.name == "01_tree_slot")
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "02_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "03_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "04_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
            }
            else if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_HERO)  // 영웅
            {
                if (transChild.name == "z_back_1")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_2")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "z_back_3")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_4")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }

                if (transChild.name == "01_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "02_tree_slot")
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "03_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "04_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }


            }
            else if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_UNIT_TEAM)  // 유닛
            {
                if (transChild.name == "z_back_1")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_2")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_3")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "z_back_4")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }

                if (transChild.name == "01_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "02_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "03_tree_slot")
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "04_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }

            }
            else if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_ECONOMY)  // 경제
            {
                if (transChild.name == "z_back_1")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_2")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_3")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "z_back_4")       //  슬로 배경
                {
                    transChild.gameObject.SetActive(true);
                }

                if (transChild.name == "01_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "02_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "03_tree_slot")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "04_tree_slot")
                {
                    transChild.gameObject.SetActive(true);
                }
            }
            
        }
    }
    /// <summary>
    /// Sets the top bar: lock icons for equip slots 4 and 5 and, outside the magic tab, the six
    /// item-count labels.
    /// </summary>
    public void Skill_Top_Setting(Game_Ui_Controller.SKILL_TAB TabType)  //우측 상단 핸드 부분(스킬 슬롯, 징표개수)
    {
        // Item counts are refreshed first because the labels below read the fields it fills.
        UseItem_Setting();
        Transform[] Trans = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans)
        {
            // Lock rule by open-slot count: 4 unlocks slot 4 and keeps slot 5 locked, 5 unlocks
            // both, and any other value locks both. SkillSlotOpenCheck rescans the inventory for
            // each child, and the result only changes when the inventory does.
            if (SkillSlotOpenCheck() == 4)
            {
                if (transChild.name == "slot_Lock_04")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "slot_Lock_05")
                {
                    transChild.gameObject.SetActive(true);
                }
            }
            else if (SkillSlotOpenCheck() == 5)
            {
                if (transChild.name == "slot_Lock_04")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "slot_Lock_05")
                {
                    transChild.gameObject.SetActive(false);
                }
            }
            else
            {
                if (transChild.name == "slot_Lock_04")
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "slot_Lock_05")
                {
                    transChild.gameObject.SetActive(true);
                }
            }

            // The magic tab hides the item panel; every other tab, including SKILL_POPUP from the
            // upgrade popup, shows it with the six counts.
            if (TabType == Game_Ui_Controller.SKILL_TAB.SKILL_TAB_MAGIC)
            {
                if (transChild.name == "sprit")
                {
                    transChild.gameObject.SetActive(false);
                }

            }
            else
            {
                if (transChild.name == "sprit")
                {
                    transChild.gameObject.SetActive(true);
                }
                if (transChild.name == "_text_sprit_1")
                {
                    transChild.GetComponent<UILabel>().text = m_HeroSprit.ToString();      // 영웅의 징표
                }

                if (transChild.name == "_text_sprit_2")
                {
                    transChild.GetComponent<UILabel>().text = m_HumanSprit.ToString();      // 인간의 징표
                }

                if (transChild.name == "_text_sprit_3")
                {
                    transChild.GetComponent<UILabel>().text = m_ElfSprit.ToString();      // 엘프의 징표
                }

                if (transChild.name == "_text_sprit_4")
                {
                    transChild.GetComponent<UILabel>().text = m_BeastSprit.ToString();      // 야수의 징표
                }

                if (transChild.name == "_text_sprit_5")
                {
                    transChild.GetComponent<UILabel>().text = m_DarknessSprit.ToString();      // 암흑의 징표
                }

                if (transChild.name == "_text_sprit_6")
                {
                    transChild.GetComponent<UILabel>().text = m_LightSprit.ToString();      // 빛의 징표
                }
            }
         

        }
    }

    // Destroy Object ( Refresh Skill Slot )
    public void Destroy_Card()
    {
        // Unity's Destroy removes the objects at the end of the frame, while the list is emptied
        // at once so the next rebuild starts clean.
        foreach (GameObject temp in m_Skill_Slot_List)
        {
            Destroy(temp);
        }
        m_Skill_Slot_List.Clear();
    }

    /// <summary>
    /// All six counts are reset to 0 first, so an item that is no longer held shows 0. Each
    /// matching entry overwrites rather than adds, so if several entries share an item ID the last
    /// one's iItemNumber is shown.
    /// </summary>
    public void UseItem_Setting()                   // 사용 아이템 정리 - 무조계 전부 체크하여 넣어준다. 
    {
        List<ItemManager.ItemDto> ListItem = ItemManager.instance.m_AllItemInfoList;    // 서버에서 받아온 아이템 정보 리스트(보유중인 아이템만)

        m_HeroSprit = 0;         // 영웅의 징표
        m_HumanSprit = 0;        // 인간의 징표
        m_ElfSprit = 0;          // 엘프의 징표
        m_BeastSprit = 0;        // 야수의 징표
        m_DarknessSprit = 0;     // 암흑의 징표
        m_LightSprit = 0;        // 빛의 징표

        for (int i = 0; i < ListItem.Count; i++)
        {
            if (ListItem[i].iStaticItemId == 3000001)       // 영웅의 징표
            {
                m_HeroSprit = ListItem[i].iItemNumber;
            }
            if (ListItem[i].iStaticItemId == 3001002)       // 인간의 징표
            {
                m_HumanSprit = ListItem[i].iItemNumber;
            }
            if (ListItem[i].iStaticItemId == 3001003)       // 엘프의 징표
            {
                m_ElfSprit = ListItem[i].iItemNumber;
            }
            if (ListItem[i].iStaticItemId == 3001004)       // 야수의 징표
            {
                m_BeastSprit = ListItem[i].iItemNumber;
            }
            if (ListItem[i].iStaticItemId == 3001005)       // 암흑의 징표
            {
                m_DarknessSprit = ListItem[i].iItemNumber;
            }
            if (ListItem[i].iStaticItemId == 3001006)       // 빛의 징표
            {
                m_LightSprit = ListItem[i].iItemNumber;
            }
        }
    }

    public void Select_Skill(int Skill_ID, bool bRefresh = true)
    {
        // A skill ID of 0 or less does nothing, leaving the pane and the pending selections
        // untouched.
        if (Skill_ID > 0)
        {
            List<SkillTreeUserManager.SkillDto> SkillInfo = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;

            int UserSkillIDtable = -1;
            // Records whether the skill is in the saved inventory; the loop has no break, so the
            // last match wins. The result decides whether the extend button can appear.
            for (int i = 0; i < SkillInfo.Count; i++)           // 다른 스킬을 클릭했을경우 초기화된다.
            {
                if (SkillInfo[i].iStaticSkillId == Skill_ID)
                {
                    UserSkillIDtable = i;
                }
            }

            // Pending points are kept while the same skill is clicked again and dropped when
            // another skill is chosen, so pending points only ever belong to the selected skill.
            if (m_Select_Skill_ID != Skill_ID)      // 다른걸 눌렀을때만 초기화.
            {
                m_Select_Upgrade_Skill_Number.Clear();
            }

            m_Select_Skill_ID = Skill_ID;

            

            // Equipped state drives the equip button's flag and its equip or unequip text below.
            bool bEquipFlag = false;
            for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)     // 장착하려는 스킬이 장착중인지 확인
            {
                if (m_Skill_Equip_Info_List[i].iStaticSkillId == Skill_ID)
                {
                    bEquipFlag = true;      // 현재 슬롯에 있는 스킬이 착용중이 스킬이면 True 
                }
            }

            UserSkillTable TableInfo = TableManager.instance.GetUserSkillTableOnStaticId(Skill_ID);
            // Includes pending points, so a skill bought but not saved shows as owned in the
            // checks below.
            SkillTreeUserManager.SkillDto FindSkillInfo = GetSkillInfo(Skill_ID); // 해당 스킬 ID의 Dto 가져온다.

            //우측 상단 포인트 표시
            Transform[] Trans = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);

            foreach (Transform transChild in Trans)
            {
                if (transChild.name == "_text_point_2")
                {
                    // Remaining points with the same formula as Create_Skill_System, recomputed
                    // because pending selections may have been cleared just above.
                    int Count = m_Select_Upgrade_Skill_Number.Count;
                    int Level = Game_Ui_Controller.instance.GetLevel();
                    int Value = SkillTreeUserManager.instance.GetSkillTotalPoint() + Count;
                    int UserTableValue = TableManager.instance.GetUserLevelTableList()[Level - 1].iUserskillPoint;

                    transChild.GetComponent<UILabel>().text = ((UserTableValue - Value)).ToString();
                }
            }

            Transform[] Trans2 = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true);
            foreach (Transform transChild in Trans2)
            {
                // Switches the main frame from the list overview to the detail view;
                // Create_Skill_System switches it back.
                if (transChild.name == "about_all")     // 스킬 목록 배경  
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "about_skill")   // 스킬설명 세부화면 배경 
                {
                    transChild.gameObject.SetActive(true);
                }

                // Detail image: colored when the category points reach the open condition and any
                // prerequisite skill is owned or pending; gray otherwise. Unlike the slot card,
                // this depends on unlock state, not on ownership.
                if (transChild.name == "texture_skill_about")   // 스킬 이미지 
                {
                    // 사용 가능한 스킬일 경우
                    if ((TableInfo.iOpenConditionPoint <= Get_Skill_Type_Have_Count(Skill_ID)))
                    {
                        if (TableInfo.iOpenConditionSkillID > 0)
                        {
                            SkillTreeUserManager.SkillDto OpenSkillInfo = GetSkillInfo(TableInfo.iOpenConditionSkillID);
                            if (OpenSkillInfo.iStaticSkillId > 0)
                            {
                                SetSkillImage(transChild, Skill_ID);
                            }
                            else
                            {
                                SetSkillImage(transChild, Skill_ID, true);
                            }
                        }
                        else
                        {
                            SetSkillImage(transChild, Skill_ID);
                        }
                        
                    }
                    else
                    {
                        SetSkillImage(transChild, Skill_ID, true);
                    }
                }

                // The equip bar is hidden in the detail view; the same child still receives the
                // skill ID and equip flag further down.
                if (transChild.name == "_bt_magic_setting")
                {
                    transChild.gameObject.SetActive(false);
                }

                // The extend button needs a saved inventory entry, so a skill with only pending
                // points never shows it; among saved skills, only those with a nonzero iAddType
                // do.
                if (UserSkillIDtable == -1)          // 유저 스킬 테이블상 SkillID > 0 일경우 Dto 값 자체가 없어서 못찾는다.
                {
                    if (transChild.name == "bt_extend")
                    {
                        transChild.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (transChild.name == "bt_extend")
                    {
                        if (TableInfo.iAddType == 0)  // 스킬 PlusButton
                        {
                            transChild.gameObject.SetActive(false);
                        }
                        else
                        {
                            transChild.gameObject.SetActive(true);
                        }
                    }
                }

                if (transChild.name == "_text_extend")
                {
                    LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_SKILL_ADD_EFFECT);
                }

                // Item spell is summed over installed items as max(iSpell * (1 + 0.1 * mastery),
                // mastery). Example: iSpell 20 and mastery 3 give max(26, 3) = 26; iSpell 0 and
                // mastery 3 give 3.
                if (transChild.name == "_text_info2")    // 상세설명
                {
                    BattleUserManager.BattleUserInfo UserItemInfo = new BattleUserManager.BattleUserInfo();    // 장착중인 아이템 Spell 계산값 가져오기
                    List<ItemManager.ItemDto> ListItemInfo = ItemManager.instance.GetInstallItemInfo();

                    foreach (ItemManager.ItemDto ItemInfo in ListItemInfo)
                    {
                        float mastery = (float)ItemInfo.iItemMastery;
                        ItemManager.DropItemTable ItemTableInfo = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
                        UserItemInfo.fSpell += Mathf.Max((float)ItemTableInfo.iSpell * (1 + (0.1f * mastery)), mastery);
                    }

                    // The option table row supplies a format string into which the value text is
                    // inserted as argument {0}.
                    OptionEffectTable findOptionInfo = TableManager.instance.GetOptionEffectTableStaticID(TableInfo.iSkillTypeOptionlist);
                    float PlusOption = TableInfo.iParam1;

                    string Option = string.Empty;
                    string TotalState = string.Empty;

                    Total_Scroll_Manager.EquipUnitSlot HeroEquipInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
                    // The base part (unit spell + item spell + the hero's iUnitAddSpell) is shown
                    // only when the hero unit has spell and the skill has a base spell; otherwise
                    // only the bonus appears. The bonus is iParam1, plus the add effect when that
                    // is positive, each in its own color tag.
                    UnitTable findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(HeroEquipInfo.UnitInfo.iStaticUnitId);
                    // BaseState  = Unit Base Spell + Item Base Spell + Hero Skill Base Spell  , BonusState  = Table Option+ Hero Skill Bonus Spell  
                    if (findUnitInfo.iSpell > 0 && TableInfo.iBaseSpell > 0) 
                    {
                        if (UserItemInfo.fSpell > 0)
                        {
                            // Example: unit spell 10, item spell 26 and added spell 4 give a base
                            // of 40; with iParam1 5 and add effect 3 the text reads "40 X 8"
                            // inside the color tags. Item spell above 0 also colors the base
                            // number.
                            float BaseState = (findUnitInfo.iSpell + UserItemInfo.fSpell + HeroEquipInfo.UnitInfo.iUnitAddSpell);
                            if (FindSkillInfo.iAddSkillEffect > 0)
                            {
                                float BonusState = PlusOption + FindSkillInfo.iAddSkillEffect;
                                TotalState = "[82CEFA]" + BaseState.ToString() + "[-] X [FF5E00]" + BonusState.ToString() + "[-]";
                            }
                            else
                            {
                                TotalState = "[82CEFA]" + BaseState.ToString() + "[-] X [1DDB16]" + PlusOption.ToString() + "[-]";
                            }

                            Option = string.Format(findOptionInfo.szOptionString, TotalState);

                        }
                        else
                        {
                            float BaseState = (findUnitInfo.iSpell + UserItemInfo.fSpell + HeroEquipInfo.UnitInfo.iUnitAddSpell);
                            if (FindSkillInfo.iAddSkillEffect > 0)
                            {
                                float BonusState = PlusOption + FindSkillInfo.iAddSkillEffect;
                                TotalState = BaseState.ToString() + " X [FF5E00]" + BonusState.ToString() + "[-]";
                            }
                            else
                            {
                                TotalState = BaseState.ToString() + " X [1DDB16]" + PlusOption.ToString() + "[-]";
                            }
                            Option = string.Format(findOptionInfo.szOptionString, TotalState);
                        }
                    }
                    else 
                    {
                        if (FindSkillInfo.iAddSkillEffect > 0)
                        {
                            float BonusState = PlusOption + FindSkillInfo.iAddSkillEffect;
                            TotalState = "[FF5E00]" + BonusState.ToString() + "[-]";
                            Option = string.Format(findOptionInfo.szOptionString, TotalState);
                        }
                        else
                        {
                            TotalState = "[1DDB16]" + PlusOption.ToString() + "[-]";
                            Option = string.Format(findOptionInfo.szOptionString, TotalState);
                        }
                    }

                    // The object-type text for the skill is appended after the formatted option
                    // text, and the font is then set for the current language.
                    transChild.GetComponent<UILabel>().text = Option + Total_Scroll_Manager.instance.Get_Hero_SkillObjetType(TableInfo.iObjectType);
                    LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);

                }
                if (transChild.name == "_bt_extend")
                {
                    transChild.GetComponent<Skill_Upgrade_Button>().Set_Skill_Static_Number(Skill_ID);
                }
                if (transChild.name == "_bt_1point")
                {
                    transChild.GetComponent<Skill_PointPlus_Button>().Set_Skill_Number(Skill_ID);  // PointPlusButton 강화버튼
                }
                if (transChild.name == "_text_info")
                {
                   transChild.GetComponent<UILabel>().text = TableInfo.iNamekor;
                    LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
                }
                
                if (transChild.name == "_bt_magic_setting") // 마법일 경우 스킬 장착쪽 버튼과 바를 보이게 한다.
                {
                    transChild.GetComponent<Skill_Equip_Button>().Setting_SKill_Number(Skill_ID);     // 스킬 착용
                    transChild.GetComponent<Skill_Equip_Button>().Setting_Equip_Flag(bEquipFlag);      
                                     
                }

                // 추가 효과 값
                if (transChild.name == "_text_extend2") // 효과(감소, 증가)
                {
                    // Add effect display rule used throughout this class: type 1 shows "+N", type
                    // 2 shows "N%", and any other type shows the plain number.
                    if (TableInfo.iAddIntType == 1)    // 개인 차이로인한 %계수 증가형 
                    {
                        transChild.GetComponent<UILabel>().text =  "+" + FindSkillInfo.iAddSkillEffect.ToString();
                    }
                    else if (TableInfo.iAddIntType == 2)    // 개인 차이로인한 %계수 증가형 
                    {
                        transChild.GetComponent<UILabel>().text = FindSkillInfo.iAddSkillEffect.ToString() + "%";
                    }
                    else
                    {
                        transChild.GetComponent<UILabel>().text = FindSkillInfo.iAddSkillEffect.ToString();
                    }
                }

                // 스킬 장착 버튼 
                if (transChild.name == "_text_magic_setting")   //    .... 스킬 장착 버튼 안쪽 글자 타입
                {
                    if (bEquipFlag)
                    {
                        LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BUTTON_UNEQUIP);
                    }
                    else
                    {
                        LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BUTTON_EQUIP);
                    }
                }
                
            }

            // Refreshing the cards also calls Select_Skill again with bRefresh false, which ends
            // the call chain there.
            if (bRefresh)
            {
                Refresh_Skill_Slot(m_Skill_TabType);   // 스킬 ID 장착 변수 체크중..
            }            
        } 
    }

    /// <summary>
    /// Returns the working list object itself, so callers see and affect the same unsaved equip
    /// state.
    /// </summary>
    public List<SkillTreeUserManager.EquipSkillSlotDto> Get_Equip_Skill_List()     // 현재 장착된 스킬 리스트(서버에서 받아온 정보 + View로 ) 정보
    {
        return m_Skill_Equip_Info_List;
    }

    /// <summary>
    /// Toggles the skill in the working equip list: an equipped skill is removed and the tab
    /// rebuilt; an unequipped one is added only while the list is shorter than the open-slot count,
    /// and the clicked card's markers are switched on directly without a rebuild. When all slots
    /// are full, nothing changes. The server is updated later by Equip_Save.
    /// </summary>
    public void Equip_Skill(GameObject Select_Object, int Skill_ID)      // 스킬 장착.
    {
        m_bEquip_Setting = true;
        bool bEquip_flag = false;
        int EquipID = 0;

        for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)
        {
            
            // No break, so when duplicates exist the last matching index is removed.
            if (m_Skill_Equip_Info_List[i].iStaticSkillId == Skill_ID)
            {
                bEquip_flag = true;
                EquipID = i;
            }
        }
        // 등록
        if (bEquip_flag)
        {
            m_Skill_Equip_Info_List.RemoveAt(EquipID);
            Refresh_Skill_Slot(GetSelectTabType());
        }
        else
        {
            // The limit is 4 unless the slot-extension skill raises it. Example: 4 equipped with a
            // limit of 4 means the add is refused.
            if (m_Skill_Equip_Info_List.Count < (int)SkillSlotOpenCheck())
            {                
                SkillTreeUserManager.EquipSkillSlotDto Dto = new SkillTreeUserManager.EquipSkillSlotDto();
                Dto.iStaticSkillId = Skill_ID;
                Dto.iSkillEquipSlotIdx = m_Skill_Equip_Info_List.Count;
                m_Skill_Equip_Info_List.Add(Dto);

                Transform[] Trans2_Sub = Select_Object.GetComponentsInChildren<Transform>(true);
                foreach (Transform transChild in Trans2_Sub)
                {
                    if (transChild.name == "Equip_1")
                    {
                        transChild.gameObject.SetActive(true);
                    }
                    if (transChild.name == "Equip_2")
                    {
                        transChild.gameObject.SetActive(true);
                    }
                }
            }
        }
        // Renumbers slots so indices stay contiguous. Example: [A:0, B:1, C:2] with B removed
        // becomes [A:0, C:1].
        for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)
        {
            m_Skill_Equip_Info_List[i].iSkillEquipSlotIdx = i;
        }


        // The equip button text follows whether the skill in the detail pane, not necessarily the
        // toggled one, is now equipped.
        Transform[] Trans = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true);
        foreach (Transform transChild in Trans)
        {
            if (transChild.name == "_text_magic_setting")     // 스킬 EquipButton
            {
                bool bEquipFlag = false;
                for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)
                {
                    if (m_Skill_Equip_Info_List[i].iStaticSkillId == m_Select_Skill_ID)
                    {
                        bEquipFlag = true;
                    }
                }
                if (bEquipFlag == false)
                {
                    LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BUTTON_EQUIP);
                }
                else
                {
                    LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_BUTTON_UNEQUIP);
                }                
            }
        }

        Transform[] Trans2 = m_Skill_Top_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans2)
        {
            // Lock icons are updated only for counts 4 and 5; any other count leaves them as they
            // were.
            if (SkillSlotOpenCheck() == 4)
            {
                if (transChild.name == "slot_Lock_04")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "slot_Lock_05")
                {
                    transChild.gameObject.SetActive(true);
                }
            }
            else if (SkillSlotOpenCheck() == 5)
            {
                if (transChild.name == "slot_Lock_04")
                {
                    transChild.gameObject.SetActive(false);
                }
                if (transChild.name == "slot_Lock_05")
                {
                    transChild.gameObject.SetActive(false);
                }
            }


            // Redraws the five slot icons so the bar matches the new list order immediately.
            for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)
            {
                if (transChild.name == "texture_skill_" + (i+1).ToString())
                {
                    if (m_Skill_Equip_Info_List[i].iStaticSkillId > 0)
                    {
                        SetSkillImage(transChild, m_Skill_Equip_Info_List[i].iStaticSkillId);
                    }
                    else
                    {
                        SetSkillImage(transChild, 0, false, true);
                    }
                }                
            }
            for (int i = m_Skill_Equip_Info_List.Count; i < 5; i++)
            {
                if (transChild.name == "texture_skill_" + (i+1).ToString())
                {
                    SetSkillImage(transChild, 0, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Finds the first inventory skill whose option list matches the compared option ID: 0 points
    /// returns 4, 1 point returns that skill's iParam1, and any other point value keeps scanning.
    /// Without such a skill the result is 4.
    /// </summary>
    public int SkillSlotOpenCheck() // 스킬 개방 슬롯 상태체크
    {
        List<SkillTreeUserManager.SkillDto> UserSkillInfo = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;   // 유저가 보유중인 스킬 정보 ( 유저 가지고있는)

        for (int i = 0; i < UserSkillInfo.Count;i++)
        {
            UserSkillTable findSkillInfo = TableManager.instance.GetUserSkillTableOnStaticId(UserSkillInfo[i].iStaticSkillId);          // 유저가 보유중인 스킬 정보(테이블)

            if (findSkillInfo.iSkillTypeOptionlist == 1015)     // 최대 스킬 장착 수 옵션
            {
                if (UserSkillInfo[i].iSkillPoint == 0) // 개방 안됨
                {
                    return 4;
                }
                else if (UserSkillInfo[i].iSkillPoint == 1)
                {
                    return findSkillInfo.iParam1;
                }
            }
        }
        return 4;
    }

    // 업그레이드 창 
    public void Create_Skill_Upgrade_Setting(int SkillStaticID)
    {
        // Uses GetSkillInfo, so the point count includes pending points while the add effect is
        // the saved one.
        SkillTreeUserManager.SkillDto findSkillInfo = GetSkillInfo(SkillStaticID);
        UserSkillTable findSkillTableInfo = TableManager.instance.GetUserSkillTableOnStaticId(SkillStaticID);

        // When the effect has reached the table maximum no popup opens.
        if (findSkillTableInfo.iAddMax == findSkillInfo.iAddSkillEffect)
        {
            return;
        }

        GameObject Load_Test = Ui_Link.instance.m_Popup_Frame;

        GameObject Load_Popup = Resources.Load("Prefab/UI_Prefrb/[POPUP]Skill_Extend") as GameObject;
        // The popup is instantiated under Ui_Link's popup frame, its local transform reset from
        // the prefab, and it is registered with Ui_Link, which can later destroy it.
        m_Skill_Popup_Frame = Instantiate(Load_Popup, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_Skill_Popup_Frame.transform.parent = Load_Test.transform;
        m_Skill_Popup_Frame.transform.localPosition = Load_Popup.gameObject.transform.localPosition;
        m_Skill_Popup_Frame.transform.localScale = Load_Popup.gameObject.transform.localScale;
        Ui_Link.instance.Set_Popup_Card(m_Skill_Popup_Frame);

        // Remembered as the value before any roll in this popup; Skill_Up_Effect shows it in its
        // number column.
        m_Last_Add_Effect_Num = findSkillInfo.iAddSkillEffect;

        Transform[] Trans = m_Skill_Popup_Frame.GetComponentsInChildren<Transform>(true);

        foreach (Transform transChild in Trans)     // 우측 상단 스킬 포인트 설정 
        {
            if (transChild.name == "texture_skill_Extend")   // 스킬 이미지 
            {
                SetSkillImage(transChild, SkillStaticID);
            }
            if (transChild.name == "_text_info")   // 스킬 이름
            {
                  transChild.GetComponent<UILabel>().text = findSkillTableInfo.iNamekor; // 스킬 이름
                  LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
            }
            if (transChild.name == "_text_reward")   // 현재 효과 값 
            {
                if (findSkillTableInfo.iAddIntType == 1)
                {
                    transChild.GetComponent<UILabel>().text = "+" + findSkillInfo.iAddSkillEffect.ToString();
                }
                else if (findSkillTableInfo.iAddIntType == 2)
                {
                    transChild.GetComponent<UILabel>().text = findSkillInfo.iAddSkillEffect.ToString() + "%";
                }
                else
                {
                    transChild.GetComponent<UILabel>().text = findSkillInfo.iAddSkillEffect.ToString();
                }
            }
            if (transChild.name == "_Text_FP")        // 수트라 개수
            {
                transChild.GetComponent<UILabel>().text = findSkillTableInfo.iCostFP.ToString();
            }
            if (transChild.name == "_Text_Gem")        // 보석 개수
            {
                transChild.GetComponent<UILabel>().text = findSkillTableInfo.iCostGem.ToString();
            }
            // Both upgrade buttons receive the skill ID; the gem button also receives the gem cost
            // from the table.
            if (transChild.name == "_bt_Use_Gem")        // 보석 사용 버튼
            {
                transChild.GetComponent<Skill_Up_Gem_Button>().Set_Select_Skill_Number(SkillStaticID);
                transChild.GetComponent<Skill_Up_Gem_Button>().Set_Select_Gem(findSkillTableInfo.iCostGem);
            }
            if (transChild.name == "_bt_Use_need")        // 서트라 사용 버튼
            {
                transChild.GetComponent<Skill_Up_FP_Button>().Set_Select_Skill_Number(SkillStaticID);
            }
            if (transChild.name == "_text_use_gem")  // 보석 사용 관련 텍스트 
            {
                LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_SKILL_USE_GEM_TEXT);
            }
            if (transChild.name == "_Text_ready")  // 서트라 사용 관련 텍스트 
            {
                LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_SKILL_USE_FP_POINT);
            }

            if (transChild.name == "_text_info_need")  // 주의사항
            {
                LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_SKILL_TIP_TEXT);
            }

            if (transChild.name == "_text_extend")  //  효과
            {
                LocalizeManager.instance.SetLocalTextKey(transChild.gameObject, String_Define.T_String.TB_SKILL_ADD_EFFECT);
            }
        }

        // The top bar is redrawn with the popup tab, which shows the item-count panel.
        SetEffect_Playing_Flag(true);
        Skill_Top_Setting(Game_Ui_Controller.SKILL_TAB.SKILL_POPUP);
    }


    public void SetEffect_Playing_Flag(bool Flag)
    {
        m_bSkillUp_Effect = Flag;
    }

    public bool GetEffect_Playing_Flag()
    {
        return m_bSkillUp_Effect;
    }

    public void PointUp_Select_Skill_Number(int Skill_ID)   // 스킬 강화 스킬 포인트 증가시킴.
    {
#region [ 연출되는 흐름에 체크되지않는 버튼 체크 관련. ] //-----------------------------------------------------
        // Recomputes the same point values the buttons show, so the limits are checked here even
        // when a button was pressed during an animation.
        int Count = m_Select_Upgrade_Skill_Number.Count;
        int Level = Game_Ui_Controller.instance.GetLevel();
        int Value = SkillTreeUserManager.instance.GetSkillTotalPoint() + Count;
        int UserTableValue = TableManager.instance.GetUserLevelTableList()[Level - 1].iUserskillPoint;

        List<SkillTreeUserManager.SkillDto> SkillInfo = SkillTreeUserManager.instance.GetSkillInventoryInfo().skill_list;   // 유저가 가지고 있는 

        int UserHaveCount = 0;
        for (int i = 0; i < SkillInfo.Count; i++)
        {
            if (SkillInfo[i].iStaticSkillId == Skill_ID)
            {
                UserHaveCount = SkillInfo[i].iSkillPoint;
            }
        }

        int Count2 = 0;
        for (int i = 0; i < m_Select_Upgrade_Skill_Number.Count; i++)
        {
            if (m_Select_Upgrade_Skill_Number[i] == Skill_ID)
            {
                Count2++;
            }
        }

        UserSkillTable findSkillInfo = TableManager.instance.GetUserSkillTableOnStaticId(Skill_ID);

#endregion      //-----------------------------------------------------
        // A point is added only while saved plus pending points stay below the allowance and the
        // skill's saved plus pending points stay below iAddMax. Example: allowance 10 with 8 spent
        // and 1 pending passes since 9 < 10; a skill with 2 saved and 1 pending and iAddMax 3
        // fails since 3 < 3 is false.
        if (Value < UserTableValue && UserHaveCount + Count2 < findSkillInfo.iAddMax)   // 남은 포인트가 있고 스킬 최대치 미만일때만 선택
        {
            m_Select_Upgrade_Skill_Number.Add(Skill_ID);
            Refresh_Skill_Slot(m_Skill_TabType);
        }
    }

    /// <summary>
    /// Coroutine for an upgrade roll: builds the roulette text, waits for the animation, shows
    /// success or failure in the popup, then updates the detail pane and stores AddEffect. Success
    /// means AddEffect is larger than the effect returned by GetSkillStaticInfo at the start, and
    /// every comparison runs before SetSkill_PlusPoint stores the new value.
    /// </summary>
    public IEnumerator Skill_Up_Effect(int SkillID, int AddEffect)
    {
        SkillTreeUserManager.SkillDto findSkillInfo = SkillTreeUserManager.instance.GetSkillStaticInfo(SkillID);
        UserSkillTable findSkillTableInfo = TableManager.instance.GetUserSkillTableOnStaticId(SkillID);

        // Candidate values for the spinning column come from the table list for the skill's
        // iAddType; the list must not be empty, since an index into it is taken on every pass.
        ArrayList ResultInfo = TableManager.instance.GetUserSkillAddTableResultList(findSkillTableInfo.iAddType);       // 연추용 랜덤 증가값 형성

        string Result = string.Empty;
        // Builds the roulette text one line per pass: pass 1 writes the rolled AddEffect and then
        // a random value, pass 16 writes the value before this roll, and every other pass writes
        // one random candidate, giving 21 lines. For display type 3 or higher, pass 16 uses the
        // effect returned at the start instead of m_Last_Add_Effect_Num.
        for (int i = 0; i < 20; i++)
        {
            int iRandomIndex = Random.Range(0, ResultInfo.Count);
            if (i == 1)
            {
                if (findSkillTableInfo.iAddIntType == 1)
                {
                    Result += "+" + AddEffect.ToString();
                }
                else if (findSkillTableInfo.iAddIntType == 2)
                {
                    Result += AddEffect.ToString() + "%";
                }
                else
                {
                    Result += AddEffect.ToString();
                }
                Result += "\n";            
            }
            if (i == 16)
            {
                if (findSkillTableInfo.iAddIntType == 1)
                {
                    Result += "+" + m_Last_Add_Effect_Num.ToString();
                }
                else if (findSkillTableInfo.iAddIntType == 2)
                {
                    Result += m_Last_Add_Effect_Num.ToString() + "%";
                }
                else
                {
                    Result += findSkillInfo.iAddSkillEffect.ToString();
                }
                Result += "\n";
            }
            else
            {
                if (findSkillTableInfo.iAddIntType == 1)
                {
                    Result += "+" + ResultInfo[iRandomIndex].ToString();
                }
                else if (findSkillTableInfo.iAddIntType == 2)
                {
                    Result += ResultInfo[iRandomIndex].ToString() + "%";
                }
                else
                {
                    Result += ResultInfo[iRandomIndex].ToString();
                }
                Result += "\n";
            }
        }

        // Shows the roulette animation, hides the current value and the finishing effect, and
        // destroys any effect clone left by an earlier roll in the same popup.
        Transform[] TransPopup = m_Skill_Popup_Frame.GetComponentsInChildren<Transform>(true);
        foreach (Transform transChild in TransPopup)     // 스킬 강화시 돌아가는 이펙트(숫자 롤렛)
        {
            if (transChild.name == "_text_extend2")
            {
                transChild.GetComponent<UILabel>().text = Result;
                LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
            }
            if (transChild.name == "extend_ani")
            {
                transChild.gameObject.SetActive(true);
            }
            if (transChild.name == "_effect")   // 마지막 이펙트
            {
                transChild.gameObject.SetActive(false);
            }
            if (transChild.name == "ef_Skill_Extend(Clone)")
            {
                Destroy(transChild.gameObject);
            }
            if (transChild.name == "_text_reward")        // 스킬 강화 스킬 효과 값
            {
                transChild.gameObject.SetActive(false);
            }
        }

        if (m_Skill_Up_Item_Slot != null)
        {
            Destroy(m_Skill_Up_Item_Slot);
        }

        // 스킬 롤렛 돌아가는 사운드
        Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fSkillRoultteStart,
                                                     Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ROULETTE,
                                                     Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // Waits 3.8 seconds while the roulette spins and its sound plays, before revealing the
        // result.
        yield return new WaitForSeconds(3.8f);
        
        Transform[] TransPopupArray = m_Skill_Popup_Frame.GetComponentsInChildren<Transform>(true);
        foreach (Transform transChild in TransPopupArray)     // 롤렛 효과가 종료되면
        {
            if (transChild.name == "extend_ani")   // 롤렛 효과 
            {
                transChild.gameObject.SetActive(false);
            }

            // On success the finishing effect is shown, a new effect prefab is spawned under it
            // and destroyed after 1 second, and the success sound plays.
            if (transChild.name == "_effect" && findSkillInfo.iAddSkillEffect < AddEffect)   // 마지막 이펙트
            {
                transChild.gameObject.SetActive(true);
                GameObject ef_Effect = Resources.Load("Prefab/UI_Prefrb/ef_Skill_Extend") as GameObject;
                GameObject objCard = Instantiate(ef_Effect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                objCard.transform.parent = transChild.transform;
                objCard.transform.localPosition = ef_Effect.gameObject.transform.localPosition;
                objCard.transform.localScale = ef_Effect.gameObject.transform.localScale;

                Transform[] Child = transChild.GetComponentsInChildren<Transform>(true);
                foreach (Transform trans in Child)
                {
                    if (trans.name == "_text_reward")
                    {
                        // This check repeats the outer condition, so inside this block only the
                        // success branch can run.
                        if (findSkillInfo.iAddSkillEffect < AddEffect)      // 이전 효과값과 현재 효과 값을 비교(강화에 성공했을때만)
                        {
                            // 성공
                            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANTSUCCESS,
                                                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                            if (findSkillTableInfo.iAddIntType == 1)
                            {
                                trans.GetComponent<UILabel>().text = "+" + AddEffect.ToString();
                            }
                            else if (findSkillTableInfo.iAddIntType == 2)
                            {
                                trans.GetComponent<UILabel>().text = AddEffect.ToString() + "%";
                            }
                            else
                            {
                                trans.GetComponent<UILabel>().text = AddEffect.ToString();
                            }
                        }
                        else  //실패 스킬 효과값 변동상황이 없으면
                        {
                            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ENCHANTFAIL,
                                                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                            if (findSkillTableInfo.iAddIntType == 1)
                            {
                                trans.GetComponent<UILabel>().text = "[FF0000]" + "+" + AddEffect.ToString();
                            }
                            else if (findSkillTableInfo.iAddIntType == 2)
                            {
                                trans.GetComponent<UILabel>().text = "[FF0000]" + AddEffect.ToString() + "%";
                            }
                            else
                            {
                                trans.GetComponent<UILabel>().text = "[FF0000]" + AddEffect.ToString();
                            }
                        }
                    }                    
                }               
                Destroy(objCard, 1.0f);                
            }

            // The reward label is shown again; on failure it displays the rolled value behind a
            // color tag prefix.
            if (transChild.name == "_text_reward")
            {
                transChild.gameObject.SetActive(true);        // 스킬 강화 스킬 효과 값
            }

            if (transChild.name == "_text_reward")        // 스킬 강화 스킬 효과 값
            {
                if (findSkillInfo.iAddSkillEffect < AddEffect)      // 이전 효과값과 현재 효과 값을 비교(강화에 성공했을때만)
                {
                    if (findSkillTableInfo.iAddIntType == 1)
                    {
                        transChild.GetComponent<UILabel>().text = "+" + AddEffect.ToString();
                    }
                    else if (findSkillTableInfo.iAddIntType == 2)
                    {
                        transChild.GetComponent<UILabel>().text = AddEffect.ToString() + "%";
                    }
                    else
                    {
                        transChild.GetComponent<UILabel>().text = AddEffect.ToString();
                    }
                }
                else  //실패 스킬 효과값 변동상황이 없으면
                {
                    if (findSkillTableInfo.iAddIntType == 1)
                    {
                        transChild.GetComponent<UILabel>().text = "[FF0000]" + "+" + AddEffect.ToString();
                    }
                    else if (findSkillTableInfo.iAddIntType == 2)
                    {
                        transChild.GetComponent<UILabel>().text = "[FF0000]" + AddEffect.ToString() + "%";
                    }
                    else
                    {
                        transChild.GetComponent<UILabel>().text = "[FF0000]" + AddEffect.ToString();
                    }
                }
            }
        }
        // A further 1.5 seconds pass before the main detail pane is updated.
        yield return new WaitForSeconds(1.5f);

        Transform[] TransMainArray = m_Skill_Main_Frame.GetComponentsInChildren<Transform>(true);
        foreach (Transform transChild in TransMainArray)     // 우측 상단 스킬 포인트 설정 
        {
            // The main pane's text animation and effect play only on success; a failed roll skips
            // them.
            if (transChild.name == "ani_text" && findSkillInfo.iAddSkillEffect < AddEffect)
            {
                transChild.animation.Play();
            }
            // 추가한 GameObj 삭제
            if (transChild.name == "ef" && findSkillInfo.iAddSkillEffect < AddEffect)    //mainScroll에 있는 이펙트 스킬 상승
            {
                transChild.gameObject.SetActive(true);
                GameObject ef_Effect = Resources.Load("Prefab/UI_Prefrb/ef_Skill_Extend") as GameObject;
                GameObject objCard = Instantiate(ef_Effect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                objCard.transform.parent = transChild.transform;
                objCard.transform.localPosition = ef_Effect.gameObject.transform.localPosition;
                objCard.transform.localScale = ef_Effect.gameObject.transform.localScale;

                Transform[] Child = transChild.GetComponentsInChildren<Transform>(true);
                foreach (Transform trans in Child)
                {
                    if (trans.name == "_text_reward")
                    {
                        trans.GetComponent<UILabel>().text = string.Empty;
                    }
                }
                Destroy(objCard, 1.0f);
            }
            // On success the detail value shows the rolled AddEffect; on failure it goes back to
            // the value held before the roll.
            if (transChild.name == "_text_extend2")        // 우측 배경 효과 stop, (증가, 감소)
            {
                if (findSkillInfo.iAddSkillEffect < AddEffect)     // 강화 성공
                {
                    if (findSkillTableInfo.iAddIntType == 1)    //% 형
                    {
                        transChild.GetComponent<UILabel>().text =  "+" + AddEffect.ToString();
                    }
                    else if (findSkillTableInfo.iAddIntType == 2)    // 개인%형
                    {
                        transChild.GetComponent<UILabel>().text = AddEffect.ToString() + "%";
                    }
                    else
                    {
                        transChild.GetComponent<UILabel>().text = AddEffect.ToString();
                    }
                }
                else  // 강화 실패
                {
                    if (findSkillTableInfo.iAddIntType == 1)    //% 형
                    {
                        transChild.GetComponent<UILabel>().text = "+" + findSkillInfo.iAddSkillEffect.ToString();
                    }
                    else if (findSkillTableInfo.iAddIntType == 2)    // 개인%형
                    {
                        transChild.GetComponent<UILabel>().text = findSkillInfo.iAddSkillEffect.ToString() + "%";
                    }
                    else
                    {
                        transChild.GetComponent<UILabel>().text = findSkillInfo.iAddSkillEffect.ToString();
                    }
                }
            }
            // The detail description is rewritten only on success, using AddEffect as the bonus.
            // Unlike Select_Skill, the base part here depends only on the skill's iBaseSpell and
            // not on the hero unit having spell.
            if (transChild.name == "_text_info2")    // 우측 상세설명
            {
                BattleUserManager.BattleUserInfo UserItemInfo = new BattleUserManager.BattleUserInfo();    // 장착중인 아이템 Spell 계산값 가져오기
                List<ItemManager.ItemDto> ListItemInfo = ItemManager.instance.GetInstallItemInfo();
                foreach (ItemManager.ItemDto ItemInfo in ListItemInfo)
                {
                    float mastery = (float)ItemInfo.iItemMastery;
                    ItemManager.DropItemTable ItemTableInfo = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
                    UserItemInfo.fSpell += Mathf.Max((float)ItemTableInfo.iSpell * (1 + (0.1f * mastery)), mastery);
                }

                OptionEffectTable findOptionInfo = TableManager.instance.GetOptionEffectTableStaticID(findSkillTableInfo.iSkillTypeOptionlist);
                float PlusOption = findSkillTableInfo.iParam1;

                Total_Scroll_Manager.EquipUnitSlot HeroEquipInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
                UnitTable findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(HeroEquipInfo.UnitInfo.iStaticUnitId);
                string OptionText = string.Empty;
                string Tatal_State = string.Empty;
                
                // BaseState  = Unit Base Spell + Item Base Spell + Hero Skill Base Spell  , BonusState  = Table Option+ Hero Skill Bonus Spell  
                if(findSkillInfo.iAddSkillEffect < AddEffect) // 스킬 강화했을때 강화값이 더 크다면 보여주기
                {
                    if (findSkillTableInfo.iBaseSpell > 0)
                    {
                        if (UserItemInfo.fSpell > 0) 
                        {
                            float BaseState = (UserItemInfo.fSpell + HeroEquipInfo.UnitInfo.iUnitAddSpell + findUnitInfo.iSpell);         // Hero 효과값(스킬 증폭값)
                            if (AddEffect > 0)
                            {
                                float BonusState = PlusOption + AddEffect;
                                Tatal_State = "[82CEFA]" + BaseState.ToString() + "[-] X [FF5E00]" + BonusState.ToString() + "[-]";
                            }
                            else
                            {
                                Tatal_State = "[82CEFA]" + BaseState.ToString() + "[-] X [1DDB16]" + PlusOption.ToString() + "[-]";
                            }
                            OptionText = string.Format(findOptionInfo.szOptionString, Tatal_State);
                 
                        }
                        else
                        {
                            float BaseState = (UserItemInfo.fSpell + HeroEquipInfo.UnitInfo.iUnitAddSpell + findUnitInfo.iSpell);         // Hero 효과값(스킬 증폭값)
                            if (AddEffect > 0)
                            {
                                float BonusState = PlusOption + AddEffect;
                                Tatal_State = BaseState.ToString() + " X [FF5E00]" + BonusState.ToString() + "[-]";
                            }
                            else
                            {
                                Tatal_State = BaseState.ToString() + " X [1DDB16]" + PlusOption.ToString() + "[-]";
                            }
                             OptionText = string.Format(findOptionInfo.szOptionString, Tatal_State);
                        }
                    }
                    else
                    {                        
                        if (AddEffect > 0)
                        {
                            float BonusState = PlusOption + AddEffect;
                            Tatal_State = "[FF5E00]" + BonusState.ToString() + "[-]";
                             OptionText = string.Format(findOptionInfo.szOptionString, Tatal_State);
                        }
                        else
                        {
                            Tatal_State = "[1DDB16]" + PlusOption.ToString() + "[-]";
                            OptionText = string.Format(findOptionInfo.szOptionString, Tatal_State);
                        }


                    }
                    transChild.GetComponent<UILabel>().text = OptionText + Total_Scroll_Manager.instance.Get_Hero_SkillObjetType(findSkillTableInfo.iObjectType);
                    LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);

                }                
            }
        }

        // The rolled value is stored even when it is not larger, and only after both waits, so
        // leaving the screen mid-animation can stop the coroutine before this line.
        SkillTreeUserManager.instance.SetSkill_PlusPoint(SkillID, AddEffect);
        
        // Reaching the table maximum closes the popup, since no further upgrade is possible.
        if (findSkillTableInfo.iAddMax == AddEffect)    // 최대 치에 도달하면 
        {
            SkillTreeManager.instance.Skill_Top_Setting(SkillTreeManager.instance.GetSelectTabType());     // 업데이트 포인트 표시
            Ui_Link.instance.Destroy_Popup_Card();         // 팝업창 종료시키게 한다.
        }

        // The next roll in this popup compares its column against this value.
        m_Last_Add_Effect_Num = AddEffect;
        // The top bar is redrawn with the popup tab even when the popup was just closed above.
        Skill_Top_Setting(Game_Ui_Controller.SKILL_TAB.SKILL_POPUP);
        SkillTreeManager.instance.SetEffect_Playing_Flag(true);

    }




    /// <summary>
    /// Returns the pending list object itself, so additions by callers become pending selections
    /// directly.
    /// </summary>
    public List<int> Get_Select_Upgrade_Skill_List()    // PointPlus Button에서 사용 
    {
        return m_Select_Upgrade_Skill_Number;
    }

    // Save (Scene Change, Skill Exit, Equip, Clear)
    public void Skill_Save_Button()     // 원화 대신 서버에 연결 Save Send 
    {
        // Sends only when points are pending. The slot list sent holds only placeholder entries
        // with ID -1 for indices from the equipped count up to 4; example: with 2 equipped,
        // placeholders for 2, 3 and 4. Pending points are not cleared here.
        if (m_Select_Upgrade_Skill_Number.Count > 0)        // 선택한 스킬이 있을경우에만 패킷 전송
        {
            List<SkillTreeUserManager.EquipSkillSlotDto> emptySlotSave = new List<SkillTreeUserManager.EquipSkillSlotDto>();   // 일단 장착중인 스킬 클라이언트에서 넣어주자.
            for (int i = m_Skill_Equip_Info_List.Count; i < 5; i++)
            {
                SkillTreeUserManager.EquipSkillSlotDto Dto = new SkillTreeUserManager.EquipSkillSlotDto();
                Dto.iStaticSkillId = -1;
                Dto.iSkillEquipSlotIdx = i;
                emptySlotSave.Add(Dto);
            }

            SetSkillPacket.instance.SetSkillPacketSendMessage(m_Select_Upgrade_Skill_Number, emptySlotSave);
        }
    }

    public void Equip_Save()   // 원화 대신 서버에 연결 Save Send 
    {
        // Pending points are cleared first, so the packet sent below carries an empty upgrade list
        // and only the slot layout.
        m_Select_Upgrade_Skill_Number.Clear();
        List<SkillTreeUserManager.EquipSkillSlotDto> SaveSkillUpgradeList = new List<SkillTreeUserManager.EquipSkillSlotDto>();   // 장착중인 스킬 리스트
        // Sends all five slots: the equipped entries in list order, then ID -1 placeholders for
        // the rest. Example: 3 equipped gives entries for indices 0 to 2 and placeholders for 3
        // and 4.
        for (int i = 0; i < m_Skill_Equip_Info_List.Count; i++)     
        {
            SaveSkillUpgradeList.Add(m_Skill_Equip_Info_List[i]);
        }

        for(int i = m_Skill_Equip_Info_List.Count; i < 5; i++)
        {
            SkillTreeUserManager.EquipSkillSlotDto Dto = new SkillTreeUserManager.EquipSkillSlotDto();  
            Dto.iStaticSkillId = -1;
            Dto.iSkillEquipSlotIdx = i;            
            SaveSkillUpgradeList.Add(Dto);
        }

        // The server's current slot list and the new one are both passed to the equip-analysis
        // call before sending, while the server list still holds the old layout.
        KontagentManager.instance.KontagentSkillEquipAnalize(SkillTreeUserManager.instance.GetSkillInventoryInfo().equipSkillSlot_list, SaveSkillUpgradeList);

        SetSkillPacket.instance.SetSkillPacketSendMessage(m_Select_Upgrade_Skill_Number, SaveSkillUpgradeList, true);
    }

    public void Setting_Save_EquipList()
    {
        // Rebuilds the working equip list from the server's slot array, skipping entries with ID 0
        // or less, so empty slots never occupy a place in the list.
        m_Skill_Equip_Info_List.Clear();

        List<SkillTreeUserManager.EquipSkillSlotDto> CheckEquipList = SkillTreeUserManager.instance.GetSkillInventoryInfo().equipSkillSlot_list;   // 장착된 스킬 슬롯 배열

        for (int i = 0; i < CheckEquipList.Count; i++)
        {
            if (CheckEquipList[i].iStaticSkillId > 0)
            {
                // Equip_Skill assigns a field on a list element, so EquipSkillSlotDto must be a
                // class; the entries added here are the same objects held in the server inventory,
                // and renumbering in Equip_Skill changes them there too.
                m_Skill_Equip_Info_List.Add(CheckEquipList[i]);
            }
        }
    }

    /// 스킬 관련 전부 체크  
    public void SetSkillImage(Transform transChild, int iStaticId, bool bGrayColor = false, bool NoSkill = false)
    {
        // NoSkill clears the material and ignores iStaticId, which is how empty slot icons are
        // blanked.
        if (NoSkill)
        {
            transChild.gameObject.GetComponent<UITexture>().material = null;
        }
        else
        {
            UserSkillTable findId = TableManager.instance.GetUserSkillTableOnStaticId(iStaticId);
            // Loads the skill's texture from Resources by its table file name; when nothing loads,
            // the target keeps its previous material.
            Texture2D Tex = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Skill/" + findId.szFilename) as Texture2D;

            if (Tex)         // 유저가 보유중인 스킬일 경우
            {
                string MaterialKey = findId.szFilename + (bGrayColor ? "_gray" : "");
                Material material;
                // A cache entry that Unity reports as null after being destroyed is rebuilt, so
                // stale materials are never assigned.
                if (!m_Skill_Material_Cache.TryGetValue(MaterialKey, out material) || material == null)
                {
                    material = new Material(Shader.Find("Unlit/Transparent Colored"));

                    if (bGrayColor)      // 클릭 불가능 skill
                    {
                        // The grayscale texture is built only on a cache miss, so each file is
                        // converted at most once.
                        Texture2D GrayTexture = ConvertGrayScaleImage(Tex);
                        material.SetTexture("_MainTex", GrayTexture);
                    }
                    else
                    {
                        material.SetTexture("_MainTex", Tex);
                    }
                    m_Skill_Material_Cache[MaterialKey] = material;
                }

                transChild.gameObject.GetComponent<UITexture>().material = material;                
            }
        }
    }

    ///------------------- 스킬 나이트 메어(Night Mare) 스킬 UI에서 회색으로 보여주기 -----------------------///
    private Texture2D ConvertGrayScaleImage(Texture2D targetTexture)
    {
        // Returns a new texture with each pixel's red, green and blue replaced by their integer
        // average; alpha is kept. Example: (90, 120, 200) becomes 410 / 3 = 136 in all three.
        // GetPixels32 needs the source texture to be readable.
        Texture2D newTexture = new Texture2D(targetTexture.width, targetTexture.height);
        Color32[] newPixels = targetTexture.GetPixels32();
        for (int y = 0; y < newTexture.height; y++)
        {
            for (int x = 0; x < newTexture.width; x++)
            {
                // GetPixels32 returns rows from the bottom up, so y * width + x addresses the same
                // pixel in both textures, which have equal size.
                int index = y * newTexture.width + x;
                byte brightness = (byte)(((int)newPixels[index].r + (int)newPixels[index].g + (int)newPixels[index].b) / 3);
                newPixels[index].r = brightness;
                newPixels[index].g = brightness;
                newPixels[index].b = brightness;
            }
        }
        newTexture.SetPixels32(newPixels);
        // Apply uploads the modified pixels; without it the new texture would not show the gray
        // image.
        newTexture.Apply();

        return newTexture;
    }
    ///------------------------------------------------------------------------------------------------------///

    public void Close_Skill_Frame() //마지막에 닫을경우, 등. 기타등등 초기화시킴.
    {
        // Pending points are dropped without being sent and the cards destroyed; the working equip
        // list is left as is until Setting_Save_EquipList reloads it.
        m_Select_Upgrade_Skill_Number.Clear();
        Destroy_Card();
        m_bEquip_Setting = false;
    }


}
