/*
 * Delays starting or stopping the object's own legacy animation, based on m_Start and m_Stop. With
 * only a start time, it stops the animation now and plays it after m_Start seconds. With only a
 * stop time, it stops the animation after m_Stop seconds. With both, it plays after m_Start and
 * stops m_Stop seconds later. When neither value is positive, nothing happens.
 */
using UnityEngine;
using System.Collections;

public class AniCon_Delay_Ani : MonoBehaviour {
	
	public float m_Start;
	public float m_Stop;
	
	private void Start()
	{			
		if(m_Start > 0.0f && m_Stop == 0.0f)
		{
			transform.animation.Stop();
			
			if(transform.animation)
			{
				StartCoroutine(SetStartAni(m_Start));
			}
		}
		else
		if(m_Stop > 0.0f && m_Start == 0.0f)
		{
			if(transform.animation)
			{
				StartCoroutine(SetStopAni(m_Stop));
			}
		}
		else
		if(m_Start > 0.0f && m_Stop > 0.0f)
		{
			transform.animation.Stop();
			
			if(transform.animation)
			{
				StartCoroutine(SetStartFinishAni(m_Start, m_Stop));
			}		
		}
	}
	
	public IEnumerator SetStartFinishAni(float Delay_Time, float Delay_Time_finish)
	{
		yield return new WaitForSeconds(Delay_Time);
		transform.animation.Play();		
		yield return new WaitForSeconds(Delay_Time_finish);
		transform.animation.Stop();
	}	
	public IEnumerator SetStartAni(float Delay_Time)
	{
		yield return new WaitForSeconds(Delay_Time);
		transform.animation.Play();		
	}	
	public IEnumerator SetStopAni(float Delay_Time)
	{
		yield return new WaitForSeconds(Delay_Time);
		transform.animation.Stop();
	}	
	
	/// <summary>
	/// Takes effect only if called before Start, which reads m_Start once.
	/// </summary>
	public void Set_StartTime(float StartTime) { m_Start = StartTime; }
}
