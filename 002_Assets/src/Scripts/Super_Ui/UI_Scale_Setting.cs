/*
 * Rescales the root UI height for the current screen, using the same arithmetic as
 * Main_Scale_Setting but without reporting to ModuleManager.
 */
using UnityEngine;

public class UI_Scale_Setting : MonoBehaviour
{
	float m_fIPhone_Width = 480.0f;
	float m_fIPhone_Height = 320.0f;
	float m_fScreen_Width;
	float m_fScreen_Height;
	float m_fScale_Percent_Width;
	float m_fScale_Percent_Height;
	float m_Screen_Resize = 1.0f;
	public GameObject m_N_Game_UI_Frame;
	public GameObject m_N_MenuBar_Frame;
	public GameObject m_N_Alpha_Box;
	public float m_N_Alpha_Box_Scale = 0.3125f;

	private static UI_Scale_Setting s_Instance = null;

	public static UI_Scale_Setting instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(UI_Scale_Setting)) as UI_Scale_Setting;
				if (s_Instance == null)
				{
					GameObject go = new GameObject("UI_Scale_Setting");
					s_Instance = go.AddComponent(typeof(UI_Scale_Setting)) as UI_Scale_Setting;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() {
		s_Instance = null;
	}

	void Awake()	{
		m_fScreen_Width = SettingManager.instance.m_fScreen_Width;
		m_fScreen_Height = SettingManager.instance.m_fScreen_Height;

		// Swaps the sides if needed so the longer side is treated as the width, whatever
		// orientation the settings report.
		if (m_fScreen_Height > m_fScreen_Width)	{
			float tempWidth;
			tempWidth = m_fScreen_Width;
			m_fScreen_Width = m_fScreen_Height;
			m_fScreen_Height = tempWidth;
		}
			
		UIRoot l_ui_Main;
		l_ui_Main = m_N_Game_UI_Frame.GetComponent<UIRoot>();
		
		int l_n_Height = l_ui_Main.manualHeight;
		
		float l_f_Scale;
		float l_f_OriginalHeight;
		float l_f_StretchHeight;
		float l_f_RealHeight;

		// These steps reduce to 1.5 × height ÷ width. For example, 960×640 gives exactly 1, and
		// 1024×768 gives 1.125.
		l_f_RealHeight = (1.0f / (float)m_fIPhone_Height) * (float)m_fScreen_Height;
		l_f_OriginalHeight = m_fIPhone_Width * l_f_RealHeight;
		l_f_StretchHeight = l_f_OriginalHeight / (float)m_fScreen_Width;

		// Heights above 1500 use a fixed 1.375, and otherwise ratios below 1 become 1. For
		// example, 2048×1536 takes 1.375, which turns a manualHeight of 640 into 880.
		if (m_fScreen_Height > 1500) {
			l_f_Scale = 1.375f;
		}
		else if (l_f_StretchHeight < 1) {
			l_f_Scale = 1;
		}
		else {
			l_f_Scale = l_f_StretchHeight;
		}
		
		l_ui_Main.manualHeight = (int)((float)l_n_Height * l_f_Scale);
	}

}
