/*
 * Flip-book animation that shows one of up to nine frame objects at a time, following a
 * dot-separated sequence of frame numbers in m_Text. After m_StartDelayTime, the coroutine sets
 * m_Update, and the next Update starts DelayFrameAni exactly once. In ONCE mode the sequence plays
 * one time. In LOOP mode it repeats until m_FinishTime, if positive, clears m_LoopFlag.
 */
using UnityEngine;
using System.Collections;

public class AniCon_Frame_Ani : MonoBehaviour {
	
	public enum LOOP
	{
		LOOP = 0,
		ONCE = 1,
	};
	
	public LOOP m_Loop;
	
	/// <summary>
	/// Frame numbers are separated by dots, and 0 shows a blank frame. For example, "1.2.0" with a
	/// 0.1 delay shows f1, then f2, then nothing, each for 0.1 s. Empty pieces, as in "1..2", are
	/// skipped without any wait.
	/// </summary>
	public string 		m_Text 		= "0";
	public float 		m_DelayTime	= 0.1f;
	private bool 		m_LoopFlag 	= true;
	
	private GameObject f0;
	
	public GameObject f1;
	public GameObject f2;
	public GameObject f3;
	public GameObject f4;
	public GameObject f5;
	public GameObject f6;
	public GameObject f7;
	public GameObject f8;
	public GameObject f9;
	
	public float m_StartDelayTime;
	public float m_FinishTime;
	
	bool m_Update;
	
	private void Start()
	{
		StartCoroutine(StartDelayFrameAni());		
	}
	
	private IEnumerator StartDelayFrameAni()
	{
		m_LoopFlag = true;
		
		yield return new WaitForSeconds(m_StartDelayTime);
		
		m_Update = true;
		
		// m_FinishTime is ignored in ONCE mode. In LOOP mode, a value of zero means the loop runs
		// forever.
		if(m_Loop == LOOP.LOOP && m_FinishTime > 0)
		{
			yield return new WaitForSeconds(m_FinishTime);
			
			m_LoopFlag = false;
		}
	}
	
	private void Update()
	{
		if(m_Update)
		{
			m_Update = false;
			
			StartCoroutine(DelayFrameAni());
		}
		else
		{
			m_Update = false; 
		}
	}
	
	private IEnumerator DelayFrameAni()
	{
		// A zero or negative frame delay plays nothing at all.
		if(m_DelayTime > 0.0f)
		{
			string[] Parsed = m_Text.Split(new char[] {'.'});

			switch(m_Loop)
			{
			case LOOP.ONCE:
				for(int i = 0; i < Parsed.Length; i++)
				{
					if(Parsed[i].ToString() != "")
					{
						// Convert.ToInt32 throws on a piece that is not a whole number.
						int Slot = System.Convert.ToInt32(Parsed[i].ToString());
				
						// Each frame first hides all nine slots, so only the chosen one is
						// visible. In ONCE mode the last frame stays shown after the sequence
						// ends.
						HideObject();
						
						if(Slot != 0)
						{
							GameObject obj = GetObject(Slot);

							if(obj != null)
							{
								obj.gameObject.SetActive(true);
							}
						}			
					
						yield return new WaitForSeconds(m_DelayTime);			
					}
				}
				break;
			case LOOP.LOOP:
				// Without this check, a text with no frame numbers would spin the while loop with
				// no yield and freeze the game.
				if(m_Text.Replace(".", "") == "")
				{
					break;
				}
				while(m_LoopFlag)
				{				
					for(int i = 0; i < Parsed.Length; i++)
					{
						if(Parsed[i].ToString() != "")
						{
							int Slot = System.Convert.ToInt32(Parsed[i].ToString());
					
							HideObject();
							
							if(Slot != 0)
							{
								GameObject obj = GetObject(Slot);
								
								if(obj != null)
								{
									obj.gameObject.SetActive(true);
								}
							}			
						
							yield return new WaitForSeconds(m_DelayTime);			
						
							// The flag is checked after each frame's wait, so the loop ends at
							// most one frame delay after m_FinishTime.
							if(!m_LoopFlag)
							{
								break;
							}
						}
					}
				}
				break;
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
		
		// Numbers outside 1 to 9 return f0, which nothing here assigns, so no frame is shown.
		return f0;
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
