/*
 * Keeps a single UI object that survives scene loads and exists to show or hide a delay box.
 */
using UnityEngine;

public class Global_Ui_Controller : MonoBehaviour
{
	public GameObject m_ObjDelayBox;

	private static Global_Ui_Controller s_Instance = null;
	
	/// <summary>
	/// Looks up an existing instance first and creates a new object only if none exists.
	/// </summary>
	public static Global_Ui_Controller instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Global_Ui_Controller)) as Global_Ui_Controller;
				if (s_Instance == null)
				{
					GameObject go = new GameObject("Global_Ui_Controller");
					s_Instance = go.AddComponent(typeof(Global_Ui_Controller)) as Global_Ui_Controller;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() {
		// Clearing the static reference means any later access repeats the lookup.
		s_Instance = null;
	}
	
	void Awake()
	{
		// Keeps this object across scene loads and starts with the delay box hidden.
		DontDestroyOnLoad(this);
		m_ObjDelayBox.SetActiveRecursively(false);

	}

	public void ViewDelayBox()
	{
		m_ObjDelayBox.SetActiveRecursively(true);
	}

	public void HideDelayBox()
	{
		m_ObjDelayBox.SetActiveRecursively(false);
	}
	
}
