/*
 * Drives a quest-based tutorial by attaching pointer-arrow prefabs to the UI element or world
 * building the player should touch next. The current main quest comes from QuestManager and the
 * steps come from TableManager's tutorial rows, each keyed by quest id, quest step, state number,
 * button name and optional building id. RefreshTutorialMode clears old arrows, works out which
 * rows apply, and passes each row's button name to Create_Arrow_Setting, which finds the matching
 * objects and attaches arrows. Push_Button is called on clicks: it advances the shared
 * m_State_Number when the click matches the expected row and resets it otherwise, then redraws.
 * Several world cases re-enter RefreshTutorialMode themselves after changing the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {

    /// <summary>
    /// Identifiers for tutorial targets. Push_Button turns a value into its name through
    /// Get_Enum_String and compares it with the table's szButtonName, and Create_Arrow_Setting
    /// switches on the same strings, so renaming a member breaks both matches. Some members, such
    /// as GACHA, MAKE_BUTTON and MAGIC_CARD, have no case in Create_Arrow_Setting and produce no
    /// arrow.
    /// </summary>
    public enum TUTORIAL_TYPE
    {
        MAIN_QUEST,
        MENU_1,
        MENU_2,

        STORY,
        BATTLE,
        POST,

        BUILDING,
        ITEM,
        UNIT,

        REDESIGN,
        RANKING,

        CASHSHOP,
        HONORSHOP,
        GACHA,

        REDESIGN_OUT,

        BUILDING_CARD,
        ITEM_CARD,

        OK_BUTTON,
        MAKE_BUTTON,

        BUILD_TAB_1,
        BUILD_TAB_2,
        BUILD_TAB_3,
        BUILD_TAB_4,
        BUILD_TAB_5,
        BUILD_TAB_6,

        ITEM_TAB_1,
        ITEM_TAB_2,
        ITEM_TAB_3,
        ITEM_TAB_4,
        ITEM_TAB_5,
        ITEM_TAB_6,

        UNIT_TAB_1,
        UNIT_TAB_2,
        UNIT_TAB_3,
        UNIT_TAB_4,
        UNIT_TAB_5,
        UNIT_TAB_6,
        UNIT_TAB_7,

        W_FARM,
        W_FIRE,
        W_BUSINESS,
        W_MILITARY,
        W_UPGRADECENTER,
        W_STRATEGY,
        W_MAGETOWER,

        MAKE_UNIT_CARD,
        FARM_CARD,
        INVEN_UNIT_CARD,
        MAGIC_SETTING_CARD,
        MAGIC_CARD,
        MAP_CARD,
        STORY_CARD,
        STORY_NODE,
        BATTLE_BUTTON,
        HERO_SETTING_CARD,
        MINI_BACK_BUTTON,
        FULL_BACK_BUTTON,
        FRIEND_SETTING_CARD,
        SKILL_CARD_EQUIP,
        SKILL_CARD_MASTER,

        UPGRADE_CARD,
        UPGRADE_BUTTON,
        MATERIAL_CARD,
        UPGRADECENTER_TAB_1,
        UPGRADECENTER_TAB_2,
        EVOLVE_CARD,
        UPGRADE_BACK_BUTTON,
        UPGRADE_ANIMATION,
        INVEN_UNIT_DISASSEMBLE,

        W_HOUSE,
    }

	/// <summary>
	/// Cached singleton; filled lazily by the instance getter and cleared on application quit.
	/// </summary>
	private static Tutorial s_Instance = null;

    /// <summary>
    /// Returns the cached component. On first use it looks for an existing Tutorial in the loaded
    /// scene and, only if none is found, creates a new GameObject named "Tutorial" and adds the
    /// component to it.
    /// </summary>
    public static Tutorial instance
    {
        get
        {
            if (s_Instance == null)
            {
                // FindObjectOfType only returns active objects, so a scene-placed Tutorial on an
                // inactive object is not found and a second one is created.
                s_Instance = FindObjectOfType(typeof (Tutorial)) as Tutorial;
                if (s_Instance == null)
                {
                    // A Tutorial made here has none of the inspector references below set, so
                    // every case that points at one of those fields needs the instance placed in
                    // the scene.
                    GameObject obj = new GameObject("Tutorial");
                    s_Instance = obj.AddComponent(typeof(Tutorial)) as Tutorial;
                }
            }
            return s_Instance;
        }
    }

	/// <summary>
	/// Drops the static reference so the getter does not hand back a destroyed component after the
	/// application shuts down.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}

    /// <summary>
    /// Inspector-assigned targets that Create_Arrow_Setting uses directly for fixed buttons. Each
    /// field is tied to one case label, for example MENU_1 to m_R_Menu_1_Button and MAIN_QUEST to
    /// m_Main_Quest_Button, or to m_ReDisign_Out_Button in MODIFY state.
    /// </summary>
    public GameObject m_Main_Quest_Button;
    public GameObject m_L_1_Story_Button;
    public GameObject m_L_2_Battle_Button;
    public GameObject m_L_3_Post_Button;

    public GameObject m_R_Menu_1_Button;
    public GameObject m_R_Menu_2_Button;

    public GameObject m_R_1_Build_Button;
    public GameObject m_R_2_Item_Button;
    public GameObject m_R_3_Unit_Button;
    public GameObject m_R_4_ReDesign_Button;
    public GameObject m_R_5_Ranking_Button;


    public GameObject m_R_1_Cash_Shop_Button;
    public GameObject m_R_2_Honor_Shop_Button;
    public GameObject m_R_3_GaCha_Button;
    public GameObject m_ReDisign_Out_Button;
    public GameObject m_In_Back_Button;
    public GameObject m_Out_Back_Button;
    public GameObject m_Magic_Setting_Back_Button;
    public GameObject m_Unit_Setting_Back_Button;
    public GameObject m_Battle_Button;

    public GameObject m_Build_Tab1_Button;
    public GameObject m_Build_Tab2_Button;
    public GameObject m_Build_Tab3_Button;
    public GameObject m_Build_Tab4_Button;
    public GameObject m_Build_Tab5_Button;
    public GameObject m_Build_Tab6_Button;

    public GameObject m_Item_Tab1_Button;
    public GameObject m_Item_Tab2_Button;
    public GameObject m_Item_Tab3_Button;
    public GameObject m_Item_Tab4_Button;
    public GameObject m_Item_Tab5_Button;
    public GameObject m_Item_Tab6_Button;

    public GameObject m_Unit_Tab1_Button;
    public GameObject m_Unit_Tab2_Button;
    public GameObject m_Unit_Tab3_Button;
    public GameObject m_Unit_Tab4_Button;
    public GameObject m_Unit_Tab5_Button;
    public GameObject m_Unit_Tab6_Button;
    public GameObject m_Unit_Tab7_Button;

	/// <summary>
	/// Root of the skill screen, searched by the SKILL_CARD_MASTER and SKILL_CARD_EQUIP cases for
	/// numbered slot objects.
	/// </summary>
	public GameObject m_Skill_Frame;

    /// <summary>
    /// Every arrow root created by the three Create_ methods is added here, so Delete_Arrow can
    /// destroy them all before the next redraw.
    /// </summary>
    private System.Collections.ArrayList m_Arrow_Array = new System.Collections.ArrayList();

    /// <summary>
    /// Holds only the most recently created arrow and its world case. Each Create_ call overwrites
    /// them; the full set lives in m_Arrow_Array.
    /// </summary>
    private GameObject                                 m_QuestArrow;
    private GameObject                                        m_QuestArrow_Temp;
    /// <summary>
    /// Position within the current main quest's tutorial sequence, matched against each table row's
    /// iState. A value of 0 means the starting state has not been chosen yet, and
    /// RefreshTutorialMode then picks one.
    /// </summary>
    private int m_State_Number = 0;


    /// <summary>
    /// Entry point after quest data is loaded. For each main-category quest it either opens the
    /// opening story popup or goes straight to drawing tutorial arrows.
    /// </summary>
    public void Tutorial_Start()
    {
        List<QuestManager.QuestDto> list = QuestManager.instance.GetQuestInfo();

        for (int i = 0; i < list.Count; i++)
        {
            // Only main-category quests drive the tutorial; quests of other categories are
            // skipped.
            if (list[i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
            {
                // Quest 1 still at step 0 is the very first quest. The game plays the
                // BGM_INFANTASY track, shows the story frame for quest id 1, and switches the game
                // state to QUEST_POPUP instead of drawing arrows.
                if (list[i].iStaticQuestId == 1 && list[i].iQuestStep == 0)
                {
                    Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                    Popup_UI_Controller.instance.SetViewStoryFrame(list[i].iStaticQuestId);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.QUEST_POPUP);
                }
                else
                {
                    //----------------- 음악 설정
                    if (list[i].iStaticQuestId == 1)
                    {
                        Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                    }
                    // Runs once for every main-category entry in the list. Each run clears the
                    // previous arrows first, so only the last run's arrows remain.
                    RefreshTutorialMode();
                }
            }
        }
    }

    /// <summary>
    /// Redraws all tutorial arrows for the current main quest. It needs at least one main-category
    /// quest in the list, because iIndex stays -1 otherwise. When several exist, the last one in
    /// the list is used. Steps 0 and 2 draw every row for that step; any other step draws the rows
    /// for m_State_Number, choosing a starting state first when it is 0.
    /// </summary>
    public void RefreshTutorialMode()
    {
        // Clears the arrows from the previous draw so each refresh shows only the current targets.
        Delete_Arrow();

        List<QuestManager.QuestDto> list = QuestManager.instance.GetQuestInfo();
        List<TutorialTable> tableList = TableManager.instance.GetTutorialTableMap();


        int iIndex = -1;

        // Keeps the index of the last main-category quest; earlier matches are overwritten.
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
            {
                iIndex = i;
            }
        }


        // iCount is read but not used below.
        int iStaticQuestId = list[iIndex].iStaticQuestId;
        int iCount         = list[iIndex].iCount;
        int iQuestStep     = list[iIndex].iQuestStep;



        // Steps 0 and 2 are drawn from the quest-step column, not the state column, and every
        // matching row gets an arrow with a Static_ID of 0. Any row with a button name that needs
        // a building or card id therefore matches only objects whose id is 0.
        if (iQuestStep == 0 || iQuestStep == 2)
        {
            if (iQuestStep == 0)
            {
                // Returning to step 0 restarts the state sequence, so the next non-zero, non-2
                // step picks its starting state again.
                m_State_Number = 0;
            }

            for (int i = 0; i < tableList.Count; i++)
            {
                if (tableList[i].iID == iStaticQuestId && tableList[i].iQuestStep == iQuestStep)
                {
                    // A zero id is passed, so id-filtered cases such as W_MILITARY or
                    // BUILDING_CARD match only objects whose id is 0.
                    Create_Arrow_Setting(tableList[i].szButtonName, 0);
                }
            }
        }
        else
        {
            // The starting state is only chosen when the state is 0. Once set, it persists across
            // refreshes until a click, Tutorial_State_Reset or step 0 changes it.
            if (m_State_Number == 0)
            {
                // Quest 1 always starts at state 1. Other quests may skip ahead if a building the
                // tutorial asks for already exists in the world.
                if (iStaticQuestId != 1)
                {
                    bool Flag = true;

                    for (int i = 0; i < tableList.Count; i++)
                    {
                        // Flag becomes false if any step-0 row of this quest names a building
                        // type. In that case the quest starts at state 1 without checking the
                        // world.
                        if (tableList[i].iID == iStaticQuestId && tableList[i].iQuestStep == 0 && tableList[i].iBuildingType > 0)
                        {
                            Flag = false;
                        }
                    }

                    // Looks for a step the player has already reached by building something. For
                    // example, say quest 5 has a row with building type 6, building id 601 and
                    // state 3, and the world already holds one BaseBuild clone of type 6 and id
                    // 601. The scan stops at that row and the tutorial starts at state 3, not
                    // state 1.
                    if (Flag)
                    {
                        // 첫번째것이 대상이 아니면 다른 것에서 찾아 본다.
                        int iState = 0;

                        // Rows are checked in table order, and the first row whose building is
                        // present decides the state. Rows at any quest step count here, not only
                        // step 0.
                        for (int i = 0; i < tableList.Count; i++)
                        {
                            if (tableList[i].iID == iStaticQuestId && tableList[i].iBuildingType > 0)
                            {
                                int iCount1 = 0;

                                UnityEngine.GameObject WorldBuild = BuildResourceManager.instance.m_objWorldBuild;
                                UnityEngine.Transform[] transforms2 = WorldBuild.GetComponentsInChildren<Transform>();

                                foreach (Transform child2 in transforms2)
                                {
                                    // World buildings are recognised by the clone name
                                    // "BaseBuild(Clone)". Both the table's building type and its
                                    // building id must match the BaseBuildObject's table info.
                                    if (child2.name == "BaseBuild(Clone)" && child2.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == tableList[i].iBuildingType && child2.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == tableList[i].iBuildingID)
                                    {
                                        iCount1++;
                                    }
                                }

                                // One matching building is enough. Later rows are not considered,
                                // even if they would give a higher state.
                                if(iCount1 > 0)
                                {
                                    iState = tableList[i].iState;
                                    break;
                                }
                            }
                        }


                        // A found row with iState 0 or below is treated as not found, and the
                        // tutorial falls back to state 1.
                        if(iState > 0)
                        {
                            m_State_Number = iState;
                        }
                        else
                        {
                            m_State_Number = 1;
                        }
                    }
                    else
                    {
                        m_State_Number = 1;
                    } 
                }                
                else
                {
                    m_State_Number = 1;
                }
            }

            // Draws every row of this quest at the current state. Each row's building id is passed
            // as the Static_ID filter, so one state can point at several targets at once.
            for (int i = 0; i < tableList.Count; i++)
            {
                if (tableList[i].iID == iStaticQuestId && tableList[i].iState == m_State_Number)
                {
                    Create_Arrow_Setting(tableList[i].szButtonName, tableList[i].iBuildingID);
                }
            }
        }

        return;
    }


    /// <summary>
    /// Maps one table button name to the matching scene objects and attaches arrows to them.
    /// Static_ID filters cards and some buildings by their static number, and several cases ignore
    /// it. A name with no case adds nothing. Some cases return as soon as the first arrow is
    /// placed, and W_FIRE and REDESIGN_OUT can change the state and redraw from inside this call.
    /// </summary>
    private void Create_Arrow_Setting(string ButtonName, int Static_ID = 0)
    {
        switch(ButtonName)
        {
            // 건물 - 월드
            case "W_FIRE":
                // The counter tallies buildings in the BREAK state, each of which gets a world
                // arrow, despite the variable's name.
                int UnbrokenBuild = 0;
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms = WorldBuild.GetComponentsInChildren<Transform>();

                foreach (Transform child in transforms)
                {
                    if (child.name == "BaseBuild(Clone)" && child.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BREAK)
                    {
                        Create_Arrow_World(child.gameObject);
                        UnbrokenBuild++;
                    }
                }

                // With exactly one broken building, the state is advanced and everything is
                // redrawn from the next state. That redraw clears the arrows this case just
                // created. With zero, or two or more, the arrows stay and the state is unchanged.
                if(UnbrokenBuild - 1 == 0)
                {
                    Push_State();
                    RefreshTutorialMode();
                }

                break;

            // World building cases W_FARM, W_BUSINESS, W_HOUSE, W_MAGETOWER, W_UPGRADECENTER and
            // W_STRATEGY mark every BaseBuild clone whose table building type equals the number in
            // their condition, which is 4 here. They ignore Static_ID.
            case "W_FARM":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild1 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms1 = WorldBuild1.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in transforms1)
                {
                    if (child1.name == "BaseBuild(Clone)" && child1.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 4)
                    {
                        Create_Arrow_World(child1.gameObject);
                    }
                }

                break;

            case "W_BUSINESS":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild2 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms2 = WorldBuild2.GetComponentsInChildren<Transform>();

                foreach (Transform child2 in transforms2)
                {
                    if (child2.name == "BaseBuild(Clone)" && child2.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 3)
                    {
                        Create_Arrow_World(child2.gameObject);
                    }
                }

                break;

            case "W_MILITARY":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild3 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms3 = WorldBuild3.GetComponentsInChildren<Transform>();

                foreach (Transform child3 in transforms3)
                {
                    // Unlike the other world cases, this one also requires the building's table id
                    // to equal Static_ID. Called with 0 from a step-0 or step-2 row, it only
                    // matches a building whose id is 0.
                    if (child3.name == "BaseBuild(Clone)" && child3.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 6 && child3.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == Static_ID)
                    {
                        Create_Arrow_World(child3.gameObject);
                    }
                }
                break;

            case "W_HOUSE":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild4 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms4 = WorldBuild4.GetComponentsInChildren<Transform>();

                foreach (Transform child4 in transforms4)
                {
                    if (child4.name == "BaseBuild(Clone)" && child4.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 2)
                    {
                        Create_Arrow_World(child4.gameObject);
                    }
                }
                break;

            case "W_MAGETOWER":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild5 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms5 = WorldBuild5.GetComponentsInChildren<Transform>();

                foreach (Transform child5 in transforms5)
                {
                    if (child5.name == "BaseBuild(Clone)" && child5.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 1)
                    {
                        Create_Arrow_World(child5.gameObject);
                    }
                }
                break;

            case "W_UPGRADECENTER":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild6 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms6 = WorldBuild6.GetComponentsInChildren<Transform>();

                foreach (Transform child6 in transforms6)
                {
                    if (child6.name == "BaseBuild(Clone)" && child6.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 19)
                    {
                        Create_Arrow_World(child6.gameObject);
                    }
                }
                break;

            case "W_STRATEGY":
                // 1. 건물을 찾는다.
                UnityEngine.GameObject WorldBuild7 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms7 = WorldBuild7.GetComponentsInChildren<Transform>();

                foreach (Transform child7 in transforms7)
                {
                    if (child7.name == "BaseBuild(Clone)" && child7.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 9)
                    {
                        Create_Arrow_World(child7.gameObject);
                    }
                }
                break;
            // 카드
            case "BUILDING_CARD":
                // Card cases search a UI scroll grid by prefab clone name and place an enlarged
                // card arrow on each card whose static number equals Static_ID. More than one card
                // can match.
                UnityEngine.GameObject In1 = Ui_Link.instance.m_In_Scroll_Grid;
                UnityEngine.Transform[] Transform1 = In1.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform1)
                {
                    if(child1.name == "[Card]44_Building(Clone)")
                    {
                        int iBuildingNumber = child1.GetComponent<Build_Controller>().Get_Static_Building_Number();
                        if (iBuildingNumber == Static_ID)
                        {
                            Create_Card_Arrow(child1.gameObject);
                        }
                    }
                }
                break;

            case "FARM_CARD":
                UnityEngine.GameObject Out = Ui_Link.instance.m_Out_Scroll_Grid;
                UnityEngine.Transform[] Transform2 = Out.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform2)
                {
                    if (child1.name == "[Card]32_Corp(Clone)")
                    {
                        int iCorpNumber = child1.GetComponent<Corp_Controller>().Get_Corp_Static_Number();
                        if (iCorpNumber == Static_ID)
                        {
                            Create_Card_Arrow(child1.gameObject);
                        }
                    }
                }
                break;

            // Both labels share one search that ignores Static_ID. Each upgrade list row is
            // checked slot 1, then 2, then 3, for the first slot whose unit number is neither 0
            // nor 6011. The method returns right after placing that single arrow, so later rows
            // are never examined.
            case "UPGRADE_CARD":
            case "EVOLVE_CARD":
                UnityEngine.GameObject UpgradePopup = Ui_Link.instance.m_Upgrade_Hero_Scroll_Grid;
                UnityEngine.Transform[] Transform4 = UpgradePopup.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform4)
                {
                    if (child1.name == "Upgrade_Unit_List(Clone)")
                    {
                       int temp1 = child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_1.GetComponent<UpGrade_Unit_Info>().Get_Unit_Static_Number();
                       int temp2 = child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_2.GetComponent<UpGrade_Unit_Info>().Get_Unit_Static_Number();
                       int temp3 = child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_3.GetComponent<UpGrade_Unit_Info>().Get_Unit_Static_Number();

                       // A row whose three slots are all 0 or 6011 is skipped and the search moves
                       // to the next row.
                       if (temp1 != 6011 && temp1 != 0)
                       {
                           Create_Arrow(child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_1.gameObject);
                           return;
                       }
                       else if (temp2 != 6011 && temp2 != 0)
                       {
                           Create_Arrow(child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_2.gameObject);
                           return;
                       }
                       else if (temp3 != 6011 && temp3 != 0)
                       {
                           Create_Arrow(child1.GetComponent<Upgrade_Hero_Card>().m_Upgrade_Slot_3.gameObject);
                           return;
                       }
                    }
                }
                break;

            // Unlike the upgrade card case, every slot in every material row whose number equals
            // Static_ID gets its own arrow, and the loop does not return early.
            case "MATERIAL_CARD":
                UnityEngine.GameObject MaterialPopup = Ui_Link.instance.m_Upgrade_Material_Scroll_Grid;
                UnityEngine.Transform[] Transform5 = MaterialPopup.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform5)
                {
                    if (child1.name == "Upgrade_Meterial_List(Clone)")
                    {
                        int temp1 = child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().Get_Static_Number();
                        int temp2 = child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().Get_Static_Number();
                        int temp3 = child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().Get_Static_Number();

                        if (temp1 == Static_ID)
                        {
                            Create_Arrow(child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_1.gameObject);
                        }
                        if (temp2 == Static_ID)
                        {
                            Create_Arrow(child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_2.gameObject);
                        }
                        if (temp3 == Static_ID)
                        {
                            Create_Arrow(child1.GetComponent<Upgrade_Meterial_Card>().m_Upgrade_Slot_3.gameObject);
                        }
                    }
                }
                break;

            case "MAKE_UNIT_CARD":
                UnityEngine.GameObject In2 = Ui_Link.instance.m_Make_Unit_Scroll_Grid;
                UnityEngine.Transform[] Transform2_in = In2.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform2_in)
                {
                    if (child1.name == "[Card]43_Unit_(fix)(Clone)")
                    {
                        int iSoldierNumber = child1.GetComponent<Unit_Card>().m_Script_Make_Unit.GetComponent<MakeSoldier_Controller>().Get_MakeSoldier_Static_Number();
                        if (iSoldierNumber == Static_ID)
                        {
                            Create_Card_Arrow(child1.gameObject);
                        }
                    }
                }
                break;

            case "INVEN_UNIT_CARD":
                UnityEngine.GameObject In3 = Ui_Link.instance.m_Unit_Scroll_Grid;
                UnityEngine.Transform[] Transform3 = In3.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform3)
                {
                    if (child1.name == "[Card]43_Unit_(fix)(Clone)")
                    {
                        int iSoldierNumber = child1.GetComponent<Unit_Card>().m_Script_Inven_Unit.GetComponent<Unit_Inven_Equip_Controller>().Get_Soldier_Number();
                        if (iSoldierNumber == Static_ID)
                        {
                            Create_Card_Arrow(child1.gameObject);
                        }
                    }
                }
                break;

            case "ITEM_CARD":
                UnityEngine.GameObject Item1 = Ui_Link.instance.m_Item_Scroll_Grid;
                UnityEngine.Transform[] ItemTransform1 = Item1.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in ItemTransform1)
                {
                    if (child1.name == "[Card]42_Item(Clone)")
                    {
                        int iItemNumber = child1.GetComponent<Item_Info_Controller>().Get_Item_Static_Info();
                        if (iItemNumber == Static_ID)
                        {
                            Create_Card_Arrow(child1.gameObject);
                        }
                    }
                }
                break;

            case "FRIEND_SETTING_CARD":
                UnityEngine.GameObject Friend = Ui_Link.instance.m_Setting_Friend_Scroll_Grid;
                UnityEngine.Transform[] FriendTransform = Friend.GetComponentsInChildren<Transform>();

                // Only the first hero card found in the friend-setting grid gets an arrow.
                // Static_ID is ignored, and the method returns immediately.
                foreach (Transform child1 in FriendTransform)
                {
                    if (child1.name == "[Card]43_Hero_(fix)(Clone)")
                    {
                        Create_Card_Arrow(child1.gameObject);
                        return;
                    }
                }
                break;

            case "HERO_SETTING_CARD":
                UnityEngine.GameObject Hero = Ui_Link.instance.m_Setting_Hero_Scroll_Grid;
                UnityEngine.Transform[] HeroTransform = Hero.GetComponentsInChildren<Transform>();

                // Same as the friend case but on the hero-setting grid: the first hero card found
                // is marked and the method returns.
                foreach (Transform child1 in HeroTransform)
                {
                    if (child1.name == "[Card]43_Hero_(fix)(Clone)")
                    {
                        Create_Card_Arrow(child1.gameObject);
                        return;
                    }
                }
                break;

            case "INVEN_UNIT_DISASSEMBLE":
                // Looks in the hero inventory grid for the card whose unit has static id Static_ID
                // and points at that card's sell button, then returns.
                UnityEngine.GameObject Unit_Grid = Ui_Link.instance.m_Hero_Scroll_Grid;
                UnityEngine.Transform[] Unit = Unit_Grid.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Unit)
                {
                    if (child1.name == "[Card]43_Hero_(fix)(Clone)" && child1.GetComponent<Hero_Card>().m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Get_UnitInfo().iStaticUnitId == Static_ID)
                    {
                        Create_Arrow(child1.GetComponent<Hero_Card>().m_Hero_Sell_Button);
                        return;
                    }
                }

                // Fallback when no card has the wanted static id. The first hero card whose unit
                // instance id differs from the equipped hero's unit id, as reported by
                // Total_Scroll_Manager, gets the sell-button arrow. If every card is the equipped
                // hero, no arrow is placed.
                UnityEngine.Transform[] Unit1 = Unit_Grid.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Unit1)
                {
                    if (child1.name == "[Card]43_Hero_(fix)(Clone)")
                    {
                        long temp = child1.GetComponent<Hero_Card>().m_Script_Inven_Hero.GetComponent<Hero_Inven_Equip_Controller>().Get_UnitInfo().iUnitId;
                        if (Total_Scroll_Manager.instance.GetHeroEquipInfo().UnitInfo.iUnitId != temp)
                        {
                            Create_Arrow(child1.GetComponent<Hero_Card>().m_Hero_Sell_Button);
                            return;
                        }
                    }
                }
                break;

            case "MAP_CARD":
                // Map cards are looked up in the same m_In_Scroll_Grid that BUILDING_CARD uses,
                // told apart by the "[Card]45_Map(Clone)" name.
                UnityEngine.GameObject Map_Grid = Ui_Link.instance.m_In_Scroll_Grid;
                UnityEngine.Transform[] Map = Map_Grid.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Map)
                {
                    if (child1.name == "[Card]45_Map(Clone)" && child1.GetComponent<Map_Controller>().GetStaticMapNumber() == Static_ID)
                    {
                        Create_Card_Arrow(child1.gameObject);
                    }
                }
                break;
            case "SKILL_CARD_MASTER":
                // Only active descendants are listed here, so hidden slots are never candidates.
                UnityEngine.Transform[] SKill_Panel = m_Skill_Frame.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in SKill_Panel)
                {
                    // 전체 스킬 스크린
                    for (int i = 0; i < 4; i++)
                    {
                        // 스킬 4가지 철학
                        for (int j = 0; j < 20; j++)
                        { 
                            // The loops build the 80 names "1_slot_00" through "4_slot_19" and
                            // compare each transform against all of them. For i = 1 and j = 7, for
                            // example, the name tested is "2_slot_07". A matching slot whose skill
                            // number equals Static_ID gets an arrow on its "bt_point" child.
                            if (child1.name == (i + 1).ToString() + "_slot_" + ((int)j).ToString("d2"))
                            { 
                                if (child1.GetComponent<Skill_Select_Controller>().Get_Skill_Static_Number() == Static_ID)
                                {
                                    // Passing true includes inactive children, so the button gets
                                    // an arrow even while it is hidden.
                                    UnityEngine.Transform[] Buttons = child1.gameObject.GetComponentsInChildren<Transform>(true);

                                    foreach (Transform child2 in Buttons)
                                    {
                                        if (child2.name == "bt_point")
                                        {
                                            Create_Arrow(child2.gameObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;

            case "SKILL_CARD_EQUIP":
                // Same slot search as SKILL_CARD_MASTER, but the arrow goes on the slot's
                // "bt_equip" button instead of "bt_point".
                UnityEngine.Transform[] SKill_Panel2 = m_Skill_Frame.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in SKill_Panel2)
                {
                    // 전체 스킬 스크린
                    for (int i = 0; i < 4; i++)
                    {
                        // 스킬 4가지 철학
                        for (int j = 0; j < 20; j++)
                        {
                            if (child1.name == (i + 1).ToString() + "_slot_" + ((int)j).ToString("d2"))
                            {
                                if (child1.GetComponent<Skill_Select_Controller>().Get_Skill_Static_Number() == Static_ID)
                                {
                                    UnityEngine.Transform[] Buttons = child1.gameObject.GetComponentsInChildren<Transform>(true);

                                    foreach (Transform child2 in Buttons)
                                    {
                                        if (child2.name == "bt_equip")
                                        {
                                            Create_Arrow(child2.gameObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case "STORY_CARD":
                UnityEngine.GameObject Story_Grid = Ui_Link.instance.m_Story_Scroll_Grid;
                // Inactive objects are included at both levels, so scenario entries that are
                // currently hidden are still searched.
                UnityEngine.Transform[] Story = Story_Grid.GetComponentsInChildren<Transform>(true);

                foreach (Transform child1 in Story)
                {
                    if (child1.name == "scenario_list_(new)(Clone)")
                    {
                        UnityEngine.Transform[] Story_Node = child1.gameObject.GetComponentsInChildren<Transform>(true);

                        foreach (Transform child2 in Story_Node)
                        {
                            if (child2.name == "ani")
                            {
                                if (child2.GetComponent<StorySelectStage>().GetStageNumber() == Static_ID)
                                {
                                    // The arrow is placed on the scenario list entry, not on the
                                    // "ani" child that holds the stage number. An entry gets one
                                    // arrow per matching "ani" child.
                                    Create_Arrow(child1.gameObject);
                                }
                            }
                        }
                    }
                }
                break;

            
            // OK 버튼
            case "OK_BUTTON":
                // Every "bt_OK" under either popup frame is marked. Both frames are searched, so
                // an OK button open in each gets its own arrow.
                UnityEngine.GameObject Popup = Ui_Link.instance.m_Popup_Frame;
                UnityEngine.Transform[] OK_Button = Popup.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in OK_Button)
                {
                    if (child1.name == "bt_OK")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }


                // Same search repeated on the movable popup frame.
                UnityEngine.GameObject Popup_Move = Ui_Link.instance.m_Popup_Move_Frame;
                UnityEngine.Transform[] OK_Button_Move = Popup_Move.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in OK_Button_Move)
                {
                    if (child1.name == "bt_OK")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            case "UPGRADE_BUTTON":
                UnityEngine.GameObject In9 = Ui_Link.instance.m_Bar_Frame;
                UnityEngine.Transform[] Transform9 = In9.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform9)
                {
                    if (child1.name == "_bt_commit")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            case "STORY_NODE":
                // Points at the "bt_Box" objects under the balloon returned by
                // StoryMapManager.GetMainBalloonObj.
                UnityEngine.GameObject Balloon = StoryMapManager.instance.GetMainBalloonObj();

                UnityEngine.Transform[] Point = Balloon.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Point)
                {
                    if (child1.name == "bt_Box")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            // 퀘스트 관련
            case "MAIN_QUEST":
                // In MODIFY state the main quest button is not the target, so the arrow goes on
                // the redesign-out button instead.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.MODIFY)
                {
                    Create_Arrow(m_ReDisign_Out_Button);
                }
                else
                {
                    Create_Arrow(m_Main_Quest_Button);
                }
                break;

            // 제련대 관련
            case "UPGRADECENTER_TAB_1":
                UnityEngine.GameObject Upgrade = Ui_Link.instance.m_Bar_Frame;
                UnityEngine.Transform[] Upgrade_Tab = Upgrade.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Upgrade_Tab)
                {
                    if (child1.name == "_bt_tab1")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            case "UPGRADECENTER_TAB_2":
                UnityEngine.GameObject Upgrade2 = Ui_Link.instance.m_Bar_Frame;
                UnityEngine.Transform[] Upgrade_Tab2 = Upgrade2.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Upgrade_Tab2)
                {
                    if (child1.name == "_bt_tab2")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            // 메뉴 이벤트 관련
            case "MENU_1":
                Create_Arrow(m_R_Menu_1_Button);
                break;
            case "MENU_2":
                Create_Arrow(m_R_Menu_2_Button);
                break;

            case "STORY":               // 스토리
                Create_Arrow(m_L_1_Story_Button);
                break;
            case "BATTLE":              // 전투
                Create_Arrow(m_L_2_Battle_Button);
                break;
            case "POST":                // 우편
                Create_Arrow(m_L_3_Post_Button);
                break;

            case "BUILDING":                   // 건물
                Create_Arrow(m_R_1_Build_Button);
                break;
            case "ITEM":                // 아이템
                Create_Arrow(m_R_2_Item_Button);
                break;
            case "UNIT":                // 유닛
                Create_Arrow(m_R_3_Unit_Button);
                break;

            case "REDESIGN":                // 재건
                Create_Arrow(m_R_4_ReDesign_Button);
                break;

            case "RANKING":             // 랭킹
                Create_Arrow(m_R_5_Ranking_Button);
                break;

            case "CASHSHOP":            // 캐쉬샵
                Create_Arrow(m_R_1_Cash_Shop_Button);
                break;
            case "HONORSHOP":                   // 명예상점
                Create_Arrow(m_R_2_Honor_Shop_Button);
                break;

            case "FULL_BACK_BUTTON":
                Create_Arrow(m_In_Back_Button);
                break;

            case "MINI_BACK_BUTTON":
                // The three VIEW_*_UNIT_SETTING states use their own back button; any other state
                // points at the generic out back button.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_UNIT_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING)
                {
                    Create_Arrow(m_Unit_Setting_Back_Button);
                }
                else
                {
                    Create_Arrow(m_Out_Back_Button);
                }           
                break;

            case "REDESIGN_OUT":
                // Counts buildings in the BREAK state, as W_FIRE does, but places no world arrows.
                int UnbrokenBuild1 = 0;
                UnityEngine.GameObject WorldBuild11 = BuildResourceManager.instance.m_objWorldBuild;
                UnityEngine.Transform[] transforms11 = WorldBuild11.GetComponentsInChildren<Transform>();

                foreach (Transform child in transforms11)
                {
                    if (child.name == "BaseBuild(Clone)" && child.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BREAK)
                    {
                        UnbrokenBuild1++;
                    }
                }

                // With exactly one broken building, the player is pointed at the button that
                // leaves redesign mode.
                if (UnbrokenBuild1 - 1 == 0)
                {
                    Create_Arrow(m_ReDisign_Out_Button);
                }
                else
                {
                    // Otherwise the state is reset to 0 and everything is redrawn, so
                    // RefreshTutorialMode picks the starting state again.
                    Tutorial_State_Reset();
                    RefreshTutorialMode();
                }
                break;

            case "UPGRADE_BACK_BUTTON":
                UnityEngine.GameObject Upgrade_In = Ui_Link.instance.m_Bar_Frame;
                UnityEngine.Transform[] Transform_Upgrade_Back = Upgrade_In.GetComponentsInChildren<Transform>();

                foreach (Transform child1 in Transform_Upgrade_Back)
                {
                    if (child1.name == "In_Back_Button")
                    {
                        Create_Arrow(child1.gameObject);
                    }
                }
                break;

            case "BATTLE_BUTTON":
                Create_Arrow(m_Battle_Button);
                break;

            case "BUILD_TAB_1":
                Create_Arrow(m_Build_Tab1_Button);
                break;
            case "BUILD_TAB_2":
                Create_Arrow(m_Build_Tab2_Button);
                break;
            case "BUILD_TAB_3":
                Create_Arrow(m_Build_Tab3_Button);
                break;
            case "BUILD_TAB_4":
                Create_Arrow(m_Build_Tab4_Button);
                break;
            case "BUILD_TAB_5":
                Create_Arrow(m_Build_Tab5_Button);
                break;
            case "BUILD_TAB_6":
                Create_Arrow(m_Build_Tab6_Button);
                break;

            case "ITEM_TAB_1":
                Create_Arrow(m_Item_Tab1_Button);
                break;
            case "ITEM_TAB_2":
                Create_Arrow(m_Item_Tab2_Button);
                break;
            case "ITEM_TAB_3":
                Create_Arrow(m_Item_Tab3_Button);
                break;
            case "ITEM_TAB_4":
                Create_Arrow(m_Item_Tab4_Button);
                break;
            case "ITEM_TAB_5":
                Create_Arrow(m_Item_Tab5_Button);
                break;
            case "ITEM_TAB_6":
                Create_Arrow(m_Item_Tab6_Button);
                break;

            case "UNIT_TAB_1":
                Create_Arrow(m_Unit_Tab1_Button);
                break;
            case "UNIT_TAB_2":
                Create_Arrow(m_Unit_Tab2_Button);
                break;
            case "UNIT_TAB_3":
                Create_Arrow(m_Unit_Tab3_Button);
                break;
            case "UNIT_TAB_4":
                Create_Arrow(m_Unit_Tab4_Button);
                break;
            case "UNIT_TAB_5":
                Create_Arrow(m_Unit_Tab5_Button);
                break;
            case "UNIT_TAB_6":
                Create_Arrow(m_Unit_Tab6_Button);
                break;
            case "UNIT_TAB_7":
                Create_Arrow(m_Unit_Tab7_Button);
                break;
        }

        return;
    }


    /// <summary>
    /// Attaches a standard tutorial_point arrow under objectFrame and records it for deletion. A
    /// null objectFrame fails at objectFrame.transform, after the arrow has already been
    /// instantiated.
    /// </summary>
    public void Create_Arrow(GameObject objectFrame)
    {
        Vector3 pos        = new Vector3(0.0f, 0.0f, 0.0f);
        Quaternion rotate  = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        Vector3 scale      = new Vector3(1.0f, 1.0f, 1.0f);


        // Resources.Load reloads the prefab by path on every call; the path must stay under a
        // Resources folder for the load to succeed.
        var arrowInst = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
        m_QuestArrow = Instantiate(arrowInst, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

        // Assigning parent keeps the world pose. The next three lines then overwrite the local
        // pose so the arrow sits at the target's origin with identity rotation and unit scale.
        m_QuestArrow.transform.parent        = objectFrame.transform;
        m_QuestArrow.transform.localPosition = pos;
        m_QuestArrow.transform.localRotation = rotate;
        m_QuestArrow.transform.localScale    = scale;

        // Recording the arrow lets Delete_Arrow remove it on the next refresh; an arrow not added
        // here would remain on screen.
        m_Arrow_Array.Add(m_QuestArrow);
    }



    /// <summary>
    /// Same as Create_Arrow, but the arrow is scaled to 1.57 on x and y, the size used for every
    /// card target.
    /// </summary>
    public void Create_Card_Arrow(GameObject objectFrame)
    {
        Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
        Quaternion rotate = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        Vector3 scale = new Vector3(1.57f, 1.57f, 1.0f);


        var arrowInst = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
        m_QuestArrow = Instantiate(arrowInst, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

        m_QuestArrow.transform.parent = objectFrame.transform;
        m_QuestArrow.transform.localPosition = pos;
        m_QuestArrow.transform.localRotation = rotate;
        m_QuestArrow.transform.localScale = scale;

        m_Arrow_Array.Add(m_QuestArrow);
    }

    /// <summary>
    /// Builds a two-level marker for world buildings. A tutorial_point_case is parented under the
    /// building with the prefab's own local pose, and a tutorial_point arrow is nested under the
    /// case's "scale" child.
    /// </summary>
    public void Create_Arrow_World(GameObject objectFrame)
    {
        var arrowCaseInst = Resources.Load("Prefab/UI/tutorial_point_case") as GameObject;
        m_QuestArrow_Temp = Instantiate(arrowCaseInst, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_QuestArrow_Temp.transform.parent        = objectFrame.transform;
        // The case's local position, rotation and scale are taken from the prefab asset, so layout
        // changes to the prefab carry over to every building.
        m_QuestArrow_Temp.transform.localPosition = arrowCaseInst.transform.localPosition;
        m_QuestArrow_Temp.transform.localRotation = arrowCaseInst.transform.localRotation;
        m_QuestArrow_Temp.transform.localScale = arrowCaseInst.transform.localScale;


        var arrowInst = Resources.Load("Prefab/UI/tutorial_point") as GameObject;
        m_QuestArrow = Instantiate(arrowInst, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        
        // The arrow is placed inside the case rather than directly under the building.
        UnityEngine.Transform[] objs = m_QuestArrow_Temp.GetComponentsInChildren<Transform>();


        foreach(Transform child in objs)
        {
            if (child.name == "scale")
            {
                // If the case has several children named "scale", the arrow ends up under the last
                // one. If it has none, the arrow stays at the scene root and is not recorded
                // anywhere.
                m_QuestArrow.transform.parent = child.transform;
                m_QuestArrow.transform.localPosition = arrowInst.transform.localPosition;
                m_QuestArrow.transform.localRotation = arrowInst.transform.localRotation;
                m_QuestArrow.transform.localScale = arrowInst.transform.localScale;
            }
        }

        // Only the case is recorded. An arrow nested under its "scale" child is destroyed together
        // with it.
        m_Arrow_Array.Add(m_QuestArrow_Temp);
    }

    /// <summary>
    /// Destroys every object recorded by the Create_ methods. Unity's Destroy takes effect after
    /// the current update, so the old arrows disappear at the end of the frame.
    /// </summary>
    public void Delete_Arrow()
    {
        foreach (GameObject obj in m_Arrow_Array)
        {
            Destroy(obj.gameObject);
        }
    }



    /// <summary>
    /// Called when a tutorial-relevant button is clicked. It looks for a table row of the current
    /// main quest whose button name equals Type's name and whose iState equals m_State_Number. When
    /// Static_Number is positive, the row's building id must equal it too. A match advances the
    /// state and redraws; a miss restarts the sequence unless NowRefresh is set.
    /// </summary>
    public void Push_Button(TUTORIAL_TYPE Type, bool NowRefresh = false, int Static_Number = 0)
    {
        // 해당 버튼을 클릭 했을 때 들어오게 됨

        // 현재 퀘스트 체크
        int iIndex = -1;
        List<QuestManager.QuestDto> list = QuestManager.instance.GetQuestInfo();

        // Picks the last main-category quest, as RefreshTutorialMode does. An empty or main-less
        // list leaves iIndex at -1 and the lookup below fails.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
            {
                iIndex = i;
            }
        }


        // Only the quest id matters here; quest step is not compared, so rows of any step with the
        // current state can match.
        int iStaticQuestId = list[iIndex].iStaticQuestId;

        List<TutorialTable> tableList = TableManager.instance.GetTutorialTableMap();
        bool the_button_flag = false;

        for (int i = 0; i < tableList.Count; i++)
        {
            // A positive Static_Number adds the building-id filter. For example, clicking
            // W_MILITARY with 601 at state 3 matches only a row with id 601 and state 3, not
            // another W_MILITARY row at state 3.
            if (Static_Number > 0)
            {
                if (tableList[i].iID == iStaticQuestId && tableList[i].szButtonName == Get_Enum_String(Type) && tableList[i].iState == m_State_Number && tableList[i].iBuildingID == Static_Number)
                {
                    // Advances to the next state and redraws immediately. For example, at state 2
                    // with a row (quest 3, "ITEM", state 2), Push_Button(ITEM) moves to state 3
                    // and draws the state-3 rows. Only the first matching row counts.
                    m_State_Number++;
                    RefreshTutorialMode();
                    the_button_flag = true;
                    break;
                }
            }
            else
            {
                if (tableList[i].iID == iStaticQuestId && tableList[i].szButtonName == Get_Enum_String(Type) && tableList[i].iState == m_State_Number)
                {
                    m_State_Number++;
                    RefreshTutorialMode();
                    the_button_flag = true;
                    break;
                }
            }
        }
        // With NowRefresh set, the arrows are redrawn even on a match, so a matching click draws
        // twice, and a non-matching click keeps the current state instead of resetting it.
        if (NowRefresh)
        {
            RefreshTutorialMode();
        }
        else
        {
            // A click that matches no expected row sets the state back to 0. The redraw then
            // recomputes the starting state, such as 1, or a later state if the wanted building
            // already exists.
            if (!the_button_flag)
            {
                instance.Tutorial_State_Reset();
                RefreshTutorialMode();
            }
        }
    }


    /// <summary>
    /// Moves one state forward without redrawing; the caller decides when to call
    /// RefreshTutorialMode, as W_FIRE does.
    /// </summary>
    public void Push_State()
    {
        m_State_Number++;
    }

    /// <summary>
    /// Setting the state to 0 makes the next RefreshTutorialMode choose a starting state again
    /// instead of drawing state 0 rows.
    /// </summary>
    public void Tutorial_State_Reset()
    {
        m_State_Number = 0;
    }

    /// <summary>
    /// Moves one state back without redrawing. At 0 this gives -1, which only matches table rows
    /// whose iState is -1.
    /// </summary>
    public void Return_State()
    {
        m_State_Number--;
    }

    // 현재 버튼 체크
    public string Get_Now_Button_Name()
    {
        // Returns the button name expected at the current state of the current main quest. When
        // several rows share that state, the last one in table order wins. When none match, the
        // result is an empty string.
        List<QuestManager.QuestDto> list = QuestManager.instance.GetQuestInfo();
        List<TutorialTable> tableList = TableManager.instance.GetTutorialTableMap();

        int iIndex = -1;
        string szReturnName = string.Empty;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
            {
                iIndex = i;
            }
        }


        int iStaticQuestId = list[iIndex].iStaticQuestId;
        int iCount         = list[iIndex].iCount;
        int iQuestStep     = list[iIndex].iQuestStep;



        // iCount and iQuestStep are read above but not used; the match depends only on quest id
        // and m_State_Number.
        for (int i = 0; i < tableList.Count; i++)
        {
            if (tableList[i].iID == iStaticQuestId && tableList[i].iState == m_State_Number)
            {
                szReturnName = tableList[i].szButtonName;
            }
        }

        return szReturnName;
    }


    /// <summary>
    /// Converts a TUTORIAL_TYPE to its declared name, for example W_FARM to "W_FARM", which is the
    /// form stored in the table's szButtonName.
    /// </summary>
    public string Get_Enum_String(TUTORIAL_TYPE type)
    {
        string EnumString = System.Enum.GetName(typeof(TUTORIAL_TYPE), type);

        return EnumString;
    }

    /// <summary>
    /// Reports whether the current main quest has any tutorial rows at all, whatever its step or
    /// state. Like the other lookups, it needs a main-category quest in the list.
    /// </summary>
    public bool Tutorial_Mode_Flag()
    {
        List<QuestManager.QuestDto> list = QuestManager.instance.GetQuestInfo();
        List<TutorialTable> tableList = TableManager.instance.GetTutorialTableMap();


        int iIndex = -1;
        string szReturnName = string.Empty;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].iQuestCategory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
            {
                iIndex = i;
            }
        }


        int iStaticQuestId = list[iIndex].iStaticQuestId;

        // Returns on the first row with the quest's id, so one row is enough to turn tutorial mode
        // on.
        for (int i = 0; i < tableList.Count; i++)
        {
            if (tableList[i].iID == iStaticQuestId)
            {
                return true;
            }
        }

        return false;
    }
}
