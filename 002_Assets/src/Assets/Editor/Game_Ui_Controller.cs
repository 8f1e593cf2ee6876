/*
 * Shows and updates the soldier, item and honor-shop tab bars and the scenario frame, and pays out
 * quest rewards, as one part of the partial Game_Ui_Controller component. The three
 * *_Button_Setting methods each make one bar visible, walk every Transform under it, inactive ones
 * included, and toggle highlight objects or set label text by matching exact GameObject names. The
 * names in the bar hierarchy are therefore part of the contract: a child whose name is changed is
 * no longer updated. The small Set*View methods show or hide single bars or frames. QuestReward
 * looks up a quest's reward string for its category and splits it into tokens. For each coin, exp,
 * mana or gem token it first sends an event through KontagentManager and then credits the parsed
 * amount with the matching SetPlus* method.
 */
using UnityEngine;

public partial class Game_Ui_Controller : MonoBehaviour
{                                                                
    /// <summary>
    /// Shows the soldier bar and updates it for the chosen UNIT_TAB in one pass over its children.
    /// The heading and both slot counters are refreshed on every call, whatever the tab. The tab
    /// then decides which highlight objects are active. HERO_6_TAB and UNIT_7_TAB hide all five
    /// race highlights, pick Hero_Select or Unit_Select and relabel Name_02. The five race tabs
    /// each turn on exactly one Background_Select_0N. Any other UNIT_TAB value only refreshes the
    /// heading and counters.
    /// </summary>
    public void Set_Unit_Button_Setting(UNIT_TAB TapType)
    {
        // The bar is switched on first so it is visible after any tab call. The search below
        // passes true, so inactive children such as hidden highlights are still found and can be
        // switched back on.
        m_N_In_Solider_Bar.gameObject.SetActive(true);

        // The array holds m_N_In_Solider_Bar's own Transform and every descendant at any depth. A
        // name match anywhere in that hierarchy is acted on, and every object sharing a matched
        // name is toggled, not just the first.
        Transform[] _Transform = m_N_In_Solider_Bar.GetComponentsInChildren<Transform>(true);
        // Each Transform is tested against every name below. The name checks are independent ifs,
        // so their order does not matter, and a Transform matching none of them is left as it is.
        foreach (Transform child_Transform in _Transform)
        {
            // A little hard programming(_.._ << Name).
            if (child_Transform.name == "Name_01")
            {
                // Name_01 gets the same key for every tab; only Name_02 further down depends on
                // TapType.
                LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_SUB_UNIT);
            }

            // Both counters are rewritten before the tab-specific checks, so they reflect
            // ArmyManager and SettingManager at the moment of this call.
            if (child_Transform.name == "_slot_count1")
            {
                // Shows heroes in the army over the current unit slot limit; for example, 3 heroes
                // with m_iNowMaxUnitSlot at 10 gives "3/10". The object named _slot_count1 must
                // carry a UILabel for this assignment to work.
                child_Transform.GetComponent<UILabel>().text = ArmyManager.instance.GetHeroCount().ToString() + "/"
                                                            + SettingManager.instance.m_iNowMaxUnitSlot.ToString();
            }

            if (child_Transform.name == "_slot_count2")
            {
                // Uses the same "count/max" format for regular units, with both numbers from
                // ArmyManager; for example, 12 units against a maximum of 20 gives "12/20".
                child_Transform.GetComponent<UILabel>().text = ArmyManager.instance.GetUnitCount().ToString() + "/"
                                                            + ArmyManager.instance.GetUnitMaxCount().ToString();
            }

            // In HERO_6_TAB, every race highlight from Background_Select_02 to _06 is turned off,
            // Hero_Select is turned on and Unit_Select off, and Name_02 gets the hero heading key.
            if (TapType == UNIT_TAB.HERO_6_TAB)
            {
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                // Hero_Select and Unit_Select are always set as a pair in the HERO and UNIT
                // branches, so after either call exactly one of them is active.
                if (child_Transform.name == "Hero_Select")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Unit_Select")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_HERO);
                }
            }
            else if(TapType == UNIT_TAB.UNIT_7_TAB)
            {
                // UNIT_7_TAB mirrors the hero branch: all race highlights off, Unit_Select on,
                // Hero_Select off, and Name_02 takes the units key.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Hero_Select")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Unit_Select")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_SKILL_TAB_UNITS);
                }
            }
            else if (TapType == UNIT_TAB.HUMAN_1_TAB)
            {
                // Race tabs map to highlight names by tab number plus one: HUMAN_1_TAB lights
                // Background_Select_02, ELF_2_TAB _03, BEAST_3_TAB _04, DARK_4_TAB _05 and
                // ANGLE_5_TAB _06, and the other four are turned off. These branches do not touch
                // Hero_Select, Unit_Select or Name_02, so those keep whatever the last HERO or
                // UNIT call left.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.ELF_2_TAB)
            {
                // ELF_2_TAB: only Background_Select_03 stays on.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.BEAST_3_TAB)
            {
                // BEAST_3_TAB: only Background_Select_04 stays on.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.DARK_4_TAB)
            {
                // DARK_4_TAB: only Background_Select_05 stays on.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }
            }
            else if (TapType == UNIT_TAB.ANGLE_5_TAB)
            {
                // ANGLE_5_TAB: only Background_Select_06 stays on.
                if (child_Transform.name == "Background_Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Background_Select_06")
                {
                    child_Transform.gameObject.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Shows the item bar and, in one pass over its children, refreshes the heading and the item
    /// counter. It activates the one Select_0N highlight that matches the ITEM_TAB and relabels
    /// Name_02 with that tab's key. Tabs map in order: ALL to Select_00, WEAPON to _01, HEAD to
    /// _02, ARMOR to _03, FOOTWEAR to _04, RING to _05 and USEITEM to _06. An ITEM_TAB value
    /// outside these seven only refreshes the heading and the counter.
    /// </summary>
    public void Set_Item_Button_Setting(ITEM_TAB TapType)
    {
        m_N_In_Item_Bar.gameObject.SetActive(true);

        // The limit is read once before the loop, so every object named _slot_count in this pass
        // shows the same limit.
        int iMaxSlot = SettingManager.instance.m_iNowMaxItemSlot;
        // The true argument includes inactive children, so Select objects hidden by an earlier
        // call can be turned back on here.
        Transform[] _Transform = m_N_In_Item_Bar.GetComponentsInChildren<Transform>(true);
        foreach (Transform child_Transform in _Transform)
        {
            if (child_Transform.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_SUB_ITEMS);
            }
            if (child_Transform.name == "_slot_count")
            {
                // The counter uses the full length of m_AllItemInfoList whatever tab is chosen;
                // for example, 45 items against a limit of 50 shows "45/50".
                int iCount = ItemManager.instance.m_AllItemInfoList.Count;
                child_Transform.GetComponent<UILabel>().text = iCount.ToString() + "/"
                                                              + iMaxSlot.ToString();
            }

            // ALL is tested by a separate if, while the other tabs form an else-if chain starting
            // at WEAPON. Because TapType holds one value, at most one branch runs either way.
            if (TapType == ITEM_TAB.ITEM_TAB_ALL)
            {
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_ALL);
                }
            }

            // WEAPON: Select_01 is on, the other six are off, and Name_02 gets the weapon key.
            if (TapType == ITEM_TAB.ITEM_TAB_WEAPON)
            {
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_WEAPON);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_HEAD)
            {
                // HEAD: only Select_02 is on, with the helm key on Name_02.
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_HELM);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_ARMOR)
            {
                // ARMOR: only Select_03 is on, with the armor key.
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_ARMOR);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_FOOTWEAR)
            {
                // FOOTWEAR: only Select_04 is on, with the shoes key.
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_SHOES);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_RING)
            {
                // RING: only Select_05 is on, with the accessories key.
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject,
                        String_Define.T_String.TB_MENU_ITEM_ACCESSORIES);
                }
            }
            else if (TapType == ITEM_TAB.ITEM_TAB_USEITEM)
            {
                // USEITEM: only Select_06 is on, with the spend key.
                if (child_Transform.name == "Select_00")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_01")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_06")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(child_Transform.gameObject, String_Define.T_String.TB_MENU_ITEM_SPEND);
                }
            }
        }
    }

    /// <summary>
    /// Shows the honor shop bar, resets and hides its five scroll panels, and then shows panel 1
    /// and the first selection mark only when TapType is TROPHY_TAB. For any other TROPHY_TAB
    /// value, all five panels stay hidden and the Select_Mark objects keep their previous state.
    /// </summary>
    public void Set_TrophyShop_Button_Setting(TROPHY_TAB TapType)
    {
        m_N_In_Honor_Shop_Bar.gameObject.SetActive(true);

        // ÃÊ±âÈ­
        Ui_Link.instance.m_Honor_1_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        // Each panel's transform is moved back to the local origin and its UIPanel gets a scroll X
        // of 0 on every call. A panel opened again therefore starts at the zero position, not
        // where it was last scrolled. Each panel object must carry a UIPanel for these calls.
        Ui_Link.instance.m_Honor_1_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
        Ui_Link.instance.m_Honor_2_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Honor_2_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
        Ui_Link.instance.m_Honor_3_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Honor_3_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
        Ui_Link.instance.m_Honor_4_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Honor_4_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);
        Ui_Link.instance.m_Honor_5_Scroll_Panel.transform.localPosition = new Vector3(0, 0, 0);
        Ui_Link.instance.m_Honor_5_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(0);

        // All five panels are hidden after the reset, so only the panel chosen below is visible,
        // whatever was shown before.
        Ui_Link.instance.m_Honor_1_Scroll_Panel.SetActive(false);
        Ui_Link.instance.m_Honor_2_Scroll_Panel.SetActive(false);
        Ui_Link.instance.m_Honor_3_Scroll_Panel.SetActive(false);
        Ui_Link.instance.m_Honor_4_Scroll_Panel.SetActive(false);
        Ui_Link.instance.m_Honor_5_Scroll_Panel.SetActive(false);

        // Only TROPHY_TAB has a panel to show here.
        if (TapType == TROPHY_TAB.TROPHY_TAB)
        {
            Ui_Link.instance.m_Honor_1_Scroll_Panel.SetActive(true);
        }

        Transform[] _Transform = m_N_In_Honor_Shop_Bar.GetComponentsInChildren<Transform>(true);
        // The loop visits every child but acts only for TROPHY_TAB. It turns Select_Mark_01 on and
        // Select_Mark_02 to _05 off.
        foreach (Transform child_Transform in _Transform)
        {
            if (TapType == TROPHY_TAB.TROPHY_TAB)
            {
                if (child_Transform.name == "Select_Mark_01")
                {
                    child_Transform.gameObject.SetActive(true);
                }

                if (child_Transform.name == "Select_Mark_02")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_Mark_03")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_Mark_04")
                {
                    child_Transform.gameObject.SetActive(false);
                }

                if (child_Transform.name == "Select_Mark_05")
                {
                    child_Transform.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the label object held in m_N_No_Have_Text rather than its text; callers change that
    /// label directly.
    /// </summary>
    public UILabel GetComponet_NotHave_Label() // Not Text Call.
    {
        return m_N_No_Have_Text;
    }

    /// <summary>
    /// Shows or hides m_Quest_Bar with the given flag; no label text is changed.
    /// </summary>
    public void SetBarView(bool flag)
    {
        m_Quest_Bar.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Shows or hides m_Post_Bar in the same way.
    /// </summary>
    public void SetPostBarView(bool flag)
    {
        m_Post_Bar.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Shows or hides the scenario frame held by Ui_Link. Only when showing does it give the home
    /// button and the three top labels their localization keys again; hiding leaves those labels as
    /// they are.
    /// </summary>
    public void SetStoryBackBarView(bool flag) // Post Bar ¿ë·®ÀÌ ¸Ê »ó´Ü UI¶û °ãÄ§.
    {
        // ParentBar is already a GameObject, so ParentBar.gameObject below refers to the same
        // object.
        GameObject ParentBar = Ui_Link.instance.m_Scenario_Main_Frame;

        ParentBar.gameObject.SetActive(flag);

        if (flag)
        {
            LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_GoHome_btn.gameObject, String_Define.T_String.TB_HOME_GO);
            LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Story.gameObject, String_Define.T_String.TB_SENARIO_STORY);
            LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Hero.gameObject, String_Define.T_String.TB_SENARIO_HERO);
            LocalizeManager.instance.SetLocalTextKey(Ui_Link.instance.m_SenarioTop_Event.gameObject, String_Define.T_String.TB_SENARIO_EVENT);
        }
    }

    /// <summary>
    /// Credits the rewards of one quest. Quest_Catagory selects the source: main and level quests
    /// come from TableManager, and sub quests from QuestManager.FindQuestSubCacheInfo; any other
    /// category does nothing. In each case iReward is split on ';' and each token is handled in
    /// turn. The three branches differ only in their source and in the ST3INDEX passed to the event
    /// call.
    /// </summary>
    public void QuestReward(int Quest_ID, int Quest_Catagory) //17.02.20 Å°ÀÚ°ü°èÀÚ ·Î±× Ãß°¡.
    {
        if (Quest_Catagory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_MAIN)
        {
            QuestMainTable Quest_Main_Table = TableManager.instance.GetQuestMainTableOnStaticID(Quest_ID);
            // iReward holds the reward list as text, one token per reward, separated by ';'.
            string strGoodsInfoString = Quest_Main_Table.iReward;

            // Split keeps empty entries, so a trailing ';' yields an empty last token, and an
            // empty token makes Substring throw below.
            string[] strGoodsArray = strGoodsInfoString.Split(';');

            for (int i = 0; i < strGoodsArray.Length; ++i)
            {
                // GetRewardType receives the whole array and the index. The amount below is still
                // parsed for every token, even when its type matches none of the four branches.
                TreasureManager.REWARDTYPE _REWARDTYPE = TreasureManager.instance.GetRewardType(strGoodsArray, i);
                int iLen = strGoodsArray[i].ToString().Length;
                // The amount is the token minus its first character; for example, a token such as
                // "#250" has iLen 4, Substring(1, 3) is "250" and iProb_Cnt is 250.
                // Convert.ToInt32 throws a FormatException if the rest is not an integer, and an
                // OverflowException if it is outside the int range.
                int iProb_Cnt = System.Convert.ToInt32(strGoodsArray[i].ToString().Substring(1, iLen - 1));

                // The four checks are separate ifs on one value, so a token matches at most one of
                // them. Tokens of other types are parsed but not credited, and two tokens of the
                // same type are credited twice.
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    // Kontagent Gold Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source,
                                                               KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                               KontagentManager.ST3INDEX.MainQuest,	// Where Exactly
                                                               Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                               iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // The event is sent before crediting, with the quest id and the same
                    // iProb_Cnt, so the reported amount equals the credited one.
                    SetPlusCoin(iProb_Cnt);
                }
                // EXP tokens follow the same pattern: an EXP_Source event, then SetPlusExp with
                // the parsed amount.
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    // Kontagent EXP Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.EXP_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.MainQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    SetPlusExp(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    // Kontagent MANA Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Mana_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.MainQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Mana rewards are credited through SetPlusEnergy, after a Mana_Source event.
                    SetPlusEnergy(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    // Kontagent GEM Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.MainQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Gem rewards are reported as Gem_Source, then credited by SetPlusGem.
                    SetPlusGem(iProb_Cnt);
                }
            }
        }
        else if (Quest_Catagory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_SUB)
        {
            // ¼ÒÄõ½ºÅÍ´Â SUBQuest_Cache¿¡¼­ Ã£¾Æ¾ß ÇÔ.
            QuestSubTable Quest_Sub_Table = QuestManager.instance.FindQuestSubCacheInfo(Quest_ID);
            // For sub quests, the reward string comes from the record that QuestManager's cache
            // lookup returns, not from TableManager.
            string strGoodsInfoString = Quest_Sub_Table.iReward;

            // The tokens are split and parsed by the same rules as in the main branch.
            string[] strGoodsArray = strGoodsInfoString.Split(';');

            for (int i = 0; i < strGoodsArray.Length; ++i)
            {
                TreasureManager.REWARDTYPE _REWARDTYPE = TreasureManager.instance.GetRewardType(strGoodsArray, i);
                int iLen = strGoodsArray[i].ToString().Length;
                // As above, the first character is dropped and the rest must be a valid int.
                int iProb_Cnt = System.Convert.ToInt32(strGoodsArray[i].ToString().Substring(1, iLen - 1));

                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    // Kontagent Gold Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source,
                                                               KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                               KontagentManager.ST3INDEX.SubQuest,	// Where Exactly
                                                               Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                               iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Crediting matches the main branch; only ST3INDEX.SubQuest in the event calls
                    // differs.
                    SetPlusCoin(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    // Kontagent EXP Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.EXP_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.SubQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Adds EXP after a SubQuest event.
                    SetPlusExp(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    // Kontagent MANA Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Mana_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.SubQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Mana again goes to SetPlusEnergy.
                    SetPlusEnergy(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    // Kontagent GEM Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.SubQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Adds gems after a SubQuest event.
                    SetPlusGem(iProb_Cnt);
                }
            }
        }
        else if (Quest_Catagory == (int)StartQuest.QUESTTYPE.QUEST_TYPE_LEVEL)
        {
            // Level quests take their reward string from TableManager's level table by quest id.
            QuestLevelTable Quest_Lv_Table = TableManager.instance.GetQuestLevelTableOnStaticID(Quest_ID);
            string strGoodsInfoString = Quest_Lv_Table.iReward;
            string[] strGoodsArray = strGoodsInfoString.Split(';');

            for (int i = 0; i < strGoodsArray.Length; ++i)
            {
                TreasureManager.REWARDTYPE _REWARDTYPE = TreasureManager.instance.GetRewardType(strGoodsArray, i);
                int iLen = strGoodsArray[i].ToString().Length;
                // This uses the same token rule: the first character is skipped and the remainder
                // is converted to int.
                int iProb_Cnt = System.Convert.ToInt32(strGoodsArray[i].ToString().Substring(1, iLen - 1));

                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_COIN)
                {
                    // Kontagent Gold Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source,
                                                               KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                               KontagentManager.ST3INDEX.LevelQuest,	// Where Exactly
                                                               Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                               iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Crediting matches the other branches, with ST3INDEX.LevelQuest in every
                    // event call.
                    SetPlusCoin(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_EXP)
                {
                    // Kontagent EXP Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.EXP_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.LevelQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Adds EXP after a LevelQuest event.
                    SetPlusExp(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_MANA)
                {
                    // Kontagent MANA Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Mana_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.LevelQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Mana goes to SetPlusEnergy, as in the other branches.
                    SetPlusEnergy(iProb_Cnt);
                }
                if (_REWARDTYPE == TreasureManager.REWARDTYPE.REWARD_GEM)
                {
                    // Kontagent GEM Source
                    KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Source,
                                                                KontagentManager.ST2INDEX.Complete_Quest,  // From Where
                                                                KontagentManager.ST3INDEX.LevelQuest,	// Where Exactly
                                                                Quest_ID,	// ¸¶½ºÅÍ ID(ÀÌº¥Æ®ÀÌ¸§).
                                                                iProb_Cnt);	// ÇöÀç µµ¿òÀÌ ¹ÎÁ·,È¸ÀûË¸

                    // Adds gems after a LevelQuest event.
                    SetPlusGem(iProb_Cnt);
                }
            }
        }
    }
}
