using UnityEngine;

public class Delay_Box : MonoBehaviour
{

	//! 타이틀 로딩시 터치 처리
	void Awake()
	{
		//처리를 마치지 못하는 경우도 생기기 때문에 전체 영역으로 넓힌다.
		Vector3 Colider_Size = new Vector3(Screen.width * 2, Screen.height * 2, 1);

		// The collider spans twice the screen size to catch touches anywhere while loading.
		gameObject.GetComponent<BoxCollider>().size = Colider_Size;
	}
}
