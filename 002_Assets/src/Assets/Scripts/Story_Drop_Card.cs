/*
 * Fills in one reward card that shows either an item or a unit. It works only by switching
 * pre-placed child objects on and off and writing two label texts; it creates nothing. SetItem and
 * SetUnit first choose which of the two containers is visible. They then read table data through
 * the shared singletons (SettingManager, ItemManager, TableManager, ArmyManager) and switch on the
 * badge, frame line, star or icon that matches a numeric field. SetHide turns both containers off,
 * and either setter can be called again later to refill the same card.
 */
using UnityEngine;

public class Story_Drop_Card : MonoBehaviour {

    /// <summary>
    /// Item-mode widgets: the frame is the container SetItem shows, the six rank objects are badges
    /// of which one is switched on per rank, and the image receives the item icon.
    /// </summary>
    public GameObject m_Item_Frame;
    public GameObject m_Item_Rank_1;
    public GameObject m_Item_Rank_2;
    public GameObject m_Item_Rank_3;
    public GameObject m_Item_Rank_4;
    public GameObject m_Item_Rank_5;
    public GameObject m_Item_Rank_6;
    public GameObject m_Item_Image;

    /// <summary>
    /// Unit-mode widgets: the slot is the container SetUnit shows; the line objects, star
    /// containers, attribute icons and labels inside it are switched per unit.
    /// </summary>
    public GameObject m_Equip_Unit_Slot;
    public GameObject m_Unit_Attribute;
    public GameObject m_Unit_line0;
    public GameObject m_Unit_line1;
    public GameObject m_Unit_line2;
    public GameObject m_Unit_line3;
    public GameObject m_Unit_line4;
    public GameObject m_Unit_line5;
    public GameObject m_Unit_Img;
    public GameObject m_Unit_Grade_Star;
    public GameObject m_Unit_Grade_Star_Blank;
    public GameObject m_Unit_Level;
    public GameObject m_Unit_Alliance;
    public GameObject m_Unit_Hero;
    /// <summary>
    /// Head-count label, written only for non-hero units.
    /// </summary>
    public GameObject m_Unit_Info_Population;

    // 아이템 정보 
    public void SetItem ( int ItemID )
    {
        // Item mode shows the item frame and hides the unit slot and hero marker, so a card last
        // filled by SetUnit shows only item content.
        m_Item_Frame.gameObject.SetActive( true );
        m_Equip_Unit_Slot.gameObject.SetActive( false );
        m_Unit_Hero.gameObject.SetActive( false );

        int iItemRank = 0;
        // IDs above the configured cut number are drop items read from ItemManager's cache, and
        // IDs at or below it come from the static use-item table. For example, with a cut number
        // of C, ID C takes the static path and C+1 takes the cache path. Both paths give a rank
        // and set the icon on m_Item_Image.
        if( ItemID > SettingManager.instance.m_ItemCutNumber)
        {
            // 나온 이펙트 아이템이다.
            ItemManager.DropItemTable iteminfos = ItemManager.instance.FindDropItemCacheInfo( ItemID );
            iItemRank = iteminfos.iItemRank;
            ItemManager.instance.SetItemImage( m_Item_Image.transform, ItemID, -10.0f );
        }
        else
        {
            // 고정된 아이템이다.
            UseItemTable _Useiteminfo = TableManager.instance.GetUseItemTableOnStaticId( ItemID );
            iItemRank = _Useiteminfo.iItemRank;
            ItemManager.instance.SetUseItemImage( m_Item_Image.transform, ItemID, -10.0f );
        }

        // One of the six rank objects is switched on to match iItemRank and the other five are
        // switched off. A rank outside 1 to 6 matches no branch, so the rank objects keep the
        // states left by the previous call.
        if ( iItemRank == 1 )
        {
            m_Item_Rank_1.gameObject.SetActive( true );
            m_Item_Rank_2.gameObject.SetActive( false );
            m_Item_Rank_3.gameObject.SetActive( false );
            m_Item_Rank_4.gameObject.SetActive( false );
            m_Item_Rank_5.gameObject.SetActive( false );
            m_Item_Rank_6.gameObject.SetActive( false );
        }
        else if ( iItemRank == 2 )
        {
            m_Item_Rank_1.gameObject.SetActive( false );
            m_Item_Rank_2.gameObject.SetActive( true );
            m_Item_Rank_3.gameObject.SetActive( false );
            m_Item_Rank_4.gameObject.SetActive( false );
            m_Item_Rank_5.gameObject.SetActive( false );
            m_Item_Rank_6.gameObject.SetActive( false );
        }
        else if ( iItemRank == 3 )
        {
            m_Item_Rank_1.gameObject.SetActive( false );
            m_Item_Rank_2.gameObject.SetActive( false );
            m_Item_Rank_3.gameObject.SetActive( true );
            m_Item_Rank_4.gameObject.SetActive( false );
            m_Item_Rank_5.gameObject.SetActive( false );
            m_Item_Rank_6.gameObject.SetActive( false );
        }
        else if ( iItemRank == 4 )
        {
            m_Item_Rank_1.gameObject.SetActive( false );
            m_Item_Rank_2.gameObject.SetActive( false );
            m_Item_Rank_3.gameObject.SetActive( false );
            m_Item_Rank_4.gameObject.SetActive( true );
            m_Item_Rank_5.gameObject.SetActive( false );
            m_Item_Rank_6.gameObject.SetActive( false );
        }
        else if ( iItemRank == 5 )
        {
            m_Item_Rank_1.gameObject.SetActive( false );
            m_Item_Rank_2.gameObject.SetActive( false );
            m_Item_Rank_3.gameObject.SetActive( false );
            m_Item_Rank_4.gameObject.SetActive( false );
            m_Item_Rank_5.gameObject.SetActive( true );
            m_Item_Rank_6.gameObject.SetActive( false );
        }
        else if ( iItemRank == 6 )
        {
            m_Item_Rank_1.gameObject.SetActive( false );
            m_Item_Rank_2.gameObject.SetActive( false );
            m_Item_Rank_3.gameObject.SetActive( false );
            m_Item_Rank_4.gameObject.SetActive( false );
            m_Item_Rank_5.gameObject.SetActive( false );
            m_Item_Rank_6.gameObject.SetActive( true );
        }
    }

