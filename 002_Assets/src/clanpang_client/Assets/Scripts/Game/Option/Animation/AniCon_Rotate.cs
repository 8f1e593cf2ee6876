/*
 * Each time more than m_Rotate_Delay seconds have built up, turns the object's Z rotation by a
 * further -m_Rotation_Z degrees and drops any time left over.
 */
using UnityEngine;

public class AniCon_Rotate : MonoBehaviour {
	public float m_Rotate_Delay;
	public float m_Rotation_Z;
	
	float Start_Time;
	float Rotation;
	
	private void Update() 
	{
		Start_Time += Time.deltaTime;
		
		if(Start_Time > m_Rotate_Delay)
		{
			Start_Time = 0.0f;
			
			Rotation -= m_Rotation_Z;
			
			transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, Rotation);
		}
	}
}
