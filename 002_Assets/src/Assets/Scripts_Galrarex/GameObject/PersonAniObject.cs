/*
 * Each of the three methods plays one named clip on the Animation component of the assigned
 * m_AniObject.
 */
using UnityEngine;

public class PersonAniObject : MonoBehaviour
{

	public GameObject m_AniObject;
	
	public void Play_Illust_A1()
	{
		m_AniObject.animation.Play("Illust_A1");
	}
	
	public void Play_Illust_A2()
	{
		m_AniObject.animation.Play("Illust_A2");
	}
	
	public void Play_Illust_A3()
	{
		m_AniObject.animation.Play("Illust_A3");
	}
	
	
}
