/*
 * Recycles a fixed pool of card objects along a horizontal NGUI grid, so a long hero list can
 * scroll without one card per hero. SetArray hands over the pooled cards, EquipSetting reads the
 * equipped hero slot, and HeroSetting builds the hero data list with that equipped hero first, so
 * EquipSetting needs to run before HeroSetting. Each LateUpdate turns the panel's clip offset into
 * a cell number and compares it with the previous frame's number. For every cell crossed, it moves
 * one pooled card to a new cell and refills it from the hero list. index and Rotation carry this
 * state between frames, and SetArray resets both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Setting_Hero_Scroll_Grid : MonoBehaviour {

	public UIPanel m_Panel;
	UIGrid m_Grid;

	/// <summary>
	/// Cell number seen on the previous LateUpdate; the difference from the current one gives the
	/// direction and how many cells were crossed.
	/// </summary>
	int index = 0;
	/// <summary>
	/// Number of pooled card objects, set by SetArray.
	/// </summary>
	int m_MaxCount = 0;
	/// <summary>
	/// Number of entries in HeroList; a card is refilled only when its target data index is below
	/// this.
	/// </summary>
	int CardMaxCount = 0;
	/// <summary>
	/// Pool wrap counter: the left branches raise it, the right branches lower it, and m_MaxCount
	/// times Rotation is subtracted to turn a cell number into a pool slot.
	/// </summary>
	int Rotation = 0;

	/// <summary>
	/// Pooled card GameObjects; each one is read through Card_Resize.GetCardFrame, whose result
	/// must carry a Hero_Card.
	/// </summary>
	ArrayList m_Card_Array = new ArrayList();

	// 보유 영웅
	List<ArmyManager.UnitDto> HeroList = new List<ArmyManager.UnitDto>();

	// 방어 덱 장착 유닛
	Total_Scroll_Manager.EquipUnitSlot m_Hero_Equip_Info = new Total_Scroll_Manager.EquipUnitSlot();


	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
		
		switch (m_Grid.arrangement)
		{
		case UIGrid.Arrangement.Horizontal:
			// clipRange.x divided by minus the cell width, truncated toward zero, is the cell
			// number; for example, x of -350 with a width of 100 gives 3.
			index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			break;
		}
	}

	void LateUpdate()
	{
		// Nothing moves until the grid has children.
		if( transform.childCount > 0)
		{

			switch (m_Grid.arrangement)
			{
				case UIGrid.Arrangement.Horizontal:
					// Cells crossed since the last frame, signed: a previous index of 10 and a
					// current one of 7 give -3.
					int ie = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
					
					int GridCount = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
					int end = GridCount;
					int start = GridCount;

					// A jump of two or more cells toward lower numbers is handled one crossed cell
					// at a time.
					if(ie < -1) // Left
					{
						int MathfValue = -ie;
							
						for(int i = 0; i < MathfValue; ++i)
						{				
							// Walks from the highest crossed cell down to the current one; with a
							// current cell of 7 and a jump of 3, this yields 9, 8, 7.
							int tempValue = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (MathfValue - (i+1)));
							int Check = 3;
							int CopyCheck = tempValue;
							int CopyCheck2 = tempValue;
							// Negative cell numbers are mirrored, so only the magnitude picks the
							// slot and data index.
							if( tempValue < 0 )
							{
								CopyCheck = -tempValue;
								CopyCheck2 = -tempValue;
							}
	
							// In this direction, cells 0 to 2 leave every card where it is.
							if( CopyCheck > 2)
							{
								// At a wrap point, Rotation grows first and is then subtracted:
								// with 6 cards, Rotation 0 and cell 9, Rotation becomes 1 and the
								// slot becomes 9 - 6 - 3 = 0.
								if(CopyCheck > m_MaxCount && (CopyCheck-3) % m_MaxCount == 0)
								{
									++Rotation;
									CopyCheck -= (m_MaxCount * Rotation);
								}
								else if( CopyCheck > m_MaxCount)
								{
									CopyCheck -= (m_MaxCount * Rotation);
								}
	
								// The card lands m_MaxCount cells beyond cell minus 3, and the
								// same number is its data index; in the example above, that is
								// cell 12 and HeroList[12].
								int num = m_MaxCount + CopyCheck2 - Check;
								// The refill happens only when that index exists in HeroList;
								// otherwise the card keeps its old place and content.
								if(CardMaxCount > m_MaxCount + CopyCheck2 - Check)
								{
									(m_Card_Array[-Check + CopyCheck] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (CopyCheck2-Check)), 0f, 0f);
						
									GameObject GO = (m_Card_Array[-Check + CopyCheck] as GameObject).GetComponent<Card_Resize>().GetCardFrame();

									// The arena unit setting state uses the arena fill; both fills
									// get true only when both the static id and the unit id match
									// the equipped hero.
									if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
										}
									}
									else
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
										}
									}
								}
							}
						}
					}
					else if(ie < 0)
					{
						// A single-cell step uses the current cell number directly, with the same
						// minus-3 slot rule and wrap rule as the loop above.
						if( GridCount < 0 )
						{
							start = -GridCount;
							end = -GridCount;
						}

						if( start > 2)
						{
							if(start > m_MaxCount && (start - 3) % m_MaxCount == 0)
							{
								++Rotation;
								start -= (m_MaxCount  * Rotation);
							}
							else if( start > m_MaxCount)
							{
								start -= (m_MaxCount  * Rotation);
							}
							int num = m_MaxCount + end - 3;
							if(CardMaxCount > m_MaxCount + end - 3)
							{
								(m_Card_Array[-3 + start] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (end-3)), 0f, 0f);
								
								GameObject GO = (m_Card_Array[-3 + start] as GameObject).GetComponent<Card_Resize>().GetCardFrame();
								
								if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
									}
								}
								else
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
									}
								}
							}
						}
					}


					// A jump of two or more cells toward higher numbers is walked from the oldest
					// crossed cell up to the current one; a current cell of 7 and a jump of 3 give
					// 5, 6, 7.
					if(ie > 1)	// Right
					{
						int MathfValue = ie;
						
						for(int i = 0; i < MathfValue; ++i)
						{
							int tempValue = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (MathfValue - (i+1)));
							int Check = 2;
							int CopyCheck = tempValue;
							int CopyCheck2 = tempValue;
							if( tempValue < 0 )
							{
								CopyCheck = -tempValue;
								CopyCheck2 = -tempValue;
							}
							
							// From cell 2 upward, the card two slots back is reused at cell minus
							// 2.
							if( CopyCheck >= 2) 
							{
								// Here the wrap subtracts with the current Rotation before
								// lowering it: with 6 cards, Rotation 1 and cell 8, the slot is 8
								// - 6 - 2 = 0, the card goes to cell 6 with HeroList[6], and
								// Rotation drops to 0.
								if(CopyCheck >= m_MaxCount && (CopyCheck-Check) % m_MaxCount == 0)
								{
									CopyCheck -= (m_MaxCount * Rotation);
									--Rotation;
								}
								else if( CopyCheck >= m_MaxCount)
								{
									CopyCheck -= (m_MaxCount * Rotation);
								}
								int num = CopyCheck2 - Check;
								if(CardMaxCount > -Check + CopyCheck2)
								{
									(m_Card_Array[CopyCheck - Check] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * (CopyCheck2 - Check), 0f, 0f);
									GameObject GO = (m_Card_Array[CopyCheck - Check] as GameObject).GetComponent<Card_Resize>().GetCardFrame();
									
									if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
										}
									}
									else
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
										}
									}
								}
							}
							else
							{
								// Cell 0 or 1: the slot, the position and the data index all equal
								// the cell number.
								int num = CopyCheck2;
								if( CardMaxCount > CopyCheck2 )
								{
									(m_Card_Array[CopyCheck] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * CopyCheck2, 0f, 0f);

									GameObject GO = (m_Card_Array[CopyCheck] as GameObject).GetComponent<Card_Resize>().GetCardFrame();
									if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
										}
									}
									else
									{
										if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
										   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
										}
										else
										{
											GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
										}
									}
								}
							}
						}
					}
					else if(ie > 0)
					{
						// A single-cell step right uses the current cell with the same minus-2
						// slot rule as the loop above.
						if( GridCount < 0 )
						{
							start = -GridCount;
							end = -GridCount;
						}
						if( start >= 2)
						{
							if(start >= m_MaxCount && (start - 2) % m_MaxCount == 0)
							{
								start -= (m_MaxCount * Rotation);
								--Rotation;
							}
							else if( start >= m_MaxCount)
							{
								start -= (m_MaxCount * Rotation);
							}

							int num = end - 2;
							if(CardMaxCount > end - 2)
							{
								(m_Card_Array[-2 + start] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * (end - 2), 0f, 0f);
								
								GameObject GO = (m_Card_Array[-2 + start] as GameObject).GetComponent<Card_Resize>().GetCardFrame();
								
								if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
									}
								}
								else
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
									}
								}
							}
						}
						else
						{
							int num = end;
							if(CardMaxCount > end)
							{
								(m_Card_Array[start] as GameObject).transform.localPosition = new Vector3(m_Grid.cellWidth * end, 0f, 0f);

								GameObject GO = (m_Card_Array[start] as GameObject).GetComponent<Card_Resize>().GetCardFrame();

								if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HERO_ARENA_UNIT_SETTTING)
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingArenaHeroInfo(HeroList[num], false);
									}
								}
								else
								{
									if(	m_Hero_Equip_Info.UnitInfo.iStaticUnitId == HeroList[num].iStaticUnitId
									   && m_Hero_Equip_Info.UnitInfo.iUnitId == HeroList[num].iUnitId)
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], true);
									}
									else
									{
										GO.GetComponent<Hero_Card>().SetSettingHeroInfo(HeroList[num], false);
									}
								}
							}
						}
					}

					// Stored so the next frame measures only new movement; an ie of 0 leaves every
					// card untouched.
					index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
					break;
			}
		}
	}

	/// <summary>
	/// Replaces the pool: old cards are destroyed and the scroll state is reset before the new
	/// objects are taken, and the pool size becomes m_MaxCount.
	/// </summary>
	public void SetArray(ArrayList ListInfo)
	{
		Destroy_Card();
		
		for(int i=0; ListInfo.Count > i; ++i)
		{
			m_Card_Array.Add(ListInfo[i]);
		}
		
		m_MaxCount = ListInfo.Count;
	}
	
	// 카드 정리
	void Destroy_Card()
	{
		// Back to cell 0 with no wraps, matching a fresh pool.
		index = 0;
		Rotation = 0;

		foreach (GameObject go in m_Card_Array)
		{
			// Unity's Destroy takes effect at the end of the frame, so the old objects still exist
			// until then.
			Destroy(go);
		}
		
		// 카드 정보 제거
		m_Card_Array.Clear();
	}
	
	/// <summary>
	/// Rebuilds HeroList from the army's units, keeping only those whose unit table has bHero equal
	/// to 1.
	/// </summary>
	public void HeroSetting()
	{
		HeroList.Clear();
		
		List<ArmyManager.UnitDto> m_UnitList = ArmyManager.instance.GetArmyUnitList();

		List<Total_Scroll_Manager.EquipUnitSlot> m_ArenaFirstEquipInfo = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();

		// 기본으로 장착되어 있는 상황
		for(int i=0; m_UnitList.Count > i; ++i)
		{
			// First pass: the equipped hero, matched on both ids, is added first so it becomes
			// data index 0.
			UnitTable m_Table = TableManager.instance.GetUnitTableOnStaticId(m_UnitList[i].iStaticUnitId);
			
			if(m_Table.bHero == 1 && m_Hero_Equip_Info.UnitInfo.iStaticUnitId == m_UnitList[i].iStaticUnitId
			   && m_Hero_Equip_Info.UnitInfo.iUnitId == m_UnitList[i].iUnitId)
			{
				HeroList.Add(m_UnitList[i]);
			}
		}

		// 기본적으로 나머지 데이터 넣기
		for(int i=0; m_UnitList.Count > i; ++i)
		{
			UnitTable m_Table = TableManager.instance.GetUnitTableOnStaticId(m_UnitList[i].iStaticUnitId);
			
			// Second pass: adds every other hero, skipping units whose unit id appears in the list
			// from GetArenaSecondHeroEquipList and skipping the equipped hero already added.
			if(m_Table.bHero == 1)
			{
				bool m_Check = false;
				for(int j = 0; m_ArenaFirstEquipInfo.Count > j; ++j)
				{
					// Only the unit id is compared here, not the static id.
					if(m_ArenaFirstEquipInfo[j].UnitInfo.iUnitId == m_UnitList[i].iUnitId)
					{
						m_Check = true;
					}
				}
				if(!m_Check)
				{
					if(m_Hero_Equip_Info.UnitInfo.iStaticUnitId == m_UnitList[i].iStaticUnitId
					   && m_Hero_Equip_Info.UnitInfo.iUnitId == m_UnitList[i].iUnitId) continue;

					HeroList.Add(m_UnitList[i]);
				}
			}
		}
		
		// This bounds which data indices LateUpdate may fill.
		CardMaxCount = HeroList.Count;
	}
	
	public void EquipSetting()
	{
		// Call this before HeroSetting, which orders HeroList by this slot.
		m_Hero_Equip_Info = Total_Scroll_Manager.instance.GetHeroEquipInfo();
	}
}
