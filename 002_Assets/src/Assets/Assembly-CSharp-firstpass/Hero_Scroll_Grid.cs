/*
 * Recycles a fixed set of hero card objects along a horizontal scroll grid, working in columns of
 * cellWidth. SetArray supplies the cards, HeroSetting supplies the unit data, and EquipSetting
 * supplies the equipped unit used to flag cards. Each LateUpdate compares the current column with
 * index, and for every column crossed it moves one card to the column coming into view and fills
 * it from HeroList. The card slot and the column are linked through the wrap count Rotation, so
 * m_Card_Array is treated as a ring. ReView removes a unit, either through a full rebuild via the
 * scroll managers or by shifting data across the existing cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero_Scroll_Grid : MonoBehaviour
{
    /// <summary>
    /// Card GameObjects from SetArray. Array order is the ring order, and m_MaxCount is the count.
    /// </summary>
    private ArrayList m_Card_Array = new ArrayList();
    /// <summary>
    /// Copy of the unit data. Column n shows HeroList[n], and CardMaxCount is its length.
    /// </summary>
    private List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();
    /// <summary>
    /// Equipped unit slot. A card whose unit matches its UnitInfo on both iStaticUnitId and iUnitId
    /// is filled with true. EquipSetting replaces it.
    /// </summary>
    Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

    public UIPanel m_Panel;
    UIGrid m_Grid;

    /// <summary>
    /// Column at the previous LateUpdate, computed with the same clipRange.x / -cellWidth formula
    /// that LateUpdate uses.
    /// </summary>
    int index;
	int m_MaxCount;
    int CardMaxCount;
    /// <summary>
    /// Wrap count. A column minus m_MaxCount * Rotation gives the card slot.
    /// </summary>
    int Rotation;
    /// <summary>
    /// Data index of the card filled most recently.
    /// </summary>
    int NowPos;
	/// <summary>
	/// Caches the grid and seeds index with the current column. Vertical grids keep index at 0.
	/// </summary>
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();

        switch( m_Grid.arrangement)
        {
            case UIGrid.Arrangement.Horizontal:
                index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                break;
            case UIGrid.Arrangement.Vertical:
                break;
        }
	}

	void LateUpdate()
	{
		// There is nothing to recycle until the cards exist as children.
		if (transform.childCount > 0)
		{
            switch (m_Grid.arrangement)
            {
                case UIGrid.Arrangement.Horizontal:
                    {
                        // Columns crossed since the last frame. The column is clipRange.x /
                        // -cellWidth, so it is negative when clipRange.x is positive, and its
                        // absolute value picks the slots. While it is negative, a negative
                        // tempIndex means the absolute column grew.
                        int tempIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
                        // Current column. MaxPos becomes the card slot, while MinPos stays the
                        // column.
                        int TotalPos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                        int MaxPos = TotalPos;
                        int MinPos = TotalPos;
                        // Several columns crossed at once. The one-column step is replayed for
                        // each, from the farthest down to the current one.
                        if (tempIndex < -1)
                        {
                            for (int i = -tempIndex; i > 0; i--)
                            {
                                int Pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (i - 1));
                                int CheckCount = 3;
                                int DestoryMax = Pos;
                                int DestoryMin = Pos;

                                if (Pos < 0)
                                {
                                    DestoryMax = 0 - Pos;
                                    DestoryMin = 0 - Pos;
                                }

                                // From column 3 on, the card three slots back is moved m_MaxCount
                                // columns ahead.
                                if (DestoryMax > 2)
                                {
                                    // At a wrap column, Rotation goes up first and the slot is
                                    // then taken from it. With 9 cards at column 12: 12 > 9 and
                                    // (12 - 3) % 9 is 0, so Rotation becomes 1, the slot is 3, and
                                    // card 0 moves to column 18.
                                    if (DestoryMax > m_MaxCount && (DestoryMax - CheckCount) % m_MaxCount == 0)
                                    {
                                        Rotation = Rotation + 1;
                                        DestoryMax = DestoryMax - m_MaxCount * Rotation;
                                    }
                                    else if (DestoryMax > m_MaxCount)
                                    {
                                        DestoryMax = DestoryMax - (m_MaxCount * Rotation);
                                    }

                                    // Columns past the end of the data are skipped, leaving the
                                    // card in place.
                                    NowPos = m_MaxCount + DestoryMin - CheckCount;
                                    if (CardMaxCount > m_MaxCount + DestoryMin - CheckCount)
                                    {
                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).transform.localPosition
                                            = new Vector3(m_Grid.cellWidth * (m_MaxCount + DestoryMin - CheckCount), 0, 0);

                                        // The card is flagged only if its unit is the equipped
                                        // one, with both ids matching.
                                        if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                         && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                        {
                                            (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                                HeroList[NowPos],
                                                true);
                                        }
                                        else
                                        {
                                            (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            false);
                                        }
                                    }
                                }
                            }
                        }
                        else if (tempIndex < 0)
                        {
                            // The absolute column is used, so a negative clip offset maps to slots
                            // counted from 0.
                            if (TotalPos < 0) { MaxPos = 0 - TotalPos; MinPos = -TotalPos; }

                            // Single-column step. With 9 cards, Rotation 0 and column 4, card 1
                            // moves to column 10 and shows hero 10.
                            if (MaxPos > 2)
                            {
                                if (MaxPos > m_MaxCount && (MaxPos - 3) % m_MaxCount == 0)
                                {
                                    Rotation = Rotation + 1;
                                    MaxPos = MaxPos - m_MaxCount * Rotation;
                                }
                                else if (MaxPos > m_MaxCount)
                                {
                                    MaxPos = MaxPos - (m_MaxCount * Rotation);
                                }
                                NowPos = m_MaxCount + MinPos - 3;
                                if (CardMaxCount > m_MaxCount + MinPos - 3)
                                {
                                    (m_Card_Array[MaxPos - 3] as GameObject).transform.localPosition
                                        = new Vector3(m_Grid.cellWidth * (m_MaxCount + MinPos - 3), 0, 0);

                                    if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                     && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                    {
                                        (m_Card_Array[MaxPos - 3] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            true);
                                    }
                                    else
                                    {
                                        (m_Card_Array[MaxPos - 3] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            false);
                                    }
                                }
                            }
                        }

                        // Columns crossed the other way. Each step moves the card two slots back
                        // to column Pos - 2.
                        if (tempIndex > 1)
                        {
                            for (int i = tempIndex; i > 0; i--)
                            {
                                // Columns from the oldest crossed to the current one; the absolute
                                // value is taken below.
                                int Pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (i - 1));
                                int CheckCount = 2;
                                int DestoryMax = Pos;
                                int DestoryMin = Pos;

                                if (Pos < 0)
                                {
                                    DestoryMax = 0 - Pos;
                                    DestoryMin = 0 - Pos;
                                }

                                if (DestoryMax >= 2)
                                {
                                    // At a wrap column, the slot is taken with the current
                                    // Rotation before it is lowered, the reverse order of the
                                    // forward step. With 9 cards and Rotation 1 at column 11, the
                                    // slot is 11 - 9 = 2, so card 0 moves to column 9 and Rotation
                                    // becomes 0.
                                    if (DestoryMax >= m_MaxCount && (DestoryMax - CheckCount) % m_MaxCount == 0)
                                    {
                                        DestoryMax = DestoryMax - m_MaxCount * Rotation;
                                        Rotation = Rotation - 1;
                                    }
                                    else if (DestoryMax >= m_MaxCount)
                                    {
                                        DestoryMax = DestoryMax - (m_MaxCount * Rotation);
                                    }
                                    // Data index for the column the card is moved to.
                                    NowPos = DestoryMin - CheckCount;

                                    if (CardMaxCount > DestoryMin - CheckCount)
                                    {
                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).transform.localPosition
                                            = new Vector3(m_Grid.cellWidth * (DestoryMin - CheckCount), 0, 0);

                                        if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                          && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                        {
                                            (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                                HeroList[NowPos],
                                                true);
                                        }
                                        else
                                        {
                                            (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            false);
                                        }
                                    }
                                }
                                else
                                {
                                    // Below slot 2, the card at the column's own slot takes that
                                    // column.
                                    NowPos = DestoryMin;

                                    if (CardMaxCount > DestoryMin)
                                    {
                                        (m_Card_Array[DestoryMax] as GameObject).transform.localPosition
                                            = new Vector3(m_Grid.cellWidth * (DestoryMin), 0, 0);

                                        if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                          && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                        {
                                            (m_Card_Array[DestoryMax] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                                HeroList[NowPos],
                                                true);
                                        }
                                        else
                                        {
                                            (m_Card_Array[DestoryMax] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            false);
                                        }
                                    }
                                }
                            }
                        }
                        else if (tempIndex > 0)
                        {
                            // The absolute column is used, as in the other single-column step.
                            if (TotalPos < 0) { MaxPos = 0 - TotalPos; MinPos = -TotalPos; }

                            if (MaxPos >= 2)
                            {
                                // Same wrap rule as in the loop above: subtract with the current
                                // Rotation, then lower it.
                                if (MaxPos >= m_MaxCount && (MaxPos - 2) % m_MaxCount == 0)
                                {
                                    MaxPos = MaxPos - m_MaxCount * Rotation;
                                    Rotation = Rotation - 1;
                                }
                                else if (MaxPos >= m_MaxCount)
                                {
                                    MaxPos = MaxPos - (m_MaxCount * Rotation);
                                }
                                // The card two slots back goes to column MinPos - 2. With 9 cards,
                                // Rotation 0 and column 5, card 3 moves to column 3.
                                NowPos = MinPos - 2;
                                if (CardMaxCount > MinPos - 2)
                                {
                                    (m_Card_Array[MaxPos - 2] as GameObject).transform.localPosition
                                        = new Vector3(m_Grid.cellWidth * (MinPos - 2), 0, 0);

                                    if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                      && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                    {
                                        (m_Card_Array[MaxPos - 2] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            true);
                                    }
                                    else
                                    {
                                        (m_Card_Array[MaxPos - 2] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                        HeroList[NowPos],
                                        false);
                                    }
                                }
                            }
                            else
                            {
                                // Near the start, the card at the column's own slot is placed at
                                // that column.
                                NowPos = MinPos;
                                if (CardMaxCount > MinPos)
                                {
                                    (m_Card_Array[MaxPos] as GameObject).transform.localPosition
                                        = new Vector3(m_Grid.cellWidth * MinPos, 0, 0);

                                    if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[NowPos].iStaticUnitId
                                      && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[NowPos].iUnitId)
                                    {
                                        (m_Card_Array[MaxPos] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                            HeroList[NowPos],
                                            true);
                                    }
                                    else
                                    {
                                        (m_Card_Array[MaxPos] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                                        HeroList[NowPos],
                                        false);
                                    }
                                }
                            }
                        }
                        // indexing
                        index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                    }
                    break;
                // Vertical grids are not recycled.
                case UIGrid.Arrangement.Vertical:
                    break;
            }
		}
	}
	
	// 새로운 리스트를 배열에 넣어준다.
	public void SetArray( ArrayList ListInfo )
	{
        // Old cards are destroyed and the counters zeroed before the new set is copied in, so
        // their array order becomes the ring order.
        Destroy_Card();
		for( int i = 0; i < ListInfo.Count; i++)
		{m_Card_Array.Add(ListInfo[i]);}
		m_MaxCount = ListInfo.Count;
	}
    private void Destroy_Card()
    {
        // The ring restarts from slot 0. Unity's Destroy only takes effect at the end of the
        // frame.
        index = 0; Rotation = 0; NowPos = 0;
        foreach(GameObject obj in m_Card_Array)
        Destroy(obj);
        m_Card_Array.Clear();
    }
    /// <summary>
    /// Copies the units so the caller's list can change freely. CardMaxCount bounds lookups in
    /// LateUpdate and ReView.
    /// </summary>
    public void HeroSetting(List<ArmyManager.UnitDto> szHeroList)
    {
        HeroList.Clear();
        foreach (ArmyManager.UnitDto unit in szHeroList)
        {
            HeroList.Add(unit);
        }
        CardMaxCount = HeroList.Count;
    }

    /// <summary>
    /// Removes the unit whose iUnitId is UnitID. With up to 9 units, the scroll is rebuilt for the
    /// tab Total_Scroll_Manager reports, and HeroList is not touched here. Otherwise the data is
    /// shifted over the cards in place.
    /// </summary>
    public void ReView(long UnitID)
    {
        if (CardMaxCount <= 9)
        {
            Game_Ui_Controller.instance.Reset_Hero_Scroll();
            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(
                (Game_Ui_Controller.UNIT_TAB)Total_Scroll_Manager.instance.GetNowInvenSoldeirTab()
                );
        }
        else
        {
            int RomoveIndex = -1;
            int FirstIndex = -1;
            int SecondIndex = -1;
            int LastDataIndex = -1;
            int FirstDataIndex = -1;
            // Scans x positions. FirstIndex gets the card with the smallest x and SecondIndex the
            // one with the largest, with ties going to the later card. LastX tracks the minimum
            // and FirstX the maximum.
            float LastX = (m_Card_Array[0] as GameObject).gameObject.transform.localPosition.x;
            float FirstX = (m_Card_Array[0] as GameObject).gameObject.transform.localPosition.x;

            for (int i = 0; i < m_Card_Array.Count; i++)
            {
                if (LastX >= (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.x)
                {
                    LastX = (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.x;
                    FirstIndex = i;
                }

                if (FirstX <= (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.x)
                {
                    FirstX = (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.x;
                    SecondIndex = i;
                }
            }

            // Maps those cards to list positions: LastDataIndex is the unit on the smallest-x
            // card, and FirstDataIndex is the unit on the largest-x card. UnitID is expected to be
            // present; otherwise RomoveIndex stays -1.
            for (int i = 0; i < HeroList.Count; i++)
            {
                if (HeroList[i].iUnitId == UnitID)
                {
                    RomoveIndex = i;
                }

                if ((m_Card_Array[FirstIndex] as GameObject).GetComponent<Hero_Card>().m_UnitInfo.iUnitId
                    == HeroList[i].iUnitId)
                {
                    LastDataIndex = i;
                }

                if ((m_Card_Array[SecondIndex] as GameObject).GetComponent<Hero_Card>().m_UnitInfo.iUnitId
                    == HeroList[i].iUnitId)
                {
                    FirstDataIndex = i;
                }
            }

            if (HeroList.Count - (FirstDataIndex + 1) <= 0)
            {
                // The largest-x card already shows the last unit, so nothing can slide in from
                // that side. The panel moves one cell in +x with y set to -3, its scroll value
                // drops by one cell, and index goes up by one to match.
                float TempPanelX = Ui_Link.instance.m_Hero_Scroll_Panel.transform.localPosition.x + gameObject.GetComponent<UIGrid>().cellWidth;
                float TempScrollX = Ui_Link.instance.m_Hero_Scroll_Panel.GetComponent<UIPanel>().Get_Scroll_Pos_X() - gameObject.GetComponent<UIGrid>().cellWidth;
                Ui_Link.instance.m_Hero_Scroll_Panel.transform.localPosition = new Vector3(TempPanelX, -3, 0);
                Ui_Link.instance.m_Hero_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(TempScrollX);
                index = index + 1;

                // Same wrap test as the backward step in LateUpdate, applied to the column after
                // the shift so Rotation stays in step.
                int Maxposition = (int)(Ui_Link.instance.m_Hero_Scroll_Panel.transform.localPosition.x / -gameObject.GetComponent<UIGrid>().cellWidth);

                if (Maxposition >= m_MaxCount && (Maxposition - 2) % m_MaxCount == 0)
                {
                    Rotation = Rotation - 1;
                }
            }

            // Cards are walked in ring order from the smallest-x card (FirstIndex, wrapping at the
            // array end). Each gets the next unit from LastDataIndex on, skipping RomoveIndex.
            for (int i = 0; i < m_Card_Array.Count; i++)
            {
                int tempBottomIndex = 0;
                int tempTopIndex = 0;

                if (HeroList.Count - (FirstDataIndex + 1) <= 0)
                {
                    tempBottomIndex = LastDataIndex + i;
                    if (tempBottomIndex >= RomoveIndex) { tempBottomIndex = LastDataIndex + i + 1; }

                    tempTopIndex = i + FirstIndex;
                    if (tempTopIndex >= m_Card_Array.Count) { tempTopIndex = (i + FirstIndex) - m_Card_Array.Count; }

                    // In this case the ring reaches the largest-x card last; it moves one cell
                    // below the smallest-x card and shows unit LastDataIndex - 1. With 9 cards
                    // showing units 6 to 14 of 15 and 8 removed, the cards get 6, 7, 9 ... 14, and
                    // that card moves to the front with unit 5.
                    if (tempTopIndex == SecondIndex)
                    {
                        float TempX = (m_Card_Array[FirstIndex] as GameObject).gameObject.transform.localPosition.x - gameObject.GetComponent<UIGrid>().cellWidth;
                        (m_Card_Array[SecondIndex] as GameObject).gameObject.transform.localPosition = new Vector3(TempX, (m_Card_Array[FirstIndex] as GameObject).gameObject.transform.localPosition.y, (m_Card_Array[FirstIndex] as GameObject).gameObject.transform.localPosition.z);
                        tempBottomIndex = LastDataIndex - 1;
                    }
                }
                else
                {
                    // Otherwise the following units fill the gap. For example, with units 2 to 10
                    // shown and 4 removed, the cards get 2, 3, 5 ... 11.
                    tempBottomIndex = LastDataIndex + i;
                    if (tempBottomIndex >= RomoveIndex) { tempBottomIndex = LastDataIndex + i + 1; }

                    tempTopIndex = i + FirstIndex;
                    if (tempTopIndex >= m_Card_Array.Count) { tempTopIndex = (i + FirstIndex) - m_Card_Array.Count; }
                }

                // The equipped flag is recomputed for each reassigned card.
                if (m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[tempBottomIndex].iStaticUnitId
                   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[tempBottomIndex].iUnitId)
                {
                    (m_Card_Array[tempTopIndex] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                        HeroList[tempBottomIndex],
                        true);
                }
                else
                {
                    (m_Card_Array[tempTopIndex] as GameObject).GetComponent<Hero_Card>().SetInvenHeroInfo(
                    HeroList[tempBottomIndex],
                    false);
                }
            }
            //한번 돌아서 정보를 갱신하고 이제 쓰지않는 배열 포지션과 리스트 정보를 지워준다.

            NowPos = NowPos - 1;
            // Removal comes only after the loop, which reads HeroList by the old indices.
            // Afterwards the shown units are consecutive again.
            HeroList.RemoveAt(RomoveIndex);
            CardMaxCount = HeroList.Count;
        }
    }

    /// <summary>
    /// Stores the current equipped slot. Only cards filled after this call use it; cards already
    /// shown keep their flag.
    /// </summary>
    public void EquipSetting()
    {
        m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
    }

}
