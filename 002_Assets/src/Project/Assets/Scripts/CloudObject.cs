/*
 * Each frame after updates, shows the cloud effect only in the NORMAL and SUB_MENU game states and
 * hides it otherwise; m_bHideCloud makes reactivation happen once after a hide rather than every
 * frame.
 */
using UnityEngine;

public class CloudObject : MonoBehaviour {

	public GameObject m_objCloudEffect;

	bool m_bHideCloud = false;

	// Use this for initialization
	void Awake () 
	{	
		m_bHideCloud = false;
	}

	void LateUpdate()
	{
		switch(GameStateManager.instance.GetGameState())
		{
			case GameStateManager.GAME_STATE.NORMAL:
			case GameStateManager.GAME_STATE.SUB_MENU:
				ViewCloud();
				break;
			default:
				HideCloud();
				break;
		}
	}

	void ViewCloud()
	{
		if(m_bHideCloud == true)
		{
			m_objCloudEffect.gameObject.SetActive(true);
			m_bHideCloud = false;
		}
	}

	void HideCloud()
	{
		if(m_objCloudEffect.gameObject.activeSelf)
		{
			m_objCloudEffect.gameObject.SetActive(false);
		}
		m_bHideCloud = true;
	}
}
