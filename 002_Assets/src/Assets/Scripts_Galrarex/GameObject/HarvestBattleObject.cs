/*
 * Sets every animation speed to 1/Time.timeScale, for example 2 at timeScale 0.5, cancelling time
 * scaling.
 */
using UnityEngine;

public class HarvestBattleObject : MonoBehaviour
{
	
	
	public void NotTimeScaleEffect()
	{
		float fRalTime = 1f/Time.timeScale;
		SetAllAnimationSpeed(fRalTime);
	}
	
	void SetAllAnimationSpeed(float fSpeed)
	{
		foreach(AnimationState state in animation)
		{
			state.speed = fSpeed;
		}
	}

}
