/*
 * Shows or hides an assigned battle background effect, doing nothing when none is assigned, and
 * plays one named animation clip.
 */
using UnityEngine;

public class BattleBGObject : MonoBehaviour {

	public GameObject m_objBattleBGEffect;
	public AudioClip m_EventBGM;

	public BattleBGObject()
	{
	}

	public void HideBattleBGEffect()
	{
		if(m_objBattleBGEffect)
		{
			m_objBattleBGEffect.SetActive(false);
		}
		
	}

	public void ViewBattleBGEffect()
	{
		if(m_objBattleBGEffect)
		{
			m_objBattleBGEffect.SetActive(true);
		}
	}

	public void PlayAni_ca_Battle_next_fighting()
	{
		animation.Play("ca_Battle_next_fighting");
	}
	

}
