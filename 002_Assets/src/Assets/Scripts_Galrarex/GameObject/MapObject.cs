using UnityEngine;

//! Map에 사용
public class MapObject : MonoBehaviour
{
	// 맵을 특정 사이즈로 내 workd 사이즈에 맞게 조정 
	
	public enum MapType
	{
		MAPTYPE01 = 1,		//필드
		MAPTYPE02,			//타운
		MAPTYPE03,			//기숙사
	};
	
	//! 맵 타입
	public MapType m_eMapType;
	
	//! 맵 이름 관리
	public string m_strMapName;

	void Start()
	{
		//For fix size grid
		SetSize(0, WorldManager.instance.GetGridArray());
	}

	public void SetSize(int iSizeCount, int[] arrayGrid)
	{
		// The scale is relative to the last grid entry. Example: {10, 20, 40} at index 0 gives
		// 0.25.
		float fMapScale = (float)arrayGrid[iSizeCount] / (float)(arrayGrid[arrayGrid.Length-1]);
		transform.localScale = new Vector3(fMapScale, fMapScale, fMapScale);
	}
	
	//! 맵 타입
	public MapType GetMapType()
	{
		return m_eMapType;
	}
	
	//! 맵 이름
	public string GetMapName()
	{
		return m_strMapName;	
	}
	
	
	
	
	
}
