/*
 * Shows a countdown to a stored target time on registered labels of the honor shop, battle arena
 * and ranking screens. InitLimitTimer stores the target and the remaining seconds. A per-frame
 * caller feeds deltaTime to UpdateTimerChecking, which about once a second recomputes the
 * remainder from the target and UserManager.GetCommandTime() and reports when it has reached zero.
 * DisplayTempTimerObj then writes text into every label registered through the two
 * Set...DisplayObj methods, picking the text by popup mode, game state and rank shop state.
 * RefreshTimer reloads the honor shop and raises RefreshCheck, which stays raised until a caller
 * clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    #region - TimerManager -
    
    // 하루 시간
    private const int DayTime = 86400;

    // 1시간
    private const int HourTime = 3600;

    // 1분
    private const int MinTime = 60;

    // 타이머
    private int TempTimer = 0;

    /// <summary>
    /// Seconds of deltaTime added up since the last recompute; both UpdateTimerChecking (on each
    /// recompute) and InitLimitTimer reset it to 0.
    /// </summary>
    private float UpdateTimerCheck = 0;
    /// <summary>
    /// Raised by RefreshTimer and lowered only through SetRefreshCheck, so the screen that polls it
    /// must clear it after acting on it.
    /// </summary>
    private bool RefreshCheck = false;

    // 초기시간 저장
    private int InitTimer = 0;


    // 임시 저장 타이머 객체
    List<GameObject> m_TempDisplayObjArray = new List<GameObject>();

    // 팝업용
    List<GameObject> m_TempPpopupDisplayObyArray = new List<GameObject>();


    /// <summary>
    /// Plain data holder with two ids and three int date fields; nothing in this class reads or
    /// writes it.
    /// </summary>
    public class RankingTimerDto
    {
        public long     iRankingTimerId;
        public long     iBeforeRankingTimerId;
        public int      iRankingDateFrom;
        public int      iSaleDateFrom;
        public int      iRankingDateTo;
    }

    //싱글톤
    private static TimerManager s_Instance = null;

    /// <summary>
    /// TimerManager 인스턴스를 반환합니다.
    /// void Awake() { print(TimerManager.instance.GetType()); }
    /// </summary>
    public static TimerManager instance
    {
        // Resolves the instance lazily: the cached reference first, then a TimerManager already in
        // the scene, then a new GameObject named "TimerManager" with the component added.
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(TimerManager)) as TimerManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("TimerManager");
                    s_Instance = container.AddComponent(typeof(TimerManager)) as TimerManager;
                }

            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        // Clearing the cached reference on quit makes a later access look the component up again
        // instead of reusing the stored one.
        s_Instance = null;
    }



    // Display 시간 입력 ex 29:30:40
    public string GetDisPlayTime()
    {
        int day     = 0;
        int hour    = 0;
        int min     = 0;

        // Each unit is a whole count of TempTimer, not a remainder, and the else-if chain picks
        // the largest nonzero one. Example: 7500 seconds gives day 0, hour 2, min 125, so the hour
        // text is formatted with 2; 90000 gives day 1 and the day text wins. Because day is 0
        // whenever hour is used, hour is below 24 there.
        day           = TempTimer / DayTime;
        hour    = TempTimer / HourTime;
        min     = TempTimer / MinTime;
        string formString = string.Empty;
        if (day > 0)
        {
            formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_DAYLEFT), day);
        }
        else if (hour > 0)
        {
            formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_HOURLEFT), hour);
        }
        else if (min > 0)
        {
            formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_MINLEFT), min);
        }
        else if (TempTimer < MinTime)
        {
            // With min at 0, TempTimer is below 60, so this branch shows the raw seconds, 0
            // included.
            formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_SECLEFT), TempTimer);
        }
        return formString;
    }

    // 타이머 초기 셋팅
    public void InitLimitTimer(int Timer)
    {
        // The remaining seconds are the target minus the current command time, clamped at 0, while
        // the unclamped target is kept in InitTimer for later recomputes. Example: target 1000
        // with command time 400 gives TempTimer 600.
        int calTime = Timer - (int)UserManager.instance.GetCommandTime();
        InitTimer = Timer;
        TempTimer = calTime;
        if (TempTimer <= 0)
            TempTimer = 0;
        // Restarting the accumulator puts the first recompute a full second after setup.
        UpdateTimerCheck = 0;
    }

    public bool CheckEventTimer(int Timer)
    {
        // True while the target has not passed, including the exact second it is reached (calTime
        // 0); TempTimer is left untouched.
        int calTime = Timer - (int)UserManager.instance.GetCommandTime();
        
        if(calTime >= 0)
        {
            return true;
        }
        return false;
    }

    // 1초씩 줄이는 타이머
    public bool TimerMinus()
    {
        // Recomputes from the stored target instead of subtracting 1, so a slow frame or a changed
        // command time is picked up on the next tick; InitLimitTimer must run first to set
        // InitTimer.
        TempTimer = InitTimer - (int)UserManager.instance.GetCommandTime();
        return TimerLimitCheck();
    }

    // 1초마다 검사
    public bool UpdateTimerChecking(float deltaTime)
    {
        // Example: frames of 0.4 seconds add up to 0.4, 0.8 and 1.2, so the third call recomputes.
        // The 0.2 overshoot is dropped by resetting to 0, so ticks fall slightly later than whole
        // seconds. Returns true only on a tick where the countdown is at zero.
        UpdateTimerCheck += deltaTime;
        if(UpdateTimerCheck >= 1)
        {
            UpdateTimerCheck = 0;
            return TimerMinus();
        }
        return false;
    }

    // 타이머가 0보다 작으면 true / false
    public bool TimerLimitCheck()
    {
        // A zero or negative remainder is clamped to 0 so GetDisPlayTime shows 0 seconds, and true
        // is returned on every tick after the target has passed, not only the first.
        if (TempTimer > 0)
            return false;
        TempTimer = 0;
        return true;
    }

    // 타이머가 끝나면 새로고침
    public void RefreshTimer()
    {
        // 상점 팝업
        if (Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP)
        {
            // In honor shop popup mode, the popup card is destroyed, the mode goes back to normal
            // and the game state is set to the honor shop view.
            Ui_Link.instance.Destroy_Popup_Card();
            Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_HONOR_SHOP);
            SetRefreshCheck(true);
        }
        // 상점 배경
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
        {
            // The two checks are separate ifs, so after the popup branch sets the honor shop state
            // the background branch can run in the same call. It resends the item info and honor
            // pod search messages and destroys the scrolled cards.
            ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();
            Total_Scroll_Manager.instance.Destroy_Card();
            SearchHonorPodPacket.instance.SearchHonorPodPacketSendMessage();
            SetRefreshCheck(true);
        }
    }






    // 타이머 게임 오브젝트 셋팅
    public void SetTimerDisplayObj(GameObject obj)
    {
        // The localized font is applied here at registration and again after each text change in
        // DisplayTempTimerObj. The list does not check for duplicates, so an object registered
        // twice is written twice per refresh; entries stay until DestroyTempTimerObj clears them.
        LocalizeManager.instance.SetLaocalizeFont(obj);
        m_TempDisplayObjArray.Add(obj);
    }

    // 팝업용
    public void SetPopupTimerDisplayObj(GameObject obj)
    {
        LocalizeManager.instance.SetLaocalizeFont(obj);
        // Popup labels live in their own list so DestroyPopupTimerObj can drop them without
        // touching the main labels.
        m_TempPpopupDisplayObyArray.Add(obj);
    }

    // 타이머 화면갱신
    public void DisplayTempTimerObj()
    {
        // In honor shop popup mode or the honor shop view, the buying state shows the purchase
        // text, searching shows the ready text, and any other state shows the TB_RANKSHOP_DDAY
        // text followed by GetDisPlayTime. Every registered object must carry a UILabel, or
        // GetComponent returns null and the assignment throws.
        if(Popup_UI_Controller.instance.GetModeStyle() == Popup_UI_Controller.Popup_Mode_Style.HONOR_SHOP || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP)
        {
            if (RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.BUYITEM)
            {
                if(m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_PURCHASE);
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }

                for (int i = 0; i < m_TempPpopupDisplayObyArray.Count; i++)
                {
                    m_TempPpopupDisplayObyArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_PURCHASE);
                    LocalizeManager.instance.SetLaocalizeFont(m_TempPpopupDisplayObyArray[i].gameObject);
                }
                    

            }
            else if (RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.SEARCHING)
            {
                // In the searching state only the main labels change; popup labels keep the text
                // they last had.
                if (m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_READY);
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }
            }
            else
            {
                if (m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_DDAY) + GetDisPlayTime();
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }

                for (int i = 0; i < m_TempPpopupDisplayObyArray.Count; i++)
                {
                    m_TempPpopupDisplayObyArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_DDAY) + GetDisPlayTime();
                    LocalizeManager.instance.SetLaocalizeFont(m_TempPpopupDisplayObyArray[i].gameObject);
                }
                    
            }
        }
        else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA)
        {
            // The battle arena view updates only the main labels, and its countdown case writes
            // the time alone, without the TB_RANKSHOP_DDAY prefix.
            if (RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.BUYITEM)
            {
                if (m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_PURCHASE);
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }
            }
            else if (RankingShopManager.instance.GetRankShopState() == RankingShopManager.RANKSHOPSTATE.SEARCHING)
            {
                if (m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKSHOP_READY);
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }
            }
            else
            {
                if (m_TempDisplayObjArray.Count > 0)
                    for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                    {
                        m_TempDisplayObjArray[i].GetComponent<UILabel>().text = GetDisPlayTime();
                        LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                    }
            }
        }

        // This is an independent if, not part of the chain above. In the ranking view the main
        // labels get the reset text, a space and the time; if the popup mode is also HONOR_SHOP,
        // the first branch writes first and this one overwrites it.
        if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_RANKING)
        {
            if (m_TempDisplayObjArray.Count > 0)
                for (int i = 0; i < m_TempDisplayObjArray.Count; i++)
                {
                    m_TempDisplayObjArray[i].GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANKING_RESET) + " " + GetDisPlayTime();
                    LocalizeManager.instance.SetLaocalizeFont(m_TempDisplayObjArray[i].gameObject);
                }
        }
    }

    // 타이머 게임 오브젝트 해제
    public void DestroyTempTimerObj()
    {
        // Clearing only drops the references; the GameObjects themselves are not destroyed.
        if(m_TempDisplayObjArray != null)
            m_TempDisplayObjArray.Clear();
    }

    // 팝업타이머 해제
    public void DestroyPopupTimerObj()
    {
        if(m_TempPpopupDisplayObyArray != null)
            m_TempPpopupDisplayObyArray.Clear();
    }







    /// <summary>
    /// 새로고침을 해야되는지 (게임화면에서 타이머 타이밍에 트리거로 돌아가는 것으로 처리)
    /// </summary>
    /// <returns></returns>
    public bool GetRefreshCheck()
    {
        return RefreshCheck;
    }
    /// <summary>
    /// 새로고침을 해야되는지 (게임화면에서 타이머 타이밍에 트리거로 돌아가는 것으로 처리)
    /// </summary>
    /// <param name="flag"></param>
    public void SetRefreshCheck(bool flag)
    {
        RefreshCheck = flag;
    }




    #endregion - TimerManager -

}
