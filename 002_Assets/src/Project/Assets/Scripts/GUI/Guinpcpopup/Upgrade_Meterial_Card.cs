/*
 * Fills a row of three upgrade-material cards from a three-entry window of an evolve list.
 * SetUpgradeUnitItem_Info first hides every card's unit panel, item panel and select mark. It then
 * walks the window and sends each entry, by material type, to the hero or item filler, or clears
 * the card once the list runs out. Each filler passes the entry to the slot's
 * UpGrade_Meterial_Setting component, switches on the matching species, frame, grade or rank
 * widgets, and shows the select mark when the entry is already in UnitUpgradeManager's equip
 * material list. The fillers only switch things on, so they depend on the caller's hide pass
 * running first.
 */
using UnityEngine;
using System.Collections.Generic;


public class Upgrade_Meterial_Card : MonoBehaviour {

	/// <summary>
	/// Card roots for slots 0, 1 and 2. Each must carry an UpGrade_Meterial_Setting component,
	/// which receives the entry data or a clear for its slot.
	/// </summary>
	public GameObject 	m_Upgrade_Slot_1;
	public GameObject 	m_Upgrade_Slot_2;
	public GameObject 	m_Upgrade_Slot_3;

	/// <summary>
	/// Unit panels for each slot. Only Hero_Slot_Card_Setting turns them on, after the list setter
	/// has hidden all three.
	/// </summary>
	public GameObject 	m_Upgrade_Unit_Slot_1;
	public GameObject 	m_Upgrade_Unit_Slot_2;
	public GameObject 	m_Upgrade_Unit_Slot_3;

	/// <summary>
	/// Slot 0 widget set. Attribute0..4 stand for species types 1..5, Line0..5 for the frame
	/// colours, Grade and Grade_Blank hold children named grade_star_N, and Item_Rank1..6 for item
	/// ranks 1..6.
	/// </summary>
	public GameObject 	m_Slot1_Alliance;
	public GameObject 	m_Slot1_Attribute0;
	public GameObject 	m_Slot1_Attribute1;
	public GameObject 	m_Slot1_Attribute2;
	public GameObject 	m_Slot1_Attribute3;
	public GameObject 	m_Slot1_Attribute4;
	public GameObject 	m_Slot1_Line0;
	public GameObject 	m_Slot1_Line1;
	public GameObject 	m_Slot1_Line2;
	public GameObject 	m_Slot1_Line3;
	public GameObject 	m_Slot1_Line4;
	public GameObject 	m_Slot1_Line5;
	public GameObject	m_Slot1_Grade;
	public GameObject	m_Slot1_Grade_Blank;
	public GameObject 	m_Slot1_Level;
	public GameObject	m_Slot1_Img;
	public GameObject	m_Slot1_Select;
	public GameObject	m_Slot1_Item_Slot;
	public GameObject 	m_Slot1_Item_Img;
	public GameObject 	m_Slot1_Item_Rank1;
	public GameObject 	m_Slot1_Item_Rank2;
	public GameObject 	m_Slot1_Item_Rank3;
	public GameObject 	m_Slot1_Item_Rank4;
	public GameObject 	m_Slot1_Item_Rank5;
	public GameObject 	m_Slot1_Item_Rank6;
	public GameObject 	m_Slot1_Item_Level_Frame;
	public GameObject 	m_Slot1_Item_Level_Text;
	public GameObject 	m_Slot1_Equip;

