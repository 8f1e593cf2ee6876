using UnityEngine;

//! 미니맵 좌표 확인용 그리드
public class TestMapGridObject : MonoBehaviour
{

	void Start()
	{
		//For fix size grid
		SetSize(0, WorldManager.instance.GetGridArray());
	}
	
	public void SetSize(int iSizeCount, int[] arrayGrid)
	{
		// The scale is relative to the first grid entry, so index 0 gives 1.
		float fScale = (float)arrayGrid[iSizeCount] / (float)(arrayGrid[0]); 
		transform.localScale = new Vector3(fScale, 0, fScale);
	}
}
