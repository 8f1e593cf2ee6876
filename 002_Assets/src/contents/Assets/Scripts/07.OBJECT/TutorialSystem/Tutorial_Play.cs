/*
 * Forwards a click to the tutorial system with this object's configured type, refresh flag and
 * number, unless an externally set flag blocks it.
 */
using UnityEngine;

public class Tutorial_Play : MonoBehaviour
{
    public Tutorial.TUTORIAL_TYPE m_Tutorial_Type;		//튜토리얼의 타입
    public bool m_bRefresh;
    public int m_Static_Number;
    /// <summary>
    /// Starts true, so clicks pass through until Set_Battle_Finish_Flag(false) is called.
    /// </summary>
    bool m_Battle_Finish_Flag = true;

    public void OnClick()
    {
        // Runs on every click, even when the flag blocks the tutorial push.
        AndroidBackBtnManager.instance.SetBtnIdxInit();

        if (m_Battle_Finish_Flag == true)
        {
            Tutorial.instance.Push_Button(m_Tutorial_Type, m_bRefresh, m_Static_Number);
        }
    }

    public void Set_Tutorial_Static_Number(int static_number)
    {
        m_Static_Number = static_number;
    }

    public void Set_Battle_Finish_Flag(bool flag)
    {
        m_Battle_Finish_Flag = flag;
    }
}