	/// <summary>
	/// Slot 1 widget set, with the same layout and meaning as slot 0's.
	/// </summary>
	public GameObject 	m_Slot2_Alliance;
	public GameObject 	m_Slot2_Attribute0;
	public GameObject 	m_Slot2_Attribute1;
	public GameObject 	m_Slot2_Attribute2;
	public GameObject 	m_Slot2_Attribute3;
	public GameObject 	m_Slot2_Attribute4;
	public GameObject 	m_Slot2_Line0;
	public GameObject 	m_Slot2_Line1;
	public GameObject 	m_Slot2_Line2;
	public GameObject 	m_Slot2_Line3;
	public GameObject 	m_Slot2_Line4;
	public GameObject 	m_Slot2_Line5;
	public GameObject	m_Slot2_Grade;
	public GameObject	m_Slot2_Grade_Blank;
	public GameObject 	m_Slot2_Level;
	public GameObject	m_Slot2_Img;
	public GameObject	m_Slot2_Select;
	public GameObject	m_Slot2_Item_Slot;
	public GameObject 	m_Slot2_Item_Img;
	public GameObject 	m_Slot2_Item_Rank1;
	public GameObject 	m_Slot2_Item_Rank2;
	public GameObject 	m_Slot2_Item_Rank3;
	public GameObject 	m_Slot2_Item_Rank4;
	public GameObject 	m_Slot2_Item_Rank5;
	public GameObject 	m_Slot2_Item_Rank6;
	public GameObject 	m_Slot2_Item_Level_Frame;
	public GameObject 	m_Slot2_Item_Level_Text;
	public GameObject 	m_Slot2_Equip;

	/// <summary>
	/// Slot 2 widget set, with the same layout and meaning as slot 0's.
	/// </summary>
	public GameObject 	m_Slot3_Alliance;
	public GameObject 	m_Slot3_Attribute0;
	public GameObject 	m_Slot3_Attribute1;
	public GameObject 	m_Slot3_Attribute2;
	public GameObject 	m_Slot3_Attribute3;
	public GameObject 	m_Slot3_Attribute4;
	public GameObject 	m_Slot3_Line0;
	public GameObject 	m_Slot3_Line1;
	public GameObject 	m_Slot3_Line2;
	public GameObject 	m_Slot3_Line3;
	public GameObject 	m_Slot3_Line4;
	public GameObject 	m_Slot3_Line5;
	public GameObject	m_Slot3_Grade;
	public GameObject	m_Slot3_Grade_Blank;
	public GameObject 	m_Slot3_Level;
	public GameObject	m_Slot3_Img;
	public GameObject	m_Slot3_Select;
	public GameObject	m_Slot3_Item_Slot;
	public GameObject 	m_Slot3_Item_Img;
	public GameObject 	m_Slot3_Item_Rank1;
	public GameObject 	m_Slot3_Item_Rank2;
	public GameObject 	m_Slot3_Item_Rank3;
	public GameObject 	m_Slot3_Item_Rank4;
	public GameObject 	m_Slot3_Item_Rank5;
	public GameObject 	m_Slot3_Item_Rank6;
	public GameObject 	m_Slot3_Item_Level_Frame;
	public GameObject 	m_Slot3_Item_Level_Text;
	public GameObject 	m_Slot3_Equip;

	/// <summary>
	/// Hides the unit panels, select marks, item panels and equip marks on all three cards. It
	/// leaves each card's UpGrade_Meterial_Setting data as it was, so that component keeps whatever
	/// entry it last received.
	/// </summary>
	public void SetNoHeroItemSetting()
	{
		m_Upgrade_Unit_Slot_1.gameObject.SetActive( false );
		m_Upgrade_Unit_Slot_2.gameObject.SetActive( false );
		m_Upgrade_Unit_Slot_3.gameObject.SetActive( false );

		m_Slot1_Select.gameObject.SetActive( false );
		m_Slot2_Select.gameObject.SetActive( false );
		m_Slot3_Select.gameObject.SetActive( false );

		m_Slot1_Item_Slot.gameObject.SetActive( false );
		m_Slot2_Item_Slot.gameObject.SetActive( false );
		m_Slot3_Item_Slot.gameObject.SetActive( false );
	
		m_Slot1_Equip.gameObject.SetActive( false );
		m_Slot2_Equip.gameObject.SetActive( false );
		m_Slot3_Equip.gameObject.SetActive( false );
	}

