/*
 * Keeps the intro screen objects alive across scene loads. On Start it raises the title-image flag
 * in SettingManager and hides the loading bar when the CDN switch is OFF. DeleteInstance lowers
 * the flag, clears the singleton and destroys the object.
 */
using UnityEngine;


public class IntroManager : MonoBehaviour
{

    # region Variable
    public GameObject m_objLogo_Galrarex;
    public GameObject m_objMain_title;
    public GameObject m_objLoadingBar;
    
    #endregion

    #region SingleTon Script
    //==============================================
    // 싱글턴
    //==============================================
    private static IntroManager s_Instance = null;
    public static IntroManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(IntroManager)) as IntroManager;
                if (s_Instance == null)
                {
                    GameObject Go = new GameObject("IntroManager");
                    s_Instance = Go.AddComponent(typeof(IntroManager)) as IntroManager;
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
        DontDestroyOnLoad(this);
    }

    void Start()
    {

        SettingManager.instance.SetTitleImageFlag(true);

        if(SettingManager.instance.m_eAllowCDN ==SettingManager.SWITCH.OFF)
        {
            m_objLoadingBar.SetActive(false);
        }

    }

    /// <summary>
    /// 인트로 오브젝트를 삭제하는데
    /// </summary>
    public void DeleteInstance()
    {
        SettingManager.instance.SetTitleImageFlag(false);
        // Cleared before Destroy so the next access to instance searches again or creates a new
        // IntroManager rather than returning the destroyed one.
        s_Instance = null;
        Destroy(gameObject);
    }
    #endregion
}
