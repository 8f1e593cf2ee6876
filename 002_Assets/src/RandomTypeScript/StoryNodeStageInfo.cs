/*
 * Only stores a node number and a stage number through getters and setters; both are 0 until set.
 */
using UnityEngine;

public class StoryNodeStageInfo : MonoBehaviour
{
	private int m_Node_Number;
	private int m_Stage_Number;

	public void SetNodeNumber( int Node )
	{
		m_Node_Number = Node;
	}

	public int GetNodeNumber()
	{
		return m_Node_Number;
	}

	public void SetStageNumber( int Stage )
	{
		m_Stage_Number = Stage;
	}

	public int GetStageNumber()
	{
		return m_Stage_Number;
	}
}
