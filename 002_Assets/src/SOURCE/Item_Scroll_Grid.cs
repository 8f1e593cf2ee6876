/*
 * Recycles a fixed pool of Item_Card GameObjects across a longer list of ItemManager.ItemDto
 * entries in a horizontally scrolling NGUI grid. It uses the same column, slot and Rotation
 * arithmetic as Honor_Scroll_Grid and records the last filled data column in NowPos. Equip flags
 * follow install and uninstall events in two places: ItemEquipInfoSetting updates the data list
 * that recycled cards are refilled from, and ItemEquipSetting updates the cards now in the pool.
 * ReView removes one item. With nine or fewer entries it hands off to Game_Ui_Controller and
 * Total_Scroll_Manager; otherwise it shifts the visible cards' contents in place and then drops
 * the entry from the data list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item_Scroll_Grid : MonoBehaviour
{
    public UIPanel m_Panel;

    UIGrid m_Grid;

    /// <summary>
    /// Entries are cast to GameObject and must carry an Item_Card; ReView also relies on slot order
    /// matching column order, reading slot (max_index+i) as the i-th column from the left.
    /// </summary>
    ArrayList m_Card_Array = new ArrayList();

    /// <summary>
    /// Column seen at the end of the last LateUpdate; ReView advances it by one when it shifts the
    /// panel.
    /// </summary>
    int index = 0;

    /// <summary>
    /// Pool size; wrap length of the slot arithmetic and a modulo divisor, so an empty pool throws
    /// DivideByZeroException once the absolute column passes 2.
    /// </summary>
    int m_MaxCount = 0;

    /// <summary>
    /// Number of data entries; LateUpdate places no card at or past it, ReView refreshes it after
    /// removing an entry, and its value chooses ReView's branch.
    /// </summary>
    int CardMaxCount = 0;

    /// <summary>
    /// Wrap counter: raised at absolute column m_MaxCount*k+3 going outward, lowered at
    /// m_MaxCount*k+2 coming back, both here and in ReView.
    /// </summary>
    int Rotation = 0;

    /// <summary>
    /// Data column filled most recently by LateUpdate; ReView lowers it by one after a removal and
    /// Destroy_Card resets it.
    /// </summary>
    int NowPos = 0;

    List<ItemManager.ItemDto> m_ItemInfoList = new List<ItemManager.ItemDto>(); 
    /// <summary>
    /// Starts index at the initial clip column so the first LateUpdate sees no movement;
    /// non-horizontal grids keep index 0 and are never recycled.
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
                        // Columns crossed since the last frame: negative when the column number
                        // falls, positive when it rises, zero does nothing.
                        int e_index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
                        int nRotIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                        int nVal1 = nRotIndex;
                        int nVal2 = nRotIndex;

                        // Multi-column jump downward, handled one column at a time from
                        // current+(-e_index-1) down to current, so Rotation meets every wrap
                        // point.
                        if (e_index < -1)
                        {
                            for (int i = 0; i < -e_index; ++i)
                            {
                                int nMinusIndex = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (-e_index - (i + 1)));

                                int nCheckIndex = 3;

                                int gab = nMinusIndex;

                                int d_gab = nMinusIndex;

                                // Negative columns are mirrored to their absolute value before the
                                // slot arithmetic.
                                if (nMinusIndex < 0)
                                {
                                    gab = -nMinusIndex;
                                    d_gab = -nMinusIndex;
                                }

                                // Absolute columns 0 to 2 need no recycling in this direction.
                                if (gab > 2)
                                {
                                    if (gab > m_MaxCount && (gab - nCheckIndex) % m_MaxCount == 0)
                                    {
                                        ++Rotation;
                                        gab -= m_MaxCount * Rotation;
                                    }
                                    else if (gab > m_MaxCount)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                    }

                                    // Example: m_MaxCount 10, Rotation 0, column 5: slot 2 moves
                                    // to x=12*cellWidth and shows entry 12; column 13 raises
                                    // Rotation to 1 and reuses slot 0 for entry 20.
                                    NowPos = m_MaxCount + d_gab - nCheckIndex;
                                    // Columns at or past CardMaxCount have no entry, so the card
                                    // is left in place.
                                    if (CardMaxCount > (m_MaxCount + d_gab - nCheckIndex))
                                    {
                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (d_gab - nCheckIndex)), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
                                    }
                                }
                            }
                        }
                        else if (e_index < 0)
                        {
                            // One column down: the same rule as the loop, applied to the current
                            // column.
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

                                NowPos = m_MaxCount + nVal2 - 3;
                                if (CardMaxCount > (m_MaxCount + nVal2 - 3))
                                {
                                    ((GameObject)m_Card_Array[nVal1 - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * NowPos, 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1 - 3]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
                                }
                            }
                        }
                        // Upward moves use an offset of 2 and bring slot col-2 (less
                        // m_MaxCount*Rotation) back to column col-2; columns go from
                        // current-(e_index-1) up to current.
                        if (e_index > 1)
                        {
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
                                    // Example: m_MaxCount 10, Rotation 1, column 12: slot
                                    // 12-10-2=0 shows entry 10, then Rotation drops to 0; the
                                    // subtraction uses Rotation before it is lowered.
                                    if (gab >= m_MaxCount && (gab - nCheckIndex) % m_MaxCount == 0)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                        --Rotation;
                                    }
                                    else if (gab >= m_MaxCount)
                                    {
                                        gab -= m_MaxCount * Rotation;
                                    }

                                    NowPos = d_gab - nCheckIndex;
                                    if (CardMaxCount > (d_gab - nCheckIndex))
                                    {
                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).transform.localPosition = new Vector3(m_Grid.cellWidth * (d_gab - nCheckIndex), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab - nCheckIndex]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
                                    }
                                }
                                else
                                {
                                    // Absolute columns 0 and 1 map straight to the slot and entry
                                    // with the same number.
                                    NowPos = d_gab;
                                    if (CardMaxCount > (d_gab))
                                    {
                                        ((GameObject)m_Card_Array[gab]).transform.localPosition = new Vector3(m_Grid.cellWidth * (d_gab), 0.0f, 0.0f);

                                        ((GameObject)m_Card_Array[gab]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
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

                                NowPos = nVal2 - 2;
                                if (CardMaxCount > (nVal2 - 2))
                                {
                                    ((GameObject)m_Card_Array[nVal1 - 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (nVal2 - 2), 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1 - 2]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
                                }
                            }
                            else
                            {
                                NowPos = nVal2;
                                if (CardMaxCount > (nVal2))
                                {
                                    ((GameObject)m_Card_Array[nVal1]).transform.localPosition = new Vector3(m_Grid.cellWidth * (nVal2), 0.0f, 0.0f);

                                    ((GameObject)m_Card_Array[nVal1]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[NowPos]);
                                }

                            }
                        }

                        // Stored after all recycling so the next frame measures movement from
                        // here.
                        index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                    }
                    break;

                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Takes ownership of the given cards: the old pool is destroyed and index, Rotation and NowPos
    /// reset to 0 first, so the next LateUpdate measures movement from column 0.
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
    /// Unity's Destroy removes the objects after the current update loop; the list itself is
    /// emptied at once.
    /// </summary>
    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        NowPos = 0;
        foreach (GameObject temp in m_Card_Array)
        {
            Destroy(temp);
        }
        m_Card_Array.Clear();
    }
	
	/// <summary>
	/// Copies the entries, so later adds or removals in the caller's list are not seen; the ItemDto
	/// objects themselves are shared, and the equip methods change their flags.
	/// </summary>
	public void ItemSetting(List<ItemManager.ItemDto> ItemList)
    {
		m_ItemInfoList.Clear();
	    for (int i = 0; i < ItemList.Count; ++i)
        {
            m_ItemInfoList.Add(ItemList[i]);
        }
        CardMaxCount = m_ItemInfoList.Count;
    }

    /// <summary>
    /// On INSTALL, every entry whose static id is at or above SettingManager's m_ItemCutNumber and
    /// whose drop-table category matches iStaticID's gets bItemEquip set to whether its iItemId
    /// equals ItemID. Within that category, only ItemID stays flagged. Entries below the cut number
    /// are untouched.
    /// </summary>
    public void ItemEquipInfoSetting(int iStaticID, long ItemID, ItemInvenFuncPacket.INSTALL_STATE install_State)
    {
        ItemManager.DropItemTable t_Temp = ItemManager.instance.FindDropItemCacheInfo(iStaticID);

        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.INSTALL)
        {
            for (int i = 0; i < m_ItemInfoList.Count; ++i)
            {
                if (m_ItemInfoList[i].iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
                {
                    ItemManager.DropItemTable t_Temp2 = ItemManager.instance.FindDropItemCacheInfo(m_ItemInfoList[i].iStaticItemId);
                    if (t_Temp.iCategory == t_Temp2.iCategory)
                    {
                        if (m_ItemInfoList[i].iItemId == ItemID)
                        {
                            m_ItemInfoList[i].bItemEquip = true;
                        }
                        else
                        {
                            m_ItemInfoList[i].bItemEquip = false;
                        }
                    }

                }  
            }
        }
        // UNISTALL clears the flag on entries with ItemID in any category; any other state changes
        // nothing.
        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.UNISTALL)
        {
            for (int i = 0; i < m_ItemInfoList.Count; ++i)
            {
                if (m_ItemInfoList[i].iItemId == ItemID)
                {
                    m_ItemInfoList[i].bItemEquip = false;
                }
            }
        }
    }

    /// <summary>
    /// Same rule as ItemEquipInfoSetting, applied through SetEquipSetting to the item info each
    /// pooled card holds rather than to the data list.
    /// </summary>
    public void ItemEquipSetting(int iStaticID, long ItemID, ItemInvenFuncPacket.INSTALL_STATE install_State)
    {
        ItemManager.DropItemTable t_Temp = ItemManager.instance.FindDropItemCacheInfo(iStaticID);

        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.INSTALL)
        {
            foreach (GameObject it in m_Card_Array)
            {
                int temp = it.GetComponent<Item_Card>().GetItemInfo().iStaticItemId;

                if (temp >= SettingManager.instance.m_ItemCutNumber)
                {
                    ItemManager.DropItemTable t_Temp2 = ItemManager.instance.FindDropItemCacheInfo(temp);

                    if (t_Temp.iCategory == t_Temp2.iCategory)
                    {
                        if (it.GetComponent<Item_Card>().GetItemInfo().iItemId == ItemID)
                        {
                            it.GetComponent<Item_Card>().SetEquipSetting(true);
                        }
                        else
                        {
                            it.GetComponent<Item_Card>().SetEquipSetting(false);
                        }
                    }
                }  
            }
        }
        if (install_State == ItemInvenFuncPacket.INSTALL_STATE.UNISTALL)
        {
            foreach (GameObject it in m_Card_Array)
            {
                if (it.GetComponent<Item_Card>().GetItemInfo().iItemId == ItemID)
                {
                    it.GetComponent<Item_Card>().SetEquipSetting(false);
                }
            }
        }
    }

    /// <summary>
    /// Removes the entry whose iItemId is lItemID; that id must be present, or e_index stays -1 and
    /// the RemoveAt at the end throws ArgumentOutOfRangeException.
    /// </summary>
    public void ReView(long lItemID)
    {
        // With nine or fewer entries this branch leaves m_ItemInfoList, CardMaxCount and NowPos
        // unchanged here.
        if (CardMaxCount <= 9)
        {
            Game_Ui_Controller.instance.Reset_Item_Scroll();
            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(Game_Ui_Controller.instance.Get_Item_Tab_Push_Number());
        }
        else
        {
            // -1 marks not found; the card indexes are always set by the scan below, since its
            // first pass matches card 0.
            int e_index = -1;
            int max_index = -1;
            int min_index = -1;
            int first_index = -1;
            int last_index = -1;

            // Despite the names, max_index ends at the card with the smallest x (leftmost) and
            // min_index at the largest x (rightmost); on ties the later slot wins because of >=
            // and <=.
            float maxX = ((GameObject)m_Card_Array[0]).gameObject.transform.localPosition.x;
            float minX = ((GameObject)m_Card_Array[0]).gameObject.transform.localPosition.x;

            for (int i = 0; i < m_Card_Array.Count; ++i )
            {
                if (maxX >= ((GameObject)m_Card_Array[i]).gameObject.transform.localPosition.x)
                {
                    maxX = ((GameObject)m_Card_Array[i]).gameObject.transform.localPosition.x;
                    max_index = i;
                }
                if (minX <= ((GameObject)m_Card_Array[i]).gameObject.transform.localPosition.x)
                {
                    minX = ((GameObject)m_Card_Array[i]).gameObject.transform.localPosition.x;
                    min_index = i;
                }
            }

            // Finds the removed item's position and the data positions shown by the leftmost and
            // rightmost cards, matching iItemId against each card's m_ItemInfoList field.
            for (int i = 0; i < m_ItemInfoList.Count; ++i)
            {
                if (m_ItemInfoList[i].iItemId == lItemID)
                {
                    e_index = i;
                }
                if (((GameObject)m_Card_Array[max_index]).GetComponent<Item_Card>().m_ItemInfoList.iItemId == m_ItemInfoList[i].iItemId)
                {
                    first_index = i;
                }
                if (((GameObject)m_Card_Array[min_index]).GetComponent<Item_Card>().m_ItemInfoList.iItemId == m_ItemInfoList[i].iItemId)
                {
                    last_index = i;
                }
            }
            // The rightmost card already shows the last entry, so nothing can slide in from the
            // right. The panel moves one cell right, with y pinned at -6, its scroll position
            // shrinks by one cellWidth, and the left end is filled below.
            if ((m_ItemInfoList.Count - (last_index + 1)) <= 0)
            {
                float ScrollpanelX = (Ui_Link.instance.m_Item_Scroll_Panel.transform.localPosition.x + this.gameObject.GetComponent<UIGrid>().cellWidth);
                float ScrollRange = (Ui_Link.instance.m_Item_Scroll_Panel.GetComponent<UIPanel>().Get_Scroll_Pos_X() - this.gameObject.GetComponent<UIGrid>().cellWidth);
                
                Ui_Link.instance.m_Item_Scroll_Panel.transform.localPosition = new Vector3(ScrollpanelX, -6.0f, 0.0f);
                Ui_Link.instance.m_Item_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_X(ScrollRange);

                // index follows the one-column shift, and Rotation is lowered when the new column
                // lands on a wrap point m_MaxCount*k+2, as the upward case of LateUpdate does.
                ++index;
                int c_index = (int)(Ui_Link.instance.m_Item_Scroll_Panel.transform.localPosition.x / -this.gameObject.GetComponent<UIGrid>().cellWidth);
                if (c_index >= m_MaxCount && (c_index - 2) % m_MaxCount == 0)
                {
                    --Rotation;
                }
            }
            // Refills cards in column order from the leftmost, skipping e_index. Example: pool 10,
            // first_index 5, e_index 7 gives entries 5, 6, 8, ..., 15, which sit at positions 5 to
            // 14 after the removal below.
            for (int i = 0; i < m_Card_Array.Count; ++i)
            {
                int item_index = 0;
                int card_index = 0;
                if ((m_ItemInfoList.Count - (last_index + 1)) <= 0)
                {
                    item_index = first_index + i;
                    
                    if (item_index >= e_index )
                    {
                        item_index = first_index + i + 1;
                    }
                   
                    // A single wrap is enough: max_index is below the pool size, so i+max_index
                    // stays under twice that.
                    card_index = i + max_index;
                    if (card_index >= m_Card_Array.Count)
                    {
                        card_index = i + max_index - m_Card_Array.Count;
                    }
                    // The rightmost card moves one cell left of the leftmost and shows the entry
                    // before first_index, matching the panel shift above.
                    if (card_index == min_index)
                    {
                        float abc = ((GameObject)m_Card_Array[max_index]).gameObject.transform.localPosition.x - this.gameObject.GetComponent<UIGrid>().cellWidth;
                        ((GameObject)m_Card_Array[min_index]).gameObject.transform.localPosition = new Vector3(abc, ((GameObject)m_Card_Array[max_index]).gameObject.transform.localPosition.y, ((GameObject)m_Card_Array[max_index]).gameObject.transform.localPosition.z);
                        item_index = first_index -1;
                    }
                }
                else
                {
                    item_index = first_index + i;
                    if (item_index >= e_index)
                    {
                        item_index = first_index + i + 1;
                    }
                    card_index = i + max_index;
                    if (card_index >= m_Card_Array.Count)
                    {
                        card_index = i + max_index - m_Card_Array.Count;
                    }
                }
                
                ((GameObject)m_Card_Array[card_index]).GetComponent<Item_Card>().SetItemInfo(m_ItemInfoList[item_index]);
            }
            // Removal comes after the refill because every index computed above refers to the list
            // before this entry is dropped.
            NowPos = NowPos - 1;
            m_ItemInfoList.RemoveAt(e_index);
            CardMaxCount = m_ItemInfoList.Count;
        }
    }   
}
