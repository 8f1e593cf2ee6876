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
		HideObject();
		
		if(Number != 0)
		{
			GameObject obj = GetObject(Number);
			
			if(obj != null)
			{
				obj.gameObject.SetActive(true);
			}
		}
	}
	
	GameObject GetObject(int Number)
	{
		if(Number == 1)
			return f1;
		else
		if(Number == 2)
			return f2;
		else
		if(Number == 3)
			return f3;
		else
		if(Number == 4)
			return f4;
		else
		if(Number == 5)
			return f5;
		else
		if(Number == 6)
			return f6;
		else
		if(Number == 7)
			return f7;
		else
		if(Number == 8)
			return f8;			
		else				
		if(Number == 9)
			return f9;								
		
		return null;
	}
	
	void HideObject()
	{
		if(f1 != null)
		{
			f1.gameObject.SetActive(false);
		}
		
		if(f2 != null)
		{
			f2.gameObject.SetActive(false);
		}
		
		if(f3 != null)
		{
			f3.gameObject.SetActive(false);
		}
		
		if(f4 != null)
		{
			f4.gameObject.SetActive(false);
		}
		
		if(f5 != null)
		{
			f5.gameObject.SetActive(false);
		}
		
		if(f6 != null)
		{
			f6.gameObject.SetActive(false);
		}
		
		if(f7 != null)
		{
			f7.gameObject.SetActive(false);
		}
		
		if(f8 != null)
		{
			f8.gameObject.SetActive(false);
		}
		
		if(f9 != null)
		{
			f9.gameObject.SetActive(false);
		}				
	}
}
