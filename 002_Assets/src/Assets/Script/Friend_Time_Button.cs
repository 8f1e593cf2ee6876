/*
 * Shows how long remains before the next present can be sent. It replaces the current popup card
 * with a new Friend_Time card under this button, writes the time into its label and registers the
 * card with Ui_Link.
 */
using UnityEngine;

public class Friend_Time_Button : MonoBehaviour
{
	
	private long m_DelayTime;
					
	void OnClick()
	{
		//카드 삭제
		Ui_Link.instance.Destroy_Popup_Card();
		//카드 생성
		GameObject Card = Resources.Load("Prefab/UI/Friend/Friend_Time") as GameObject;
		GameObject simpleCard = Instantiate( Card, new Vector3 (0, 0, 0.0001f), 
											Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		simpleCard.transform.parent = gameObject.transform;
		simpleCard.transform.localPosition = Card.gameObject.transform.localPosition;
		simpleCard.transform.localScale = Card.gameObject.transform.localScale;
		
		// Remaining time is the stored delay minus the current command time, clamped at 0; for
		// example, delay 5000 and command time 3200 give 1800.
		long Time = m_DelayTime - UserManager.instance.GetCommandTime();
		
		if( Time < 0 )
		{
			Time = 0;
		}
		
		
		Transform[] simpleCardTransform = simpleCard.GetComponentsInChildren<Transform>();
		foreach(Transform child in simpleCardTransform)
		{
			
			if( child.name == "_Label(Time)2" )
			{
				// Only active children named "_Label(Time)2" get the text; the value is cast to
				// int for formatting.
				child.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting( (int)Time );
			}
		}
		
		
		Ui_Link.instance.Set_Popup_Card(simpleCard);
	}
	
	//선물보내기 설정
	public void Friend_Delay_Time(long  delay_time)
	{
		m_DelayTime = delay_time;
	}
}
