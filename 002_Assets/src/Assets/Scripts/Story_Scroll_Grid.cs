/*
 * Recycles a fixed pool of story cards down a vertical list, moving each card to a new row and
 * refilling it as the panel scrolls. SetArray stores the pool, then StorySetting or
 * StoryEventSetting copies the stage data and sets the row count. SetArray's reset zeroes that
 * count, so the data call must follow it. Each LateUpdate turns clipRange.y into a row number,
 * compares it with the previous frame's row, and places one card per crossed row at y =
 * -cellHeight * row. StoryMapManager's stage type chooses whether a card is filled as a normal
 * stage, an event or a hero event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Story_Scroll_Grid : MonoBehaviour {

	public UIPanel m_Panel;
	UIGrid m_Grid;
	/// <summary>
	/// Row recorded by the previous LateUpdate; the gap to the current row gives the count and
	/// direction of rows crossed.
	/// </summary>
	int index;
	/// <summary>
	/// Pool size from SetArray; a pool slot repeats every m_MaxCount rows.
	/// </summary>
	int m_MaxCount;
	/// <summary>
	/// Row count from whichever data setter ran last; cards move only to rows below it.
	/// </summary>
	int CardMaxCount;
	/// <summary>
	/// Full passes through the pool; in the forward direction it is recomputed from the row instead
	/// of counted.
	/// </summary>
	int Rotation;
	ArrayList m_Card_Array = new ArrayList();
	List<StoryStageTable> m_Story_List =new List<StoryStageTable>();
	/// <summary>
	/// Used for both event and hero-event modes; m_Story_List serves normal mode only.
	/// </summary>
	List<StoryManager.StageEventDto> m_Story_Event_List =new List<StoryManager.StageEventDto>();
	
	/// <summary>
	/// Caches the grid and seeds index from the clip offset along the grid's axis.
	/// </summary>
	void Awake()
	{
		m_Grid = GetComponent<UIGrid>();
		switch(m_Grid.arrangement)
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
		if (transform.childCount > 0) {
			switch (m_Grid.arrangement) {
			// Horizontal layouts are left as they are; only vertical scrolling recycles cards.
			case UIGrid.Arrangement.Horizontal:
			
				break;
	
			case UIGrid.Arrangement.Vertical:
					// Rows crossed since the last frame. j below is the same current row written
					// with the sign moved, so both truncate alike.
					int minus = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;
					//j라는 공통 변수
					int j = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
					int j2 = j;
					int j3 = j;
					
					// Scrolling back toward row 0 replays each crossed row from the old row to the
					// current one.
					if (minus < -1) {
						for (int i = -minus, k = 0; k < i; k++) {
							int m = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + (i - (k + 1)));
							int n = 2;
							int l = m;
							int o = m;
							if (m < 0) {
								l = -m;		
								o = -m;
							}
							
							if (l >= 2) {
								// Here the test is > rather than >=. With 10 cards, Rotation 1 and
								// o = 12, (12-2) % 10 == 0, so l becomes 2, Rotation drops to 0,
								// and slot 0 moves to row 10.
								if (l > m_MaxCount && (l - n) % m_MaxCount == 0) {
									l = l - (m_MaxCount * Rotation);
									Rotation--;
								} else if (l > m_MaxCount)
									l = l - (m_MaxCount * Rotation);
								int j1 = o - n;
								if (CardMaxCount > o - n) {
									((GameObject)m_Card_Array [l - n]).transform.localPosition = new Vector3 (0, -m_Grid.cellHeight * (o - n), 0);
									// The stage type is read for each card. Normal mode indexes
									// m_Story_List and every other type indexes
									// m_Story_Event_List, so the list matching the current mode
									// must be the one last set.
									if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [j1]);
									} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [j1]);
									}
									else
									{
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [j1]);
									}
								}
							} else {
								// Rows 0 and 1 use the slot equal to the row.
								int k1 = o;
								if (CardMaxCount > o) {
									((GameObject)m_Card_Array [l]).transform.localPosition = new Vector3 (0, -m_Grid.cellHeight * o, 0);
									if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
										((GameObject)m_Card_Array [l]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [k1]);
									} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
										((GameObject)m_Card_Array [l]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [k1]);
									}
									else
									{
										((GameObject)m_Card_Array [l]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [k1]);
									}
								}
							}
						}
					} else if (minus < 0) {
						// A single-row step backward uses the current row directly with the same
						// rules as the loop.
						if (j < 0) {
							j2 = -j;
							j3 = -j;
						}
						if (j2 >= 2) {
							if (j2 > m_MaxCount && (j2 - 2) % m_MaxCount == 0) {
								j2 = j2 - m_MaxCount * Rotation;
								Rotation--;
							} else if (j2 > m_MaxCount)
								j2 = j2 - (m_MaxCount * Rotation);
							int k1 = j3 - 2;
							if (CardMaxCount > j3 - 2) {
								((GameObject)m_Card_Array [j2 - 2]).transform.localPosition = new Vector3 (0, -m_Grid.cellHeight * (j3 - 2), 0);
								if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
									((GameObject)m_Card_Array [j2 - 2]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [k1]);
								} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
									((GameObject)m_Card_Array [j2 - 2]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [k1]);
								}
								else
								{
									((GameObject)m_Card_Array [j2 - 2]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [k1]);
								}
							}
						} else {
							int l1 = j3;
							if (CardMaxCount > j3) {
								((GameObject)m_Card_Array [j2]).transform.localPosition = new Vector3 (0, -m_Grid.cellHeight * j3, 0);
								if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
									((GameObject)m_Card_Array [j2]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [l1]);
								} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
									((GameObject)m_Card_Array [j2]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [l1]);
								}
								else
								{
									((GameObject)m_Card_Array [j2]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [l1]);
								}
							}
						}
					}
					// Scrolling forward moves the card three rows back to m_MaxCount rows further
					// on, one crossed row at a time from the old row onward.
					if (minus > 1) {
						for (int i = minus, k = 0; k < i; k++) {
							int m = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - (i - (k + 1)));
							int n = 3;
							int l = m;
							int o = m;
							if (m < 0) {
								l = -m;		
								o = -m;
							}
							if (l >= 3) {
								if (l >= m_MaxCount && (l - n) % m_MaxCount == 0) {
									// With 10 cards and o = 13, (13-3) % 10 == 0 gives Rotation 1
									// and l 3, so slot 0 goes to row 10 + 10 = 20. At o = 3 the
									// same slot went to row 10.
									Rotation = l / m_MaxCount;
									l = l - (m_MaxCount * Rotation);
								} else if (l >= m_MaxCount)
									l = l - (m_MaxCount * Rotation);
								int j1 = m_MaxCount + (o - n);
								// Rows past the end of the data are left unfilled, and their cards
								// keep their old positions.
								if (CardMaxCount > j1) {
									((GameObject)m_Card_Array [l - n]).transform.localPosition = new Vector3 (0,-m_Grid.cellHeight * (m_MaxCount + (o - n)),0);
									if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [j1]);
									} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [j1]);
									}
									else
									{
										((GameObject)m_Card_Array [l - n]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [j1]);
									}
								}
							}
						}
					} else if (minus > 0) {
						if (j < 0) {
							j2 = -j;
							j3 = -j;
						}
						// A single-row forward step, with the same threshold of three and the same
						// wrap rule.
						if (j2 >= 3) {
							if (j2 >= m_MaxCount && (j2 - 3) % m_MaxCount == 0) {
								Rotation = j2 / m_MaxCount;
								j2 = j2 - m_MaxCount * Rotation;
							} else if (j2 >= m_MaxCount)
								j2 = j2 - (m_MaxCount * Rotation);
							int k1 = m_MaxCount + (j3 - 3);
							if (CardMaxCount > k1) {
								((GameObject)m_Card_Array [j2 - 3]).transform.localPosition = new Vector3 (0,-m_Grid.cellHeight * (m_MaxCount + (j3 - 3)),0);
								if (StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.NORMAL_MODE) {
									((GameObject)m_Card_Array [j2 - 3]).GetComponent<Story_Card> ().Set_Story_Card (m_Story_List [k1]);
								} else if(StoryMapManager.instance.GetStoryStageType () == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) {
									((GameObject)m_Card_Array [j2 - 3]).GetComponent<Story_Card> ().Set_Event_Card (m_Story_Event_List [k1]);
								}
								else
								{
									((GameObject)m_Card_Array [j2 - 3]).GetComponent<Story_Card> ().Set_Hero_Event_Card (m_Story_Event_List [k1]);
								}
							}
						}
					}
					// Saves the current row so the next frame measures only new movement.
					index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
					break;
			}
		}
	}

	/// <summary>
	/// Destroys the old pool and zeroes every counter, including CardMaxCount, before taking the
	/// new cards in order as slots 0 upward.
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
		m_MaxCount = 0;
		CardMaxCount = 0;
		// Each element is cast to GameObject, so SetArray must receive only GameObjects.
		foreach(GameObject T_Item in m_Card_Array)
		{
			Destroy(T_Item);
		}
		m_Card_Array.Clear();
	}
	/// <summary>
	/// Copies the stage rows into a private list, so later additions to or removals from the
	/// caller's list don't change the grid. CardMaxCount becomes their count.
	/// </summary>
	public void StorySetting(List<StoryStageTable> StageList)
	{
		m_Story_List.Clear ();
		for (int i = 0; i < StageList.Count; i++) {
			m_Story_List.Add(StageList[i]);
		}
		CardMaxCount = m_Story_List.Count;
	}

	/// <summary>
	/// Same for event rows; calling this after StorySetting makes CardMaxCount follow the event
	/// list instead.
	/// </summary>
	public void StoryEventSetting(List<StoryManager.StageEventDto> StageEventList)
	{
		m_Story_Event_List.Clear ();
		for (int i = 0; i < StageEventList.Count; i++) {
			m_Story_Event_List.Add(StageEventList[i]);
		}
		CardMaxCount = m_Story_Event_List.Count;
	}
}
