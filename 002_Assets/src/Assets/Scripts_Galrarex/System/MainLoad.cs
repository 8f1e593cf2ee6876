/*
 * On Awake, scales this object to twice the screen's pixel width and height.
 */
using UnityEngine;

public class MainLoad : MonoBehaviour {

	void Awake()
	{
		Vector3 LoadingSize = new Vector3(Screen.width * 2, Screen.height * 2, 1);

		gameObject.transform.localScale = LoadingSize;
	}
}
