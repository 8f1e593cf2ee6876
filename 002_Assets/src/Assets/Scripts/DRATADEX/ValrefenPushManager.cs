/*
 * Wraps a native push plugin: it loads a per-language table of local push definitions, schedules
 * and cancels those pushes as the app pauses, resumes or quits, keeps the user's push option
 * switches in PlayerPrefs, and asks the server to send certain pushes. Awake creates the plugin
 * and loads the table. Scheduling goes through CallDRATADEXAnalizeRegisterLocalPush, which picks a
 * delay by push id, and then CallDRATADEXRegisterLocalPush, which shifts delays that land in
 * early-morning hours. Lifecycle scheduling is gated on LocalPushCompleted and
 * ModuleLocalPushCheck, and arena and friend-win timing persist in PlayerPrefs keys across
 * sessions.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;       // UNITY_IPHONE
using System.Collections.Generic;

public class ValrefenPushManager : MonoBehaviour
{
    /// <summary>
    /// Values are the push ids used as table keys and plugin ids;
    /// CallDRATADEXAllUnRegisterLocalPush walks from MANAFULL up to but not including MAX.
    /// </summary>
    public enum LOCALPUSHINDEX
    {
        MANAFULL = 10000,           // 마나 1 포인트 충만
        HEROBATTLESIX = 10001,        // 투기장 배틀 정비시간 전
        HEROBATTLESTART = 10002,      // 투기장 배틀 정비 시간전 푸시 등록 및 생성
        SEVENDAYSAGO = 10003,         // 7일간 행동이 없는 유저에게 푸시
        MAX = 10004,                  // 로컬 푸시 관리 끝 표시
    }

    /// <summary>
    /// Each value, turned into a string, is the PlayerPrefs key holding that option's on/off state,
    /// and each table row names one of them in iOption.
    /// </summary>
    public enum PUSHOPTIONIDX
    {
        PRESENT = 1,                  // 푸시 옵션 라디오 버튼 선물 번호
        BATTLE = 2,                   // 푸시 옵션 라디오 버튼 배틀 번호
        FRIEND = 3,                   // 푸시 옵션 라디오 버튼 친구 번호
        ETC = 4,                      // 푸시 옵션 라디오 버튼 기타 번호
    }

    public enum SERVERPUSHINDEX
    {
        GIFTPRESENT = 20000,          // 선물 도착 푸시
        FRIENDSUCCESS = 20002,        // 프렌드 성공 푸시
        FRIENDWIN = 20003,            // 프렌드 배틀 승리 푸시
        HEROGARDE6 = 20004,           // 영웅 6성 달성
    }

    private static ValrefenPushManager s_Instance = null;

    /// <summary>
    /// prePushTime and LastPushTime bound the quiet hours checked by LocalPushTimeCheck, hours 1
    /// through 7 inclusive.
    /// </summary>
    private const int prePushTime = 1;      // 오전 한시 취침
    private const int LastPushTime = 7;     // 아침 7시 기상
    private const int FriendWinPush = 9;    // 9시간
    private const int KoreanTime = 9;       // UTC +9

    /// <summary>
    /// ManaCheck is the margin below maximum energy that a mana-full push requires; HeroGrowthCheck
    /// is the growth level that triggers the server push.
    /// </summary>
    private const int ManaCheck = 10;       // 마나 만땅 체크
    private const int HeroGrowthCheck = 6;  // 영웅 성장 체크

    /// <summary>
    /// Set once a real registration id has been captured, after which SetPushInfo changes nothing.
    /// </summary>
    private bool SetPushInfoFlag = false;   // PushInfo 셋팅여부 체크
    private bool LocalPushCompleted = false;// 로컬 푸시 정보 로딩 완료
    private bool ModuleLocalPushCheck = false; // 로컬 마나 충만 푸시 등록 여부

    /// <summary>
    /// Target of the next friend-win push; reset to 0 at the end of every
    /// CallDRATADEXServerPushFriendBattle call.
    /// </summary>
    private long FriendUserId = 0;
    private DRATADEXPushPlugin m_PushPlugin = null;
    private PushCallback m_pushCallback = null;

    /// <summary>
    /// Keyed by iPushID and filled once by LoadLocalPushSCVTable.
    /// </summary>
    private Dictionary<int, LocalPushTable> m_LocalPushTableMap = new Dictionary<int, LocalPushTable>();

    private PushInfoDto m_PushInfo = new PushInfoDto();

    private bool m_bResetCheckCancel;

    public static ValrefenPushManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ValrefenPushManager)) as ValrefenPushManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("ValrefenPushManager");
                    s_Instance = obj.AddComponent(typeof(ValrefenPushManager)) as ValrefenPushManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Shared by reference through GetPushInfo, so callers see later updates made by SetPushInfo.
    /// </summary>
    public class PushInfoDto
    {
        public string token;
        public string packageId;
        public string provisioningType;
        public int iTimeDiff;
    }

    /// <summary>
    /// One row of the push table. lAfter is a number of seconds whose meaning depends on the push
    /// kind, szIcon and szSound use "0" for none, and iOption holds a PUSHOPTIONIDX value.
    /// </summary>
    public class LocalPushTable
    {
        public int iPushID;
        public long lAfter;
        public string szType;
        public int iOption;
        public string szIcon;
        public string szSound;
        public int iVib;
        public string szActive;
        public string szAlert;
        public string szMsg;
        public string szTitle;
        public string szTicker;
    }

    /// <summary>
    /// 푸시 정보 셋팅 함수
    /// token, packageId, provisioningType, iTimeDiff
    /// </summary>
    public void SetPushInfo()
    {
        // 오류로 인한 토큰 값이 올바르지 않을 수도 있다.
        if (m_PushPlugin.getRegistrationId() == null)
        {
            // Without a registration id the literal "token" and a zero time difference are stored
            // and SetPushInfoFlag stays false, so a later call tries again.
            m_PushInfo.packageId = ModuleManager.instance.CallDRATADEXGetAppID();
            m_PushInfo.provisioningType = ModuleManager.instance.CallDRATADEXGetProvisioningType();
            m_PushInfo.token = "token";
            m_PushInfo.iTimeDiff = 0;
        }
        else if (SetPushInfoFlag == false)
        {
            // The first call with a real registration id fills every field and sets the flag.
            m_PushInfo.packageId = ModuleManager.instance.CallDRATADEXGetAppID();
            m_PushInfo.provisioningType = ModuleManager.instance.CallDRATADEXGetProvisioningType();
            m_PushInfo.token = m_PushPlugin.getRegistrationId();
            m_PushInfo.iTimeDiff = CallDRATADEXGlobalPushTime();
            SetPushInfoFlag = true;
        }
    }

    public PushInfoDto GetPushInfo()
    {
        return m_PushInfo;
    }

    private void Awake()
    {
        // The plugin must exist before the table load and the cancels below, and the cancels run
        // only when the table loaded.
        DontDestroyOnLoad(this);

        m_pushCallback = new PushCallback();

        m_PushPlugin = this.gameObject.AddComponent<DRATADEXPushPlugin>();
        m_PushPlugin.createPlugin();
        m_PushPlugin.setOperationLocalPushOnRunning(false);
        m_PushPlugin.setOperationGCMPushOnRunning(false);

        LoadLocalPushSCVTable();

        if (LocalPushCompleted == true)
        {
            // Cancels any registered inactivity and arena-start pushes at startup; ids the plugin
            // reports as unregistered are skipped.
            CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.SEVENDAYSAGO);
            CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.HEROBATTLESTART);
        }        
    }

    /// <summary>
    /// Pausing detaches the callback handler and schedules the inactivity push, plus the mana-full
    /// push when ModuleLocalPushCheck is set; resuming reattaches the handler and cancels the same
    /// pushes, so they are pending only while the app is paused.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (m_PushPlugin != null)
            {
                m_PushPlugin.unRegisterUnityCallbackHandler();
            }

            // 7일간 행동이 없는 유저에게 로컬 푸시
            if (LocalPushCompleted == true)
            {
                CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.SEVENDAYSAGO);
            }

            if (GetModuleLocalPushCheck() == true && LocalPushCompleted == true)
            {
                CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.MANAFULL);
            }
        }
        else
        {
            if (m_PushPlugin != null)
            {
                m_PushPlugin.registerUnityCallbackHandler(m_pushCallback);
            }

            if (LocalPushCompleted == true)
            {
                CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.SEVENDAYSAGO);
            }

            if (GetModuleLocalPushCheck() == true && LocalPushCompleted == true)
            {
                CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.MANAFULL);
            }
        }
    }

    /// <summary>
    /// Schedules the same pushes as a pause before clearing the cached instance.
    /// </summary>
    private void OnApplicationQuit()
    {
        // 7일간 행동이 없는 유저에게 로컬 푸시
        if (LocalPushCompleted == true)
        {
            CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.SEVENDAYSAGO);
        }

        if (GetModuleLocalPushCheck() == true && LocalPushCompleted == true)
        {
            CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.MANAFULL);
        }

        s_Instance = null;
    }

    private void LoadLocalPushSCVTable()
    {
        // The asset name is "tb_push_csv_" followed by the language code from
        // ValrefenModuleManager.
        string szPath = "tb_push_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage();

        TextAsset ta = TableManager.instance.TextAssetLoader(szPath);

        if (ta == null)
        {
            // The return leaves LocalPushCompleted false, which keeps the flag-gated scheduling
            // paths idle while the quit is pending.
            Application.Quit();
            return;
        }

        // The grid is indexed [column, row], with column positions taken from eCsvPushEx.
        string[,] arrayTableInfo = CSVManager.instance.SplitCsvGrid(ta.text);
        ta = null;

        // Reads rows 0 through GetUpperBound(1) - 2; a second dimension of length 6 has upper
        // bound 5, so rows 0 to 3 are loaded.
        for (int i = 0; i < arrayTableInfo.GetUpperBound(1) - 1; i++)
        {
            LocalPushTable _Tmp = new LocalPushTable();
            // Convert.ToInt32 and ToInt64 throw FormatException on non-numeric cell text.
            _Tmp.iPushID = Convert.ToInt32(arrayTableInfo[(int)eCsvPushEx.ePushID, i]);
            _Tmp.lAfter = Convert.ToInt64(arrayTableInfo[(int)eCsvPushEx.eAfter, i]);
            _Tmp.szType = (arrayTableInfo[(int)eCsvPushEx.eType, i]);            
            _Tmp.iOption = Convert.ToInt32(arrayTableInfo[(int)eCsvPushEx.eOption, i]);
            _Tmp.szIcon = (arrayTableInfo[(int)eCsvPushEx.eIcon, i]);
            _Tmp.szSound = (arrayTableInfo[(int)eCsvPushEx.eSound, i]);
            _Tmp.iVib = Convert.ToInt32(arrayTableInfo[(int)eCsvPushEx.eVib, i]);
            _Tmp.szActive= (arrayTableInfo[(int)eCsvPushEx.eActive, i]);           
            _Tmp.szAlert= (arrayTableInfo[(int)eCsvPushEx.eAlert, i]);
            _Tmp.szMsg= (arrayTableInfo[(int)eCsvPushEx.eMsg, i]);            
            _Tmp.szTitle= (arrayTableInfo[(int)eCsvPushEx.eTitle, i]);
            _Tmp.szTicker = (arrayTableInfo[(int)eCsvPushEx.eTicker, i]);

            // Dictionary.Add throws on a repeated push id, and a throw here leaves
            // LocalPushCompleted false.
            m_LocalPushTableMap.Add(_Tmp.iPushID, _Tmp);
        }

        arrayTableInfo = null;

        LocalPushCompleted = true;
    }

    public bool GetLocalPushComplete()
    {
        return LocalPushCompleted;
    }

    /// <summary>
    /// Returns null for an id with no table row.
    /// </summary>
    public LocalPushTable GetLocalPushTableOnStaticId(int iStaticId)
    {
        if (m_LocalPushTableMap.ContainsKey(iStaticId))
        {
            return m_LocalPushTableMap[iStaticId];
        }

        return null;
    }

    /// <summary>
    /// Returns the seconds to add so that a push due PushTimeSec seconds from now does not fire
    /// between 01:00 and 07:59 local time; outside that window it returns 0.
    /// </summary>
    private int LocalPushTimeCheck(long PushTimeSec)
    {
        DateTime PushCheckDt = DateTime.Now.AddSeconds(PushTimeSec);

        int iHour = PushCheckDt.Hour;

        int iMin = PushCheckDt.Minute;

        int iSec = PushCheckDt.Second;

        // 오전 한시 부터 오전 7시까지
        if ((prePushTime <= iHour && iHour <= LastPushTime) == true)
        {
            // Counts up to 08:00 of the same day: a push due at 03:30:00 gives 28800 - 12600 =
            // 16200 seconds, moving it to 08:00.
            int daySec = 8 * 3600;
            int dtSec = (iHour * 3600) + (iMin * 60) + iSec;

            return daySec - dtSec;
        }

        return 0;
    }

    /// <summary>
    /// These four getters treat a missing key as off (GetInt default 0), whereas
    /// CallDRATADEXGetPushOption treats a missing key as on.
    /// </summary>
    public bool GetPresentOption()
    {
        if (PlayerPrefs.GetInt(((int)PUSHOPTIONIDX.PRESENT).ToString()) == 1)
            return true;

        return false;
    }

    public bool GetBattleOption()
    {
        if (PlayerPrefs.GetInt(((int)PUSHOPTIONIDX.BATTLE).ToString()) == 1)
            return true;

        return false;
    }

    public bool GetFriendOption()
    {
        if (PlayerPrefs.GetInt(((int)PUSHOPTIONIDX.FRIEND).ToString()) == 1)
            return true;

        return false;
    }

    public bool GetEtcOption()
    {
        if (PlayerPrefs.GetInt(((int)PUSHOPTIONIDX.ETC).ToString()) == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Stores each switch as 1 or 0 under its option key.
    /// </summary>
    public void CallDRATADEXPushOptionSetting(bool _Present, bool _Battle, bool _Friend, bool _Etc)
    {
        if (_Present == true)
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.PRESENT).ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.PRESENT).ToString(), 0);
        }

        if (_Battle == true)
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.BATTLE).ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.BATTLE).ToString(), 0);
        }

        if (_Friend == true)
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.FRIEND).ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.FRIEND).ToString(), 0);
        }

        if (_Etc == true)
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.ETC).ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.ETC).ToString(), 0);
        }
    }

    /// <summary>
    /// Sets present, battle and etc to on; the friend option key is left unchanged.
    /// </summary>
    public void CallSetPushOptionReset()
    {
        // 푸시 옵션을 게임 기본설정으로 복구 
        PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.PRESENT).ToString(), 1);
        PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.BATTLE).ToString(), 1);
        PlayerPrefs.SetInt(((int)PUSHOPTIONIDX.ETC).ToString(), 1);
    }

    public bool CallDRATADEXGetPushOption(PUSHOPTIONIDX idx)
    {
        // A missing key defaults to 1, so an option the user never set counts as enabled when
        // scheduling.
        if (PlayerPrefs.GetInt(((int)idx).ToString(), 1) == 1)
            return true;

        return false;
    }

    /// <summary>
    /// This flag gates the mana-full push and the inactivity push.
    /// </summary>
    public void SetModuleLocalPushCheck(bool flag)
    {
        ModuleLocalPushCheck = flag;
    }

    public bool GetModuleLocalPushCheck()
    {
        return ModuleLocalPushCheck;
    }

    /// <summary>
    /// Asks the plugin first, so cancelling an id that is not registered does nothing.
    /// </summary>
    public void CallDRATADEXUnRegisterLocalPush(int PushID)
    {
        if (m_PushPlugin.CheckLocalPushRegister(PushID) == true)
        {
            m_PushPlugin.unRegisterLocalpush(PushID);
        }
    }

    /// <summary>
    /// Walks ids 10000 to 10003 and cancels each one whose row belongs to the given option group;
    /// every id in that range must have a table row.
    /// </summary>
    public void CallDRATADEXAllUnRegisterLocalPush(PUSHOPTIONIDX IDX)
    {
        for (int i = (int)LOCALPUSHINDEX.MANAFULL; i < (int)LOCALPUSHINDEX.MAX; i++)
        {
            LocalPushTable Info = GetLocalPushTableOnStaticId(i);

            if (Info.iOption == (int)IDX)
            {
                CallDRATADEXUnRegisterLocalPush(i);
            }
        }
    }

    /// <summary>
    /// Does nothing for an unknown id or a delay of 0 or less, which is how the delay helpers
    /// signal that no push is due.
    /// </summary>
    public void CallDRATADEXRegisterLocalPush(int PushID, long PushTime, string szMsg)
    {
        LocalPushTable Info = GetLocalPushTableOnStaticId(PushID);

        if (Info != null)
        {
            if (PushTime > 0)
            {
                string IconInfo;
                if (Info.szIcon != "0")
                {
                    IconInfo = Info.szIcon;
                }
                else
                {
                    IconInfo = string.Empty;
                }

                string SoundInfo;
                if (Info.szSound != "0")
                {
                    SoundInfo = Info.szSound;
                }
                else
                {
                    SoundInfo = string.Empty;
                }

                // The scheduled delay is PushTime plus any quiet-hours shift; the alert text comes
                // from the table and the body from szMsg.
                m_PushPlugin.registerLocalpush(PushID, Info.szAlert, szMsg, PushTime + LocalPushTimeCheck(PushTime), SoundInfo, IconInfo);
            }
        }
    }

    /// <summary>
    /// A delay is chosen only when the row's option group is enabled; with the option off
    /// PushTimeSec stays 0 and the register call schedules nothing.
    /// </summary>
    public void CallDRATADEXAnalizeRegisterLocalPush(int PushID)
    {
        LocalPushTable Info = GetLocalPushTableOnStaticId(PushID);

        long PushTimeSec = 0;

        if (Info != null)
        {
            if (CallDRATADEXGetPushOption((PUSHOPTIONIDX)Info.iOption) == true)
            {
                switch ((LOCALPUSHINDEX)PushID)
                {
                    case LOCALPUSHINDEX.MANAFULL: PushTimeSec = LocalPushManaFull(Info); break;
                    case LOCALPUSHINDEX.HEROBATTLESIX: PushTimeSec = LocalPushArenaBefore(Info); break;
                    case LOCALPUSHINDEX.HEROBATTLESTART: PushTimeSec = LocalPushArenaStart(Info); break;
                    case LOCALPUSHINDEX.SEVENDAYSAGO: PushTimeSec = LocalPushMissyou(Info); break;
                }
            }

            // The inactivity push is scheduled only when ModuleLocalPushCheck is set, with the
            // table text formatted using the hub user id as {0}; other ids use the table text
            // unchanged.
            if (PushID == (int)LOCALPUSHINDEX.SEVENDAYSAGO && GetModuleLocalPushCheck() == true)
            {
                string title = string.Format(Info.szMsg, C2SHub2Manager.instance.GetHubUserID());

                CallDRATADEXRegisterLocalPush(PushID, PushTimeSec, title);
            }
            else if (PushID != (int)LOCALPUSHINDEX.SEVENDAYSAGO)
            {
                CallDRATADEXRegisterLocalPush(PushID, PushTimeSec, Info.szMsg);
            }
        }
    }

    /// <summary>
    /// Seconds until energy is full, taking lAfter seconds per energy point and the next point due
    /// after GetNextToAddTurnTimeValue; returns 0 unless energy is more than ManaCheck below the
    /// maximum.
    /// </summary>
    private long LocalPushManaFull(LocalPushTable PushInfo)
    {
        long PushTime = PushInfo.lAfter;

        int iCurMana = UserManager.instance.UserInfoValue.iUserEnergy;

        float fNext = 0;

        if (iCurMana < UserManager.instance.GetUserMaxEnergy() - ManaCheck)
        {
            if (UserManager.instance.GetNextToAddTurnTimeValue() > 0)
            {
                fNext = UserManager.instance.GetNextToAddTurnTimeValue();
            }

            // The result works out to (max - cur - 1) * lAfter + fNext; for max 50, cur 20, lAfter
            // 300 and fNext 120 it is 15000 - (6000 + 300 - 120) = 8820. fNext is truncated to a
            // whole number.
            long lCalTime = (iCurMana * PushInfo.lAfter) + PushInfo.lAfter - (long)fNext;

            long lMaxTime = UserManager.instance.GetUserMaxEnergy() * PushInfo.lAfter;

            PushTime = lMaxTime - lCalTime;

            if (PushTime <= 0)
            {
                return 0;
            }
            else
            {
                return PushTime;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The delay that fires lAfter before the stored arena time, in the same units as the command
    /// time, or 0 once that moment has passed.
    /// </summary>
    private long LocalPushArenaBefore(LocalPushTable PushInfo)
    {
        long PushTime = 0;

        PushTime = PlayerPrefs.GetInt("HeroBattleTime") - UserManager.instance.GetCommandTime() - PushInfo.lAfter;

        if (PushTime <= 0)
        {
            return 0;
        }

        return PushTime;
    }

    /// <summary>
    /// Delay to the stored arena time plus lAfter; once the arena time has passed the result is 0
    /// and lAfter is not added.
    /// </summary>
    private long LocalPushArenaStart(LocalPushTable PushInfo)
    {
        long PushTime = 0;

        PushTime = PlayerPrefs.GetInt("HeroBattleTime") - UserManager.instance.GetCommandTime();

        if (PushTime <= 0)
        {
            return 0;
        }

        return (PushTime + PushInfo.lAfter);
    }

    /// <summary>
    /// The inactivity delay is lAfter unchanged.
    /// </summary>
    private long LocalPushMissyou(LocalPushTable PushInfo)
    {
        long PushTime = 0;

        PushTime = PushInfo.lAfter;

        return PushTime;
    }

    public void CallDRATADEXServerPushHeroGrowth(int iHeroGrowth)
    {
        // Only growth of 6 or more sends the server push.
        if (iHeroGrowth >= HeroGrowthCheck)
        {
            ServerPushPacket.instance.ServerPushSendPacket((int)SERVERPUSHINDEX.HEROGARDE6);
        }
    }

    public void CallDRATADEXSetServerPushFriendId(long _FriendID)
    {
        FriendUserId = _FriendID;
    }

    /// <summary>
    /// Decides from the stored date and the FriendWinPush flag whether a new friend-win push may be
    /// sent.
    /// </summary>
    private bool FriendPushTimeCheck()
    {
        DateTime dt = DateTime.Now;

        int Year = PlayerPrefs.GetInt("FriendPushCallYear", 0);
        int Month = PlayerPrefs.GetInt("FriendPushCallMonth", 0);
        int Day = PlayerPrefs.GetInt("FriendPushCallDay", 0);

        // No stored year or a cleared flag means no push is pending, so sending is allowed.
        if (Year == 0 || PlayerPrefs.GetInt("FriendWinPush", 0) == 0)
        {
            return true;
        }

        // A later year or month clears the flag right away.
        if (dt.Year > Year)
        {
            if (PlayerPrefs.GetInt("FriendWinPush", 0) == 1)
            {
                PlayerPrefs.SetInt("FriendWinPush", 0);
            }

            return true;
        }
        else if (dt.Year == Year)
        {
            if (dt.Month > Month)
            {
                if (PlayerPrefs.GetInt("FriendWinPush", 0) == 1)
                {
                    PlayerPrefs.SetInt("FriendWinPush", 0);
                }

                return true;
            }
            else if (dt.Month == Month)
            {
                // A later day in the same month clears the flag only from 10:00 on (Hour > 9);
                // before then this returns true but the flag is still 1, so nothing is sent. The
                // same day or an earlier date returns false.
                if (dt.Day > Day)
                {
                    if (PlayerPrefs.GetInt("FriendWinPush", 0) == 1)
                    {
                        if (dt.Hour > 9)
                        {
                            PlayerPrefs.SetInt("FriendWinPush", 0);
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sends at most one friend-win push per day, then records the flag and today's date;
    /// FriendUserId is cleared either way, so CallDRATADEXSetServerPushFriendId must be called
    /// before each call.
    /// </summary>
    public void CallDRATADEXServerPushFriendBattle()
    {
        if (FriendPushTimeCheck() == true && PlayerPrefs.GetInt("FriendWinPush", 0) == 0)
        {
            ServerPushPacket.instance.ServerPushSendPacket((int)SERVERPUSHINDEX.FRIENDWIN, FriendUserId);
            PlayerPrefs.SetInt("FriendWinPush", 1);
            PlayerPrefs.SetInt("FriendPushCallMonth", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("FriendPushCallDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("FriendPushCallYear", System.DateTime.Now.Year);
        }

        FriendUserId = 0;
    }

    public bool CallDRATADEXFirstRun(string userId)
    {
        // Each user id has its own key; it reads true until CallDRATADEXFirstRunSet writes 0.
        if (PlayerPrefs.GetInt("OptionIsFirstRun" + userId, 1) == 1)
            return true;

        return false;
    }

    public void CallDRATADEXFirstRunSet(string userId)
    {
        PlayerPrefs.SetInt("OptionIsFirstRun" + userId, 0);
    }

    /// <summary>
    /// 푸시 시간차 계산 함수
    /// 한국시간 - 유니버셜시간
    /// </summary>
    /// <returns></returns>
    public int CallDRATADEXGlobalPushTime()
    {
        // Seconds between device local time and UTC+9: a device at UTC+9 gives about 0, one at
        // UTC+0 about -32400. Now and UtcNow are read separately, so the result can differ by a
        // fraction of a second before Convert.ToInt32 rounds it.
        TimeSpan span = DateTime.Now - DateTime.UtcNow.AddHours(KoreanTime);

        double TotalSec = span.TotalSeconds;

        return Convert.ToInt32(TotalSec);
    }

    /// <summary>
    /// Stores the arena time and the current command time (narrowed to int), then cancels both
    /// arena pushes before rescheduling them, so only pushes for the new time remain.
    /// </summary>
    public void SetHeroBattleRankingTimer(int Timer)
    {
        PlayerPrefs.SetInt("HeroBattleTime", Timer);

        PlayerPrefs.SetInt("HeroBattleLast", (int)UserManager.instance.GetCommandTime());

        CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.HEROBATTLESIX);

        CallDRATADEXUnRegisterLocalPush((int)LOCALPUSHINDEX.HEROBATTLESTART);

        // 투기장 6시간전 푸시
        CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.HEROBATTLESIX);

        // 투기장 재도전 가능
        CallDRATADEXAnalizeRegisterLocalPush((int)LOCALPUSHINDEX.HEROBATTLESTART);
    }

    /// <summary>
    /// Plain flag holder; nothing else in this class reads it.
    /// </summary>
    public void SetResetCheckCancel(bool flag)
    {
        m_bResetCheckCancel = flag;
    }

    public bool GetResetCheckCancel()
    {
        return m_bResetCheckCancel;
    }

    class PushCallback : DRATADEXPushCallback
    {
        public void onReceivedGCMPush(int pushID, int remainPushCallback)
        {

        }

        public void onReceivedLocalPush(int pushID, int remainPushCallback)
        {

        }
    }
}
