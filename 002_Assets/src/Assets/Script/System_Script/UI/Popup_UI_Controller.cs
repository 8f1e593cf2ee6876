/*
 * Builds and fills in the game's popup cards. Set_Popup_Info plays the open sound, stores the ids
 * and creates three prefab copies: info card, back and info back. It registers each with Ui_Link
 * and then passes the info card to a mode-specific filler. The fillers prune the card's unused
 * sections by child name and write text into labels. Get_Item_Tooltip builds colour-tagged tooltip
 * text for equipment or usable items from table data. Setting_Story_DropList builds a coloured
 * list of item names. SetQuestRewardImage_Spaical places a coin or item icon on a reward card.
 */
using UnityEngine;
using System.Collections;
using System;

#region << Popop UI Contorlloer >>
public partial class Popup_UI_Controller : MonoBehaviour {

    /// <summary>
    /// Creates a fresh set of popup objects on every call. Static_Number and Third_Number are kept
    /// in fields so later handlers can read them. Mode and back style are set before any object is
    /// created. Only BUILDING_INFO changes where the cards are parented: the info card and info
    /// back go under the move frame. The back panel always goes under the popup frame.
    /// </summary>
    public void Set_Popup_Info(Popup_UI_Controller.Popup_Mode_Style Popup_Mode, int Static_Number, int Second_Number = 0, long Third_Number = 0, GameObject obj = null) {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        GameObject popup_Frame = Ui_Link.instance.m_Popup_Frame;
        m_Static_Number = Static_Number;
        m_long_Static_Number = Third_Number;
        SetModeStyle(Popup_Mode);
        //창을 무조건 연다. 
        SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
        GameObject Move_Frame = Ui_Link.instance.m_Popup_Move_Frame;
        /* ==================================================================
		 *  
		 *  팝업카드 생성 
		 *  
		 *  =================================================================  */

        GameObject popup_info = Ui_Link.instance.m_Popup_Info_Frame;
        // Setting transform.parent keeps the world position. The local position and scale are
        // copied back from the prefab afterwards, so the copy sits where the prefab was laid out
        // relative to its new parent.
        GameObject popup_new1 = Instantiate(popup_info, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUILDING_INFO) {
            popup_new1.transform.parent = Move_Frame.transform;
        }
        else {
            popup_new1.transform.parent = popup_Frame.transform;
        }
        popup_new1.transform.localPosition = popup_info.gameObject.transform.localPosition;
        popup_new1.transform.localScale = popup_info.gameObject.transform.localScale;


        /* ==================================================================
		 *  
		 *  팝업카드 생성 
		 *  
		 *  =================================================================  */

        GameObject popup_back = Ui_Link.instance.m_Popup_Back_Frame;
        // The back panel skips the BUILDING_INFO check and is always parented to the popup frame,
        // so it stays in place while the move frame carries the info layers.
        GameObject popup_new2 = Instantiate(popup_back, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        popup_new2.transform.parent = popup_Frame.transform;
        popup_new2.transform.localPosition = popup_back.gameObject.transform.localPosition;
        popup_new2.transform.localScale = popup_back.gameObject.transform.localScale;

        /* ==================================================================
		 *  
		 *  팝업카드 생성 
		 *  
		 *  =================================================================  */

        GameObject popup_info_back = Ui_Link.instance.m_Popup_Info_Back_Frame;
        GameObject popup_new3 = Instantiate(popup_info_back, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUILDING_INFO) {
            popup_new3.transform.parent = Move_Frame.transform;
        }
        else {
            popup_new3.transform.parent = popup_Frame.transform;
        }
        popup_new3.transform.localPosition = popup_info_back.gameObject.transform.localPosition;
        popup_new3.transform.localScale = popup_info_back.gameObject.transform.localScale;

        /* 리스트에 넣기 */
        Ui_Link.instance.Set_Popup_Card(popup_new1);
        Ui_Link.instance.Set_Popup_Card(popup_new2);
        Ui_Link.instance.Set_Popup_Card(popup_new3);

        /* 팝업 이미지 셋팅 */
        Popup_Img_Setting(popup_new1, Popup_Mode, Static_Number);

        /* 상세정보 image설정 */
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INFO) {
            // Each mode keeps only its own sections of the info card. Modes with no branch here,
            // BUILDING_INFO among them, keep every section the prefab has.
            Setting_Unit_CardInfo(popup_new1, Static_Number);
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO) {
            Setting_Unit_Inven_CardInfo(Popup_Mode, popup_new1, Static_Number);
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_HIDE_INFO) {
            Setting_Unit_Hide_CardInfo(popup_new1);
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SPECIAL_INFO) {
            Setting_Unit_Special_CardInfo(popup_new1);
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NEW_HERO_CHAR) {
            Setting_New_Hero_Char(popup_new1, Static_Number);
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.PRESENT_GET) {
            // For a present popup, every section group on the info card is removed, along with the
            // title on both the info card and the info back. Destroy is deferred to the end of the
            // frame, so the collected array stays valid during the loop. GetComponentsInChildren
            // skips inactive objects, so an inactive child with one of these names survives.
            Transform[] _allChild = popup_new1.GetComponentsInChildren<Transform>();
            foreach (Transform child in _allChild) {
                if (child.name == "Info_Building") { Destroy(child.gameObject); }
                if (child.name == "Info_Magic") { Destroy(child.gameObject); }
                if (child.name == "Info_Item") { Destroy(child.gameObject); }
                if (child.name == "Info_Unit_New") { Destroy(child.gameObject); }
                if (child.name == "Info_text") { Destroy(child.gameObject); }
                if (child.name == "Info_Unit") { Destroy(child.gameObject); }
                if (child.name == "_Title") { Destroy(child.gameObject); }
            }
            Transform[] _allChild2 = popup_new3.GetComponentsInChildren<Transform>();
            foreach (Transform child in _allChild2) {
                if (child.name == "_Title") { Destroy(child.gameObject); }

            }
        }
        /* 상세정보 image설정 */
    }

