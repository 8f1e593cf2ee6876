/*
 * Computes two build-scale values once at startup from a reference sprite prefab, keeps them
 * across scene loads, and hands them out through two getters.
 */
using UnityEngine;

public class GlobalResourceManager : MonoBehaviour {

	private static GlobalResourceManager s_Instance = null;
	
	public static GlobalResourceManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof(GlobalResourceManager)) as GlobalResourceManager;

				if (s_Instance == null)	
				{
					GameObject temp = new GameObject("GlobalResourceManager");
				
					s_Instance = temp.AddComponent(typeof(GlobalResourceManager)) as GlobalResourceManager;
				}
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit () 
	{
		s_Instance = null;
	}

	public	GameObject		r_StandardScaleImage;
	public	Texture2D		r_GrayBaseTexture;


	float	m_fBuildScale;
	float	m_fBuildUIScale;

	
	void Awake()
	{
		DontDestroyOnLoad( this );

		CalculationBuildScale();
	}

	/// <summary>
	/// Instantiates the reference prefab to read its sprite's outer width and its local x scale,
	/// then destroys the copy. With unitWidth 2 and dataWidth 100, the UI scale is 0.7 / 2 = 0.35
	/// and the build scale is 2 / 100 = 0.02.
	/// </summary>
	void CalculationBuildScale()
	{
		GameObject temp =  Instantiate( r_StandardScaleImage, new Vector3( 0.0f, 0.0f, 0.0001f ), Quaternion.Euler( 0.0f, 0.0f, 0.0f )) as GameObject;
	
		float dataWidth = temp.GetComponent<UISprite>().GetAtlasSprite().outer.width;
		float unitWidth = temp.transform.localScale.x;

		m_fBuildUIScale  = 1.0f / unitWidth * 0.7f;
		m_fBuildScale = unitWidth / dataWidth;

		Destroy( temp );
	}

	public float GetBuildUIScale()
	{
		return m_fBuildUIScale;
	}

	public float GetBuildScale()
	{
		return m_fBuildScale;
	}
}