	/// <summary>
	/// Shows the list entries at indexes Pos, Pos+1 and Pos+2 on slots 0, 1 and 2. Every card is
	/// reset to hidden first, so a slot that gets no filler call ends up blank.
	/// </summary>
	public void SetUpgradeUnitItem_Info( List<UnitUpgradeManager.EvolveList> HeroItemList, int Pos )
	{
		m_Upgrade_Unit_Slot_1.gameObject.SetActive( false );
		m_Upgrade_Unit_Slot_2.gameObject.SetActive( false );
		m_Upgrade_Unit_Slot_3.gameObject.SetActive( false );

		m_Slot1_Item_Slot.gameObject.SetActive( false );
		m_Slot2_Item_Slot.gameObject.SetActive( false );
		m_Slot3_Item_Slot.gameObject.SetActive( false );

		m_Slot1_Select.gameObject.SetActive( false );
		m_Slot2_Select.gameObject.SetActive( false );
		m_Slot3_Select.gameObject.SetActive( false );

		// type is the slot index and counts 0..2 apart from i. Example: Pos = 3 with 5 entries
		// fills slots 0 and 1 from entries 3 and 4, then i = 5 is past the end and clears slot 2.
		int max_count = Pos + 3;
		int type = 0;
		for( int i = Pos; i < max_count; i++ )
		{
			// An entry whose type is neither MAT_UNIT nor MAT_ITEM matches no branch. Its slot
			// keeps hidden panels, and its component data is not cleared.
			if( i < HeroItemList.Count )
			{
				if( HeroItemList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_UNIT )
				{
					Hero_Slot_Card_Setting( HeroItemList[i].Material_HeroInfo, type, HeroItemList[i].EquipFlag );
				}
				else if( HeroItemList[i].Matrial_Type == UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM )
				{
					Item_Slot_Card_Setting( HeroItemList[i].Material_ItemInfo, type, HeroItemList[i].EquipFlag );
				}
			}
			else
			{
				// Only the slot's component is reset here. The visible panels were already hidden
				// at the top of this method.
				Clear_Card_Setting( type );
			}		
			type += 1;
		}
	}