    /// <summary>
    /// Looks up the unit row by static id. It then removes every info section except Info_Unit_New
    /// and writes the unit name into that section's name label with a "+9 " prefix. A unit named
    /// "Knight" shows as "+9 Knight".
    /// </summary>
    void Setting_New_Hero_Char(GameObject obj, int Static_Number) {
        UnitTable unit_Tb = TableManager.instance.GetUnitTableOnStaticId(Static_Number, null);
        Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild) {
            if (child.name == "Info_Building") { Destroy(child.gameObject); }
            if (child.name == "Info_Magic") { Destroy(child.gameObject); }
            if (child.name == "Info_Unit") { Destroy(child.gameObject); }
            if (child.name == "Info_text") { Destroy(child.gameObject); }
            if (child.name == "Info_Item") { Destroy(child.gameObject); }

            #region << 유닛정보 표시 (유닛정보카드) >>
            if (child.name == "Info_Unit_New") {

                // This is a second, nested scan, limited to the Info_Unit_New subtree. It finds
                // the name label among that section's own descendants.
                Transform[] child_child = child.gameObject.GetComponentsInChildren<Transform>();
                foreach (Transform child_c in child_child) {
                    if (child_c.name == "[Info]_Label_(Name)") {
                        child_c.GetComponent<UILabel>().text = "+9 " + unit_Tb.szName;
                        // The localized font is applied after the text is set, so the label
                        // renders with the font chosen for the current language.
                        LocalizeManager.instance.SetLaocalizeFont(child_c.gameObject);
                    }
                }
            }
            #endregion 유닛정보카드
        }
    }

    /// <summary>
    /// Removes the sell button and puts the item tooltip into the "_text_(temp)" label. When bInfo
    /// is false it also asks Total_Scroll_Manager to refresh the equip state for this item. Passing
    /// true fills in the card only.
    /// </summary>
    void Setting_Item_Equip_CardInfo(GameObject obj, ItemManager.ItemDto ItemInfo, bool bInfo = false) {

        Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild) {
            if (child.name == "bt_sell") { Destroy(child.gameObject); }
        }

        // The tree is collected a second time after the sell button's Destroy. The button object
        // lingers until the end of the frame, but the label search only matches "_text_(temp)", so
        // that does no harm.
        Transform[] _allChild2 = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild2) {
            if (child.name == "_text_(temp)") {
                child.GetComponent<UILabel>().text = Get_Item_Tooltip(ItemInfo);
                LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
            }
        }
        if (!bInfo) {
            Total_Scroll_Manager.instance.Item_Equip_State_Setting_Info(ItemInfo);
        }
    }

    /// <summary>
    /// Gets the same card treatment as the equip version. The difference is that the
    /// Total_Scroll_Manager equip-state refresh always runs here, with no bInfo switch.
    /// </summary>
    void Setting_Item_UnEquip_CardInfo(GameObject obj, ItemManager.ItemDto ItemInfo) {

        int now_Tab = Total_Scroll_Manager.instance.GetNowInvenItemTab();

        #region << Bug - 꺼져 있는 Installitem 삭제처리
        System.Collections.Generic.List<ItemManager.ItemDto> tempAllItem = ItemManager.instance.m_AllItemInfoList;
        bool bCheck = false;
        // bCheck becomes true only when an equipped entry in the full item list matches the card's
        // item on both static id and instance id. Another copy of the same static item does not
        // count.
        for (int i = 0; i < tempAllItem.Count; i++) {
            if (tempAllItem[i].bItemEquip == true) {
                if (tempAllItem[i].iStaticItemId == ItemInfo.iStaticItemId) {
                    if (tempAllItem[i].iItemId == ItemInfo.iItemId) {
                        bCheck = true;
                    }
                }
            }
        }
        #endregion << Bug - 꺼져 있는 Installitem 삭제처리

        Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild) {
            if (child.name == "bt_sell") { Destroy(child.gameObject); }
        }

        Transform[] _allChild2 = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild2) {
            if (child.name == "_text_(temp)") {
                child.GetComponent<UILabel>().text = Get_Item_Tooltip(ItemInfo);
                LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
            }

        }

        // Runs after the label is filled, so the scroll manager updates the equip state once the
        // card's text is ready.
        Total_Scroll_Manager.instance.Item_Equip_State_Setting_Info(ItemInfo);
    }

    /// <summary>
    /// Splits on SettingManager's m_ItemCutNumber. Static ids at or above it are read as equipment
    /// from the drop item cache and get the full stat tooltip. Ids below it are read from the
    /// usable item table and get only a function header plus the content text.
    /// </summary>
    string Get_Item_Tooltip(ItemManager.ItemDto ItemInfo) {

        //일반장비
        if (ItemInfo.iStaticItemId >= SettingManager.instance.m_ItemCutNumber) {

            ItemManager.DropItemTable itemtb = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
            string tooltip_description = string.Empty;

            #region 아이템 강화폼
            int iItemMastery = ItemInfo.iItemMastery;

            string strSetOptionTitle;

            strSetOptionTitle = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_STORY);
            #endregion

            // Text pieces are wrapped in "[RRGGBB]...[-]" colour markup, which UILabel renders as
            // coloured text.
            tooltip_description += "[00D8FF]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HELPITEM_INFO_ITEM_ABLITY) + "[-]" + "\n";
            // Every stat is scaled by 1 + 0.1 × mastery. For example, iAttack 50 at mastery 3
            // gives 50 × 1.3 = 65. With mastery 0 the raw table value is used.
            float fCrpm = itemtb.iCritical * (1.0f + 0.1f * iItemMastery);
            float fAccuracy = itemtb.iAccuracy * (1.0f + 0.1f * iItemMastery);
            float fHp = itemtb.iHP * (1.0f + 0.1f * iItemMastery);
            float fAvoid = itemtb.iAvoid * (1.0f + 0.1f * iItemMastery);
            float fElastics = itemtb.iElasticity * (1.0f + 0.1f * iItemMastery);
            float fAttack = itemtb.iAttack * (1.0f + 0.1f * iItemMastery);
            float fSpell = itemtb.iSpell * (1.0f + 0.1f * iItemMastery);
            float fDefense = itemtb.iDefense * (1.0f + 0.1f * iItemMastery);
            float fFirstStrike = itemtb.iFirstStrike * (1.0f + 0.1f * iItemMastery);
            float fMagicRes = itemtb.iMagicRes * (1.0f + 0.1f * iItemMastery);

            // The category picks one headline stat, and categories 31 to 35 each have their own
            // line. Defense and magic resistance are divided by 100 and shown to two decimals as a
            // percent: fDefense 250 shows as "+2.50%". Other categories print no headline.
            if (itemtb.iCategory == 31) {
                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ATTACK) + " +" + fAttack.ToString() + "\n\n";
            }
            else if (itemtb.iCategory == 32) {
                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + " +" + fSpell.ToString() + "\n\n";
            }
            else if (itemtb.iCategory == 33) {
                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_DEFENSE) + " +" + (fDefense / 100.0f).ToString("N2") + "%\n\n";
            }
            else if (itemtb.iCategory == 34) {
                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_SPEED) + " +" + fFirstStrike.ToString() + "\n\n";
            }
            else if (itemtb.iCategory == 35) {
                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_DEFENSE) + " +" + (fMagicRes / 100.0f).ToString("N2") + "%\n\n";
            }

            // bOption makes sure the "additional options" header is written only once, before the
            // first extra stat. It also decides whether blank separator lines are added before the
            // set block and the story.
            bool bOption = false;

            // Critical, accuracy, avoid and elasticity are percent stats shown as value / 100 with
            // two decimals, so 150 becomes "+1.50%". HP is printed as the raw scaled number. Any
            // stat at zero or below is left out.
            if (fCrpm > 0.0f) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                }

                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_CRITICAL) + " +" + (fCrpm / 100.0f).ToString("N2") + "%\n";
                bOption = true;
            }
            if (fAccuracy > 0.0f) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                }

                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ACCURACY) + " +" + (fAccuracy / 100.0f).ToString("N2") + "%\n";
                bOption = true;
            }
            if (fHp > 0.0f) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                }

                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_HP) + " +" + fHp.ToString() + "\n";
                bOption = true;
            }
            if (fAvoid > 0.0f) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                }

                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_AVOID) + " +" + (fAvoid / 100.0f).ToString("N2") + "%\n";
                bOption = true;
            }
            if (fElastics > 0.0f) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                }

                tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ELASTICITY) + " +" + (fElastics / 100.0f).ToString("N2") + "%\n";
                bOption = true;
            }

            // The first special option also writes the header if no stat line did. The option's
            // format string gets one parameter, or two when iFirstParam02 is above zero.
            if (itemtb.iOptionFirst > 0) {
                if (!bOption) {
                    tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_ADD_OPTION) + "\n";
                    bOption = true;
                }

                OptionEffectTable optionTB = TableManager.instance.GetOptionEffectTableStaticID(itemtb.iOptionFirst);

                if (itemtb.iFirstParam02 > 0) {
                    tooltip_description += "[FFFF00]" + string.Format(optionTB.szOptionString, itemtb.iFirstParam01, itemtb.iFirstParam02) + "[-]" + "\n";
                }
                else {
                    tooltip_description += "[FFFF00]" + string.Format(optionTB.szOptionString, itemtb.iFirstParam01) + "[-]" + "\n";
                }
            }

            // The second option writes no header of its own. It follows whatever lines came before
            // it in the tooltip.
            if (itemtb.iOptionSecond > 0) {
                OptionEffectTable optionTB = TableManager.instance.GetOptionEffectTableStaticID(itemtb.iOptionSecond);
                if (itemtb.iSecondParam02 > 0) {
                    tooltip_description += "[FFFF00]" + string.Format(optionTB.szOptionString, itemtb.iSecondParam01, itemtb.iSecondParam02) + "[-]" + "\n";
                }
                else {
                    tooltip_description += "[FFFF00]" + string.Format(optionTB.szOptionString, itemtb.iSecondParam01) + "[-]" + "\n";
                }

            }

            // For set items, the set count is the number of installed items whose drop table row
            // has the same iSetType. That count includes this item when it is installed.
            if (itemtb.iSetType > 0) {
                if (bOption) {
                    tooltip_description += "\n";
                }

                SetOptionTable setTb = TableManager.instance.GetSetOptionTableStaticID(itemtb.iSetType);
                OptionEffectTable optionTB = TableManager.instance.GetOptionEffectTableStaticID(setTb.iSetOption);

                int iSetCount = 0;
                System.Collections.Generic.List<ItemManager.ItemDto> installItemList = ItemManager.instance.GetInstallItemInfo();
                for (int i = 0; i < installItemList.Count; i++) {
                    ItemManager.DropItemTable table = ItemManager.instance.FindDropItemCacheInfo(installItemList[i].iStaticItemId);
                    if (table.iSetType == itemtb.iSetType) {
                        iSetCount++;
                    }
                }

                // The set name is followed by "( count / needed )". Two of four pieces installed
                // shows "( 2 / 4 )".
                tooltip_description += "[9BBB59]" + TableManager.instance.GetSetOptionTableStaticID(itemtb.iSetType).szSetName + "( " + iSetCount + " / " + setTb.iSetNeedNum + " )[-]" + "\n";

                // When count reaches or exceeds iSetNeedNum, the set bonus line is white.
                // Otherwise it is grey, so the player still sees the bonus they have not yet
                // unlocked.
                if (iSetCount >= setTb.iSetNeedNum) {
                    if (setTb.iSetParam02 > 0) {
                        tooltip_description += "[FFFFFF]" + string.Format(optionTB.szOptionString, setTb.iSetParam01, setTb.iSetParam02) + "[-]" + "\n";
                    }
                    else {
                        tooltip_description += "[FFFFFF]" + string.Format(optionTB.szOptionString, setTb.iSetParam01) + "[-]" + "\n";
                    }
                }
                else {
                    if (setTb.iSetParam02 > 0) {
                        tooltip_description += "[A6A6A6]" + string.Format(optionTB.szOptionString, setTb.iSetParam01, setTb.iSetParam02) + "[-]" + "\n";
                    }
                    else {
                        tooltip_description += "[A6A6A6]" + string.Format(optionTB.szOptionString, setTb.iSetParam01) + "[-]" + "\n";
                    }

                }

            }

            if (bOption) {
                tooltip_description += "\n";
            }

            // The story header and the table's tooltip text always end the equipment tooltip,
            // after a blank line if any option line was written.
            tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_STORY) + "\n";
            tooltip_description += itemtb.szTooltip;

            return tooltip_description;
        }
        //아이템
        else {
            // Usable items get no stats. The text is a localized function header followed by the
            // table's content text.
            UseItemTable itemtb = TableManager.instance.GetUseItemTableOnStaticId(ItemInfo.iStaticItemId);
            string tooltip_description = string.Empty;
            tooltip_description += LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_FUNCTION) + "\n";
            tooltip_description += itemtb.szContent;

            return tooltip_description;
        }


    }

    /// <summary>
    /// Collects the distinct item ids of every drop list row whose iID equals DropID. It returns
    /// their names joined by ", " and ending in a blank line, each name coloured by rank. DropLevel
    /// is not read.
    /// </summary>
    public  string Setting_Story_DropList(int DropID, int DropLevel) {
        string DropString = string.Empty;
        System.Collections.ArrayList iAllDropItem = new System.Collections.ArrayList();
        System.Collections.ArrayList iAllDropUnit = new System.Collections.ArrayList();



        // Every row in the drop list map is scanned, so several rows with the same iID are merged
        // into one list. iDropID holds ';'-separated tokens such as "i4000123;u2001;i4000123".
        foreach (DropListTable dropTB in TableManager.instance.GetDropListTableMap().Values) {
            if (dropTB.iID == DropID) {
                string str = dropTB.iDropID;
                string[] onelast = str.Split(';');

                for (int i = 0; i < onelast.Length; i++) {
                    // A token's first letter picks its kind: "i" is an item and "u" is a unit. The
                    // rest of the token is parsed as an int. In the sample string, items become
                    // [4000123] and units [2001], because the repeated item is skipped by the
                    // linear duplicate check.
                    if (onelast[i].ToString().Substring(0, 1) == "i") {
                        int Count = onelast[i].ToString().Length;

                        int iIteminfo = Convert.ToInt32(onelast[i].ToString().Substring(1, Count - 1));
                        int compare = 0;
                        for (int ii = 0; ii < iAllDropItem.Count; ii++) {
                            if ((int)iAllDropItem[ii] == iIteminfo) {
                                compare++;
                            }
                        }
                        if (compare == 0) {
                            iAllDropItem.Add(iIteminfo);
                        }

                    }
                    if (onelast[i].ToString().Substring(0, 1) == "u") {
                        int Count = onelast[i].ToString().Length;

                        int iUnitinfo = Convert.ToInt32(onelast[i].ToString().Substring(1, Count - 1));

                        int compare = 0;
                        for (int ii = 0; ii < iAllDropUnit.Count; ii++) {
                            if ((int)iAllDropUnit[ii] == iUnitinfo) {
                                compare++;
                            }
                        }

                        if (compare == 0) {
                            iAllDropUnit.Add(iUnitinfo);
                        }

                    }

                }
            }
        }



        // Ids above 4000000 are looked up in the drop item cache. Other ids are looked up in the
        // usable item table. Both paths use the same rank colours 1 to 6. A rank outside that
        // range adds no colour tag before the name.
        for (int ii = 0; ii < iAllDropItem.Count; ii++) {
            if ((int)iAllDropItem[ii] > 4000000) {
                ItemManager.DropItemTable Itemtb = ItemManager.instance.FindDropItemCacheInfo((int)iAllDropItem[ii]);
                if (Itemtb.iItemRank == 1) {
                    DropString += "[FFFFFF]";
                }
                else if (Itemtb.iItemRank == 2) {
                    DropString += "[2478FF]";
                }
                else if (Itemtb.iItemRank == 3) {
                    DropString += "[1DD816]";
                }
                else if (Itemtb.iItemRank == 4) {
                    DropString += "[FF8800]";
                }
                else if (Itemtb.iItemRank == 5) {
                    DropString += "[B778FF]";
                }
                else if (Itemtb.iItemRank == 6) {
                    DropString += "[FF73EE]";
                }

                // The last entry ends with "\n\n" and every other entry with ", ". Two items of
                // rank 2 and 1 give "[2478FF]A[-], [FFFFFF]B[-]\n\n". With no items the result is
                // empty.
                if (ii == iAllDropItem.Count - 1) {
                    DropString += Itemtb.szName + "[-]" + "\n\n";
                }
                else {
                    DropString += Itemtb.szName + "[-]" + ", ";
                }

            }
            else {
                UseItemTable Itemtb = TableManager.instance.GetUseItemTableOnStaticId((int)iAllDropItem[ii]);
                if (Itemtb.iItemRank == 1) {
                    DropString += "[FFFFFF]";
                }
                else if (Itemtb.iItemRank == 2) {
                    DropString += "[2478FF]";
                }
                else if (Itemtb.iItemRank == 3) {
                    DropString += "[1DD816]";
                }
                else if (Itemtb.iItemRank == 4) {
                    DropString += "[FF8800]";
                }
                else if (Itemtb.iItemRank == 5) {
                    DropString += "[B778FF]";
                }
                else if (Itemtb.iItemRank == 6) {
                    DropString += "[FF73EE]";
                }

                if (ii == iAllDropItem.Count - 1) {
                    DropString += Itemtb.szName + "[-]" + "\n\n";
                }
                else {
                    DropString += Itemtb.szName + "[-]" + ", ";
                }
            }
        }

        return DropString;
    }

    /// <summary>
    /// Finds the index of the last army unit whose static id matches. It stays at 0 when none
    /// match. The card is then stripped down so that Info_Unit is its only info section.
    /// </summary>
    void Setting_Unit_CardInfo(GameObject obj, int Static_Number) {
        UnitTable unit_Tb = TableManager.instance.GetUnitTableOnStaticId(Static_Number, null);
        System.Collections.Generic.List<ArmyManager.UnitDto> all_Unit = ArmyManager.instance.GetArmyUnitList();

        int now_Unit_Count = 0;
        for (int i = 0; i < all_Unit.Count; i++) {

            if (Static_Number == all_Unit[i].iStaticUnitId) {
                now_Unit_Count = i;

            }
        }

        // The selected entry is the last match in list order, because the loop keeps overwriting
        // the index rather than stopping at the first hit.
        ArmyManager.UnitDto all_Unit_Info = all_Unit[now_Unit_Count];

        Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild) {
            if (child.name == "Info_Building") { Destroy(child.gameObject); }
            if (child.name == "Info_Magic") { Destroy(child.gameObject); }
            if (child.name == "Info_Item") { Destroy(child.gameObject); }
            if (child.name == "Info_Unit_New") { Destroy(child.gameObject); }
            if (child.name == "Info_text") { Destroy(child.gameObject); }
        }


    }

    /// <summary>
    /// Leaves the card exactly as Popup_Img_Setting left it. No sections are removed for hidden
    /// units.
    /// </summary>
    void Setting_Unit_Hide_CardInfo(GameObject obj) {

    }

    /// <summary>
    /// Leaves the card untouched for special units, as the hidden-unit variant does.
    /// </summary>
    void Setting_Unit_Special_CardInfo(GameObject obj) {

    }

    /// <summary>
    /// Only the UNIT_INVEN_INFO mode looks up the army unit, keeping the last list entry with a
    /// matching static id. The pruning below then keeps Info_Unit as the only info section, as
    /// Setting_Unit_CardInfo does.
    /// </summary>
    void Setting_Unit_Inven_CardInfo(Popup_UI_Controller.Popup_Mode_Style Popup_Mode, GameObject obj, int Static_Number) {

        int now_Unit_Count = 0;
        UnitTable unit_Tb = TableManager.instance.GetUnitTableOnStaticId(Static_Number, null);
        // Starts as a new default UnitDto, so the value is still set when no unit matches or
        // another mode is passed.
        ArmyManager.UnitDto all_Unit_Info = new ArmyManager.UnitDto();
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO) {

            System.Collections.Generic.List<ArmyManager.UnitDto> all_Unit = ArmyManager.instance.GetArmyUnitList();


            for (int i = 0; i < all_Unit.Count; i++) {

                if (Static_Number == all_Unit[i].iStaticUnitId) {
                    now_Unit_Count = i;
                    all_Unit_Info = all_Unit[now_Unit_Count];
                }
            }
        }

        Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
        foreach (Transform child in _allChild) {
            if (child.name == "Info_Building") { Destroy(child.gameObject); }
            if (child.name == "Info_Magic") { Destroy(child.gameObject); }
            if (child.name == "Info_Item") { Destroy(child.gameObject); }
            if (child.name == "Info_Unit_New") { Destroy(child.gameObject); }
            if (child.name == "Info_text") { Destroy(child.gameObject); }
        }
    }

    #region  << Spacial Reward >>

    /// <summary>
    /// Shows a reward on a quest card. A positive coin amount takes priority and the item id is
    /// then ignored. Otherwise a positive item id shows that item's icon and name. When both are
    /// zero or below, the card is left as it is.
    /// </summary>
    void SetQuestRewardImage_Spaical(GameObject obj, int RewardCoin, int RewardItemid) {

        // The coin prefab is loaded even when RewardCoin is not positive. Only the coin branch
        // uses it.
        GameObject effect = Resources.Load("Prefab/UI/Other/Quest_Reward_Coin") as GameObject;
        if (RewardCoin > 0) {
            Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
            foreach (Transform child in _allChild) {
                if (child.name == "01") {

                    // A coin display is created under every child named "01" and registered with
                    // Ui_Link, so it is removed along with the popup. The objCardInfoImage field
                    // keeps only the last one created.
                    objCardInfoImage = Instantiate(effect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                    objCardInfoImage.transform.parent = child.gameObject.transform;
                    objCardInfoImage.transform.localPosition = new Vector3(effect.gameObject.transform.localPosition.x, effect.gameObject.transform.localPosition.y, effect.gameObject.transform.localPosition.z);
                    objCardInfoImage.transform.localScale = effect.gameObject.transform.localScale;
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);

                    Transform[] sec_allChild = objCardInfoImage.GetComponentsInChildren<Transform>();
                    foreach (Transform sec_child in sec_allChild) {
                        if (sec_child.name == "text_Coin") {
                            sec_child.GetComponent<UILabel>().text = RewardCoin.ToString();
                        }
                    }
                }

                // In the coin branch the item reward section is removed, so only the coin display
                // is shown.
                if (child.name == "Reward_item") { Destroy(child.gameObject); }
            }
        }
        else if (RewardItemid > 0) {
            ItemManager.DropItemTable itemtb = ItemManager.instance.FindDropItemCacheInfo(RewardItemid);
            Transform[] _allChild = obj.GetComponentsInChildren<Transform>();
            foreach (Transform child in _allChild) {
                if (child.name == "_icon") {
                    // The frame prefab path is built from the item's rank, so rank 3 loads
                    // "Prefab/UI/ItemRank/3_Item_case". Each rank therefore needs a matching
                    // prefab under Resources.
                    GameObject eftempl = Resources.Load("Prefab/UI/ItemRank/" + itemtb.iItemRank.ToString() + "_Item_case") as GameObject;
                    objCardInfoImage = Instantiate(eftempl, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                    objCardInfoImage.transform.parent = child.gameObject.transform;
                    objCardInfoImage.transform.localPosition = new Vector3(eftempl.gameObject.transform.localPosition.x, eftempl.gameObject.transform.localPosition.y, eftempl.gameObject.transform.localPosition.z);
                    objCardInfoImage.transform.localScale = eftempl.gameObject.transform.localScale;

                    // ItemManager places the item image under the same "_icon" child with a -15
                    // offset. Both the frame and the image are registered so they are cleaned up
                    // with the popup.
                    objCardInfoImage_Second = ItemManager.instance.SetDropItemImage(child, itemtb.iID, -15f);

                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage_Second);
                }

                if (child.name == "text_Money") {
                    child.GetComponent<UILabel>().text = itemtb.szName;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }

                if (child.name == "Reward1") {
                    // Reward1 is deactivated together with its children, not destroyed. It stays
                    // in the hierarchy but is hidden.
                    child.gameObject.SetActiveRecursively(false);
                }
            }
        }





    }
    #endregion
}
#endregion
