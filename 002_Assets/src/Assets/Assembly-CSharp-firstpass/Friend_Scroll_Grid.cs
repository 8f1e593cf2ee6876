/*
 * Recycles a fixed set of friend card objects in a vertical scroll grid, so a long friend list is
 * shown with only as many cards as SetArray supplies. SetArray hands over the card objects and
 * FriendSetting hands over the data. Each LateUpdate compares the panel's current row with the row
 * stored in index, and for every row crossed it moves one card to the row coming into view and
 * fills it from m_Friend_List. The card slot and the row are linked through the wrap count in
 * Rotation, so m_Card_Array is reused in array order as a ring. SetFriendPersent refreshes one
 * friend in place, and ReView removes a friend, either through a full rebuild or by reshuffling
 * data across the existing cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Friend_Scroll_Grid : MonoBehaviour
{
    /// <summary>
    /// Card GameObjects handed over by SetArray. Position in this list is the card's slot in the
    /// recycling ring, and m_MaxCount is its length.
    /// </summary>
    private ArrayList m_Card_Array = new ArrayList();
    /// <summary>
    /// Private copy of the data. Row n of the grid shows m_Friend_List[n], and CardMaxCount is its
    /// length.
    /// </summary>
    private List<FriendManager.FriendDto> m_Friend_List = new List<FriendManager.FriendDto>();

    public UIPanel m_Panel;
    /// <summary>
    /// Taken from the same GameObject in Awake. Its cellHeight sets the row pitch used in every
    /// position calculation.
    /// </summary>
    UIGrid m_Grid;

    /// <summary>
    /// Row the panel was at on the previous LateUpdate. The difference from the current row decides
    /// how many cards move and in which direction.
    /// </summary>
    int index;
    int m_MaxCount;
    int CardMaxCount;
    /// <summary>
    /// Wrap count of the card ring. Subtracting m_MaxCount * Rotation from a row gives the card
    /// slot for that row.
    /// </summary>
    int Rotation;
    /// <summary>
    /// Data index of the card filled most recently.
    /// </summary>
    int NowPos;
    /// <summary>
    /// Caches the grid and seeds index from the panel's clip offset for whichever arrangement the
    /// grid uses.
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
    void LateUpdate()
    {
        // There is nothing to recycle until the cards exist as children.
        if (transform.childCount > 0)
        {
            switch (m_Grid.arrangement)
            {
                case UIGrid.Arrangement.Horizontal:
                    // Horizontal grids are not recycled here; only the vertical case does any
                    // work.
                    break;
                case UIGrid.Arrangement.Vertical:
                    {
                        // tempIndex counts the rows crossed since the last frame. It is positive
                        // when -clipRange.y / cellHeight grew, toward higher rows, which sit lower
                        // because rows are placed at y = -cellHeight * row. It is negative when
                        // that value shrank.
                        int tempIndex = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;
                        // TotalPos is the current row. MaxPos later becomes the card slot, while
                        // MinPos stays the row.
                        int TotalPos = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
                        int MaxPos = TotalPos;
                        int MinPos = TotalPos;

                        // Several rows crossed toward lower rows in one frame. The one-row step is
                        // replayed for each row, from the farthest back to the current one, so
                        // Rotation changes in order.
                        if (tempIndex < -1)
                        {
                            for (int i = -tempIndex; i > 0; i--)
                            {
                                // Row handled in this step; a negative row is made positive just
                                // below.
                                int Pos = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (i - 1));
                                int CheckCount = 2;

                                int DestoryMax = Pos;
                                int DestoryMin = Pos;

                                if (Pos < 0)
                                {
                                    DestoryMax = -Pos;
                                    DestoryMin = -Pos;
                                }

                                // From row 2 on, the card two slots back is moved to row Pos - 2.
                                if (DestoryMax >= 2)
                                {
                                    // Wrap example with 12 cards and Rotation 1: at row 14, (14 -
                                    // 2) % 12 is 0, so the slot becomes 14 - 12 = 2. Card 0 is
                                    // then placed at row 12, and Rotation drops to 0 for the rows
                                    // before it.
                                    if (DestoryMax > m_MaxCount && (DestoryMax - CheckCount) % m_MaxCount == 0)
                                    {
                                        DestoryMax = DestoryMax - m_MaxCount * Rotation;
                                        Rotation = Rotation - 1;
                                    }
                                    else if (DestoryMax > m_MaxCount)
                                    {
                                        DestoryMax = DestoryMax - (m_MaxCount * Rotation);
                                    }
                                    NowPos = DestoryMin - CheckCount;
                                    // Rows at or past the end of the data leave the card where it
                                    // is.
                                    if (CardMaxCount > DestoryMin - CheckCount)
                                    {
                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).transform.localPosition
                                        = new Vector3(0, -m_Grid.cellHeight * (DestoryMin - CheckCount), 0);

                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                    }
                                }
                                else
                                {
                                    // For slots below 2, the card at slot MaxPos is placed at row
                                    // MinPos; both values come from TotalPos.
                                    NowPos = MinPos;
                                    if (CardMaxCount > MinPos)
                                    {
                                        (m_Card_Array[MaxPos] as GameObject).transform.localPosition
                                            = new Vector3(0, -m_Grid.cellHeight * MinPos, 0);

                                        (m_Card_Array[MaxPos] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                    }
                                }
                            }
                        }
                        else if (tempIndex < 0)
                        {
                            // One row crossed toward lower rows. The absolute row is used, so a
                            // negative clip offset maps to the same slots.
                            if (TotalPos < 0) { MaxPos = 0 - TotalPos; MinPos = -TotalPos; }

                            if (MaxPos >= 2)
                            {
                                if (MaxPos > m_MaxCount && (MaxPos - 2) % m_MaxCount == 0)
                                {
                                    MaxPos = MaxPos - m_MaxCount * Rotation;
                                    Rotation = Rotation - 1;
                                }
                                else if (MaxPos > m_MaxCount)
                                {
                                    MaxPos = MaxPos - (m_MaxCount * Rotation);
                                }

                                // The card two slots back moves to row MinPos - 2. For example,
                                // with 12 cards, Rotation 0 and row 5, card 3 goes to row 3.
                                NowPos = MinPos - 2;
                                if (CardMaxCount > MinPos - 2)
                                {
                                    (m_Card_Array[MaxPos - 2] as GameObject).transform.localPosition
                                        = new Vector3(0, -m_Grid.cellHeight * (MinPos - 2), 0);
                                    (m_Card_Array[MaxPos - 2] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                }
                            }
                            else
                            {
                                NowPos = MinPos;
                                if (CardMaxCount > MinPos)
                                {
                                    (m_Card_Array[MaxPos] as GameObject).transform.localPosition
                                        = new Vector3(0, -m_Grid.cellHeight * MinPos, 0);
                                    (m_Card_Array[MaxPos] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                }
                            }
                        }
                        // Rows crossed toward higher rows. Each step uses an offset of 3 and
                        // places the card m_MaxCount rows further on.
                        if (tempIndex > 1)
                        {
                            for (int i = tempIndex; i > 0; i--)
                            {

                                // Rows go from the oldest crossed up to the current one, so each
                                // wrap is met in order.
                                int Pos = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (i - 1));
                                int CheckCount = 3;

                                int DestoryMax = Pos;
                                int DestoryMin = Pos;

                                if (Pos < 0)
                                {
                                    DestoryMax = 0 - Pos;
                                    DestoryMin = 0 - Pos;
                                }

                                // Below row 3, no card moves in this direction.
                                if (DestoryMax >= 3)
                                {
                                    // At each wrap row (m_MaxCount + 3, 2 * m_MaxCount + 3, ...),
                                    // Rotation is set straight from the row rather than stepped by
                                    // one.
                                    if (DestoryMax >= m_MaxCount && (DestoryMax - CheckCount) % m_MaxCount == 0)
                                    {
                                        Rotation = DestoryMax / m_MaxCount;
                                        DestoryMax = DestoryMax - m_MaxCount * Rotation;
                                    }
                                    else if (DestoryMax >= m_MaxCount)
                                    {
                                        DestoryMax = DestoryMax - (m_MaxCount * Rotation);
                                    }

                                    // The target row is m_MaxCount rows past the card's slot. With
                                    // 12 cards at row 5, card 2 moves to row 14 and shows friend
                                    // 14.
                                    NowPos = m_MaxCount + DestoryMin - CheckCount;
                                    if (CardMaxCount > NowPos)
                                    {
                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).transform.localPosition
                                            = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + DestoryMin - CheckCount), 0);
                                        (m_Card_Array[DestoryMax - CheckCount] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                    }
                                }
                            }
                        }
                        else if (tempIndex > 0)
                        {
                            if (TotalPos < 0) { MaxPos = 0 - TotalPos; MinPos = -TotalPos; }

                            if (MaxPos >= 3)
                            {
                                // With 12 cards at row 15, (15 - 3) % 12 is 0, so Rotation becomes
                                // 1 and the slot is 3. Card 0 then moves to row 24.
                                if (MaxPos >= m_MaxCount && (MaxPos - 3) % m_MaxCount == 0)
                                {
                                    Rotation = MaxPos / m_MaxCount;
                                    MaxPos = MaxPos - m_MaxCount * Rotation;
                                }
                                else if (MaxPos >= m_MaxCount)
                                {
                                    MaxPos = MaxPos - (m_MaxCount * Rotation);
                                }
                                NowPos = m_MaxCount + MinPos - 3;

                                if (CardMaxCount > NowPos)
                                {
                                    (m_Card_Array[MaxPos - 3] as GameObject).transform.localPosition
                                        = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + MinPos - 3), 0);
                                    (m_Card_Array[MaxPos - 3] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[NowPos]);
                                }
                            }
                        }
                        // Stores the current row, so the next frame only handles rows crossed
                        // after this one.
                        index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
                    }
                    break;            
            }
        }
    }
    /// <summary>
    /// Replaces the cards. The old ones are destroyed and the counters reset before the new cards
    /// are copied in, so their array order becomes the ring order.
    /// </summary>
    public void SetArray(ArrayList ListInfo)
    {
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; i++)
        { m_Card_Array.Add(ListInfo[i]); }
        m_MaxCount = ListInfo.Count;
    }
    private void Destroy_Card()
    {
        // Counters go back to 0 so the ring starts over. Unity's Destroy only takes effect at the
        // end of the frame.
        index = 0; Rotation = 0; NowPos = 0;
        foreach (GameObject obj in m_Card_Array)
            Destroy(obj);
        m_Card_Array.Clear();
    }
    /// <summary>
    /// Copies the list, so later changes to the caller's list do not reach the cards. CardMaxCount
    /// bounds every data lookup in LateUpdate.
    /// </summary>
    public void FriendSetting( List<FriendManager.FriendDto> FriendList )
    {
        m_Friend_List.Clear();
        for (int i = 0; i < FriendList.Count; i++)
        {
            m_Friend_List.Add(FriendList[i]);
        }
        CardMaxCount = m_Friend_List.Count;
    }

    /// <summary>
    /// Pushes updated data for one user. Every card showing that iUserId is refreshed, and every
    /// matching list entry is replaced, so recycled cards pick up the new data too.
    /// </summary>
    public void SetFriendPersent(FriendManager.FriendDto FriendList)
    {
        for (int i = 0; i < m_Card_Array.Count; i++)
        {
            if ((m_Card_Array[i] as GameObject).GetComponent<Friend_Card>().m_Friend_List.iUserId == FriendList.iUserId)
            {
                (m_Card_Array[i] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(FriendList);
            }
        }

        for (int i = 0; i < m_Friend_List.Count; i++)
        {
            if (m_Friend_List[i].iUserId == FriendList.iUserId)
            {
                m_Friend_List[i] = FriendList;
            }
        }
    }

    //리스트에서 유저가 삭제될때 호출되는 함수.
    public void ReView( long UserID )
    {
        //etConfig.FriendList.Count 가 10개 이하라면 스크롤 없음 화면 밖으로 나가서 삭제될일이 없기때문에 
        if(CardMaxCount <= 10)
        {
           // Short lists are rebuilt from scratch through the scroll managers instead of being
           // reshuffled, and m_Friend_List is not touched here.
           Game_Ui_Controller.instance.Reset_Friend_Scroll();
           Total_Scroll_Manager.instance.Destroy_Card();
           Total_Scroll_Manager.instance.Create_Friend_List_Scroll_Frame();        
        }
        //10개 이상이면 스클로할수 있는 상태.
        else
        {
            //지워야할 카드의 배열 포지션.
            int RomoveIndex = -1;
            int BottomIndex = -1;
            int TopIndex = -1;
            int MaxDataIndex = -1;
            int MinDataIndex = -1;
            //배열 포지션의 Y 값중 가장 큰 Y값을 가진 배열의 포지션 저장.
            float TopY = (m_Card_Array[0] as GameObject).gameObject.transform.localPosition.y;
            //배열 포지션의 Y 값중 가장 작은 Y값을 가진 배열의 포지션 저장.
            float BottomY = (m_Card_Array[0] as GameObject).gameObject.transform.localPosition.y;
            // Scans card y positions. The lowest y (highest row, at the bottom) goes to
            // MinDataIndex and the highest y goes to MaxDataIndex; with equal y, the later card
            // wins.
            for (int i = 0; i < m_Card_Array.Count; i++)
            {
                if (BottomY >= (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.y)
                {
                    BottomY = (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.y;
                    MinDataIndex = i;
                }

                if (TopY <= (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.y)
                {
                    TopY = (m_Card_Array[i] as GameObject).gameObject.transform.localPosition.y;
                    MaxDataIndex = i;
                }
            }

            //리스트 배열에서 리스트 포지션을 찾아 저장해준다. 이제 모든 포지션값은 리스트 포지션이 됨 배열포지션이 아님
            for (int i = 0; i < m_Friend_List.Count; i++)
            {
                // TopIndex ends as the data index shown by the lowest card, and BottomIndex as the
                // one shown by the highest card. UserID is expected to be in the list; otherwise
                // RomoveIndex stays -1.
                if (m_Friend_List[i].iUserId == UserID)
                {
                    RomoveIndex = i;
                }

                if ((m_Card_Array[MinDataIndex] as GameObject).GetComponent<Friend_Card>().m_Friend_List.iUserId
                    == m_Friend_List[i].iUserId)
                {
                    TopIndex = i;
                }

                if ((m_Card_Array[MaxDataIndex] as GameObject).GetComponent<Friend_Card>().m_Friend_List.iUserId
                    == m_Friend_List[i].iUserId)
                {
                    BottomIndex = i;
                }
            }

            //만약에 아래에 더이상 나타낼게 없는상태라면 GriDINdex를 틱기고 새로운 영웅을 나타낸다.
            if (m_Friend_List.Count - (TopIndex + 1) <= 0)
            {
                // The lowest card already shows the last friend, so nothing can slide up from
                // below. The panel moves down one cell, its scroll value rises by one cell, and
                // index is lowered by one to match the shifted view.
                float TempScrollPos = Ui_Link.instance.m_Game_Friend_Scroll_Panel.transform.localPosition.y - gameObject.GetComponent<UIGrid>().cellHeight;
                float TemlPanelPos = Ui_Link.instance.m_Game_Friend_Scroll_Panel.GetComponent<UIPanel>().Get_Scroll_Pos_Y() + gameObject.GetComponent<UIGrid>().cellHeight;
                Ui_Link.instance.m_Game_Friend_Scroll_Panel.transform.localPosition = new Vector3(0, TempScrollPos, 0);
                Ui_Link.instance.m_Game_Friend_Scroll_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(TemlPanelPos);
                index = index - 1;

                int Maxposition = (int)(-Ui_Link.instance.m_Game_Friend_Scroll_Panel.transform.localPosition.y / gameObject.GetComponent<UIGrid>().cellHeight);
                if (Maxposition < 0) { Maxposition = -Maxposition; }

                // Same wrap test as the one-row step back in LateUpdate ((row - 2) % m_MaxCount ==
                // 0), applied to the row after the shift so Rotation stays in step.
                if (Maxposition + 1 >= m_MaxCount && (Maxposition + 1 - 2) % m_MaxCount == 0)
                {
                    Rotation = Rotation - 1;
                }
            }

            //돌면서 배열을 재수정해준다.
            for (int i = 0; i < m_Card_Array.Count; i++)
            {
                // Cards are walked in ring order from the top card (MaxDataIndex, wrapping past
                // the array end). Each gets the next friend from BottomIndex on, skipping
                // RomoveIndex.
                int tempBottomIndex = 0;
                int tempTopIndex = 0;

                if (m_Friend_List.Count - (TopIndex + 1) <= 0)
                {
                    tempBottomIndex = BottomIndex + i;
                    if (tempBottomIndex >= RomoveIndex) { tempBottomIndex = BottomIndex + i + 1; }

                    tempTopIndex = i + MaxDataIndex;
                    if (tempTopIndex >= m_Card_Array.Count) { tempTopIndex = (i + MaxDataIndex) - m_Card_Array.Count; }

                    // In this case the ring reaches the bottom card last; it moves one cell above
                    // the top card and gets friend BottomIndex - 1. Example: 12 cards show friends
                    // 8 to 19 of 20 and friend 10 is removed. The cards get 8, 9, 11 ... 19, and
                    // the bottom card moves to the top with friend 7.
                    if (tempTopIndex == MinDataIndex)
                    {
                        float TempY = (m_Card_Array[MaxDataIndex] as GameObject).gameObject.transform.localPosition.y + gameObject.GetComponent<UIGrid>().cellHeight;
                        (m_Card_Array[MinDataIndex] as GameObject).gameObject.transform.localPosition = new Vector3((m_Card_Array[MaxDataIndex] as GameObject).gameObject.transform.localPosition.x, TempY, (m_Card_Array[MaxDataIndex] as GameObject).gameObject.transform.localPosition.z);
                        tempBottomIndex = BottomIndex - 1;
                    }
                }
                else
                {
                    // Otherwise the data below fills the gap. For example, with friends 3 to 14
                    // shown and 5 removed, the cards get 3, 4, 6 ... 15.
                    tempBottomIndex = BottomIndex + i;
                    if (tempBottomIndex >= RomoveIndex) { tempBottomIndex = BottomIndex + i + 1; }

                    tempTopIndex = i + MaxDataIndex;
                    if (tempTopIndex >= m_Card_Array.Count) { tempTopIndex = (i + MaxDataIndex) - m_Card_Array.Count; }
                }

                (m_Card_Array[tempTopIndex] as GameObject).GetComponent<Friend_Card>().SetFriendInfo(m_Friend_List[tempBottomIndex]);
            }
            //한번 돌아서 정보를 갱신하고 이제 쓰지않는 배열 포지션과 리스트 정보를 지워준다.

            NowPos = NowPos - 1;
            // Removal comes after the loop because the loop reads m_Friend_List by the old
            // indices. Afterwards the shown friends are consecutive again (7 to 18 in the example
            // above).
            m_Friend_List.RemoveAt(RomoveIndex);
            CardMaxCount = m_Friend_List.Count;
        }
    }
}
