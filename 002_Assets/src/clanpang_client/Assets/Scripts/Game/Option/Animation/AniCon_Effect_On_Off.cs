/*
 * Hides a target object (this one by default) in Awake when m_Open_Time is positive, and shows it
 * after that delay. After m_End_Time more seconds it destroys either the target or this whole
 * object. The end wait begins only after the open wait ends. Both waits get the same random extra,
 * drawn once between 0 and m_Random_Time.
 */
using UnityEngine;
using System.Collections;

public class AniCon_Effect_On_Off : MonoBehaviour {
	
	public GameObject 	m_Open_Box;
	public bool 		m_Open_Box_Delete;
	public float 		m_Open_Time;
	public float 		m_Random_Time;
	
	public float 		m_End_Time = 4;
	
	private void Awake()
	{
		if(m_Open_Box == null)
		{
			m_Open_Box = gameObject;
		}
		
		if(m_Open_Time > 0)
		{
			m_Open_Box.SetActive(false);
		}
	}
	
	private void Start()
	{		
		StartCoroutine(OpenTime());
	}
	
	private IEnumerator OpenTime()
	{
		float iRandomCode = Random.Range(0, m_Random_Time);
		
		if(m_Open_Time > 0)
		{
			if(m_Random_Time == 0)
			{
				yield return new WaitForSeconds(m_Open_Time);
						
				if(m_Open_Box != null)
				{
					m_Open_Box.SetActive(true);			
				}
			}
			else
			{
				// Example: with an open time of 1, a random range of 2 and a draw of 0.5, the
				// target is shown at 1.5 s and destroyed 4.5 s later, at 6 s.
				float OpenTime = m_Open_Time + iRandomCode;
				
				yield return new WaitForSeconds(OpenTime);
						
				if(m_Open_Box != null)
				{
					m_Open_Box.SetActive(true);			
				}					
			}
		}
		
		// A zero or negative m_End_Time keeps the object alive. m_Open_Box_Delete chooses between
		// destroying only the target and destroying this whole object.
		if(m_End_Time > 0)
		{
			if(m_Random_Time == 0)
			{
				yield return new WaitForSeconds(m_End_Time);
				
				if(m_Open_Box_Delete)
				{
					Destroy(m_Open_Box);
				}
				else
				{
					Destroy(gameObject);
				}					
			}
			else
			{
				float EndTime = m_End_Time + iRandomCode;
				
				yield return new WaitForSeconds(EndTime);
				
				if(m_Open_Box_Delete)
				{
					Destroy(m_Open_Box);
				}
				else
				{
					Destroy(gameObject);
				}					
			}		
		}
	}
}
