using UnityEngine;

//! 길 충돌 처리 전용 
public class RoadColObject : MonoBehaviour
{
	//! 길 타입
	public enum TileType
	{
		COL_HOR,	// 가로 익스텐션
		COL_VEC,	// 세로 익스텐션
	}

	public TileType m_eTileType;

	//! 충돌할 object tag name
	public string m_strColliderTag;
	private bool m_bColliderRoadGrid = false;
	
	void Awake()
	{
		m_bColliderRoadGrid = false;		
	}

	//! 충돌 체그
	void OnTriggerEnter(Collider otherObj)
	{
		// Only colliders with the configured tag set the flag.
		if (otherObj.gameObject.tag == m_strColliderTag)
		{
			m_bColliderRoadGrid = true;
		}
	}
	
	//! 충돌 체크 
	void OnTriggerStay(Collider otherObj)
	{
		// This re-sets the flag every physics step while a tagged collider stays inside.
		if (otherObj.gameObject.tag == m_strColliderTag)
		{
			m_bColliderRoadGrid = true;
		}
	}

	//! 충돌 체크 해제
	void OnTriggerExit(Collider otherObj)
	{
		// This clears the flag whatever the tag of the leaving collider.
		m_bColliderRoadGrid = false;
	}

	public bool GetColliderRoadGridValue()
	{
		return m_bColliderRoadGrid;
	}

	//! 길 타입을 얻는다
	/// - return 길 타입
	public TileType GetTileType()
	{
		return m_eTileType;
	}
	
}
