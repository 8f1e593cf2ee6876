/*
 * Keeps a small, fixed pool of mail card objects under an NGUI panel so that a longer mail list
 * can be scrolled through them. SetArray supplies the cards and PostPresentSetting supplies the
 * mails, and both must be called before scrolling; SetArray also resets the scroll bookkeeping.
 * Each LateUpdate on a vertical grid measures how many rows the clip region has moved since the
 * last frame. For each row crossed, it moves one card to that card's new row and loads the mail
 * for that row. ReView removes one mail, either by rebuilding the whole scroll through other
 * managers or by reassigning mails across the existing cards in place.
 */
using UnityEngine;
using System.Collections;

public class Post_Scroll_Grid : MonoBehaviour {

    /// <summary>
    /// Panel whose clip region is read every frame; its y offset divided by the grid cell height
    /// gives the row reached by scrolling.
    /// </summary>
    public UIPanel              m_Panel = null;

    private UIGrid              m_Grid = null;
    /// <summary>
    /// Row the clip region was on after the last LateUpdate; the gap to the current row is how many
    /// rows must be recycled.
    /// </summary>
    private int                 index = 0;
    
    /// <summary>
    /// Card pool. A card's slot follows its row modulo the pool size, so with nine cards slot 0
    /// serves rows 0, 9 and 18.
    /// </summary>
    ArrayList                   m_Card_Array        = new ArrayList();

    /// <summary>
    /// Pool size, used as the wrap length in LateUpdate. It appears as a modulo divisor once a row
    /// of 2 or more is reached, so SetArray must have supplied a non-empty pool by then.
    /// </summary>
    private int                 m_MaxCount          = 0;
    /// <summary>
    /// Number of mails; rows at or past this count get no card.
    /// </summary>
    private int                 CardMaxCount        = 0;
    /// <summary>
    /// Number of full passes through the pool; subtracting m_MaxCount * Rotation maps a row back to
    /// a slot.
    /// </summary>
    private int                 Rotation            = 0;
    /// <summary>
    /// Mail index most recently loaded into a card; ReView lowers it by one after a removal.
    /// </summary>
    private int                 NowPos              = 0;

    /// <summary>
    /// Own copy of the mails, indexed by row.
    /// </summary>
    System.Collections.Generic.List<MailManager.MailDto> m_Mail_List = new System.Collections.Generic.List<MailManager.MailDto>();


    void Awake ()
    {
        // The UIGrid must sit on the same object, because its arrangement and cell size drive all
        // of the row arithmetic.
        m_Grid = GetComponent<UIGrid>();

        switch ( m_Grid.arrangement )
        {
            case UIGrid.Arrangement.Horizontal:    index = (int)(m_Panel.clipRange.x / m_Grid.cellWidth);      break;
            case UIGrid.Arrangement.Vertical:      index = (int)(m_Panel.clipRange.y / m_Grid.cellHeight);     break;
        }
    }

