/*
 * Recycles a fixed pool of card objects along a horizontal row of non-hero units, so a long list
 * needs only as many cards as SetArray provides. SetArray stores the pool and its size,
 * UnitSetting builds the unit data and its count, and EquipSetting loads the equipped-slot list
 * that UnitEquipCheck searches. Each LateUpdate turns the panel's clip offset into a column number
 * and compares it with the column from the previous frame. For each column crossed, it moves one
 * pooled card to a new column and refills it with that unit's data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Setting_Unit_Scroll_Grid : MonoBehaviour {
	
	/// <summary>
	/// Read in Awake, so it must be assigned before then; clipRange.x divided by the negated cell
	/// width gives the current column.
	/// </summary>
	public UIPanel m_Panel;
	UIGrid m_Grid;
	/// <summary>
	/// Column recorded at the end of the previous LateUpdate; the gap to the current column is the
	/// number of columns crossed.
	/// </summary>
	int index;
	/// <summary>
	/// Pool size from SetArray; a pool slot is reused every m_MaxCount columns.
	/// </summary>
	int m_MaxCount;
	/// <summary>
	/// Number of entries in UnitList; a card moves only when its target column is below this, so
	/// recycling stops at the end of the data.
	/// </summary>
	int CardMaxCount;
	/// <summary>
	/// Count of full passes through the pool; subtracting m_MaxCount*Rotation turns a column into a
	/// pool slot.
	/// </summary>
	int Rotation;

	ArrayList m_Card_Array = new ArrayList();
	List<ArmyManager.UnitDto> UnitList =new List<ArmyManager.UnitDto>();
	List<Total_Scroll_Manager.EquipUnitSlot> m_Unit_Equip_Info =new List<Total_Scroll_Manager.EquipUnitSlot>();
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
		switch(m_Grid.arrangement)
		{
		case UIGrid.Arrangement.Horizontal:
			index = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			break;
		case UIGrid.Arrangement.Vertical:
			break;
		}
	}
	void LateUpdate()
	{
		if(transform.childCount > 0)
		{
			switch(m_Grid.arrangement)
			{
			case UIGrid.Arrangement.Horizontal:
			// Int casts truncate toward zero, so the sign of minus gives the scroll direction and
			// a part-column scroll yields 0.
			int minus = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth) - index;
			//j라는 공통 변수
			int j = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth);
			int j2 = j;
			int j3 =j;

			// A jump of several columns replays every crossed column in order, from the old column
			// toward the current one, so Rotation moves by one per wrap.
			if(minus < -1)
			{
				for(int i = -minus, k =0;k < i; k++)
				{
					int m = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth + (i - (k + 1)));
					int n = 3;
					int l = m;
					int o = m;
					if(m < 0)
					{
						l = -m;
						o = -m;
					}
					// Columns 0 to 2 have no card three columns back to recycle.
					if(l > 2)
					{
						// With 10 cards and o = 13, 13 > 10 and (13-3) % 10 == 0, so Rotation
						// becomes 1 and l becomes 3. Pool slot 0 then goes to column 10 + 13 - 3 =
						// 20, the card that went to column 10 when o was 3.
						if(l > m_MaxCount && (l-n)%m_MaxCount == 0)
						{
							Rotation++;
							l = l - (m_MaxCount*Rotation);
						}
						else if(l > m_MaxCount)
							l = l - (m_MaxCount*Rotation);
						// The card three columns back moves m_MaxCount columns ahead, so the unit
						// index equals its new column.
						int j1 = m_MaxCount + o - n;
						if(CardMaxCount > m_MaxCount + o -n)
						{
							((GameObject)m_Card_Array[l - n]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (o - n)),0,0);
							// Unit data goes to the frame returned by Card_Resize, not to the
							// pooled object itself.
							GameObject clone = ((GameObject)m_Card_Array[l - n]).GetComponent<Card_Resize>().GetCardFrame();
							clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[j1],UnitEquipCheck(j1),0);
						}
					}
				}
			}
			else if(minus < 0)
			{
				// A single-column step uses the current column directly, with the same threshold
				// and wrap rule as the loop above.
				if(j < 0)
				{
					j2 = -j;
					j3 = -j;
				}
				if(j2 > 2)
				{
					if(j2 > m_MaxCount && ((j2 - 3)%m_MaxCount) == 0)
					{
						Rotation++;
						j2 = j2 - (m_MaxCount*Rotation);
					}
					else if(j2 > m_MaxCount)
						j2 = j2 - (m_MaxCount*Rotation);
					int k1 = m_MaxCount + j3 - 3;
					if(CardMaxCount > m_MaxCount + j3 -3)
					{
						((GameObject)m_Card_Array[j2 - 3]).transform.localPosition = new Vector3(m_Grid.cellWidth * (m_MaxCount + (j3 - 3)),0,0);
						GameObject clone = ((GameObject)m_Card_Array[j2 - 3]).GetComponent<Card_Resize>().GetCardFrame();
						clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[k1],UnitEquipCheck(k1),0);
					}
				}
			}
			// Steps the other way, toward column 0. m runs from the old column plus one up to the
			// current column.
			if(minus > 1)
			{
				for(int i = minus, k =0;k < i; k++)
				{
					int m = (int)(m_Panel.clipRange.x / -m_Grid.cellWidth - (i - (k + 1)));
					int n = 2;
					int l = m;
					int o = m;
					if(m < 0)
					{
						l = -m;
						o = -m;
					}
					if(l >= 2)
					{
						// The slot is computed before Rotation drops, so it uses the pass that
						// placed the card. With 10 cards, Rotation 1 and o = 12, l becomes 2 and
						// slot 0 returns to column 10.
						if(l >= m_MaxCount && (l-n)%m_MaxCount == 0)
						{
							l = l - (m_MaxCount*Rotation);
							Rotation--;
						}
						else if(l >= m_MaxCount)
							l = l - (m_MaxCount*Rotation);
						int j1 = o - n;
						if(CardMaxCount > o - n)
						{
							((GameObject)m_Card_Array[l - n]).transform.localPosition = new Vector3(m_Grid.cellWidth * (o - n),0,0);
							GameObject clone = ((GameObject)m_Card_Array[l - n]).GetComponent<Card_Resize>().GetCardFrame();							
							clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[j1],UnitEquipCheck(j1),0);
						}
					}
					else
					{
						// For columns 0 and 1 the pool slot equals the column.
						int k1 = o;
						if(CardMaxCount > o)
						{
							((GameObject)m_Card_Array[l]).transform.localPosition = new Vector3(m_Grid.cellWidth * o,0,0);
							GameObject clone = ((GameObject)m_Card_Array[l]).GetComponent<Card_Resize>().GetCardFrame();							
							clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[k1],UnitEquipCheck(k1),0);
						}
					}
				}
			}
			else if(minus > 0)
			{
				if(j < 0)
				{
					j2 = -j;
					j3 = -j;
				}
				if(j2 >= 2)
				{
					if(j2 >= m_MaxCount && ((j2-2)%m_MaxCount) == 0)
					{
						j2 = j2 - m_MaxCount * Rotation;
						Rotation--;
					}
					else if(j2 >= m_MaxCount)
						j2 = j2 - (m_MaxCount*Rotation);
					int k1 = j3 - 2;
					if(CardMaxCount > j3 - 2)
					{
						((GameObject)m_Card_Array[j2- 2]).transform.localPosition = new Vector3(m_Grid.cellWidth * (j3-2),0,0);
						GameObject clone = ((GameObject)m_Card_Array[j2 - 2]).GetComponent<Card_Resize>().GetCardFrame();			
						clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[k1],UnitEquipCheck(k1),0);
					}
				}
				else
				{
					int l1 = j3;
					if(CardMaxCount >j3)
					{
						((GameObject)m_Card_Array[j2]).transform.localPosition = new Vector3(m_Grid.cellWidth * j3,0,0);
						GameObject clone = ((GameObject)m_Card_Array[j2]).GetComponent<Card_Resize>().GetCardFrame();			
						clone.GetComponent<Unit_Card>().SetSettingUnitInfo(UnitList[l1],UnitEquipCheck(l1),0);
					}
				}
			}
			// Saves the current column so the next frame counts only new movement.
			index = (int)(m_Panel.clipRange.x/-m_Grid.cellWidth);

				break;

			case UIGrid.Arrangement.Vertical:
				return;
			}
		}
		else
				return;
	}
	/// <summary>
	/// Destroys the previous pool's objects, then takes the new cards in order, so element i
	/// becomes slot i. Resets index and Rotation but keeps CardMaxCount.
	/// </summary>
	public void SetArray(ArrayList ListInfo)
	{
		Destroy_Card ();
		for (int i = 0; i < ListInfo.Count; i++) {
			m_Card_Array.Add(ListInfo[i]);
		}
		m_MaxCount = ListInfo.Count;
	}

	void Destroy_Card()
	{
		index = 0;
		Rotation = 0;
		// Every element is cast to GameObject, so the list given to SetArray must hold only
		// GameObjects.
		foreach(GameObject T_Item in m_Card_Array)
		{
			Destroy(T_Item);
		}
		m_Card_Array.Clear();
	}

	/// <summary>
	/// Keeps only units with a positive iUnitNumber whose table entry has bHero 0; list order
	/// decides each unit's column.
	/// </summary>
	public void UnitSetting()
	{
		UnitList.Clear ();
		List<ArmyManager.UnitDto> UList = ArmyManager.instance.GetArmyUnitList ();
		for (int i = 0; i < UList.Count; i++) {
			UnitTable Utable = TableManager.instance.GetUnitTableOnStaticId (UList [i].iStaticUnitId);	
			if(UList[i].iUnitNumber > 0 && Utable.bHero == 0)
				UnitList.Add(UList[i]);
		}
		CardMaxCount = UnitList.Count;
	}

	public void EquipSetting()
	{
		m_Unit_Equip_Info = Total_Scroll_Manager.instance.GetUnitEquipList ();
	}

	/// <summary>
	/// True when any equipped slot matches both the static id and the unit id of UnitList[NowPos].
	/// NowPos must be a valid UnitList index.
	/// </summary>
	public bool UnitEquipCheck(int NowPos)
	{
		bool Return= false;
		for (int i = 0; i < m_Unit_Equip_Info.Count; i++) {
			if(m_Unit_Equip_Info[i].UnitInfo.iStaticUnitId == UnitList[NowPos].iStaticUnitId && m_Unit_Equip_Info[i].UnitInfo.iUnitId == UnitList[NowPos].iUnitId)
			{
				Return = true;
			}
		}
		return Return;
	}
}
