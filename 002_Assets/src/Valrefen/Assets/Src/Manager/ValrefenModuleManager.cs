/*
 * Wraps a native plugin object for device details and a progress indicator, and manages the game
 * language. A language is an index into m_szLanguageCode, and the chosen code string is saved in
 * PlayerPrefs under "Languages", with "NON" meaning nothing is saved yet. Awake creates the
 * plugin, and the plain getters depend on it existing.
 */
using System;
using UnityEngine;

public class ValrefenModuleManager : MonoBehaviour
{
	/// <summary>
	/// ZHO is set to 5 so the enum lines up with m_szLanguageCode, where indexes 3 and 4 hold FRA
	/// and DEU without matching enum members.
	/// </summary>
	public enum USELANGUAGE
	{
		KOR=0,
		ENG,
		JPN,
		ZHO = 5, //Traditional
		CHI, //Simplified
		MAX,
	}
	
	private int m_iLanguageIdx;
	private string[] m_szLanguageCode = new string[ (int)USELANGUAGE.MAX]{"KOR","ENG","JPN","FRA","DEU","ZHO","CHI",};
	
	private C2SValrefenPugin m_ValrefenPlugin;
	
	private static ValrefenModuleManager s_Instance = null;
	public static ValrefenModuleManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ValrefenModuleManager)) as ValrefenModuleManager;
				if (s_Instance == null)
				{
					GameObject go = new GameObject("ValrefenModuleManager");
					s_Instance = go.AddComponent(typeof(ValrefenModuleManager)) as ValrefenModuleManager;
				}	
			}				
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	//사용할 언어코드를 가지고 옵니다.
	public int GetUseLanguageCode()
	{	
		// Creates the plugin here if Awake has not done so yet.
		if(m_ValrefenPlugin == null)
		{
			m_ValrefenPlugin = new C2SValrefenPugin();
		}
		
		int iCode = m_ValrefenPlugin.getLanguageCode();
		
		// Plugin codes 3 and 4, values of 7 and above, and negative values all fall back to ENG;
		// only 0, 1, 2, 5 and 6 pass through unchanged.
		if(iCode >= (int)USELANGUAGE.MAX)
		{
			return (int)USELANGUAGE.ENG;
			
		}
		else if(iCode == (int)USELANGUAGE.KOR)
		{
			return (int)USELANGUAGE.KOR;
		}
		else if(iCode == (int)USELANGUAGE.ENG)
		{
			return (int)USELANGUAGE.ENG;
		}
		else if(iCode == (int)USELANGUAGE.JPN)
		{
			return (int)USELANGUAGE.JPN;
		}
		else if(iCode == (int)USELANGUAGE.ZHO)
		{
			return (int)USELANGUAGE.ZHO;
		}
		else if(iCode == (int)USELANGUAGE.CHI)
		{
			return (int)USELANGUAGE.CHI;
		}
		else
		{
			return (int)USELANGUAGE.ENG;
		}
		
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
    {
        // Make the game object to be persisted between level loads
       	DontDestroyOnLoad(this);
		if(m_ValrefenPlugin == null)
		{
			m_ValrefenPlugin = new C2SValrefenPugin();
		}
	}
	
	public string GetValrefenVersion()
	{
		return m_ValrefenPlugin.getVersion();
	}
	
	public string GetHardwareOSVersion()
	{
		return m_ValrefenPlugin.getOSVersion();
	}
	
	public string GetHardwareMac()
	{
		return m_ValrefenPlugin.getMacAddress();
	}
	
	public string GetHardwareModel()
	{
		return m_ValrefenPlugin.getDeviceModel();
	}
	
	public string GetLanguageStr(int i)
	{
		// There is no bounds check, so an index outside 0 to 6 throws IndexOutOfRangeException.
		return m_szLanguageCode[i];
	}
	
	public string CallC2SGetLanguage()
	{
		// On the first call nothing is saved yet, so the device language is stored before being
		// read back.
		if(PlayerPrefs.GetString("Languages", "NON").Equals("NON"))
		{
			CallC2SSaveLanguageCode(GetUseLanguageCode());	
		}
		
		return PlayerPrefs.GetString("Languages");
	}
	
	public void CallC2SSaveLanguageCode(int LanguageCode)
	{
		PlayerPrefs.SetString("Languages", m_szLanguageCode[LanguageCode]);
	}
	//매개변수로 넘어온 데이터를 적용한다
	//파라미터가 없을 경우 로컬에 저장된 데이터를 가지고 온다
	//데이터가 없을 경우 영어를 적용한다
	public int CallC2SGetLanguageCode(string tmp = "")
	{
		string sLanguageName = string.Empty;
		
		if(tmp == null || tmp.Equals(string.Empty)){
			sLanguageName = PlayerPrefs.GetString("Languages", "NON");
		}
		else{
			sLanguageName = tmp;
		}
		
		if(sLanguageName != "NON")
		{
			// Returns the array position, so "JPN" gives 2 and "DEU" gives 4; a string matching no
			// entry gives ENG, which is 1.
			for(int i = 0; i < m_szLanguageCode.Length; i++)
			{
				if(sLanguageName.Equals(m_szLanguageCode[i]))
				{
					return (int)i;
				}	
			}
		}
		
		return (int)USELANGUAGE.ENG;
	}

	
	public void ShowProgressBar()
	{
		m_ValrefenPlugin.ShowProgressBar();
	}

	public void HideProgressBar()
	{
		m_ValrefenPlugin.HideProgressBar();
	}

}