    // 유닛 정보 
    public void SetUnit ( ArmyManager.UnitDto UnitInfo )
    {
        // Unit mode reverses SetItem's container toggles, and the alliance marker is hidden for
        // every unit.
        m_Item_Frame.gameObject.SetActive( false );
        m_Equip_Unit_Slot.gameObject.SetActive( true );
        m_Unit_Alliance.gameObject.SetActive( false );

        // 나온 이펙트 유닛이다.
        UnitTable _Unittable = TableManager.instance.GetUnitTableOnStaticId( UnitInfo.iStaticUnitId, null );

        // A bHero value of 1 selects the hero layout (level label, stars, attribute icon, frame
        // line). Any other value uses the plain layout, which shows a head count instead.
        if( _Unittable.bHero == 1 )
        {
            // 나온 이펙트 유닛 영웅이다.
            m_Unit_Level.GetComponent<UILabel>().text = UnitInfo.iUnitMastery.ToString() + "&";

            // Grade Star
            Transform[] gradestarparts = m_Unit_Grade_Star.gameObject.GetComponentsInChildren<Transform>( true );
            foreach ( Transform gradestarchilds in gradestarparts )
            {
                for ( int path1_i = 0; path1_i < 11; path1_i++ )
                {
                    if ( gradestarchilds.name == "grade_star_" + path1_i.ToString() )
                    {
                        if( path1_i == _Unittable.iHeroGrade )
                        {
                            gradestarchilds.gameObject.SetActive( true );
                        }
                        else
                        {
                            gradestarchilds.gameObject.SetActive( false );
                        }
                    }
                }
            }

            // This is the same scan over the blank-star container, but keyed on iHeroGradeMax, so
            // the two containers can each show a different numbered star.
            Transform[] gradestarparts2 = m_Unit_Grade_Star_Blank.gameObject.GetComponentsInChildren<Transform>( true );
            foreach ( Transform gradestarchilds in gradestarparts2 )
            {
                for ( int path1_i = 0; path1_i < 11; path1_i++ )
                {
                    if ( gradestarchilds.name == "grade_star_" + path1_i.ToString() )
                    {
                        if( path1_i == _Unittable.iHeroGradeMax )
                        {
                            gradestarchilds.gameObject.SetActive( true );
                        }
                        else
                        {
                            gradestarchilds.gameObject.SetActive( false );
                        }
                    }
                }
            }

            // 아이콘 속성!! 보병 1 기마 2 총병 3 포병 4 주술사 5
            Transform[] unitattributeparts = m_Unit_Attribute.GetComponentsInChildren<Transform>( true );
            foreach ( Transform unitattributechilds in unitattributeparts )
            {
                if ( _Unittable.iSpeciesType == 1 )
                {
                    if(unitattributechilds.name == "icon_attribute0") unitattributechilds.gameObject.SetActive( true );
                    if(unitattributechilds.name == "icon_attribute1") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute2") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute3") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute4") unitattributechilds.gameObject.SetActive( false );
                }
                else if ( _Unittable.iSpeciesType == 2 )
                {
                    if(unitattributechilds.name == "icon_attribute0") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute1") unitattributechilds.gameObject.SetActive( true );
                    if(unitattributechilds.name == "icon_attribute2") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute3") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute4") unitattributechilds.gameObject.SetActive( false );
                }
                else if ( _Unittable.iSpeciesType == 3 )
                {
                    if(unitattributechilds.name == "icon_attribute0") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute1") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute2") unitattributechilds.gameObject.SetActive( true );
                    if(unitattributechilds.name == "icon_attribute3") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute4") unitattributechilds.gameObject.SetActive( false );
                }
                else if ( _Unittable.iSpeciesType == 4 )
                {
                    if(unitattributechilds.name == "icon_attribute0") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute1") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute2") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute3") unitattributechilds.gameObject.SetActive( true );
                    if(unitattributechilds.name == "icon_attribute4") unitattributechilds.gameObject.SetActive( false );
                }
                else if ( _Unittable.iSpeciesType == 5 )
                {
                    if(unitattributechilds.name == "icon_attribute0") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute1") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute2") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute3") unitattributechilds.gameObject.SetActive( false );
                    if(unitattributechilds.name == "icon_attribute4") unitattributechilds.gameObject.SetActive( true );
                }
            }

            // line0 is hidden for every hero, and an iFrameColor of 1 to 5 switches on the line
            // object with the same number among line1 to line5 while switching the others off.
            m_Unit_line0.gameObject.SetActive( false );
            if(_Unittable.iFrameColor == 1)
            {
                m_Unit_line1.gameObject.SetActive( true );
                m_Unit_line2.gameObject.SetActive( false );
                m_Unit_line3.gameObject.SetActive( false );
                m_Unit_line4.gameObject.SetActive( false );
                m_Unit_line5.gameObject.SetActive( false );
            }
            else if(_Unittable.iFrameColor == 2)
            {
                m_Unit_line1.gameObject.SetActive( false );
                m_Unit_line2.gameObject.SetActive( true );
                m_Unit_line3.gameObject.SetActive( false );
                m_Unit_line4.gameObject.SetActive( false );
                m_Unit_line5.gameObject.SetActive( false );
            }
            else if(_Unittable.iFrameColor == 3)
            {
                m_Unit_line1.gameObject.SetActive( false );
                m_Unit_line2.gameObject.SetActive( false );
                m_Unit_line3.gameObject.SetActive( true );
                m_Unit_line4.gameObject.SetActive( false );
                m_Unit_line5.gameObject.SetActive( false );
            }
            else if(_Unittable.iFrameColor == 4)
            {
                m_Unit_line1.gameObject.SetActive( false );
                m_Unit_line2.gameObject.SetActive( false );
                m_Unit_line3.gameObject.SetActive( false );
                m_Unit_line4.gameObject.SetActive( true );
                m_Unit_line5.gameObject.SetActive( false );
            }
            else if(_Unittable.iFrameColor == 5)
            {
                m_Unit_line1.gameObject.SetActive( false );
                m_Unit_line2.gameObject.SetActive( false );
                m_Unit_line3.gameObject.SetActive( false );
                m_Unit_line4.gameObject.SetActive( false );
                m_Unit_line5.gameObject.SetActive( true );
            }
            else
            {
                m_Unit_line1.gameObject.SetActive( true );
                m_Unit_line2.gameObject.SetActive( false );
                m_Unit_line3.gameObject.SetActive( false );
            }

            // This sets the portrait on m_Unit_Img from the unit table row, and the plain-unit
            // branch makes the same call with the same arguments.
            ArmyManager.instance.HeroFace_Setting( _Unittable, m_Unit_Img, false );
        }
        else
        {
            // 나온 이펙트 유닛 졸병이다.
            m_Unit_Grade_Star.gameObject.SetActive( false );
            m_Unit_Grade_Star_Blank.gameObject.SetActive( false );
            m_Unit_Level.gameObject.SetActive( false );
            m_Unit_Info_Population.GetComponent<UILabel>().text = "*" + UnitInfo.iUnitNumber.ToString();

            ArmyManager.instance.HeroFace_Setting( _Unittable, m_Unit_Img, false );
        }
    }

    // 카드 숨기기
    public void SetHide ()
    {
        // Only the two containers are hidden. The toggles and labels inside them keep their last
        // state, and the next SetItem or SetUnit call switches the right container back on.
        m_Equip_Unit_Slot.gameObject.SetActive( false );
        m_Item_Frame.gameObject.SetActive( false );
    }
}
