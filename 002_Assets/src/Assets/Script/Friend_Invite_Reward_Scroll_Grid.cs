/*
 * Recycles a small fixed pool of invite-reward card objects inside a vertically scrolling, clipped
 * panel, so a long reward list is shown with only a few cards. FriendRewardSetting stores the
 * reward data and its count, and SetArray hands over the card objects and sets the pool size. Each
 * frame, LateUpdate compares the panel's current row with the row saved in index. When the view
 * has moved one or more rows, the cards that left the view are moved to their new row and given
 * the matching reward entry, while Rotation tracks how often the pool has wrapped. Horizontal
 * grids are not repositioned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Friend_Invite_Reward_Scroll_Grid : MonoBehaviour {

	public UIPanel  m_Panel;
	 private UIGrid  m_Grid;
	/// <summary>
	/// Row of the view as of the last processed frame. LateUpdate subtracts it from the current row
	/// to get how many rows were scrolled.
	/// </summary>
	int index;
	/// <summary>
	/// Number of card objects in the pool, set by SetArray. It is the wrap period and a modulo
	/// divisor, so it must be above zero once the view scrolls past row 2.
	/// </summary>
	int m_MaxCount;
	/// <summary>
	/// Number of reward entries. No card is placed on a row whose entry would reach this count.
	/// </summary>
	int CardMaxCount;
	/// <summary>
	/// How many full pool lengths are subtracted from a row to get its card slot. Forward scrolling
	/// raises it on a wrap row, and backward scrolling across one lowers it.
	/// </summary>
	int Rotation;
	
	ArrayList m_Card_Array = new ArrayList();
	
	List<FriendManager.InviteRewardDto> m_InviteRewardDto = new List<FriendManager.InviteRewardDto>();

	int m_Invite_Total_Count;

	void Awake () 
	{
		// index starts from the initial clip offset over the cell size. At a zero offset it is 0,
		// the same value LateUpdate would compute, so no movement is seen on the first frame.
		m_Grid = GetComponent<UIGrid>();
		
		int w = (int)(m_Panel.clipRange.z / m_Grid.cellWidth);
		int h = (int)(m_Panel.clipRange.w / m_Grid.cellHeight);
		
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
	
	void LateUpdate () 
	{
		//컨테이너에 담긴게 존재를 하는지?
		if(transform.childCount > 0)
		{
			switch(m_Grid.arrangement)
			{
			case UIGrid.Arrangement.Horizontal: 
				
				
				break;
				
			case UIGrid.Arrangement.Vertical:
				
				
				// Rows scrolled since the last frame: clip y is negated, divided by the cell
				// height and truncated, then index is subtracted. A negative result means the view
				// moved back toward row 0, a positive one means it moved forward.
				int Container_Area = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight) - index;
				int i = (int)(m_Panel.clipRange.y / -m_Grid.cellHeight);
				
				int Action_backward = i;
				int Action_Forward = i;
				
				// Several rows back in one frame: every row from current plus moved minus 1 down
				// to the current row is refreshed, and the slot math keeps an offset of two.
				if(Container_Area < -1)
				{
					for(int j = -Container_Area, k = 0; k < j; k++)
					{
						int Change_Value = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight + ( j - (k + 1) ));
						//앞쪽으로는 2개만 설정
						int Responsibility = 2;
						int Change_Backward_Value = Change_Value;
						int Change_Forward_Value = Change_Value;
						
						// A negative row is mirrored to its absolute value before the slot math.
						if(Change_Value < 0)
						{
							Change_Backward_Value = -Change_Value;
							Change_Forward_Value = -Change_Value;
						}
						
						if(Change_Backward_Value >= Responsibility)
						{
							// Backward wrap: on a row where row minus 2 is a multiple of the pool
							// size, one pool length is removed and Rotation drops by one. Example
							// with 6 cards and Rotation 1: row 8 becomes 2, giving slot 0 and
							// entry 6 at row 6, and Rotation becomes 0.
							if(Change_Backward_Value > m_MaxCount && (Change_Backward_Value - Responsibility) % m_MaxCount == 0)
							{
								Change_Backward_Value -= m_MaxCount * Rotation;
								Rotation--;
							}
							else if(Change_Backward_Value > m_MaxCount)
								Change_Backward_Value -= m_MaxCount * Rotation;
							
							int Change_Event_Index = Change_Forward_Value - Responsibility;
							// The card moves to row minus 2 and shows that entry. It is skipped
							// once that row reaches the reward count.
							if(CardMaxCount > Change_Forward_Value - Responsibility)
							{
								((GameObject)m_Card_Array[Change_Backward_Value - Responsibility]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (Change_Forward_Value - Responsibility), 0);
								((GameObject)m_Card_Array[Change_Backward_Value - Responsibility]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Change_Event_Index]);
							}
						}
						else
						{
							// Rows 0 and 1 map straight to the slot and entry of the same number.
							int Change_Backward_Event_Index = Change_Forward_Value; 
							if(CardMaxCount > Change_Forward_Value)
							{
								((GameObject)m_Card_Array[Change_Backward_Value]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * Change_Forward_Value, 0);
								((GameObject)m_Card_Array[Change_Backward_Value]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Change_Backward_Event_Index]);
							}
						}
					}
				}
				else if(Container_Area < 0)
				{
					// Exactly one row back: the same rules as the loop above, applied only to the
					// current row.
					if(i < 0)
					{
						Action_backward = -i;
						Action_Forward = -i;
					}
					
					//값이 2이상이면 --------------------------------------------
					if(Action_backward >= 2)
					{
						//위에거와 원리는 같다 이부분을 적용해주어야정확한 카드 계산을 할수 있을 것같다 
						if(Action_backward > m_MaxCount && (Action_backward - 2) % m_MaxCount == 0)
						{
							Action_backward -= m_MaxCount * Rotation;
							Rotation--;
						}
						else if(Action_backward > m_MaxCount)
							Action_backward -= m_MaxCount * Rotation;
						
						int Change_Forward_Event_Index = Action_Forward - 2;
						if(CardMaxCount > Action_Forward - 2)
						{
							((GameObject)m_Card_Array[Action_backward - 2]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (Action_Forward - 2), 0);
							((GameObject)m_Card_Array[Action_backward - 2]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Change_Forward_Event_Index]);
						}
					}
					else
					{
						//값이 2보다 작을때 만들어지는 부분 값이 2보다 작다는 말은 그다음 배열을 만들어주어야 한다. 이거에 대응해서 진행
						int Action_Event_Index = Action_Forward;
						if(CardMaxCount > Action_Forward)
						{
							((GameObject)m_Card_Array[Action_backward]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * Action_Forward, 0);
							((GameObject)m_Card_Array[Action_backward]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Action_Event_Index]);
						}
					}
				}
				
				if(Container_Area > 1)
				{
					// Several rows forward: every row from current minus moved plus 1 up to the
					// current row is refreshed with an offset of three.
					for(int j = Container_Area, k = 0; k < j; k++)
					{
						int Change_Value = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight - ( j - (k + 1) ));
						//뒤쪽  3개 설정 만들어준다.
						int Responsibility = 3;
						int Change_Backward_Value = Change_Value;
						int Change_Forward_Value = Change_Value;
						
						if(Change_Value < 0)
						{
							Change_Backward_Value = -Change_Value;
							Change_Forward_Value = -Change_Value;
						}
						
						if(Change_Backward_Value >= Responsibility)
						{
							// Forward wrap: on a row where row minus 3 is a multiple of the pool
							// size, Rotation becomes row divided by pool size, and that many pool
							// lengths are removed. With 6 cards, row 3 gives slot 0 and entry 6.
							// Row 8 with Rotation 0 gives slot 5 and entry 11. Row 9 sets Rotation
							// to 1, giving slot 0 and entry 12.
							if(Change_Backward_Value >= m_MaxCount && (Change_Backward_Value - Responsibility) % m_MaxCount == 0)
							{
								Rotation = Change_Backward_Value / m_MaxCount;
								Change_Backward_Value -= m_MaxCount * Rotation;
							}
							else if(Change_Backward_Value >= m_MaxCount)
								Change_Backward_Value -= m_MaxCount * Rotation;
							
							// The card is sent one full pool length below the row it left, so it
							// reappears just past the other cards.
							int Change_Event_Index = m_MaxCount + (Change_Forward_Value - Responsibility);
							if(CardMaxCount > Change_Event_Index)
							{
								((GameObject)m_Card_Array[Change_Backward_Value - Responsibility]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (Change_Forward_Value - Responsibility)), 0);
								((GameObject)m_Card_Array[Change_Backward_Value - Responsibility]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Change_Event_Index]);
							}
						}
					}
				}
				
				//Container_Area 값이 양수이면 이부분 실행 2개를 미리 만들어준다
				else if(Container_Area > 0)
				{
					// Exactly one row forward: the same rules as the loop above, applied to the
					// current row only. Rows below 3 move no card.
					if(i < 0)
					{
						Action_backward = -i;
						Action_Forward = -i;
					}
					
					//값이 3이상이면 
					if(Action_backward >= 3)
					{
						//위에거와 원리는 같다 이부분을 적용해주어야정확한 카드 계산을 할수 있을 것같다 
						if(Action_backward >= m_MaxCount && (Action_backward - 3) % m_MaxCount == 0)
						{
							Rotation = Action_backward / m_MaxCount;
							Action_backward -= m_MaxCount * Rotation;
						}
						else if(Action_backward >= m_MaxCount)
							Action_backward -= m_MaxCount * Rotation;
						
						int Change_Forward_Event_Index = m_MaxCount + (Action_Forward - 3);
						if(CardMaxCount > Change_Forward_Event_Index)
						{
							((GameObject)m_Card_Array[Action_backward - 3]).transform.localPosition = new Vector3(0, -m_Grid.cellHeight * (m_MaxCount + (Action_Forward - 3)), 0);
							((GameObject)m_Card_Array[Action_backward - 3]).GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(m_InviteRewardDto[Change_Forward_Event_Index]);
						}
					}
				}
				
				// The current row is saved so the next frame measures only new movement.
				index = (int)(-m_Panel.clipRange.y / m_Grid.cellHeight);
				break;
			}
		}
	}
	
	public void SetArray(ArrayList ListInfo)
	{
		// Destroy_Card removes the old cards and resets index and Rotation first. The new objects
		// must be GameObjects carrying Friend_Invite_Reward_Card.
		Destroy_Card();
		
		for(int i = 0; i < ListInfo.Count; i++)
			m_Card_Array.Add(ListInfo[i]);
		
		m_MaxCount = ListInfo.Count;
	}
	
	void Destroy_Card()
	{
		index = 0;
		Rotation = 0;
		
		// Each element is cast to GameObject, so an element of any other type throws here.
		foreach(GameObject Obj in m_Card_Array)
			Destroy(Obj);
		
		m_Card_Array.Clear();
	}


	public void FriendRewardSetting(List<FriendManager.InviteRewardDto> RewardList)
	{
		// The grid keeps its own list, so later changes to the caller's list do not reach it.
		m_InviteRewardDto.Clear ();

		int m_now_index = 0;
		for(int i = 0; i < RewardList.Count; i++)
		{
			m_InviteRewardDto.Add(RewardList[i]);
		}

		CardMaxCount = m_InviteRewardDto.Count;
	}
}
