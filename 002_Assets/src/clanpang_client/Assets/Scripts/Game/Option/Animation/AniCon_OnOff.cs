/*
 * Turns on at most one of nine face objects, chosen by number.
 */
using UnityEngine;

public class AniCon_OnOff : MonoBehaviour {
	
	public GameObject f1;
	public GameObject f2;
	public GameObject f3;
	public GameObject f4;
	public GameObject f5;
	public GameObject f6;
	public GameObject f7;
	public GameObject f8;
	public GameObject f9;
	
	// 표정 애니메이션 번호 하나만 켠다. (0 은 모두 끔)
	public void SetAniNumber(int Number)
	{
		// Number n activates only f(n), e.g. 3 shows f3. Zero or any value outside 1–9 hides all
		// nine, and empty slots are skipped.
		GameObject[] Faces = { f1, f2, f3, f4, f5, f6, f7, f8, f9 };
		
		for(int i = 0; i < Faces.Length; i++)
		{
			if(Faces[i] != null)
				Faces[i].SetActive(i + 1 == Number);
		}
	}
}
