/*
 * Lets a horizontal NGUI grid scroll through a long friend-hero list using only as many card
 * objects as SetArray supplies, by moving each card into a newly reached cell. SetArray hands over
 * the card pool, FriendSetting loads the entries and their count, and EquipSetting loads the arena
 * slot that marks the equipped entry; LateUpdate reads all three. Each frame LateUpdate turns the
 * panel's clip offset into a cell number and compares it with the one stored in index. For each
 * cell crossed it may move one pooled card to a new x position and fill it through
 * Hero_Card.SetSettingArenaFriendInfo. Rotation counts how far the pool has wrapped, and all four
 * movement branches share it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Setting_Friend_Arena_Scroll_Grid : MonoBehaviour 
{
    //스크롤 Panel
    public UIPanel m_Panel;

    //UIGrid
    private UIGrid m_Grid;

    /// <summary>
    /// Cell number read on the previous frame. LateUpdate subtracts it from the current cell number
    /// to learn how many cells were crossed, then overwrites it. Awake seeds it and Destroy_Card
    /// resets it to 0.
    /// </summary>
    private int index;

    //Array 최대 맥스
    private int m_MaxCount;

    /// <summary>
    /// Entry count from FriendSetting. Every branch of LateUpdate checks that the computed entry
    /// number is below it, so cells past the end of the list move no card.
    /// </summary>
    private int CardMaxCount;

    //몇번째를 셋팅했느냐?
    private int Rotation = 0;

    //저장할 몬스터 카드 Array
    private ArrayList m_Card_Array = new ArrayList();

    //Scroll에 셋팅시킬 정보
    private List<FriendManager.TotalFriendHeroInfo> TotalFriendHeroList = new List<FriendManager.TotalFriendHeroInfo>();

    //장착중인 캐릭터 정보
    private Total_Scroll_Manager.EquipUnitSlot m_Friend_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();

    /// <summary>
    /// Reads m_Panel, so the inspector reference must be set before this runs. Seeding index with
    /// the starting cell keeps the first LateUpdate from treating the initial offset as a move.
    /// Only a horizontal grid is handled; otherwise index stays 0 and LateUpdate does nothing.
    /// </summary>
    void Awake() 
    {
        m_Grid = GetComponent<UIGrid>();
        switch (m_Grid.arrangement)
        {
            case UIGrid.Arrangement.Horizontal:
                // Dividing by the negated cell width gives whole cells with the sign flipped:
                // cellWidth 200 and clipRange.x -650 give 3.25, truncated to cell 3.
                index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// pos is the signed number of cells crossed since the last frame. Below -1 and above 1, every
    /// crossed cell is walked in a loop. Exactly -1 or 1 handles only the current cell, and 0 only
    /// refreshes index. Negative pos uses an offset of 3 and adds m_MaxCount to the entry number;
    /// positive pos uses an offset of 2 and no pool offset.
    /// </summary>
    void LateUpdate()
    {
        if (transform.childCount > 0)
        {
            switch (m_Grid.arrangement)
            {
                case UIGrid.Arrangement.Horizontal:
                    //x좌표 저장
                    int pos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
                    //현재 위치한 x좌표
                    int clipPos = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                    // In the one-cell branches, sortNum ends as the pool index and sortPos stays
                    // the cell number used for the entry and the x position.
                    int sortNum = clipPos;
                    int sortPos = clipPos;
                    //오른쪽으로 움직이는 상황
                    if (pos < -1)
                    {
                        int count = -pos;
                        for (int loop = 0; loop < count; loop++)
                        {
                            // Visits the crossed cells from the one next to the old position down
                            // to the current one. Going from index 10 to 7 gives pos -3 and
                            // tmpCalc 9, 8, 7.
                            int tmpCalc = (int)((m_Panel.clipRange.x / -m_Grid.cellWidth) + count - (loop + 1));
                            //-3~3번째 좌표로 꺼내줘야하기 때문에
                            int Rest = 3;
                            // Both copies take the cell's magnitude; tem is then reduced to a pool
                            // index while trueLoc keeps the cell number. Cells 0 to 2 in this
                            // direction move no card.
                            int tem = tmpCalc;
                            int trueLoc = tmpCalc;
                            //-가 있다면 -를 없애준다
                            if (tmpCalc < 0)
                            {
                                tem = -tmpCalc;
                                trueLoc = -tmpCalc;
                            }
                            //-3~3이 아니라면
                            if (tem > 2)
                            {
                                //array보다 크면서 -3이 m_MaxCount로 나눠떨어진다면 최대치
                                if (tem > m_MaxCount && ((tem - Rest) % m_MaxCount) == 0)
                                {
                                    // Wrap step with m_MaxCount 6: cell 9 passes 9 > 6 and (9 - 3)
                                    // % 6 == 0, so Rotation rises from 0 to 1 before use, tem
                                    // becomes 3 and pool index 0 is taken. Cell 10 then goes to
                                    // the branch below: tem is 4, pool index 1.
                                    Rotation++;
                                    tem -= m_MaxCount * Rotation;
                                }
                                //array가 커졌고 -3이 나눠떨어지지 않는다면
                                else if (tem > m_MaxCount)
                                {
                                    // Between wrap points, the Rotation already counted is reused;
                                    // a cell of m_MaxCount or less skips both steps.
                                    tem -= m_MaxCount * Rotation;
                                }
                                //FriendHeroList에 들어잇는 순서대로 꺼내오기 위해
                                int friendNum = m_MaxCount + trueLoc - Rest;
                                if (CardMaxCount > (m_MaxCount + (trueLoc - Rest)))
                                {
                                    ((GameObject)m_Card_Array[tem - Rest]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (trueLoc - Rest)), 0, 0);
                                    // The data goes onto the Hero_Card under the frame that
                                    // Card_Resize returns, not onto the pooled object itself.
                                    GameObject eTempF = ((GameObject)m_Card_Array[tem - Rest]).GetComponent<Card_Resize>().GetCardFrame();

                                    // True only when the arena slot matches both the unit id and
                                    // the user id. FRIEND entries are compared through
                                    // m_FriendList, and any other unit type through
                                    // m_AdventurerList.
                                    bool bEquipInfo = false;
                                    if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                    {
                                        if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                        {
                                            bEquipInfo = true;
                                        }
                                    }
                                    else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }

                                    eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                                }
                            }
                        }
                    }
                    //왼쪽으로 움직이는 상황
                    else if (pos < 0)
                    {
                        //0을 기준으로 반대였기 때문에
                        if (clipPos < 0)
                        {
                            // A negative cell is mirrored to positive, the same as the magnitude
                            // taken in the loop above.
                            sortNum = -clipPos;
                            sortPos = -clipPos;
                        }
                        //0을 기준으로 minus 3는 반대로 수동으로 계산
                        //3이하가된다면 Array안에 정보로 셋팅
                        if (sortNum > 2)
                        {
                            //변경된게 없다면 Rotation을 reset시킬 수 없고
                            // -3이 m_MaxCount로 나누어졌을 때
                            if (sortNum > m_MaxCount && ((sortNum - 3) % m_MaxCount) == 0)
                            {
                                // The same wrap test is applied to the current cell only, so a
                                // one-cell move raises Rotation by at most one.
                                Rotation++;
                                sortNum -= m_MaxCount * Rotation;
                            }
                            // -3이 m_MaxCount로 나누어지지 않을 때
                            else if (sortNum > m_MaxCount)
                            {
                                sortNum -= m_MaxCount * Rotation;
                            }
                            // Same layout as the loop: entry m_MaxCount + cell - 3 goes into
                            // pooled card sortNum - 3 after wrapping.
                            int friendNum = m_MaxCount + sortPos - 3;
                            if (CardMaxCount > (m_MaxCount + (sortPos - 3)))
                            {
                                ((GameObject)m_Card_Array[sortNum - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (sortPos - 3)), 0, 0);
                                GameObject eTempF = ((GameObject)m_Card_Array[sortNum - 3]).GetComponent<Card_Resize>().GetCardFrame();

                                bool bEquipInfo = false;
                                if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                {
                                    if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }
                                }
                                else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                {
                                    bEquipInfo = true;
                                }

                                eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                            }
                        }
                    }
                    // A separate if is enough, because pos cannot be both negative and positive,
                    // so at most one branch runs per frame.
                    if (pos > 1)
                    {
                        int count = pos;
                        for (int loop = 0; loop < count; loop++)
                        {
                            // Visits the crossed cells from the first up to the current one. Going
                            // from index 3 to 6 gives pos 3 and tmpCalc 4, 5, 6.
                            int tmpCalc = (int)((m_Panel.clipRange.x / -m_Grid.cellWidth) - (count - (loop + 1)));
                            //-3~3이 아닌 -2~2번째 좌표로 꺼내줘야하기 때문에
                            int Rest = 2;
                            int tem = tmpCalc;
                            int trueLoc = tmpCalc;
                            //-가 있다면 -를 없애준다
                            if (tmpCalc < 0)
                            {
                                tem = -tmpCalc;
                                trueLoc = -tmpCalc;
                            }
                            //-2~2가 아니라면
                            if (tem >= 2)
                            {
                                //array보다 크면서 -2가 m_MaxCount로 나눠떨어진다면 최대치
                                if (tem >= m_MaxCount && ((tem - Rest) % m_MaxCount) == 0)
                                {
                                    // Mirror of the forward wrap: tem is reduced with the current
                                    // Rotation first, and Rotation drops afterwards. With
                                    // m_MaxCount 6 and Rotation 1, cell 8 passes 8 >= 6 and (8 -
                                    // 2) % 6 == 0, so tem is 2, pool index 0 is used, and Rotation
                                    // returns to 0.
                                    tem -= m_MaxCount * Rotation;
                                    Rotation--;
                                }
                                //array가 커졌고 -2이 나눠떨어지지 않는다면
                                else if (tem >= m_MaxCount)
                                {
                                    tem -= m_MaxCount * Rotation;
                                }
                                // No pool offset on this side. With m_MaxCount 6, cell 5 reads
                                // entry 3 into pooled card 3, placed at 3 cell widths.
                                int friendNum = trueLoc - Rest;
                                if (CardMaxCount > (trueLoc - Rest))
                                {
                                    ((GameObject)m_Card_Array[tem - Rest]).transform.localPosition = new Vector3(m_Grid.cellWidth * (trueLoc - Rest), 0, 0);
                                    GameObject eTempF = ((GameObject)m_Card_Array[tem - Rest]).GetComponent<Card_Resize>().GetCardFrame();

                                    bool bEquipInfo = false;
                                    if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                    {
                                        if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                        {
                                            bEquipInfo = true;
                                        }
                                    }
                                    else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }

                                    eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                                }
                            }
                            else
                            {
                                // For cells 0 and 1, one number serves as entry, pooled card and
                                // position, since taking 2 off would give an index below 0.
                                int friendNum = trueLoc;
                                if (CardMaxCount > (trueLoc))
                                {
                                    ((GameObject)m_Card_Array[tem]).transform.localPosition = new Vector3(m_Grid.cellWidth * trueLoc, 0, 0);
                                    GameObject eTempF = ((GameObject)m_Card_Array[tem]).GetComponent<Card_Resize>().GetCardFrame();

                                    bool bEquipInfo = false;
                                    if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                    {
                                        if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                        {
                                            bEquipInfo = true;
                                        }
                                    }
                                    else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }

                                    eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                                }
                            }
                        }
                    }
                    else if (pos > 0)
                    {
                        //0을 기준으로 반대였기 때문에
                        if (clipPos < 0)
                        {
                            sortNum = -clipPos;
                            sortPos = -clipPos;
                        }
                        //0을 기준으로 minus 2는 반대로 수동으로 계산
                        //2이하가된다면 Array안에 정보로 셋팅
                        if (sortNum >= 2)
                        {
                            //변경된게 없다면 Rotation을 reset시킬 수 없고
                            // -2가 m_MaxCount로 나누어졌을 때
                            if (sortNum >= m_MaxCount && ((sortNum - 2) % m_MaxCount) == 0)
                            {
                                // One-cell unwrap: the reduction uses the Rotation counted so far,
                                // then Rotation falls by one.
                                sortNum -= m_MaxCount * Rotation;
                                Rotation--;
                            }
                            // -2가 m_MaxCount로 나누어지지 않을 때
                            else if (sortNum >= m_MaxCount)
                            {
                                sortNum -= m_MaxCount * Rotation;
                            }
                            // The entry and the x position are cell - 2, and the pooled card is
                            // sortNum - 2 after unwrapping.
                            int friendNum = sortPos - 2;
                            if (CardMaxCount > sortPos - 2)
                            {
                                ((GameObject)m_Card_Array[sortNum - 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (sortPos - 2), 0, 0);
                                GameObject eTempF = ((GameObject)m_Card_Array[sortNum - 2]).GetComponent<Card_Resize>().GetCardFrame();

                                bool bEquipInfo = false;
                                if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                {
                                    if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }
                                }
                                else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                {
                                    bEquipInfo = true;
                                }

                                eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                            }
                        }
                        else
                        {
                            // When the current cell is below 2, it is used unshifted for entry,
                            // card and position.
                            int friendNum = sortPos;
                            if (CardMaxCount > sortPos)
                            {
                                ((GameObject)m_Card_Array[sortNum]).transform.localPosition = new Vector3(m_Grid.cellWidth * sortPos, 0, 0);
                                GameObject eTempF = ((GameObject)m_Card_Array[sortNum]).GetComponent<Card_Resize>().GetCardFrame();

                                bool bEquipInfo = false;
                                if (TotalFriendHeroList[friendNum].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND)
                                {
                                    if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_FriendList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_FriendList.iUserId)
                                    {
                                        bEquipInfo = true;
                                    }
                                }
                                else if (m_Friend_Equip_Info.UnitInfo.iStaticUnitId == TotalFriendHeroList[friendNum].m_AdventurerList.unit.iStaticUnitId && m_Friend_Equip_Info.lAllies_User_Id == TotalFriendHeroList[friendNum].m_AdventurerList.iUserId)
                                {
                                    bEquipInfo = true;
                                }

                                eTempF.GetComponent<Hero_Card>().SetSettingArenaFriendInfo(TotalFriendHeroList[friendNum], bEquipInfo);
                            }
                        }
                    }
                    // Stored after every branch, including when pos is 0, so the next frame counts
                    // only the cells crossed from here.
                    index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
                    break;
                default:
                    break;
            }
        }
    }

    //Array저장
    public void SetArray(ArrayList ListInfo)
    {
        // Destroys the previous pool and zeroes index and Rotation, so wrap counting restarts with
        // the new cards.
        Destroy_Card();
        for (int i = 0; i < ListInfo.Count; i++)
        {
            // Every element is later cast to GameObject, so the list must hold only GameObjects.
            // The count stored below is the modulus of the wrap tests and must be above 0 before
            // LateUpdate reaches cell 2 or beyond.
            m_Card_Array.Add(ListInfo[i]);
        }
        // Array갯수 저장( 몆개씩 Loop를 돌릴건지 체크 )
        m_MaxCount = ListInfo.Count;
    }

    /// <summary>
    /// Because index goes back to 0, the next LateUpdate measures movement from cell 0, not from
    /// where the panel currently is.
    /// </summary>
    void Destroy_Card()
    {
        index = 0;
        Rotation = 0;
        foreach (GameObject tempItem in m_Card_Array)
        {
            Destroy(tempItem);
        }
        m_Card_Array.Clear();
    }

    //Scroll에 셋팅할 친구정보 setting
    public void FriendSetting()
    {
        // Clear empties the list the field held before; after the first call, that is the list the
        // previous GetTotalFriendHeroList call returned.
        TotalFriendHeroList.Clear();
        TotalFriendHeroList = FriendManager.instance.GetTotalFriendHeroList();
        // This count is the bound that LateUpdate checks every computed entry number against.
        CardMaxCount = TotalFriendHeroList.Count;
    }

    //장착한 카드 정보 전보
    public void EquipSetting()
    {
        // The arena's equipped unit, fetched here, is what each equip check in LateUpdate compares
        // entries with.
        m_Friend_Equip_Info = Total_Scroll_Manager.instance.GetArenaUnitEquipList();
    }
}
