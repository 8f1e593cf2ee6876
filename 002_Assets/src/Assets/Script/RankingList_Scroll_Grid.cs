/*
 * Recycles a fixed pool of ranking entry cards under an NGUI panel so that a longer list of
 * rankers can be scrolled through them. It uses the same row, slot and rotation arithmetic as the
 * mail grid. SetArray installs the cards, and RankingListSetting or RankingMergyListSetting supply
 * the rankers. SetFixDiff shifts the starting row by the player's own rank index times the cell
 * height. Each LateUpdate on a vertical grid measures the rows the clip region has moved, moves
 * one card per crossed row and calls InitUserInfo with the ranker for that row.
 */
using UnityEngine;
using System.Collections;

public class RankingList_Scroll_Grid : MonoBehaviour {

    /// <summary>
    /// Panel whose clip y divided by the cell height gives the current row.
    /// </summary>
    public UIPanel      m_Panel = null;

    private UIGrid      m_Grid = null;
    /// <summary>
    /// Row recorded at the end of the last LateUpdate, or the one set by SetFixDiff.
    /// </summary>
    private int         index = 0;

    private int         m_MaxCount = 0;
    private int         CardMaxCount = 0;
    private int         Rotation = 0;
    /// <summary>
    /// Offset of the player's own rank row in local units. It is subtracted from the clip y when
    /// the single-row cases compute the current row.
    /// </summary>
    private float       FixDiff = 0F;
    
    /// <summary>
    /// Card pool; a card's slot follows its row modulo m_MaxCount.
    /// </summary>
    ArrayList           m_Card_Array = new ArrayList();
    /// <summary>
    /// Rankers indexed by row; their count, CardMaxCount, limits which rows get a card.
    /// </summary>
    System.Collections.Generic.List<RankingManager.Ranker> m_RankingUserDto = new System.Collections.Generic.List<RankingManager.Ranker>();


 
    void Awake () 
	{
        m_Grid = GetComponent<UIGrid>();

        switch ( m_Grid.arrangement )
        {
            case UIGrid.Arrangement.Horizontal:    index = (int)(m_Panel.clipRange.x / m_Grid.cellWidth);      break;
            case UIGrid.Arrangement.Vertical:      index = (int)(m_Panel.clipRange.y / m_Grid.cellHeight);     break;
        }
    }

    /// <summary>
    /// Relies on m_Grid from Awake. With rank index 3 and cell height 100, FixDiff is 300, and a
    /// clip y of 0 gives index (0 - 300) / 100 = -3.
    /// </summary>
    public void SetFixDiff()
    {
        FixDiff = RankingManager.instance.GetMyRankIdx() * m_Grid.cellHeight;

        index = (int)((m_Panel.clipRange.y - FixDiff) / m_Grid.cellHeight);
    }

