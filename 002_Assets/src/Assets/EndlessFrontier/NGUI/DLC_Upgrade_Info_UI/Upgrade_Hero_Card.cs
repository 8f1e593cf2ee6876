/*
 * Fills a row of three hero cards from a list of units, starting at a given index, for a hero
 * upgrade or evolve screen. SetUpgradeUnit_Info maps list entries Pos, Pos+1 and Pos+2 onto card
 * slots 0, 1 and 2. For each card it calls Hero_Slot_Card_Setting when an entry exists, and
 * NoHeroSetting with a zero-id UnitDto when the list has run out. Hero_Slot_Card_Setting reads the
 * unit's table row, the hero held by UnitUpgradeManager and the equipped hero from
 * Total_Scroll_Manager, then sets the species icon, frame line, grade stars, level label, face
 * image and the equip and select markers. The only state is the scene references wired into the
 * public fields, and every method relies on all of them being assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one set of scene objects per card slot and reuses the same three cards whenever the caller
/// moves the start index, so every visual part is reset or overwritten on each fill.
/// </summary>
public class Upgrade_Hero_Card : MonoBehaviour
{
    /// <summary>
    /// Root of each card; each must carry an UpGrade_Unit_Info component, because GetComponent
    /// returns null otherwise and the Setting_Unit_Info call then throws.
    /// </summary>
    public GameObject m_Upgrade_Slot_1;
    public GameObject m_Upgrade_Slot_2;
    public GameObject m_Upgrade_Slot_3;

    /// <summary>
    /// Shown when a hero fills the card and hidden when the card is blank or the whole row is
    /// cleared.
    /// </summary>
    public GameObject m_Upgrade_Unit_Slot_1;
    public GameObject m_Upgrade_Unit_Slot_2;
    public GameObject m_Upgrade_Unit_Slot_3;

    #region Slot1
    /// <summary>
    /// Only ever deactivated in this class, for both filled and blank cards.
    /// </summary>
    public GameObject m_Slot1_Alliance;
    /// <summary>
    /// Attribute0 to Attribute4 stand for iSpeciesType 1 to 5, and at most one is active; any other
    /// species value leaves all five hidden.
    /// </summary>
    public GameObject m_Slot1_Attribute0;
    public GameObject m_Slot1_Attribute1;
    public GameObject m_Slot1_Attribute2;
    public GameObject m_Slot1_Attribute3;
    public GameObject m_Slot1_Attribute4;

    /// <summary>
    /// Line0 is only ever hidden here; Line1 to Line5 match iFrameColor 1 to 5, and any other frame
    /// value falls back to Line1.
    /// </summary>
    public GameObject m_Slot1_Line0;
    public GameObject m_Slot1_Line1;
    public GameObject m_Slot1_Line2;
    public GameObject m_Slot1_Line3;
    public GameObject m_Slot1_Line4;
    public GameObject m_Slot1_Line5;
    /// <summary>
    /// Grade and Grade_Blank are searched for children named grade_star_1 to grade_star_10;
    /// children with other names are never touched.
    /// </summary>
    public GameObject m_Slot1_Grade;
    public GameObject m_Slot1_Grade_Blank;
    /// <summary>
    /// Must carry a UILabel, which holds the mastery text or an empty string for a blank card.
    /// </summary>
    public GameObject m_Slot1_Level;

    /// <summary>
    /// Passed to ArmyManager.HeroFace_Setting together with the unit's table row.
    /// </summary>
    public GameObject m_Slot1_Img;

    /// <summary>
    /// Select is lit when the card's hero matches UnitUpgradeManager's hero on both ids; Equip is
    /// lit when it matches the equipped hero's iUnitId only.
    /// </summary>
    public GameObject m_Slot1_Select;
    public GameObject m_Slot1_Equip;
    #endregion

    #region Slot2
    /// <summary>
    /// Same roles as the Slot1 group, for the second card (slot index 1).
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
    public GameObject m_Slot2_Grade_Blank;
    public GameObject m_Slot2_Level;

    public GameObject m_Slot2_Img;

    public GameObject m_Slot2_Select;
    public GameObject m_Slot2_Equip;

    #endregion

    #region Slot3
    /// <summary>
    /// Same roles as the Slot1 group, for the third card (slot index 2).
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
    public GameObject m_Slot3_Grade_Blank;
    public GameObject m_Slot3_Level;

    public GameObject m_Slot3_Img;

    public GameObject m_Slot3_Select;
    public GameObject m_Slot3_Equip;

    #endregion

    /// <summary>
    /// Blanks all three cards, for example when there is no hero to list at all.
    /// </summary>
    public void SetNoHeroSetting()
    {
        m_Upgrade_Unit_Slot_1.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_2.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_3.gameObject.SetActive(false);

        // Select markers are cleared here as well as inside NoHeroSetting, so the row leaves no
        // selection highlight.
        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);

        // One zero-id UnitDto is shared by all three blank cards; NoHeroSetting only passes it on
        // to each card's UpGrade_Unit_Info.
        ArmyManager.UnitDto temp = new ArmyManager.UnitDto();
        temp.iStaticUnitId = 0;
        temp.iUnitId = 0;

        for (int i = 0; i < 3; i++)
        {
            NoHeroSetting(temp, i);
        }
    }

	/// <summary>
	/// Pos is the list index shown in the first card and must be zero or more, because negative
	/// indexes pass the Count check and then fail on HeroUnitList[i]. Example: with 7 heroes and
	/// Pos 6, card 0 shows HeroUnitList[6] and cards 1 and 2 are blanked. bEvolve is passed
	/// unchanged to each filled card.
	/// </summary>
	public void SetUpgradeUnit_Info(List<ArmyManager.UnitDto> HeroUnitList, int Pos, UnitUpgradeManager.UPGRADE_TYPE bEvolve = UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE)
    {
        //All Slot Off
        m_Upgrade_Unit_Slot_1.gameObject.SetActive(false);
        // Every card and every select marker is turned off first, because Hero_Slot_Card_Setting
        // only turns a select marker on and never off.
        m_Upgrade_Unit_Slot_2.gameObject.SetActive(false);
        m_Upgrade_Unit_Slot_3.gameObject.SetActive(false);

        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);

        // The bound is exclusive, so exactly three list positions are visited whatever the list
        // size.
        int iEndNum = Pos + 3;

        // Card index runs 0, 1, 2 alongside the list index, so Pos 4 fills card 0 from entry 4,
        // card 1 from entry 5 and card 2 from entry 6.
        int iSetSlot = 0;
        for (int i = Pos; i < iEndNum; i++)
        {
            // Entries past the end of the list produce blank cards instead of out-of-range access.
            if (i < HeroUnitList.Count)
            {
                Hero_Slot_Card_Setting(HeroUnitList[i], iSetSlot, bEvolve);
            }
            else
            {
                // A fresh zero-id DTO is built for each blank card, unlike SetNoHeroSetting, which
                // shares one.
                ArmyManager.UnitDto temp = new ArmyManager.UnitDto();
                temp.iStaticUnitId = 0;
                temp.iUnitId = 0;

                NoHeroSetting(temp, iSetSlot);
            }

            iSetSlot++;
        }
    }

    /// <summary>
    /// Clears one card: Slot 0, 1 or 2 selects which field group is touched, and any other value
    /// changes nothing. The three checks are separate ifs, but only one can match. The DTO is
    /// handed to the card's UpGrade_Unit_Info, and every visible part is hidden or emptied.
    /// </summary>
    void NoHeroSetting(ArmyManager.UnitDto HeroInfo, int Slot)
    {
        if (Slot == 0)
        {
            m_Upgrade_Slot_1.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Unit_Slot_1.gameObject.SetActive(false);
            m_Slot1_Attribute0.gameObject.SetActive(false);
            m_Slot1_Attribute1.gameObject.SetActive(false);
            m_Slot1_Attribute2.gameObject.SetActive(false);
            m_Slot1_Attribute3.gameObject.SetActive(false);
            m_Slot1_Attribute4.gameObject.SetActive(false);
            m_Slot1_Alliance.gameObject.SetActive(false);
            m_Slot1_Line0.gameObject.SetActive(false);
            m_Slot1_Line1.gameObject.SetActive(false);
            m_Slot1_Line2.gameObject.SetActive(false);
            m_Slot1_Line3.gameObject.SetActive(false);
            m_Slot1_Line4.gameObject.SetActive(false);
            m_Slot1_Line5.gameObject.SetActive(false);
            m_Slot1_Equip.gameObject.SetActive(false);

            // The true argument also returns inactive children, so stars that were hidden earlier
            // are still found; the root transform is included but only matches if it carries a
            // star name.
            Transform[] temps = m_Slot1_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                // Compares each transform against grade_star_1 through grade_star_10 and hides
                // every match, so a blank card shows neither filled nor outline stars.
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }

            Transform[] temps2 = m_Slot1_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }

            // Clears the level text so a blank card does not keep the previous hero's mastery.
            m_Slot1_Level.GetComponent<UILabel>().text = string.Empty;

            m_Slot1_Select.gameObject.SetActive(false);

        }
        if (Slot == 1)
        {
            // Same clearing steps as slot 0, applied to the second card's fields.
            m_Upgrade_Slot_2.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Unit_Slot_2.gameObject.SetActive(false);
            m_Slot2_Attribute0.gameObject.SetActive(false);
            m_Slot2_Attribute1.gameObject.SetActive(false);
            m_Slot2_Attribute2.gameObject.SetActive(false);
            m_Slot2_Attribute3.gameObject.SetActive(false);
            m_Slot2_Attribute4.gameObject.SetActive(false);
            m_Slot2_Alliance.gameObject.SetActive(false);
            m_Slot2_Line0.gameObject.SetActive(false);
            m_Slot2_Line1.gameObject.SetActive(false);
            m_Slot2_Line2.gameObject.SetActive(false);
            m_Slot2_Line3.gameObject.SetActive(false);
            m_Slot2_Line4.gameObject.SetActive(false);
            m_Slot2_Line5.gameObject.SetActive(false);
            m_Slot2_Equip.gameObject.SetActive(false);

            Transform[] temps = m_Slot2_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            t.gameObject.SetActive(false);
                    }
                }
            }

            Transform[] temps2 = m_Slot2_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            t.gameObject.SetActive(false);
                    }
                }
            }
            m_Slot2_Level.GetComponent<UILabel>().text = string.Empty;
            m_Slot2_Select.gameObject.SetActive(false);
        }
        if (Slot == 2)
        {
            // Same clearing steps as slot 0, applied to the third card's fields.
            m_Upgrade_Slot_3.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Unit_Slot_3.gameObject.SetActive(false);
            m_Slot3_Attribute0.gameObject.SetActive(false);
            m_Slot3_Attribute1.gameObject.SetActive(false);
            m_Slot3_Attribute2.gameObject.SetActive(false);
            m_Slot3_Attribute3.gameObject.SetActive(false);
            m_Slot3_Attribute4.gameObject.SetActive(false);
            m_Slot3_Alliance.gameObject.SetActive(false);
            m_Slot3_Line0.gameObject.SetActive(false);
            m_Slot3_Line1.gameObject.SetActive(false);
            m_Slot3_Line2.gameObject.SetActive(false);
            m_Slot3_Line3.gameObject.SetActive(false);
            m_Slot3_Line4.gameObject.SetActive(false);
            m_Slot3_Line5.gameObject.SetActive(false);
            m_Slot3_Equip.gameObject.SetActive(false);

            Transform[] temps = m_Slot3_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            t.gameObject.SetActive(false);
                    }
                }
            }

            Transform[] temps2 = m_Slot3_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            t.gameObject.SetActive(false);
                    }
                }
            }
            m_Slot3_Level.GetComponent<UILabel>().text = string.Empty;
            m_Slot3_Select.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills one card from a hero DTO; Slot picks the card, and values outside 0 to 2 leave all
    /// cards unchanged after the three lookups. The table row, the UnitUpgradeManager hero and the
    /// equipped-hero info are each fetched once before branching and are then read by whichever
    /// card branch runs.
    /// </summary>
    void Hero_Slot_Card_Setting(ArmyManager.UnitDto HeroInfo, int Slot, UnitUpgradeManager.UPGRADE_TYPE bEvolve = UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE)
    {
        // The static table row supplies species, frame colour, current and maximum grade, and the
        // face image data.
        UnitTable unittable = TableManager.instance.GetUnitTableOnStaticId(HeroInfo.iStaticUnitId, null);
        ArmyManager.UnitDto Select_Hero_Info = UnitUpgradeManager.instance.Get_Equip_Hero_Info();
        Total_Scroll_Manager.EquipUnitSlot Hero_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();

        if (Slot == 0)
        {
            // The component receives the full DTO and the upgrade mode, and the card root is shown
            // right after.
            m_Upgrade_Slot_1.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Slot_1.GetComponent<UpGrade_Unit_Info>().Set_Evolve_Flag(bEvolve);
            m_Upgrade_Unit_Slot_1.gameObject.SetActive(true);
            // All species icons and the unused alliance object are reset before one icon is
            // picked, so a card reused for a different hero does not keep the old icon.
            m_Slot1_Attribute0.gameObject.SetActive(false);
            m_Slot1_Attribute1.gameObject.SetActive(false);
            m_Slot1_Attribute2.gameObject.SetActive(false);
            m_Slot1_Attribute3.gameObject.SetActive(false);
            m_Slot1_Attribute4.gameObject.SetActive(false);
            m_Slot1_Alliance.gameObject.SetActive(false);

            // Example: iSpeciesType 3 activates Attribute2 and leaves the other four hidden.
            if (unittable.iSpeciesType == 1)
            {
                m_Slot1_Attribute0.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 2)
            {
                m_Slot1_Attribute1.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 3)
            {
                m_Slot1_Attribute2.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 4)
            {
                m_Slot1_Attribute3.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 5)
            {
                m_Slot1_Attribute4.gameObject.SetActive(true);
            }

            // All frame lines are reset first for the same reuse reason. Example: iFrameColor 4
            // shows Line4, while 0 or 6 falls to the else branch and shows Line1.
            m_Slot1_Line0.gameObject.SetActive(false);
            m_Slot1_Line1.gameObject.SetActive(false);
            m_Slot1_Line2.gameObject.SetActive(false);
            m_Slot1_Line3.gameObject.SetActive(false);
            m_Slot1_Line4.gameObject.SetActive(false);
            m_Slot1_Line5.gameObject.SetActive(false);
            if (unittable.iFrameColor == 1)
            {
                m_Slot1_Line1.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 2)
            {
                m_Slot1_Line2.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 3)
            {
                m_Slot1_Line3.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 4)
            {
                m_Slot1_Line4.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 5)
            {
                m_Slot1_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot1_Line1.gameObject.SetActive(true);
            }

            // Only iUnitId is compared here, while the select check below also compares
            // iStaticUnitId.
            if (Hero_Info.UnitInfo.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot1_Equip.gameObject.SetActive(true);
            }
            else
            {
                m_Slot1_Equip.gameObject.SetActive(false);
            }

            // Filled stars follow the current grade: with iHeroGrade 3, grade_star_1 to
            // grade_star_3 are shown and grade_star_4 to grade_star_10 hidden. Grades above 10
            // show all ten.
            Transform[] temps = m_Slot1_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        if (unittable.iHeroGrade >= j + 1)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // Outline stars follow iHeroGradeMax instead: with a maximum of 5, grade_star_1 to
            // grade_star_5 are shown, so the outline row marks the reachable grade and the filled
            // row the current one.
            Transform[] temps2 = m_Slot1_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        if (unittable.iHeroGradeMax >= j + 1)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // The label shows iUnitMastery followed by a literal "&"; for mastery 12 the text is
            // "12&".
            m_Slot1_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";

            // The face flag is true only in HERO_EVOLVE mode when HeroGrowthCheck returns true; in
            // other modes HeroGrowthCheck is never called and the flag is false.
            if (bEvolve == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE)
            {
                if (UnitUpgradeManager.instance.HeroGrowthCheck(HeroInfo))
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot1_Img, true);
                }
                else
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot1_Img, false);
                }
            }
            else
            {
                ArmyManager.instance.HeroFace_Setting(unittable, m_Slot1_Img, false);
            }

            // The marker is only ever turned on here, so a card that previously showed the
            // selected hero keeps its marker unless the caller cleared it first, as
            // SetUpgradeUnit_Info and Select_Cancel do.
            if (Select_Hero_Info.iStaticUnitId == HeroInfo.iStaticUnitId && Select_Hero_Info.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot1_Select.gameObject.SetActive(true);
            }
        }
        else if (Slot == 1)
        {
            // Same steps as slot 0, applied to the second card's fields.
            m_Upgrade_Slot_2.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Slot_2.GetComponent<UpGrade_Unit_Info>().Set_Evolve_Flag(bEvolve);
            m_Upgrade_Unit_Slot_2.gameObject.SetActive(true);
            m_Slot2_Attribute0.gameObject.SetActive(false);
            m_Slot2_Attribute1.gameObject.SetActive(false);
            m_Slot2_Attribute2.gameObject.SetActive(false);
            m_Slot2_Attribute3.gameObject.SetActive(false);
            m_Slot2_Attribute4.gameObject.SetActive(false);
            m_Slot2_Alliance.gameObject.SetActive(false);

            if (unittable.iSpeciesType == 1)
            {
                m_Slot2_Attribute0.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 2)
            {
                m_Slot2_Attribute1.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 3)
            {
                m_Slot2_Attribute2.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 4)
            {
                m_Slot2_Attribute3.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 5)
            {
                m_Slot2_Attribute4.gameObject.SetActive(true);
            }

            m_Slot2_Line0.gameObject.SetActive(false);
            m_Slot2_Line1.gameObject.SetActive(false);
            m_Slot2_Line2.gameObject.SetActive(false);
            m_Slot2_Line3.gameObject.SetActive(false);
            m_Slot2_Line4.gameObject.SetActive(false);
            m_Slot2_Line5.gameObject.SetActive(false);
            if (unittable.iFrameColor == 1)
            {
                m_Slot2_Line1.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 2)
            {
                m_Slot2_Line2.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 3)
            {
                m_Slot2_Line3.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 4)
            {
                m_Slot2_Line4.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 5)
            {
                m_Slot2_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot2_Line1.gameObject.SetActive(true);
            }

            // Equip is set both ways, so it is correct even on a reused card, unlike the select
            // marker.
            if (Hero_Info.UnitInfo.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot2_Equip.gameObject.SetActive(true);
            }
            else
            {
                m_Slot2_Equip.gameObject.SetActive(false);
            }

            Transform[] temps = m_Slot2_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        if (unittable.iHeroGrade >= j + 1)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }

            Transform[] temps2 = m_Slot2_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            if (unittable.iHeroGradeMax >= j + 1)
                            {
                                t.gameObject.SetActive(true);
                            }
                            else
                            {
                                t.gameObject.SetActive(false);
                            }
                    }
                }
            }

            // Same mastery text format as slot 0, for example "7&".
            m_Slot2_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";

            if (bEvolve == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE)
            {
                if (UnitUpgradeManager.instance.HeroGrowthCheck(HeroInfo))
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot2_Img, true);
                }
                else
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot2_Img, false);
                }
            }
            else
            {
                ArmyManager.instance.HeroFace_Setting(unittable, m_Slot2_Img, false);
            }

            // As in slot 0, this only turns the marker on; clearing is left to the caller.
            if (Select_Hero_Info.iStaticUnitId == HeroInfo.iStaticUnitId && Select_Hero_Info.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot2_Select.gameObject.SetActive(true);
            }

        }
        else if (Slot == 2)
        {
            // Same steps as slot 0, applied to the third card's fields.
            m_Upgrade_Slot_3.GetComponent<UpGrade_Unit_Info>().Setting_Unit_Info(HeroInfo);
            m_Upgrade_Slot_3.GetComponent<UpGrade_Unit_Info>().Set_Evolve_Flag(bEvolve);
            m_Upgrade_Unit_Slot_3.gameObject.SetActive(true);
            m_Slot3_Attribute0.gameObject.SetActive(false);
            m_Slot3_Attribute1.gameObject.SetActive(false);
            m_Slot3_Attribute2.gameObject.SetActive(false);
            m_Slot3_Attribute3.gameObject.SetActive(false);
            m_Slot3_Attribute4.gameObject.SetActive(false);
            m_Slot3_Alliance.gameObject.SetActive(false);

            if (unittable.iSpeciesType == 1)
            {
                m_Slot3_Attribute0.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 2)
            {
                m_Slot3_Attribute1.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 3)
            {
                m_Slot3_Attribute2.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 4)
            {
                m_Slot3_Attribute3.gameObject.SetActive(true);
            }
            else if (unittable.iSpeciesType == 5)
            {
                m_Slot3_Attribute4.gameObject.SetActive(true);
            }

            m_Slot3_Line0.gameObject.SetActive(false);
            m_Slot3_Line1.gameObject.SetActive(false);
            m_Slot3_Line2.gameObject.SetActive(false);
            m_Slot3_Line3.gameObject.SetActive(false);
            m_Slot3_Line4.gameObject.SetActive(false);
            m_Slot3_Line5.gameObject.SetActive(false);
            if (unittable.iFrameColor == 1)
            {
                m_Slot3_Line1.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 2)
            {
                m_Slot3_Line2.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 3)
            {
                m_Slot3_Line3.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 4)
            {
                m_Slot3_Line4.gameObject.SetActive(true);
            }
            else if (unittable.iFrameColor == 5)
            {
                m_Slot3_Line5.gameObject.SetActive(true);
            }
            else
            {
                m_Slot3_Line1.gameObject.SetActive(true);
            }

            // Same iUnitId-only equip comparison as the other cards.
            if (Hero_Info.UnitInfo.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot3_Equip.gameObject.SetActive(true);
            }
            else
            {
                m_Slot3_Equip.gameObject.SetActive(false);
            }
            Transform[] temps = m_Slot3_Grade.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                        if (unittable.iHeroGrade >= j + 1)
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }

            Transform[] temps2 = m_Slot3_Grade_Blank.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in temps2)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (t.name == "grade_star_" + (j + 1).ToString())
                    {
                            if (unittable.iHeroGradeMax >= j + 1)
                            {
                                t.gameObject.SetActive(true);
                            }
                            else
                            {
                                t.gameObject.SetActive(false);
                            }
                    }
                }
            }

            // Same mastery text format as slot 0.
            m_Slot3_Level.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";

            if(bEvolve == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE)
            {
                if (UnitUpgradeManager.instance.HeroGrowthCheck(HeroInfo))
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot3_Img, true);
                }
                else
                {
                    ArmyManager.instance.HeroFace_Setting(unittable, m_Slot3_Img, false);
                }
            }
            else
            {
                ArmyManager.instance.HeroFace_Setting(unittable, m_Slot3_Img, false);
            }

            // As in slot 0, this only turns the marker on; clearing is left to the caller.
            if (Select_Hero_Info.iStaticUnitId == HeroInfo.iStaticUnitId && Select_Hero_Info.iUnitId == HeroInfo.iUnitId)
            {
                m_Slot3_Select.gameObject.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Hides only the three select markers and leaves the equip markers and the rest of each card
    /// as they are.
    /// </summary>
    public void Select_Cancel()
    {
        m_Slot1_Select.gameObject.SetActive(false);
        m_Slot2_Select.gameObject.SetActive(false);
        m_Slot3_Select.gameObject.SetActive(false);
    }
}
