/*
 * Recycles a fixed pool of hero card objects down a vertical grid as its clipping panel scrolls,
 * so a long unit list is shown with only as many card objects as SetArray hands in. SetArray
 * installs the pool, Upgrade_Hero_Setting installs the units and SetEvolve picks the upgrade type
 * passed on to cards. Each LateUpdate turns the panel's clip offset into a row number, compares it
 * with the row stored last frame, and for every row crossed moves one pooled card to a new row
 * with start index row × 3. The fields index and Rotation carry this mapping between frames, and
 * SetArray resets both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Upgrade_Hero_Evolve_Scroll_Grid : MonoBehaviour
{

    /// <summary>
    /// Clipping panel whose clipRange y offset, divided by the cell height, gives the top row
    /// number behind all the scroll math.
    /// </summary>
    public UIPanel m_Panel;

    /// <summary>
    /// Read from this GameObject in Awake; its arrangement picks the branch in LateUpdate and its
    /// cellHeight sets the row spacing.
    /// </summary>
    private UIGrid m_Grid;
    /// <summary>        
    /// 카드 리스트
    /// </summary>
    private ArrayList m_Card_Array = new ArrayList();

    /// <summary>
    /// Private list of units, passed whole to each moved card with that card's start index.
    /// </summary>
    private List<ArmyManager.UnitDto> m_HeroUnitList = new List<ArmyManager.UnitDto>();

    /// <summary>
    /// Row number stored at the end of the last LateUpdate; the difference from the current row is
    /// the number of rows crossed.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Pool length set by SetArray and used as the modulus that wraps rows onto slots, so it must
    /// be non-zero once scrolling reaches those branches.
    /// </summary>
    private int m_MaxCount = 0;

    /// <summary>
    /// Number of stored units; the bound that stops cards from being moved past the end of the
    /// data.
    /// </summary>
    private int CardMaxCount = 0;
    /// <summary>
    /// How many whole pool lengths are subtracted from a row to get its slot; raised when a forward
    /// scroll crosses a cycle start and lowered when a backward scroll crosses one.
    /// </summary>
    private int Rotation = 0;

    /// <summary>
    /// Upgrade type handed to every card that is moved; SetEvolve changes it for later moves only.
    /// </summary>
    private UnitUpgradeManager.UPGRADE_TYPE m_bEvolve = UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE;


    /// <summary>
    /// Caches the grid and seeds index from the panel's starting offset, so the first LateUpdate
    /// measures movement from there.
    /// </summary>
    void Awake()
    {
        m_Grid = GetComponent<UIGrid>();

        switch (m_Grid.arrangement)
        {
            case UIGrid.Arrangement.Horizontal:
                index = (int)(m_Panel.clipRange.x / m_Grid.cellWidth);
                break;
            case UIGrid.Arrangement.Vertical:
                index = (int)(m_Panel.clipRange.y / m_Grid.cellHeight);
                break;
        }
    }
    /// <summary>
    /// LateUpdate runs after every Update of the frame, so a clip offset changed during Update is
    /// already visible here.
    /// </summary>
    void LateUpdate()
    {
        // Nothing is recycled until cards are parented under the grid.
        if (transform.childCount > 0)
        {
            switch (m_Grid.arrangement)
            {
                // Horizontal grids are left alone; only the vertical case moves cards.
                case UIGrid.Arrangement.Horizontal:
                    break;
                case UIGrid.Arrangement.Vertical:
                    // Signed number of rows crossed since last frame, negative toward the start
                    // and positive away from it; e.g. index 8 and clip y -1000 with cellHeight 100
                    // gives 10 - 8 = 2.
                    int index2 = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;
                    // Current top row, equal to the first term of index2; in the single-step
                    // branches ii becomes the slot and i keeps the unwrapped target row.
                    int start = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
                    int ii = start;
                    int i = start;
                    // Backward by two or more rows: each crossed row is mapped in turn.
                    if (index2 < -1)
                    {
                        for (int y = -index2, j = 0; j < y; j++)
                        {
                            // vlaue walks from index - 1 down to the current row, highest first,
                            // so Rotation is lowered at a cycle boundary before lower rows of the
                            // same frame are mapped; index 9 and current row 6 visit 8, 7, 6.
                            int vlaue = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (y - (j + 1)));
                            int Min = 2;
                            int count = vlaue;
                            int count2 = vlaue;

                            // Negative rows are mirrored to their absolute value before mapping.
                            if (vlaue < 0)
                            {
                                count = -vlaue;
                                count2 = -vlaue;
                            }

                            // Backward moves send the card to the row two before the row number,
                            // so only rows 2 and up go through the wrap; rows 0 and 1 use their
                            // own number as slot.
                            if (count >= Min)
                            {
                                // With 6 cards and Rotation 1, row 8 gives (8 - 2) % 6 == 0, so it
                                // becomes 2 and Rotation drops to 0; row 7 then subtracts nothing
                                // and stays 7.
                                if (count > m_MaxCount && (count - Min) % (m_MaxCount) == 0)
                                {
                                    count -= m_MaxCount * Rotation;
                                    Rotation--;
                                }
                                else if (count > m_MaxCount)
                                {
                                    count -= m_MaxCount * Rotation;
                                }

                                // Three units per row: row 8 wrapped to 2 puts slot 0 at grid row
                                // 6 with start index 18, and row 7 puts slot 5 at row 5 with index
                                // 15.
                                int DB_Index = (count2 - Min) * 3;

                                // This bound compares the target row, not the start index, with
                                // the unit count.
                                if (CardMaxCount > count2 - Min)
                                {
                                    (m_Card_Array[count - Min] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (count2 - Min), 0);
                                    (m_Card_Array[count - Min] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                                }
                            }
                            else
                            {
                                // Rows 0 and 1 put slot count at grid row count2 with start index
                                // count2 × 3.
                                int DB_Index = (count2) * 3;

                                if (CardMaxCount > count2)
                                {
                                    (m_Card_Array[count] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * count2, 0);

                                    (m_Card_Array[count] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                                }
                            }
                        }
                    }
                    else if (index2 < 0)
                    {
                        // A single row back is mapped once with the loop's rules, after making the
                        // current row non-negative.
                        if (start < 0)
                        {
                            ii = -start;
                            i = -start;
                        }
                        // ii is wrapped into a slot while i keeps the row used for the position
                        // and start index.
                        if (ii >= 2)
                        {
                            if (ii > m_MaxCount && (ii - 2) % (m_MaxCount) == 0)
                            {
                                ii -= m_MaxCount * Rotation;
                                Rotation--;
                            }
                            else if (ii > m_MaxCount)
                            {
                                ii -= m_MaxCount * Rotation;
                            }
                            int DB_Index = (i - 2) * 3;

                            if (CardMaxCount > i - 2)
                            {
                                (m_Card_Array[ii - 2] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (i - 2), 0);
                                (m_Card_Array[ii - 2] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                            }

                        }
                        else
                        {
                            int DB_Index = (i) * 3;

                            if (CardMaxCount > i)
                            {
                                (m_Card_Array[ii] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * i, 0);

                                (m_Card_Array[ii] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                            }
                        }
                    }
                    // Forward by two or more rows; this cannot hold in the same frame as the
                    // backward branches.
                    if (index2 > 1)
                    {
                        for (int y = index2, j = 0; j < y; j++)
                        {
                            // vlaue walks from index + 1 up to the current row, lowest first;
                            // index 8 and current row 10 visit 9 and 10.
                            int vlaue = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (y - (j + 1)));
                            int Min = 3;

                            int count = vlaue;
                            int count2 = vlaue;

                            if (vlaue < 0)
                            {
                                count = -vlaue;
                                count2 = -vlaue;
                            }

                            // Forward moves send the card m_MaxCount - 3 rows past the row number,
                            // just beyond the pool's current span; rows below 3 move nothing.
                            if (count >= Min)
                            {
                                // At a cycle start Rotation becomes row / m_MaxCount; with 6 cards
                                // row 9 gives (9 - 3) % 6 == 0, Rotation 1, slot 0, moved to row
                                // 12 with index 36, and row 10 then becomes slot 1, row 13, index
                                // 39.
                                if (count >= m_MaxCount && (count - Min) % (m_MaxCount) == 0)
                                {
                                    Rotation = count / m_MaxCount;
                                    count -= m_MaxCount * Rotation;
                                }
                                else if (count >= m_MaxCount)
                                {
                                    count -= m_MaxCount * Rotation;
                                }

                                int DB_Index = (m_MaxCount + (count2 - Min)) * 3;

                                // Here the start index itself is compared with the unit count.
                                if (CardMaxCount > DB_Index)
                                {
                                    (m_Card_Array[count - Min] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (count2 - Min)), 0);
                                    (m_Card_Array[count - Min] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                                }
                            }
                        }
                    }
                    else if (index2 > 0)
                    {
                        // A single row forward is mapped once with the loop's rules.
                        if (start < 0)
                        {
                            ii = -start;
                            i = -start;
                        }
                        if (ii >= 3)
                        {
                            if (ii >= m_MaxCount && (ii - 3) % (m_MaxCount) == 0)
                            {
                                Rotation = ii / m_MaxCount;
                                ii -= m_MaxCount * Rotation;
                            }
                            else if (ii >= m_MaxCount)
                            {
                                ii -= m_MaxCount * Rotation;
                            }

                            int DB_Index = (m_MaxCount + (i - 3)) * 3;

                            if (CardMaxCount > DB_Index)
                            {
                                (m_Card_Array[ii - 3] as GameObject).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (i - 3)), 0);
                                (m_Card_Array[ii - 3] as GameObject).GetComponent<Upgrade_Hero_Card>().SetUpgradeUnit_Info(m_HeroUnitList, DB_Index, m_bEvolve);
                            }
                        }
                    }
                    // Stores the current row so the next frame counts only new movement.
                    index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
                    break;
            }
        }
    }

    /// <summary>
    /// Destroys any previous pool, then adopts the given card objects in order; their order decides
    /// which rows each card serves.
    /// </summary>
    public void SetArray(ArrayList ListInfo)
    {
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; i++)
        {
            m_Card_Array.Add(ListInfo[i]);
        }
        // An empty ListInfo leaves the pool length at 0.
        m_MaxCount = ListInfo.Count;
    }


    /// <summary>
    /// Resets row and cycle state with the pool, so a new pool maps from row 0.
    /// </summary>
    private void Destroy_Card()
    {
        index = 0;
        Rotation = 0;

        // The foreach casts each entry to GameObject; any other entry type throws
        // InvalidCastException.
        foreach (GameObject destroy_Obj in m_Card_Array)
        {
            Destroy(destroy_Obj);
        }
        m_Card_Array.Clear();
    }

    /// <summary>
    /// Replaces the stored units with the given list's items; cards show new data only when
    /// scrolling next moves them.
    /// </summary>
    public void Upgrade_Hero_Setting(List<ArmyManager.UnitDto> HeroList)
    {
        m_HeroUnitList.Clear();
        for (int i = 0; i < HeroList.Count; i++)
        {
            m_HeroUnitList.Add(HeroList[i]);
        }
        // This count bounds which rows get filled.
        CardMaxCount = m_HeroUnitList.Count;
    }

    /// <summary>
    /// Calls Select_Cancel on the Upgrade_Hero_Card of every pooled card, in pool order.
    /// </summary>
    public void Select_Cencel()
    {
        for (int i = 0; i < m_Card_Array.Count; i++)
        {
            (m_Card_Array[i] as GameObject).GetComponent<Upgrade_Hero_Card>().Select_Cancel();
        }
    }

    /// <summary>
    /// Cards already placed keep the old type until scrolling moves them again.
    /// </summary>
    public void SetEvolve(UnitUpgradeManager.UPGRADE_TYPE flag)
    {
        m_bEvolve = flag;
    }
}
