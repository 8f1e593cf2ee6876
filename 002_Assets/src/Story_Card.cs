/*
 * Fills one stage card in the story list from a story table row or an event DTO, then keeps an
 * event card's remaining-time label counting down. A caller picks one of three setters per card:
 * Set_Story_Card for story stages, Set_Event_Card for event stages, or Set_Hero_Event_Card for
 * hero stages. Each setter passes the stage id, stage type and mana cost to the card's
 * StorySelectStage. Each also switches the same set of frames, titles, drop slots and backgrounds,
 * so a reused card changes mode cleanly. All three fill the attribute icon, enemy level, hero face
 * and drop list the same way, from semicolon-separated strings. The two event setters store the
 * end time in m_Event_EndTime and may set m_bEventEnd, and Update reads both every frame.
 */
using UnityEngine;

/// <summary>
/// Every public GameObject here is assigned in the inspector, and the setters call SetActive or
/// GetComponent on them without null checks, so every one must be assigned.
/// </summary>
public class Story_Card : MonoBehaviour
{
    /// <summary>
    /// Holds the UIDragPanelContents and StorySelectStage components. The setters hand this card's
    /// stage id, type, mana cost and event-ended flag to them.
    /// </summary>
    public GameObject m_Ani_Frame;
    public GameObject m_Event_Frame;
    public GameObject m_New_Frame;
    public GameObject m_Attribute;
    public GameObject m_Level;
    public GameObject m_Face_Img;
    /// <summary>
    /// m_Name_Text shows the numbered story title and m_Name_Event_Text the event title looked up
    /// by id. After any setter runs, exactly one of the two is active.
    /// </summary>
    public GameObject m_Name_Text;
    public GameObject m_Name_Event_Text;
    public GameObject m_Mana_Text;
    /// <summary>
    /// m_Slot_Frame receives story drops and m_Event_Slot_Frame receives event drops. Each setter
    /// activates one and hides the other, so only one drop list is visible.
    /// </summary>
    public GameObject m_Slot_Frame;
    public GameObject m_Event_Slot_Frame;
    public GameObject m_Event_Time;
    public GameObject m_Event_Mana_Text;
    /// <summary>
    /// After any setter runs, exactly one of these three backgrounds is active: story, hero or
    /// event.
    /// </summary>
    public GameObject m_Back_Story;
    public GameObject m_Back_Hero;
    public GameObject m_Back_Event;
    /// <summary>
    /// Only the two event setters activate this frame. Within it, iStageLevel 1 to 5 turns on
    /// exactly one of the five grade objects below.
    /// </summary>
    public GameObject m_Grade_Frame;
    public GameObject m_Grade_01_Normal;
    public GameObject m_Grade_02_Hard;
    public GameObject m_Grade_03_Hell;
    public GameObject m_Grade_04_Elite;
    public GameObject m_Grade_05_Legend;

    /// <summary>
    /// Set true once the event end time has passed, either at setup or later in Update. Nothing in
    /// this class sets it back to false, so after that Update does no more work for this card.
    /// </summary>
    private bool m_bEventEnd = false;
    /// <summary>
    /// Seconds gathered from Time.deltaTime since the countdown label was last rewritten. It goes
    /// back to zero whenever it reaches 1.0.
    /// </summary>
    float deltaTime = 0.0f;
    /// <summary>
    /// End time kept from the event DTO, so Update can subtract UserManager's command time from it
    /// each frame. Set_Story_Card never writes it.
    /// </summary>
    long m_Event_EndTime;

