/*
 * Fills a row of three evolve-material cards from a list of UnitUpgradeManager.EvolveList entries,
 * showing each entry either as a unit card or as an item card. SetUpgradeUnitItem_Info first hides
 * every card part, then walks a three-entry window starting at Pos and passes each entry to
 * Hero_Slot_Card_Setting or Item_Slot_Card_Setting with a slot index of 0, 1 or 2. Unit cards get
 * a species icon, a frame line, grade stars, a mastery label, a face image, and a select marker
 * when the unit matches the one from Get_Equip_Hero_Info. Item cards get an image and one rank
 * marker. The class keeps no state of its own beyond which inspector-assigned GameObjects are
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Upgrade_Evolve_Card : MonoBehaviour
{
    /// <summary>
    /// Slot roots carrying an UpGrade_Evolve_Select_Button; Hero_Slot_Card_Setting hands that
    /// component the unit shown in the slot. They are never hidden here, so only the parts below
    /// change visibility.
    /// </summary>
    public GameObject m_Upgrade_Slot_1;
    public GameObject m_Upgrade_Slot_2;
    public GameObject m_Upgrade_Slot_3;

    /// <summary>
    /// Unit card roots, one per slot. They are shown only when the slot receives a unit entry and
    /// are hidden by every refresh.
    /// </summary>
    public GameObject m_Upgrade_Unit_Slot_1;
    public GameObject m_Upgrade_Unit_Slot_2;
    public GameObject m_Upgrade_Unit_Slot_3;

    /// <summary>
    /// Alliance marker for slot 1. Hero_Slot_Card_Setting hides it and no code in this class shows
    /// it again.
    /// </summary>
    public GameObject m_Slot1_Alliance;
    /// <summary>
    /// Species icons for slot 1, offset by one from the table value: iSpeciesType 1 shows
    /// Attribute0 and 5 shows Attribute4. Any other value leaves all five hidden.
    /// </summary>
    public GameObject m_Slot1_Attribute0;
    public GameObject m_Slot1_Attribute1;
    public GameObject m_Slot1_Attribute2;
    public GameObject m_Slot1_Attribute3;
    public GameObject m_Slot1_Attribute4;

    /// <summary>
    /// Frame lines for slot 1. iFrameColor 1 to 5 maps to Line1 to Line5, and any other value,
    /// including 0, falls back to Line0, so exactly one line is visible on a filled unit card.
    /// </summary>
    public GameObject m_Slot1_Line0;
    public GameObject m_Slot1_Line1;
    public GameObject m_Slot1_Line2;
    public GameObject m_Slot1_Line3;
    public GameObject m_Slot1_Line4;
    public GameObject m_Slot1_Line5;

    /// <summary>
    /// Grade is searched for descendants named grade_star_1 to grade_star_10. Level must carry a
    /// UILabel. Img is passed to ArmyManager.HeroFace_Setting.
    /// </summary>
    public GameObject m_Slot1_Grade;
    public GameObject m_Slot1_Level;
    public GameObject m_Slot1_Img;

    /// <summary>
    /// Marker for the equipped unit. It is shown only by Hero_Slot_Card_Setting on an id match and
    /// hidden by the refresh methods and Select_Cancel.
    /// </summary>
    public GameObject m_Slot1_Select;

    /// <summary>
    /// Item card root, image target and six rank markers for slot 1. Item_Slot_Card_Setting shows
    /// at most one of Rank1 to Rank6.
    /// </summary>
    public GameObject m_Slot1_Item_Slot;
    public GameObject m_Slot1_Item_Img;
    public GameObject m_Slot1_Item_Rank1;
    public GameObject m_Slot1_Item_Rank2;
    public GameObject m_Slot1_Item_Rank3;
    public GameObject m_Slot1_Item_Rank4;
    public GameObject m_Slot1_Item_Rank5;
    public GameObject m_Slot1_Item_Rank6;

    /// <summary>
    /// Slot 2 uses the same layout and rules as slot 1.
    /// </summary>
    public GameObject m_Slot2_Alliance;
    public GameObject m_Slot2_Attribute0;
    public GameObject m_Slot2_Attribute1;
    public GameObject m_Slot2_Attribute2;
    public GameObject m_Slot2_Attribute3;
    public GameObject m_Slot2_Attribute4;

    public GameObject m_Slot2_Line0;
    public GameObject m_Slot2_Line1;
    public GameObject m_Slot2_Line2;
    public GameObject m_Slot2_Line3;
    public GameObject m_Slot2_Line4;
    public GameObject m_Slot2_Line5;

    public GameObject m_Slot2_Grade;
    public GameObject m_Slot2_Level;
    public GameObject m_Slot2_Img;

    public GameObject m_Slot2_Select;

    public GameObject m_Slot2_Item_Slot;
    public GameObject m_Slot2_Item_Img;
    public GameObject m_Slot2_Item_Rank1;
    public GameObject m_Slot2_Item_Rank2;
    public GameObject m_Slot2_Item_Rank3;
    public GameObject m_Slot2_Item_Rank4;
    public GameObject m_Slot2_Item_Rank5;
    public GameObject m_Slot2_Item_Rank6;

    /// <summary>
    /// Slot 3 uses the same layout and rules as slot 1.
    /// </summary>
    public GameObject m_Slot3_Alliance;
    public GameObject m_Slot3_Attribute0;
    public GameObject m_Slot3_Attribute1;
    public GameObject m_Slot3_Attribute2;
    public GameObject m_Slot3_Attribute3;
    public GameObject m_Slot3_Attribute4;

    public GameObject m_Slot3_Line0;
    public GameObject m_Slot3_Line1;
    public GameObject m_Slot3_Line2;
    public GameObject m_Slot3_Line3;
    public GameObject m_Slot3_Line4;
    public GameObject m_Slot3_Line5;

    public GameObject m_Slot3_Grade;
    public GameObject m_Slot3_Level;
    public GameObject m_Slot3_Img;

    public GameObject m_Slot3_Select;

    public GameObject m_Slot3_Item_Slot;
    public GameObject m_Slot3_Item_Img;
    public GameObject m_Slot3_Item_Rank1;
    public GameObject m_Slot3_Item_Rank2;
    public GameObject m_Slot3_Item_Rank3;
    public GameObject m_Slot3_Item_Rank4;
    public GameObject m_Slot3_Item_Rank5;
    public GameObject m_Slot3_Item_Rank6;


    /// <summary>
    /// Hides the unit cards, select markers and item slots of all three slots without filling
    /// anything. The slot roots, and parts inside the hidden cards such as species icons and stars,
    /// keep their last state.
    /// </summary>
    public void SetNoHeroItemSetting()
    {
        m_Upgrade_Unit_Slot_1.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_2.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_3.gameObject.SetActive(false);

        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);

        m_Slot1_Item_Slot.gameObject.SetActive(false);
        m_Slot2_Item_Slot.gameObject.SetActive(false);
        m_Slot3_Item_Slot.gameObject.SetActive(false);
    }


    /// <summary>
    /// HeroItemList is read from index Pos through Pos + 2, and entry Pos + k fills slot k. Hiding
    /// every card, item slot and marker first matters because the fill helpers only turn their own
    /// slot on. A slot whose index is past the list end, or whose entry is of another material
    /// type, stays empty. For example, with 7 entries and Pos 6, entry 6 fills slot 0 and slots 1
    /// and 2 stay hidden.
    /// </summary>
    public void SetUpgradeUnitItem_Info(List<UnitUpgradeManager.EvolveList> HeroItemList, int Pos)
    {
        m_Upgrade_Unit_Slot_1.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_2.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_3.gameObject.SetActive(false);

        m_Slot1_Item_Slot.gameObject.SetActive(false);
        m_Slot2_Item_Slot.gameObject.SetActive(false);
        m_Slot3_Item_Slot.gameObject.SetActive(false);

        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);

        // Pos2 is the exclusive end of the window, so the loop always runs three times whatever
        // the list length.
        int Pos2 = Pos + 3;
        int Count2 = 0;
        for(int jj = Pos; jj < Pos2; jj++)
        {
            // The bounds check lets the last page be partial. The slot counter still advances
            // below, so later entries keep their fixed slot positions.
            if(jj < HeroItemList.Count)
            {
                // Only MAT_UNIT and MAT_ITEM are drawn. An entry of either type reads only its
                // matching info field.
                if(HeroItemList[jj].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT)
                {
                    Hero_Slot_Card_Setting(HeroItemList[jj].Material_HeroInfo, Count2);
                }
                else if(HeroItemList[jj].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM)
                {
                    Item_Slot_Card_Setting(HeroItemList[jj].Material_ItemInfo, Count2);
                }
            }
            // The counter is kept outside the bounds check so it always equals jj - Pos. Moving it
            // inside would shift no slots today, but it must stay tied to the window position.
            Count2 = Count2 + 1;
        }
    }

    /// <summary>
    /// Item ids above SettingManager.instance.m_ItemCutNumber are looked up as drop items and drawn
    /// with SetItemImage. Ids at or below it are looked up in the use-item table and drawn with
    /// SetUseItemImage. Either way the rank comes from the same table as the image. A Slot outside
    /// 0 to 2 still performs the lookup but changes nothing on screen.
    /// </summary>
    void Item_Slot_Card_Setting(ItemManager.ItemDto ItemInfo, int Slot)
    {
        // Rank_Int is always overwritten by one of the two table lookups before the markers are
        // set.
        int Rank_Int = 0;
        if (ItemInfo.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            ItemManager.DropItemTable DropInfo = ItemManager.instance.FindDropItemCacheInfo(ItemInfo.iStaticItemId);
            Rank_Int = DropInfo.iItemRank;
            if(Slot == 0)
            {
                // The same -10 argument is passed unchanged to both image setters for every slot.
                ItemManager.instance.SetItemImage(m_Slot1_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
            else if(Slot == 1)
            {
                ItemManager.instance.SetItemImage(m_Slot2_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
            else if(Slot == 2)
            {
                ItemManager.instance.SetItemImage(m_Slot3_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
        }
        else
        {
            UseItemTable UseInfo = TableManager.instance.GetUseItemTableOnStaticId(ItemInfo.iStaticItemId);
            Rank_Int = UseInfo.iItemRank;
            if(Slot == 0)
            {
                ItemManager.instance.SetUseItemImage(m_Slot1_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
            else if(Slot == 1)
            {
                ItemManager.instance.SetUseItemImage(m_Slot2_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
            else if(Slot == 2)
            {
                ItemManager.instance.SetUseItemImage(m_Slot3_Item_Img.transform, ItemInfo.iStaticItemId, -10);
            }
        }
        // The slot root is shown, all six rank markers are cleared, and then the one matching
        // Rank_Int is shown. For example, a rank of 3 shows only Rank3, while a rank of 0 or 7
        // leaves all six hidden. Clearing first stops a rank from an earlier refresh staying
        // visible.
        if (Slot == 0)
        {
            m_Slot1_Item_Slot.gameObject.SetActive(true);

            m_Slot1_Item_Rank1.gameObject.SetActive(false);
            m_Slot1_Item_Rank2.gameObject.SetActive(false);
            m_Slot1_Item_Rank3.gameObject.SetActive(false);
            m_Slot1_Item_Rank4.gameObject.SetActive(false);
            m_Slot1_Item_Rank5.gameObject.SetActive(false);
            m_Slot1_Item_Rank6.gameObject.SetActive(false);
            if (Rank_Int == 1)
            {
                m_Slot1_Item_Rank1.gameObject.SetActive(true);
            }
            if (Rank_Int == 2)
            {
                m_Slot1_Item_Rank2.gameObject.SetActive(true);
            }
            if (Rank_Int == 3)
            {
                m_Slot1_Item_Rank3.gameObject.SetActive(true);
            }
            if (Rank_Int == 4)
            {
                m_Slot1_Item_Rank4.gameObject.SetActive(true);
            }
            if (Rank_Int == 5)
            {
                m_Slot1_Item_Rank5.gameObject.SetActive(true);
            }
            if (Rank_Int == 6)
            {
                m_Slot1_Item_Rank6.gameObject.SetActive(true);
            }
        }
        else if (Slot == 1)
        {
            m_Slot2_Item_Slot.gameObject.SetActive(true);

            m_Slot2_Item_Rank1.gameObject.SetActive(false);
            m_Slot2_Item_Rank2.gameObject.SetActive(false);
            m_Slot2_Item_Rank3.gameObject.SetActive(false);
            m_Slot2_Item_Rank4.gameObject.SetActive(false);
            m_Slot2_Item_Rank5.gameObject.SetActive(false);
            m_Slot2_Item_Rank6.gameObject.SetActive(false);
            if (Rank_Int == 1)
            {
                m_Slot2_Item_Rank1.gameObject.SetActive(true);
            }
            if (Rank_Int == 2)
            {
                m_Slot2_Item_Rank2.gameObject.SetActive(true);
            }
            if (Rank_Int == 3)
            {
                m_Slot2_Item_Rank3.gameObject.SetActive(true);
            }
            if (Rank_Int == 4)
            {
                m_Slot2_Item_Rank4.gameObject.SetActive(true);
            }
            if (Rank_Int == 5)
            {
                m_Slot2_Item_Rank5.gameObject.SetActive(true);
            }
            if (Rank_Int == 6)
            {
                m_Slot2_Item_Rank6.gameObject.SetActive(true);
            }
        }
        else if (Slot == 2)
        {
            m_Slot3_Item_Slot.gameObject.SetActive(true);

            m_Slot3_Item_Rank1.gameObject.SetActive(false);
            m_Slot3_Item_Rank2.gameObject.SetActive(false);
            m_Slot3_Item_Rank3.gameObject.SetActive(false);
            m_Slot3_Item_Rank4.gameObject.SetActive(false);
            m_Slot3_Item_Rank5.gameObject.SetActive(false);
            m_Slot3_Item_Rank6.gameObject.SetActive(false);
            if (Rank_Int == 1)
            {
                m_Slot3_Item_Rank1.gameObject.SetActive(true);
            }
            if (Rank_Int == 2)
            {
                m_Slot3_Item_Rank2.gameObject.SetActive(true);
            }
            if (Rank_Int == 3)
            {
                m_Slot3_Item_Rank3.gameObject.SetActive(true);
            }
            if (Rank_Int == 4)
            {
                m_Slot3_Item_Rank4.gameObject.SetActive(true);
            }
            if (Rank_Int == 5)
            {
                m_Slot3_Item_Rank5.gameObject.SetActive(true);
            }
            if (Rank_Int == 6)
            {
                m_Slot3_Item_Rank6.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// The UnitTable row comes from the unit's static id, with null as the second argument. The
    /// equipped unit is fetched once and compared by both static id and unit id, so another copy of
    /// the same unit type is not marked. The method does not hide the select marker itself and
    /// relies on SetUpgradeUnitItem_Info having cleared it. A Slot outside 0 to 2 does the lookups
    /// but touches no slot.
    /// </summary>
    void Hero_Slot_Card_Setting(ArmyManager.UnitDto HeroInfo, int Slot)
    {
        UnitTable HeroTable = TableManager.instance.GetUnitTableOnStaticId(HeroInfo.iStaticUnitId, null);
        ArmyManager.UnitDto EquipHero = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
        if (Slot == 0)
        {
            // Gives the slot's select button the unit DTO, so later presses on this slot refer to
            // the unit now displayed.
            m_Upgrade_Slot_1.GetComponent<UpGrade_Evolve_Select_Button>().Setting_Unit_Info(HeroInfo);

            m_Upgrade_Unit_Slot_1.gameObject.SetActive(true);

            // All species icons and the alliance marker are cleared before at most one icon is
            // shown, because the card may still show a previous unit's icon.
            m_Slot1_Attribute0.gameObject.SetActive(false);
            m_Slot1_Attribute1.gameObject.SetActive(false);
            m_Slot1_Attribute2.gameObject.SetActive(false);
            m_Slot1_Attribute3.gameObject.SetActive(false);
            m_Slot1_Attribute4.gameObject.SetActive(false);
            m_Slot1_Alliance.gameObject.SetActive(false);
            if (HeroTable.iSpeciesType == 1)
            {
                m_Slot1_Attribute0.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 2)
            {
                m_Slot1_Attribute1.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 3)
            {
                m_Slot1_Attribute2.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 4)
            {
                m_Slot1_Attribute3.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 5)
            {
                m_Slot1_Attribute4.gameObject.SetActive(true);
            }

            // Every frame line is cleared first. The chain below ends in an else, so one line is
            // always turned back on.
            m_Slot1_Line0.gameObject.SetActive(false);
            m_Slot1_Line1.gameObject.SetActive(false);
            m_Slot1_Line2.gameObject.SetActive(false);
            m_Slot1_Line3.gameObject.SetActive(false);
            m_Slot1_Line4.gameObject.SetActive(false);
            m_Slot1_Line5.gameObject.SetActive(false);
            if (HeroTable.iFrameColor == 1)
            {
                m_Slot1_Line1.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 2)
            {
                m_Slot1_Line2.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 3)
            {
                m_Slot1_Line3.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 4)
            {
                m_Slot1_Line4.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 5)
            {
                m_Slot1_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot1_Line0.gameObject.SetActive(true);
            }

            // Passing true includes inactive children, which is needed to re-show stars hidden by
            // an earlier refresh. The parent transform and any child with another name match none
            // of the ten names and are left alone. For example, iHeroGrade 3 turns on stars 1 to 3
            // and turns off stars 4 to 10.
            Transform[] Tr_List = m_Slot1_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform tr2 in Tr_List)
            {
                // Each transform is compared against all ten names. A grade above 10 simply shows
                // all ten stars.
                for (int i = 0; i < 10; ++i)
                {
                    if (tr2.name == "grade_star_" + (i + 1).ToString())
                    {
                        if (HeroTable.iHeroGrade >= (i + 1))
                        {
                            tr2.gameObject.SetActive(true);
                        }
                        else
                            tr2.gameObject.SetActive(false);
                    }
                }
            }

            // The label shows the mastery value with a literal "@" appended. HeroFace_Setting then
            // draws the face from the table row into the image object, with false as its third
            // argument.
            m_Slot1_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "@";
            ArmyManager.instance.HeroFace_Setting(HeroTable, m_Slot1_Img, false);
            // Both ids must match the equipped unit for the marker to appear. Otherwise it keeps
            // the hidden state set by the caller's reset.
            if (EquipHero.iStaticUnitId == HeroInfo.iStaticUnitId && EquipHero.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot1_Select.gameObject.SetActive(true);
            }
        }
        else if (Slot == 1)
        {
            // Slot 2 repeats the slot 1 steps against the m_Slot2 fields: button binding, species,
            // frame, stars, label, face and select marker.
            m_Upgrade_Slot_2.GetComponent<UpGrade_Evolve_Select_Button>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Unit_Slot_2.gameObject.SetActive(true);

            m_Slot2_Attribute0.gameObject.SetActive(false);
            m_Slot2_Attribute1.gameObject.SetActive(false);
            m_Slot2_Attribute2.gameObject.SetActive(false);
            m_Slot2_Attribute3.gameObject.SetActive(false);
            m_Slot2_Attribute4.gameObject.SetActive(false);
            m_Slot2_Alliance.gameObject.SetActive(false);
            // Same one-off mapping as slot 1: iSpeciesType 1 shows Attribute0 and 5 shows
            // Attribute4.
            if (HeroTable.iSpeciesType == 1)
            {
                m_Slot2_Attribute0.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 2)
            {
                m_Slot2_Attribute1.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 3)
            {
                m_Slot2_Attribute2.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 4)
            {
                m_Slot2_Attribute3.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 5)
            {
                m_Slot2_Attribute4.gameObject.SetActive(true);
            }

            m_Slot2_Line0.gameObject.SetActive(false);
            m_Slot2_Line1.gameObject.SetActive(false);
            m_Slot2_Line2.gameObject.SetActive(false);
            m_Slot2_Line3.gameObject.SetActive(false);
            m_Slot2_Line4.gameObject.SetActive(false);
            m_Slot2_Line5.gameObject.SetActive(false);
            if (HeroTable.iFrameColor == 1)
            {
                m_Slot2_Line1.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 2)
            {
                m_Slot2_Line2.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 3)
            {
                m_Slot2_Line3.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 4)
            {
                m_Slot2_Line4.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 5)
            {
                m_Slot2_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot2_Line0.gameObject.SetActive(true);
            }

            // The star search again includes inactive children so stars cleared by an earlier
            // refresh can be shown again.
            Transform[] Tr_List = m_Slot2_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform tr2 in Tr_List)
            {
                for (int i = 0; i < 10; ++i)
                {
                    if (tr2.name == "grade_star_" + (i + 1).ToString())
                    {
                        if (HeroTable.iHeroGrade >= (i + 1))
                        {
                            tr2.gameObject.SetActive(true);
                        }
                        else
                            tr2.gameObject.SetActive(false);
                    }
                }
            }

            m_Slot2_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "@";
            ArmyManager.instance.HeroFace_Setting(HeroTable, m_Slot2_Img, false);
            // The marker needs both the static id and the unit id to match the equipped unit.
            if (EquipHero.iStaticUnitId == HeroInfo.iStaticUnitId && EquipHero.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot2_Select.gameObject.SetActive(true);
            }
        }
        else if (Slot == 2)
        {
            // Slot 3 repeats the slot 1 steps against the m_Slot3 fields.
            m_Upgrade_Slot_3.GetComponent<UpGrade_Evolve_Select_Button>().Setting_Unit_Info(HeroInfo);

            m_Upgrade_Unit_Slot_3.gameObject.SetActive(true);

            m_Slot3_Attribute0.gameObject.SetActive(false);
            m_Slot3_Attribute1.gameObject.SetActive(false);
            m_Slot3_Attribute2.gameObject.SetActive(false);
            m_Slot3_Attribute3.gameObject.SetActive(false);
            m_Slot3_Attribute4.gameObject.SetActive(false);
            m_Slot3_Alliance.gameObject.SetActive(false);
            if (HeroTable.iSpeciesType == 1)
            {
                m_Slot3_Attribute0.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 2)
            {
                m_Slot3_Attribute1.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 3)
            {
                m_Slot3_Attribute2.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 4)
            {
                m_Slot3_Attribute3.gameObject.SetActive(true);
            }
            else if (HeroTable.iSpeciesType == 5)
            {
                m_Slot3_Attribute4.gameObject.SetActive(true);
            }

            m_Slot3_Line0.gameObject.SetActive(false);
            m_Slot3_Line1.gameObject.SetActive(false);
            m_Slot3_Line2.gameObject.SetActive(false);
            m_Slot3_Line3.gameObject.SetActive(false);
            m_Slot3_Line4.gameObject.SetActive(false);
            m_Slot3_Line5.gameObject.SetActive(false);
            if (HeroTable.iFrameColor == 1)
            {
                m_Slot3_Line1.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 2)
            {
                m_Slot3_Line2.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 3)
            {
                m_Slot3_Line3.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 4)
            {
                m_Slot3_Line4.gameObject.SetActive(true);
            }
            else if (HeroTable.iFrameColor == 5)
            {
                m_Slot3_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot3_Line0.gameObject.SetActive(true);
            }

            // Same star rule as the other slots: stars numbered up to iHeroGrade are shown and the
            // rest, up to 10, are hidden.
            Transform[] Tr_List = m_Slot3_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform tr2 in Tr_List)
            {
                for (int i = 0; i < 10; ++i)
                {
                    if (tr2.name == "grade_star_" + (i + 1).ToString())
                    {
                        if (HeroTable.iHeroGrade >= (i + 1))
                        {
                            tr2.gameObject.SetActive(true);
                        }
                        else
                            tr2.gameObject.SetActive(false);
                    }
                }
            }

            m_Slot3_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "@";
            ArmyManager.instance.HeroFace_Setting(HeroTable, m_Slot3_Img, false);
            // The same two-id test against the equipped unit decides slot 3's marker.
            if (EquipHero.iStaticUnitId == HeroInfo.iStaticUnitId && EquipHero.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot3_Select.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears only the three select markers. The cards, their contents and the button bindings stay
    /// as they were, so a later refresh or Hero_Slot_Card_Setting call is what shows a marker
    /// again.
    /// </summary>
    public void Select_Cancel()
    {
        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);
    }
}
