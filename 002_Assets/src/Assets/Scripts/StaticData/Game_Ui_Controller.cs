/*
 * Rebuilds the equipment slots of the bottom item menu and switches the highlight and title labels
 * of the skill, building and cash tab bars. Every method walks a UI subtree with
 * GetComponentsInChildren(true), so inactive objects are found too, and it acts on children by
 * their exact names. A renamed child is simply skipped, with no error. ItemEquipSetting owns
 * m_N_Item_Equip_List and uses it across calls: each call destroys what the previous call created.
 * The tab methods only toggle objects and set localized keys, so calling them again with the same
 * tab gives the same state.
 */
using UnityEngine;

/// <summary>
/// 게임 UI 들의  이벤트 처리 부분
/// </summary>
public partial class Game_Ui_Controller : MonoBehaviour {

    //--------------------------------
    //장비슬롯을 초기화 및 재설정 reloading
    public void ItemEquipSetting()
    {
        // Drops the cases and images the last call put in the slots. Unity's Destroy takes effect
        // at the end of the frame, so the list is cleared at once below. Without the clear, the
        // next call would destroy the same objects again and the list would keep growing.
        foreach (GameObject ArrayInfo in m_N_Item_Equip_List)
        {
            Destroy(ArrayInfo);
        }
        // After this the list is empty. Each match below adds exactly two entries: the case first,
        // then the image.
        m_N_Item_Equip_List.Clear();

        //아이템 재 정보 불러오기
        System.Collections.Generic.List<ItemManager.ItemDto> ItemList = ItemManager.instance.m_AllItemInfoList;

        //장비신청 모두 설정
        Transform[] ObjectInfo = m_N_In_Bottom_Item_Menu.GetComponentsInChildren<Transform>(true);
        // The array also holds the menu root itself. The slots are matched by name against five
        // fixed strings: _slot_1 weapon, _slot_2 head, _slot_3 armor, _slot_4 footwear, _slot_5
        // ring. Two children with the same slot name would each receive their own copies of the
        // items.
        foreach (Transform Bottom_info in ObjectInfo)
        {
            // Weapon slot. The four blocks after it repeat this one and differ only in the slot
            // name and the ITEM_TAB category they test.
            if (Bottom_info.name == "_slot_1")
            {
                // Walks every item with no break after a match. If two equipped items share this
                // category, both cases and both images are parented to this slot, one on top of
                // the other.
                for (int InfoNum = 0; InfoNum < ItemList.Count; InfoNum++)
                {
                    // Items whose static id is at or below the cut number are skipped before any
                    // table lookup. With a cut of 1000, for example, id 1000 is ignored here while
                    // id 1001 goes on to the category test.
                    if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        // The drop-table entry supplies the category, rank and level used below,
                        // so it is looked up only for items that passed the id filter.
                        ItemManager.DropItemTable TmpDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ItemList[InfoNum].iStaticItemId);
                        // An item needs both conditions: it is equipped, and its table category
                        // matches this slot's tab. Unequipped items of the right category leave
                        // the slot empty.
                        if (ItemList[InfoNum].bItemEquip && TmpDropItemInfo.iCategory == (int)ITEM_TAB.ITEM_TAB_WEAPON)
                        {
                            //아이템 케이스 그래픽으로 설정 
                            GameObject ObjectPrefab = Resources.Load("Prefab/UI/ItemRank/" + TmpDropItemInfo.iItemRank.ToString() + "_Item_case") as GameObject;
                            // The case prefab was loaded by rank. Rank 3, for example, loads
                            // "Prefab/UI/ItemRank/3_Item_case". A prefab is needed for every rank
                            // that can appear, because a null ObjectPrefab makes Instantiate
                            // throw. The spawn position passed here is replaced two lines down by
                            // the prefab's localPosition.
                            GameObject ObjectCase = Instantiate(ObjectPrefab, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
                            // Assigning transform.parent keeps the world position and scale, so
                            // the next two lines copy the prefab's local offset and scale to sit
                            // the case correctly inside the slot.
                            ObjectCase.transform.parent = Bottom_info.transform;
                            ObjectCase.transform.localPosition = ObjectPrefab.gameObject.transform.localPosition;
                            ObjectCase.transform.localScale = ObjectPrefab.gameObject.transform.localScale;
                            // Includes inactive children, so the _Level label is found even when
                            // it starts hidden in the prefab.
                            Transform[] ChildInfo = ObjectCase.GetComponentsInChildren<Transform>(true);
                            //레벨을 설정한다
                            foreach (Transform NumberInfo in ChildInfo)
                            {
                                // This repeats the filter from the outer test, so in this slot it
                                // is always true and only the _Level branch runs.
                                if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                {                      
                                    if (NumberInfo.name == "_Level")
                                    {
                                        // The level from the drop table is shown with an "@"
                                        // prefix. Level 12, for example, becomes "@12". The _Level
                                        // object must carry a UILabel, or the .text access fails.
                                        NumberInfo.GetComponent<UILabel>().text = "@" + TmpDropItemInfo.iLevel.ToString();
                                    }
                                }
                                else
                                {
                                    //장비칸을 비우고
                                    if (NumberInfo.name == "info_level")
                                    {
                                        // Hides info_level on the case only when the id is at or
                                        // below the cut number. The outer filter keeps that from
                                        // happening in this slot.
                                        NumberInfo.gameObject.SetActive(false);
                                    }
                                }                             
                            }
                            //아이템 정보는 위로 띄워준다
                            GameObject ObjectImage = ItemManager.instance.SetDropItemImage(Bottom_info, ItemList[InfoNum].iStaticItemId, -15.0f);
                            // Both objects are recorded so that the next ItemEquipSetting call
                            // destroys them. The -15 argument goes to SetDropItemImage unchanged
                            // in all five slots.
                            m_N_Item_Equip_List.Add(ObjectCase);
                            m_N_Item_Equip_List.Add(ObjectImage);
                        }
                    }
                }                              
            }

            // Head slot. Same steps as the weapon slot, with ITEM_TAB_HEAD as the category.
            if (Bottom_info.name == "_slot_2")
            {
                for (int InfoNum = 0; InfoNum < ItemList.Count; InfoNum++)
                {
                    if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable TmpDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ItemList[InfoNum].iStaticItemId);
                        if (ItemList[InfoNum].bItemEquip && TmpDropItemInfo.iCategory == (int)ITEM_TAB.ITEM_TAB_HEAD)
                        {
                            GameObject ObjectPrefab = Resources.Load("Prefab/UI/ItemRank/" + TmpDropItemInfo.iItemRank.ToString() + "_Item_case") as GameObject;
                            GameObject ObjectCase = Instantiate(ObjectPrefab, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
                            ObjectCase.transform.parent = Bottom_info.transform;
                            ObjectCase.transform.localPosition = ObjectPrefab.gameObject.transform.localPosition;
                            ObjectCase.transform.localScale = ObjectPrefab.gameObject.transform.localScale;
                            Transform[] ChildInfo = ObjectCase.GetComponentsInChildren<Transform>(true);
                            foreach (Transform NumberInfo in ChildInfo)
                            {
                                if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                {
                                    if (NumberInfo.name == "_Level")
                                    {
                                        NumberInfo.GetComponent<UILabel>().text = "@" + TmpDropItemInfo.iLevel.ToString();
                                    }
                                }
                                else
                                {
                                    //장비칸을 비우고
                                    if (NumberInfo.name == "info_level")
                                    {
                                        NumberInfo.gameObject.SetActive(false);
                                    }
                                }
                            }
                            //이미지 를 위로 띄워준다
                            GameObject ObjectImage = ItemManager.instance.SetDropItemImage(Bottom_info, ItemList[InfoNum].iStaticItemId, -15.0f);
                            // Case and image are stored in pairs, just as in the weapon slot, for
                            // cleanup on the next call.
                            m_N_Item_Equip_List.Add(ObjectCase);
                            m_N_Item_Equip_List.Add(ObjectImage);
                        }
                    }
                }
            }
            // Armor slot. Same steps, with ITEM_TAB_ARMOR as the category.
            if (Bottom_info.name == "_slot_3")
            {
                for (int InfoNum = 0; InfoNum < ItemList.Count; InfoNum++)
                {
                    if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable TmpDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ItemList[InfoNum].iStaticItemId);
                        if (ItemList[InfoNum].bItemEquip && TmpDropItemInfo.iCategory == (int)ITEM_TAB.ITEM_TAB_ARMOR)
                        {
                            GameObject ObjectPrefab = Resources.Load("Prefab/UI/ItemRank/" + TmpDropItemInfo.iItemRank.ToString() + "_Item_case") as GameObject;
                            GameObject ObjectCase = Instantiate(ObjectPrefab, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
                            ObjectCase.transform.parent = Bottom_info.transform;
                            ObjectCase.transform.localPosition = ObjectPrefab.gameObject.transform.localPosition;
                            ObjectCase.transform.localScale = ObjectPrefab.gameObject.transform.localScale;
                            Transform[] ChildInfo = ObjectCase.GetComponentsInChildren<Transform>(true);
                            foreach (Transform NumberInfo in ChildInfo)
                            {
                                // Always true here as well, so info_level is never hidden on armor
                                // cases.
                                if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                {
                                    if (NumberInfo.name == "_Level")
                                    {
                                        NumberInfo.GetComponent<UILabel>().text = "@" + TmpDropItemInfo.iLevel.ToString();
                                    }
                                }
                                else
                                {
                                    //장비칸을 비우고
                                    if (NumberInfo.name == "info_level")
                                    {
                                        NumberInfo.gameObject.SetActive(false);
                                    }

                                }
                            }
                            //이미지 를 위로 띄워준다
                            GameObject ObjectImage = ItemManager.instance.SetDropItemImage(Bottom_info, ItemList[InfoNum].iStaticItemId, -15.0f);
                            m_N_Item_Equip_List.Add(ObjectCase);
                            m_N_Item_Equip_List.Add(ObjectImage);
                        }
                    }
                }
            }
            // Footwear slot. Same steps, with ITEM_TAB_FOOTWEAR as the category.
            if (Bottom_info.name == "_slot_4")
            {
                for (int InfoNum = 0; InfoNum < ItemList.Count; InfoNum++)
                {
                    if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable TmpDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ItemList[InfoNum].iStaticItemId);
                        if (ItemList[InfoNum].bItemEquip && TmpDropItemInfo.iCategory == (int)ITEM_TAB.ITEM_TAB_FOOTWEAR)
                        {
                            GameObject ObjectPrefab = Resources.Load("Prefab/UI/ItemRank/" + TmpDropItemInfo.iItemRank.ToString() + "_Item_case") as GameObject;
                            GameObject ObjectCase = Instantiate(ObjectPrefab, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
                            ObjectCase.transform.parent = Bottom_info.transform;
                            ObjectCase.transform.localPosition = ObjectPrefab.gameObject.transform.localPosition;
                            ObjectCase.transform.localScale = ObjectPrefab.gameObject.transform.localScale;
                            Transform[] ChildInfo = ObjectCase.GetComponentsInChildren<Transform>(true);
                            foreach (Transform NumberInfo in ChildInfo)
                            {
                                // Always true here too, for the same reason as in the slots above.
                                if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                {
                                    if (NumberInfo.name == "_Level")
                                    {
                                        NumberInfo.GetComponent<UILabel>().text = "@" + TmpDropItemInfo.iLevel.ToString();
                                    }
                                }
                                else
                                {
                                    //장비칸을 비우고
                                    if (NumberInfo.name == "info_level")
                                    {
                                        NumberInfo.gameObject.SetActive(false);
                                    }

                                }
                            }
                            //이미지 를 위로 띄워준다
                            GameObject ObjectImage = ItemManager.instance.SetDropItemImage(Bottom_info, ItemList[InfoNum].iStaticItemId, -15.0f);
                            m_N_Item_Equip_List.Add(ObjectCase);
                            m_N_Item_Equip_List.Add(ObjectImage);
                        }
                    }
                }
            }
            // Ring slot. It differs from the other four in one place: its id filter uses >=
            // instead of >.
            if (Bottom_info.name == "_slot_5")
            {
                for (int InfoNum = 0; InfoNum < ItemList.Count; InfoNum++)
                {
                    // With >=, an item whose id equals the cut number gets through here, while the
                    // other slots would skip it. With a cut of 1000, id 1000 reaches the category
                    // test only in this slot.
                    if (ItemList[InfoNum].iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
                    {
                        ItemManager.DropItemTable TmpDropItemInfo = ItemManager.instance.FindDropItemCacheInfo(ItemList[InfoNum].iStaticItemId);
                        if (ItemList[InfoNum].bItemEquip && TmpDropItemInfo.iCategory == (int)ITEM_TAB.ITEM_TAB_RING)
                        {
                            GameObject ObjectPrefab = Resources.Load("Prefab/UI/ItemRank/" + TmpDropItemInfo.iItemRank.ToString() + "_Item_case") as GameObject;
                            GameObject ObjectCase = Instantiate(ObjectPrefab, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
                            ObjectCase.transform.parent = Bottom_info.transform;
                            ObjectCase.transform.localPosition = ObjectPrefab.gameObject.transform.localPosition;
                            ObjectCase.transform.localScale = ObjectPrefab.gameObject.transform.localScale;
                            Transform[] ChildInfo = ObjectCase.GetComponentsInChildren<Transform>(true);
                            foreach (Transform NumberInfo in ChildInfo)
                            {
                                // This test stays strict, so for the item equal to the cut number
                                // the two filters disagree. That item goes to the else branch: its
                                // case keeps the default level text and loses info_level.
                                if (ItemList[InfoNum].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                {
                                    if (NumberInfo.name == "_Level")
                                    {
                                        NumberInfo.GetComponent<UILabel>().text = "@" + TmpDropItemInfo.iLevel.ToString();
                                    }
                                }
                                else
                                {
                                    //장비칸을 비우고
                                    if (NumberInfo.name == "info_level")
                                    {
                                        // Only an item whose id is exactly the cut number reaches
                                        // this, and only in the ring slot.
                                        NumberInfo.gameObject.SetActive(false);
                                    }

                                }
                            }
                            //이미지 를 위로 띄워준다
                            GameObject ObjectImage = ItemManager.instance.SetDropItemImage(Bottom_info, ItemList[InfoNum].iStaticItemId, -15.0f);
                            // Ring cases and images join the same list, so one Clear at the top
                            // handles all five slots.
                            m_N_Item_Equip_List.Add(ObjectCase);
                            m_N_Item_Equip_List.Add(ObjectImage);
                        }
                    }
                }
            }
        }
    }
    //---------------------------------------
	///
	/// 영주  설정 교체
	/// 
    public void Set_Skill_Button_Setting(SKILL_TAB TapType)
    {
        // The level is read once and compared below against two thresholds from the settings
        // string.
        int iLevelNumber = GetLevel();
        // 00(배열오류) 기본기수 , 1 스킬습득 , 2 스킬장착 
        string strListb = SettingManager.instance.m_iMasteryPossibleLv;
        // Only indices 1 and 2 of the split are used, so the string needs at least three
        // ';'-separated entries. An entry that is not an integer makes Convert.ToInt32 throw
        // below. For example, "0;5;10" gives thresholds "5" and "10".
        string[] iLevelList = strListb.Split(';');

        // The skill header subtree. Name_01 always gets the menu title. Name_02 gets the title of
        // the selected tab.
        Transform[] ObjectInfo = m_N_In_Skill_Menu.GetComponentsInChildren<Transform>(true);
        foreach(Transform SkillMenu in ObjectInfo)
        {
            if( SkillMenu.name == "Name_01")
            {
                // Set on every call, whatever the tab, so the header title is restored even after
                // another menu used the same label.
                LocalizeManager.instance.SetLocalTextKey(SkillMenu.gameObject, String_Define.T_String.TB_SKILL_MENU);
            }

            // A SKILL_TAB value not handled in this chain leaves Name_02 with whatever text it
            // had.
            if(TapType == SKILL_TAB.SKILL_TAB_MAGIC)
            {              
                if (SkillMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(SkillMenu.gameObject, String_Define.T_String.TB_SKILL_TAB_MAGIC);
                }
            }
            else if(TapType == SKILL_TAB.SKILL_TAB_UNIT_TEAM)
            {
        
                if (SkillMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(SkillMenu.gameObject, String_Define.T_String.TB_SKILL_TAB_UNITS);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_HERO)
            {
               
                if (SkillMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(SkillMenu.gameObject, String_Define.T_String.TB_SKILL_TAB_HEROES);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_ECONOMY)
            {
       
                if (SkillMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(SkillMenu.gameObject, String_Define.T_String.TB_SKILL_TAB_ECONOMY);
                }
            }
        }

        //버튼의 버튼 표시기 잠금까지
        Transform[] ObjectInfo_bottom = m_N_In_Bottom_Skill_Menu.GetComponentsInChildren<Transform>(true);
        // Second pass, over the bottom bar. It sets the tab highlight and then the level locks,
        // which are independent of the tab.
        foreach (Transform SkillMenu in ObjectInfo_bottom)
        {
            // Exactly one highlight is active per tab: MAGIC gets 01, UNIT_TEAM 02, HERO 03 and
            // ECONOMY 04. The order of the HERO and UNIT_TEAM branches does not follow the number
            // order.
            if (TapType == SKILL_TAB.SKILL_TAB_MAGIC)
            {
                if (SkillMenu.name == "Background_Select_01")
                {
                    SkillMenu.gameObject.SetActive(true);
                }
                if (SkillMenu.name == "Background_Select_02")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_03")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_04")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_HERO)
            {
                // HERO shows Background_Select_03, although it is checked before UNIT_TEAM, which
                // uses 02.
                if (SkillMenu.name == "Background_Select_01")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_02")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_03")
                {
                    SkillMenu.gameObject.SetActive(true);
                }
                if (SkillMenu.name == "Background_Select_04")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_UNIT_TEAM)
            {
                if (SkillMenu.name == "Background_Select_01")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_02")
                {
                    SkillMenu.gameObject.SetActive(true);
                }
                if (SkillMenu.name == "Background_Select_03")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_04")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
            }
            else if (TapType == SKILL_TAB.SKILL_TAB_ECONOMY)
            {
                // ECONOMY shows only Background_Select_04.
                if (SkillMenu.name == "Background_Select_01")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_02")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_03")
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                if (SkillMenu.name == "Background_Select_04")
                {
                    SkillMenu.gameObject.SetActive(true);
                }
            }

            // These lock overlays are shown while the level is below the threshold and hidden once
            // it is reached. With "0;5;10" and level 7, Skill_Level_02 (threshold 10) stays
            // visible and Skill_Level_03 (threshold 5) is hidden.
            if (SkillMenu.name == "Skill_Level_02")
            {
                // Skill_Level_02 is compared with index 2 of the split, not index 1. The numbering
                // of the object names and the indices are crossed.
                if(iLevelNumber >= System.Convert.ToInt32(iLevelList[2].ToString()))
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                else
                {
                    SkillMenu.gameObject.SetActive(true);
                }
            }
            if (SkillMenu.name == "Skill_Level_03")
            {
                // Skill_Level_03 uses index 1. At level 5 with "0;5;10", 5 >= 5 hides it.
                if (iLevelNumber >= System.Convert.ToInt32(iLevelList[1].ToString()))
                {
                    SkillMenu.gameObject.SetActive(false);
                }
                else
                {
                    SkillMenu.gameObject.SetActive(true);
                }
            }

            // The counter labels show the raw threshold strings, using the same crossed mapping:
            // _02 shows entry 2, _03 shows entry 1. With "0;5;10" they read "10" and "5".
            if (SkillMenu.name == "_LEVEL_counter_02")
            {
                SkillMenu.GetComponent<UILabel>().text = iLevelList[2].ToString();
            }
            if (SkillMenu.name == "_LEVEL_counter_03")
            {
                SkillMenu.GetComponent<UILabel>().text = iLevelList[1].ToString();
            }
        }            
    }
    
	///
	/// BUILD_BUTTON 설정 교체
	///
	public void Set_Build_Button_Setting( BUILD_TAB TapType)
	{  
        //버튼의 버튼 표시기 잠금설정
        Transform[] ObjectInfo = m_N_In_Building_Bar.GetComponentsInChildren<Transform>(true);
        // One pass over the building bar sets the fixed title, the one active highlight and the
        // tab title.
        foreach (Transform BuildMenu in ObjectInfo)
        {
            // Name_01 always shows the main building menu title, whatever the tab.
            if (BuildMenu.name == "Name_01")
            {
                LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_MAIN_NAME_BUILDING);
            }
            //인간 주거지 입니다
            if (TapType == BUILD_TAB.HOUSE_FARM_BUILDING)
            {
                // Tabs map in order to highlights: HOUSE_FARM 01, BUSINESS 02, ARMY 03, MAGIC 04,
                // DECORATION 05, MAP_EXPANSION 06. Each branch also sets every other highlight
                // inactive.
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                // Name_02 takes the tab's own localized key. A BUILD_TAB value not listed here
                // leaves both the highlights and Name_02 unchanged.
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_HUMAN);
                }
            }
            //비지니스 몰 입니다
            else if(TapType == BUILD_TAB.BUSINESS_BUILDING)
            {
                // Business tab: only Background_Select_02 stays on.
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_BUSINESS);
                }
            }
            //전투 시설입니다 
            else if(TapType == BUILD_TAB.ARMY_BUILDING)
            {
                // Army tab: only Background_Select_03 stays on.
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_ARMY);
                }
            }
            //마적 시설 입니다
            else if(TapType == BUILD_TAB.MAGIC_BUILDING)
            {
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_MAGIC);
                }
            }
            //장식 공간 입니다
            else if(TapType == BUILD_TAB.DECORATION_BUILDING)
            {
                // Decoration tab: only Background_Select_05 stays on.
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_DECO);
                }
            }
            //맵 확장 입니다
            else if(TapType == BUILD_TAB.MAP_EXPANSION_BUILDING)
            {
                if (BuildMenu.name == "Background_Select_01")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_02")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_03")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_04")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_05")
                {
                    BuildMenu.gameObject.SetActive(false);
                }
                if (BuildMenu.name == "Background_Select_06")
                {
                    // Map expansion is the only building tab that turns on the sixth highlight.
                    BuildMenu.gameObject.SetActive(true);
                }
                if (BuildMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(BuildMenu.gameObject, String_Define.T_String.TB_MENU_BUILDING_NAME_MAP);
                }
            }
        }
	}
    //-------------------------------
    /// <summary>
    /// 재화   button 설정 교체
    /// </summary>
    /// <param name="TapType"></param>
    public void Set_Cash_Button_Setting(CashManager.CASH_TAB TapType)
    {
        // The goods bar is shown before its children are set, so opening a cash tab also makes the
        // bar visible. The other two tab methods never change their bar's own active state.
        m_N_In_Goods_Bar.gameObject.SetActive(true);
        //버튼의 버튼 표시기 잠금설정
        Transform[] ObjectInfo = m_N_In_Goods_Bar.GetComponentsInChildren<Transform>(true);
        // The cash bar has six highlight objects but only five tabs. Background_Select_06 is set
        // inactive in every branch.
        foreach (Transform CashMenu in ObjectInfo)
        {
            if (CashMenu.name == "Name_01")
            {
                // Name_01 always shows the cash menu title.
                LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_MENU_CASH);
            }
            //hot pack 입니다
            if (TapType == CashManager.CASH_TAB.HOT_ITEM_PACK)
            {
                // HOT_ITEM_PACK gets 01, GEM_PACK 02, COIN_PACK 03, ENERGY_PACK 04 and BOOST_PACK
                // 05.
                if (CashMenu.name == "Background_Select_01")
                {
                    CashMenu.gameObject.SetActive(true);
                }
                if (CashMenu.name == "Background_Select_02")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_03")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_04")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_05")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_06")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Name_02")
                {
                    LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_MENU_HOT);
                }
            }
            else if (TapType == CashManager.CASH_TAB.GEM_PACK)
            {
                if (CashMenu.name == "Background_Select_01")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_02")
                {
                    CashMenu.gameObject.SetActive(true);
                }
                if (CashMenu.name == "Background_Select_03")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_04")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_05")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_06")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Name_02")
                {
                    // The gem tab title key.
                    LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_MENU_GEM);
                }
            }
            else if (TapType == CashManager.CASH_TAB.COIN_PACK)
            {
                if (CashMenu.name == "Background_Select_01")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_02")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_03")
                {
                    CashMenu.gameObject.SetActive(true);
                }
                if (CashMenu.name == "Background_Select_04")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_05")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_06")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Name_02")
                {
                    // The coin tab title key.
                    LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_MENU_COIN);
                }
            }
            else if (TapType == CashManager.CASH_TAB.ENERGY_PACK)
            {
                if (CashMenu.name == "Background_Select_01")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_02")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_03")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_04")
                {
                    CashMenu.gameObject.SetActive(true);
                }
                if (CashMenu.name == "Background_Select_05")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_06")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Name_02")
                {
                    // The energy tab is titled with the mana text key, not with a key of its own.
                    LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_MENU_MANA);
                }
            }
            else if (TapType == CashManager.CASH_TAB.BOOST_PACK)
            {
                if (CashMenu.name == "Background_Select_01")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_02")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_03")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_04")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Background_Select_05")
                {
                    // Boost is the last tab that maps to a highlight. No tab turns on
                    // Background_Select_06.
                    CashMenu.gameObject.SetActive(true);
                }
                if (CashMenu.name == "Background_Select_06")
                {
                    CashMenu.gameObject.SetActive(false);
                }
                if (CashMenu.name == "Name_02")
                {
                    // The boost tab title comes from the boost item key, not from a TB_MENU_ key
                    // like the other cash tabs.
                    LocalizeManager.instance.SetLocalTextKey(CashMenu.gameObject, String_Define.T_String.TB_CASH_BOOST_ITEM);
                }
            }

            // Runs on every call, whatever the tab, so Button_05_Push and Button_06_Push are
            // always hidden after any cash tab is set.
            if (CashMenu.name == "Button_05_Push")
            {
                CashMenu.gameObject.SetActive(false);
            }
            // Hidden on every call together with Button_05_Push.
            if (CashMenu.name == "Button_06_Push")
            {
                CashMenu.gameObject.SetActive(false);
            }            
        }
    }    
}
