using UnityEngine;

/// <summary>
/// On resume, decides from the pause length whether to continue the running game or reload it.
/// </summary>
public class SuspendManager : MonoBehaviour
{
    private static SuspendManager s_Instance = null;

    public static SuspendManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses an existing component before creating a new GameObject for one.
                s_Instance = FindObjectOfType(typeof(SuspendManager)) as SuspendManager;
                if (s_Instance == null)
                {
                    GameObject _object = new GameObject("SuspendManager");
                    s_Instance = _object.AddComponent(typeof(SuspendManager)) as SuspendManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Seconds from Time.realtimeSinceStartup, unaffected by Time.timeScale; 0 until the first
    /// pause.
    /// </summary>
    private float m_fPauseTime = 0;		//	일시정지한 시간 

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    //	 일시정지 시작할때의 시간을 리턴
    public long GetSuspendStartTime()
    {
        // Truncates toward zero, so 12.9 seconds gives 12.
        return (long)m_fPauseTime;
    }

    //	일시정지 할때와 풀릴때에 호출
    void OnApplicationPause(bool pause)
    {
        //	일시정지 된 시간을 저장 한다 
        if (pause)
        {
            m_fPauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            //	리뷰보상을 검검사 한다 
            ModuleManager.instance.CallC2SReviewReward();

            //	일시 정지 시간이 60초 이내면 그대로 다시 시작 한다 
            if (Time.realtimeSinceStartup - m_fPauseTime < 60)
            {
                // A pause at 100.0 and a resume at 159.9 is 59.9 seconds and continues; a resume
                // at 160.0 or later reloads.
                WakeUpGame();
            }
            else
            {
                // The scene loaded in ReloadGame is build index 4, so reordering scenes in the
                // build settings changes what loads.
                ReloadGame();
            }
        }
    }

    //	일시정지 풀리는 경우
    private void WakeUpGame()
    {
        // Short pauses keep the current scene; only packets and timers are refreshed.
        SyncPacket.instance.SyncPacketSendMessage();
        TimerManager.instance.RefreshTimer();
    }
    //	일시정지 시간이 길어 리로드이 수행될 경우
    private void ReloadGame()
    {
        //	스토리 중을 종료 한다 
        StoryManager.instance.ExitStory(); 
        //	 로딩 화면으로 전환 한다 
        Application.LoadLevel(4);
        //	로고 화면을 돌아섯으로 재출력 한다 
        Instantiate(Resources.Load("Prefab/UI_Prefrb/01_Main_title/IntroTitleImage"), new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
        //	로딩바을 숨긴다 
        IntroManager.instance.m_objLoadingBar.SetActive(false);
        //	각종 네트웍 초기화 실행 
        NetProcManager.instance.setInit();
        //	모퓹 버튼을 사이즈 숨김 
        ModuleManager.instance.CallC2SMopubHiddenSize();
        //	인앱 버튼을 재 활성화 한다 
        ModuleManager.instance.CallC2SInAppEnd();
        //	안드로이드 back키 초기화  
        AndroidBackBtnManager.instance.AndroidBackBtnInit();
    }
}