	/// <summary>
	/// Draws an item entry on one slot. If the static id is 4000000 or less, nothing happens: the
	/// component is not updated and the item panel stays hidden from the caller's reset.
	/// </summary>
	void Item_Slot_Card_Setting( ItemManager.ItemDto ItemInfo, int Slot, bool EquipFlag )
	{
		if( ItemInfo.iStaticItemId > 4000000 )
		{
			// The drop-table row gives the rank and level shown on the card, and its result is
			// used directly.
			ItemManager.DropItemTable table_info = ItemManager.instance.FindDropItemCacheInfo( ItemInfo.iStaticItemId );
			int rank = table_info.iItemRank;

			// Slot is 0, 1 or 2. Any other value falls through every branch and changes nothing.
			if( Slot == 0 )
			{
				m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().SetItemInfo( ItemInfo ); 
				m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
				m_Slot1_Item_Slot.gameObject.SetActive( true );
				
				// All six rank marks are turned off before one is turned on, so a rank outside
				// 1..6 shows no mark. For example, rank 4 shows only Rank4.
				m_Slot1_Item_Rank1.gameObject.SetActive( false );
				m_Slot1_Item_Rank2.gameObject.SetActive( false );
				m_Slot1_Item_Rank3.gameObject.SetActive( false );
				m_Slot1_Item_Rank4.gameObject.SetActive( false );
				m_Slot1_Item_Rank5.gameObject.SetActive( false );
				m_Slot1_Item_Rank6.gameObject.SetActive( false );
				if( rank == 1 ){ m_Slot1_Item_Rank1.gameObject.SetActive( true ); }
				if( rank == 2 ){ m_Slot1_Item_Rank2.gameObject.SetActive( true ); }
				if( rank == 3 ){ m_Slot1_Item_Rank3.gameObject.SetActive( true ); }
				if( rank == 4 ){ m_Slot1_Item_Rank4.gameObject.SetActive( true ); }
				if( rank == 5 ){ m_Slot1_Item_Rank5.gameObject.SetActive( true ); }
				if( rank == 6 ){ m_Slot1_Item_Rank6.gameObject.SetActive( true ); }

				// The level from the item table gets an "@" prefix, so level 12 is shown as "@12".
				m_Slot1_Item_Level_Text.gameObject.GetComponent<UILabel>().text = "@" + table_info.iLevel.ToString();

				ItemManager.instance.SetItemImage( m_Slot1_Item_Img.transform, ItemInfo.iStaticItemId, -10.0f );

				// The select mark goes on if any equip material has the same iItemId. This is the
				// per-item id, not the static type id, so another copy of the same item type is
				// not marked. The loop does not stop at a match, and repeated matches only set it
				// on again.
				List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
				for( int i = 0; i < list.Count; i++ )
				{
					if( list[i].Material_ItemInfo.iItemId == ItemInfo.iItemId )
					{
						m_Slot1_Select.gameObject.SetActive( true );
					}
				}

				// The equip mark is set straight from EquipFlag, so it reflects the current entry
				// whatever its earlier state was.
				m_Slot1_Equip.gameObject.SetActive( EquipFlag );
			}
			else if( Slot == 1 )
			{
				m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().SetItemInfo( ItemInfo ); 
				m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
				m_Slot2_Item_Slot.gameObject.SetActive( true );
				
				m_Slot2_Item_Rank1.gameObject.SetActive( false );
				m_Slot2_Item_Rank2.gameObject.SetActive( false );
				m_Slot2_Item_Rank3.gameObject.SetActive( false );
				m_Slot2_Item_Rank4.gameObject.SetActive( false );
				m_Slot2_Item_Rank5.gameObject.SetActive( false );
				m_Slot2_Item_Rank6.gameObject.SetActive( false );
				if( rank == 1 ){ m_Slot2_Item_Rank1.gameObject.SetActive( true ); }
				if( rank == 2 ){ m_Slot2_Item_Rank2.gameObject.SetActive( true ); }
				if( rank == 3 ){ m_Slot2_Item_Rank3.gameObject.SetActive( true ); }
				if( rank == 4 ){ m_Slot2_Item_Rank4.gameObject.SetActive( true ); }
				if( rank == 5 ){ m_Slot2_Item_Rank5.gameObject.SetActive( true ); }
				if( rank == 6 ){ m_Slot2_Item_Rank6.gameObject.SetActive( true ); }

				m_Slot2_Item_Level_Text.gameObject.GetComponent<UILabel>().text = "@" + table_info.iLevel.ToString();

				ItemManager.instance.SetItemImage( m_Slot2_Item_Img.transform, ItemInfo.iStaticItemId, -10.0f );

				List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
				for( int i = 0; i < list.Count; i++ )
				{
					if( list[i].Material_ItemInfo.iItemId == ItemInfo.iItemId )
					{
						m_Slot2_Select.gameObject.SetActive( true );
					}
				}

				m_Slot2_Equip.gameObject.SetActive( EquipFlag );
			}
			else if( Slot == 2 )
			{
				m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().SetItemInfo( ItemInfo ); 
				m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
				m_Slot3_Item_Slot.gameObject.SetActive( true );
				
				m_Slot3_Item_Rank1.gameObject.SetActive( false );
				m_Slot3_Item_Rank2.gameObject.SetActive( false );
				m_Slot3_Item_Rank3.gameObject.SetActive( false );
				m_Slot3_Item_Rank4.gameObject.SetActive( false );
				m_Slot3_Item_Rank5.gameObject.SetActive( false );
				m_Slot3_Item_Rank6.gameObject.SetActive( false );
				if( rank == 1 ){ m_Slot3_Item_Rank1.gameObject.SetActive( true ); }
				if( rank == 2 ){ m_Slot3_Item_Rank2.gameObject.SetActive( true ); }
				if( rank == 3 ){ m_Slot3_Item_Rank3.gameObject.SetActive( true ); }
				if( rank == 4 ){ m_Slot3_Item_Rank4.gameObject.SetActive( true ); }
				if( rank == 5 ){ m_Slot3_Item_Rank5.gameObject.SetActive( true ); }
				if( rank == 6 ){ m_Slot3_Item_Rank6.gameObject.SetActive( true ); }

				m_Slot3_Item_Level_Text.gameObject.GetComponent<UILabel>().text = "@" + table_info.iLevel.ToString();

				ItemManager.instance.SetItemImage( m_Slot3_Item_Img.transform, ItemInfo.iStaticItemId, -10.0f );

				List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
				for( int i = 0; i < list.Count; i++ )
				{
					if( list[i].Material_ItemInfo.iItemId == ItemInfo.iItemId )
					{
						m_Slot3_Select.gameObject.SetActive( true );
					}
				}

				m_Slot3_Equip.gameObject.SetActive( EquipFlag );
			}
		}
	}

