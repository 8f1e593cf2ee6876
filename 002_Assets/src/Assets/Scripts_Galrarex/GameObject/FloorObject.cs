using UnityEngine;

//! 바닥용 그리드
public class FloorObject : MonoBehaviour
{

	void Start()
	{
		//For fix size grid
		SetSize(0, WorldManager.instance.GetGridArray());
	}

	/// <summary>
	/// The raw grid value becomes the x and z scale, and y is flattened to 0.
	/// </summary>
	public void SetSize(int iSizeCount, int[] arrayGrid)
	{
		float Size = arrayGrid[iSizeCount];
		transform.localScale = new Vector3(Size, 0, Size);
	}
}
