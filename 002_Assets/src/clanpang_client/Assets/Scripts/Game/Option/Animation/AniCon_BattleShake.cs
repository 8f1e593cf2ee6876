/*
 * After a start delay, plays one of five configurable animation clips on whichever battle
 * background is active, and can stop it again after a second delay. Start fetches both backgrounds
 * from BattlePlayerManager before it launches the coroutine, so SetShake can count on those fields
 * being set. Background A is used when it is active; otherwise B is used.
 */
using UnityEngine;
using System.Collections;

public class AniCon_BattleShake : MonoBehaviour {

	public float m_Start_DelayTime;
	public float m_Stop_DelayTime;
	
	GameObject m_BattleBG_A;
	GameObject m_BattleBG_B;
	
	public string m_Ani_1 = "ca_Battle_shake";
	public string m_Ani_2 = "";
	public string m_Ani_3 = "";
	public string m_Ani_4 = "";
	public string m_Ani_5 = "";
	
	public int m_Play_Ani_Number = 1;
	
	void Start () 
	{
		m_BattleBG_A = BattlePlayerManager.instance.GetBattleBG_A();
		m_BattleBG_B = BattlePlayerManager.instance.GetBattleBG_B();
		
		StartCoroutine(SetShake());
 	}
	
	public IEnumerator SetShake()
	{
		yield return new WaitForSeconds(m_Start_DelayTime);
		
		// The active background is chosen after the start delay, so a switch between backgrounds
		// during that wait is taken into account.
		if(m_BattleBG_A.activeSelf)
		{
			// Only values 1 to 5 select a clip; any other number, or an empty clip name, plays
			// nothing.
			if(m_Play_Ani_Number == 1)
			{
				if(m_Ani_1 != "")
				{
					m_BattleBG_A.animation.Play(m_Ani_1);
				}
			}
			else if(m_Play_Ani_Number == 2)
			{
				if(m_Ani_2 != "")
				{
					m_BattleBG_A.animation.Play(m_Ani_2);
				}
			}
			else if(m_Play_Ani_Number == 3)
			{
				if(m_Ani_3 != "")
				{
					m_BattleBG_A.animation.Play(m_Ani_3);
				}
			}
			else if(m_Play_Ani_Number == 4)
			{
				if(m_Ani_4 != "")
				{
					m_BattleBG_A.animation.Play(m_Ani_4);
				}
			}
			else if(m_Play_Ani_Number == 5)
			{
				if(m_Ani_5 != "")
				{
					m_BattleBG_A.animation.Play(m_Ani_5);
				}
			}					
		}
		else
		{
			if(m_Play_Ani_Number == 1)
			{
				if(m_Ani_1 != "")
				{
					m_BattleBG_B.animation.Play(m_Ani_1);
				}
			}
			else if(m_Play_Ani_Number == 2)
			{
				if(m_Ani_2 != "")
				{
					m_BattleBG_B.animation.Play(m_Ani_2);
				}
			}
			else if(m_Play_Ani_Number == 3)
			{
				if(m_Ani_3 != "")
				{
					m_BattleBG_B.animation.Play(m_Ani_3);
				}
			}
			else if(m_Play_Ani_Number == 4)
			{
				if(m_Ani_4 != "")
				{
					m_BattleBG_B.animation.Play(m_Ani_4);
				}
			}
			else if(m_Play_Ani_Number == 5)
			{
				if(m_Ani_5 != "")
				{
					m_BattleBG_B.animation.Play(m_Ani_5);
				}
			}					
		}
		
		// A zero or negative stop delay leaves the clip to run on its own. Stop with no arguments
		// halts every animation on the background.
		if(m_Stop_DelayTime > 0.0f)
		{
			yield return new WaitForSeconds(m_Stop_DelayTime);
			
			// This is checked again after the wait, so the stop goes to whichever background is
			// active at that moment.
			if(m_BattleBG_A.activeSelf)
			{
				m_BattleBG_A.animation.Stop();
			}
			else
			{
				m_BattleBG_B.animation.Stop();
			}		
		}
	}
}
