/*
 * Recycles a fixed pool of card GameObjects across a longer list of trophy products in a
 * horizontally scrolling NGUI grid. SetArray hands over the pool (m_MaxCount cards) and
 * TrophyItemSetting supplies the data (CardMaxCount entries). Each LateUpdate turns the panel's
 * clip offset into a whole column number and compares it with the column stored in index on the
 * previous frame. For every column crossed, it moves one pooled card to a new column and refills
 * it with that column's product. Rotation counts how many times the pool has wrapped, and both
 * scroll directions share it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Honor_Scroll_Grid : MonoBehaviour
{
    /// <summary>
    /// clipRange.x divided by the negated cellWidth gives the current column; the int cast
    /// truncates toward zero, so a partly scrolled cell still counts as the column it started in.
    /// </summary>
    public UIPanel m_Panel;

    UIGrid m_Grid;

    /// <summary>
    /// Entries are cast to GameObject and must carry an Honor_Card; LateUpdate chooses the slot to
    /// reuse from the column number, so slots repeat every m_MaxCount columns.
    /// </summary>
    ArrayList m_Card_Array = new ArrayList();

    /// <summary>
    /// Column seen at the end of the last LateUpdate; its difference from the current column is the
    /// number of columns crossed this frame.
    /// </summary>
    int index = 0;

    /// <summary>
    /// Number of pooled cards; it is both the wrap length of the slot arithmetic and a modulo
    /// divisor, so an empty pool throws DivideByZeroException once the absolute column passes 2.
    /// </summary>
    int m_MaxCount = 0;

    /// <summary>
    /// Number of data entries; no card is placed at a column at or past this value.
    /// </summary>
    int CardMaxCount = 0;

    /// <summary>
    /// Wrap counter: raised when the absolute column hits m_MaxCount*k+3 going outward, lowered at
    /// m_MaxCount*k+2 coming back, and m_MaxCount*Rotation is subtracted from the column to get a
    /// slot.
    /// </summary>
    int Rotation = 0;

    List<CashManager.TrophyProductDto> m_Trophy_ItemInfoList = new List<CashManager.TrophyProductDto>();
    /// <summary>
    /// Takes the starting column from the initial clip offset so the first LateUpdate sees no
    /// movement; for non-horizontal grids index stays 0 and LateUpdate does nothing.
    /// </summary>
    void Awake()
    {
        m_Grid = GetComponent<UIGrid>();

        switch (m_Grid.arrangement)
        {
            case UIGrid.Arrangement.Horizontal:
                index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                break;

            default:
                break;
        }
    }

    void LateUpdate()
    {
        if (this.transform.childCount > 0)
        {
            switch (m_Grid.arrangement)
            {
                case UIGrid.Arrangement.Horizontal:
                    {
                        // Negative when the column number falls, positive when it rises; zero
                        // leaves every card in place.
                        int e_index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
                        int nRotIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                        // The single-step branches turn nVal1 and nVal2 into the absolute column;
                        // nVal1 is then reduced to a slot while nVal2 stays the data column.
                        int nVal1 = nRotIndex;
                        int nVal2 = nRotIndex;

                        // A jump of two or more columns downward: each crossed column, from
                        // current+(-e_index-1) down to current, is handled as a single step so no
                        // card is skipped.
                        if (e_index < -1)
                        {
                            for (int i = 0; i < -e_index; ++i)
                            {
                                int nMinusIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (-e_index - (i + 1)));

                                int nCheckIndex = 3;

                                int gab = nMinusIndex;

                                int d_gab = nMinusIndex;

                                // Negative columns are mirrored to their absolute value, so the
                                // arithmetic below only sees non-negative numbers.
                                if (nMinusIndex < 0)
                                {
                                    gab = -nMinusIndex;
                                    d_gab = -nMinusIndex;
                                }

                                // Absolute columns 0 to 2 need no recycling in this direction.
                                if (gab > 2)
                                {
                                    // Rotation is raised only when the column lands exactly on a
                                    // wrap point, so every column in between must pass through
                                    // here, which the per-column loop ensures.
                                    if (gab > m_MaxCount && (gab - nCheckIndex) % m_MaxCount == 0)
                                    {
                                        ++Rotation;
                                        gab -= m_MaxCount * Rotation;
                                    }
                                    else if (gab > m_MaxCount)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                    }

                                    // Example: m_MaxCount 10, Rotation 0, absolute column 5: slot
                                    // 5-3=2 moves to x=12*cellWidth with entry 12; at column 13,
                                    // (13-3)%10==0 raises Rotation to 1 and slot 13-10-3=0 gets
                                    // entry 20.
                                    int nLightNumber = m_MaxCount + d_gab - nCheckIndex;
                                    // Columns at or past CardMaxCount have no data, so the card
                                    // stays where it is.
                                    if (CardMaxCount > (m_MaxCount + d_gab - nCheckIndex))
                                    {
                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (d_gab - nCheckIndex)), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                    }
                                }
                            }
                        }
                        else if (e_index < 0)
                        {
                            // One column down: the same slot and data-column rule as the loop,
                            // applied to the current column only.
                            if (nVal1 < 0)
                            {
                                nVal1 = -nVal1;
                                nVal2 = -nRotIndex;
                            }

                            if (nVal1 > 2)
                            {
                                if (nVal1 > m_MaxCount && (nVal1 - 3) % m_MaxCount == 0)
                                {
                                    ++Rotation;
                                    nVal1 -= m_MaxCount * Rotation;
                                }
                                else if (nVal1 > m_MaxCount)
                                {
                                    nVal1 -= m_MaxCount * Rotation;
                                }

                                int nLightNumber = m_MaxCount + nVal2 - 3;
                                if (CardMaxCount > (m_MaxCount + nVal2 - 3))
                                {
                                    ((GameObject)m_Card_Array[nVal1 - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * nLightNumber, 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1 - 3]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                }
                            }
                        }
                        // Upward moves use an offset of 2: slot col-2 (less m_MaxCount*Rotation)
                        // returns to column col-2. Example: m_MaxCount 10, Rotation 1, column 12:
                        // slot 0 gets entry 10, then Rotation drops to 0.
                        if (e_index > 1)
                        {
                            // Columns from current-(e_index-1) up to current are handled in rising
                            // order.
                            for (int i = 0; i < e_index; ++i)
                            {
                                int nPlusIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (e_index - (i + 1)));

                                int nCheckIndex = 2;

                                int gab = nPlusIndex;

                                int d_gab = nPlusIndex;

                                if (nPlusIndex < 0)
                                {
                                    gab = -nPlusIndex;
                                    d_gab = -nPlusIndex;
                                }

                                if (gab >= nCheckIndex)
                                {
                                    if (gab >= m_MaxCount && (gab - nCheckIndex) % m_MaxCount == 0)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                        --Rotation;
                                    }
                                    else if (gab >= m_MaxCount)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                    }

                                    int nLightNumber = d_gab - nCheckIndex;
                                    if (CardMaxCount > (d_gab - nCheckIndex))
                                    {
                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).transform.localPosition = new Vector3(m_Grid.cellWidth * (d_gab - nCheckIndex), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                    }
                                }
                                else
                                {
                                    // Absolute columns 0 and 1 map straight to the slot and entry
                                    // with the same number.
                                    int nLightNumber = d_gab;
                                    if (CardMaxCount > (d_gab))
                                    {
                                        ((GameObject)m_Card_Array[gab]).transform.localPosition = new Vector3(m_Grid.cellWidth * (d_gab), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                    }
                                }
                            }
                        }

                        else if (e_index > 0)
                        {
                            // One column up: the same rule as the loop above, for the current
                            // column only.
                            if (nVal1 < 0)
                            {
                                nVal1 = -nVal1;
                                nVal2 = -nRotIndex;
                            }

                            if (nVal1 >= 2)
                            {
                                if (nVal1 >= m_MaxCount && (nVal1 - 2) % m_MaxCount == 0)
                                {
                                    nVal1 -= m_MaxCount * Rotation;
                                    --Rotation;
                                }
                                else if (nVal1 >= m_MaxCount)
                                {
                                    nVal1 -= m_MaxCount * Rotation;
                                }

                                int nLightNumber = nVal2 - 2;
                                if (CardMaxCount > (nVal2 - 2))
                                {
                                    ((GameObject)m_Card_Array[nVal1 - 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (nVal2 - 2), 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1 - 2]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                }
                            }
                            else
                            {
                                int nLightNumber = nVal2;
                                if (CardMaxCount > (nVal2))
                                {
                                    ((GameObject)m_Card_Array[nVal1]).transform.localPosition = new Vector3(m_Grid.cellWidth * (nVal2), 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1]).GetComponent<Honor_Card>().SetItemInfo(m_Trophy_ItemInfoList[nLightNumber]);
                                }

                            }
                        }

                        // Stored only after all recycling, so the next frame measures movement
                        // from this column.
                        index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                    }
                    break;

                default:
                    break;
            }
            
        }
    }

    /// <summary>
    /// Takes ownership of the given cards: the old pool is destroyed and index and Rotation reset
    /// to 0 first, so the next LateUpdate measures movement from column 0.
    /// </summary>
    public void SetArray(ArrayList ListInfo)
    {
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; ++i)
        {
            m_Card_Array.Add(ListInfo[i]);
        }
        m_MaxCount = ListInfo.Count;
    }

    /// <summary>
    /// foreach casts every entry to GameObject; Unity's Destroy removes the objects after the
    /// current update loop, while the list is emptied at once.
    /// </summary>
    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        foreach (GameObject temp in m_Card_Array)
        {
            Destroy(temp);
        }
        m_Card_Array.Clear();
    }

    /// <summary>
    /// Copies the entries into the field, so later adds or removals in the caller's list are not
    /// seen; CardMaxCount bounds the columns LateUpdate fills.
    /// </summary>
    public void TrophyItemSetting(List<CashManager.TrophyProductDto> ItemList)
    {
        m_Trophy_ItemInfoList.Clear();
        for (int i = 0; i < ItemList.Count; ++i)
        {
            m_Trophy_ItemInfoList.Add(ItemList[i]);
        }
        CardMaxCount = m_Trophy_ItemInfoList.Count;
    }
}
