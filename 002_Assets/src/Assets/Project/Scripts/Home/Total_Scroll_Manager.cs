/*
 * Builds the horizontally scrolling NGUI card lists used on the hero, second-hero arena and friend
 * arena setting screens, and records which hero, extra arena heroes, friend or units are currently
 * equipped. Each Create_ method reads unit data from ArmyManager or FriendManager, makes at most
 * nine cards, marks the ones that match the current equip records, and passes the shared
 * m_Card_Array to the grid component. The Set_ methods change those records (m_Hero_Equip_Info,
 * m_Arena_Hero_Equip_InfoList, m_Alliance_Equip_Info, m_Arena_Friend_Equip_Info,
 * m_Unit_Equip_InfoList). Where the GameStateManager state allows, they then redraw the grid and
 * the equip images. That redraw always destroys the old equip images before building the new equip
 * frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Total_Scroll_Manager : MonoBehaviour
{
    /// <summary>
    /// Fills the second-hero arena grid with cards for every owned hero except the one in
    /// m_Hero_Equip_Info. Cards already in m_Arena_Hero_Equip_InfoList are marked selected.
    /// </summary>
    public void Create_Setting_Arena_Second_Hero_Scroll_Frame( int Tab )
    {
        Hide_Panel();
        m_obj_Setting_Second_Hero_Arena_Frame.gameObject.SetActive( true );

        // Collects only the candidate heroes; the loop below filters the full army list into it.
        List<ArmyManager.UnitDto> Hero_list = new List<ArmyManager.UnitDto>();

        List<ArmyManager.UnitDto> list = ArmyManager.instance.GetArmyUnitList();

        // Sorts the list returned by GetArmyUnitList in place, so the cards appear in HeroSort
        // order.
        list.Sort( SortingManager.instance.HeroSort );//啅什 採昔社稽 舛痕

        for ( int i = 0; i < list.Count; i++ )
        {
            UnitTable t_Table = TableManager.instance.GetUnitTableOnStaticId( list[i].iStaticUnitId );
            // Hero status comes from the static unit table, not from the UnitDto. Units whose
            // table row has bHero other than 1 get no card.
            if ( t_Table.bHero == 1 )//政採昔析 井置
            {
                // The main equipped hero is left out by instance id (iUnitId), so other copies of
                // the same static unit still appear.
                if ( m_Hero_Equip_Info.UnitInfo.iUnitId != list[i].iUnitId )//鍵朕舛廃 政採昔澗 薦君 稽車走 省惟虞
                {
                    Hero_list.Add( list[i] );
                }
            }
        }

        // No more than nine cards are built. With 14 heroes, Slot_Count is 9 and heroes 10 to 14
        // in sort order get no card here.
        int Slot_Count = Hero_list.Count;
        if ( Slot_Count > 9 )
        {
            Slot_Count = 9;
        }
        for ( int i = 0; i < Slot_Count; i++ )
        {
            // Cards sit 270 units apart along the grid's local x axis, so the card at i = 3 is at
            // x = 810.
            Vector3 v3_pos = new Vector3( i * 270.0f, 0.0f, 0.0f );

            GameObject Origin_Card = Ui_Link.instance.m_Card_Resize;
            // The card is instantiated first and parented afterwards. Setting transform.parent
            // keeps the world transform, so the local position, scale and rotation are set again
            // after parenting, taking scale and rotation from the template.
            GameObject obj = Instantiate( Origin_Card, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            obj.transform.parent = m_obj_Setting_Second_Hero_Arena_Grid.transform;
            obj.transform.localPosition = v3_pos;
            obj.transform.localScale = Origin_Card.gameObject.transform.localScale;
            obj.transform.localRotation = Origin_Card.gameObject.transform.localRotation;
            GameObject ScaleFrame = obj.GetComponent<Card_Resize>().GetScaleFrame();

            // The hero item is nested inside the card's scale frame and copies the template's own
            // local transform, so it keeps its layout within the frame.
            GameObject Item = Instantiate( r_Hero_Scroll_Item, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            Item.transform.parent = ScaleFrame.transform;
            Item.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            Item.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            Item.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            // This call and Hero_Card.SetCardFrame below link the card and its item in both
            // directions.
            obj.GetComponent<Card_Resize>().SetCardFrame( Item );

            bool Select_Active = false;

            // A hero counts as selected only when some arena entry matches both its static unit id
            // and its instance id.
            for ( int i2 = 0; i2 < m_Arena_Hero_Equip_InfoList.Count; i2++ )
            {
                if ( m_Arena_Hero_Equip_InfoList[i2].UnitInfo.iStaticUnitId == Hero_list[i].iStaticUnitId )
                {
                    if ( m_Arena_Hero_Equip_InfoList[i2].UnitInfo.iUnitId == Hero_list[i].iUnitId )
                    {
                        Select_Active = true;
                    }
                }
            }

            GameObject origin_Frame = Item.GetComponent<Hero_Card>().m_Script_Setting_Arena_Hero;
            // Points the item's NGUI drag handler at this frame's panel, so dragging a card
            // scrolls the list.
            origin_Frame.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Second_Hero_Arena_Frame.GetComponent<UIPanel>();

            Item.GetComponent<Hero_Card>().SetCardFrame( obj );
            Item.GetComponent<Hero_Card>().SetSettingArenaSecondHeroInfo( Hero_list[i], Select_Active );

            // Cards are appended to the shared m_Card_Array, which this method does not empty.
            m_Card_Array.Add( obj );
        }

        // The grid is set up only after every card exists, so SetArray receives the full card
        // list.
        m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().SetArray( m_Card_Array );
        m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().HeroSetting();

        // Dragging is turned on only when there are more cards than m_iScroll_Drag_Enable_Count.
        // If the count is equal or lower, the panel stays fixed.
        if ( Slot_Count > m_iScroll_Drag_Enable_Count )
        {
            m_obj_Setting_Second_Hero_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = true;
        }
        else
        {
            m_obj_Setting_Second_Hero_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = false;
        }

    }

    /// <summary>
    /// Fills the hero setting grid so that the equipped main hero, if owned, comes first. All other
    /// heroes follow in HeroSort order.
    /// </summary>
    public void Create_Setting_Hero_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Hero_Frame.gameObject.SetActive( true );
        List<ArmyManager.UnitDto> Hero_list = new List<ArmyManager.UnitDto>();

        List<ArmyManager.UnitDto> list = ArmyManager.instance.GetArmyUnitList();

        list.Sort( SortingManager.instance.HeroSort );//啅什 採昔社稽 舛痕

        // First pass: adds only the hero whose static id and instance id both match
        // m_Hero_Equip_Info.
        for ( int i = 0; i < list.Count; i++ )
        {
            UnitTable t_Table = TableManager.instance.GetUnitTableOnStaticId( list[i].iStaticUnitId );
            if ( t_Table.bHero == 1 )//政採昔析 井置
            {
                if ( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == list[i].iStaticUnitId )
                {
                    if ( m_Hero_Equip_Info.UnitInfo.iUnitId == list[i].iUnitId )
                    {
                        Hero_list.Add( list[i] );
                    }
                }
            }
        }
        // Second pass: adds every other hero and skips the one already added. With sorted heroes
        // A, B, C and B equipped, Hero_list becomes B, A, C.
        for ( int i = 0; i < list.Count; i++ )
        {
            UnitTable t_Table = TableManager.instance.GetUnitTableOnStaticId( list[i].iStaticUnitId );
            if ( t_Table.bHero == 1 )//政採昔析 井置
            {
                if ( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == list[i].iStaticUnitId )
                {
                    if ( m_Hero_Equip_Info.UnitInfo.iUnitId == list[i].iUnitId )
                    {
                        continue;
                    }
                }
                Hero_list.Add( list[i] );
            }
        }

        // Because the equipped hero is placed first, it always keeps its card when the list is cut
        // to nine.
        int Slot_Count = Hero_list.Count;
        if ( Slot_Count > 9 )
        {
            Slot_Count = 9;
        }
        for ( int i = 0; i < Slot_Count; i++ )
        {
            Vector3 v3_pos = new Vector3( i * 270.0f, 0.0f, 0.0f );

            GameObject Origin_Card = Ui_Link.instance.m_Card_Resize;
            GameObject obj = Instantiate( Origin_Card, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            obj.transform.parent = m_obj_Setting_Hero_Grid.transform;
            obj.transform.localPosition = v3_pos;
            obj.transform.localScale = Origin_Card.gameObject.transform.localScale;
            obj.transform.localRotation = Origin_Card.gameObject.transform.localRotation;
            GameObject ScaleFrame = obj.GetComponent<Card_Resize>().GetScaleFrame();

            GameObject Item = Instantiate( r_Hero_Scroll_Item, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            Item.transform.parent = ScaleFrame.transform;
            Item.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            Item.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            Item.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            obj.GetComponent<Card_Resize>().SetCardFrame( Item );

            bool Select_Active = false;
            // Only the equipped main hero is shown as selected; in practice that is the card at
            // index 0.
            if ( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == Hero_list[i].iStaticUnitId )
            {
                if ( m_Hero_Equip_Info.UnitInfo.iUnitId == Hero_list[i].iUnitId )
                {
                    Select_Active = true;
                }
            }

            // This screen uses the item's m_Script_Setting_Hero frame rather than the arena frame
            // used above.
            GameObject origin_Frame = Item.GetComponent<Hero_Card>().m_Script_Setting_Hero;
            origin_Frame.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Hero_Frame.GetComponent<UIPanel>();

            Item.GetComponent<Hero_Card>().SetCardFrame( obj );
            Item.GetComponent<Hero_Card>().SetSettingHeroInfo( Hero_list[i], Select_Active );

            m_Card_Array.Add( obj );
        }

        // Same grid set-up order as the arena list: EquipSetting, then SetArray with the filled
        // card list, then HeroSetting.
        m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().SetArray( m_Card_Array );
        m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().HeroSetting();

        if ( Slot_Count > m_iScroll_Drag_Enable_Count )
        {
            m_obj_Setting_Hero_Frame.GetComponent<UIDraggablePanel>().enabled = true;
        }
        else
        {
            m_obj_Setting_Hero_Frame.GetComponent<UIDraggablePanel>().enabled = false;
        }

    }
    /// <summary>
    /// Fills the friend arena grid from FriendManager's combined friend and adventurer hero list,
    /// capped at nine cards. The card matching m_Arena_Friend_Equip_Info is marked selected.
    /// </summary>
    public void Create_Setting_Arena_Friend_Scroll_Frame()
    {
        Hide_Panel();
        m_obj_Setting_Friend_Arena_Frame.gameObject.SetActive( true );

        // Unlike the hero lists, this list is used in the order FriendManager returns it and is
        // not filtered.
        List<FriendManager.TotalFriendHeroInfo> list = FriendManager.instance.GetTotalFriendHeroList();
        int Slot_Count = list.Count;
        if ( Slot_Count > 9 )
        {
            Slot_Count = 9;
        }

        // Increases once per loop pass, so it ends equal to Slot_Count.
        int FriendCardSlotsCreatedCount = 0;

        for ( int i = 0; i < Slot_Count; i++ )
        {
            Vector3 v3_pos = new Vector3( i * 270.0f, 0.0f, 0.0f );

            GameObject Origin_Card = Ui_Link.instance.m_Card_Resize;
            GameObject obj = Instantiate( Origin_Card, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            obj.transform.parent = m_obj_Setting_Friend_Arena_Grid.transform;
            obj.transform.localPosition = v3_pos;
            obj.transform.localScale = Origin_Card.gameObject.transform.localScale;
            obj.transform.localRotation = Origin_Card.gameObject.transform.localRotation;
            GameObject ScaleFrame = obj.GetComponent<Card_Resize>().GetScaleFrame();

            GameObject Item = Instantiate( r_Hero_Scroll_Item, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0001f ) ) as GameObject;
            Item.transform.parent = ScaleFrame.transform;
            Item.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
            Item.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
            Item.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation;
            obj.GetComponent<Card_Resize>().SetCardFrame( Item );

            bool Select_Active = false;
            // Entries of type FRIEND are read from m_FriendList. Every other type is read from
            // m_AdventurerList.
            if ( list[i].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND )
            {
                if ( m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId == list[i].m_FriendList.unit.iStaticUnitId )
                {
                    // A friend entry is matched by static unit id plus the owning user id, not by
                    // the unit's instance id.
                    if ( m_Arena_Friend_Equip_Info.lAllies_User_Id == list[i].m_FriendList.iUserId )
                    {
                        Select_Active = true;
                    }
                }
            }
            else
            {
                if ( m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId == list[i].m_AdventurerList.unit.iStaticUnitId )
                {
                    if ( m_Arena_Friend_Equip_Info.lAllies_User_Id == list[i].m_AdventurerList.iUserId )
                    {
                        Select_Active = true;
                    }
                }
            }

            // Friend cards use the item's m_Script_Setting_Arena_Friend frame for drag handling.
            GameObject origin_Frame = Item.GetComponent<Hero_Card>().m_Script_Setting_Arena_Friend;

            origin_Frame.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Friend_Arena_Frame.GetComponent<UIPanel>();

            Item.GetComponent<Hero_Card>().SetCardFrame( obj );
            Item.GetComponent<Hero_Card>().SetSettingArenaFriendInfo( list[i], Select_Active );
            FriendCardSlotsCreatedCount++;
            m_Card_Array.Add( obj );
        }

        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().SetArray( m_Card_Array );
        m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().FriendSetting();

        // With 10 or more friends the count is 9, so dragging depends on whether 9 exceeds
        // m_iScroll_Drag_Enable_Count.
        if ( FriendCardSlotsCreatedCount > m_iScroll_Drag_Enable_Count )
        {
            m_obj_Setting_Friend_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = true;
        }
        else
        {
            m_obj_Setting_Friend_Arena_Frame.GetComponent<UIDraggablePanel>().enabled = false;
        }
    }
    /// <summary>
    /// Makes UnitInfo the main hero in slot 0, with no ally data, then redraws the equip view that
    /// fits the current game state.
    /// </summary>
    public void Set_Setting_Hero( ArmyManager.UnitDto UnitInfo )
    {
        m_Hero_Equip_Info.UnitInfo = UnitInfo;
        m_Hero_Equip_Info.iUnitEquipSlotIdx = 0;
        m_Hero_Equip_Info.bAllies = false;
        m_Hero_Equip_Info.lAllies_User_Id = 0;
        m_Hero_Equip_Info.iAlliesUserType = 0;

        // The false flag is passed for every main hero change.
        Create_HeroCard_Equip_Setting( UnitInfo, false );
        // Each branch refreshes its own grid, removes the old equip images, and builds the equip
        // frame for that screen.
        if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_UNIT_SETTING )
        {
            m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
            // The old images are destroyed before the new frame is built, so the two sets are not
            // stacked.
            Destroy_Unit_Setting_EquipImage();
            Create_Unit_Setting_Equip_Frame( 5 );
        }
        else if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING )
        {
            m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();

            //魚掘 海薦蟹 舛昔戚壱 歳掘戚雌傾戚闘!
            Create_Arena_Setting_Equip_Frame( Popup_UI_Controller.instance.GetSecondStaticNumber() );
        }
        else
        {
            // Any other state uses the inventory hero grid and the inventory equip frame with 4.
            m_obj_Hero_In_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().EquipSetting();
            Destroy_Unit_Setting_EquipImage();
            Create_Inven_Unit_Setting_Equip_Frame( 4 );
        }
    }
    /// <summary>
    /// Adds or removes one extra arena hero in m_Arena_Hero_Equip_InfoList. The view is redrawn
    /// only on the second-hero arena screen.
    /// </summary>
    public void Set_Setting_Second_Hero( ArmyManager.UnitDto UnitInfo, bool Hero_Equip )
    {
        // BlockCount is two less than the popup's number: a value of 5 gives 3, and a value of 3
        // gives 1.
        int BlockCount = Popup_UI_Controller.instance.GetSecondStaticNumber() - 2;//3 脊誤 乞窃集 1亜...

        if ( Hero_Equip )
        {
            int Equip_Count = 0;
            for ( int i = 0; i < m_Arena_Hero_Equip_InfoList.Count; i++ )
            {
                // An entry counts as equipped when its static unit id is -1 or above.
                if ( m_Arena_Hero_Equip_InfoList[i].UnitInfo.iStaticUnitId > -1 )
                {
                    Equip_Count++;
                }
            }
            // The equip limit is checked only when BlockCount is 3. With three equipped entries, a
            // fourth equip request returns with nothing changed.
            if ( BlockCount == 3 )
            {
                if ( Equip_Count >= BlockCount )
                {
                    return;
                }
            }
        }

        if ( Hero_Equip )
        {
            // With a BlockCount of 1 the list holds one hero, so the new hero replaces any earlier
            // one. Its slot index is computed after the Clear, which gives 2.
            if ( BlockCount == 1 )
            {
                m_Arena_Hero_Equip_InfoList.Clear();
                EquipUnitSlot Info = new EquipUnitSlot();
                Info.UnitInfo = UnitInfo;
                Info.iUnitEquipSlotIdx = m_Arena_Hero_Equip_InfoList.Count + 2;
                Info.iAlliesUserType = 1;
                Info.bAllies = false;
                Info.lAllies_User_Id = 0;

                m_Arena_Hero_Equip_InfoList.Clear();
                m_Arena_Hero_Equip_InfoList.Add( Info );
            }
            else
            {
                // Otherwise the hero is appended, and its slot index is the count before adding
                // plus 2: the first gets 2, the second 3.
                EquipUnitSlot Info = new EquipUnitSlot();
                Info.UnitInfo = UnitInfo;
                Info.iUnitEquipSlotIdx = m_Arena_Hero_Equip_InfoList.Count + 2;
                Info.iAlliesUserType = 1;
                Info.bAllies = false;
                Info.lAllies_User_Id = 0;

                m_Arena_Hero_Equip_InfoList.Add( Info );
            }
            // Outside this state the list is changed but nothing on screen is redrawn.
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING )
            {

                Create_HeroCard_Equip_Setting( UnitInfo, Hero_Equip );
                m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame( 5 );
            }
        }
        else
        {
            // Removal searches by instance id alone and removes the last entry that matches.
            int Removed_idx = 0;
            for ( int i = 0; i < m_Arena_Hero_Equip_InfoList.Count; i++ )
            {
                if ( m_Arena_Hero_Equip_InfoList[i].UnitInfo.iUnitId == UnitInfo.iUnitId )
                {
                    Removed_idx = i;
                }
            }
            m_Arena_Hero_Equip_InfoList.RemoveAt( Removed_idx );
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING )
            {
                Create_HeroCard_Equip_Setting( UnitInfo, Hero_Equip );
                m_obj_Setting_Second_Hero_Arena_Grid.GetComponent<Setting_Second_Hero_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame( 5 );
            }
        }
    }
    /// <summary>
    /// Stores a friend's or adventurer's hero as the ally in slot 4, then refreshes the friend grid
    /// and the equip frame.
    /// </summary>
    public void Set_Setting_Friend( FriendManager.TotalFriendHeroInfo FriendHeroInfo )
    {
        if ( FriendHeroInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND )
        {
            m_Alliance_Equip_Info.UnitInfo = FriendHeroInfo.m_FriendList.unit;
            m_Alliance_Equip_Info.iUnitEquipSlotIdx = 4;
            m_Alliance_Equip_Info.bAllies = true;
            m_Alliance_Equip_Info.lAllies_User_Id = FriendHeroInfo.m_FriendList.iUserId;
            // The user type is 2 for a friend and 4 for an adventurer. If the type matches
            // neither, the record is left as it was.
            m_Alliance_Equip_Info.iAlliesUserType = 2;

            Create_Friend_Equip_Setting( FriendHeroInfo, false );
        }
        else if ( FriendHeroInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE )
        {
            m_Alliance_Equip_Info.UnitInfo = FriendHeroInfo.m_AdventurerList.unit;
            m_Alliance_Equip_Info.iUnitEquipSlotIdx = 4;
            m_Alliance_Equip_Info.bAllies = true;
            m_Alliance_Equip_Info.lAllies_User_Id = FriendHeroInfo.m_AdventurerList.iUserId;
            m_Alliance_Equip_Info.iAlliesUserType = 4;
            Create_Friend_Equip_Setting( FriendHeroInfo, false );
        }
        // This refresh runs in every game state, unlike the state-checked refresh in the other
        // Set_ methods.
        m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().EquipSetting();
        Destroy_Unit_Setting_EquipImage();
        Create_Unit_Setting_Equip_Frame( 5 );
    }
    /// <summary>
    /// Resets the ally record by zeroing each field inside the existing UnitInfo rather than
    /// assigning a new one.
    /// </summary>
    public void Set_Alliance_Clear()
    {
        // The static unit id is reset to 0 here, not to -1.
        m_Alliance_Equip_Info.UnitInfo.iUnitId = 0;
        m_Alliance_Equip_Info.UnitInfo.iStaticUnitId = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitNumber = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitMastery = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitAddAtt = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitAddHp = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitAddSpd = 0;
        m_Alliance_Equip_Info.UnitInfo.iUnitAddSpell = 0;

        m_Alliance_Equip_Info.iUnitEquipSlotIdx = 0;
        m_Alliance_Equip_Info.lAllies_User_Id = 0;
        m_Alliance_Equip_Info.bAllies = false;
        m_Alliance_Equip_Info.iAlliesUserType = 0;
    }

    /// <summary>
    /// Same reset as Set_Alliance_Clear, applied to the arena friend record.
    /// </summary>
    public void Set_Arena_Alliance_Clear()
    {
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitId = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitNumber = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitMastery = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddAtt = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddHp = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpd = 0;
        m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpell = 0;

        m_Arena_Friend_Equip_Info.iUnitEquipSlotIdx = 0;
        m_Arena_Friend_Equip_Info.lAllies_User_Id = 0;
        m_Arena_Friend_Equip_Info.bAllies = false;
        m_Arena_Friend_Equip_Info.iAlliesUserType = 0;
    }

    /// <summary>
    /// Removes every extra arena hero, whatever its BlockCount setting.
    /// </summary>
    public void Set_Second_Hero_Clear()
    {
        m_Arena_Hero_Equip_InfoList.Clear();
    }

    /// <summary>
    /// Equips or clears the single arena friend. The screen is redrawn only on the friend arena
    /// unit setting state.
    /// </summary>
    public void Set_Arena_Friend_Setting( FriendManager.TotalFriendHeroInfo FriendInfo, bool Friend_Equip )
    {
        if ( Friend_Equip )
        {
            if ( FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND )
            {
                // Each unit value is copied field by field into the existing arena record, instead
                // of that record pointing to the friend's unit.
                m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId = FriendInfo.m_FriendList.unit.iStaticUnitId;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitId = FriendInfo.m_FriendList.unit.iUnitId;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitMastery = FriendInfo.m_FriendList.unit.iUnitMastery;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitNumber = FriendInfo.m_FriendList.unit.iUnitNumber;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddAtt = FriendInfo.m_FriendList.unit.iUnitAddAtt;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddHp = FriendInfo.m_FriendList.unit.iUnitAddHp;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpd = FriendInfo.m_FriendList.unit.iUnitAddSpd;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpell = FriendInfo.m_FriendList.unit.iUnitAddSpell;

                m_Arena_Friend_Equip_Info.lAllies_User_Id = FriendInfo.m_FriendList.iUserId;
                // Arena friends always use slot 1. This path never sets bAllies.
                m_Arena_Friend_Equip_Info.iUnitEquipSlotIdx = 1;
                // The user type stored is the numeric value of the ally type enum, whereas
                // Set_Setting_Friend stores the fixed codes 2 and 4.
                m_Arena_Friend_Equip_Info.iAlliesUserType = ( int )FriendInfo.m_Unit_Type;
            }
            else if ( FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE )
            {
                m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId = FriendInfo.m_AdventurerList.unit.iStaticUnitId;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitId = FriendInfo.m_AdventurerList.unit.iUnitId;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitMastery = FriendInfo.m_AdventurerList.unit.iUnitMastery;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitNumber = FriendInfo.m_AdventurerList.unit.iUnitNumber;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddAtt = FriendInfo.m_AdventurerList.unit.iUnitAddAtt;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddHp = FriendInfo.m_AdventurerList.unit.iUnitAddHp;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpd = FriendInfo.m_AdventurerList.unit.iUnitAddSpd;
                m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpell = FriendInfo.m_AdventurerList.unit.iUnitAddSpell;

                m_Arena_Friend_Equip_Info.lAllies_User_Id = FriendInfo.m_AdventurerList.iUserId;
                m_Arena_Friend_Equip_Info.iUnitEquipSlotIdx = 1;
                m_Arena_Friend_Equip_Info.iAlliesUserType = ( int )FriendInfo.m_Unit_Type;
            }

            // The friend info and the equip flag are passed on so the equip card can reflect the
            // change.
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING )
            {
                Create_Friend_Equip_Setting( FriendInfo, Friend_Equip );
                m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame( 5 );
            }
        }
        else
        {
            // Unequipping ignores FriendInfo's unit data and simply clears the whole arena friend
            // record.
            Set_Arena_Alliance_Clear();
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND_ARENA_UNIT_SETTTING )
            {
                Create_Friend_Equip_Setting( FriendInfo, Friend_Equip );
                m_obj_Setting_Friend_Arena_Grid.GetComponent<Setting_Friend_Arena_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Arena_Setting_Equip_Frame( 5 );
            }
        }
    }

    /// <summary>
    /// Adds or removes a regular unit in m_Unit_Equip_InfoList, holding at most three. The redraw
    /// happens only on the unit setting screen or the army inventory screen.
    /// </summary>
    public void Set_Setting_Equip_Unit( ArmyManager.UnitDto UnitInfo, bool Unit_Equip )
    {
        if ( Unit_Equip )
        {
            // Counts entries whose static unit id is -1 or above, as in the second-hero limit
            // check.
            int Equip_Count = 0;
            for ( int i = 0; i < m_Unit_Equip_InfoList.Count; i++ )
            {
                if ( m_Unit_Equip_InfoList[i].UnitInfo.iStaticUnitId > -1 )
                {
                    Equip_Count++;
                }
            }
            // When three units are already equipped, a further equip request returns with nothing
            // changed.
            if ( Equip_Count >= 3 )
            {
                return;
            }
        }

        if ( Unit_Equip )
        {
            EquipUnitSlot Info = new EquipUnitSlot();
            // Only the static id, instance id, number and mastery are copied. The added stat
            // fields keep their values from the new EquipUnitSlot.
            Info.UnitInfo.iStaticUnitId = UnitInfo.iStaticUnitId;
            Info.UnitInfo.iUnitId = UnitInfo.iUnitId;
            Info.UnitInfo.iUnitNumber = UnitInfo.iUnitNumber;
            Info.UnitInfo.iUnitMastery = UnitInfo.iUnitMastery;
            // Unit slots start at 2: with no entries the new unit gets 2, then 3, then 4.
            Info.iUnitEquipSlotIdx = m_Unit_Equip_InfoList.Count + 2;
            Info.bAllies = false;

            m_Unit_Equip_InfoList.Add( Info );

            // In any state other than these two, the entry is added but nothing is redrawn.
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING )
            {
                Create_UnitCard_Equip_Setting( UnitInfo, Unit_Equip );
                m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Unit_Setting_Equip_Frame( 5 );
            }
            else if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
            {
                Create_UnitCard_Equip_Setting( UnitInfo, Unit_Equip );
                m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Inven_Unit_Setting_Equip_Frame( 4 );
            }
        }
        else
        {
            // Removal needs both the static id and the instance id to match.
            for ( int i = 0; i < m_Unit_Equip_InfoList.Count; i++ )
            {
                if ( m_Unit_Equip_InfoList[i].UnitInfo.iStaticUnitId == UnitInfo.iStaticUnitId )
                {
                    if ( m_Unit_Equip_InfoList[i].UnitInfo.iUnitId == UnitInfo.iUnitId )
                    {
                        m_Unit_Equip_InfoList.RemoveAt( i );
                    }
                }
            }
            // Slot indices are renumbered after removal so they stay continuous from 2. If units
            // sit in slots 2, 3 and 4 and the slot 3 unit is removed, the others become 2 and 3.
            for ( int i = 0; i < m_Unit_Equip_InfoList.Count; i++ )
            {
                m_Unit_Equip_InfoList[i].iUnitEquipSlotIdx = i + 2;
            }
            if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_UNIT_UNIT_SETTING )
            {
                Create_UnitCard_Equip_Setting( UnitInfo, Unit_Equip );
                m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Unit_Setting_Equip_Frame( 5 );
            }
            else if ( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY )
            {
                Create_UnitCard_Equip_Setting( UnitInfo, Unit_Equip );
                m_obj_Unit_Inven_Scroll_Grid.GetComponent<Unit_Inven_Scroll_Grid>().EquipSetting();
                Destroy_Unit_Setting_EquipImage();
                Create_Inven_Unit_Setting_Equip_Frame( 4 );
            }
        }
    }
    /// <summary>
    /// Destroys every equip image object so a new equip frame can be built. The collection keeps
    /// its entries.
    /// </summary>
    public void Destroy_Unit_Setting_EquipImage()
    {
        // Unity's Destroy takes effect at the end of the current frame, so the old images stay
        // visible until then, even while new ones are being created.
        foreach ( GameObject obj in m_Unit_Equip_Setting_Image_Array )
        {
            Destroy( obj );
        }
    }
}