    void LateUpdate ()
	{
        if ( transform.childCount > 0 )
        {
            switch ( m_Grid.arrangement )
            {
                case UIGrid.Arrangement.Horizontal:     break;
                case UIGrid.Arrangement.Vertical:
                    {
                        // Rows moved since the last frame; negative values mean upward.
                        int i = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;                        

                        // Current row with FixDiff applied: cell height 100, clip y -200 and
                        // FixDiff 300 give (-200 - 300) / -100 = 5.
                        int j = (int)((m_Panel.clipRange.y - FixDiff) / -m_Grid.cellHeight);
                        int m = j;
                        int d = j;

                        // Upward jump of two or more rows. Each crossed row is filled, and once
                        // the row is 2 or more both the slot and the ranker index are row - 2.
                        if ( i < -1 )
                        {
                            int k = -i;
                            for ( int q = 0; q < k; ++q )
                            {
                                int v = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (k - (q + 1)));
                                int p = 2;
                                int l = v; 
                                int r = v;                                 
                                if ( v < 0 )
                                {
                                    l = -v; 
                                    r = -v; 
                                }

                                if (l >= 2)
                                {
                                    // Wraps the row into the pool; at an exact pass boundary
                                    // Rotation is lowered after it is used.
                                    if (l > m_MaxCount && (l - p) % m_MaxCount == 0)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                        --Rotation;                                        
                                    }
                                    else if(l > m_MaxCount)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                    }

                                    int CurPos = r - p;

                                    
                                    // Rows beyond the last ranker get no card.
                                    if ( CardMaxCount > r-p )
                                    {
                                        ( (GameObject)m_Card_Array[l-p] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (r-p), 0);
                                        ( (GameObject)m_Card_Array[l - p] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] );
                                    }
                                }
                                else
                                {
                                    int CurPos = r;
                                    if ( CardMaxCount > r )
                                    {
                                        ( (GameObject)m_Card_Array[l] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * r, 0);
                                        ( (GameObject)m_Card_Array[l] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] );
                                    }
                                }
                            }
                        }
                        else if( i < 0 )
                        {
                            // Single-row upward move, using the offset row j with its sign
                            // removed.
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

                                int CurPos = d - 2;
                                
                                if ( CardMaxCount > d-2 )
                                {
                                    ( (GameObject)m_Card_Array[m - 2] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (d - 2), 0);
                                    ( (GameObject)m_Card_Array[m - 2] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] );
                                }
                            }
                            else
                            {
                                int CurPos = d;
                                if ( CardMaxCount > d )
                                {
                                    ( (GameObject)m_Card_Array[m] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * d, 0);
                                    ( (GameObject)m_Card_Array[m] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] );
                                }
                            }
                        }
                        
                        //아래 스크롤------------------------------

                        if (i > 1)
                        {
                            // Downward jump of two or more rows: slot row - 3 moves to row
                            // m_MaxCount + row - 3, one pool length further down.
                            int k = i;
                            for ( int q = 0; q < k; ++q )
                            {
                                int v = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (k-(q+1)));
                                int p = 3;
                                int l = v; 
                                int r = v;                               
                                if ( v < 0 )
                                {
                                    l = -v;
                                    r = -v;
                                }

                                if (l >= 3)
                                {
                                    if (l >= m_MaxCount && (l - p) % m_MaxCount == 0)
                                    {
                                        Rotation = m / m_MaxCount;
                                        l = l - m_MaxCount * Rotation;
                                    }
                                    else if (l >= m_MaxCount)
                                    {
                                        l = l - m_MaxCount * Rotation;
                                    }

                                    int CurPos = m_MaxCount + (r-p);
                                    
                                    // Only rows that have a ranker are filled.
                                    if ( CardMaxCount > CurPos )
                                    {
                                        ( (GameObject)m_Card_Array[l-p] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (r-p)), 0);
                                        ( (GameObject)m_Card_Array[l - p] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] ); 
                                    }
                                }
                            }
                        }
                        else if ( i > 0 )
                        {
                            // Single-row downward move: with nine cards and m = 5, slot 2 moves to
                            // row 9 + 2 = 11 and shows ranker 11.
                            if ( j < 0 )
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

                                int CurPos = m_MaxCount + (d - 3);
                                if ( CardMaxCount > CurPos )
                                {
                                    ( (GameObject)m_Card_Array[m - 3] ).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (d - 3)), 0);
                                    ( (GameObject)m_Card_Array[m - 3] ).GetComponent<RankingUserInfo>().InitUserInfo( m_RankingUserDto[CurPos] ); 
                                }
                            }
                        }

                        // Records the unshifted row for the next frame.
                        index = (int)( -m_Panel.clipRange.y / m_Grid.cellHeight );
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Destroy_Card also empties the ranker list, so the ranker setting methods must be called
    /// after this one.
    /// </summary>
    public void SetArray( ArrayList ListInfo )
    {
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; i++)
        {
            m_Card_Array.Add(ListInfo[i]);
        }

        m_MaxCount = ListInfo.Count;
    }

    /// <summary>
    /// Resets the row and rotation, destroys every pooled card and empties the ranker list.
    /// </summary>
    public void Destroy_Card()
    {
        index = 0; 
        Rotation = 0;
        foreach (GameObject stat in m_Card_Array)
        {
            Destroy(stat);
        }
        m_Card_Array.Clear();

        m_RankingUserDto.Clear();
    }

    /// <summary>
    /// Replaces the held rankers with a copy of RankingList.
    /// </summary>
    public void RankingListSetting(System.Collections.Generic.List<RankingManager.Ranker> RankingList)
    {           
         m_RankingUserDto.Clear();

        for ( int i = 0; i < RankingList.Count; ++i )
        {
            m_RankingUserDto.Add(RankingList[i]);
        }

        CardMaxCount = m_RankingUserDto.Count;
    }

    /// <summary>
    /// Appends rankers to those already held, extending how far the list can scroll; the pool and
    /// the rotation are left unchanged.
    /// </summary>
    public void RankingMergyListSetting(System.Collections.Generic.List<RankingManager.Ranker> RankingList)
    {
        for ( int i = 0; i < RankingList.Count; ++i )
        {
            m_RankingUserDto.Add(RankingList[i]);
        }

        CardMaxCount = m_RankingUserDto.Count;
    }

}