    void LateUpdate ()
    {
        // Nothing is recycled until the grid has children.
        if ( transform.childCount > 0 )
        {
            switch ( m_Grid.arrangement )
            {
                // Horizontal grids are never recycled.
                case UIGrid.Arrangement.Horizontal:     break;
                case UIGrid.Arrangement.Vertical:
                    {
                        // Rows moved since the last frame. With cell height 100 and clip y going
                        // from -300 to -500, the current row is 5 and i = 5 - 3 = 2, a downward
                        // move of two rows; negative values mean the view moved up.
                        int i = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;                        

                        // Current row, used by the single-row cases below.
                        int j = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
                        int m = j;
                        int d = j;

                        // Upward jump of two or more rows: every crossed row is filled in turn.
                        if ( i < -1 )
                        {
                            int k = -i;
                            for ( int q = 0; q < k; ++q )
                            {
                                // Walks from just below the previous row back to the current one;
                                // with current row 4 and k = 3 it visits rows 6, 5 and 4.
                                int v = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (k - (q + 1)));
                                // Upward recycling works two rows off the tracked row, so the slot
                                // and the mail index are both v - 2.
                                int p = 2;
                                int l = v; 
                                int r = v;                                 
                                // The row is taken as a magnitude so that a clip offset on either
                                // side still yields a non-negative slot.
                                if ( v < 0 )
                                {
                                    l = -v; 
                                    r = -v; 
                                }

                                // Rows 0 and 1 map straight to their own slot and mail in the else
                                // branch.
                                if (l >= 2)
                                {
                                    // Wraps the row back into the pool. With nine cards and
                                    // Rotation 1, l = 11 passes (11 - 2) % 9 == 0 and becomes 2
                                    // (slot 0, row 9). Rotation then drops to 0, because the rows
                                    // above belong to the previous pass.
                                    if (l > m_MaxCount && (l - p) % m_MaxCount == 0)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                        --Rotation;                                        
                                    }
                                    else if (l > m_MaxCount)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                    }

                                    NowPos = r - p;
                                    // Rows past the last mail are skipped so the mail index stays
                                    // in range.
                                    if ( CardMaxCount > r-p )
                                    {
                                        ( (GameObject)m_Card_Array[l-p] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (r-p), 0);
                                        ( (GameObject)m_Card_Array[l-p] ).GetComponent<Post_Card>().SetPostPresentInfo( m_Mail_List[NowPos] );
                                    }
                                }
                                else
                                {
                                    NowPos = r;
                                    if ( CardMaxCount > r )
                                    {
                                        ((GameObject)m_Card_Array[l]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * r, 0);
                                        ((GameObject)m_Card_Array[l]).GetComponent<Post_Card>().SetPostPresentInfo(m_Mail_List[NowPos]);
                                    }
                                }
                            }
                        }
                        else if ( i < 0 )
                        {
                            // Single-row upward move: the same mapping as the loop, applied to the
                            // current row j with its sign removed.
                            if ( j < 0 )
                            {
                                m = -j;
                                d = -j;
                            }

                            if (m >= 2)
                            {
                                if (m > m_MaxCount && (m - 2) % m_MaxCount == 0)
                                {
                                    m = m - m_MaxCount * Rotation;
                                    --Rotation;
                                }
                                else if (m > m_MaxCount)
                                {
                                    m = m - m_MaxCount * Rotation;
                                }
                                NowPos = d - 2;
                                if ( CardMaxCount > d-2 )
                                {
                                    ((GameObject)m_Card_Array[m - 2]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (d - 2), 0);
                                    ((GameObject)m_Card_Array[m - 2]).GetComponent<Post_Card>().SetPostPresentInfo(m_Mail_List[NowPos]);
                                }
                            }
                            else
                            {
                                NowPos = d;
                                if ( CardMaxCount > d)
                                {
                                    ( (GameObject)m_Card_Array[m] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * d, 0);
                                    ( (GameObject)m_Card_Array[m] ).GetComponent<Post_Card>().SetPostPresentInfo(m_Mail_List[NowPos]);
                                }
                            }
                        }

                        //아래 스크롤------------------------------

                        if (i > 1)
                        {
                            // Downward jump of two or more rows, filled one crossed row at a time.
                            int k = i;
                            for ( int q = 0; q < k; ++q )
                            {
                                // Walks from row - k + 1 to the current row; with current row 6
                                // and k = 2 it visits rows 5 then 6.
                                int v = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (k - (q + 1)));
                                // Downward recycling uses an offset of three. The card in slot v -
                                // 3 moves to row m_MaxCount + v - 3, one pool length below where
                                // it sat.
                                int p = 3;
                                int l = v; 
                                int r = v;                               
                                if (v < 0)
                                {
                                    l = -v;
                                    r = -v;
                                }

                                if (l >= 3)
                                {
                                    // At a pool boundary Rotation is recomputed from the row. With
                                    // nine cards, l = 12 passes (12 - 3) % 9 == 0, giving Rotation
                                    // 1 and l = 3, so slot 0 moves to row 9 + 9 = 18.
                                    if (l >= m_MaxCount && (l - p) % m_MaxCount == 0)
                                    {
                                        Rotation = l / m_MaxCount;
                                        l = l - m_MaxCount * Rotation;
                                    }
                                    else if (l >= m_MaxCount)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                    }

                                    // The mail index equals the target row, so the card shows the
                                    // mail for the row it now occupies.
                                    NowPos = m_MaxCount + (r - p);
                                    if ( CardMaxCount > NowPos ) 
                                    {
                                        ( (GameObject)m_Card_Array[l-p] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (r-p)), 0);
                                        ( (GameObject)m_Card_Array[l-p] ).GetComponent<Post_Card>().SetPostPresentInfo( m_Mail_List[NowPos] );
                                    }
                                }

                            }
                        }
                        else if (i > 0)
                        {
                            // Single-row downward move, the same as one pass of the loop above.
                            if (j < 0)
                            {
                                m = -j;
                                d = -j;
                            }

                            if (m >= 3)
                            {
                                if (m >= m_MaxCount && (m - 3) % m_MaxCount == 0)
                                {
                                    Rotation = m / m_MaxCount;
                                    m = m - m_MaxCount * Rotation;
                                }
                                else if (m >= m_MaxCount)
                                {
                                    m = m - m_MaxCount * Rotation;
                                }

                                NowPos = m_MaxCount + (d - 3);
                                if ( CardMaxCount > NowPos ) 
                                {
                                    ( (GameObject)m_Card_Array[m - 3] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (d - 3)), 0);
                                    ( (GameObject)m_Card_Array[m - 3] ).GetComponent<Post_Card>().SetPostPresentInfo( m_Mail_List[NowPos] ); 
                                }
                            }
                        }

                        // Records the current row so that the next frame handles only rows crossed
                        // after this one.
                        index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Replaces the card pool: the old cards are destroyed first, and the new count becomes the
    /// wrap length. Entries are later cast to GameObject, so the list must hold only those.
    /// </summary>
    public void SetArray(ArrayList ListInfo)
    {
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; i++)
        {
            m_Card_Array.Add(ListInfo[i]);
        }

        m_MaxCount = ListInfo.Count;
    }

    /// <summary>
    /// Destroys every pooled card and resets the row, rotation and position tracking so a new pool
    /// starts from row 0.
    /// </summary>
    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        NowPos = 0;
        foreach (GameObject stat in m_Card_Array)
        {
            Destroy(stat);
        }
        m_Card_Array.Clear();
    }

    /// <summary>
    /// Copies the mails into the local list, so the RemoveAt in ReView changes only this copy.
    /// </summary>
    public void PostPresentSetting(System.Collections.Generic.List<MailManager.MailDto> MailList)
    {
        m_Mail_List.Clear();

        for (int i = 0; i < MailList.Count; i++)
        {
            m_Mail_List.Add(MailList[i]); 
        }

        CardMaxCount = m_Mail_List.Count;
    }

    /// <summary>
    /// Removes the mail with MailID from the view. With nine or fewer mails the whole scroll is
    /// torn down and rebuilt for the current tab. Otherwise the cards keep their positions and are
    /// given new mails so that the removed one is skipped.
    /// </summary>
    public void ReView(long MailID)
    {
        if ( CardMaxCount <= 9 )
        {
            Game_Ui_Controller.instance.Reset_Post_Scroll();
            Total_Scroll_Manager.instance.Destroy_Card();

            // Tab value 0 rebuilds the present list, and POST_MESSAGE rebuilds the message list.
            if ( (int)MailManager.instance.GetPostTab() == 0 )
            {
                Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
            }
            if ( MailManager.instance.GetPostTab() == MailManager.POST_TAB.POST_MESSAGE )
            {
                Total_Scroll_Manager.instance.Create_Post_Scroll_Frame();
            }
        }
        else
        {
            int i = -1;
            int low = -1;
            int high = -1;

            int kIdx = -1;
            int kHighIdx = -1;

            // Finds the lowest card (low) and the highest card (high) by local y; ties go to the
            // later index.
            float BoxCenterPos_H = ((GameObject)m_Card_Array[0]).gameObject.transform.localPosition.y;            
            float BoxCenterPos_L = ((GameObject)m_Card_Array[0]).gameObject.transform.localPosition.y;

            for (int j = 0; j < m_Card_Array.Count; ++j)
            {
                if (BoxCenterPos_L >= ((GameObject)m_Card_Array[j]).gameObject.transform.localPosition.y)
                {
                    BoxCenterPos_L = ((GameObject)m_Card_Array[j]).gameObject.transform.localPosition.y;
                    low = j;
                }

                if (BoxCenterPos_H <= ((GameObject)m_Card_Array[j]).gameObject.transform.localPosition.y)
                {
                    BoxCenterPos_H = ((GameObject)m_Card_Array[j]).gameObject.transform.localPosition.y;
                    high = j;
                }                                        
            }

            // Maps cards to list positions: i is the mail being removed, kIdx the mail on the
            // lowest card and kHighIdx the mail on the highest card. A mail that is not found
            // leaves its index at -1.
            for (int j = 0; j < m_Mail_List.Count; ++j)
            {
                if (m_Mail_List[j].iMailId == MailID)
                {
                    i = j;
                }

                if (((GameObject)m_Card_Array[low]).GetComponent<Post_Card>().m_MailInfo.iMailId == m_Mail_List[j].iMailId)
                {
                    kIdx = j;
                }

                if( ((GameObject)m_Card_Array[high]).GetComponent<Post_Card>().m_MailInfo.iMailId == m_Mail_List[j].iMailId )
                {
                    kHighIdx = j;
                }
            }

            // When the lowest card already shows the last mail, nothing can fill the gap from
            // below. The panel therefore moves down one cell while its scroll position moves up by
            // the same amount, and index is lowered to match.
            if (m_Mail_List.Count - (kIdx + 1) <= 0)
            {
                float kCenterPos = Ui_Link.instance.m_Post_Scroll_Panel.transform.localPosition.y - gameObject.GetComponent<UIGrid>().cellHeight;
                float kAdjacentPos = Ui_Link.instance.m_Post_Scroll_Panel.GetComponent<UIPanel>().Get_Scroll_Pos_Y() + gameObject.GetComponent<UIGrid>().cellHeight;

                Ui_Link.instance.m_Post_Scroll_Panel.transform.localPosition = new Vector3( 0, kCenterPos, 0);
                Ui_Link.instance.m_Post_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(kAdjacentPos);

                --index;

                int kNum = (int)(-Ui_Link.instance.m_Post_Scroll_Panel.transform.localPosition.y / gameObject.GetComponent<UIGrid>().cellHeight);
                if (kNum < 0)
                {
                    kNum = -kNum;
                }

                // If the new row falls on a pool boundary, Rotation is lowered by the same (row -
                // 2) % m_MaxCount test that the upward branch of LateUpdate uses.
                if (kNum + 1 >= m_MaxCount && ((kNum + 1) - 2) % m_MaxCount == 0)
                {
                    --Rotation;
                }
            }

            // Reassigns mails starting at the highest card and stepping through the slots,
            // wrapping past the end of the pool. Card (high + j) gets mail kHighIdx + j, plus one
            // once that reaches the removed index i. For example, with kHighIdx 5 and i 7, j = 0
            // and 1 give mails 5 and 6, and j = 2 gives 8.
            for (int j = 0; j < m_Card_Array.Count; ++j)
            {
                int Idx = 0;
                int HighIdx = 0;

                if ( m_Mail_List.Count - (kIdx + 1) <= 0 )
                {
                    Idx = kHighIdx + j;
                    if(Idx >= i)
                    {
                        Idx = (kHighIdx + j) + 1;
                    }

                    HighIdx = j + high;
                    if (HighIdx >= m_Card_Array.Count)
                    {
                        HighIdx = (j + high) - m_Card_Array.Count;
                    }

                    // In the end-of-list case, the lowest card is moved one cell above the highest
                    // card and given the mail before kHighIdx, filling the space opened at the
                    // top.
                    if (HighIdx == low)
                    {
                        float Diff = ((GameObject)m_Card_Array[high]).gameObject.transform.localPosition.y + gameObject.GetComponent<UIGrid>().cellHeight;
                        ((GameObject)m_Card_Array[low]).gameObject.transform.localPosition = new Vector3(((GameObject)m_Card_Array[high]).gameObject.transform.localPosition.x, Diff, ((GameObject)m_Card_Array[high]).gameObject.transform.localPosition.z);
                        Idx = kHighIdx - 1;
                    }
                }
                else
                {
                    Idx = kHighIdx + j;
                    if (Idx >= i)
                    {
                        Idx = (kHighIdx + j) + 1;
                    }

                    HighIdx = j + high;
                    if (HighIdx >= m_Card_Array.Count)
                    {
                        HighIdx = (j + high) - m_Card_Array.Count;
                    }
                }

                ((GameObject)m_Card_Array[HighIdx]).GetComponent<Post_Card>().SetPostPresentInfo( m_Mail_List[Idx] );
            
            }

            // The mail is removed only after reassignment, because the indices above refer to the
            // list as it was before removal.
            NowPos = NowPos - 1;
            m_Mail_List.RemoveAt(i);
            CardMaxCount = m_Mail_List.Count;
        }
    }
}
