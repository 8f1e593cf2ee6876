/*
 * Scales a UI root to the device screen once on wake: it reads the screen size from
 * SettingManager, compares it with a 480x320 landscape reference and multiplies the frame's UIRoot
 * manual height by the resulting factor.
 */
using UnityEngine;


public class Battle_UI_Scale_Setting : MonoBehaviour
{

	private float m_fScreen_Width;

	private float m_fScreen_Height;

	private float m_fScale_Percent_Width;

	private float m_fScale_Percent_Height;

	private float m_fIPhone_Width = 480.0f;

	private float m_fIPhone_Height = 320.0f;

	public GameObject m_N_Game_UI_Frame;

	private float m_Screen_Resize = 1.0f;

	private static Battle_UI_Scale_Setting s_Instance = null;

	/// <summary>
	/// Returns the cached instance, otherwise one found in the scene, otherwise a new GameObject
	/// carrying this component.
	/// </summary>
	public static Battle_UI_Scale_Setting instance 
	{
		get { 
			if(s_Instance == null)
			{			
				s_Instance = FindObjectOfType(typeof(Battle_UI_Scale_Setting)) as Battle_UI_Scale_Setting;		
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("Battle_UI_Scale_Setting"); 

					s_Instance = obj.AddComponent(typeof(Battle_UI_Scale_Setting)) as Battle_UI_Scale_Setting;
				}
			}
			return s_Instance; 
		}
	}
	
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}	
		
	void Awake()
	{
		
		m_fScreen_Width  = SettingManager.instance.m_fScreen_Width;
		m_fScreen_Height = SettingManager.instance.m_fScreen_Height;


		// Forces landscape order so that width is the longer side, matching the reference.
		if(m_fScreen_Height > m_fScreen_Width)
		{
			float change = m_fScreen_Width;
			m_fScreen_Width = m_fScreen_Height;
			m_fScreen_Height = change;
		}
		

		// Example: 1024x768 gives 768/320 = 2.4, then 480*2.4 = 1152, then 1152/1024 = 1.125.
		float multiplier = ((float)1/(float)m_fIPhone_Height) * (float)m_fScreen_Height;
		float realScreenWidthIport = ((float)m_fIPhone_Width * multiplier);
		float Screen_Resize = ((float)realScreenWidthIport/(float)m_fScreen_Width) ;



		float fResize = 1.0f;

		// Heights over 1500 take a fixed 1.375, and ratios below 1 are clamped to 1, so the UI
		// never shrinks.
		if(m_fScreen_Height > 1500)
		{
			fResize = 1.375f;
		}
		else if(Screen_Resize < 1.0f)
		{
			fResize = 1.0f;
		}
		else
		{
			fResize = Screen_Resize;
		}


		// Multiplies the height already set and truncates the result, so 640 at 1.125 becomes 720.
		int mHeight_Backup = m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight;

		m_N_Game_UI_Frame.GetComponent<UIRoot>().manualHeight = (int)(mHeight_Backup * fResize);
	}

}; // class Battle_UI_Scale_Setting : MonoBehaviour