	/// <summary>
	/// Draws a hero entry on one slot. It looks up the unit table row by static unit id, then sets
	/// the species icon, frame line, grade stars, mastery label, portrait, select mark and equip
	/// mark. A Slot outside 0..2 changes nothing.
	/// </summary>
	void Hero_Slot_Card_Setting( ArmyManager.UnitDto HeroInfo, int Slot, bool EquipFlag )
	{
		// Every visual choice below reads this table row: iSpeciesType, iFrameColor, iHeroGrade,
		// iHeroGradeMax, and, for the portrait, iID and bHero.
		UnitTable table_info = TableManager.instance.GetUnitTableOnStaticId( HeroInfo.iStaticUnitId, null );
		ArmyManager.UnitDto target_info = UnitUpgradeManager.instance.Get_Equip_Hero_Info();

		if( Slot == 0 )
		{
			m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().SetHeroInfo( HeroInfo ); 
			m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
			m_Upgrade_Unit_Slot_1.gameObject.SetActive( true );

			// Species 1..5 map to Attribute0..4, one index lower, and any other value leaves every
			// species icon off. The Alliance icon is always hidden on this path.
			m_Slot1_Attribute0.gameObject.SetActive( false );
			m_Slot1_Attribute1.gameObject.SetActive( false );
			m_Slot1_Attribute2.gameObject.SetActive( false );
			m_Slot1_Attribute3.gameObject.SetActive( false );
			m_Slot1_Attribute4.gameObject.SetActive( false );
			m_Slot1_Alliance.gameObject.SetActive( false );
			if( table_info.iSpeciesType == 1 ){ m_Slot1_Attribute0.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 2 ){ m_Slot1_Attribute1.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 3 ){ m_Slot1_Attribute2.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 4 ){ m_Slot1_Attribute3.gameObject.SetActive( true ); } 
			else if( table_info.iSpeciesType == 5 ){ m_Slot1_Attribute4.gameObject.SetActive( true ); }

			m_Slot1_Line0.gameObject.SetActive( false );
			m_Slot1_Line1.gameObject.SetActive( false );
			m_Slot1_Line2.gameObject.SetActive( false );
			m_Slot1_Line3.gameObject.SetActive( false );
			m_Slot1_Line4.gameObject.SetActive( false );
			m_Slot1_Line5.gameObject.SetActive( false );
						
			// Frame colours 1..5 map to Line1..5. Any other value, including 0, falls through to
			// Line0, so exactly one line is ever shown.
			if( table_info.iFrameColor == 1 )
			{ m_Slot1_Line1.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 2 )
			{ m_Slot1_Line2.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 3 )
			{ m_Slot1_Line3.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 4 )
			{ m_Slot1_Line4.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 5 )
			{ m_Slot1_Line5.gameObject.SetActive( true ); }
			else
			{ m_Slot1_Line0.gameObject.SetActive( true ); }

			// GetComponentsInChildren(true) also returns inactive children, so a star hidden on an
			// earlier fill can be shown again. Only children named grade_star_1 to grade_star_10
			// are changed. Star N is on when iHeroGrade is at least N: grade 3 turns on stars 1 to
			// 3 and turns off stars 4 to 10.
			Transform[] allChildren1 = m_Slot1_Grade.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren1) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGrade >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}