    /// <summary>
    /// Sets the card up for a normal story stage from its table row. It hides the event frame,
    /// grade frame, event title and event drop slots, so a card last used for an event shows only
    /// story content.
    /// </summary>
    public void Set_Story_Card( StoryStageTable m_StoryTable )
    {
        // Stage id the server reports for this user. The card whose row id equals it shows the New
        // frame, and every other card hides it.
        int m_CurID = UserManager.instance.GetStoryInfoOnServer.iStaticStageId;

        if( m_StoryTable.iID == m_CurID )
        {
            // The frame is switched both ways, so a recycled card never keeps a stale New marker.
            m_New_Frame.gameObject.SetActive( true );
        }
        else
        {
            m_New_Frame.gameObject.SetActive( false );
        }

        m_Event_Frame.gameObject.SetActive( false );
        m_Grade_Frame.gameObject.SetActive( false );

        // Links the card's drag handler to the story scroll panel, which is fetched from the
        // Ui_Link singleton on each call.
        m_Ani_Frame.GetComponent<UIDragPanelContents>().panel = Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>();
        // Passes STORY_MODE along with the row id and mana cost. The info button below gets the
        // same id and type, but not the DTO the event setter passes.
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageNumber( m_StoryTable.iID );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageType( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetMana( m_StoryTable.iManaCost );
        // FindChild looks up a direct child by the name bt_info. If no such child exists it
        // returns null, and the GetComponent call chained after it throws.
        transform.FindChild( "bt_info" ).GetComponent<StoryStageInfo>().SetStageNum( m_StoryTable.iID );
        transform.FindChild( "bt_info" ).GetComponent<StoryStageInfo>().SetStageType( StoryMapManager.STORY_STAGE_TYPE.STORY_MODE );

        // 타이틀 정리.
        m_Name_Text.gameObject.SetActive( true );
        // The numbered story title is shown and the event title hidden. The event setters do the
        // reverse.
        m_Name_Event_Text.gameObject.SetActive( false );

        // Takes the last two decimal digits of the row id. For example, iID 1207 with iNode 12 and
        // title Cave gives the label "12-7 Cave", because the remainder 7 is printed without
        // padding.
        int m_Over_Level = m_StoryTable.iID % 100;
        m_Name_Text.GetComponent<UILabel>().text = m_StoryTable.iNode.ToString() + "-" + m_Over_Level.ToString() + " " + m_StoryTable.szTitle.ToString();
        // Reapplies the localized font to the label after its text changes.
        LocalizeManager.instance.SetLaocalizeFont( m_Name_Text.gameObject );

        // The label is a literal asterisk followed by the cost, so a cost of 8 shows "*8".
        m_Mana_Text.GetComponent<UILabel>().text = "*" + m_StoryTable.iManaCost.ToString();

        // 속성이랑 레벨 셋팅.
        string[] szEnemeyTip = m_StoryTable.iEnemyTip.Split( ';' );

        // iEnemyTip must hold at least two ;-separated parts: an integer attribute index, then the
        // level text. For example, "3;45" gives attribute 3 and the label "@45". With fewer parts
        // the index [1] throws IndexOutOfRangeException, and a non-numeric first part makes
        // Convert.ToInt32 throw FormatException.
        int m_AttributeIdx = System.Convert.ToInt32( szEnemeyTip[0].ToString() );
        string m_EnemyLevel = szEnemeyTip[1].ToString();

        // The level text is shown as written, without parsing, after a literal @.
        m_Level.GetComponent<UILabel>().text = "@" + m_EnemyLevel;


        // Passing true includes inactive children, so an icon hidden by an earlier setup can be
        // turned back on. The array also contains m_Attribute's own transform, which matches none
        // of the icon names and is left as it is.
        Transform[] m_Icon_Components = m_Attribute.GetComponentsInChildren<Transform>( true );

        // Index n activates icon_attribute(n-1) and hides the other four icons; for example, index
        // 3 turns on icon_attribute2 only. An index outside 1 to 5 matches no branch, so every
        // icon keeps the state the previous setup left.
        foreach( Transform m_Icon_Script in m_Icon_Components )
        {
            if( m_AttributeIdx == 1 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 2 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 3 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 4 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 5 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
            }
        }

        //---------------------------------------------------------
        //유닛 얼굴 셋팅.
        //--------------------------------------------------
        UnitTable m_HeroUnit = TableManager.instance.GetUnitTableOnStaticId( System.Convert.ToInt32( m_StoryTable.szStageImage ) );

        // szStageImage is parsed as an integer unit static id, so it must be numeric. ArmyManager
        // draws the face of the unit that TableManager finds for that id into m_Face_Img.
        ArmyManager.instance.HeroFace_Setting( m_HeroUnit, m_Face_Img, false );


        //---------------------------------------------------------
        //스테이지에 들어가면 나오는 드랍리스트 셋팅.
        //--------------------------------------------------
        m_Slot_Frame.gameObject.SetActive( true );
        // Story drops go into m_Slot_Frame, and the event slot frame is hidden.
        m_Event_Slot_Frame.gameObject.SetActive( false );

        // The literal "None" means the row has no drop list. In that case this method does not
        // refill the slots, so m_Slot_Frame keeps what a previous setup put there.
        if( m_StoryTable.iDroplistID != "None" )
        {
            string[] m_DropFormatContent = m_StoryTable.iDroplistID.Split( ';' );

            // Only the last non-empty entry survives the loop. For example, "101;205;" splits into
            // 101, 205 and an empty string, which yields 205. If every entry is empty the id stays
            // 0.
            int m_Idx = 0;

            for( int i = 0; i < m_DropFormatContent.Length; ++i )
            {
                if( m_DropFormatContent[i] != string.Empty )
                {
                    // A non-numeric, non-empty entry makes Convert.ToInt32 throw FormatException
                    // here.
                    m_Idx = System.Convert.ToInt32( m_DropFormatContent[i].ToString() );
                }
            }
            // StoryMapManager fills m_Slot_Frame from that single drop-list id.
            StoryMapManager.instance.Setting_Story_DropList( m_Idx, m_Slot_Frame );
        }

        // Turns on the story background and turns off the hero and event backgrounds.
        m_Back_Story.gameObject.SetActive( true );
        m_Back_Hero.gameObject.SetActive( false );
        m_Back_Event.gameObject.SetActive( false );
    }

    /// <summary>
    /// Sets the card up for a timed event stage from the server DTO. It shows the event frame,
    /// event title, event drop slots, event background and grade frame. It checks the remaining
    /// time once here, and Update keeps checking it afterwards.
    /// </summary>
    public void Set_Event_Card( StoryManager.StageEventDto m_EventInfo )
    {
        m_Ani_Frame.GetComponent<UIDragPanelContents>().panel = Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>();
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageNumber( m_EventInfo.iStaticStageEventId );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageType( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetMana( m_EventInfo.iManaCost );
        // Unlike the story setter, the info button also receives the whole event DTO through
        // SetEventDto.
        transform.FindChild( "bt_info" ).GetComponent<StoryStageInfo>().SetStageNum( m_EventInfo.iStaticStageEventId );
        transform.FindChild( "bt_info" ).GetComponent<StoryStageInfo>().SetStageType( StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE );
        transform.FindChild( "bt_info" ).GetComponent<StoryStageInfo>().SetEventDto( m_EventInfo );

        // The New marker is always hidden on event cards, and the event frame is shown in its
        // place.
        m_New_Frame.gameObject.SetActive( false );
        m_Event_Frame.gameObject.SetActive( true );

        // 타이틀.
        m_Name_Text.gameObject.SetActive( false );
        m_Name_Event_Text.gameObject.SetActive( true );
        // The title is looked up in TableManager by the event id rather than read from the DTO. It
        // replaces the numbered story title, which is hidden just above.
        m_Name_Event_Text.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString( m_EventInfo.iStaticStageEventId );

        LocalizeManager.instance.SetLaocalizeFont( m_Name_Event_Text );

        // 마나 코스트.
        m_Mana_Text.GetComponent<UILabel>().text = "*" + m_EventInfo.iManaCost.ToString();
        // The story mana label and the event mana label both get the same "*cost" text.
        m_Event_Mana_Text.GetComponent<UILabel>().text = "*" + m_EventInfo.iManaCost.ToString();

        // 속성이랑 레벨 셋팅.
        string[] szEnemeyTip = m_EventInfo.iEnemyTip.Split( ';' );

        // Uses the same two-part format as the story row: the attribute index, then the level
        // text. Missing or non-numeric parts throw the same exceptions.
        int m_AttributeIdx = System.Convert.ToInt32( szEnemeyTip[0].ToString() );
        string m_EnemyLevel = szEnemeyTip[1].ToString();

        m_Level.GetComponent<UILabel>().text = "@" + m_EnemyLevel;


        // Uses the same icon switch as Set_Story_Card: index n shows icon_attribute(n-1), and an
        // index outside 1 to 5 changes nothing.
        Transform[] m_Icon_Components = m_Attribute.GetComponentsInChildren<Transform>( true );

        foreach( Transform m_Icon_Script in m_Icon_Components )
        {
            if( m_AttributeIdx == 1 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 2 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 3 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 4 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 5 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
            }
        }

        //---------------------------------------------------------
        //유닛 얼굴 셋팅.
        //--------------------------------------------------
        UnitTable m_HeroUnit = TableManager.instance.GetUnitTableOnStaticId( System.Convert.ToInt32( m_EventInfo.szStageImage ) );

        // The DTO's szStageImage is also parsed as a unit static id, and that unit's face is drawn
        // on the card.
        ArmyManager.instance.HeroFace_Setting( m_HeroUnit, m_Face_Img, false );

        //---------------------------------------------------------
        //스테이지에 들어가면 나오는 드랍리스트 셋팅.
        //--------------------------------------------------
        string[] m_DropFormatContent = m_EventInfo.iDroplistID.Split( ';' );

        // The story setter's "None" check has no counterpart here, so every entry must be numeric
        // or empty. An empty iDroplistID splits into one empty string and leaves the id at 0,
        // which is still passed to the manager. As in the story setter, the last non-empty entry
        // wins.
        int m_DropIdx = 0;

        for( int i = 0; i < m_DropFormatContent.Length; ++i )
        {
            if( m_DropFormatContent[i] != string.Empty )
            {
                m_DropIdx = System.Convert.ToInt32( m_DropFormatContent[i].ToString() );
            }
        }
        // Event drops go into m_Event_Slot_Frame through the event variant of the StoryMapManager
        // call.
        StoryMapManager.instance.Setting_Story_Event_DropList( m_DropIdx, m_Event_Slot_Frame );

        m_Slot_Frame.gameObject.SetActive( false );
        m_Event_Slot_Frame.gameObject.SetActive( true );

        // Turns on the event background and turns off the story and hero backgrounds.
        m_Back_Story.gameObject.SetActive( false );
        m_Back_Hero.gameObject.SetActive( false );
        m_Back_Event.gameObject.SetActive( true );

        // iStageLevel 1 to 5 selects Normal, Hard, Hell, Elite or Legend, and each block hides the
        // other four. The checks are separate ifs, but at most one can match. Any other level
        // leaves the five grade objects as they were while the frame itself is shown.
        m_Grade_Frame.gameObject.SetActive( true );

        if( m_EventInfo.iStageLevel == 1 )
        {
            m_Grade_01_Normal.gameObject.SetActive( true );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 2 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( true );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 3 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( true );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 4 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( true );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 5 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( true );
        }

        // Remaining time is the end time minus UserManager's command time, in whatever unit both
        // use. The end time is also saved so Update can repeat this subtraction every frame.
        long m_Time = m_EventInfo.iEndTime - UserManager.instance.GetCommandTime();
        m_Event_EndTime = m_EventInfo.iEndTime;

        // Zero or negative remaining time means the event has already ended at setup. The flag is
        // set and passed to StorySelectStage. The countdown label is replaced by the localized
        // event-end text, with its effect removed and the normal font forced.
        if( m_Time <= 0 )
        {
            m_bEventEnd = true;
            m_Ani_Frame.GetComponent<StorySelectStage>().SetStageEventEnd( m_bEventEnd );

            m_Event_Time.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_BATTLE_EVENT_END );
            m_Event_Time.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;

            LocalizeManager.instance.ForcedLocalizeFont( m_Event_Time.gameObject, LocalizeManager.FONTSTYLEIDX.NORMAL );
        }
        else
        {
            // While the event is still running, the label shows the remaining time as formatted by
            // Total_Scroll_Manager, with the long cast to int for that call. Later refreshes come
            // from Update.
            m_Event_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_ProgressBar_Setting( (int)( m_Time ), false );
        }
    }

    /// <summary>
    /// Sets the card up for a hero event stage. It follows Set_Event_Card, with these differences:
    /// it passes HERO_MODE, shows the hero background, keeps the event frame hidden and leaves the
    /// bt_info button unconfigured.
    /// </summary>
    public void Set_Hero_Event_Card( StoryManager.StageEventDto m_EventInfo )
    {
        m_Ani_Frame.GetComponent<UIDragPanelContents>().panel = Ui_Link.instance.m_Story_Scroll_Panel.GetComponent<UIPanel>();
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageNumber( m_EventInfo.iStaticStageEventId );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageType( StoryMapManager.STORY_STAGE_TYPE.HERO_MODE );
        m_Ani_Frame.GetComponent<StorySelectStage>().SetMana( m_EventInfo.iManaCost );

        // Hero cards show neither the New marker nor the event frame.
        m_New_Frame.gameObject.SetActive( false );
        m_Event_Frame.gameObject.SetActive( false );

        // 타이틀.
        m_Name_Text.gameObject.SetActive( false );
        m_Name_Event_Text.gameObject.SetActive( true );
        m_Name_Event_Text.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString( m_EventInfo.iStaticStageEventId );

        LocalizeManager.instance.SetLaocalizeFont( m_Name_Event_Text );
        LocalizeManager.instance.SetLaocalizeFont( m_Name_Event_Text.gameObject );

        // 마나 코스트.
        m_Mana_Text.GetComponent<UILabel>().text = "*" + m_EventInfo.iManaCost.ToString();
        // The story mana label and the event mana label both get "*cost", as in the event setter.
        m_Event_Mana_Text.GetComponent<UILabel>().text = "*" + m_EventInfo.iManaCost.ToString();

        // 속성이랑 레벨 셋팅.
        string[] szEnemeyTip = m_EventInfo.iEnemyTip.Split( ';' );

        // Uses the same attribute-then-level format and the same exceptions on missing or
        // non-numeric parts.
        int m_AttributeIdx = System.Convert.ToInt32( szEnemeyTip[0].ToString() );
        string m_EnemyLevel = szEnemeyTip[1].ToString();

        m_Level.GetComponent<UILabel>().text = "@" + m_EnemyLevel;


        // Uses the same icon switch: index n shows icon_attribute(n-1), and indexes outside 1 to 5
        // leave the icons untouched.
        Transform[] m_Icon_Components = m_Attribute.GetComponentsInChildren<Transform>( true );

        foreach( Transform m_Icon_Script in m_Icon_Components )
        {
            if( m_AttributeIdx == 1 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 2 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 3 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 4 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
            }
            else if( m_AttributeIdx == 5 )
            {
                if( m_Icon_Script.name == "icon_attribute0" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute1" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute2" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute3" )
                {
                    m_Icon_Script.gameObject.SetActive( false );
                }
                if( m_Icon_Script.name == "icon_attribute4" )
                {
                    m_Icon_Script.gameObject.SetActive( true );
                }
            }
        }

        //---------------------------------------------------------
        //유닛 얼굴 셋팅.
        //--------------------------------------------------
        UnitTable m_HeroUnit = TableManager.instance.GetUnitTableOnStaticId( System.Convert.ToInt32( m_EventInfo.szStageImage ) );

        // The unit id parsed from szStageImage selects the face drawn into m_Face_Img.
        ArmyManager.instance.HeroFace_Setting( m_HeroUnit, m_Face_Img, false );

        //---------------------------------------------------------
        //스테이지에 들어가면 나오는 드랍리스트 셋팅.
        //--------------------------------------------------
        string[] m_DropFormatContent = m_EventInfo.iDroplistID.Split( ';' );

        // Follows the same drop-list parsing as Set_Event_Card: the last non-empty entry wins, and
        // 0 is used when every entry is empty.
        int m_DropIdx = 0;

        for( int i = 0; i < m_DropFormatContent.Length; ++i )
        {
            if( m_DropFormatContent[i] != string.Empty )
            {
                m_DropIdx = System.Convert.ToInt32( m_DropFormatContent[i].ToString() );
            }
        }
        StoryMapManager.instance.Setting_Story_Event_DropList( m_DropIdx, m_Event_Slot_Frame );

        m_Slot_Frame.gameObject.SetActive( false );
        m_Event_Slot_Frame.gameObject.SetActive( true );

        m_Back_Story.gameObject.SetActive( false );
        // Turns on the hero background and turns off the story and event backgrounds.
        m_Back_Hero.gameObject.SetActive( true );
        m_Back_Event.gameObject.SetActive( false );

        // Remaining time is computed here but only checked after the grade objects are set. The
        // end time is saved for Update.
        long m_Time = (long)( m_EventInfo.iEndTime - UserManager.instance.GetCommandTime() );
        m_Event_EndTime = m_EventInfo.iEndTime;

        // Uses the same grade mapping as Set_Event_Card: level 1 to 5 shows one grade object, and
        // other levels leave all five unchanged.
        m_Grade_Frame.gameObject.SetActive( true );

        if( m_EventInfo.iStageLevel == 1 )
        {
            m_Grade_01_Normal.gameObject.SetActive( true );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 2 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( true );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 3 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( true );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 4 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( true );
            m_Grade_05_Legend.gameObject.SetActive( false );
        }

        if( m_EventInfo.iStageLevel == 5 )
        {
            m_Grade_01_Normal.gameObject.SetActive( false );
            m_Grade_02_Hard.gameObject.SetActive( false );
            m_Grade_03_Hell.gameObject.SetActive( false );
            m_Grade_04_Elite.gameObject.SetActive( false );
            m_Grade_05_Legend.gameObject.SetActive( true );
        }

        // Uses the same end-at-setup handling as Set_Event_Card: the flag is set and passed on,
        // and the label shows the localized end text in the normal font.
        if( m_Time <= 0 )
        {
            m_bEventEnd = true;
            m_Ani_Frame.GetComponent<StorySelectStage>().SetStageEventEnd( m_bEventEnd );

            m_Event_Time.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_BATTLE_EVENT_END );
            m_Event_Time.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;

            LocalizeManager.instance.ForcedLocalizeFont( m_Event_Time.gameObject, LocalizeManager.FONTSTYLEIDX.NORMAL );
        }
        else
        {
            // Shows the formatted remaining time until Update takes over the refreshes.
            m_Event_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_ProgressBar_Setting( (int)( m_Time ), false );
        }
    }

    // 카드에서 시간 갱신.
    void Update()
    {
        // The guard reads StoryMapManager's current stage type, not the mode this card was set up
        // with. So the countdown on any card runs only while the map is in event or hero mode.
        if( StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE
            || StoryMapManager.instance.GetStoryStageType() == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE )
        {
            // Once the end has been handled, this flag stops all further countdown work for this
            // card.
            if( m_bEventEnd == false )
            {
                // Frame times add up here so that the label is rewritten about once per second
                // rather than every frame.
                deltaTime += UnityEngine.Time.deltaTime;

                // Remaining time is recomputed every frame, so the end is caught on the first
                // frame it passes, even between label refreshes.
                long m_Time = m_Event_EndTime - UserManager.instance.GetCommandTime();

                // When the end is reached, the handling matches the setters: the flag is set,
                // StorySelectStage is told, and the end text is shown with no effect and the
                // normal font.
                if( m_Time <= 0 )
                {
                    m_bEventEnd = true;
                    m_Ani_Frame.GetComponent<StorySelectStage>().SetStageEventEnd( m_bEventEnd );

                    m_Event_Time.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_BATTLE_EVENT_END );
                    m_Event_Time.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;

                    LocalizeManager.instance.ForcedLocalizeFont( m_Event_Time.gameObject, LocalizeManager.FONTSTYLEIDX.NORMAL );
                }

                // Once at least 1.0 seconds have gathered, the counter resets to 0 instead of
                // subtracting 1, so the leftover fraction is dropped. For example, 1.02 seconds
                // becomes 0.
                if( deltaTime >= (float)( 1.0f ) )
                {
                    deltaTime = 0.0f;

                    // A positive remaining time redraws the countdown. The else branch is reached
                    // only in a frame where the check above has already handled the end, so it
                    // sets the same values again.
                    if( m_Time > 0 )
                    {
                        m_Event_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_ProgressBar_Setting( (int)( m_Time ), false );
                    }
                    else if( m_Time <= 0 )
                    {
                        m_bEventEnd = true;
                        m_Ani_Frame.GetComponent<StorySelectStage>().SetStageEventEnd( m_bEventEnd );

                        m_Event_Time.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage( String_Define.T_String.TB_BATTLE_EVENT_END );
                        m_Event_Time.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;

                        LocalizeManager.instance.ForcedLocalizeFont( m_Event_Time.gameObject, LocalizeManager.FONTSTYLEIDX.NORMAL );
                    }
                }
            }
        }
    }
}
