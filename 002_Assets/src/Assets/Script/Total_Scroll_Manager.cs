/*
 * Builds the scrolling card lists for the story, event, hero-event, crop, friend, unit and
 * arena-hero panels, and removes the lock buttons for unlocked magic slots. Each Create method
 * first calls Hide_Panel and then activates the one frame it fills. It then filters rows from
 * TableManager, StoryManager, ArmyManager or FriendManager and instantiates one card per row under
 * that frame's grid, setting its offset. Every created card, or its resize wrapper, is appended to
 * the shared m_Card_Array. Dragging is turned on only when the card count is above
 * m_iScroll_Drag_Enable_Count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Total_Scroll_Manager : MonoBehaviour {

	/// <summary>
	/// Lists the story stages of one node, but only when the player has reached that node. Stages
	/// come from the story stage table and are limited to those whose iID does not pass the
	/// server's iStaticStageId.
	/// </summary>
	public void Create_Story_Stage_Scroll( int Node , bool FirstStart = false , bool ani_play = true )
	{
		// Called before the frame is shown so that only one panel is active at a time.
		Hide_Panel();

		m_obj_Scenario_Scroll_Frame.gameObject.SetActive(true);	
		
		int PlayerNowNtde = UserManager.instance.GetNowNodeIdx();

		// A node ahead of the player's current node gets no cards; the else branch hides the panel
		// that was just activated.
		if( PlayerNowNtde >= Node )
		{
			List<StoryStageTable> tempList = new List<StoryStageTable>();
			Dictionary<int , StoryStageTable> StroyStageTableMap = TableManager.instance.GetStroyStageTableMap();

			foreach( KeyValuePair<int , StoryStageTable> P in StroyStageTableMap )
			{			
				// Both conditions must hold: the row belongs to the requested node, and it is not
				// past the latest stage the server reports for the player.
				if( P.Value.iNode == Node 
					&& P.Value.iID <= UserManager.instance.GetStoryInfoOnServer.iStaticStageId )
				{
					tempList.Add(P.Value);
				}
	        }
		
			// Compares m2 against m1, which gives descending order, so the highest stage id is
			// placed at the top of the list.
			tempList.Sort(delegate(StoryStageTable m1 , StoryStageTable m2 ) {			
				return m2.iID.CompareTo(m1.iID);
			} );
			
			for ( int i = 0 ; i < tempList.Count ; ++i )
		    {
		        // Cards are stacked downward 140 units apart; for example, i = 2 gives a local y
		        // of -280.
		        Vector3 temp = new Vector3( (float)0 , (float)i* (float)-140 , 0 );

				// The world position and rotation passed here do not matter much, because the
				// parent, local position and scale are set on the following lines.
				GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Story_Stage_Scroll_Item_2 , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
				
		        // Parenting to the grid comes before localPosition, so the offset is measured from
		        // the grid rather than from the world.
		        Card.transform.parent = m_obj_Scenario_Scroll_Grid.transform;
				Card.transform.localPosition = temp;
				Card.transform.localScale = new Vector3(1, 1, 1);
				Card.GetComponent<Story_Card>().Set_Story_Card( tempList[i] );
				m_Card_Array.Add( Card );
			}

			// Hides the frame again when the node has no stage the player can see, so no empty
			// list stays on screen.
			if(tempList.Count == 0)
			{
				Hide_Panel();
			}
	
			// The comparison is strict; for example, with a threshold of 4, four cards leave
			// dragging off and five cards turn it on.
			if( tempList.Count > m_iScroll_Drag_Enable_Count )
			{
				m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
			}
			else
			{
				m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
			}
		}
		else
		{
			Hide_Panel();
		}
	}
	/// <summary>
	/// Shows the stage events whose category is EVENT_MODE as vertical cards spaced 140 units
	/// apart, in the order StoryManager returns them.
	/// </summary>
	public void Create_Event_Stage_Scroll( bool ani_play = true )
	{
		Hide_Panel();
		
		m_obj_Scenario_Scroll_Frame.gameObject.SetActive(true);	
		
		List<StoryManager.StageEventDto> tempList = new List<StoryManager.StageEventDto>();
		
		List<StoryManager.StageEventDto> stageEventList = StoryManager.instance.GetStageEventList();
		
		foreach( StoryManager.StageEventDto m_StageEvent in stageEventList )
		{			
			// Only EVENT_MODE entries are kept; HERO_MODE entries go to Create_Hero_Stage_Scroll.
			if(m_StageEvent.iCategory == (int)StoryManager.Event_Category.EVENT_MODE)
			{
				tempList.Add(m_StageEvent);
			}
        }
		
		for ( int i = 0 ; i < tempList.Count ; ++i )
	    {
	        Vector3 temp = new Vector3( (float)0 , (float)i* (float)-140 , 0 );

			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Story_Stage_Scroll_Item_2 , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
			
	        Card.transform.parent = m_obj_Scenario_Scroll_Grid.transform;
			Card.transform.localPosition = temp;
			Card.transform.localScale = new Vector3(1, 1, 1);
			// Set_Event_Card, not Set_Story_Card, fills the same prefab from the event data.
			Card.GetComponent<Story_Card>().Set_Event_Card( tempList[i] );
			m_Card_Array.Add( Card );
		}
	
		// Unlike the story list, an empty result does not hide the frame again.
		if( tempList.Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	/// <summary>
	/// Works like Create_Event_Stage_Scroll but keeps HERO_MODE events and fills each card with
	/// Set_Hero_Event_Card.
	/// </summary>
	public void Create_Hero_Stage_Scroll()
	{
		Hide_Panel();
		
		m_obj_Scenario_Scroll_Frame.gameObject.SetActive(true);

		List<StoryManager.StageEventDto> tempList = new List<StoryManager.StageEventDto>();
		
		List<StoryManager.StageEventDto> stageEventList = StoryManager.instance.GetStageEventList();

		foreach( StoryManager.StageEventDto m_StageEvent in stageEventList )
		{			
			if(m_StageEvent.iCategory == (int)StoryManager.Event_Category.HERO_MODE)
			{
				tempList.Add(m_StageEvent);
			}
        }
		
		for ( int i = 0 ; i < tempList.Count ; ++i )
	    {
	        Vector3 temp = new Vector3( (float)0 , (float)i * (float)-140 , 0 );

			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Story_Stage_Scroll_Item_2 , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
			
	        Card.transform.parent = m_obj_Scenario_Scroll_Grid.transform;
			Card.transform.localPosition = temp;
			Card.transform.localScale = new Vector3(1, 1, 1);
			Card.GetComponent<Story_Card>().Set_Hero_Event_Card( tempList[i] );
			m_Card_Array.Add( Card );
		}
		
		if( tempList.Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Scenario_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}
	

	/// <summary>
	/// Builds a horizontal list of released crop cards whose unlock level is no more than five
	/// above the player's level. Cards above the player's level are shown as locked.
	/// </summary>
	public void Create_Corp_Scroll_Frame()
	{
		Hide_Panel();
		
		m_obj_Out_Frame.gameObject.SetActive(true);	
		
		// Both values are read once, before the loops, and are used to judge every card.
		int sLevel = Game_Ui_Controller.instance.GetLevel();	// 현재 레벨
		int iMyCoin = Game_Ui_Controller.instance.GetCoin();	// 현재 보유 Gold	
		
		int Corp_Card_Count = 0;

		// The first pass counts into SusLevel how many released crops fall within the five-level
		// window, using the same test as the second pass.
		int SusLevel = 0;
		foreach(GrainTable TempITable in TableManager.instance.GetGrainTableMap().Values)
		{
			if(TempITable.iRelease == (int)ITEM_GRAIN_USE.RELEASE_USE)
			{
				int LockLevel = TempITable.iLevel;
				
				// When offline or in level-test mode, the test level replaces the player's level
				// for both the window test and the lock test.
				if( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE ||
				    SettingManager.instance.m_eLevelTest == SettingManager.SWITCH.ON )
				{
					sLevel = SettingManager.instance.m_iTestLevel;
				}
				// For example, at level 10 a crop needing level 15 passes, since 15 <= 10 + 5, and
				// a crop needing level 16 is skipped.
				if( LockLevel <= sLevel + 5 )
				{
					SusLevel++;
				}
			}
		}
		
		// The second pass creates the cards, in the order the table map's Values are enumerated.
		foreach(GrainTable TempITable in TableManager.instance.GetGrainTableMap().Values)
		{
			if(TempITable.iRelease == (int)ITEM_GRAIN_USE.RELEASE_USE)
			{
				int StaticID = TempITable.iID;
				int LockLevel = TempITable.iLevel;
				
				if( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE ||
				  	SettingManager.instance.m_eLevelTest == SettingManager.SWITCH.ON )
				{
					sLevel = SettingManager.instance.m_iTestLevel;
				}
				
				if( LockLevel <= sLevel + 5 )
				{									
			        // Corp_Card_Count only goes up when a card is created, so skipped crops leave
			        // no gaps; the third card sits at x = 2 * Out_Scroll_Distance.
			        Vector3 temp = new Vector3( (float)(Corp_Card_Count * Out_Scroll_Distance) , (float)0 , 0 );

					GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Corp_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
					
			        Card.transform.parent = m_obj_Out_Grid.transform;
					Card.transform.localPosition = temp;
					Card.transform.localScale = new Vector3(1, 1, 1);
					Card.GetComponent<Corp_Controller>().Set_Corp_Level(LockLevel);
					Card.GetComponent<Corp_Controller>().Set_Corp_Static_Number(StaticID);
					Card.GetComponent<Tutorial_Play>().Set_Tutorial_Static_Number(StaticID);
					// Points the card's drag contents at the outer frame's panel, so dragging a
					// card scrolls that list.
					Card.GetComponent<UIDragPanelContents>().panel = m_obj_Out_Frame.GetComponent<UIPanel>();

					// The row is fetched again by its static id, and every label below is filled
					// from this copy.
					GrainTable GrainITable = TableManager.instance.GetGrainTableOnStaticId( StaticID );

					// GetComponentsInChildren returns a fixed array that includes the card's own
					// transform. Destroy in the loop only takes effect at the end of the frame, so
					// the objects named later in the array can still be read.
					Transform[] allChildren = Card.GetComponentsInChildren<Transform>();
					foreach (Transform child in allChildren) 
					{
						if( child.name == "Label(Name)")
						{
							child.GetComponent<UILabel>().text = GrainITable.szName;
							LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
						}
						if( child.name == "Label(Money)")
						{
							// With fewer coins than the cost, the price text starts with an NGUI
							// colour tag that draws it in red; for example, 90 coins against a
							// cost of 100 gives "[FF0000]100".
							if(iMyCoin >= GrainITable.iInvestCoin)
							{
                                child.GetComponent<UILabel>().text = GrainITable.iInvestCoin.ToString();
								LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
							}
							else
							{
								child.GetComponent<UILabel>().text = "[FF0000]" + GrainITable.iInvestCoin.ToString();						
								LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
							}
						}
						if( child.name == "Label(info)")
						{
							// The produce time is set here first; on a locked card the object
							// holding it is then destroyed further down in the same pass.
							child.GetComponent<UILabel>().text = SetTime_String_Setting(GrainITable.iProduceTime);
							LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
						}
						// A card counts as locked when its level is above the player's level; for
						// example, at level 10 a level-14 crop is listed but locked, and a level-8
						// crop is unlocked.
						if( LockLevel > sLevel )
						{
							// A locked card keeps only the required-level text and loses its info
							// label and price object.
							if( child.name == "Label(level)")
							{
                                child.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + GrainITable.iLevel.ToString();
								LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
							}
							if( child.name == "Label(info)")
							{
								GameObject.Destroy(child.gameObject);
							}
							if( child.name == "price")
							{
								GameObject.Destroy(child.gameObject);
							}
						}
						else
						{
							// An unlocked card loses its level label instead.
							if( child.name == "Label(level)")
							{
								GameObject.Destroy(child.gameObject);
							}
						}
						if( child.name == "_icon")
						{
							// The icon prefab comes from BuildResourceManager by the row's
							// ImageIndex. It is instantiated under the "_icon" child.
							UnityEngine.Object Sprite = (UnityEngine.Object)BuildResourceManager.instance.GetCropCardUIResource( GrainITable.ImageIndex );
							GameObject icon = (GameObject)(UnityEngine.Object.Instantiate( Sprite , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
							icon.transform.parent = child.transform;
							icon.transform.localPosition = ((GameObject)Sprite).GetComponent<UISprite>().gameObject.transform.localPosition;
							// The icon takes the prefab's local position and is scaled to the
							// atlas sprite's outer width and height, with the prefab's own z
							// scale.
							icon.transform.localScale = new Vector3(((GameObject)Sprite).GetComponent<UISprite>().GetAtlasSprite().outer.width, ((GameObject)Sprite).GetComponent<UISprite>().GetAtlasSprite().outer.height, ((GameObject)Sprite).GetComponent<UISprite>().gameObject.transform.localScale.z);
						}
					}

					// Card_Case 생성
					GameObject Ui_Card_Case = (GameObject)Ui_Link.instance.m_Card_Case_Resize;
					// The card case is a copy of the Ui_Link prefab parented to the card, with its
					// local position, scale and rotation copied from the prefab.
					GameObject NewObj_card_Case = (GameObject)(UnityEngine.Object.Instantiate( Ui_Card_Case, new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
		            NewObj_card_Case.transform.parent = Card.transform;
					NewObj_card_Case.transform.localPosition = Ui_Card_Case.gameObject.transform.localPosition;
					NewObj_card_Case.transform.localScale = Ui_Card_Case.gameObject.transform.localScale;
					NewObj_card_Case.transform.localRotation = Ui_Card_Case.gameObject.transform.localRotation; 

					// Card Back 생성
					GameObject Ui_Card_Back 	= (GameObject)Ui_Link.instance.m_Card_Back;
					// The card back is nested inside the card case, not directly under the card.
					GameObject NewObj_Card_Back = (GameObject)(UnityEngine.Object.Instantiate( Ui_Card_Back , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
			        NewObj_Card_Back.transform.parent = NewObj_card_Case.transform;
					NewObj_Card_Back.transform.localPosition = Ui_Card_Back.gameObject.transform.localPosition;
					NewObj_Card_Back.transform.localScale = Ui_Card_Back.gameObject.transform.localScale;
					NewObj_Card_Back.transform.localRotation = Ui_Card_Back.gameObject.transform.localRotation;
					
					Transform[] Back_allChildren = NewObj_Card_Back.GetComponentsInChildren<Transform>();
					foreach (Transform child in Back_allChildren) 
					{
						// Strips these named children from the card back. Any child with another
						// name is kept.
						if( child.name == "line_unit")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_line_unit")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_line_0")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_line_1")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_line_2")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_line_3")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "equip_Item")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "line_1")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "line_2")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "line_3")
						{
							GameObject.Destroy(child.gameObject);
						}
						if( child.name == "list_back_unit")
						{
							GameObject.Destroy(child.gameObject);
						}
					}
			
					// The count goes up after the card is built, so the next card's x offset
					// includes this one.
					Corp_Card_Count ++;
					m_Card_Array.Add( Card );
				}
			}
		}
		
		// Dragging depends on the number of crop cards actually created, not on the number of
		// table rows.
		if( Corp_Card_Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = false;	
		}
	}

	/// <summary>
	/// Removes the menu lock buttons for magic slots 4 up to the slot count the user has. With 3 or
	/// fewer slots, nothing is removed.
	/// </summary>
	public void SettingMagicSlotLock()
	{
		int iMaxEquipMagic = UserManager.instance.UserInfoValue.iEquipMagicSlotNumber;

		if(iMaxEquipMagic > 3)
		{
			// The upper bound is inclusive; for example, six slots give i = 4, 5 and 6.
			for( int i = 4 ; i < iMaxEquipMagic + 1 ; i++ ) 
			{
				// The index is appended after a fixed "0"; for example, i = 5 gives
				// "[Button]Lock_05".
				string iTag = "[Button]Lock_0" + i;

				// The children are collected again for each slot number. Objects destroyed earlier
				// in the loop are still listed until the end of the frame.
				Transform[] allMenuChildren = m_obj_Out_Menu.GetComponentsInChildren<Transform>();
				foreach (Transform MenuChild in allMenuChildren) 
				{
					if(MenuChild.name == iTag )
					{
						GameObject.Destroy(MenuChild.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows up to nine friend or adventurer heroes as horizontal cards 270 units apart. The hero
	/// currently set as the ally is marked as selected.
	/// </summary>
	public void Create_Setting_Friend_Scroll_Frame()
	{
		Hide_Panel();
		
		m_obj_Setting_Friend_Frame.gameObject.SetActive(true);
		
		List<FriendManager.TotalFriendHeroInfo> FriendHeroList = FriendManager.instance.GetTotalFriendHeroList();

		
		int Setting_Card_Count = FriendHeroList.Count;

		// Only the first nine entries of the list get cards; for example, 12 friend heroes produce
		// 9 cards.
		if(Setting_Card_Count > 9)
		{
			Setting_Card_Count = 9;
		}

		int iCardCount = 0;
		
		for ( int i = 0 ; i < Setting_Card_Count ; ++i )
	    {			
	       	Vector3 temp = new Vector3( (float)i * (float)270 , (float)0 , 0);

			// Each card sits inside a resize wrapper copied from Ui_Link. The wrapper is placed on
			// the grid, and the card goes inside the wrapper's scale frame.
			GameObject Scroll_Resize = (GameObject)Ui_Link.instance.m_Card_Resize;
			GameObject NewObj_Resize = (GameObject)(UnityEngine.Object.Instantiate( Scroll_Resize, new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            NewObj_Resize.transform.parent = m_obj_Setting_Friend_Grid.transform;
			NewObj_Resize.transform.localPosition = temp;
			NewObj_Resize.transform.localScale = Scroll_Resize.gameObject.transform.localScale;
			NewObj_Resize.transform.localRotation = Scroll_Resize.gameObject.transform.localRotation; 

			GameObject NewObj_ScaleFrame = NewObj_Resize.GetComponent<Card_Resize>().GetScaleFrame();

			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Hero_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            Card.transform.parent = NewObj_ScaleFrame.transform;
			Card.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
			Card.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
			Card.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation; 

			// The wrapper and the card are linked both ways, here and through
			// Hero_Card.SetCardFrame below.
			NewObj_Resize.GetComponent<Card_Resize>().SetCardFrame( Card );

			bool Card_Through = false;

			// FRIEND entries are compared through m_FriendList and all other types through
			// m_AdventurerList. Both the unit's static id and the owning user id must match
			// m_Alliance_Equip_Info.
			if( FriendHeroList[i].m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND )
			{
				if( m_Alliance_Equip_Info.UnitInfo.iStaticUnitId == FriendHeroList[i].m_FriendList.unit.iStaticUnitId 
				   && m_Alliance_Equip_Info.lAllies_User_Id == FriendHeroList[i].m_FriendList.iUserId )
				{
					Card_Through = true;
				}
			}
			else
			{
				if( m_Alliance_Equip_Info.UnitInfo.iStaticUnitId == FriendHeroList[i].m_AdventurerList.unit.iStaticUnitId 
				   && m_Alliance_Equip_Info.lAllies_User_Id == FriendHeroList[i].m_AdventurerList.iUserId )
				{
					Card_Through = true;
				}
			}		
					
			GameObject m_Hero_Script_Setting_Friend = Card.GetComponent<Hero_Card>().m_Script_Setting_Friend;
			// The drag contents belong to the card's setting-friend child, so dragging from that
			// child scrolls this frame.
			m_Hero_Script_Setting_Friend.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Friend_Frame.GetComponent<UIPanel>();
			
			Card.GetComponent<Hero_Card>().SetCardFrame( NewObj_Resize );			
			Card.GetComponent<Hero_Card>().SetSettingFriendInfo( FriendHeroList[i] , Card_Through );
			iCardCount ++;
			// The wrapper, not the inner card, is stored in m_Card_Array, and this is what the
			// grid receives through SetArray.
			m_Card_Array.Add( NewObj_Resize );
		}

		// EquipSetting runs before SetArray, and FriendSetting runs after it on the array just
		// passed in.
		m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().EquipSetting();
		m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().SetArray(m_Card_Array);		
		m_obj_Setting_Friend_Grid.GetComponent<Setting_Friend_Scroll_Grid>().FriendSetting();

		// iCardCount ends equal to Setting_Card_Count, so it is at most 9.
		if( iCardCount > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Setting_Friend_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Setting_Friend_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	/// <summary>
	/// Shows up to nine owned regular units, ordered by static unit id, as horizontal cards 250
	/// units apart. Units that are equipped and are not allies are marked as selected.
	/// </summary>
	public void Create_Setting_Unit_Scroll_Frame()
	{
		Hide_Panel();
		
		m_obj_Setting_Unit_Frame.gameObject.SetActive(true);

		List<ArmyManager.UnitDto> ArmyUnitList = new List<ArmyManager.UnitDto>();

		List<ArmyManager.UnitDto> tempUnitList = ArmyManager.instance.GetArmyUnitList();
		
		// StaticUnitID 순으로 정렬을 해준다.
		tempUnitList.Sort(delegate(ArmyManager.UnitDto m1, ArmyManager.UnitDto m2) {
			return m1.iStaticUnitId.CompareTo(m2.iStaticUnitId);
		});
		
		// 일반 Unit만 Unitlist에 추가해준다.
		for( int i = 0 ; i < tempUnitList.Count ; i++ )
		{						
			UnitTable UTable = TableManager.instance.GetUnitTableOnStaticId( tempUnitList[i].iStaticUnitId );
			
			// 보유중이며 일반 유닛인지 체크
			if(tempUnitList[i].iUnitNumber > 0 && UTable.bHero == (int)BattleManager.HERO_TYPE.UNIT)
			{
				ArmyUnitList.Add(tempUnitList[i]);
			}
		}
		
		int Setting_Card_Count = ArmyUnitList.Count;
		
		// 만약 갯수가 9개가 넘어가면 9개까지만 작성해준다.	
		if( Setting_Card_Count > 9)
		{
			Setting_Card_Count = 9;	
		}	
	    
		for ( int i = 0 ; i < Setting_Card_Count ; ++i )
	    {	
			// 리스트 간의 거리 설정
	       	Vector3 temp = new Vector3( (float)i * (float)250 , 0 , 0 );
			
			GameObject Scroll_Resize = (GameObject)Ui_Link.instance.m_Card_Resize;
			GameObject NewObj_Resize = (GameObject)(UnityEngine.Object.Instantiate( Scroll_Resize, new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            NewObj_Resize.transform.parent = m_obj_Setting_Unit_Grid.transform;
			NewObj_Resize.transform.localPosition = temp;
			NewObj_Resize.transform.localScale = Scroll_Resize.gameObject.transform.localScale;
			NewObj_Resize.transform.localRotation = Scroll_Resize.gameObject.transform.localRotation; 

			GameObject NewObj_ScaleFrame = NewObj_Resize.GetComponent<Card_Resize>().GetScaleFrame();
			
			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Unit_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            Card.transform.parent = NewObj_ScaleFrame.transform;
			// The card is instantiated from r_Unit_Scroll_Item, but its local position, scale and
			// rotation are copied from r_Hero_Scroll_Item.
			Card.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
			Card.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
			Card.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation; 

			NewObj_Resize.GetComponent<Card_Resize>().SetCardFrame( Card );
			
			bool Card_Through = false;
			
			// 장착중인 유닛인지 확인해서 select 체크를 해준다.
			for ( int j = 0 ; j < m_Unit_Equip_InfoList.Count ; ++j )
	   		{		
				// 같은 Staticid와 unitid가 장착되어있는지 같은 id는 무조건쌍이고 Id키다.
				if( m_Unit_Equip_InfoList[j].UnitInfo.iStaticUnitId == ArmyUnitList[i].iStaticUnitId &&
				    m_Unit_Equip_InfoList[j].UnitInfo.iUnitId == ArmyUnitList[i].iUnitId &&
				    m_Unit_Equip_InfoList[j].bAllies == false )			// 장착된 유닛이면서 용병이 아니면
				{							
					Card_Through = true;
				}
			}
						
			Card.GetComponent<Unit_Card>().SetCardFrame( NewObj_Resize );
			// The third argument is passed as 0.
			Card.GetComponent<Unit_Card>().SetSettingUnitInfo( ArmyUnitList[i] , Card_Through , 0 );

			// [버튼] 에 대한 drag목표 인식 시킨다.
			GameObject m_Unit_Script_Setting_Unit = Card.GetComponent<Unit_Card>().m_Script_Setting_Unit;			
			m_Unit_Script_Setting_Unit.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Unit_Frame.GetComponent<UIPanel>();

			
			m_Card_Array.Add( NewObj_Resize );
		}
		
		// Same sequence as the friend list: EquipSetting, then SetArray with the wrappers, then
		// UnitSetting.
		m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().EquipSetting();
		m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().SetArray(m_Card_Array);	
		m_obj_Setting_Unit_Grid.GetComponent<Setting_Unit_Scroll_Grid>().UnitSetting();
		
		
		// 갯수에 따라 ScrollBar를 On Off 시켜준다.
		if( Setting_Card_Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Setting_Unit_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Setting_Unit_Frame.GetComponent<UIDraggablePanel>().enabled = false;	
		}
	}

	


	/// <summary>
	/// Shows up to nine hero cards for the arena setting, 270 units apart. The currently equipped
	/// hero comes first, followed by the other heroes that are not already in
	/// m_Arena_Hero_Equip_InfoList.
	/// </summary>
	public void Create_Setting_Arena_Hero_Scroll_Frame()
	{
		Hide_Panel();
		
		m_obj_Setting_Hero_Frame.gameObject.SetActive(true);

		List<ArmyManager.UnitDto> ArmyUnitList = new List<ArmyManager.UnitDto>();
		
		// 보유중인 유닛 카드들의 정보를 불러온다.
		List<ArmyManager.UnitDto> tempUnitList = ArmyManager.instance.GetArmyUnitList();

		// The owned list is sorted with SortingManager's HeroSort, and both passes below keep that
		// order.
		tempUnitList.Sort( SortingManager.instance.HeroSort );
		
		for( int i = 0 ; i < tempUnitList.Count ; i++ )
		{			
			UnitTable UTable  = TableManager.instance.GetUnitTableOnStaticId(  tempUnitList[i].iStaticUnitId  );
			
			// The first pass adds only the hero matching m_Hero_Equip_Info by static id and unit
			// id, which places it at index 0 of ArmyUnitList.
			if( UTable.bHero == (int)BattleManager.HERO_TYPE.HERO && 
			   m_Hero_Equip_Info.UnitInfo.iStaticUnitId == tempUnitList[i].iStaticUnitId && 
			   m_Hero_Equip_Info.UnitInfo.iUnitId == tempUnitList[i].iUnitId )
			{
			    ArmyUnitList.Add(tempUnitList[i]);
			}
		}

		for( int i = 0 ; i < tempUnitList.Count ; i++ )
		{			
			UnitTable UTable  = TableManager.instance.GetUnitTableOnStaticId(  tempUnitList[i].iStaticUnitId  );
			
			if( UTable.bHero == (int)BattleManager.HERO_TYPE.HERO )
			{
				bool chk = false;
				// Heroes already in the arena equip list are matched by iUnitId alone and left
				// out.
				for(int y = 0; y < m_Arena_Hero_Equip_InfoList.Count; y++)
				{
					if(m_Arena_Hero_Equip_InfoList[y].UnitInfo.iUnitId == tempUnitList[i].iUnitId)
					{
						chk = true;
					}
				}
				
				if(chk != true)
				{
					// The equipped hero was added in the first pass, so it is skipped here to
					// avoid listing it twice.
					if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == tempUnitList[i].iStaticUnitId && 
						m_Hero_Equip_Info.UnitInfo.iUnitId == tempUnitList[i].iUnitId )
					{
						continue;
					}
					
					ArmyUnitList.Add(tempUnitList[i]);
				}
			}
		}
		
		int Setting_Card_Count = ArmyUnitList.Count;
		
		// 만약 갯수가 9개가 넘어가면 9개까지만 작성해준다.	
		if( Setting_Card_Count > 9 )
		{
			Setting_Card_Count = 9;	
		}	
	    
		for ( int i = 0 ; i < Setting_Card_Count ; ++i )
	    {	
			// 리스트 간의 거리 설정
	       	Vector3 temp = new Vector3( (float)i * (float)270 , 0 , 0  );
			
			GameObject Scroll_Resize = (GameObject)Ui_Link.instance.m_Card_Resize;
			GameObject NewObj_Resize = (GameObject)(UnityEngine.Object.Instantiate( Scroll_Resize, new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            NewObj_Resize.transform.parent = m_obj_Setting_Hero_Grid.transform;
			NewObj_Resize.transform.localPosition = temp;
			NewObj_Resize.transform.localScale = Scroll_Resize.gameObject.transform.localScale;
			NewObj_Resize.transform.localRotation = Scroll_Resize.gameObject.transform.localRotation; 

			GameObject NewObj_ScaleFrame = NewObj_Resize.GetComponent<Card_Resize>().GetScaleFrame();
			
			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Hero_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;						
            Card.transform.parent = NewObj_ScaleFrame.transform;
			Card.transform.localPosition = r_Hero_Scroll_Item.gameObject.transform.localPosition;
			Card.transform.localScale = r_Hero_Scroll_Item.gameObject.transform.localScale;
			Card.transform.localRotation = r_Hero_Scroll_Item.gameObject.transform.localRotation; 

			NewObj_Resize.GetComponent<Card_Resize>().SetCardFrame( Card );

			bool Card_Through = false;
			
			// 현재 장착중인 영웅은 선택된채로 표시 해준다.
			if( m_Hero_Equip_Info.UnitInfo.iStaticUnitId == ArmyUnitList[i].iStaticUnitId && 
			   m_Hero_Equip_Info.UnitInfo.iUnitId == ArmyUnitList[i].iUnitId )
			{
				Card_Through = true;
			}
					
			// [버튼] 에 대한 drag목표 인식 시킨다.
			GameObject m_Hero_Script_Setting_Arena_Hero = Card.GetComponent<Hero_Card>().m_Script_Setting_Arena_Hero;
			m_Hero_Script_Setting_Arena_Hero.GetComponent<UIDragPanelContents>().panel = m_obj_Setting_Hero_Frame.GetComponent<UIPanel>();
			
			Card.GetComponent<Hero_Card>().SetCardFrame( NewObj_Resize );			
			Card.GetComponent<Hero_Card>().SetSettingArenaHeroInfo( ArmyUnitList[i] , Card_Through );
			m_Card_Array.Add( NewObj_Resize );
		}

		// Same sequence as the other setting grids: EquipSetting, then SetArray, then HeroSetting.
		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().EquipSetting();
		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().SetArray(m_Card_Array);		
		m_obj_Setting_Hero_Grid.GetComponent<Setting_Hero_Scroll_Grid>().HeroSetting();
		
		// 갯수에 따라 ScrollBar를 On Off 시켜준다.
		if( Setting_Card_Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Setting_Hero_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Setting_Hero_Frame.GetComponent<UIDraggablePanel>().enabled = false;	
		}
	}	
}
