/*
 * Tracks whether a single touch still counts as a press, whether the right mouse button is held,
 * and a timed flag after a two-finger touch. TouchCheckProcess and MouseRButtonTracer read
 * per-frame input events, so a caller must run them every frame and then read the results through
 * the getters. The move threshold is fixed once in Awake from the screen dpi.
 */
using System.Collections;
using UnityEngine;

public class TouchCheckManager : MonoBehaviour
{
    #region - Touch Check Manager -

    // Touch Distance Check
    private const float m_fMoveCheckGrid = 6.0f;

    private bool m_bTouchPressed = false;
    private bool m_bMouseButtonRight_Pressed = false;

    /// <summary>
    /// Pixel distance a touch may move and still count as pressed, set in Awake as 6 * dpi / 240
    /// with a floor of 6. Example: 480 dpi gives 12, 160 dpi gives 4 which is raised to 6, and a
    /// dpi of 0 also becomes 6.
    /// </summary>
    private float m_fDistancePerDPI;

    private Vector2 m_vFirstTouchPos = new Vector2(0.0f, 0.0f);
    private Vector2 m_vSecondTouchPos = new Vector2(0.0f, 0.0f);

    private bool m_bTwoTouchPressedDelay = false;


    // Use this for initialization
    void Awake()
    {
        // DontDestroyOnLoad keeps this component and its flags across scene loads.
        DontDestroyOnLoad(this);

        m_bMouseButtonRight_Pressed = false;
        m_bTouchPressed = false;

        // dpi는 1인치(inch)당 픽셀(pixel)수이다. 즉, dpi가 200 이라면 1inch X 1inch 크기의 이미지를 200 x 200 = 40,000개의 픽셀로 채워서 표현한다.
        m_fDistancePerDPI = m_fMoveCheckGrid * (Screen.dpi / 240.0f);

        // 최소 Limit
        if (m_fDistancePerDPI <= m_fMoveCheckGrid) m_fDistancePerDPI = m_fMoveCheckGrid;

    }

    private static TouchCheckManager s_Instance = null;

    /// <summary>
    /// TouchCheck 인스턴스를 반환합니다.
    /// void Awake() { print(TouchCheck.instance.GetType()); }
    /// </summary>
    public static TouchCheckManager instance
    {
        get
        {
            // Same lookup order as the other managers: cached reference, then a component found in
            // the scene, then a new GameObject.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(TouchCheckManager)) as TouchCheckManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("TouchCheckManager");
                    s_Instance = container.AddComponent(typeof(TouchCheckManager)) as TouchCheckManager;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public float GetDistancePerDPI()
    {
        return m_fDistancePerDPI;
    }

    public void MouseRButtonTracer()
    {
        // Down and Up events last one frame only, so a frame without this call can miss the
        // release and leave the flag set.
        if (Input.GetMouseButtonDown(1))
        {
            m_bMouseButtonRight_Pressed = true;
        }
        else if (Input.GetMouseButtonUp(1))
        {
            m_bMouseButtonRight_Pressed = false;
        }
    }

    public bool GetMouseButtonRight_Pressed()
    {
        return m_bMouseButtonRight_Pressed;
    }


    public void TouchCheckProcess()
    {
        if (Input.touchCount == 1)
        {
            // Only single-touch input is tracked; with no touches or with two or more, nothing
            // changes. Began records the start point and marks a press.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_vFirstTouchPos = Input.touches[0].position;
                m_bTouchPressed = true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                m_vSecondTouchPos = Input.touches[0].position;

                // Distance is measured from the start point, not summed along the path, so a
                // finger that wanders and comes back within the threshold stays pressed. Ending
                // the touch does not clear the flag; callers reset it with SetTouchPressed.
                float fDistance = Vector2.Distance(m_vFirstTouchPos, m_vSecondTouchPos);

                if (fDistance > m_fDistancePerDPI)
                {
                    m_bTouchPressed = false;
                }
            }
        }
    }

    public bool GetTouchPressed()
    {
        return m_bTouchPressed;
    }

    public void SetTouchPressed(bool bPressed)
    {
        m_bTouchPressed = bPressed;
    }

    /// <summary>
    /// Must be started with StartCoroutine; the flag stays true for fDelayTime seconds of scaled
    /// game time.
    /// </summary>
    public IEnumerator TwoTouchEndSchdule(float fDelayTime)
    {
        m_bTwoTouchPressedDelay = true;
        yield return new WaitForSeconds(fDelayTime);

        m_bTwoTouchPressedDelay = false;
    }

    public bool GetTwoTouchPressedDelay()
    {
        return m_bTwoTouchPressedDelay;
    }


    #endregion // End


}