			// The second star set is sized by iHeroGradeMax instead. With a max of 5, stars 1 to 5
			// of this set are shown while the first set shows the current grade.
			Transform[] allChildren11 = m_Slot1_Grade_Blank.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren11) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGradeMax >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			} 

			// Mastery is written with an "&" suffix, so 40 is shown as "40&".
			m_Slot1_Level.gameObject.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";
			// The portrait and its UV crop are set by HeroImg_Setting from this table row.
			HeroImg_Setting( table_info, m_Slot1_Img );

			// Heroes are matched by iUnitId, the per-unit id, so another unit of the same static
			// type does not light this slot's select mark.
			List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
			for( int i = 0; i < list.Count; i++ )
			{
				if( list[i].Material_HeroInfo.iUnitId == HeroInfo.iUnitId )
				{
					m_Slot1_Select.gameObject.SetActive( true );
				}
			}

			m_Slot1_Equip.gameObject.SetActive( EquipFlag );
		}
		else if( Slot == 1 )
		{
			m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().SetHeroInfo( HeroInfo ); 
			m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
			m_Upgrade_Unit_Slot_2.gameObject.SetActive( true );

			m_Slot2_Attribute0.gameObject.SetActive( false );
			m_Slot2_Attribute1.gameObject.SetActive( false );
			m_Slot2_Attribute2.gameObject.SetActive( false );
			m_Slot2_Attribute3.gameObject.SetActive( false );
			m_Slot2_Attribute4.gameObject.SetActive( false );
			m_Slot2_Alliance.gameObject.SetActive( false );
			if( table_info.iSpeciesType == 1 ){ m_Slot2_Attribute0.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 2 ){ m_Slot2_Attribute1.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 3 ){ m_Slot2_Attribute2.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 4 ){ m_Slot2_Attribute3.gameObject.SetActive( true ); } 
			else if( table_info.iSpeciesType == 5 ){ m_Slot2_Attribute4.gameObject.SetActive( true ); }

			m_Slot2_Line0.gameObject.SetActive( false );
			m_Slot2_Line1.gameObject.SetActive( false );
			m_Slot2_Line2.gameObject.SetActive( false );
			m_Slot2_Line3.gameObject.SetActive( false );
			m_Slot2_Line4.gameObject.SetActive( false );
			m_Slot2_Line5.gameObject.SetActive( false );
						
			if( table_info.iFrameColor == 1 )
			{ m_Slot2_Line1.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 2 )
			{ m_Slot2_Line2.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 3 )
			{ m_Slot2_Line3.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 4 )
			{ m_Slot2_Line4.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 5 )
			{ m_Slot2_Line5.gameObject.SetActive( true ); }
			else
			{ m_Slot2_Line0.gameObject.SetActive( true ); }

			Transform[] allChildren2 = m_Slot2_Grade.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren2) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGrade >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}

			Transform[] allChildren22 = m_Slot2_Grade_Blank.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren22) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGradeMax >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			} 

			m_Slot2_Level.gameObject.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";
			HeroImg_Setting( table_info, m_Slot2_Img );

			List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
			for( int i = 0; i < list.Count; i++ )
			{
				if( list[i].Material_HeroInfo.iUnitId == HeroInfo.iUnitId )
				{
					m_Slot2_Select.gameObject.SetActive( true );
				}
			}

			m_Slot2_Equip.gameObject.SetActive( EquipFlag );
		}
		else if( Slot == 2 )
		{
			m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().SetHeroInfo( HeroInfo ); 
			m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().SetEquipFlag( EquipFlag ); 
			m_Upgrade_Unit_Slot_3.gameObject.SetActive( true );

			m_Slot3_Attribute0.gameObject.SetActive( false );
			m_Slot3_Attribute1.gameObject.SetActive( false );
			m_Slot3_Attribute2.gameObject.SetActive( false );
			m_Slot3_Attribute3.gameObject.SetActive( false );
			m_Slot3_Attribute4.gameObject.SetActive( false );
			m_Slot3_Alliance.gameObject.SetActive( false );
			if( table_info.iSpeciesType == 1 ){ m_Slot3_Attribute0.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 2 ){ m_Slot3_Attribute1.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 3 ){ m_Slot3_Attribute2.gameObject.SetActive( true ); }
			else if( table_info.iSpeciesType == 4 ){ m_Slot3_Attribute3.gameObject.SetActive( true ); } 
			else if( table_info.iSpeciesType == 5 ){ m_Slot3_Attribute4.gameObject.SetActive( true ); }

			m_Slot3_Line0.gameObject.SetActive( false );
			m_Slot3_Line1.gameObject.SetActive( false );
			m_Slot3_Line2.gameObject.SetActive( false );
			m_Slot3_Line3.gameObject.SetActive( false );
			m_Slot3_Line4.gameObject.SetActive( false );
			m_Slot3_Line5.gameObject.SetActive( false );
						
			if( table_info.iFrameColor == 1 )
			{ m_Slot3_Line1.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 2 )
			{ m_Slot3_Line2.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 3 )
			{ m_Slot3_Line3.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 4 )
			{ m_Slot3_Line4.gameObject.SetActive( true ); }
			else if( table_info.iFrameColor == 5 )
			{ m_Slot3_Line5.gameObject.SetActive( true ); }
			else
			{ m_Slot3_Line0.gameObject.SetActive( true ); }

			Transform[] allChildren3 = m_Slot3_Grade.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren3) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGrade >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}

			Transform[] allChildren33 = m_Slot3_Grade_Blank.GetComponentsInChildren<Transform>(true);  		
			foreach (Transform child in allChildren33) {
				for( int i = 0; i < 10; i++ )
				{
					if(child.name == "grade_star_" + (i + 1).ToString())
					{
						if(table_info.iHeroGradeMax >= ( i + 1 ))
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			} 

			m_Slot3_Level.gameObject.GetComponent<UILabel>().text = HeroInfo.iUnitMastery.ToString() + "&";
			HeroImg_Setting( table_info, m_Slot3_Img );

			List<UnitUpgradeManager.MaterialList> list = UnitUpgradeManager.instance.Get_Equip_Material_List();
			for( int i = 0; i < list.Count; i++ )
			{
				if( list[i].Material_HeroInfo.iUnitId == HeroInfo.iUnitId )
				{
					m_Slot3_Select.gameObject.SetActive( true );
				}
			}

			m_Slot3_Equip.gameObject.SetActive( EquipFlag );
		}
	}

	/// <summary>
	/// Resets only the chosen slot's UpGrade_Meterial_Setting. It leaves its widgets alone and
	/// ignores a slot outside 0..2.
	/// </summary>
	void Clear_Card_Setting( int Slot )
	{
		if( Slot == 0 )
		{
			m_Upgrade_Slot_1.GetComponent<UpGrade_Meterial_Setting>().SetClearInfo(); 
		}
		else if( Slot == 1 )
		{
			m_Upgrade_Slot_2.GetComponent<UpGrade_Meterial_Setting>().SetClearInfo(); 
		}
		else if( Slot == 2 )
		{
			m_Upgrade_Slot_3.GetComponent<UpGrade_Meterial_Setting>().SetClearInfo(); 
		}
	}

	/// <summary>
	/// Sets a card portrait and picks its UV rectangle. The table row is fetched again by iID and
	/// used to get the card face loader object, whose UITexture uvRect is read before the unit
	/// image is applied.
	/// </summary>
	void HeroImg_Setting( UnitTable HeroInfo, GameObject obj )
	{
		// iID goes through Convert.ToInt32 for the lookup. A null row from the lookup would fail
		// on the next line.
		UnitTable card_table_info = TableManager.instance.GetUnitTableOnStaticId( System.Convert.ToInt32(HeroInfo.iID), null );
		GameObject card_face_loader = ArmyManager.instance.GetCardFaceAssetLoader( card_table_info.szFileName );
		Rect uv = card_face_loader.gameObject.GetComponent<UITexture>().uvRect;

		// The uvRect is assigned after this call, so the rectangle chosen below is the one left on
		// the texture.
		ArmyManager.instance.SetUnitImage( obj.transform, HeroInfo.iID, false );

		// When bHero is 1, the card copies the loader's UV rectangle. Any other value uses the
		// fixed crop below.
		if( HeroInfo.bHero == 1 )
		{
			obj.gameObject.GetComponent<UITexture>().uvRect = uv;
		}
		else
		{
			// The fixed crop keeps the full width, starts 0.12 up and spans a height of 1 - 0.143
			// = 0.857. The result is Rect(0, 0.12, 1, 0.857).
			Rect changeRect = new Rect(0f, 0.0f + 0.12f, 1f, 1f - 0.143f);
			obj.gameObject.GetComponent<UITexture>().uvRect = changeRect;
		}
	}

	/// <summary>
	/// Hides only the three select marks and leaves panels, equip marks and component data
	/// unchanged.
	/// </summary>
	public void Select_Cancel()
	{
		m_Slot1_Select.gameObject.SetActive( false );
		m_Slot2_Select.gameObject.SetActive( false );
		m_Slot3_Select.gameObject.SetActive( false );
	}

}
